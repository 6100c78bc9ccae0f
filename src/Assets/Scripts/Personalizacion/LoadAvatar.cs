/*
 * Dresses a layered avatar from saved PlayerPrefs choices. ChangePlayer first binds each renderer
 * to a fixed child index of customPlayer. For any nonzero player id it then clears the face parts.
 * For id 0 it loads each part's sprite from a Hombre or Mujer folder chosen by "Sexo", tints the
 * parts from saved colours and moves them to that sex's offsets via setPos. Start applies the
 * saved idPlayer.
 */
using UnityEngine;

public class LoadAvatar : MonoBehaviour
{
		/// <summary>
		/// cara, fOjos, ojos, boca, nariz, cabello, cejas, barba and sombrero are overwritten from
		/// customPlayer's children on every ChangePlayer; aretes, bd and bi keep their Inspector
		/// assignments.
		/// </summary>
		public SpriteRenderer cara;
		public SpriteRenderer ojos;
		public SpriteRenderer fOjos;
		public SpriteRenderer boca;
		public SpriteRenderer nariz;
		public SpriteRenderer cabello;
		public SpriteRenderer cejas;
		public SpriteRenderer barba;
		public SpriteRenderer sombrero;
		public SpriteRenderer bd;
		public SpriteRenderer bi;
		public SpriteRenderer aretes;
		public Transform customPlayer;
		int index;

		void Start ()
		{
				ChangePlayer (PlayerPrefs.GetInt ("idPlayer"));
		}

