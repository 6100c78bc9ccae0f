/*
 * Manages the skin color for the face, both hands, the nose and the indicator. Start reads
 * "ColorPiel", paints those parts and registers itself with the skin HSVPicker, whose choices
 * return through changeColor to be saved and repainted. ShowPicker toggles the skin picker and
 * closes the other two.
 */
using UnityEngine;

public class ColorPiel : MonoBehaviour
{

    public SpriteRenderer cara, mano1, mano2, nariz, indicador;

    public GameObject flechaIzq, flechaDer;

    private Color[] colores;
    private int index;
    private int numeroColores = 5;

    public GameObject pickerPiel;
    public GameObject pickerCabello;
    public GameObject pickerOjos;
    public GameObject hideOjos,hidePiel,hideCabello;
    private HSVPicker confgPicker;
    private Color color;

    // Use this for initialization
    void Start()
    {

        color = PlayerPrefsX.GetColor("ColorPiel");
        setColor(color);


        // Hides the picker if the scene left it open, then links it back to this component.
        if (pickerPiel.activeInHierarchy)
        {
            pickerPiel.SetActive(false);
        }

        confgPicker = pickerPiel.GetComponent<HSVPicker>();

        confgPicker.colorPiel = this;

    }

    void Update()
    {



    }

    /// <summary>
    /// Saves under "ColorPiel" first, so the next Start restores this color.
    /// </summary>
    public void changeColor(Color getColor)
    {

        PlayerPrefsX.SetColor("ColorPiel", getColor);


        color = getColor;
        setColor(color);

    }

    private void setColor(Color getColor)
    {
        cara.color = getColor;
        mano1.color = getColor;
        mano2.color = getColor;
        nariz.color = getColor;
        indicador.color = getColor;
    }

    /// <summary>
    /// Cycles index over five slots: from 0 it becomes 5, then 4. Unlike the other steps, this one
    /// also stores the new index as "Color", the value Registrar sends as cPiel.
    /// </summary>
    public void Izuierda()
    {


        if (index == 0)
        {
            index = numeroColores;
        }
        if (index >= 1)
        {
            index--;
            PlayerPrefs.SetInt("Color", index);
            if (!flechaDer.activeInHierarchy)
            {
                flechaDer.SetActive(true);
            }

        }
    }

    /// <summary>
    /// From 4 it wraps to 0 through -1; the index is not saved here.
    /// </summary>
    public void Derecha()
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
    /// Uses the same toggle rule as the hair and eye pickers: this one flips and the others close.
    /// </summary>
    public void ShowPicker()
    {
        if (!pickerPiel.activeInHierarchy)
        {
            pickerPiel.SetActive(true);
            hidePiel.SetActive(true);
        }
        else if (pickerPiel.activeInHierarchy)
        {
            pickerPiel.SetActive(false);
            hidePiel.SetActive(false);
        }
        if (pickerCabello.activeInHierarchy)
        {
            pickerCabello.SetActive(false);
            hideCabello.SetActive(false);
        }
        if (pickerOjos.activeInHierarchy)
        {
            pickerOjos.SetActive(false);
            hideOjos.SetActive(false);
        }
        SoundManager.PlaySFX("playerline");
    }

}
