/*
 * Runs an avatar editor with eight part categories, numbered 0 to 7 and saved under
 * "AvItemSelected", each browsed from its own sprite sheet in pages of four slots. Start or a
 * category button loads that category's sheet and works out the page that holds its saved choice;
 * updateButtons then redraws the slots, arrows and markers. When the chosen item is on the visible
 * page, updateButtons calls SetIndex, which saves the choice to PlayerPrefs and reloads the
 * preview sprites. Aceptar saves the nickname, posts all saved choices with start and end times as
 * a form, then loads "Home".
 */
using UnityEngine;
using System.Collections;

public class Avatar : MonoBehaviour {

	/// <summary>
	/// t1 to t8 give the positions that indicadorTipo moves to for categories 0 to 7, in that
	/// order.
	/// </summary>
	public Transform t1;
	public Transform t2;
	public Transform t3;
	public Transform t4;
	public Transform t5;
	public Transform t6;
	public Transform t7;
	public Transform t8;

	/// <summary>
	/// s1 to s4 are the four slots of the visible page and show items index to index+3.
	/// </summary>
	public SpriteRenderer s1;
	public SpriteRenderer s2;
	public SpriteRenderer s3;
	public SpriteRenderer s4;
	public SpriteRenderer indicadorTipo;
	public SpriteRenderer indicadorItem;

	public SpriteRenderer sIzquierda;
	public SpriteRenderer sDerecha;

	public SpriteRenderer cabello;
	public SpriteRenderer ojos;
	public SpriteRenderer fondoOjos;
	public SpriteRenderer boca;
	public SpriteRenderer nariz;

	public SpriteRenderer rostro;
	public SpriteRenderer cejas;
	public SpriteRenderer barba;
	public SpriteRenderer sombrero;

	/// <summary>
	/// Holds the sheet of the current category and is replaced each time a Set method runs.
	/// </summary>
	public Sprite[] spriteSheet;
	public Sprite[] spritesItems;

	/// <summary>
	/// Absolute number of the first item on the visible page, kept as a multiple of four by the Set
	/// methods and the arrows.
	/// </summary>
	private int index;
    /// <summary>
    /// Absolute number of the chosen item in the current sheet, not a slot position.
    /// </summary>
    private int selected;
	/// <summary>
	/// Copy of "AvItemSelected" that decides where updateButtons puts the category marker.
	/// </summary>
	private int tipoSelect;
	/// <summary>
	/// Number of sprites in spriteSheet, which bounds paging and which slots are filled.
	/// </summary>
	private int totalItems;

	private bool editing;
	public tk2dUITextInput txtNickName;

	private string horaInicio;
	private string uniqueId;

