/*
 * Builds the versus screen. Awake loads the large player sheets for the computer and human ids and
 * shows frame 3 of each, and Start loads the "Game" screen three seconds later. posY maps a
 * numeric index to a vertical offset.
 */
using UnityEngine;

public class Versus : MonoBehaviour {
	public SpriteRenderer s1;
	public SpriteRenderer s2;
	public GameObject avatar;

	public Sprite[] spritePlayer;
	public Sprite[] spriteAi;



	void Awake () {
		// Sheets load from a folder named after the id; indexing [3] needs at least four sprites
		// there, otherwise it throws.
		spriteAi = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/"+PlayerPrefs.GetInt("idComputer"));
		s2.sprite = spriteAi [3];

		// An idPlayer of 0 keeps the avatar object and leaves s1 empty; any other id hides the
		// avatar and shows that player's frame 3.
		if(PlayerPrefs.GetInt("idPlayer") != 0){
			avatar.SetActive(false);
			spritePlayer = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/"+PlayerPrefs.GetInt("idPlayer"));
			s1.sprite = spritePlayer[3];
		}else{
			s1.sprite = null;
		}
	}

	// Use this for initialization
	void Start () {
		Invoke("uGame",3);
	}

	public void dGame()
	{
		SoundManager.PlaySFX ("Play", false);
	}

	public void uGame()
	{
		SMGameEnvironment.Instance.SceneManager.LoadScreen("Game");
		// Clears the timed call from Start when uGame is run earlier by other code, so the load is
		// not requested a second time.
		CancelInvoke("uGame");
	}

