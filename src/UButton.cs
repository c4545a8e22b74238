using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Immediate-mode button drawn once per GUI pass through render. It slices one sprite sheet into
/// up, over and down images, plus an on and off row for toggles. It reports clicks as single or
/// double flags that are cleared when read.
/// </summary>
public class UButton {
	
	//other button variables
	private bool hidden = false;
	private bool enabled;
	private bool isToggleButton = false;
	private bool highLighted = false;
	
	//mouse variables
	private bool mouseOver = false;
	private bool mouseDown = false;
	private bool mouseUp = false;
	
	//toggle button variable
	private bool buttonDown = false;
	private bool buttonUp = false;
	
	//single vs double click variable
	private bool singleClick = false;
	private bool doubleClick = false;
	private bool rapidSingleClicks = false;
	
	private float x = 0.0f;
	private float y = 0.0f;
	private float width = 0.0f;
	private float height = 0.0f;
	private string name = null;
	
	private Texture texture = null;
	private Texture activeTexture = null;
	private Texture activeMouseOverTexture = null;
	private Texture activeMouseDownTexture = null;
	private Texture inActiveTexture = null;
	private Texture inActiveMouseOverTexture = null;
	private Texture inActiveMouseDownTexture = null;
	private Texture defaultBTNTxtr = null;
	
	private GUIStyle style = null;
	
	private Rect rect;
	
	private float lastClickTime = 0.0f;
	public float elapsedTime = 0.0f;
	private float doubleClickThreshold;
		
	private float winX = 0.0f;
	private float winY = 0.0f;
	
	private bool fadeImageIn = false;
	private bool fadeImageOut = false;
	private float red = 1f;
	private float green = 1f;
	private float blue = 1f;
	private float alpha = 1f;
	private float timeStep;
		
	public UButton(string name, float x, float y, float w, float h, bool toggle, Texture t,GUIStyle s){
		
		this.setName(name);
		this.setX(x);
		this.setY(y);
		this.setWidth(w);
		this.setHeight(h);
		this.setToggle(toggle);
		this.setTexture(t);
		// This crop fills only the active texture. createButtonTextures below replaces it with the
		// sheet's first cell.
		this.cropImage(0f,0f,this.getWidth(),this.getHeight());
		this.setStyle(s);
		//create the rect from the x,y position as well as - the width and height of the button
		this.setRect();
		 
		//set the buttons default values, which can be overridden only if a constructor changes them
		this.setDefaultButtonSettings();
		
		//record current time for double-click verification
		this.setLastClickTime(Time.timeSinceLevelLoad);
		
		// This must run after setTexture and setToggle, because slicing depends on both.
		this.createButtonTextures();
		// This keeps the original sheet so resetBTNTexture can rebuild every state image from it.
		this.setDefaultButtonTexture(t);
		
		this.setHighLight(false);
	}
	
	//default constructor
	public UButton(){
		
		this.setName(string.Empty);
		this.setX(0.0f);
		this.setY(0.0f);
		this.setWidth(10.0f);
		this.setHeight(10.0f);
		this.setTexture(null);
		this.cropImage(0f,0f,this.getWidth(),this.getHeight());
		this.setToggle(false);
		this.setStyle(null);
		//create the rect from the x,y position as well as - the width and height of the button
		this.setRect();
		
		
      	//set the buttons default values, which can be overridden only if a constructor changes them
		//or the button is set within a group --- done by the group
		this.setDefaultButtonSettings();
		
		//record current time for double-click verification
		this.setLastClickTime(Time.timeSinceLevelLoad);

		this.setHighLight(false);
	}
	
	private void setDefaultButtonTexture(Texture t){
		this.defaultBTNTxtr = t;
	}
	
	public void resetBTNTexture(){
		this.changeTexture(defaultBTNTxtr);
	}
	
	/// <summary>
	/// This replaces the sheet and re-slices it, but the default kept for resetBTNTexture is
	/// unchanged.
	/// </summary>
	public void setBTNTexture(Texture t){
		this.changeTexture(t);
	}
	
