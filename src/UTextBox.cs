using UnityEngine;
using System;


/// <summary>
/// IMGUI text field, password field or label with placeholder text, optional length limit and
/// fading; render() must run each OnGUI pass.
/// </summary>
public class UTextBox
{

    //the bounding box for this textbox 
    Rect rect;

    //The inherited style... Probably not imported
    GUIStyle style;

    //the name of this textbox, for identification
    string name;

    //the x coords for the upper left hand corner
    float x, y;

    //dimensional properties of this textbox
    float height, width;

    //The contents of the textbox
    string textValue, defaultText;

    //time properties for fadeing
    /// <summary>
    /// Color object properties
    /// </summary>
    float red = 1f, green = 1f, blue = 1f, alpha = 1f;
    bool fadeImageIn,fadeImageOut;
    float timeStep;




    /// <summary>
    /// Specifies if the textbox is visible
    /// </summary>
    bool hidden;

    /// <summary>
    /// Has active... Not Implemented yet
    /// </summary>
    bool active;

    /// <summary>
    /// Specifies whether the text in this textbox should be highlighted while typing.
    /// </summary>
    bool password;

    /// <summary>
    /// Specifies whether the text in this box has the focus control
    /// </summary>
    bool focusControl;

    /// <summary>
    /// showes or hides the borders for the text box
    /// </summary>
    bool borders = true;

    /// <summary>
    /// if and only if the textarea vs textfield is in use
    /// </summary>
    bool textArea;


    //You can limit the amount of characters you want typed in this box
    int maxChars = -1;

    //The font size of the text inside of the textbox when it is not in focus
    int textSize = 20;

    /// <summary>
    /// Determines if the textbox was updated this frame.
    /// </summary>
    bool wasUpdated;
    


	/// <summary>
	/// Initializes a new instance of the <see cref="UTextBox"/> class.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="w">The width.</param>
	/// <param name="h">The height.</param>
	/// <param name="v">The default value of this text box.</param>
    public UTextBox(string name, float x, float y, float w, float h, string v,bool isPassword)
	{
		setName (name);
		setX (x);
		setY (y);
		setWidth (w);
		setHeight (h);
		setTextValue (v);

		setStyle (null);
        setRect ();
            

        setHidden(false);
        setActive(true);
        setPassword(isPassword);
        setDefaultText(v);
        setFocusControl(false);
    }

    public UTextBox(string name, float x, float y, string v, bool isPassword)
    {
        setName(name);
        setX(x);
        setY(y);
        // Default size is 15 by 12 before the 600x1024 scaling in render().
        setWidth(15);
        setHeight(12);
        setTextValue(v);

        setStyle(null);
        setRect();


        setHidden(false);
        setActive(true);
        setPassword(isPassword);
        setDefaultText(v);
        setFocusControl(false);
    }

	/// <summary>
	/// DONT USE.
	/// </summary>
	/// <param name="p">P.</param>
	void setPassword(bool p){
		password = p;
	}
	/// <summary>
	/// Determines whether this instance is a password text box.
	/// </summary>
	/// <returns><c>true</c> if this instance is password; otherwise, <c>false</c>.</returns>
	public bool isPassword(){
		return password;
	}
	
	
	void setStyle(GUIStyle s)
	{
		// A null style only creates a fresh GUIStyle when none exists yet, so an existing style is
		// never replaced by null.
		if (s == null && style == null) {
			style = new GUIStyle();
		} else if (s != null) {
			style = s;
		}
	}

    public void showBorders(bool b)
    {
        borders = b;
    }
	
	/// <summary>
	/// DONT USE
	/// </summary>
	public GUIStyle getStyle()
	{
		return style;
	}
	
	
	/// <summary>
	/// Sets this instance to be visible or nont
	/// </summary>
	/// <param name="b">true for a visible textbox.</param>
	public void setHidden(bool b)
	{
		hidden = b;
	}
	/// <summary>
	/// Determines whether this instance is hidden.
	/// </summary>
	/// <returns><c>true</c> if this instance is hidden; otherwise, <c>false</c>.</returns>
	public bool isHidden()
	{
		return hidden;
	}
	
	
	/// <summary>
	/// Sets the active state of this textbox
	/// </summary>
	public void setActive(bool b)
	{
		active = b;
	}
	
