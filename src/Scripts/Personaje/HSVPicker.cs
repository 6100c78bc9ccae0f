// The colour picker the avatar screen opens for the skin, hair or eye colour (ColorPiel, ColorCabello, ColorOjos ShowPicker): the colour picked on it goes to the script that set itself on it.
using UnityEngine;

public class HSVPicker : MonoBehaviour {

	public ColorPiel colorPiel;
	public ColorCabello colorCabello;
	public ColorOjos colorOjos;

	public void AssignColor(Color color) {
		if (colorPiel)
			colorPiel.changeColor(color);
		if (colorCabello)
			colorCabello.changeColor(color);
		if (colorOjos)
			colorOjos.changeColor(color);
	}
}
