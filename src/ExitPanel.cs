/*
 * Quit confirmation panel: a background and yes and no buttons placed from the given origin.
 * update quits the application on yes and hides all three parts on no.
 */
using UnityEngine;

public class ExitPanel{
	private UImage bg;
	private UButton yesBTN, noBTN;
	private bool isHidden = true;
	public ExitPanel(float x, float y){
		Texture tex = Resources.Load ("UI/QuitPanel/quitBG") as Texture;
		bg = new UImage ("quitBG", x, y, tex);
		tex = Resources.Load ("UI/QuitPanel/yesBTN") as Texture;
		yesBTN = new UButton ("yes", x + 129, y + 327, tex.width, tex.height, false, tex, new GUIStyle ());
		tex = Resources.Load ("UI/QuitPanel/noBTN") as Texture;
		// The no button uses the yes button's y, so both sit on one row.
		noBTN = new UButton ("no", x + 318, yesBTN.getY(), tex.width, tex.height, false, tex, new GUIStyle ());
	}//end constructor
	public void update(){
		if (yesBTN.getSingleClick()) {
			Application.Quit ();
		}//end if
		if (noBTN.getSingleClick ()) {
			setHidden (true);
		}//end if
	}//end update
	public void setHidden(bool b){
		bg.setHidden (b);
		yesBTN.setHidden (b);
		noBTN.setHidden (b);
		isHidden = b;
	}//end setHidden(boolean)
	public bool getHidden(){
		return isHidden;
	}//end getHidden()
	public void render(){
		bg.render ();
		yesBTN.render (0, 0);
		noBTN.render (0, 0);
	}//end render
}//end ExitPanel
