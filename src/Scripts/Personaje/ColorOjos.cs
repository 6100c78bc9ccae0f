/*
 * Manages the eye color. Start applies the color saved under "ColorOjos" to the eyes and indicator
 * and registers itself with the eye HSVPicker, which calls changeColor to save and repaint.
 * ShowPicker opens or closes that picker and shuts the hair and skin pickers.
 */
using UnityEngine;

public class ColorOjos : MonoBehaviour
{

    public SpriteRenderer ojos, indicador;
    public GameObject flechaIzq, flechaDer;

    private Color[] colores;
    private int index;
    private int numeroColores = 3;
    private Color color;

    public GameObject pickerPiel;
    public GameObject pickerCabello;
    public GameObject pickerOjos;
    public GameObject hideOjos,hideCabello,HidePiel;

    private HSVPicker confgPicker;

    // Use this for initialization
    void Start()
    {

        color = PlayerPrefsX.GetColor("ColorOjos");
        setColor(color);


        // The picker is hidden at start, and the HSVPicker reference is still taken from it.
        if (pickerOjos.activeInHierarchy)
        {
            pickerOjos.SetActive(false);
        }

        confgPicker = pickerOjos.GetComponent<HSVPicker>();

        confgPicker.colorOjos = this;
    }

    /// <summary>
    /// Stores the color before applying it, so the next Start shows the last pick.
    /// </summary>
    public void changeColor(Color getColor)
    {

        PlayerPrefsX.SetColor("ColorOjos", getColor);


        color = getColor;
        setColor(color);

    }

    private void setColor(Color getColor)
    {
        ojos.color = getColor;
        indicador.color = getColor;
    }

    /// <summary>
    /// Wraps over the three slots: 0 goes to 2, any other index goes one down. Only the index and
    /// the right arrow are touched.
    /// </summary>
    public void IzuierdaOjos()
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
    /// From 2 it wraps to 0 through -1; otherwise it goes one up and shows the left arrow.
    /// </summary>
    public void DerechaOjos()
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
    /// This picker is toggled with its overlay and the other two are closed, so only one color
    /// picker is open at a time.
    /// </summary>
    public void ShowPicker()
    {
        if (!pickerOjos.activeInHierarchy)
        {
            pickerOjos.SetActive(true);
            hideOjos.SetActive(true);
        }
        else if (pickerOjos.activeInHierarchy)
        {
            pickerOjos.SetActive(false);
            hideOjos.SetActive(false);
        }
        if (pickerCabello.activeInHierarchy)
        {
            pickerCabello.SetActive(false);
            hideCabello.SetActive(false);
        }


        if (pickerPiel.activeInHierarchy)
        {
            pickerPiel.SetActive(false);
            HidePiel.SetActive(false);
        }
        SoundManager.PlaySFX("playerline");
    }

}
