using UnityEngine;
using System;

/// <summary>
/// Retained-mode wrapper around one IMGUI texture: position, size and rect are kept here, and
/// render() plus handleActions() must be called each GUI pass to draw it and update mouse state.
/// </summary>
public class UImage
{

    float red = 1, green = 1, blue = 1, alpha = 1;

    //specifies if this UImage wants to be displayed
    bool hidden = false;

    bool mirror = false;


    //specifies if this image has the screen focus after being moused over
    bool hasFocus = false;


    //specifies if the image has the ability to drag and move
    bool draggable = false;
    bool isDragged = false;
    bool dragHorizontal = false;
    bool dragVerticle = false;

    //Specifies the state of the mouse
    bool mouseOver = false;
    bool mouseDown = false;
    bool mouseUp = false;
    float winX = 0;
    float winY = 0;

    bool singleClick = false;
    bool doubleClick = false;

    //x and y coords for the upper left hand side
    //corner of the Image
    float x, y;

    //Used for mouse position evaluation
    float prevMouseX, prevMouseY;

    //The width in pixels of this image
    float width;

    //The hieght in pixels of this image
    float height;

    //The name of this Image
    string name;

    //The graphic of this image in Texture class form
    Texture texture;

    //The currently displayed image, allows for animations
    Texture activeTexture;

    //The initial draweing style of this image
    GUIStyle style;

    //The representing rect, used to make basic mouse over events
    Rect rect;

    //Tthe last recorded time this image was clicked
    float lastClickTime;

    //Used to determine the double click threashold
    public float elapsedTime = 0;

    //Used to determine the double click threashold
    float doubleClickThreshold;

    //must be set to true to allow a fade effect
    bool fadeImageIn = false;
    bool fadeImageOut = false;

    //time to look back
    float timeStep = 0;

    int depth = 1;


    //Circular motion movement variables
    Vector2 circlePoint, originPoint;
    //in pixels
    float xLen;
    //in pixels
    float yLen;
    //Check line direction from circlePoint to originPoint,
    //or which is larger, the change in x or the change in y.
    //This allows for a smooth circle far from 8
    float distX, distY;

    float yDelta = 0.5f;
    float xDelta = 0.5f;

    int xDir = 1;
    int yDir = 1;
    int currentQuad = 1;




    //constructor for Image
    public UImage(string name, float x, float y, float w, float h, Texture t, GUIStyle s)
    {
        setName(name);
        setX(x);
        setY(y);
        setWidth(w);
        setHeight(h);
        setHidden(false); //Defaults as a visible image
        setTexture(t);
        setStyle(s);
        setRect();
        setLastClickTime(Time.timeSinceLevelLoad);

        // The full texture is treated as a 3x1 sheet and only the cell at row 0, column 1 is
        // shown; width and height are then overwritten with that cell's size, so w and h passed in
        // are lost.
        setActiveTexture(getCroppedImage(0, 1, 3, 1));

        setMirror(false);

    }

    /// <summary>
    /// Sizes the image to the texture's own pixel size and shows the whole texture uncropped; t
    /// must not be null.
    /// </summary>
    public UImage(string name, float x, float y, Texture t)
    {
        setName(name);
        setX(x);
        setY(y);
        setTexture(t);
        setWidth(t.width);
        setHeight(t.height);
        setHidden(false);
        setStyle(null);
        setRect();
        setLastClickTime(Time.timeSinceLevelLoad);

        setActiveTexture(t);

        setMirror(false);
    }

    public void setDepth(int d)
    {
        depth = d;
    }


    /// <summary>
    /// Sets the window offset used when checking if the mouse is over this image.
    /// </summary>
    /// <param name="x">The x offset.</param>
    /// <param name="y">The y offset.</param>
    public void setWinOffset(float x, float y)
    {
        this.winX = x;
        this.winY = y;
    }

    /// <summary>
    /// Set this class to be draggable
    /// </summary>
    /// <param name="b">true for draggable.</param>
    public void setDraggable(bool b)
    {
        draggable = b;
    }

    public void setMirror(bool b)
    {
        mirror = b;
        setRect();
    }

    public bool getMirror()
    {
        return mirror;
    }

    /// <summary>
    /// Needs to be called after a change in widht or height
    /// </summary>
    public void setRect()
    {
        // A mirrored rect starts at the right edge with a negative width, so DrawTexture flips it
        // horizontally while covering the same area.
        if (getMirror())
            rect = new Rect(x + width, y, width * -1, height);
        else
            rect = new Rect(x, y, width, height);
    }

