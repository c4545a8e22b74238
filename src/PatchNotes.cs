/*
 * Shows patch notes as a text box over a background image. Only the background is hidden at
 * construction, and setHidden toggles both widgets together.
 */
using UnityEngine;

public class PatchNotes {

	UImage patchNotesBG;
	UTextBox patchNotesTB;

	public PatchNotes(){
		Texture patchNotesT = Resources.Load<Texture>("UI/PatchNotes/BG");
		this.patchNotesBG = new UImage (string.Empty, 55, 125, patchNotesT);

		this.patchNotesTB = new UTextBox (string.Empty, 115, 185, 375, 580, string.Empty,false);
		this.patchNotesTB.setFontColor ("#FFFFFF");
		this.patchNotesTB.setFontSize (25);
		this.patchNotesTB.setFocusControl (true);
	
		this.patchNotesBG.setHidden (true);
	
	}

	public void setHidden(bool b){
		this.patchNotesBG.setHidden (b);
		this.patchNotesTB.setHidden (b);
	}

	public void render(){
		this.patchNotesBG.render ();
		this.patchNotesTB.render ();
	}

	public void setPatchNotes(string s){
		// Only replaces the text; visibility is set through setHidden.
		this.patchNotesTB.setTextValue (s);
	}
}