	/// <summary>
	/// Determines whether this instance is active.
	/// </summary>
	/// <returns><c>true</c> if this instance is active; otherwise, <c>false</c>.</returns>
	public bool isActive()
	{
		return active;
	}
	
	
	/// <summary>
	/// Refactors the rect of this text box.
	/// Should be called after any size change.
	/// This correctly adjusts the same rect that is drawn to the screen.
	/// </summary>
	void setRect()
	{
		rect = new Rect (getX(), getY(), getWidth(), getHeight());
	}
	
	/// <summary>
	/// Gets the rect of this textbox.
	/// </summary>
	public Rect getRect()
	{
		return rect;
	}
	
	
	/// <summary>
	/// Sets the text value in this UITextbox
	/// Please use the constructor to set the default value
	/// </summary>
	public void setTextValue(string v)
	{
		textValue = v;
	}
	
	/// <summary>
	/// Gets the text value.
	/// </summary>
	/// <returns>The text value.</returns>
	public string getTextValue()
	{
		return textValue;
	}

	public void setTextArea(bool b){
		textArea = b;
	}
	
	
	
	/// <summary>
	/// The method that should be called each frame
	/// to display this UITextbox.
	/// </summary>
	public void render()
	{
		//Dont waste the cycle
		if (!isHidden()) {
            if (this.focusControl)
            {
                // With focusControl set, the cursor is made fully transparent.
                UnityEngine.GUI.skin.settings.cursorColor = new UnityEngine.Color(1f, 1f, 1f, 0f);
            }
            else
            {
                UnityEngine.GUI.skin.settings.cursorColor = new UnityEngine.Color(red, green, blue, alpha);
            }


            float screenDefaultX = 600;
            float screenDefaultY = 1024;

            float curScreenX = Screen.width;
            float curScreenY = Screen.height;

            float xDifference = curScreenX / screenDefaultX;
            float yDifference = curScreenY / screenDefaultY;

            Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(xDifference, yDifference, 1));

            GUI.matrix = matrix;


            //If fade in or out is happening make the changes to the alpha
            if (fadeImageOut)
            {
                alpha -= timeStep;
                if (alpha <= 0)
                {
                    alpha = 0;
                    fadeImageOut = false;
                }
            }
            else if (fadeImageIn)
            {
                alpha += timeStep;
                if (alpha >= 1)
                {
                    alpha = 1;
                    fadeImageIn = false;
                }
            }
            //if the item has transparency apply it
            if (alpha < 1)
                GUI.color = new Color(red, green, blue, alpha);





			// Kept so an edit that goes past maxChars can be rolled back to the text from before
			// this frame.
			string original = textValue;
			
			// The shared style is changed in place every frame; fixed size and clipping keep long
			// text inside the box.
			style.fixedWidth = width;
            style.fixedHeight = height;
            style.clipping = TextClipping.Clip;
			
			//Makes this textfield have unique identifier for us to work with
			GUI.SetNextControlName (getName());
			//special print rule for the check box?
			if (this.isPassword())
                textValue = GUI.PasswordField(getRect(), getTextValue(), '*');
            //makes the highlighting and distinction of focus for the
            // text box... This is added as a result of the style above
            //and is can be applied/used for any field, or as a way to initiaize
            //a login feature is desired....
            else if (this.focusControl)
            {
                style.wordWrap = true;
				style.fontSize = textSize;
                GUI.Label (getRect(), getTextValue(),style);
            }
            else if (this.borders)
            {
                if (textArea)
                {
                    style.wordWrap = true;

                    textValue = GUI.TextArea(getRect(), getTextValue());
                }
                else
                    textValue = GUI.TextField(getRect(), getTextValue());
            }
            else
            {
				style.fontSize = textSize;
                if (textArea)
                {
                    style.wordWrap = true;
                    textValue = GUI.TextArea(getRect(), getTextValue(), style);
                }
                else


                    textValue = GUI.TextField(getRect(), getTextValue(), style);
            }
            // GUI.changed is also true from any earlier control this frame, so wasUpdated can be
            // set without this box changing.
            if (GUI.changed)
            {
                wasUpdated = true;
            }

            //the ifs and elses that follow ar meant to allow for a dynamic default filler for
            // the text box; when the user highlights the textbox the default text disappears
            // this can be dillusional to the user if the default text is required on entry
            if (hasFocus() && textValue == defaultText)
            {
                textValue = string.Empty;
            }
            else if (!hasFocus() && textValue == string.Empty)
            {
                textValue = defaultText;
            }

			// A negative maxChars means no limit; 0 allows only empty text.
			if (textValue.Length > maxChars && maxChars >= 0) {
				textValue = original;
			}

            GUI.color = new Color(1f, 1f, 1f, 1f);
            // The cursor color is global skin state and is reset to black after drawing.
            UnityEngine.GUI.skin.settings.cursorColor = UnityEngine.Color.black;
        }

    }

    /// <summary>
    /// Read-and-clear: returns true once per change, so only one caller can see each update.
    /// </summary>
    public bool hasBeenUpdated()
    {
        if (wasUpdated)
        {
            wasUpdated = false;
            return true;
        }
        return false;
    }

    //Changes the textbox font
    public void changeFont()
    {
        //this looks in the Assets/Resources/Fonts folder for the TTF of the name "Deutsch"
		//looks in Assets/Resources because Unity doesn't want to deposit this file in the 
		//Same directory.
        this.style.font = Resources.Load<Font>("Fonts/Deutsch");
    }

    //determines if this texbox needs the focus of the keyboard
    public void setFocusControl(bool b)
    {
       
        this.focusControl = b;
    }

    public void changeBGColor(float r, float g, float b, float a)
    {
       // One pixel per rect unit, truncated: a 15.5 by 12 rect gives 180 pixels in a 15x12
       // texture.
       Color[] pix  =new Color[(int)(rect.width * rect.height)];
       
        Color c = new Color(r, g, b, a);
       

       for(int i =0; i < pix.Length; i++)
        {
            pix[i] = c;
        }
       
       if (style.normal.background != null)
       {
           UnityEngine.Object.Destroy(style.normal.background);
       }
       Texture2D texture =new Texture2D((int)rect.width,(int)rect.height);

       texture.SetPixels(pix);

       texture.Apply();

        style.normal.background = texture;
    }


    /// <summary>
 	/// Determines if this UITextbox has the keyboard focus
	/// </summary>
	/// <returns><c>true</c>, if this UITextbox has focus, <c>false</c> otherwise.</returns>
    public bool hasFocus()
    {
        if(GUI.GetNameOfFocusedControl() == getName())
        {
            return true;
        }
        return false;
    }
	
	/// <summary>
	/// Changes the default text of the text box this wiwll be displayed
	/// usually when the box has no focus and the text value is == string.Empty; 
	/// </summary>
	/// <param name="txt">Text.</param>
	public void setDefaultText(string txt)
	{
	        defaultText = txt;
	}
	
	/// <summary>
	/// Gets the default text.
	/// </summary>
	/// <returns>The default text.</returns>
	public string getDefaultText()
	{
		return defaultText;
	}


	public void setFontSize(int size){
		textSize = size;
	}
	/// <summary>
	/// Sets the font color.
	/// </summary>
	/// <param name="r">The red component.</param>
	/// <param name="g">The green component.</param>
	/// <param name="b">The blue component.</param>
	public void setFontColor(float r, float g, float b)
	{
		style.normal.textColor = new Color(r, g, b);
	}

    public void setFontColor(string rgb)
    {
        // Expects a leading character and six hex digits; any other length gives white. The first
        // character is not checked.
        if (rgb.Length != 7)
        {
            style.normal.textColor = Color.white;
        }
        else
        {
            char[] chars = rgb.ToCharArray();

            // Each pair is high digit times 16 plus low digit: "#FF8000" gives 255, 128, 0, scaled
            // to 1, about 0.5 and 0.
            int r = getHexValue(chars[1]) * 16 + getHexValue(chars[2]);
            int g = getHexValue(chars[3]) * 16 + getHexValue(chars[4]);
            int b = getHexValue(chars[5]) * 16 + getHexValue(chars[6]);

            setFontColor(r / 255f, g / 255f, b / 255f);
        }

    }

    private int getHexValue(char c)
    {
        switch (c)
        {
            case 'A':
                return 10;
            case 'B':
                return 11;
            case 'C':
                return 12;
            case 'D':
                return 13;
            case 'E':
                return 14;
            case 'F':
                return 15;
            case 'a':
                return 10;
            case 'b':
                return 11;
            case 'c':
                return 12;
            case 'd':
                return 13;
            case 'e':
                return 14;
            case 'f':
                return 15;
            default:
                // Non-digit characters give -1 from GetNumericValue, which leads to a negative
                // channel.
                return (int)Char.GetNumericValue(c);
        }
    }

	/// <summary>
	/// Sets the color of the highlighted border when in focus.
	/// </summary>
	/// <param name="r">The red component.</param>
	/// <param name="g">The green component.</param>
	/// <param name="b">The blue component.</param>
	public void setHighLightColor(float r, float g, float b)
	{
		// Unlike UImage.setColor these are taken as 0 to 1, not 0 to 255.
		red = r;
		green = g;
		blue = b;
	}

	/// <summary>
	/// Sets the height.
	/// </summary>
	public void setHeight(float h)
	{
		height = h;
		setRect ();
	}
	
	/// <summary>
	/// Gets the height.
	/// </summary>
	public float getHeight()
	{
		return height;
	}
	
	/// <summary>
	/// Sets the width.
	/// </summary>
	void setWidth(float w)
	{
		width = w;
	}
	/// <summary>
	/// Gets the width.
	/// </summary>
	public float getWidth()
	{
		return width;
	}
	
	/// <summary>
	/// Sets the name.
	/// </summary>
	void setName(string n)
	{
		name = n;
	}
	
	public void setMaxChars(int max){
		maxChars = max;
	}

	/// <summary>
	/// Gets the name.
	/// </summary>
	public string getName()
	{
		return name;
	}

	/// <summary>
	/// Sets the x pixel location.
	/// </summary>
	void setX(float x)
	{
		this.x = x;
	}	

	

	/// <summary>
	/// Gets the x value.
	/// </summary>
	public float getX()
	{
		return x;
	}
	
	
	/// <summary>
	/// Sets the y pixel location.
	/// </summary>
	void setY(float y)
	{
		this.y = y;
	}
	/// <summary>
	/// Gets the y value.
	/// </summary>
	public float getY()
	{
		return y;
	}

	/// <summary>
	/// Moves to.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public void moveTo(float x, float y){
		setX (x);
		setY (y);
		setRect ();
	}

    public void setAlpha(float a)
    {
        alpha = a;
    }

	/// <summary>
	/// Fade out the object. SET the alpha to zero for fast fade;
	/// </summary>
	/// <param name="time">Time.</param>
	public void fadeOut(float time)
    {
        fadeImageIn = false;
        fadeImageOut = true;
        if (time > 0)
        {
            // Per render call step, same as UImage: time 1 gives 255 calls for a full fade.
            timeStep = 1 / 255f / time;
        }
        else
            alpha = 0;


    }
	/// <summary>
	/// Fade in the object. set the alpha to one for a fast fade-in;
	/// </summary>
	/// <param name="time">Time.</param>
	public void fadeIn(float time)
    {
        fadeImageIn = true;
        fadeImageOut = false;
        if (time > 0)
        {
            timeStep = 1 / 255f / time;
        }
        else
            alpha = 1;
    }

    public void checkForEnter()
    {
        if (Input.GetKeyUp(KeyCode.KeypadEnter))
        {
            Debug.Log("ENTER WAS PRESSED");
        }
    }
}
