/*
 * Stacks animation objects in depth. Each Ordenar call places the object 0.1 below the last stored
 * z, so the first call gets -0.1 and the second -0.2.
 */
using UnityEngine;


public class GestorAnimaciones : MonoBehaviour {

	GameObject animacion;
	float capa = 0f;

		public void Animacion(string txtAnimacion) {
			switch(txtAnimacion) {
			case "kOut":
				break; 
			case "Gol":
				break;
			}
	}

	public void Ordenar(GameObject objAnimacion){
		if(objAnimacion)
		{
			objAnimacion.transform.position = new Vector3(objAnimacion.transform.position.x, objAnimacion.transform.position.y, capa - 0.1f);
			capa = objAnimacion.transform.position.z;
		}
	}
}