	/// <summary>
	/// Returns a per-index vertical offset; most indices map to 0. Any index without a case, such
	/// as 114 to 116, anything above 117 or a negative one, also yields 0. Example: posY(30)
	/// returns 0.275, while posY(115) matches no case and returns 0.
	/// </summary>
	float posY(int indice)
	{
		float posy = 0;
		// Cases run from 0 to 113 with 117 added; a new index needs its own case, because a
		// missing one silently yields 0 rather than an error.
		switch (indice) {
		case 0:
			posy=0.0f;
			break;
		case 1:
			posy=0.0f;
			break;
		case 2:
			posy=0.0f;
			break;
		case 3:
			posy=0.132f;
			break;
		case 4:
			posy=0.0f;
			break;
		case 5:
			posy=0.156f;
			break;
		case 6:
			posy=0.0f;
			break;
		case 7:
			posy=0.068f;
			break;
		case 8:
			posy=0.0f;
			break;
		case 9:
			posy=0.19f;
			break;
		case 10:
			posy=0.0f;
			break;
		case 11:
			posy=0.0f;
			break;
		case 12:
			posy=0.161f;
			break;
		case 13:
			posy=0.0f;
			break;
		case 14:
			posy=0.0f;
			break;
		case 15:
			posy=0.0f;
			break;
		case 16:
			posy=0.0f;
			break;
		case 17:
			posy=0.0f;
			break;
		case 18:
			posy=0.121f;
			break;
		case 19:
			posy=0.0f;
			break;
		case 20:
			posy=0.0f;
			break;
		case 21:
			posy=0.0f;
			break;
		case 22:
			posy=0.093f;
			break;
		case 23:
			posy=0.0f;
			break;
		case 24:
			posy=0.0f;
			break;
		case 25:
			posy=0.0f;
			break;
		case 26:
			posy=0.0f;
			break;
		case 27:
			posy=0.0f;
			break;
		case 28:
			posy=0.0f;
			break;
		case 29:
			posy=0.0f;
			break;
		case 30:
			posy=0.275f;
			break;
		case 31:
			posy=0.0f;
			break;
		case 32:
			posy=0.0f;
			break;
		case 33:
			posy=0.0f;
			break;
		case 34:
			posy=0.0f;
			break;
		case 35:
			posy=0.0f;
			break;
		case 36:
			posy=0.0f;
			break;
		case 37:
			posy=0.0f;
			break;
		case 38:
			posy=0.0f;
			break;
		case 39:
			posy=0.0f;
			break;
		case 40:
			posy=0.0f;
			break;
		case 41:
			posy=0.0f;
			break;
		case 42:
			posy=0.0f;
			break;
		case 43:
			posy=0.0f;
			break;
		case 44:
			posy=0.0f;
			break;
		case 45:
			posy=0.0f;
			break;
		case 46:
			posy=0.0f;
			break;
		case 47:
			posy=0.0f;
			break;
		case 48:
			posy=0.0f;
			break;
		case 49:
			posy=0.0f;
			break;
		case 50:
			posy=0.0f;
			break;
		case 51:
			posy=0.0f;
			break;
		case 52:
			posy=0.0f;
			break;
		case 53:
			posy=0.0f;
			break;
		case 54:
			posy=0.0f;
			break;
		case 55:
			posy=0.0f;
			break;
		case 56:
			posy=0.0f;
			break;
		case 57:
			posy=0.0f;
			break;
		case 58:
			posy=0.0f;
			break;
		case 59:
			posy=0.0f;
			break;
		case 60:
			posy=0.0f;
			break;
		case 61:
			posy=0.11f;
			break;
		case 62:
			posy=0.0f;
			break;
		case 63:
			posy=0.0f;
			break;
		case 64:
			posy=0.0f;
			break;
		case 65:
			posy=0.0f;
			break;
		case 66:
			posy=0.0f;
			break;
		case 67:
			posy=0.247f;
			break;
		case 68:
			posy=0.0f;
			break;
		case 69:
			posy=0.0f;
			break;
		case 70:
			posy=0.136f;
			break;
		case 71:
			posy=0.10f;
			break;
		case 72:
			posy=0.0f;
			break;
		case 73:
			posy=0.215f;
			break;
		case 74:
			posy=0.0f;
			break;
		case 75:
			posy=0.3f;
			break;
		case 76:
			posy=0.094f;
			break;
		case 77:
			posy=0.231f;
			break;
		case 78:
			posy=0.093f;
			break;
		case 79:
			posy=0.0f;
			break;
		case 80:
			posy=0.066f;
			break;
		case 81:
			posy=0.154f;
			break;
		case 82:
			posy=0.0f;
			break;
		case 83:
			posy=0.0f;
			break;
		case 84:
			posy=0.05f;
			break;
		case 85:
			posy=0.248f;
			break;
		case 86:
			posy=0.1f;
			break;
		case 87:
			posy=0.117f;
			break;
		case 88:
			posy=0.0f;
			break;
		case 89:
			posy=0.0f;
			break;
		case 90:
			posy=0.0f;
			break;
		case 91:
			posy=0.0f;
			break;
		case 92:
			posy=0.0f;
			break;
		case 93:
			posy=0.0f;
			break;
		case 94:
			posy=0.0f;
			break;
		case 95:
			posy=0.0f;
			break;
		case 96:
			posy=0.0f;
			break;
		case 97:
			posy=0.0f;
			break;
		case 98:
			posy=0.0f;
			break;
		case 99:
			posy=0.0f;
			break;
		case 100:
			posy=0.0f;
			break;
		case 101:
			posy=0.0f;
			break;
		case 102:
			posy=0.0f;
			break;
		case 103:
			posy=0.0f;
			break;
		case 104:
			posy=0.0f;
			break;
		case 105:
			posy=0.0f;
			break;
		case 106:
			posy=0.0f;
			break;
		case 107:
			posy=0.0f;
			break;
		case 108:
			posy=0.0f;
			break;
		case 109:
			posy=0.0f;
			break;
		case 110:
			posy=0.3f;
			break;
		case 111:
			posy=0.0f;
			break;
		case 112:
			posy=0.0f;
			break;
		case 113:
			posy=0.0f;
			break;
		// The only case beyond 113.
		case 117:
			posy=0.39f;
			break;
		}
		return posy;
	}
}