	/// <summary>
	/// These are the window origin in screen pixels, subtracted from the mouse so hit tests work
	/// inside a window.
	/// </summary>
	public void setWinCoords(float x, float y){
		
		this.winX = x;
		this.winY = y;
	}
	/**
	 * Allows rapid clicking of the button.
	 */
	public void setRapidClicking(bool b){
		this.rapidSingleClicks = b;
	}
	
	private void setActiveMouseDownTexture(Texture t){
		this.activeMouseDownTexture = t;
	}
	
	public Texture getActiveMouseDownTexture(){
		return this.activeMouseDownTexture;
	}
	
	private void setInActiveMouseDownTexture(Texture t){
		this.inActiveMouseDownTexture = t;
	}
	
	public Texture getInActiveMouseDownTexture(){
		return this.inActiveMouseDownTexture;
	}
	
	private void setActiveMouseOverTexture(Texture t){
		this.activeMouseOverTexture = t;
	}
	
	public Texture getActiveMouseOverTexture(){
		return this.activeMouseOverTexture;
	}
	
	private void setInActiveMouseOverTexture(Texture t){
		this.inActiveMouseOverTexture = t;
	}
	
	public Texture getInActiveMouseOverTexture(){
		return this.inActiveMouseOverTexture;
	}
	
	private void setToggle(bool b){
		this.isToggleButton = b;
	}
	
	public bool getToggle(){
		return this.isToggleButton;
	}
	
	private void setLastClickTime(float f){
		this.lastClickTime = f;
	}
	
	private float getLastClickTime(){
		return this.lastClickTime;
	}
	
	/// <summary>
	/// Hidden, enabled and click flags return to their defaults. Toggle state and highlight are not
	/// touched here.
	/// </summary>
	private void setDefaultButtonSettings(){
		this.hidden=false;
		this.enabled=true;
		this.doubleClick = false;
		this.singleClick = false;
		this.mouseOver = false;
	}
	
	private void setMouseOver(bool b){
		this.mouseOver = b;
	}
	
	public void setHighLight(bool b){
		this.highLighted = b;
	}
		
	public bool getMouseOver(){
		return this.mouseOver;
	}
	
	private void setMouseUp(bool b){
		this.mouseUp = b;
	}
	
	public bool getMouseUp(){
		return this.mouseUp;
	}
	
	private void setMouseDown(bool b){
		this.mouseDown = b;
	}
	
	public bool getMouseDown(){
		return this.mouseDown;
	}
	
	private void setSingleClick(bool b){
		this.singleClick = b;
		// Every call flips a toggle's state whatever b is, so acknowledgeClicks, which must not
		// change the toggle, does not go through this setter.
		if(getToggle()){
			setButtonDown(!getButtonDown());
		}
	
	}
	
	public void setButtonDown(bool b){
		this.buttonDown = b;
	}
	
	public bool getButtonDown(){
		return this.buttonDown;
	}
	
	/// <summary>
	/// This flips the toggle without registering a click, so no click flags or click times change.
	/// </summary>
	public void toggleButton(){
		setButtonDown(!getButtonDown());
	}
	
	public bool getSingleClick(){
		// Reading consumes the flag, so only the first caller in a frame sees true.
		if(this.singleClick){
			this.singleClick = false;
			return true;
		}
		else{
			return false;
		}
	}
	
	private void setDoubleClick(bool b){
		this.doubleClick = b;
	}
	
	public bool getDoubleClick(){
		// Reading also consumes this flag; query it once per click.
		if(this.doubleClick){
			this.doubleClick = false;
			return true;
		}
		else{
			return false;
		}
	}
	
	private void setRect(){
		this.rect = new Rect(this.getX(), this.getY(), this.getWidth(), this.getHeight());
	}
	
	public Rect getRect(){
		return this.rect;
	}
	
	private void setStyle(GUIStyle s){
		this.style = s;
	}
	
