/*
 * Represents one row in a message list. It has a background image, date and title text boxes and a
 * read button, and it keeps the message's numeric id, body and viewed flag so that MessagePanel
 * can look up and show the full message.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MessageBar{
	UImage BG;
	Texture t;

	UTextBox title;
	UTextBox dateTime;
	public UButton readBTN;

	int id;
	int index;
	string titleMsg;
	string msgBody;
	bool viewed;

	public MessageBar(int i, float x, float y, string msg, string date, string msgViewed, string msgTitle, string key){

		// key must be an integer string, or int.Parse throws a FormatException before anything is
		// built.
		this.id = int.Parse (key);

		//START LOADING BG
		t = Resources.Load<Texture> ("UI/Messages/msgBG");
		this.BG = new UImage (string.Empty, x, y, t);
		//END LOADING BG

		this.index = i;

		//START CREATING DATE TIME
		this.dateTime = new UTextBox (string.Empty, x + 10, y - 30, 400, 25, "Hello!", false);
		this.dateTime.setFocusControl (true);
		this.dateTime.setFontSize (27);
		this.dateTime.setTextValue (date);
		this.dateTime.showBorders (false);
		this.dateTime.setFontColor ("#FFFFFF");
		//END CREATING DATE TIME

		this.msgBody = msg;
		// A message counts as viewed only when the flag string contains no '0' character, so "1"
		// is viewed while "0" and "10" are not.
		if (msgViewed.Contains ("0") == false) {
			viewed = true;
		}


		//START CREATING TITLE
		this.title = new UTextBox (string.Empty, x + 10, y + 10, 400, 25, string.Empty, false);
		this.title.setTextValue (msgTitle);
		this.title.setFocusControl (true);
		this.title.setFontSize (27);
		this.title.showBorders (false);
		//END CREATING TITLE

		//START LOAD READ BTN
		t = Resources.Load<Texture> ("UI/Messages/readBTN");
		// t now holds the read-button texture, so the button sits 10 units in from the
		// background's right edge, less a third of its own width.
		this.readBTN = new UButton (string.Empty, BG.getX () + BG.getWidth() - (t.width / 3) - 10, y + 10, t.width, t.height, false, t, new GUIStyle ());
		//END LOAD READ BTN
	}

	public bool wasViewed(){
		return this.viewed;
	}

	public int getIndex(){
		return this.index;
	}

	public string getTitle(){
		return this.title.getTextValue ();
	}

	public string getBody(){
		return this.msgBody;
	}

	public string getDate(){
		return this.dateTime.getTextValue ();
	}

	public int getID(){
		return this.id;
	}

	public UButton getReadBTN(){
		return this.readBTN;
	}


	public void render(){
		// Only BG is checked, so the other widgets are assumed to exist whenever BG does.
		if (this.BG != null) {
			this.BG.render ();
			this.title.render ();
			this.dateTime.render ();
			this.readBTN.render ();
		}
	}

	public void setHidden(bool b){
		this.BG.setHidden(b);
		this.title.setHidden (b);
		this.dateTime.setHidden (b);
		this.readBTN.setHidden (b);
	}
}
