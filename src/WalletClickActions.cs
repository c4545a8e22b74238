using UnityEngine;

/// <summary>
/// Toggles the wallet info sprites when its object is clicked; needs a collider for OnMouseOver to
/// fire.
/// </summary>
public class WalletClickActions : MonoBehaviour {

	private bool show = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Unity's method called on this Componenet's Game Object (WallerStatus Button)
	/// or the small square icon in the bottom left corner
	/// </summary>
	void OnMouseOver(){
		// Toggles on release, not press, so one click flips the state once.
		if (Input.GetMouseButtonUp (0)) {
			show = !show;
			HideShowWalletInfo();
		} else if (Input.GetMouseButtonDown (0)) {
			//left mouse button was down
		}
	}


	//moved into a seperate method for future purposes maybe. Bad practice to leave this
	//as it used to be.
	private void HideShowWalletInfo(){
		GameObject walletInfo = GameObject.Find ("WalletInfoGO");
		GameObject walletBar = GameObject.Find ("BTC_BG_BarGO");
		//Hide the textlable click the area again to make it go away.
		if (walletInfo != null) {
			walletInfo.GetComponent<SpriteRenderer> ().enabled = show;
		}
		//hide the transparent button so we can display the textbox.
		if (walletBar != null) {
			walletBar.GetComponent<SpriteRenderer> ().enabled = show;
		}
	}
}
