/*
 * Builds the game scene when it starts. It loads the background sprite and scales it to fill the
 * orthographic camera view. It posts the device's unique identifier to a server, and the
 * WaitForRequest coroutine feeds the pipe-separated reply into the UI component. It adds five Card
 * components to one "cards" object, and the moveCards coroutine places each card once its cardGO
 * exists. It also keeps the round number, which changeRound toggles between deal mode and winner
 * mode, and the newGame flag, which follows the round.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using UnityEngine.UI;

public class Main : MonoBehaviour{

	public float originalWidth = 1.0f;
	public float originalHeight = 1.0f;
	public float newWidth = 1.0f;
	public float newHeight = 1.0f;

	public float ScreenHeight;
	public float ScreenWidth;

	public Sprite background;
	SpriteRenderer bg_sr;
	public GameObject bgGameObject;


	public GameObject cards;
	public Card card1;
	public Card card2;
	public Card card3;
	public Card card4;
	public Card card5;

	public GameObject UIGO;
	public GameObject winningCardsGO;
	SpriteRenderer wc_sr;
	public Sprite winningCardsBG;

	private int round;

	private bool newGame = true;
	private float version = 1.23f;
	private bool isWrongVersion;
	private WWW www;


	// Use this for initialization
	void Start () {
		//LOAD BACKGROUND
		background = Resources.Load<Sprite>("background");

		//CREATE BACKGROUND GAMEOBJECT
		bgGameObject = new GameObject ("backgroundGO");

		bg_sr = bgGameObject.AddComponent<SpriteRenderer>();

		int bgImageWidth = background.texture.width;
		int bgImageHeight = background.texture.height;

		// Integer division truncates the pixel size before it becomes a world size, so a
		// 1080-pixel texture gives 10, not 10.8.
		float ImageSizeX = bgGameObject.transform.position.x + (bgImageWidth / 100);
		float ImageSizeY = bgGameObject.transform.position.x + (bgImageHeight / 100);

		Vector3 imageScreenSizeWorldPoint = Camera.main.WorldToScreenPoint(new Vector3(ImageSizeX , ImageSizeY ,0));

		ScreenHeight = imageScreenSizeWorldPoint.y;
		ScreenWidth = imageScreenSizeWorldPoint.x;

		// The sprite must be assigned before scaleBG, because scaleBG reads bg_sr.sprite.bounds.
		bgGameObject.GetComponent<SpriteRenderer> ().sprite = background;

		scaleBG (bgGameObject.GetComponent<SpriteRenderer> ().sprite);

		string url = "https://game-server.example/getPlayerInfo.php"; 
		WWWForm form = new WWWForm();
		form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
		www = new WWW (url, form);
		// The coroutine runs only up to its first yield on the request, so the rest of Start,
		// including the creation of UIGO, finishes before the reply is handled.
		StartCoroutine ("WaitForRequest");

		//UI CARDS
		cards = new GameObject ("cards");
		card1 = cards.AddComponent<Card> ();
		card2 = cards.AddComponent<Card> ();
		card3 = cards.AddComponent<Card> ();
		card4 = cards.AddComponent<Card> ();
		card5 = cards.AddComponent<Card> ();
		StartCoroutine ("moveCards");

		//UI
		UIGO = new GameObject("UIGO");
		UIGO.AddComponent<UI>();


	}


	IEnumerator WaitForRequest()
	{
		yield return www;
		if(www.error == null){
			// Reads the reply as '|'-separated fields: 0 is the balance, 1 is the server version,
			// 2 is the chip value, 4 is the EULA value and 5 is the privacy-policy value; field 3
			// is not read. Fewer than six fields, or a field that does not parse, throws and ends
			// the coroutine.
			string[] data = www.text.Split('|');
			int playerBalance = int.Parse (data [0]);
			Debug.Log ("Version: " + data [1]);
			double chipVal = double.Parse (data [2], CultureInfo.InvariantCulture);

			GameObject uiGO = GameObject.Find ("UIGO");
			if (uiGO != null) {
				UI ui = uiGO.GetComponent<UI> ();
				if (ui != null) {
					ui.setEULA (int.Parse (data [4]));
					ui.setPrivPol (int.Parse (data [5]));

					// With this client at 1.23, a server version of "1.24" sets the flag, while
					// "1.23" or lower leaves it false.
					if (version < float.Parse (data [1], CultureInfo.InvariantCulture)) {
						isWrongVersion = true;
						Debug.Log ("Incorrect version!");
						ui.setIncorrectVersion ();
					}
					// updateBalance adds to the running count, so the server balance is added to
					// whatever the count already holds.
					ui.chipBalance.updateBalance (playerBalance);
					ui.setChipValue (chipVal);
				}
			}
	
		}else{
			Debug.Log ("WWW Error: "+ www.error);    
		}
	}

	/// <summary>
	/// Returns true when the server's version is newer than this client's.
	/// </summary>
	public bool isIncorrectVersion(){
		// Stays false until a successful reply arrives, and also stays false when the request
		// fails.
		return isWrongVersion;
	}

	public int getRound(){
		return this.round;
	}

	/// <summary>
	/// round starts at 0, so the first call sets it to 1, the second to 2 and the third back to 1.
	/// Any value other than 1 resets it to 1.
	/// </summary>
	public void changeRound(){
		//1 = DEALMODE    2 = WINNER MODE
		if (this.round == 1)
			this.round += 1;
		else
			this.round = 1;

		if (getRound () == 2) {
			setNewGame (true);
			Sprite newGameBTN = Resources.Load<Sprite> ("UI/NewGameBTN_up");
			// Requires the UI component on UIGO to have a dealBTNGO that carries a SpriteRenderer.
			UIGO.GetComponent<UI> ().dealBTNGO.GetComponent<SpriteRenderer> ().sprite = newGameBTN;
		} else 
		{
			setNewGame (false);
		}
	}

	public bool isNewGame(){
		return this.newGame;
	}

	public void setNewGame(bool b){
		this.newGame = b;
	}

	/// <summary>
	/// Polls once per frame until each card's cardGO exists, then moves the cards in order to x =
	/// -2.3, -1.15, 0, 1.15 and 2.3 at y = 2.5, which is 1.15 apart and symmetric about 0.
	/// </summary>
	IEnumerator moveCards()
	{
		//PLACE CARDS ON THE CARD TABLE
		while (card1.cardGO == null) {
			yield return null;
		}
		card1.moveCardTo (-2.3f, 2.5f);

		while (card2.cardGO == null) {
			yield return null;
		}
		card2.moveCardTo (-1.15f, 2.5f);

		while (card3.cardGO == null) {
			yield return null;
		}
		card3.moveCardTo (0, 2.5f);

		while (card4.cardGO == null) {
			yield return null;
		}
		card4.moveCardTo (1.15f, 2.5f);

		while (card5.cardGO == null) {
			yield return null;
		}
		card5.moveCardTo (2.3f, 2.5f);


		yield return null;
	}

	void scaleBG(Sprite s){
		
		//UPDATE THE SCALE BACK TO 1
		bg_sr.transform.localScale = new Vector3 (1, 1, 1);
		originalWidth = bg_sr.sprite.bounds.size.x;
		originalHeight = bg_sr.sprite.bounds.size.y;

		// For orthographicSize 5 on a 1920×1080 screen, the view is 10 units high and 10 / 1080 ×
		// 1920 ≈ 17.78 wide. A 19.2×10.8 sprite then gets a scale of about 0.926 on both axes.
		newHeight = Camera.main.orthographicSize * 2.0f;
		newWidth = newHeight / Screen.height * Screen.width;

		bg_sr.transform.localScale = new Vector3 (newWidth / originalWidth, newHeight / originalHeight, 1);
	}

	// Update is called once per frame
	void Update () {

	}
}