	// Use this for initialization
	void Start () 
	{
		// GetInt returns 0 for a missing key, so on a first run the face category opens.
		tipoSelect= PlayerPrefs.GetInt("AvItemSelected");
		if(tipoSelect==0)
		{
			selected=PlayerPrefs.GetInt("TipoCara");
			SetRostro();
		}
		else
		{
			switch(tipoSelect)
			{
			case 1:
				selected=PlayerPrefs.GetInt("TipoNariz");
				SetNariz();
				break;
			case 2:
				selected=PlayerPrefs.GetInt("TipoBarba");
				SetBarba();
				break;
			case 3:
				selected=PlayerPrefs.GetInt("TipoCabello");
				SetCabello();
				break;
			case 4:
				selected=PlayerPrefs.GetInt("TipoBoca");
				SetBoca();
				break;
			case 5:
				selected=PlayerPrefs.GetInt("TipoOjos");
				SetOjos();
				break;
			case 6:
				selected=PlayerPrefs.GetInt("TipoCejas");
				SetCejas();
				break;
			case 7:
				selected=PlayerPrefs.GetInt("TipoSombrero");
				SetSombrero();
				break;
			}

			// Each SetIndex call stores its argument under the key of the category now held in
			// "AvItemSelected", then reloads all nine preview sprites from PlayerPrefs.
			SetIndex(PlayerPrefs.GetInt("TipoNariz"));
			SetIndex(PlayerPrefs.GetInt("TipoBarba"));
			SetIndex(PlayerPrefs.GetInt("TipoCabello"));
			SetIndex(PlayerPrefs.GetInt("TipoBoca"));
			SetIndex(PlayerPrefs.GetInt("TipoOjos"));
			SetIndex(PlayerPrefs.GetInt("TipoCejas"));
			SetIndex(PlayerPrefs.GetInt("TipoSombrero"));

			updateButtons();
			
		}

		print("Valor tipo Select "+tipoSelect);


		// With a nickname already saved, the input is filled and disabled, so Update no longer
		// reacts to Enter.
		if(PlayerPrefs.HasKey("Nick"))
		{
			txtNickName.GetComponent<tk2dUITextInput>().enabled=false;
			txtNickName.GetComponent<tk2dUITextInput>().Text = PlayerPrefs.GetString("Nick");
		}

		// Records the identifier and start time that Registrar later sends.
		SendTime();
	}
	/// <summary>
	/// Picks the category from the pressed button's tag; a tag outside the eight listed does
	/// nothing.
	/// </summary>
	public void TipoSeleccionado(tk2dUIItem boton)
	{
		if(boton.GetComponent<tk2dUIItem>().tag =="Rostro")
		{
			SetRostro();
		}
		else if(boton.GetComponent<tk2dUIItem>().tag =="Nariz")
		{
			SetNariz();
		}
		else if(boton.GetComponent<tk2dUIItem>().tag =="Barba")
		{
			SetBarba();
		}
		else if(boton.GetComponent<tk2dUIItem>().tag =="Cabello")
		{
			SetCabello();
		}
			else if(boton.GetComponent<tk2dUIItem>().tag =="Boca")
		{
			SetBoca();
		}
		else if(boton.GetComponent<tk2dUIItem>().tag =="Ojos")
		{
			SetOjos();
		}
		else if(boton.GetComponent<tk2dUIItem>().tag =="Cejas")
		{
			SetCejas();
		}
		else if(boton.GetComponent<tk2dUIItem>().tag =="Hat")
		{
			SetSombrero();
		}
	}

	public void ItemSelected(tk2dUIItem boton)
	{
		
		 // Button names must parse as integers, or int.Parse throws; names 1 to 4 map to slots 0
		 // to 3, and other values leave selected unchanged.
		 int sel= int.Parse(boton.name)-1;
		switch(sel)
		{
			case 0:
				// The choice is stored as index plus slot; with index 4, the button named "3"
				// gives selected 6, and updateButtons then marks and saves it.
				selected=index;
				updateButtons();
				break;
			case 1:
				selected=index+1;
				updateButtons();
				break;
			case 2:
				selected=index+2;
				updateButtons();
				break;
			case 3:
				selected=index+3;
				updateButtons();
				break;
		}
	}

