/*
 * Shows a full-screen legal text, either the licence agreement or the privacy notice, with an
 * accept button. The constructor picks the background, the text and the scroll distance from the
 * window type, and records the text box's starting y. Each frame the owner calls render from
 * OnGUI, which draws a scrollbar inside a fixed scroll view, and Update, which moves the text box
 * by the scrollbar value and reports whether accept was clicked.
 */
using UnityEngine;
using System.Timers;
using LitJson;
/// <summary>
/// Disclaimer popup class, this shows the EULA or the privacy policy with an accept button
/// </summary>
public class DisclaimerPopUp{
	private UImage bg;
	private UButton acceptBTN;
	/// <summary>
	/// rectPosit is the on-screen clip area and viewRect the content area; both are 600 high, so
	/// the scroll view never scrolls by itself and scrolling comes from moving the text box.
	/// </summary>
	private Rect rectPosit, viewRect;
	/// <summary>
	/// Sized 420 by 4700 so the whole legal text fits; only the part inside the 600-high view is
	/// visible.
	/// </summary>
	private UTextBox disclaimerTextBox;
	/// <summary>
	/// vBarValue is the scrollbar position, 0 to 10; windowHeight is the pixels moved per scrollbar
	/// unit, set to 500 for the licence and 400 for the privacy notice.
	/// </summary>
	private float vBarValue, windowHeight = 500f;
	/// <summary>
	/// Holds whichever legal text the constructor picked.
	/// </summary>
	private string txt = string.Empty;
	/// <summary>
	/// Passed to and returned from BeginScrollView each frame; with content no larger than the view
	/// it stays at zero.
	/// </summary>
	private Vector2 scrollPosition;
    /// <summary>
    /// Text box y before any scrolling, the base every Update offsets from.
    /// </summary>
    private float oldY;
    private int windowType;
    /// <summary>
    /// Set on the first accept click and never cleared, so the owner can also poll it.
    /// </summary>
    public bool btnClicked;
    //<summary>
    // 0 - EULA
    // 1 - privacy
    // may need to add more in the future
    //</summary>
    public DisclaimerPopUp(int winType)
    {
        windowType = winType;
        // The privacy background is the default and type 0 swaps in the licence background, so any
        // value other than 0 shows the privacy notice.
        Texture tex = Resources.Load("UI/privacyBG") as Texture;
        if(winType == 0)
        {
            tex = Resources.Load("UI/EulaBG") as Texture;
        }
        scrollPosition = Vector2.zero;
        bg = new UImage(string.Empty, 0, 0, tex);
        tex = Resources.Load("UI/acceptBTN") as Texture;
        //<summary>
        // note: use tex.width/3 because there are three button images esentially (highlighted not highliged and down)
        //</summary>
        acceptBTN = new UButton(string.Empty, 98, 750, tex.width/3, tex.height, false, tex, new GUIStyle());
        // Drawn at 0,0 in scroll view coordinates, the top-left corner of the view.
        disclaimerTextBox = new UTextBox(string.Empty, 0, 0, 420, 4700, "blah blah", false);
        // Scroll view placed at 90,140 on screen, 430 wide and 600 tall; the 380-wide content
        // fits, so there is no horizontal scrolling.
        rectPosit = new Rect(90, 140, 430, 600);
        viewRect = new Rect(0, 0, 380, 600);
        disclaimerTextBox.setFontColor("#FFFFFF");
        disclaimerTextBox.setFontSize(24);
        disclaimerTextBox.setFocusControl(true);
        // Privacy notice text, built a paragraph at a time with blank lines between sections.
        string pp_text = string.Empty;
        pp_text += "Effective Date:  November 15, 2017\n\n";
        pp_text += "This privacy notice discloses the privacy practices for Free Bitcoin Poker and our  app listed on Google Play and(soon to be Apple Store).This privacy notice applies solely to information collected by this website and app, except where stated otherwise.It will notify you of the following:\n\n";
        pp_text += "What information we collect;\n";
        pp_text += "        With whom it is shared;\n";
        pp_text += "        How it can be corrected;\n";
        pp_text += "        How it is secured;\n";
        pp_text += "        How policy changes will be communicated; and\n";
        pp_text += "        How to address concerns over misuse of personal data.\n\n";
        pp_text += "Information Collection, Use, and Sharing\n\n";
        pp_text += "We are the sole owners of the information collected on this site and within the app.We only have access to / collect information that you voluntarily give us via email, logging into the app or other direct contact from you.We will not sell or rent this information to anyone.\n\n";
        pp_text += "We will use your information to respond to you, regarding the reason you contacted us. We will not share your information with any third party outside of our organization, other than as necessary to fulfill your request, e.g., to ship an order.\n\n";
        pp_text += "Unless you ask us not to, we may contact you via email in the future to tell you about specials, new products or services, or changes to this privacy policy.\n\n";
        pp_text += "Your Access to and Control Over Information\n\n";
        pp_text += "You may opt out of any future contacts from us at any time.You can do the following at any time by contacting us via the email address or phone number provided on our website:\n\n";
        pp_text += "See what data we have about you, if any.\n";
        pp_text += "Change / correct any data we have about you.\n";
        pp_text += "Have us delete any data we have about you.\n";
        pp_text += "Express any concern you have about our use of your data\n\n";
        pp_text += "We take precautions to protect your information within the best of our abilities. When you submit sensitive information via the website, your information is protected both online and offline.\n";
        pp_text += "Wherever we collect sensitive information (such as application device id), that information is encrypted and transmitted to us in a secure way.You can verify this by looking for a closed lock icon at the bottom of your web browser, or looking for \"https\" at the beginning of the address of the web page.\n";
        pp_text += "While we use encryption to protect sensitive information transmitted online, we also protect your information offline. Only employees who need the information to perform a specific job (e.g.billing or customer service) are granted access to personally identifiable information. The computers/servers on which we store personally identifiable information are kept in a secure environment.\n\n";
        pp_text += "Links\n\n";
		pp_text += "This web site contains links to other sites. Please be aware that we are not responsible for the content or privacy practices of such other sites. We encourage our users to be aware when they leave our site and to read the privacy statements of any other site that collects personally identifiable information.\n\n";
        pp_text += "Surveys & Contests\n\n";
        pp_text += "Numerous other provisions and/or practices may be required as a result of laws, international treaties, or industry practices. It is up to you to determine what additional practices must be followed and/or what additional disclosures are required. Please take special notice of the California Online Privacy Protection Act (CalOPPA), which is frequently amended and now includes a disclosure requirement for “Do Not Track” signals.\n\n";
        pp_text += "If you feel that we are not abiding by this privacy policy, you should contact us immediately via email at quavanex @gmail.com.\n\n";

        // Licence agreement text, built the same way; the branch below picks which of the two
        // strings is shown.
        string eula_text = string.Empty;
        eula_text += "This End-User License Agreement (\"EULA\") is a legal agreement between you and Beldetec Studios\n";
        eula_text += "This EULA agreement governs your acquisition and use of our Free Bitcoin Poker software(\"Software\") directly from Beldetec Studios or indirectly through a Beldetec Studios authorized reseller or distributor(a \"Reseller\").\n\n";
        eula_text += "Please read this EULA agreement carefully before completing the installation process and using the Free Bitcoin Poker software.It provides a license to use the Free Bitcoin Poker software and contains warranty information and liability disclaimers.\n\n";
        eula_text += "If you register for a free trial of the Free Bitcoin Poker software, this EULA agreement will also govern that trial.By clicking \"accept\" or installing and / or using the Free Bitcoin Poker software, you are confirming your acceptance of the Software and agreeing to become bound by the terms of this EULA agreement.\n\n";
        eula_text += "If you are entering into this EULA agreement on behalf of a company or other legal entity, you represent that you have the authority to bind such entity and its affiliates to these terms and conditions.If you do not have such authority or if you do not agree with the terms and conditions of this EULA agreement, do not install or use the Software, and you must not accept this EULA agreement.\n\n";
        eula_text += "This EULA agreement shall apply only to the Software supplied by Beldetec Studios herewith regardless of whether other software is referred to or described herein. The terms also apply to any Beldetec Studios updates, supplements, Internet - based services, and support services for the Software, unless other terms accompany those items on delivery.If so, those terms apply.\n\n";

        eula_text += "  License Grant\n\n";
        eula_text += "  Beldetec Studios hereby grants you a personal, non - transferable, non - exclusive licence to use the Free Bitcoin Poker software on your devices in accordance with the terms of this EULA agreement.\n\n";
        eula_text += "  You are permitted to load the Free Bitcoin Poker software(for example a PC, laptop, mobile or tablet) under your control.You are responsible for ensuring your device meets the minimum requirements of the Free Bitcoin Poker software.\n\n";
        eula_text += "You are not permitted to:";
        eula_text += "Edit, alter, modify, adapt, translate or otherwise change the whole or any part of the Software nor permit the whole or any part of the Software to be combined with or become incorporated in any other software, nor decompile, disassemble or reverse engineer the Software or attempt to do any such things\n";
        eula_text += "Reproduce, copy, distribute, resell or otherwise use the Software for any commercial purpose\n";
        eula_text += "Allow any third party to use the Software on behalf of or for the benefit of any third party\n";
        eula_text += "Use the Software in any way which breaches any applicable local, national or international law\n";
        eula_text += "use the Software for any purpose that Beldetec Studios considers is a breach of this EULA agreement\n";
        eula_text += "Intellectual Property and Ownership\n\n";

        eula_text += "Beldetec Studios shall at all times retain ownership of the Software as originally downloaded by you and all subsequent downloads of the Software by you.The Software(and the copyright, and other intellectual property rights of whatever nature in the Software, including any modifications made thereto) are and shall remain the property of Beldetec Studios.\n\n";
        eula_text += "Beldetec Studios reserves the right to grant licences to use the Software to third parties.\n\n";
        eula_text += "Beldetec Studios reserves the right to refuse payment for any reason including, but not limited to:\n\n";
        eula_text += "  -  chips gained through hacking or cheating. \n";
        eula_text += "  -  loss of service / account information. \n";
        eula_text += "  -  inability to pay out due to lack of funding. \n\n";
        eula_text += "Termination\n\n";

        eula_text += "This EULA agreement is effective from the date you first use the Software and shall continue until terminated. You may terminate it at any time upon written notice to Beldetec Studios.\n\n";
        eula_text += "This EULA was created by eulatemplate.com for Free Bitcoin Poker\n\n";
        eula_text += "It will also terminate immediately if you fail to comply with any term of this EULA agreement. Upon such termination, the licenses granted by this EULA agreement will immediately terminate and you agree to stop all access and use of the Software.The provisions that by their nature continue and survive will survive any termination of this EULA agreement.\n\n";
        eula_text += "Governing Law\n\n";
        eula_text += "This EULA agreement, and any dispute arising out of or in connection with this EULA agreement, shall be governed by and construed in accordance with the laws of[COUNTRY].\n\n";
        //set txt
        if(winType == 0)
        {
            // Licence: each scrollbar unit moves the text 500 pixels.
            windowHeight = 500f;
            txt = eula_text;
        }//end if
        else
        {
            // Privacy notice: each scrollbar unit moves the text 400 pixels.
            windowHeight = 400f;
            txt = pp_text;
        }//end else
        disclaimerTextBox.setTextValue(txt);
        // Captured once so Update always sets an absolute position, oldY minus vBarValue times
        // windowHeight; e.g. vBarValue 2 on the licence puts the text 1000 pixels above its start,
        // and moving the bar back restores it without drift.
        oldY = disclaimerTextBox.getY();
    }//end constructor
    //handle clicks
    public int Update()
    {
        //processing the y value of the scroll bar
        disclaimerTextBox.moveTo(disclaimerTextBox.getX(), (oldY - (vBarValue*windowHeight)));
        // Returns 1 on a frame where accept is clicked and -1 otherwise, so the caller can tell
        // the click frame apart.
        if(acceptBTN.getSingleClick())
        {
            btnClicked = true;
            return 1;
        }//end if
        return -1;
    }//end Update
    
    /// <summary>
    /// Must be called from OnGUI. Draws the background and button outside the scroll view, then the
    /// scrollbar and text inside it, so both are clipped to rectPosit and placed relative to its
    /// corner.
    /// </summary>
    public void render()
    {
        bg.render();
        acceptBTN.render(0, 0);
        scrollPosition = GUI.BeginScrollView(rectPosit, scrollPosition, viewRect, new GUIStyle(), new GUIStyle());
        // Scrollbar at x 420 in view coordinates, 600 tall, with a thumb size of 2 over a 0 to 10
        // range; its value feeds vBarValue for the next Update.
        vBarValue = GUI.VerticalScrollbar(new Rect(420, 0, 100, 600), vBarValue, 2, 0.0f, 10.0f);
        disclaimerTextBox.render();
        GUI.EndScrollView();
    }//end render
}//end DisclaimerPopUp