    /// <summary>
    /// Returns whether or not the mouse is over this UIImage
    /// </summary>
    /// <returns>true if mouse is over this UIImage</returns>
    public bool isMousedOver(float xOffset, float yOffset)
    {
        // The offsets are a point tested against rect, not an offset added to it.
        Vector2 inputPosition = new Vector2(xOffset, yOffset);

        //if our mouse pointer has entered our rect; a mirrored rect has a negative width
        if (rect.Contains(inputPosition, true))
        {
            return true;
        }

        return false;
    }

    public bool isMousedOver()
    {
        // Input.mousePosition has its origin at the bottom left while rect is in GUI space with
        // origin at the top left, so y is flipped, and both are scaled back from screen pixels
        // to the 600x1024 layout, as in leftMouseOver().
        Vector2 inputPosition = new Vector2(Input.mousePosition.x * 600 / Screen.width, (Screen.height - Input.mousePosition.y) * 1024 / Screen.height);

        //if our mouse pointer has entered our rect; a mirrored rect has a negative width
        if (rect.Contains(inputPosition, true))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Get the rect of this UIImage.
    /// </summary>
    /// <returns>The rect.</returns>
    public Rect getRect()
    {
        return rect;
    }

    /// <summary>
    /// Set the last time this UIImage was clicked.
    /// </summary>
    /// <param name="f">time.</param>
    void setLastClickTime(float f)
    {
        lastClickTime = f;
    }

    /// <summary>
    /// Gets the last time this UIImag was clicked.
    /// </summary>
    /// <returns>time.</returns>
    float getLastClickTime()
    {
        return lastClickTime;
    }

    void setStyle(GUIStyle s)
    {
        style = s;
    }

    public GUIStyle getStyle()
    {
        return style;
    }

    public void setActiveTexture(Texture t)
    {
        activeTexture = t;
    }

    public Texture getActiveTexture()
    {
        return activeTexture;
    }

    void setTexture(Texture t)
    {
        texture = t;
    }

    public Texture getTexture()
    {
        return texture;
    }

    public void setName(string n)
    {
        name = n;
    }

    public string getName()
    {
        return name;
    }

    void setHeight(float f)
    {
        height = f;
    }

    public float getHeight()
    {
        return height;
    }

    void setWidth(float f)
    {
        width = f;
    }

    public float getWidth()
    {
        return width;
    }

    void setY(float f)
    {
        y = f;
    }

    public float getY()
    {
        return y;
    }

    void setX(float f)
    {
        x = f;
    }

    public float getX()
    {
        return x;
    }

    void setSingleClick(bool b)
    {
        singleClick = b;
    }

    public bool getSingleClick()
    {
        return singleClick;
    }

    //sets the MouseDown state
    void setMouseDown(bool b)
    {
        mouseDown = b;
    }

    // returns true if The mouse left button is pressed
    public bool GetMouseDown()
    {
        return mouseDown;
    }

    //sets MouseUp in reference to the leftMouse button
    void setMouseUp(bool b)
    {
        mouseUp = b;
    }

    //returns true if the left mouse was released
    public bool getMouseUp()
    {
        return mouseUp;
    }

    void setMouseOver(bool b)
    {
        mouseOver = b;
    }

    public bool getMouseOver()
    {
        return mouseOver;
    }

    public void setHidden(bool b)
    {
        hidden = b;
    }

    public bool getHidden()
    {
        return hidden;
    }

    /// <summary>
    /// returns a Cropped version of the inputed Texture
    /// The Image for this class must be a spritesheet that can be
    /// Evenly diveded into a specified number of tiles
    /// Then this will return the specified tile
    /// </summary>
    /// <returns>The cropped image.</returns>
    /// <param name="numCellColumns">Number cell columns.</param>
    /// <param name="numCellRows">Number cell rows.</param>
    /// <param name="column">Column.</param>
    /// <param name="row">Row.</param>
    Texture getCroppedImage(int row, int column, int numCellColumns, int numCellRows)
    {
        // The cast gives null for a texture that is not a Texture2D, and then the next line
        // throws; the texture must also be readable for GetPixels.
        Texture2D cTexture = getTexture() as Texture2D;

        // Integer division drops any remainder: a 100 px wide sheet in 3 columns gives 33 px cells
        // and leaves the last pixel unused.
        int cellWidth = cTexture.width / numCellColumns;
        int cellHeight = cTexture.height / numCellRows;

        int xLoc = cellWidth * column;
        // GetPixels counts rows from the bottom of the texture, so row 0 is the bottom strip of
        // the sheet.
        int yLoc = cellHeight * row;

        Color[] cPixels = cTexture.GetPixels(xLoc, yLoc, cellWidth, cellHeight);
        Texture2D cropTex = new Texture2D(cellWidth, cellHeight);

        cropTex.SetPixels(cPixels);
        cropTex.Apply();

        // Cropping resizes this image to the cell, so a later resizeImg is needed for any other
        // size.
        setWidth(cropTex.width);
        setHeight(cropTex.height);

        setRect();
        return cropTex;
    }

    public void render()
    {
        float imageAspect = 0;
        bool alphaBlend = true;

        //Don't waste cycles
        if (!getHidden())
        {
            // Fading advances once per render call, so its speed depends on how often render runs,
            // not on seconds.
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


            // Layout is authored for a 600x1024 screen and scaled to the real one; at 1200x2048
            // every coordinate is doubled.
            float screenDefaultX = 600;
            float screenDefaultY = 1024;

            float curScreenX = Screen.width;
            float curScreenY = Screen.height;

            float xDifference = curScreenX / screenDefaultX;
            float yDifference = curScreenY / screenDefaultY;

            Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(xDifference, yDifference, 1));

            GUI.matrix = matrix;


            // Below full opacity the tint is applied with alpha; at alpha 1 the current GUI.color
            // is used and red, green and blue are ignored.
            if (alpha < 1)
                GUI.color = new Color(red, green, blue, alpha);
			GUI.depth = depth;
            GUI.DrawTexture(getRect(), getActiveTexture(), ScaleMode.StretchToFill, alphaBlend, imageAspect);
            // GUI.color is global state, so it is reset to opaque white so later controls are not
            // tinted.
            GUI.color = new Color(1f, 1f, 1f, 1f);
        }


    }