	/// <summary>
	/// Uses the category saved in PlayerPrefs rather than tipoSelect; for a value outside 0 to 7
	/// nothing is written, but the preview is still reloaded.
	/// </summary>
	private void SetIndex(int id)
	{
		switch(PlayerPrefs.GetInt("AvItemSelected"))
		{
		case 0:
			PlayerPrefs.SetInt("TipoCara",id);
			break;
		case 1:
			PlayerPrefs.SetInt("TipoNariz",id);
			break;
		case 2:
			PlayerPrefs.SetInt("TipoBarba",id);
			break;
		case 3:
			PlayerPrefs.SetInt("TipoCabello",id);
			break;
		case 4:
			PlayerPrefs.SetInt("TipoBoca",id);
			break;
		case 5:
			PlayerPrefs.SetInt("TipoOjos",id);
			break;
		case 6:
			PlayerPrefs.SetInt("TipoCejas",id);
			break;
		case 7:
			PlayerPrefs.SetInt("TipoSombrero",id);
			break;
		}

		// Each preview part loads "Avatar/<folder>/<number>" from Resources, and a missing asset
		// makes Resources.Load return null, which blanks that renderer.
		rostro.sprite=Resources.Load<Sprite>("Avatar/Cara/"+PlayerPrefs.GetInt("TipoCara"));
		ojos.sprite=Resources.Load<Sprite>("Avatar/Ojos/"+PlayerPrefs.GetInt("TipoOjos"));
		// The eye background shares the "TipoOjos" number, so eyes and their background always
		// change together.
		fondoOjos.sprite=Resources.Load<Sprite>("Avatar/FondoOjos/"+PlayerPrefs.GetInt("TipoOjos"));
		boca.sprite=Resources.Load<Sprite>("Avatar/Bocas/"+PlayerPrefs.GetInt("TipoBoca"));
		nariz.sprite=Resources.Load<Sprite>("Avatar/Nariz/"+PlayerPrefs.GetInt("TipoNariz"));

		cabello.sprite=Resources.Load<Sprite>("Avatar/Cabellos/"+PlayerPrefs.GetInt("TipoCabello"));
		cejas.sprite=Resources.Load<Sprite>("Avatar/Cejas/"+PlayerPrefs.GetInt("TipoCejas"));
		barba.sprite=Resources.Load<Sprite>("Avatar/Barba/"+PlayerPrefs.GetInt("TipoBarba"));
		sombrero.sprite=Resources.Load<Sprite>("Avatar/Sombreros/"+PlayerPrefs.GetInt("TipoSombrero"));
	}

	/// <summary>
	/// Marks face as the current category, loads its sheet and opens the page holding the saved
	/// face.
	/// </summary>
	private void SetRostro()
	{
		PlayerPrefs.SetInt("AvItemSelected",0);
		spriteSheet =Resources.LoadAll<Sprite>("InterfazAvatar/caras");
		tipoSelect=PlayerPrefs.GetInt("AvItemSelected");
		totalItems=spriteSheet.Length;
			
		// The page is ceil((choice+1)/4): choice 5 gives 6/4 = 1 and a remainder of 2, so page 2
		// and index 4, with item 5 in the second slot; choice 3 gives 4/4 = 1 and no remainder, so
		// page 1 and index 0.
		int pagina= (PlayerPrefs.GetInt("TipoCara")+1)/4;
		int completas= pagina;

		int incompleta;
		if((PlayerPrefs.GetInt("TipoCara")+1)%4 !=0)
			incompleta=1;
		else
			incompleta=0;

		pagina=completas+incompleta;

        index= (pagina*4)-4;
        selected=PlayerPrefs.GetInt("TipoCara");
		updateButtons();
	}

	/// <summary>
	/// Same paging as SetRostro, using "TipoNariz" and the nariz sheet.
	/// </summary>
	private void SetNariz()
	{
		PlayerPrefs.SetInt("AvItemSelected",1);
		spriteSheet =Resources.LoadAll<Sprite>("InterfazAvatar/nariz");
		tipoSelect=PlayerPrefs.GetInt("AvItemSelected");
		totalItems=spriteSheet.Length;

		int pagina= (PlayerPrefs.GetInt("TipoNariz")+1)/4;
		int completas= pagina;
		
		int incompleta;
		if((PlayerPrefs.GetInt("TipoNariz")+1)%4 !=0)
			incompleta=1;
		else
			incompleta=0;
		
		pagina=completas+incompleta;

		index= (pagina*4)-4;
        selected=PlayerPrefs.GetInt("TipoNariz");
		updateButtons();
	}
	/// <summary>
	/// Same paging as SetRostro, using "TipoBarba" and the barba sheet.
	/// </summary>
	private void SetBarba()
	{
		PlayerPrefs.SetInt("AvItemSelected",2);
		spriteSheet =Resources.LoadAll<Sprite>("InterfazAvatar/barba");
		tipoSelect=PlayerPrefs.GetInt("AvItemSelected");
		totalItems=spriteSheet.Length;

		int pagina= (PlayerPrefs.GetInt("TipoBarba")+1)/4;
		int completas= pagina;
		
		int incompleta;
		if((PlayerPrefs.GetInt("TipoBarba")+1)%4 !=0)
			incompleta=1;
		else
			incompleta=0;
		
		pagina=completas+incompleta;

		index= (pagina*4)-4;
        selected=PlayerPrefs.GetInt("TipoBarba");
		updateButtons();
	}

