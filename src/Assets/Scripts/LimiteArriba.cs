/*
 * Once at start, moves this object to x 0 and a height set by the screen's aspect ratio, e.g. 5.2
 * at 4:3 and 2.8 at 16:9.
 */
using UnityEngine;

public class LimiteArriba : MonoBehaviour {
    
    private float ancho;
    private float alto;
    private float ajsuteAltura;
    
    void Start (){
        ancho = Screen.width;
        alto = Screen.height;
        float newSize = 4.8f * (1.3333334f / (ancho / alto))/1;
        ajsuteAltura = 0.5f + (newSize - 0.1f - (4.8f - newSize));
        transform.position = new Vector2(0, ajsuteAltura);
    }
}