	public GUIStyle getStyle(){
		return this.style;
	}
	
	private void setInActiveTexture(Texture t){
		this.inActiveTexture = t;
	}
	
	public Texture getInActiveTexture(){
		return this.inActiveTexture;
	}
	
	private void setActiveTexture(Texture t){
		this.activeTexture = t;
	}
	
	public Texture getActiveTexture(){
		return this.activeTexture;
	}
	
	private void setTexture(Texture t){
		this.texture = t;
	}
	
	public void changeTexture(Texture t){
		this.texture = t;
		this.createButtonTextures();
	}
	
	public Texture getTexture(){
		return this.texture;
	}
	
	public void setName(string n){
		this.name = n;
	}

	public string getName(){
		return this.name;
	}
	
	private void setX(float x){
		this.x = x;
	}
	
	public float getX(){
		return this.x;
	}
	
	private void setY(float y){
		this.y = y;
	}
	
	public float getY(){
		return this.y;
	}
	
	public void setWidth(float w){
		this.width = w;
	}
	
	public float getWidth(){
		return this.width;
	}

	public void setHeight(float h){
		this.height = h;
	}
	
	public float getHeight(){
		return this.height;
	}
	
	public void setHidden(bool b){
		this.hidden = b;
	}
	
	public bool getHidden(){
		return this.hidden;
	}
	
	public void setEnabled(bool b){
		this.enabled = b;
	}
	
	public bool getEnabled(){
		return this.enabled;
	}
	
	//renders the button with no offset
	public bool render(){
		return this.render(0.0f, 0.0f);
	}
	
