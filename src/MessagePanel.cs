/*
 * Shows the detail view for one message. It holds three text boxes for title, date and body, plus
 * a WalletInfo, and all of them start hidden. displayMessage looks up a MessageBar by id in the
 * shared list, copies its date, body and title into the boxes, and reveals them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MessagePanel {

	int msgID;

	List<MessageBar> messages;

	UTextBox title;
	UTextBox date;
	UTextBox body;

	int yOffset = 125;
	int xOffset = 30;

	WalletInfo withdrawWI;

	public MessagePanel(List<MessageBar> m){
		// Keeps the caller's list itself, not a copy, so clearmsgs also empties the caller's list.
		this.messages = m;

		this.title = new UTextBox (string.Empty, xOffset + 100, yOffset + 100, 350, 35, string.Empty, false);
		this.title.setFontSize (25);
		this.title.setFontColor ("#FFFFFF");
		this.title.setFocusControl (true);

		this.date = new UTextBox (string.Empty, xOffset + 100, yOffset + 50, 350, 35, string.Empty, false);
		this.date.setFontSize (25);
		this.date.setFontColor ("#FFFFFF");
		this.date.setFocusControl (true);

		this.body = new UTextBox (string.Empty, xOffset + 100, yOffset + 150, 350, 450, string.Empty, false);
		this.body.setFontSize (25);
		this.body.setFontColor ("#FFFFFF");
		this.body.setFocusControl (true);
		this.body.setTextArea (true);


		// Places the wallet info 250 units to the right of the body's x.
		withdrawWI = new WalletInfo ("Bitcoin", 95, this.body.getX () + 250);
		withdrawWI.setHidden (true);


		this.title.setHidden (true);
		this.body.setHidden (true);
		this.date.setHidden (true);
	}

	public WalletInfo getWalletInfo(){
		return this.withdrawWI;
	}
		
	public void setTitle(string t){
		this.title.setTextValue (t);
	}

	public void setDate(string t){
		this.date.setTextValue (t);
	}

	public void hideWalletInfo(bool b){
		this.withdrawWI.setHidden (b);
	}
	public void setBody(string t){
		this.body.setTextValue (t);
	}

	public void setWalletInfo(string wallet, string walletAddress){
	}

	public void setMessages(List<MessageBar> m){
		this.messages = m;
	}

	public void clearmsgs(){
		this.messages.Clear ();
	}

	/// <summary>
	/// Leaves the wallet info alone; hideWalletInfo controls it separately.
	/// </summary>
	public void setHidden(bool b){
		this.title.setHidden (b);
		this.body.setHidden (b);
		this.date.setHidden (b);
	}

	public void render(){
		this.title.render ();
		this.body.render ();
		this.date.render ();
		withdrawWI.render ();
	}

	/// <summary>
	/// Scans the whole list without stopping, so with duplicate ids the last match wins. If no id
	/// matches, the panel's text and visibility stay as they were.
	/// </summary>
	public void displayMessage(int id){
		foreach (MessageBar b in this.messages) {
			if (b.getID () == id) {
				this.date.setTextValue (b.getDate());
				this.body.setTextValue (b.getBody());
				this.title.setTextValue (b.getTitle ());
				setHidden (false);
			}
		}
	}

}