    public void moveTo(float x, float y)
    {
        setX(x);
        setY(y);
        setRect();
    }

    public void resizeImg(float w, float h)
    {
        setWidth(w);
        setHeight(h);
        setRect();
    }

    public void setAlpha(float a)
    {
        alpha = a;
    }

    public float getAlpha()
    {
        return alpha;
    }

    public void setColor(float r, float g, float b)
    {
        // Channels are given on a 0 to 255 scale: 255 maps to 1.0, 128 to about 0.5.
        red = r / 255f;
        green = g / 255f;
        blue = b / 255f;
    }

    /// <summary>
    /// Will fade out the image over a specific amout of time going from 255-0
    /// </summary>
    /// <param name="time">in seconds.</param>
    public void fadeOut(float time)
    {
        fadeImageIn = false;
        fadeImageOut = true;
        if (time > 0)
        {
            // The step is per render call: with time 2, each call moves alpha by 1/510, so a full
            // fade takes 510 calls.
            timeStep = 1 / 255f / time;
        }
        else
            alpha = 0;
    }

    /// <summary>
    /// Will fade in the image over a specific amout of time going from 0-255
    /// </summary>
    /// <param name="time">in seconds.</param>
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

    /// <summary>
    /// EXPIREMENTAL!!!!
    /// this method may be an imperfect way of animating and image.
    /// This this method will change the Active Image (animation)
    /// Note: This does not change the current Image to the new images size.
    /// </summary>
    /// <param name="t">T.</param>
    public void changeTextureTo(Texture t)
    {
        activeTexture = t;
    }

    /// <summary>
    /// Stretchs the image ONLY OUT. Will not scale the texture down.
    /// Only made for dynamic horizntal filling (takes care of y and local bounding box)
    /// READ:
    /// If there needs to be x scaling and y scaling you will need
    /// to call setRect after calling this method
    /// </summary>
    /// <param name="newx">Newx.</param>
    public void stretchXTo(float newx)
    {
        // Only rect changes, not width or height; any later setRect, moveTo or setMirror restores
        // the stored size.
        rect = new Rect(x, y, newx, height);
    }

    public void stretchYTo(float newy)
    {
        rect = new Rect(x, y, width, newy);
    }

    public void stretchTo(float newx, float newy)
    {
        rect = new Rect(x, y, newx, newy);
    }

