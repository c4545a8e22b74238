using System;
using UnityEngine;
using LitJson;

// deals with the kucoin ad and updating the ad 
public class CustomAd
{
    private UButton[] KucoinFrames; // flashing background
    private UButton KucoinBTN; // the ad
    public UButton okBTN;
    private UImage KucoinPopupBG;   // the popup
    private UImage coinAddedIMG;
    private UTextBox kucoinCode;

    private UButton textLink;

    public string kuCode = string.Empty;
    public string randomKuCode = string.Empty;

    public bool newCode;
    public bool checkUpdate;
    public bool initialCodeCheck;

    int currentFrame;

    /// <summary>
    /// Every texture is loaded here. A missing one is null, and reading its size throws.
    /// </summary>
    public CustomAd()
    {
        SetKucoinFrames();
    }

    // sets the user's code
    public void setCode(string s)
    {
        kucoinCode.setTextValue(s);
    }
    
    // show kucoin code added image
    public void showCodeAdded()
    {
        coinAddedIMG.setHidden(false);
    }

    // sets up the kucoin ad
    private void SetKucoinFrames()
    {
        KucoinFrames = new UButton[2];

        // set background frame 1
        var tempTexture = Resources.Load<Texture>("UI/CustomAds/KuCoin/0");
        // The frame is aligned to the bottom of a 1024-high layout and is a third of the texture
        // width. A 600x200 texture gives y 824 and width 200.
        KucoinFrames[0] = new UButton(string.Empty, 0, 1024 - tempTexture.height,
            tempTexture.width / 3, tempTexture.height, false,
            tempTexture, new GUIStyle());

        // set background frame 2
        tempTexture = Resources.Load<Texture>("UI/CustomAds/KuCoin/1");
        KucoinFrames[1] = new UButton(string.Empty, 0, 1024 - tempTexture.height,
            tempTexture.width / 3, tempTexture.height, false,
            tempTexture, new GUIStyle());

        // set popup background
        tempTexture = Resources.Load<Texture>("UI/CustomAds/KuCoin/PopUp");
        // Centred on (300, 500). A 400x300 texture gives x 100, y 350.
        KucoinPopupBG = new UImage(string.Empty, 300 - (tempTexture.width / 2),
            500 - (tempTexture.height / 2), tempTexture);
        KucoinPopupBG.setHidden(true);

        // set the kucoin code
        kucoinCode = new UTextBox(string.Empty, 100, 700, 250, 40, "DEFAULT_REFERRAL_CODE", false);
        kucoinCode.setFontSize(35);
        kucoinCode.setHidden(true);
        kucoinCode.showBorders(false);
        kucoinCode.setDefaultText("DEFAULT_REFERRAL_CODE");

        // set code added
        tempTexture = Resources.Load<Texture>("UI/CustomAds/KuCoin/codeAdded");
        // Placed 7 left of and 60 below the code box, at (93, 760).
        coinAddedIMG = new UImage(string.Empty, kucoinCode.getX() - 7,
            kucoinCode.getY() + 60, tempTexture);
        coinAddedIMG.setHidden(true);

        // set link
        tempTexture = Resources.Load<Texture>("UI/CustomAds/KuCoin/textLink");
        textLink = new UButton(string.Empty, KucoinPopupBG.getX() + 240,
            KucoinPopupBG.getY() + 200,
            tempTexture.width/3, tempTexture.height, false,
            tempTexture, new GUIStyle());
        textLink.setHidden(true);
        
        // set go button
        tempTexture = Resources.Load<Texture>("UI/CustomAds/KuCoin/goBTN");
        // 320 right of and 15 above the code box, at (420, 685).
        okBTN = new UButton(string.Empty, kucoinCode.getX() + 320,
            kucoinCode.getY() - 15, tempTexture.width / 3,
            tempTexture.height,
            false, tempTexture, new GUIStyle());
        okBTN.setHidden(true);
    }
    
    // make the ad small and put on home screen
    public void addKuCoinIcon(float x, float y)
    {
        // set up ad
        Texture temp = Resources.Load<Texture>("UI/CustomAds/KuCoin/kuCoinBTN");
        // KucoinBTN stays null until this runs. setIconHidden needs it called first.
        KucoinBTN = new UButton(string.Empty, x + 10, y, temp.width / 3, temp.height, false,
            temp, new GUIStyle());
    }

    // opens the referral url for a random user code or the default one
    public bool checkForClick()
    {
        // Only the frame currently shown takes clicks.
        if(KucoinFrames[currentFrame].getSingleClick())
        {
            // Uses the local date. On Fridays a non-empty randomKuCode replaces the default code.
            if(DateTime.Today.DayOfWeek == DayOfWeek.Friday && randomKuCode != string.Empty)
                Application.OpenURL(@"https://www.kucoin.com/#/?r=" + randomKuCode);
            else
                Application.OpenURL(@"https://www.kucoin.com/#/?r=REFERRAL_CODE");
        }

        if(textLink.getSingleClick())
        {
            if (DateTime.Today.DayOfWeek == DayOfWeek.Friday && randomKuCode != string.Empty)
                Application.OpenURL(@"https://www.kucoin.com/#/?r=" + randomKuCode);
            else
                Application.OpenURL(@"https://www.kucoin.com/#/?r=REFERRAL_CODE");
        }

        if(KucoinBTN != null && KucoinBTN.getSingleClick())
        {
            // open popup
            KucoinPopupBG.setHidden(false);
            kucoinCode.setHidden(false);
            okBTN.setHidden(false);
            textLink.setHidden(false);
            // Takes the box text as the popup opens; checkKucoinOkBTN takes it again when Go is
            // pressed, so a code typed meanwhile is the one sent. true is returned only for this
            // click.
            kuCode = kucoinCode.getTextValue();
            return true;
        }

        return false;
    }

    public void checkKucoinOkBTN()
    {
        if (okBTN.getSingleClick())
        {
            // The code sent is the one in the box now. newCode is only ever set here, so the
            // caller has to clear it.
            kuCode = kucoinCode.getTextValue();
            newCode = true;
        }
    }


    // changes the bg image
    public void changeFrame()
    {
        // Alternates 0, 1, 0, matching the two frames.
        currentFrame++;
        currentFrame = currentFrame % KucoinFrames.Length;
    }

    // hides the background frames of the ad
    public void setHidden(bool b)
    {
        KucoinFrames[0].setHidden(b);
        KucoinFrames[1].setHidden(b);
    }

    public void setIconHidden(bool b)
    {
        KucoinBTN.setHidden(b);
    }

    public void setPopUpHidden(bool b)
    {
        KucoinPopupBG.setHidden(b);
        kucoinCode.setHidden(b);
        // The code-added image is always hidden, whatever b is.
        coinAddedIMG.setHidden(true);
        okBTN.setHidden(b);
        textLink.setHidden(b);
    }

    // renders all appropriate objs
    public void render()
    {
        // Later draws cover earlier ones, so the popup and its controls sit above the ad frames.
        this.KucoinFrames[currentFrame].render(0, 0);

        if (KucoinBTN != null)
            KucoinBTN.render(0, 0);

        KucoinPopupBG.render();
        kucoinCode.render();
        coinAddedIMG.render();
        okBTN.render(0, 0);
        textLink.render(0, 0);
    }
}