	/// <summary>
	/// Same paging as SetRostro, using "TipoCabello" and the cabello sheet.
	/// </summary>
	private void SetCabello()
	{
		PlayerPrefs.SetInt("AvItemSelected",3);
		spriteSheet =Resources.LoadAll<Sprite>("InterfazAvatar/cabello");
		tipoSelect=PlayerPrefs.GetInt("AvItemSelected");
		totalItems=spriteSheet.Length;

		int pagina= (PlayerPrefs.GetInt("TipoCabello")+1)/4;
		int completas= pagina;
		
		int incompleta;
		if((PlayerPrefs.GetInt("TipoCabello")+1)%4 !=0)
			incompleta=1;
		else
			incompleta=0;
		
		pagina=completas+incompleta;

		index= (pagina*4)-4;
        selected=PlayerPrefs.GetInt("TipoCabello");

		print("Valor tipo Select "+tipoSelect);
		updateButtons();
	}
	/// <summary>
	/// Same paging as SetRostro, using "TipoBoca" and the bocas sheet.
	/// </summary>
	private void SetBoca()
	{
		PlayerPrefs.SetInt("AvItemSelected",4);
		spriteSheet =Resources.LoadAll<Sprite>("InterfazAvatar/bocas");
		tipoSelect=PlayerPrefs.GetInt("AvItemSelected");
		totalItems=spriteSheet.Length;

		int pagina= (PlayerPrefs.GetInt("TipoBoca")+1)/4;
		int completas= pagina;
		
		int incompleta;
		if((PlayerPrefs.GetInt("TipoBoca")+1)%4 !=0)
			incompleta=1;
		else
			incompleta=0;
		
		pagina=completas+incompleta;

		index= (pagina*4)-4;
        selected=PlayerPrefs.GetInt("TipoBoca");

		updateButtons();
	}
	/// <summary>
	/// Same paging as SetRostro, using "TipoOjos" and the ojos sheet.
	/// </summary>
	private void SetOjos()
	{
		PlayerPrefs.SetInt("AvItemSelected",5);
		spriteSheet =Resources.LoadAll<Sprite>("InterfazAvatar/ojos");
		tipoSelect=PlayerPrefs.GetInt("AvItemSelected");
		totalItems=spriteSheet.Length;

		int pagina= (PlayerPrefs.GetInt("TipoOjos")+1)/4;
		int completas= pagina;
		
		int incompleta;
		if((PlayerPrefs.GetInt("TipoOjos")+1)%4 !=0)
			incompleta=1;
		else
			incompleta=0;
		
		pagina=completas+incompleta;

		index= (pagina*4)-4;
        selected=PlayerPrefs.GetInt("TipoOjos");
		updateButtons();
	}
	/// <summary>
	/// Same paging as SetRostro, using "TipoCejas" and the cejas sheet.
	/// </summary>
	private void SetCejas()
	{
		PlayerPrefs.SetInt("AvItemSelected",6);
		spriteSheet =Resources.LoadAll<Sprite>("InterfazAvatar/cejas");
		tipoSelect=PlayerPrefs.GetInt("AvItemSelected");
		totalItems=spriteSheet.Length;

		int pagina= (PlayerPrefs.GetInt("TipoCejas")+1)/4;
		int completas= pagina;
		
		int incompleta;
		if((PlayerPrefs.GetInt("TipoCejas")+1)%4 !=0)
			incompleta=1;
		else
			incompleta=0;
		
		pagina=completas+incompleta;

		index= (pagina*4)-4;
        selected=PlayerPrefs.GetInt("TipoCejas");
		updateButtons();
	}