    /// <summary>
    /// Handles Dragging all updating basic property methods.
    /// This should be called after the render because 
    /// </summary>
    public void handleActions()
    {
        //If the mouse is over the img first time too focus
        if (leftMouseOver() && leftMouseClick())
        {
            setFocus(true);
            setPreviousMouseLocation();
            
        }
        //if the mouse has focus then you can do stuff
        if (hasFocus)
        {
            //if the mouse is still over the image or you are already
            //dragging the image then drag the image
            if (leftMouseOver() || isDragging())
            {
                //if lect mouse is down and the image is draggable
                if (leftMouseBTNDown() && isDraggable())
                {
                    setDragged(true);
                    dragImage();
                }

                //remember where the last position of the point was
                setPreviousMouseLocation();
            }

        }

        //always set focus to false on mouse up event, even if the
        //focus had stayed with another componenet.
        if (leftMouseUp())
        {
            setFocus(false);
        }

        // mouseOver is the value set by leftMouseOver() earlier in this same call; singleClick
        // stays true until acknowledgeSingleClick().
        if (mouseOver && Input.GetMouseButtonDown(0))
        {
            setSingleClick(true);
        }
    }

    public void acknowledgeSingleClick()
    {
        setSingleClick(false);
    }


    /// <summary>
    /// returns true if the left mouse has been clicked.
    /// This method does not say the mouse its down, just 
    /// that it was clicked.
    /// </summary>
    /// <returns><c>true</c>, if left mouse click was led, <c>false</c> otherwise.</returns>
    bool leftMouseClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// return if the left mouse is in the up state.
    /// Can we have a problem here with these names?
    /// </summary>
    /// <returns><c>true</c>, if left mouse up was touched, <c>false</c> otherwise.</returns>
    bool leftMouseUp()
    {
        if (Input.GetMouseButtonUp(0))
        {
            setMouseDown(false);
            setMouseUp(true);
            return true;
        }
        // With no release this frame, mouseDown tells whether the button is held.
        setMouseDown(Input.GetMouseButton(0));
        setMouseUp(false);
        return false;
    }

    //choose weather this UIImage is being dragged
    void setDragged(bool b)
    {
        isDragged = b;
    }

    //wether or not the mouse(number 0) is being held down
    bool isDragging()
    {
        if (!leftMouseBTNDown())
        {
            setDragged(false);
        }
        return isDragged;
    }

    public void setFocus(bool b)
    {
        hasFocus = b;
    }

    public bool isDraggable()
    {
        return draggable;
    }

    /// <summary>
    /// Basically just a method call for 
    /// Input.GetMouseButton(0)
    /// returns true if the mouse is down
    /// </summary>
    /// <returns><c>true</c>, if left BT ndown was leded, <c>false</c> otherwise.</returns>
    bool leftMouseBTNDown()
    {
        int leftMouse = 0; //the number in v3 is the left mouse, MAC users? i dunno.
        setMouseDown(Input.GetMouseButton(leftMouse));
        return Input.GetMouseButton(leftMouse);
    }

    /// <summary>
    /// Sets and returns weather or not the mouse has touched the UIImage
    /// This basically just tells you how many times the mouse collides with the UIImage.
    /// </summary>
    /// <returns><c>true</c>, if mouse over was lefted, <c>false</c> otherwise.</returns>
    bool leftMouseOver()
    {
        // The image is drawn in the 600x1024 layout that GUI.matrix scales to the screen, so the
        // mouse is scaled back from screen pixels.
        float mouseX = Input.mousePosition.x * 600 / Screen.width;
        // Screen y is flipped to the GUI top-left origin; winX and winY shift the bounds for an
        // image drawn inside a window.
        float mouseY = (Screen.height - Input.mousePosition.y) * 1024 / Screen.height; //have to flip because windows is upper left
        // Strict comparisons, so a mouse exactly on an edge counts as outside.
        if (x + winX < mouseX && mouseX < (x + winX + width) && (y + winY) < mouseY && mouseY < (y + winY + height))
        {
            setMouseOver(true);
            return true;
        }

        setMouseOver(false);
        return false;
    }

