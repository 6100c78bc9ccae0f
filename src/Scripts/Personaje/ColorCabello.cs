/*
 * Manages the hair color. Start applies the color stored under "ColorCabello" to the hair, brows,
 * beard and indicator swatch, then registers itself on the hair HSVPicker so chosen colors come
 * back through changeColor, which saves and repaints them. ShowPicker toggles the hair picker and
 * closes the skin and eye pickers.
 */
using UnityEngine;

public class ColorCabello : MonoBehaviour
{

    public SpriteRenderer cabello, barba, ceja, indicador;
    public GameObject flechaIzq, flechaDer;

    private Color[] colores;
    private int index;
    private int numeroColores = 3;
    private Color color;

    public GameObject pickerPiel;
    public GameObject pickerCabello;
    public GameObject pickerOjos;
	public GameObject hideCabello, hideOjos, hidePiel;

    private HSVPicker confgPicker;

    // Use this for initialization
    void Start()
    {

        color = PlayerPrefsX.GetColor("ColorCabello");
        setColor(color);


        // The picker starts hidden, and GetComponent still finds the HSVPicker on the inactive
        // object.
        if (pickerCabello.activeInHierarchy)
        {
            pickerCabello.SetActive(false);
        }
        confgPicker = pickerCabello.GetComponent<HSVPicker>();

        confgPicker.colorCabello = this;
    }


    /// <summary>
    /// Saves first, then repaints, so the stored color matches what is shown.
    /// </summary>
    public void changeColor(Color getColor)
    {

        PlayerPrefsX.SetColor("ColorCabello", getColor);


        color = getColor;
        setColor(color);

    }

    private void setColor(Color getColor)
    {
        cabello.color = getColor;
        ceja.color = getColor;
        barba.color = getColor;
        indicador.color = getColor;
    }

    /// <summary>
    /// Steps index left with wraparound over numeroColores (3): from 0 it jumps to 3, then
    /// decrements to 2. Only the index and the right arrow change; no color is applied.
    /// </summary>
    public void IzuierdaCabello()
    {

        if (index == 0)
        {
            index = numeroColores;
        }
        if (index >= 1)
        {
            index--;
            if (!flechaDer.activeInHierarchy)
            {
                flechaDer.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Mirrors the left step: at 2 the index becomes -1, then 0.
    /// </summary>
    public void DerechaCabello()
    {

        if (index >= numeroColores - 1)
        {
            index = -1;
        }
        if (index < numeroColores - 1)
        {
            index++;
            if (!flechaIzq.activeInHierarchy)
            {

                flechaIzq.SetActive(true);

            }

        }
    }

    /// <summary>
    /// Toggles this picker and its overlay, then closes the other two pickers with their overlays,
    /// so at most one stays open.
    /// </summary>
    public void ShowPicker()
    {
        if (!pickerCabello.activeInHierarchy)
        {
            pickerCabello.SetActive(true);
            hideCabello.SetActive(true);

        }
        else if (pickerCabello.activeInHierarchy)
        {
            pickerCabello.SetActive(false);
            hideCabello.SetActive(false);

        }

        if (pickerPiel.activeInHierarchy)
        {
            pickerPiel.SetActive(false);
            hidePiel.SetActive(false);

        }

        if (pickerOjos.activeInHierarchy)
        {
            pickerOjos.SetActive(false);
            hideOjos.SetActive(false);

        }
        SoundManager.PlaySFX("playerline");
    }

}