	/// <summary>
	/// Same paging as SetRostro, using "TipoSombrero" and the Hat sheet.
	/// </summary>
	private void SetSombrero()
	{
		PlayerPrefs.SetInt("AvItemSelected",7);
		spriteSheet =Resources.LoadAll<Sprite>("InterfazAvatar/Hat");
		tipoSelect=PlayerPrefs.GetInt("AvItemSelected");
		totalItems=spriteSheet.Length;

		int pagina= (PlayerPrefs.GetInt("TipoSombrero")+1)/4;
		int completas= pagina;
		
		int incompleta;
		if((PlayerPrefs.GetInt("TipoSombrero")+1)%4 !=0)
			incompleta=1;
		else
			incompleta=0;
		
		pagina=completas+incompleta;

		index= (pagina*4)-4;
        selected=PlayerPrefs.GetInt("TipoSombrero");
		updateButtons();
	}

	/// <summary>
	/// Goes back one page of four; on the first page nothing happens.
	/// </summary>
	public void Izquierda()
	{

		if(index>0)
		{	
			index=index-4;
			updateButtons();
		}

	}
	public void Derecha()
	{
		// Moves forward only if an item exists past this page; with 10 items and index 8, 10 > 12
		// fails and the page stays.
		if(totalItems >index+4)
		{	
			index=index+4;
			updateButtons();
		}
	}
	private void updateButtons()
	{

		// On the first page the right arrow is always shown, whatever totalItems is.
		if(index==0)
		{
			sIzquierda.gameObject.SetActive(false);
			sDerecha.gameObject.SetActive(true);
		}
		else
		{
			sIzquierda.gameObject.SetActive(true);
			if(index+4>=totalItems)
			{
				sDerecha.gameObject.SetActive(false);
			}
			else
			{
				sDerecha.gameObject.SetActive(true);
			}
		}



		// Each later check turns on its slot and hides those after it, so with 10 items and index
		// 8 only s1 and s2 stay visible.
		if(totalItems >index)
		{
			s1.sprite=spriteSheet[index];
			s2.gameObject.SetActive(false);
			s3.gameObject.SetActive(false);
			s4.gameObject.SetActive(false);
		}


		if(totalItems >index+1)
		{
			s2.gameObject.SetActive(true);
			s2.sprite=spriteSheet[index+1];
			s3.gameObject.SetActive(false);
			s4.gameObject.SetActive(false);
		}

		
		if(totalItems >index+2)
		{
			s3.gameObject.SetActive(true);
			s3.sprite=spriteSheet[index+2];
			s4.gameObject.SetActive(false);
		}


		if(totalItems > index+3)
		{
			s4.gameObject.SetActive(true);
			s4.sprite=spriteSheet[index+3];
		}


		Vector3 posSprt = new Vector3(2.89f,1.48f,0);

		// If the chosen item is on this page, the marker moves to its slot and SetIndex saves it
		// and refreshes the preview; otherwise the marker is hidden.
		if(index==selected)
		{
			indicadorItem.gameObject.SetActive(true);
			posSprt=s1.transform.position;

			SetIndex(index);
		}
		else if(index+1==selected)
		{
			indicadorItem.gameObject.SetActive(true);
			posSprt=s2.transform.position;
			SetIndex(index+1);
		}
		else if(index+2==selected)
		{
			indicadorItem.gameObject.SetActive(true);
			posSprt=s3.transform.position;
			SetIndex(index+2);
		}
		else if(index+3==selected)
		{
			indicadorItem.gameObject.SetActive(true);
			posSprt=s4.transform.position;
			SetIndex(index+3);
		}
		else
		{
			indicadorItem.gameObject.SetActive(false);
		}

		
		indicadorItem.transform.position=posSprt;



		// The fixed vector is kept only when tipoSelect falls outside 0 to 7.
		Vector3 posType= new Vector3(1.38f,1.49f,0);

		switch(tipoSelect)
		{
		case 0:
			posType=t1.transform.position;
			break;
		case 1:
			posType=t2.transform.position;
			break;
		case 2:
			posType=t3.transform.position;
			break;
		case 3:
			posType=t4.transform.position;
			break;
		case 4:
			posType=t5.transform.position;
			break;
		case 5:
			posType=t6.transform.position;
			break;
		case 6:
			posType=t7.transform.position;
			break;
		case 7:
			posType=t8.transform.position;
			break;
		}

		indicadorTipo.transform.position=posType;


	}

