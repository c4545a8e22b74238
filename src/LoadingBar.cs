/*
 * Shows an animated "Connecting" indicator. Start loads three frame images at one spot and starts
 * a coroutine that shows one frame at a time, switching every 0.2 seconds. render draws the frames
 * and sets the text below to dots matching the visible frame. setHidden only stops drawing; the
 * coroutine keeps cycling.
 */
using UnityEngine;
using System.Collections;

public class LoadingBar:MonoBehaviour {
	private UImage[] frames;
	private int frame;
	private UTextBox serverMSG;
	private bool hide = false;
	void Start () {
		float x = 110.0f;
		float y = 570.0f;
		frames = new UImage[3];
		Texture tex ;
		tex = (Texture)Resources.Load("UI/LoadingBar/frame_0",typeof(Texture));
		frames[0] = new UImage("", x, y, tex);
		tex = (Texture)Resources.Load("UI/LoadingBar/frame_1",typeof(Texture));
		frames[1] = new UImage("", x, y, tex);
		tex = (Texture)Resources.Load("UI/LoadingBar/frame_2",typeof(Texture));
		frames[2] = new UImage("", x, y, tex);
		StartCoroutine("updateLoadingBar");
		// Placed 10 units below the last frame and as wide as it.
		serverMSG = new UTextBox("", 113, frames[2].getY()+frames[2].getHeight()+10, frames[2].getWidth(), 45, "Loading info from server...", false);
		serverMSG.setTextValue("Connecting...");
		serverMSG.setFontColor("#FFFFFF");
		serverMSG.setFontSize(25);
		serverMSG.setFocusControl(true);
		serverMSG.setHidden(false);
	}

	IEnumerator updateLoadingBar() {
		while(true) {
			frames[0].setHidden(true);
			frames[1].setHidden(true);
			frames[2].setHidden(true);
		
			// frame starts at 0, so index 1 is shown first; the modulo wraps 2 back to 0.
			frame ++;
			frame %= frames.Length;
			frames[frame].setHidden(false);
			yield return new WaitForSeconds(.2f);
		}
	}

	public void setHidden(bool b) {
		hide = b;
	}
	
	public void render() {
		if(hide) {
			return;
		}
		for(int i = 0; i < frames.Length; i ++) {
			frames[i].render();
			if(!frames[i].getHidden()) {
				string periods = ".";
				// Frame index i gives i+1 dots, so index 2 yields "Connecting...".
				for(int ii = 0; ii < i; ii ++) {
					periods += ".";
				}
				serverMSG.setTextValue("Connecting"+periods);
			}
		}
		serverMSG.render();
	}
}
