/*
 * Chooses the earring sprite. The choice is kept in the PlayerPrefsX int array "Aretes", with one
 * entry per sex: slot 0 when Sexo is 0 and slot 1 otherwise. Start counts the sprites under
 * Avatar/Aretes, reads the current slot and redraws. The arrows cycle the index, store it through
 * setTipo and report each press to Avatar2, which also calls setAretes when the sex changes.
 */
using UnityEngine;

public class TipoAretes : MonoBehaviour
{
    public SpriteRenderer aretes;
    public GameObject flechaIzq, flechaDer;

    private Avatar2 avatar;
    private int index;
    /// <summary>
    /// Both counts come from the same Resources folder, so the wraparound uses one range for either
    /// sex.
    /// </summary>
    private int cantidadH, cantidadM;
    public GameObject pickerPiel;
    public GameObject pickerCabello;
    public GameObject pickerOjos;

    void Start()
    {
        cantidadH = Resources.LoadAll<Sprite>("Avatar/Aretes").Length;
        cantidadM = Resources.LoadAll<Sprite>("Avatar/Aretes").Length;
        // Needs a scene object named exactly "Avatar2".
        avatar = GameObject.Find("Avatar2").GetComponent<Avatar2>();
        if (PlayerPrefs.GetInt("Sexo") == 0)
        {
            index = PlayerPrefsX.GetIntArray("Aretes")[0];
        }
        else
        {
            index = PlayerPrefsX.GetIntArray("Aretes")[1];
        }
        
        setTipo(index);
    }

    /// <summary>
    /// Rewrites the whole two-entry array and keeps the other sex's slot. For example, with Sexo 1,
    /// id 3 and a stored [2, 0], the result is [2, 3].
    /// </summary>
    public void setTipo(int id)
    {
        if (PlayerPrefs.GetInt("Sexo") == 0)
        {
            PlayerPrefsX.SetIntArray("Aretes", new[] {id, PlayerPrefsX.GetIntArray("Aretes")[1]});
        }
        else
        {
            PlayerPrefsX.SetIntArray("Aretes", new[] {PlayerPrefsX.GetIntArray("Aretes")[0], id});
        }
        setAretes();
    }

    /// <summary>
    /// Loads the sprite named by the slot value padded to two digits; for example, index 3 loads
    /// "Avatar/Aretes/03".
    /// </summary>
    public void setAretes()
    {
        if (PlayerPrefs.GetInt("Sexo") == 0)
        {
            aretes.sprite = Resources.Load<Sprite>("Avatar/Aretes/" + string.Format("{0:00}",PlayerPrefsX.GetIntArray("Aretes")[0]));
        }
        else
        {
            aretes.sprite = Resources.Load<Sprite>("Avatar/Aretes/" + string.Format("{0:00}", PlayerPrefsX.GetIntArray("Aretes")[1]));
        }

        
    }

    public void minScale(tk2dUIItem boton)
    {
        boton.gameObject.transform.localScale = new Vector3(boton.gameObject.transform.localScale.x - 0.1f, boton.gameObject.transform.localScale.y - 0.1f, boton.gameObject.transform.localScale.z);
    }


    /// <summary>
    /// Does nothing while any color picker is open. From 0 it wraps to the sprite count, then steps
    /// down to count - 1; with 4 sprites, 0 becomes 3.
    /// </summary>
    public void IzuierdaArete(tk2dUIItem boton)
    {
        if (pickerPiel.activeInHierarchy || pickerCabello.activeInHierarchy || pickerOjos.activeInHierarchy)
        {
            return;
        }
        if (index == 0)
        {
            if (PlayerPrefs.GetInt("Sexo") == 0)
            {
                index = cantidadH;
            }
            else
            {
                index = cantidadM;
            }
           
        }
        if (index >= 1)
        {
            index--;
            setTipo(index);

        }

        // Restores the 0.1 that minScale took off, then plays the click and counts a move for
        // Avatar2's save check.
        boton.gameObject.transform.localScale = new Vector3(boton.gameObject.transform.localScale.x + 0.1f, boton.gameObject.transform.localScale.y + 0.1f, boton.gameObject.transform.localScale.z);
        SoundManager.PlaySFX("playerline");
        avatar.ContarMovimiento();
    }

    /// <summary>
    /// At the last index (count - 1) it resets to -1, then steps to 0; with 4 sprites, 3 becomes 0.
    /// </summary>
    public void DerechaArete(tk2dUIItem boton)
    {
        if (pickerPiel.activeInHierarchy || pickerCabello.activeInHierarchy || pickerOjos.activeInHierarchy)
        {
            return;
        }
        if (index >= (PlayerPrefs.GetInt("Sexo") == 0 ? cantidadH - 1 : cantidadM - 1))
        {
            
            index = -1;
        }
        if (index < (PlayerPrefs.GetInt("Sexo") == 0 ? cantidadH - 1 : cantidadM - 1))
        {
            index++;
            setTipo(index);
        }

        boton.gameObject.transform.localScale = new Vector3(boton.gameObject.transform.localScale.x + 0.1f, boton.gameObject.transform.localScale.y + 0.1f, boton.gameObject.transform.localScale.z);
        SoundManager.PlaySFX("playerline");
        avatar.ContarMovimiento();
    }
}