	/// <summary>
	/// Requires at least two characters, then saves the nickname and locks the input.
	/// </summary>
	public void NickName ()
	{
		if(txtNickName.Text.Length<2)
		{
			print ("Debes escribir tu Nick name");
		}
		else
		{
			PlayerPrefs.SetString("Nick",txtNickName.Text);
			txtNickName.GetComponent<tk2dUITextInput>().enabled=false;
			txtNickName.cursor.SetActive(false);
		}

	}



	void Update()
	{
		if(txtNickName.GetComponent<tk2dUITextInput>().enabled)
		{
			if(txtNickName.IsFocus==true)
			{
				// Accepts both the main Return key and the keypad enter key.
				if(Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown("enter"))
				{
						NickName();
				}
			}
		}
	}

	
	/// <summary>
	/// Validates and saves the nickname like NickName, then sends the data and leaves the screen.
	/// </summary>
	public void Aceptar()
	{
		if(txtNickName.Text.Length<2)
		{
			print ("Debes escribir tu Nick name");
		}
		else
		{
			PlayerPrefs.SetString("Nick",txtNickName.Text);
			txtNickName.GetComponent<tk2dUITextInput>().enabled=false;
			txtNickName.cursor.SetActive(false);
			
			// StartCoroutine runs Registrar at once up to its first yield, so the form is built
			// and the request created before the scene changes.
			StartCoroutine("Registrar");
			SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");
			DestroyObject(this.gameObject);
		}
	}

	private void SendTime()
	{
		// The device identifier becomes the "id" field, and the start time uses "H:m:s" without
		// zero padding, for example 9:5:3.
		uniqueId=SystemInfo.deviceUniqueIdentifier;
		horaInicio=System.DateTime.Now.ToString("H:m:s");
		print ("ID que envie "+ uniqueId);
	}

	IEnumerator Registrar()
	{
		WWWForm form = new WWWForm();
		form.AddField("id", uniqueId);
		form.AddField("rostro", PlayerPrefs.GetInt("TipoCara"));
		form.AddField("barba", PlayerPrefs.GetInt("TipoBarba"));
		form.AddField("cabello", PlayerPrefs.GetInt("TipoCabello"));
		form.AddField("boca", PlayerPrefs.GetInt("TipoBoca"));
		form.AddField("ojos",PlayerPrefs.GetInt("TipoOjos"));
		form.AddField("cejas",PlayerPrefs.GetInt("TipoCejas"));
		form.AddField("nariz",PlayerPrefs.GetInt("TipoNariz"));
		form.AddField("sombrero",PlayerPrefs.GetInt("TipoSombrero"));

		form.AddField("cPiel",PlayerPrefs.GetInt("Color"));
		form.AddField("cCabello",PlayerPrefs.GetInt("ColorCabelloSelect"));
		form.AddField("cOjos",PlayerPrefs.GetInt("ColorOjosSelect"));

		form.AddField("tInicio",horaInicio);
		// The end time is taken when the form is built, just after Aceptar was pressed.
		form.AddField("tFin",System.DateTime.Now.ToString("H:m:s"));

		string url="http://avatar-studio.example/portales/FinalMatchExperimento/Avatar.php";
		WWW www=new WWW(url,form);

		
		print ("request ");
		// Waiting happens in a second coroutine, and Registrar ends at once.
		StartCoroutine(WaitForRequest(www));
		yield break;
	}
	
	IEnumerator WaitForRequest(WWW www)
	{
		// Suspends until the request finishes; on an error, the error and any response text are
		// logged, and success does nothing.
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			
		} else {
			Debug.Log("WWW Error: "+ www.error);
			print ("Error "+ www.text);
		}    
	}
}