    /// <summary>
    /// Method called when this UIImage is being dragged.
    /// This is called spcifially after all of the bools have been set.
    /// 
    /// The following booleans are set not just the the set methods that they are.
    /// merely the names of the state of the mouse and what not.
    /// The mouse state and position are defined in the following: 
    /// 
    /// hasFocus: sets whether or not the this UIImage has been clicked on 
    ///           this starts when the mouse is .holds its AABB with the UIImage.
    /// </summary>
    void dragImage()
    {
        if (dragHorizontal)
        {
            // Input y grows upward while GUI y grows downward, hence x subtracts the delta and y
            // adds it.
            float xDif = prevMouseX - Input.mousePosition.x;


            moveTo(getX() - xDif, getY());
        }

        else if (dragVerticle)
        {
            float yDif = prevMouseY - Input.mousePosition.y;
            moveTo(getX(), getY() + yDif);
        }

        else
        {
            float xDif = prevMouseX - Input.mousePosition.x;
            float yDif = prevMouseY - Input.mousePosition.y;


            moveTo(getX() - xDif, getY() + yDif);
        }
    }

    void setPreviousMouseLocation()
    {
        prevMouseX = Input.mousePosition.x;
        prevMouseY = Input.mousePosition.y;
    }

    public void setDragHorizontal(bool b)
    {
        dragHorizontal = b;
    }

    public void setDragVerticle(bool b)
    {
        dragVerticle = b;
    }


    /// <summary>
    /// Puts the moving point straight above the origin in y at the given radius; needed before
    /// moveInCircle, which starts from the stored points.
    /// </summary>
    public void reAlign(float x, float y, float radius)
    {
        originPoint = new Vector2(x, y);
        circlePoint = new Vector2(x, y + radius);
    }

    /// <summary>
    /// xOrigin and yOrigin are not used; the centre comes from reAlign or updateOrigin.
    /// </summary>
    public void moveInCircle(float xOrigin, float yOrigin, float radius, float speed, bool clockwise)
    {
        currentQuad = getQuadrant();

        distX = Mathf.Abs(circlePoint.x - originPoint.x);
        distY = Mathf.Abs(circlePoint.y - originPoint.y);



        // Steps along the axis where the circle is flatter and solves the other coordinate, so the
        // step along the curve stays near speed instead of jumping near the circle's extremes.
        if (distX < distY)
        {
            solveForY(radius, speed, clockwise);
        }
        else
        {
            solveForX(radius, speed, clockwise);
        }

        moveTo(circlePoint.x, circlePoint.y);
    }

    private void solveForY(float radius, float speed, bool clockwise)
    {
        if (clockwise)
        {
            speed *= -1;
        }
        if (currentQuad == 4 || currentQuad == 1)
        {
            yDir = 1;
            xDelta = speed;
        }
        else
        {
            yDir = -1;
            xDelta = -speed;
        }




        circlePoint.x += xDelta;


        xLen = Mathf.Abs(circlePoint.x - originPoint.x);
        // Abs keeps Sqrt from getting a negative value when a step overshoots the radius; the
        // point is clamped onto the circle's edge.
        yLen = Mathf.Sqrt(Mathf.Abs(radius * radius - xLen * xLen));

        circlePoint.y = originPoint.y + yLen * yDir;


    }

    private void solveForX(float radius, float speed, bool clockwise)
    {
        if (clockwise)
        {
            speed *= -1;
        }
        if (currentQuad < 3)
        {
            xDir = 1;
            yDelta = -speed;
        }
        else
        {
            xDir = -1;
            yDelta = speed;
        }


        // Quadrants 1 and 2 lie right of the origin, so x takes the positive root there.
        circlePoint.y += yDelta;

        yLen = Mathf.Abs(circlePoint.y - originPoint.y);
        xLen = Mathf.Sqrt(Mathf.Abs(radius * radius - yLen * yLen));

        circlePoint.x = originPoint.x + xLen * xDir;
    }


    private int getQuadrant()
    {
        if (circlePoint.x > originPoint.x && circlePoint.y > originPoint.y)
        {
            return 1;
        }
        if (circlePoint.x > originPoint.x && circlePoint.y < originPoint.y)
        {
            return 2;
        }
        if (circlePoint.x < originPoint.x && circlePoint.y < originPoint.y)
        {
            return 3;
        }
        if (circlePoint.x < originPoint.x && circlePoint.y > originPoint.y)
        {
            return 4;
        }
        else
        {
            currentQuad++;
            if (currentQuad > 4)
            {
                currentQuad = 1;
            }
            return currentQuad;
        }
    }

    public void updateOrigin(float x, float y)
    {
        originPoint.x = x;
        originPoint.y = y;
    }
}