		public void ChangePlayer (int id)
		{
				// Child order is a contract: 0 is fOjos (whose own child 0 is ojos), 1 boca, 2
				// nariz, 3 cabello, 4 cejas, 5 barba, 6 sombrero; reordering the hierarchy swaps
				// parts.
				cara = customPlayer.GetComponent<SpriteRenderer> ();
				fOjos = customPlayer.transform.GetChild (0).GetComponent<SpriteRenderer> ();
				ojos = fOjos.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ();
				boca = customPlayer.transform.GetChild (1).GetComponent<SpriteRenderer> ();
				nariz = customPlayer.transform.GetChild (2).GetComponent<SpriteRenderer> ();
				cabello = customPlayer.transform.GetChild (3).GetComponent<SpriteRenderer> ();
				cejas = customPlayer.transform.GetChild (4).GetComponent<SpriteRenderer> ();
				barba = customPlayer.transform.GetChild (5).GetComponent<SpriteRenderer> ();
				sombrero = customPlayer.transform.GetChild (6).GetComponent<SpriteRenderer> ();

                // Any id other than 0 clears the part sprites and tints cara white (and bd and bi
                // when bd is set); cara's own sprite is kept.
                if (id != 0)
				{
						ojos.sprite = null;
						fOjos.sprite = null;
						boca.sprite = null;
						nariz.sprite = null;
						cabello.sprite = null;
						cejas.sprite = null;
						barba.sprite = null;
						sombrero.sprite = null;
                        aretes.sprite = null;
						cara.color = new Color (1.0f, 1.0f, 1.0f);

                        if(bd)
                        {
                            bi.color = cara.color;
                            bd.color = cara.color;
                        }
                }
				else
				{
						// Sexo 0 selects the Hombre folders and element 0 of every saved array;
						// any other value selects Mujer and element 1, so every array must hold an
						// entry at that index.
						if (PlayerPrefs.GetInt ("Sexo") == 0)
						{
								// Indices are zero-padded to two digits, e.g. a saved 3 loads
								// Avatar/Hombre/Cara/03; a missing asset leaves the sprite null.
								cara.sprite = Resources.Load<Sprite> ("Avatar/Hombre/Cara/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Cara") [0]));
								ojos.sprite = Resources.Load<Sprite> ("Avatar/Hombre/Ojos/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Ojos") [0]));
								fOjos.sprite = Resources.Load<Sprite> ("Avatar/Hombre/FondoOjos/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Ojos") [0]));
								boca.sprite = Resources.Load<Sprite> ("Avatar/Hombre/Boca/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Boca") [0]));
								nariz.sprite = Resources.Load<Sprite> ("Avatar/Hombre/Nariz/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Nariz") [0]));
								cabello.sprite = Resources.Load<Sprite> ("Avatar/Hombre/Cabello/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Cabello") [0]));
								cejas.sprite = Resources.Load<Sprite> ("Avatar/Hombre/Cejas/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Cejas") [0]));
								barba.sprite = Resources.Load<Sprite> ("Avatar/Hombre/Barba/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Barba") [0]));
								// The male sombrero comes from a shared folder while the female
								// one comes from a Mujer folder; aretes use one shared folder for
								// both.
								sombrero.sprite = Resources.Load<Sprite> ("Avatar/Sombrero/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Sombrero") [0]));
                            	aretes.sprite = Resources.Load<Sprite> ("Avatar/Aretes/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Aretes") [0]));
								setPos (0);
						}
						else
						{
								cara.sprite = Resources.Load<Sprite> ("Avatar/Mujer/Cara/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Cara") [1]));
								ojos.sprite = Resources.Load<Sprite> ("Avatar/Mujer/Ojos/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Ojos") [1]));
								fOjos.sprite = Resources.Load<Sprite> ("Avatar/Mujer/FondoOjos/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Ojos") [1]));
								boca.sprite = Resources.Load<Sprite> ("Avatar/Mujer/Boca/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Boca") [1]));
								nariz.sprite = Resources.Load<Sprite> ("Avatar/Mujer/Nariz/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Nariz") [1]));
								cabello.sprite = Resources.Load<Sprite> ("Avatar/Mujer/Cabello/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Cabello") [1]));
								cejas.sprite = Resources.Load<Sprite> ("Avatar/Mujer/Cejas/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Cejas") [1]));
								barba.sprite = Resources.Load<Sprite> ("Avatar/Mujer/Barba/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Barba") [1]));
								sombrero.sprite = Resources.Load<Sprite> ("Avatar/Mujer/Sombrero/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Sombrero") [1]));
                            	aretes.sprite = Resources.Load<Sprite> ("Avatar/Aretes/" + string.Format ("{0:00}", PlayerPrefsX.GetIntArray ("Aretes") [1]));
								setPos (1);
						}

						// ColorPiel also tints nariz, bd and bi, and ColorCabello also tints cejas
						// and barba, so these stay matched.
						cara.color = PlayerPrefsX.GetColor ("ColorPiel");

                        // bd is optional; when it is set, bi must be set too, and both get the
                        // hand sprites.
                        if(bd)
                        {
                            bd.sprite = Resources.Load<Sprite> ("Avatar/Manos/ManoDer");
                            bi.sprite = Resources.Load<Sprite> ("Avatar/Manos/ManoIzq");
                            bi.color = cara.color;
                            bd.color = cara.color;
                        }

						nariz.color = cara.color;
						cabello.color = PlayerPrefsX.GetColor ("ColorCabello");
						cejas.color = cabello.color;
						barba.color = cabello.color;
						ojos.color = PlayerPrefsX.GetColor ("ColorOjos");
						string textoColorOjos = PlayerPrefsX.GetColor ("ColorOjos").r + "," + PlayerPrefsX.GetColor ("ColorOjos").g + "," + PlayerPrefsX.GetColor ("ColorOjos").b + "," + PlayerPrefsX.GetColor ("ColorOjos").a;
						string[] values = textoColorOjos.Split (',');
						Color colorOjosPlayer = new Color (float.Parse (values [0]), float.Parse (values [1]), float.Parse (values [2]));
				}
		}

		/// <summary>
		/// Places parts relative to the face for each sex: 1 uses the offsets called from the Mujer
		/// branch, and any other value uses the Hombre ones. For example, cabello sits at (-0.172,
		/// 0.339) for 1 and at (0.010, 0.521) otherwise.
		/// </summary>
		public void setPos (int sexo)
		{
				if (sexo == 1) {
						cabello.transform.localPosition = new Vector2 (-0.172f, 0.339f);
						fOjos.transform.localPosition = new Vector2 (0.288f, -0.047f);
						boca.transform.localPosition = new Vector2 (0.275f, -0.567f);
						nariz.transform.localPosition = new Vector2 (0.328f, -0.204f);
                cejas.transform.localPosition = new Vector2(0.204f, 0.085f);
                aretes.transform.localPosition = new Vector2 (-0.724f, -0.589f);
				}
				else
				{
						cabello.transform.localPosition = new Vector2 (0.010f, 0.521f);
						fOjos.transform.localPosition = new Vector2 (0.36f, -0.047f);
						boca.transform.localPosition = new Vector2 (0.292f, -0.612f);
						nariz.transform.localPosition = new Vector2 (0.400f, -0.204f);
                cejas.transform.localPosition = new Vector2(0.276f, 0.085f);
                aretes.transform.localPosition = new Vector2 (-0.741f, -0.542f);
				}
		}
}