	/// <summary>
	/// Returns true only in a frame where the button was clicked. A hidden button returns false and
	/// neither draws nor updates its fade.
	/// </summary>
	public bool render(float xOffset, float yOffset){
		if(!this.getHidden()){
			if(fadeImageOut){
				this.alpha -= timeStep;
				if(alpha <= 0){
					this.alpha = 0;
					this.fadeImageOut = false;
				}
			}
			else if(this.fadeImageIn){
				this.alpha += timeStep;
				if(alpha >= 1){
					this.alpha = 1;
					this.fadeImageIn = false;
				
				}
			}
			float screenWidth = 600f;
			float screenHeight = 1024f;
			// The GUI is authored for a 600x1024 reference screen. On a 1200x2048 screen both
			// scales are 2, so rects and mouse bounds stay in reference units.
			float scaleX = Screen.width / screenWidth;
			// This overwrites the global GUI.matrix for every later IMGUI call in the same pass.
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX,Screen.height/screenHeight,1));
			// The tint is only applied while partly transparent; at full alpha GUI.color is left
			// as it was.
			if(alpha < 1){
				GUI.color = new Color(this.red, this.green, this.blue, this.alpha);
			}
			this.isRectContained(xOffset, yOffset);
			//if this button is a toggle, render the toggle button,
			// if this button is not a toggle, render the non-toggle button
			if(this.getToggle()){
				// The fade tint is reset after drawing, as on the non-toggle path.
				bool clicked = this.renderToggle();
				GUI.color = new Color(1,1,1,1);
				return clicked;
			}
			else{
				return this.renderNonToggle();
			}
		}
		else{
			return false;
		}	
	}
	
	private bool renderToggle(){
		//If the button is down render a toggle button (down), regardless mouseover or not
		if(this.getButtonDown()){
			//if mouse is over render overimage
			// if the button is mousedown and we are mouseover, we draw a mousedown image
			// otherwise we draw an up image
			if(this.getMouseOver()){
				// For toggles the image is still drawn while disabled, but the click is ignored
				// and no click flags change.
				if(GUI.Button(this.getRect(),this.getActiveMouseOverTexture(), this.getStyle()) && this.getEnabled()){
					return this.buttonClicked();
				}
				else{
					return false;
				}
			}
			//if not mouseover check for mousedown
			else if(this.getMouseDown()){
				//draw mousedown button
				if(GUI.Button(this.getRect(),this.getActiveMouseDownTexture(), this.getStyle()) && this.getEnabled()){
					return this.buttonClicked();
				}
				else{
					return false;
				}
				
			}
			//if not mouseover or mousedown, and the button is down (our toggle holder)
			else{
				//draw default button
				if(GUI.Button(this.getRect(),this.getActiveTexture(), this.getStyle()) && this.getEnabled()){
					return this.buttonClicked();
				}
				else{
					return false;
				}
			}
		}
		//since the button is not down, render the inactive button instead
		else{
			//if mouseover, draw mouseOver 
			if(this.getMouseOver()){
				if(GUI.Button(this.getRect(),this.getInActiveMouseOverTexture(), this.getStyle()) && this.getEnabled()){
					return this.buttonClicked();
				}
				else{
					return false;
				}
			}
			//if mousedown, draw mousedown
			else if(this.getMouseDown()){
				if(GUI.Button(this.getRect(),this.getInActiveMouseDownTexture(), this.getStyle()) && this.getEnabled()){
					return this.buttonClicked();
				}
				else{
					return false;
				}
			}
			//draw default inactive button
			else{
				if(GUI.Button(this.getRect(),this.getInActiveTexture(), this.getStyle()) && this.getEnabled()){
					return this.buttonClicked();
				}
				else{
					return false;
				}
			}
		}
	}
	
	private bool renderNonToggle(){
		//if the mouse is over the button
		if(this.getMouseOver()){
			
			//check if the mouse is down
			this.checkIfMouseDown();
			// The highlight tint stays in effect until the draw below resets GUI.color to white.
			if(this.highLighted){
					GUI.color = new Color(0,1,0,0.7f);
				}
			//if the mouse is down
			if(this.getMouseDown()){
				this.mouseOver = true;//---else you touch a button, roll over another, and release
									//--- the too button will touch the button you rolled over instead
				//if the button is clicked
				if(GUI.Button(this.getRect(),this.getActiveMouseDownTexture(), this.getStyle()) && this.getEnabled()){
					// The colour is reset after drawing so the highlight or fade tint does not
					// leak into later GUI calls.
					GUI.color = new Color(1,1,1,1);
					return this.buttonClicked();
				}
				//if the button is not clicked
				else{
					GUI.color = new Color(1,1,1,1);
					return false;
				}
			}
			//if the mouse is not down
			else{
				if(this.highLighted){
					GUI.color = new Color(0,1,0,0.7f);
				}
				//if the button is clicked
				if(GUI.Button(this.getRect(),this.getActiveMouseOverTexture(), this.getStyle()) && this.getEnabled()){
					GUI.color = new Color(1,1,1,1);
					return this.buttonClicked();
				}
				//if the button is not clicked
				else{
					GUI.color = new Color(1,1,1,1);
					return false;
				}
			}
		}
		//if the mouse is not over the button
		else{
			// The hover state was already decided by isRectContained; this repeats it for the
			// non-hover path.
			this.mouseOver = false;
			if(this.highLighted){
					GUI.color = new Color(0,1,0,0.7f);
				}
			//if the button is clicked
			if(GUI.Button(this.getRect(),this.getActiveTexture(), this.getStyle()) && this.getEnabled()){
				GUI.color = new Color(1,1,1,1);
				return this.buttonClicked();
			}
			//if the button is not clicked
			else{
				GUI.color = new Color(1,1,1,1);
				return false;
			}
		}
	}
	
	//also, add the offset of the group if this button belongs to a group
	public bool isRectContained(float xOffset, float yOffset){
		// The rect is in the 600x1024 reference units that GUI.matrix scales, so the mouse is
		// scaled back from screen pixels.
		float mousex = (Input.mousePosition.x - winX) * 600f / Screen.width;
		// Input puts its origin at the bottom-left and IMGUI at the top-left, so y is flipped
		// before the window origin is subtracted.
		float mousey = (Screen.height - Input.mousePosition.y - winY) * 1024f / Screen.height;
		//Check x value -- is the mouse cursor between the horizontal bounds
		//of the button?
		if((this.x + xOffset) < mousex && mousex < (this.x + xOffset + this.width)){
			//Check y value -- is the mouse cursor between the vertical bounds
			//of the button?
			if((this.y + yOffset) < mousey && mousey < ((this.y + yOffset + this.height))){
				this.setMouseOver(true);
			}
			else{
				this.setMouseOver(false);
			}
		}
		else{
			this.setMouseOver(false);
		}
		return this.getMouseOver();
	}
	//sets the MouseDown variable acccording to Input
	private void checkIfMouseDown(){
		//if input is mouseButton0
		if(Input.GetMouseButton(0)){
			this.setMouseDown(true);
		}
		else{
			this.setMouseDown(false);
		}
	}
	
	private bool buttonClicked(){
		// The gap is measured from the previous click, or from construction for the first click.
		// Clicks at 3.0s and 3.3s give 0.3, which counts as a double click. A first click within
		// 0.5s of creation also counts as double unless rapid clicking is on.
		this.elapsedTime = Time.timeSinceLevelLoad - this.getLastClickTime();
		this.setLastClickTime(Time.timeSinceLevelLoad);
		// Rapid clicking makes every click a single click, so the double-click flag is never set.
		if(this.elapsedTime > 0.5f || this.rapidSingleClicks){
			this.setSingleClick(true);
			this.setDoubleClick(false);
		}
		else{
			this.setSingleClick(false);
			this.setDoubleClick(true);
		}
		return true;
	}
	
	//sets double and single clicks to false, which essentially acknowledges that we no longer care
	//whether or not those values are true or false
	//mouseOver, since it will always be true/false as we mouse over/off a button, will be verified if it's true
	//or not each run
	public void acknowledgeClicks(){
		this.singleClick = false;
		this.setDoubleClick(false);
	}
	
	/// <summary>
	/// The rect is rebuilt so the next draw and hit test use the new position.
	/// </summary>
	public void moveTo(float x, float y){
		this.setX(x);
		this.setY(y);
		//create a new rect
		this.setRect();
	
	}
	
	public void cropImage(float x, float y, float w, float h){
		//get texture from button as a texture2D
		Texture2D tex = this.getTexture() as Texture2D;
		// A missing texture, or one that is not a Texture2D, leaves the current images untouched.
		if(tex == null){
			return;
		}
		//crop the texture
		Color[] pix = tex.GetPixels((int)x, (int)y, (int)w, (int)h);
		//create new texture2D
		Texture2D destTex = new Texture2D((int)w, (int)h);
		//apply the cropping
		destTex.SetPixels(pix);
		destTex.Apply();
		//set texture to texture2D croppped texture
		this.setActiveTexture(destTex);
	}
	
	public void createButtonTextures(){
		// A missing texture, or one that is not a Texture2D, leaves the current images untouched.
		if(!(this.getTexture() is Texture2D)){
			return;
		}
		//TOGGLE BUTTON INITIAL STATES
		int buttonState = 0;
		Texture t;
		//for the toggle button
		if(this.getToggle()){
			//draw each image type up, mouseDown, mouseOver
			for(int j = 0; j < 3; j++){
				//floating highlight state (2 states)
				for(int k = 0; k < 2; k++){
					t = this.getCroppedButton(k,j, this.getToggle());
					//crop from CrossSingleImage of a Toggle/Floating Highlight buttons
					//store to activeImages --- only if the floatHighlight == initialState
					if(j==0){ //ActiveStates
						// Row 0 (k equals buttonState 0) supplies the on images and row 1 the off
						// images.
						if(k == buttonState){
							this.setActiveTexture(t);
						}
						//store to inactiveImages --- only if the floatHighlight != initialState
						else{
							this.setInActiveTexture(t);
						}
					}
					//store to activeImages --- only if the floatHighlight == initialState
					else if(j==1){//ActiveMouseOverStates
						if(k == buttonState){
							this.setActiveMouseOverTexture(t);
						}
						//store to inactiveImages --- only if the floatHighlight != initialState
						else{
							this.setInActiveMouseOverTexture(t);
						}
					}
					//store to activeImages --- only if the floatHighlight == initialState
					else if(j==2){//ActiveMouseDownStates
						if(k == buttonState){
							this.setActiveMouseDownTexture(t);
						}
						//store to inactiveImages --- only if the floatHighlight != initialState
						else{
							this.setInActiveMouseDownTexture(t);
						}
					}
				}
			}
		}
		//for the non-toggle button
		else{
			//draw each image type up, mouseDown, mouseOver
			for(int j = 0; j < 3; j++){
				// Non-toggle sheets have a single row, so k is always 0.
				t = this.getCroppedButton(0,j, this.getToggle());
				if(j==0){ //ActiveStates
					this.setActiveTexture(t);
				}
				else if(j==1){//ActiveMouseOverStates
					this.setActiveMouseOverTexture(t);
					
				}
				else if(j==2){//ActiveMouseDownStates
					this.setActiveMouseDownTexture(t);
				}
				
			}
		}
	}
	
	 						
	private Texture getCroppedButton(int row, int column, bool toggle){
		//get the button texture as a Texture2D
		Texture2D temp = this.getTexture() as Texture2D;
		int x;
		int y;
		// The sheet is three equal columns (up, over, down) and, for toggles, two equal rows. A
		// 300x200 toggle sheet gives 100x100 cells, with column j and row k starting at (100j,
		// 100k).
		int containerWidth = temp.width/3;
		// Integer division drops leftover pixels: a width of 301 still yields 100-pixel cells.
		int containerHeight;
		
		if(toggle){
			containerHeight = temp.height/2;
		}
		else{
			containerHeight = temp.height;
		}
		
		//apply the x and y offset of the container
		x = containerWidth * column;
		y = containerHeight * row;
		
		//------create the subimage
		Color[] pixels =
                    temp.GetPixels(x,y,containerWidth,containerHeight);
			
		//using the subimage, create a new texure 2d.
		Texture2D destTex = new Texture2D(containerWidth,containerHeight);
		destTex.SetPixels(pixels);
		destTex.Apply();
		
			// The button takes the size of one cell, which replaces the width and height given to
			// the constructor and rebuilds the rect.
			this.setWidth(destTex.width);
			this.setHeight(destTex.height);
			this.setRect();
		
	
		return destTex;
		
	}
	
	/// <summary>
	/// This sets images directly without slicing and leaves the button size unchanged.
	/// </summary>
	public void setNonToggleButtonImgs(Texture up, Texture over, Texture down){
		this.setActiveTexture(up);
		this.setActiveMouseOverTexture(over);
		this.setActiveMouseDownTexture(down);
	}
	
	public void fadeOut(float time){
		// Clearing the opposite flag keeps render from running both fades, since fade-out is
		// checked first.
		this.fadeImageIn = false;//set this flag so that a routine resetting the buttons manually won't kill the time step
		this.fadeImageOut = true;
		if(time > 0){
			// The constant is 1/255. Alpha changes by timeStep once per render call, so a full
			// fade takes 255*time calls. For time 2 the step is 1/510, which means 510 calls.
			float alphaStep = 1 / 255f;//fade by 255 values in a second, every second
			this.timeStep = alphaStep / time;
		}
		else{
			// A zero or negative time jumps straight to fully transparent.
			this.alpha = 0.0f;
		}
	}
	
	public void fadeIn(float time){
		this.fadeImageIn = true;//set this flag so that a routine resetting the buttons manually won't kill the time step
		this.fadeImageOut = false;
		if(time > 0){
			float alphaStep = 1 / 255f;//fade by 255 values in a second, every second
			this.timeStep = alphaStep / time;
		}
		else{
			// A zero or negative time jumps straight to fully opaque.
			this.alpha = 1.0f;
		}
	}
}
