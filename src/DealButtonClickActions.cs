/*
 * Drives the deal button of a five-card hand: a release posts the device id to the game server,
 * and in round 1 also the current hand and discards. Two coroutines then run side by side on the
 * same request. One hides the button, swaps banner ads and shows loading text; the other waits for
 * the reply, parses it into card numbers and sets the five cards on Main. The round on Main picks
 * which request is sent and is advanced when a reply is handled. Interstitials from Chartboost or
 * AdMob play every few deals, closing an AdMob interstitial asks the server to pay the player, and
 * presses are collected for a heat map upload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChartboostSDK;
using GoogleMobileAds.Api;
using LitJson;

//<summary>
// This class handles clicks of the deal button
//</summary>
public class DealButtonClickActions : MonoBehaviour
{
    //general variables
    private int cardNumber;
    private AdRequest request;
    private InterstitialAd interstitial;
    private GameObject mainGO;
    private Main m;
    private string suit = "clubs";
    private bool discard = true;
    /// <summary>
    /// gotCardsFromServer is cleared when a deal request starts and set when a reply arrives
    /// without error, including the pay reply; changeCards polls it before touching the cards.
    /// payPlayer is raised by the AdMob close handler and consumed by Update.
    /// </summary>
    private bool gotCardsFromServer, hideLoadingText = true, payPlayer;
    /// <summary>
    /// Created lazily by the first OnGUI call, so WaitForRequest relies on OnGUI having run before
    /// a deal is clicked.
    /// </summary>
    private UImage loadingTxt;
    private Vector3 showDealBTNLoc, hideDealBTNLoc;
    /// <summary>
    /// Counts presses on the button; the heat map is uploaded once, when the fifth press is
    /// recorded.
    /// </summary>
    private int count = 0;
    /// <summary>
    /// True for the first second after a deal request starts; OnMouseOver ignores presses and
    /// releases while it is set.
    /// </summary>
    private bool dealButtonHidden;
    /// <summary>
    /// Heat map buffer of press positions in screen pixels, appended as x:y| per press, e.g.
    /// 120:340|118:342|.
    /// </summary>
    private string coords = string.Empty;
    /// <summary>
    /// Replies that left Main in round 1 since the last interstitial; see checkAndPlayAd.
    /// </summary>
    private int numGames = 0;
    /// <summary>
    /// Floating reward text; non-null only while its animation runs, and OnGUI draws it while set.
    /// </summary>
    private UTextBox tmpChips;
    private BannerView bannerView;
    private RewardBasedVideoAd rewardVid;
    //mono behavior methods
    // Use this for initialization
    void Start()
    {
        // Loads the first AdMob interstitial so it is ready both as the Chartboost fallback and
        // for checkAndPlayAd.
        RequestInterstitial();
        // If Chartboost has no interstitial, failedInterstitialLoad shows the AdMob one instead;
        // OnDestroy removes this handler so the static event does not keep calling a destroyed
        // component.
        Chartboost.didFailToLoadInterstitial += failedInterstitialLoad;
        rewardVid = RewardBasedVideoAd.Instance;
        showDealBTNLoc = new Vector3(0f, 0f, -7f);
        hideDealBTNLoc = new Vector3(100f, 100f, 0f);
    }//end Start
    void OnDestroy()
    {
        Chartboost.didFailToLoadInterstitial -= failedInterstitialLoad;
    }//end OnDestroy
    void Update()
    {
        // The ad close callback only raises payPlayer; the flag is cleared before the request is
        // built so each close sends exactly one pay request of 100.
        if (payPlayer)
        {
            payPlayer = false;
            WWWForm form = new WWWForm();
            string url = "https://game-server.example/watchedAd.php";
            form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
            form.AddField("payAmount", "100");
            WWW www = new WWW(url, form);
            StartCoroutine(waitForServerToPayPlayer(www));
        }
    } //end Update
    /// <summary>
    /// Waits for the pay request, then logs the reply and sets gotCardsFromServer on success; on
    /// error only the message is logged.
    /// </summary>
    IEnumerator waitForServerToPayPlayer(WWW www)
    {
        yield return www;
        Debug.Log("waitForServerToPayPlayer...");
        if (www.error == null)
        {
            Debug.Log("Server Data: " + www.text);
            gotCardsFromServer = true;
        }//else there was an error - handle it somehow
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }//end WaitForRequest
    void OnMouseOver()
    {
        // mainGO and m must be found before either branch can read the round or the cards.
        checkAndSetMainGO();
        // A release over the button sends a deal request, a press records a heat map point and
        // shows the pressed sprite; both are ignored while dealButtonHidden is set.
        if(Input.GetMouseButtonUp(0) && !dealButtonHidden)
        {
            // Any round other than 1 asks for a fresh hand; the UI buttons are also moved to 880.
            if(m != null && m.getRound() != 1)
            {
                //deal the cards
                string url = "https://game-server.example/getFirstHand.php";
                WWWForm form = new WWWForm();
                form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
                WWW www = new WWW(url, form);
                while(www == null){}
                // Both coroutines wait on the same WWW; WaitForRequest runs at once up to its
                // first yield, so the button is hidden before this frame ends.
                StartCoroutine(WaitForRequest(www));
                StartCoroutine(changeCards(www));
                GameObject uigo = GameObject.Find("UIGO");
                if(uigo != null)
                {
                    UI ui = uigo.GetComponent<UI>();
                    if(ui != null)
                    {
                        ui.moveButtonsDownTo(880);
                    }
                }
            }
            else if(m != null && m.getRound() == 1)
            {
                //discard selected cards and re-deal some
                string url = "https://game-server.example/GetSecondHand2.php";
                
                WWWForm form = new WWWForm();
                form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
                // The hand is the five server card strings joined with no separator, and the
                // discards are the five discard values joined by colons.
                form.AddField("hand", getHandFromCards());
                form.AddField("discards", getDiscardsFromCards());
                WWW www = new WWW(url, form);
                StartCoroutine(WaitForRequest(www));
                StartCoroutine(changeCards(www));
            }
            if(gotCardsFromServer)
            {
                toggleButtonImgUp();
            }
        }////end if(Input.GetMouseButtonUp(0))
        else if(Input.GetMouseButtonDown(0) && !dealButtonHidden)
        {
            coords += Input.mousePosition.x + ":" + Input.mousePosition.y + "|";
            count++;
            // Equal to 5 only once, since count keeps growing, so the upload happens a single time
            // per component with the first five points.
            if(count == 5)
            {
                StartCoroutine("uploadHeatMapToServer");
            }
            toggleButtonImgDown();
        }
    } //end OnMouseOver
    /// <summary>
    /// Posts the collected press coordinates with the device id; the reply is only logged.
    /// </summary>
    IEnumerator uploadHeatMapToServer()
    {
        string url = "https://game-server.example/addHeatMap.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField("heatMap", coords);
        WWW www = new WWW(url, form);
        yield return www;
        Debug.Log("Heat Map: " + www.text);
        //don't do anything with the response
    }//end uploadHeatMapToServer
    /// <summary>
    /// Joins the five cards' discard values with colons in card order, e.g. a:b:c:d:e for values a
    /// to e.
    /// </summary>
    private string getDiscardsFromCards()
    {
        string c1 = m.card1.getDiscard();
        string c2 = m.card2.getDiscard();
        string c3 = m.card3.getDiscard();
        string c4 = m.card4.getDiscard();
        string c5 = m.card5.getDiscard();
        string discards = c1+":"+c2+":"+c3+":"+c4+":"+c5;
        return discards;
    }//end getDiscardsFromCards
    /// <summary>
    /// Concatenates the five cards' server strings in card order, card1 first, with no delimiter.
    /// </summary>
    private string getHandFromCards()
    {
        string c1 = m.card1.getCardForServer();
        string c2 = m.card2.getCardForServer();
        string c3 = m.card3.getCardForServer();
        string c4 = m.card4.getCardForServer();
        string c5 = m.card5.getCardForServer();
        string hand = c1+c2+c3+c4+c5;
        return hand;
    }//end getHandFromCards
    /// <summary>
    /// Runs alongside changeCards for one deal request: clears gotCardsFromServer, blanks the
    /// button, swaps the banner and hides the button for one second, then shows the loading text
    /// and waits for the reply. Success sets the flag that releases changeCards; failure shows the
    /// error popup and advances the round, since changeCards stops without doing so.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        gotCardsFromServer = false;
        // With no sprite the button looks gone while the request is pending; toggleButtonImgUp
        // restores it.
        GetComponent<SpriteRenderer>().sprite = null;
        GameObject uigo = GameObject.Find("UIGO");
        closeBanner();
        dealButtonHidden = true;
        // During this second OnMouseOver ignores input, so a quick second click cannot send
        // another request.
        yield return new WaitForSeconds(1);
        dealButtonHidden = false;
        int rnd = 4;
        if(rnd > 3)
        {
            loadBanner();
        }//end if
        else if(uigo != null)
        {
            UI ui = uigo.GetComponent<UI>();
            if(ui != null)
            {
                ui.KuCoinAd.setHidden(false);
            }
        }
        hideLoadingText = false;
        // Needs loadingTxt from OnGUI, or this call throws.
        loadingTxt.setHidden(false);
        yield return www;
        if (www.error == null)
        {
            gotCardsFromServer = true;
        }//else there was an error - handle it somehow
        else
        {
            uigo = GameObject.Find("UIGO");
            if(uigo != null)
            {
                UI ui = uigo.GetComponent<UI>();
                if(ui != null)
                {
                    ui.showDealButtonErrorPopup();
                    // changeCards returns early on an error, so this is the only place a failed
                    // request moves the round on.
                    m.changeRound();
                }
            }
            Debug.Log("WWW Error: " + www.error);
        }
    }//end WaitForRequest
    //<summary>
    // Event handler method for when chartboost fails to load an interstitial
    //</summary>
    //<params>
    // location - ignored for now
    // cbie - if this error exists, it means it didn't find an ad - so check if admob has one
    //</params>
    private void failedInterstitialLoad(CBLocation location, CBImpressionError cbie)
    {
        interstitial.Show();
    }
    /// <summary>
    /// Counts each call and shows an interstitial once numGames has passed 2, so starting from 0
    /// the fourth call plays an ad and resets. Random.Range over ints gives 0 to 9: Chartboost for
    /// 0 to 4 and AdMob for 5 to 9, an even split.
    /// </summary>
    private void checkAndPlayAd()
    {
        if(numGames > 2)
        {
            // The banner is removed so it does not sit over the full-screen ad.
            closeBanner();
            int val = UnityEngine.Random.Range (0, 10);
            if(val < 5)
            {
                Chartboost.showInterstitial(CBLocation.MainMenu);
            }//end if 
            else
            {
                interstitial.Show();
            }//end else
            numGames = 0;
        }//end if
        else
        {
            numGames++;
        }//end else
    }//end checkAndPlayAd
    //<summary>
    // checks if objects are null and sets them accordingly
    private void checkAndSetMainGO()
    {
        if(mainGO == null)
        {
            // Looked up once by name and cached; later calls reuse it.
            mainGO = GameObject.Find("MainGO");
        }//end if
        if(m == null)
        {
            m = mainGO.GetComponent<Main>();
        }//end if
    }//end checkAndSetMainGO

    //<summary>
    // toggles the deal button image UP
    //</summary>
    private void toggleButtonImgUp()
    {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/DealBTN_up");
    }//end toggleButtonImgUp
    //<summary>
    // toggles the deal button image DOWN
    //</summary>
    private void toggleButtonImgDown()
    {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/DealBTN_down");
    }//end toggleButtonImgDown
    /// <summary>
    /// Waits until checkAndSetMainGO has found Main, then for the reply; on error it stops and
    /// leaves the failure to WaitForRequest. Otherwise it polls gotCardsFromServer each second,
    /// restores the button, hides the loading text, advances the round, offers an ad when the new
    /// round is 1, and writes the five parsed card numbers into card1 to card5.
    /// </summary>
    IEnumerator changeCards(WWW www)
    {
        while(mainGO == null)
        {
            yield return null;
        }//end while
        while(m == null)
        {
            yield return null;
        }//end while
        yield return www;
        if(www.error != null)
        {
            yield break;
        }//end if
        while(!gotCardsFromServer)
        {
            yield return new WaitForSeconds(1);
        }
        toggleButtonImgUp();
        hideLoadingText = true;
        loadingTxt.setHidden(true);
        // The round is advanced first, so checkAndPlayAd is consulted on replies that leave Main
        // in round 1.
        m.changeRound();
        if(m.getRound() == 1)
        {
            checkAndPlayAd();
        }//end if
        // Slots with no card segment keep 0, which getCardNumberFromString gives to the ace of
        // clubs.
        int[] cardNumber = getCardsFromServerString(www.text);
        setCard(m.card1, cardNumber[0], !m.isNewGame());
        setCard(m.card2, cardNumber[1], !m.isNewGame());
        setCard(m.card3, cardNumber[2], !m.isNewGame());
        setCard(m.card4, cardNumber[3], !m.isNewGame());
        setCard(m.card5, cardNumber[4], !m.isNewGame());
        yield return null;
    }//end changeCards
    /// <summary>
    /// Splits the reply on | and walks the segments with an index i that advances for every
    /// segment, used or not, so cards must be the first five segments. A card segment is rank:suit,
    /// e.g. 10:D becomes 30. A segment with $ and no # is a chip payout: the $ is stripped, and the
    /// amount is animated and added to the chip balance. Other segments with #, @ or no text are
    /// skipped.
    /// </summary>
    private int[] getCardsFromServerString(string hand)
    {
        int[] cardNumber = new int[5];
        
        string[] c = hand.Split('|');
        
        int i = 0;
        foreach(string s in c)
        {
            if(s.Length > 0 && !s.Contains("$") && !s.Contains("#") && !s.Contains("@"))
            {
                string[] cardSubString = s.Split(':');
                
                string cardType = cardSubString[0];
                string cardSuit = cardSubString[1];
                cardNumber[i] = getCardNumberFromString(cardType, cardSuit);
            }//end if
            else if(s.Contains("$") && !s.Contains("#"))
            {
                //this is to give the player some chips
                string payAmount = s.Replace("$",string.Empty);
                // payAmount must parse as an integer here and in the animation, or int.Parse
                // throws.
                StartCoroutine(createAndMoveRewardChips(payAmount));
                payAmount.Trim();
                GameObject uigo = GameObject.Find("UIGO");
                if(uigo != null)
                {
                    UI ui = uigo.GetComponent<UI>();
                    if(ui != null)
                    {
                        ui.chipBalance.updateBalance(int.Parse(payAmount));
                    }
                }//end if
            }//end else
            i++;
        }//end foreach
        return cardNumber;
    }//end getCardsFromServerString
    /// <summary>
    /// Animates a green plus label upward one pixel per physics step for 100 steps while alpha
    /// drops from 100 to 1, then clears tmpChips so OnGUI stops drawing it; zero or negative
    /// amounts show nothing.
    /// </summary>
    public IEnumerator createAndMoveRewardChips(string chips)
    {
        if(int.Parse(chips) > 0)
        {
            Debug.Log("Setting chips for: " + chips);
            tmpChips = new UTextBox(string.Empty, 150, 50, 100, 30, chips, false);
            tmpChips.setTextValue("+ " + chips);
            tmpChips.setFocusControl(true);
            tmpChips.setFontColor("#00FF00");
            tmpChips.setFontSize(30);
            for(int i = 0; i < 100; i++)
            {
                float newY = tmpChips.getY() + 1;
                tmpChips.moveTo(tmpChips.getX(), newY);
                tmpChips.setAlpha(100-i);
                yield return new WaitForFixedUpdate();
            }//end for loop
            tmpChips = null;
        }//end if
        yield return null;
    }//end createAndMoveRewardChips
    /// <summary>
    /// Maps a rank and suit to 0 to 51 as suit index times 13 plus rank index, with suits ordered
    /// C, S, D, H and ranks from A as 0 down to 2 as 12. For K:H, 3*13+1 = 40. An unknown suit or
    /// rank stays 0, the same as clubs or ace.
    /// </summary>
    private int getCardNumberFromString(string cardType, string cardSuit)
    {
        int cardNumber = 0;
        int suits = 0;
        int nums = 0;
        switch(cardSuit)
        {
            case "C":
                suits = 0;
                break;
            case "S":
                suits = 1;
                break;
            case "D":
                suits = 2;
                break;
            case "H":
                suits = 3;
                break;
        }//end switch
        suits *= 13;//there are 13 cards per suit so well need to calculate the right card number with this value
        switch(cardType)
        {
            case "A":
                nums = 0;
                break;
            case "K":
                nums = 1;
                break;
            case "Q":
                nums = 2;
                break;
            case "J":
                nums = 3;
                break;
            case "10":
                nums = 4;
                break;
            case "9":
                nums = 5;
                break;
            case "8":
                nums = 6;
                break;
            case "7":
                nums = 7;
                break;
            case "6":
                nums = 8;
                break;
            case "5":
                nums = 9;
                break;
            case "4":
                nums = 10;
                break;
            case "3":
                nums = 11;
                break;
            case "2":
                nums = 12;
                break;
        }//end switch
        cardNumber = suits + nums;
        return cardNumber;
    }//end getCardNumberFromString
    //this is needed because it may not be being rendered
    void OnGUI()
    {
        if(loadingTxt != null)
        {
            loadingTxt.render();
        }//end if
        else
        {
            Texture tex = Resources.Load("UI/loadingText") as Texture;
            loadingTxt = new UImage(string.Empty, 75, 400, tex);
            loadingTxt.setHidden(true);
        }
        if(tmpChips != null)
        {
            tmpChips.render();
        }//end if
    }//end OnGUI
    private void setCard(Card c, int cardNumber, bool newGame)
    {
        c.ca.setCardNumber(cardNumber);
        c.setCardImage(cardNumber);
    }//end setCard
    /// <summary>
    /// Creates and loads a new AdMob interstitial and subscribes to its close event; called at
    /// start and after each close, once the old one is destroyed.
    /// </summary>
    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
        string deviceID = secure.CallStatic<string>("getString", contentResolver, "android_id");
        interstitial = new InterstitialAd(adUnitId);
        request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
    }
    /// <summary>
    /// Replaces the closed ad with a freshly loaded one and flags payPlayer, so each closed AdMob
    /// interstitial leads Update to request a payout.
    /// </summary>
    void Interstitial_OnAdClosed(object sender, EventArgs e)
    {
        interstitial.Destroy();
        RequestInterstitial();
        payPlayer = true;
    }//end Interstitial_OnAdClosed
    /// <summary>
    /// Hides the UI's own ad image and loads a 400 by 100 AdMob banner at the bottom of the screen.
    /// </summary>
    public void loadBanner()
    {
        GameObject uigo = GameObject.Find("UIGO");
        if(uigo != null)
        {
            UI ui = uigo.GetComponent<UI>();
            if(ui != null)
            {
                ui.KuCoinAd.setHidden(true);
            }
        }
        string bannerID = "YOUR_BANNER_AD_UNIT_ID";
        bannerView = new BannerView(bannerID, new AdSize(400, 100), AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }//end loadBanner
    /// <summary>
    /// Hides the UI's own ad image and destroys the current banner if one has been created.
    /// </summary>
    public void closeBanner()
    {
        GameObject uigo = GameObject.Find("UIGO");
        if(uigo != null)
        {
            UI ui = uigo.GetComponent<UI>();
            if(ui != null)
            {
                ui.KuCoinAd.setHidden(true);
            }
        }
        if(bannerView != null)
        {
            bannerView.Destroy();
        }
    }
    /// <summary>
    /// Loads a rewarded video into the RewardBasedVideoAd instance taken in Start, so Start must
    /// have run first.
    /// </summary>
    public void showRewardAd()
    {
        string adUnitID = "YOUR_REWARDED_AD_UNIT_ID";
        rewardVid.LoadAd(new AdRequest.Builder().Build(), adUnitID);
    }
}//end DealButtonClickActions
