/*
 * Builds and drives the game's on-screen overlay: a bottom button bar that opens rules, payouts,
 * wallet, message and recent-withdraw windows, plus loading, connection, version, disclaimer,
 * reward-video, ad and patch-note popups. Start loads textures from Resources, creates the widgets
 * and starts coroutines that fetch text or JSON over WWW and split it on '|', ':', '#' or '~'.
 * Update polls clicks each frame, and each handler sets hidden flags so one window replaces the
 * others. OnGUI draws every widget and moves the deal-button GameObject away when a window covers
 * it. Shared flags order the coroutines: wallet market values wait for coin data, and wallet saves
 * go one request at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using GoogleMobileAds.Api;

public class UI : MonoBehaviour
{
    /// <summary>
    /// Loaded in Start from "UI/DealBTN_up"; moveButtonsTo also reads its texture height, so it
    /// must be set before that call.
    /// </summary>
    public UnityEngine.Sprite DealBTN;          //The deal button sprite
    private SpriteRenderer dealbtn_sr;
    /// <summary>
    /// Set in Start to (100,100,0). OnGUI and toggleDealButton move the button here whenever a
    /// window, loading screen or popup is drawn over it.
    /// </summary>
    private Vector3 hideDealBTNLoc;     //Deal button location when hidden        
    /// <summary>
    /// Set in Start to (0,0,-7); toggleDealButton restores this position once the wallet, rules and
    /// payouts backgrounds are all hidden.
    /// </summary>
    private Vector3 showDealBTNLoc;     //Deal button location when shown
    public GameObject dealBTNGO;        //Gameobject to hold sprite of deal button
    private bool hideDealBTN = false;   //Boolean used to keep track of if deal button should be shown
    
    /// <summary>
    /// Starting value only: setChipValue or a "free" entry in the wallet-address reply overwrites
    /// it. It is passed with the chip count to wallets.setWalletValues.
    /// </summary>
    public double chipValue = 0.000005;
    
    //Wallet stuff
    private UButton walletBTN;                  //Wallet button
    /// <summary>
    /// Drawn in the same spot instead of walletBTN until walletButtonReady turns true, so the
    /// wallet window can't be opened before coin data has arrived.
    /// </summary>
    private UButton walletBTNlocked;            //Wallet button
    private UImage walletInfoBG;                //This is the wallet info shown when the wallet button is clicked(wallet coin backgrounds are held by individual WalletInfo objects contained within the WalletInfoHolder
    /// <summary>
    /// Filled by handleWalletServerGet (addresses) and getWalletValues/setWalletMinWithdraws
    /// (market values and minimum withdraws); its page field follows the page arrows.
    /// </summary>
    private WalletInfoHolder wallets;           //This is an array of WalletInfos made up of each wallet type for each block_chain(currencies)
    private UButton saveBTN;                    //This is only available when wallet addresses are changed, so changes can be saved
    //Rules stuff
    private UButton rulesBTN;                   //Rules button
    private UImage rulesBG;                     //This image is shown when the rules button is clicked    
    //Best hand stuff
    private UButton bestHandBTN;                //Best hand button
    //Payout image
    private UButton payoutsBTN;                 //Payouts button
    private UImage payoutsBG;                   //This image is shown when the payouts button is clicked    
    /// <summary>
    /// The nine pot boxes are filled by setPots, and their hidden state is flipped together with
    /// the payouts window.
    /// </summary>
    private UTextBox royalFlush;                //These are all of the pots for each hand type
    private UTextBox straightFlush;             //These are all of the pots for each hand type
    private UTextBox fourOfAKind;               //These are all of the pots for each hand type
    private UTextBox fullHouse;                 //These are all of the pots for each hand type
    private UTextBox flush;                     //These are all of the pots for each hand type
    private UTextBox straight;                  //These are all of the pots for each hand type
    private UTextBox threeOfAKind;              //These are all of the pots for each hand type
    private UTextBox twoPair;                   //These are all of the pots for each hand type
    private UTextBox jacksOrBetter;             //These are all of the pots for each hand type

    //Message Stuff..
    private UButton messageBTN;                 //Message button
    //The UImage represents the background that is drawn when a message is clicked..
    private UImage messageBG;                   //Message background
    /// <summary>
    /// Rebuilt from the server by buildMsgsFromServerStrings; cleared and refetched after a message
    /// is read or a withdraw succeeds. Each bar's index decides its page, six per page.
    /// </summary>
    private List<MessageBar> messages;          //List of messages the player has seen or never seen
    /// <summary>
    /// Constructed with the same list object as messages, so clearing or refilling that list is
    /// seen by the panel. It is also reused for the withdraw confirmation.
    /// </summary>
    private MessagePanel mPanel;                //An instance of the message pane..This has the title, date, and body of each message when selected...
    private UButton leftButton;                 //Arrow button to switch page left
    private UButton rightButton;                //Arrow button to switch page right
    /// <summary>
    /// Shows the current page value; handlePanelUI rewrites it whenever the page changes.
    /// </summary>
    private UTextBox pageNumber;                //The textbox holds the page number and is editable to jump to wanted pages...
    /// <summary>
    /// Shown by buildMsgsFromServerStrings as soon as any message bar reports it was not viewed.
    /// </summary>
    private UImage newMessageIMG;               //This image is displayed when new messages are received..else it's not drawn..
    //FAQ Stuff...
    private UButton faqBTN;
    /// <summary>
    /// Shown whenever a window, the ad or the patch notes open; clicking it runs handleCloseBTN,
    /// which restores the main screen.
    /// </summary>
    private UButton closeBTN;
    

    /// <summary>
    /// Drawn behind the loading bar, the connection popup and the wrong-version popup.
    /// </summary>
    private UImage titleBG;
    private LoadingBar loadBar;
    private UImage connectionFailedPopup;
    private UImage wrongVersionPopup;
    private UButton updateBTN;
    private UButton retryBTN;
    /// <summary>
    /// Set when the message request fails; OnGUI then shows the connection-failed popup with the
    /// retry button, and a retry clears it.
    /// </summary>
    private bool displayPopup = false;
    /// <summary>
    /// Set by showDealButtonErrorPopup; the first retry click only clears it again.
    /// </summary>
    private bool displayDealButtonErrorPopup = false;
    /// <summary>
    /// When true, OnGUI draws only the title, the wrong-version popup and the update button.
    /// </summary>
    private bool wrongVersion = false;
    private UImage dealButtonFailedBG;
    /// <summary>
    /// Component added to the deal-button GameObject in Start; used for banners and the reward-chip
    /// animation.
    /// </summary>
    private DealButtonClickActions dbco;
    private DisclaimerPopUp eulaPopUp;
    /// <summary>
    /// Compared with 0 in OnGUI: the EULA popup is drawn only while this is 0 and the popup has not
    /// been clicked. privPolServerNum does the same for the privacy popup.
    /// </summary>
    private int eulaServerNum;
    private DisclaimerPopUp privPopUp;
    private int privPolServerNum;

    private UButton loadRewardVideoBTN;
    private UButton showRewardVideoBTN;
    private RewardBasedVideoAd rewardBasedVideoAd;
    private UImage rewardBG;
    private UButton rewardYesBTN;
    private UButton rewardNoBTN;
    private bool rewardAdWatched = false;

    private UButton helpBTN;
    private UButton referralBTN;
    public ExitPanel exitPanel;
    public PlayerChipBalance chipBalance;
    /// <summary>
    /// Set false by every window-opening handler and true by the close button. Escape opens the
    /// exit panel only while this is true.
    /// </summary>
    private bool allWindowsClosed = true; //Used for escape button...
    /// <summary>
    /// Both minimum-withdraw parsers fill these two arrays in parallel, index for index.
    /// </summary>
    public string[] cryptopiaCoinNames;
    public double[] cryptopiaMinWithdraws;
    /// <summary>
    /// Upper limit for page in handlePanelUI, so page stays within 0..1.
    /// </summary>
    private int maxPages = 1;
    /// <summary>
    /// Lowered while a market-value request or minimum-withdraw assignment runs. getWalletValues
    /// waits for it before starting the next wallet's request.
    /// </summary>
    private bool newAddrReady = true;
    /// <summary>
    /// Gate for getWalletValues; set only after a successful minimum-withdraw parse, so after a
    /// failure the wallet button stays locked until a retry succeeds.
    /// </summary>
    private bool gotMinWithdrawsFromCryptopia = false;

    /// <summary>
    /// True while handleWalletUpdate runs; OnGUI hides the save button meanwhile.
    /// </summary>
    private bool walletUpdateInProgress = false;
    /// <summary>
    /// Cleared by handleWalletServerUpdate while its request is in flight, so handleWalletUpdate
    /// sends one save at a time.
    /// </summary>
    private bool walletUpdateComplete = true;
    /// <summary>
    /// Chooses walletBTN or walletBTNlocked in OnGUI and ends the loading screen once true.
    /// </summary>
    private bool walletButtonReady = false;

    private UTextBox timerTxtBox;
    private UImage timerBG;
    /// <summary>
    /// Seconds left until the next reward video. rewardAdWatcher and newAdWatched overwrite it, and
    /// it counts down once a second while showRewards is false.
    /// </summary>
    private int timer = 54000;

    //Withdraws
    private ProcessWithdrawHolder pwiH;

    public CustomAd KuCoinAd;
    public PatchNotes pNotes;

    /// <summary>
    /// Only the retry path assigns this field, and WaitForRequest yields on it. It must therefore
    /// be assigned before that coroutine starts.
    /// </summary>
    private WWW www;
    /// <summary>
    /// Current page index, shared by the message list (six bars per page) and the wallet holder.
    /// </summary>
    private int page;
    /// <summary>
    /// Number of the last patch note seen. It is sent to the server and compared with each new
    /// reply.
    /// </summary>
    private int currentMsgNumber;
    /// <summary>
    /// True shows the load-reward button and reward popup; false shows the countdown instead.
    /// </summary>
    private bool showRewards;
    private AdRequest request;

    /// <summary>
    /// Replies of five characters or fewer are ignored; anything longer is handed to the withdraw
    /// holder to parse.
    /// </summary>
    IEnumerator getRecentWithdrawsFromServer()
    {
        String url = "https://game-server.example/GetRecentWithdraws.php";
        WWW www = new WWW(url);
        yield return www;
        if(www.text.Length > 5)
        {
            pwiH.setProcessWithdrawInfos (www.text);
        }
    }


    /// <summary>
    /// On success the reply is split on '|' into pot values. On failure nine "error..." strings are
    /// used so every pot box still gets text.
    /// </summary>
    IEnumerator waitForPots(WWW www)
    {
        yield return www;
        if(www.error == null)
        {
            //A "broken" pipe separates elements in the returned string.
            //HandRanks|HandRankPots
            String[] pots = www.text.Split('|');
            //Put those pots into the array.
            setPots(pots);
        }
        else
        {
            // Nine entries because setPots reads indexes 0 through 8.
            String[] error = new String[9];
            for(int i = 0; i < error.Length; i++)
            {
                error[i] = "error...";

            }
            setPots(error);
        }



    }
    /// <summary>
    /// Starts the request and hands it to waitForPots, so this coroutine finishes after one frame
    /// while the reply is handled there.
    /// </summary>
    IEnumerator getPotsFromServer()
    {

        String url = "https://game-server.example/GetPots.php";
        WWW www = new WWW(url);
        StartCoroutine(waitForPots(www));
        yield return null;
    }

    /// <summary>
    /// Maps reply positions to hands from lowest to highest: index 0 is jacks or better, 8 is royal
    /// flush. For "5|10|…|900", jacksOrBetter shows "5 chips." and royalFlush "900 chips.". The
    /// array needs at least nine entries.
    /// </summary>
    public void setPots(String[] pots)
    {
        royalFlush.setTextValue( pots[8] + " chips.");
        straightFlush.setTextValue(pots[7] + " chips.");
        fourOfAKind.setTextValue(pots[6] + " chips.");
        fullHouse.setTextValue(pots[5] + " chips.");
        flush.setTextValue(pots[4] + " chips.");
        straight.setTextValue(pots[3] + " chips.");
        threeOfAKind.setTextValue(pots[2] + " chips.");
        twoPair.setTextValue(pots[1] + " chips.");
        jacksOrBetter.setTextValue(pots[0] + " chips.");

    }

    /// <summary>
    /// Only sets the flag; OnGUI checks it each pass and swaps the whole UI for the version popup.
    /// </summary>
    public void setIncorrectVersion()
    {

        wrongVersion = true;
        Debug.Log("Setting wrong version....");
    }

    public void setChipValue(double val)
    {

        chipValue = val;
    }

    /// <summary>
    /// Hides or shows the page arrows and page box together.
    /// </summary>
    public void setPanelUIHidden(bool b)
    {
        leftButton.setHidden(b);
        rightButton.setHidden(b);
        pageNumber.setHidden(b);
    }

    /// <summary>
    /// Asks the exchange's GetCurrencies API for coin data and leaves the parsing to
    /// parseCryptopiaDataForMinimumWithdraws.
    /// </summary>
    IEnumerator getMinimumWithdraws()
    {
        String url = "https://www.cryptopia.co.nz/api/GetCurrencies";
        WWW www = new WWW(url);

        StartCoroutine(parseCryptopiaDataForMinimumWithdraws(www));
        yield return null;
    }

    /// <summary>
    /// Game-server source for coin data; the reply is parsed by parseMinimumWithdraws.
    /// </summary>
    IEnumerator getMinimumWithdrawsFromServer()
    {
        String url = "https://game-server.example/getCoinValues.php";

        WWW www = new WWW(url);
        StartCoroutine(parseMinimumWithdraws(www));
        yield return null;
    }

    /// <summary>
    /// The reply is "NAME:marketValue:minWithdraw" entries separated by '|' with a trailing '|'.
    /// For "ABC:1.5:0.01|XYZ:2:0.1|" the split gives three chunks, and the loop stops before the
    /// empty last one. The arrays are sized to the chunk count, so their last slot stays null or 0.
    /// </summary>
    IEnumerator parseMinimumWithdraws(WWW www)
    {
        yield return www;

        if(www.error == null)
        {
            char[] delimiters = {'|'};
            String[] coinChunks = www.text.Split(delimiters);
            cryptopiaCoinNames = new string[coinChunks.Length];
            double[] marketValue = new double[coinChunks.Length];
            cryptopiaMinWithdraws = new double[coinChunks.Length];
            for(int i = 0; i < coinChunks.Length-1; i++)
            {
                String[] coinInfo = coinChunks[i].Split(':');
                cryptopiaCoinNames[i] = coinInfo[0];
                // Invariant culture, so '.' is read as the decimal point whatever the device
                // locale.
                marketValue[i] = double.Parse(coinInfo[1], CultureInfo.InvariantCulture);
                cryptopiaMinWithdraws[i] = double.Parse(coinInfo[2], CultureInfo.InvariantCulture);
                // Yields after each coin, so parsing is spread over several frames.
                yield return null;

            }
            // Setting the flag here releases getWalletValues, which waits on it.
            StartCoroutine(setWalletMinWithdraws(cryptopiaCoinNames,marketValue, cryptopiaMinWithdraws));
            gotMinWithdrawsFromCryptopia = true;


        }

    }
    /// <summary>
    /// Matches each wallet to coin entries by substring: an entry counts when its name contains the
    /// wallet's ticker, and a later match overwrites an earlier one. The whole loop runs before the
    /// only yield, so newAddrReady drops and returns to true within the same frame.
    /// </summary>
    IEnumerator setWalletMinWithdraws(String[] coinNames,double[] marketValue, double[] minWithdraws)
    {
        newAddrReady = false;
        foreach (WalletInfo w in wallets.walletList) 
        {
            // Length - 1 skips the last slot, which stays empty because of the trailing separator
            // in the reply.
            for (int i = 0; i < coinNames.Length - 1; i++) 
            {
                if(coinNames[i].Contains(w.getCoinTicker(w.getWalletType())))
                {
                    w.setMarketValue(marketValue[i]);
                    w.setMinWithdrawAmmount(coinNames,minWithdraws[i]);
                }
            }
        }


        newAddrReady = true;
        yield return null;
    }

    /// <summary>
    /// Expects JSON with a "Data" array whose items have "Name" and "MinWithdraw". The (double)
    /// cast needs the JSON value to be a double. newAddrReady is set true at the end on both
    /// success and error.
    /// </summary>
    IEnumerator parseCryptopiaDataForMinimumWithdraws(WWW www)
    {
        yield return www;

        if(www.error == null)
        {
            // get JSON data
            var data = LitJson.JsonMapper.ToObject( www.data );

            cryptopiaCoinNames = new String[data["Data"].Count];
            cryptopiaMinWithdraws = new double[data["Data"].Count];
            for(int i = 0; i < data["Data"].Count; i++)
            {
                cryptopiaCoinNames[i] = (String)data["Data"][i]["Name"];
                cryptopiaMinWithdraws[i] = (double)data["Data"][i]["MinWithdraw"];
                yield return null;
            }
            gotMinWithdrawsFromCryptopia = true;

        }
        else
        {
            Debug.Log("WWW Error: "+ www.error);
        }
        newAddrReady = true;
        yield return null;



    }


    /// <summary>
    /// Posts the device ID and yields one frame before handing the request to
    /// buildMsgsFromServerStrings.
    /// </summary>
    IEnumerator getMessagesFromServer()
    {

        String url = "https://game-server.example/GetMessages.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        WWW www = new WWW(url,form);
        yield return null;

        StartCoroutine(buildMsgsFromServerStrings(www));
        yield return null;
    }

    /// <summary>
    /// Messages are separated by '#', with a trailing '#', and each has five '|' fields passed to
    /// MessageBar. The last chunk is skipped by the cntr &lt; msgLen - 1 test. A failed request
    /// sets displayPopup, which shows the connection popup with retry.
    /// </summary>
    IEnumerator buildMsgsFromServerStrings(WWW www)
    {
        // Hidden first, so the marker shows only if this batch has an unviewed message.
        newMessageIMG.setHidden(true);
        yield return www;
        if(www.error == null)
        {
            //A hash separates messages in the returned string.
            char[] delimiters = {'#'};
            String[] msgArray = www.text.Split(delimiters);
            int cntr = 0;
            foreach (String msg in msgArray)
            {
                int msgLen = msgArray.Length;
                if (cntr < msgLen - 1) {
                    String[] message = msg.Split ('|');
		
                    // Rows repeat every six messages: y = 200 + (cntr % 6) * 95. Message 0 sits at
                    // y 200, message 5 at 675, and message 6 returns to y 200 on the next page.
                    MessageBar mB = new MessageBar (cntr, 105, (200 + (cntr % 6) * 95), message [0], message [1], message [2], message [3], message [4]);
                    if (!mB.wasViewed ()) {
                        newMessageIMG.setHidden (false);
                    }
                    messages.Add (mB);
                    cntr++;
                }

            }
            // New bars start hidden; the message button shows them.
            setAllMessagesHidden(true);
        }
        else
        {
            displayPopup = true;
            Debug.Log("WWW Error: "+ www.error);
        }


    }
    /// <summary>
    /// Waits for coin data and then asks each wallet's market address in turn. parseCryptopiaData
    /// lowers newAddrReady before its first yield, so StartCoroutine returns with it false. The
    /// next pass of the loop therefore waits until the previous reply is handled.
    /// </summary>
    IEnumerator getWalletValues()
    {
        while(!gotMinWithdrawsFromCryptopia)
        {
            yield return null;
        }
        walletButtonReady = true;
        foreach(WalletInfo wi in wallets.walletList)
        {
            //Wait while the other request is being processed...
            while(!newAddrReady)
            {
                yield return null;
            }
            String url = wi.getMarketAddress();


            WWW www = new WWW(url);
            StartCoroutine(parseCryptopiaData(www, wi));
            yield return null;
        }
        // Recomputes the wallet displays from the current chip count and chipValue after every
        // request has been started.
        wallets.setWalletValues (chipBalance.getChipCount (), chipValue);
        walletButtonReady = true;

    }

    /// <summary>
    /// Reads the third entry of the JSON "Data" member as a double and stores it as the wallet's
    /// market value. newAddrReady is restored on both paths, so getWalletValues never waits
    /// forever.
    /// </summary>
    IEnumerator parseCryptopiaData(WWW www, WalletInfo wi)
    {
        newAddrReady = false;
        yield return www;
        if(www.error == null)
        {
            // get JSON data
            var data = LitJson.JsonMapper.ToObject( www.data);

            double val = (double)data["Data"][2];
            wi.setMarketValue(val);

        }
        else
        {
            Debug.Log("WWW Error: "+ www.error);
        }
        newAddrReady = true;
        yield return null;



    }

    /// <summary>
    /// Action 1 asks for the stored addresses; walletAddr and walletType are sent as the fixed text
    /// "TT" for this action. The reply goes to handleWalletServerGet.
    /// </summary>
    IEnumerator getWalletAddressesFromServer()
    {
        int getWalletAddresses = 1;

        String url = "https://game-server.example/updateWallet.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField("walletAddr", "TT");
        form.AddField("walletType", "TT");
        form.AddField("action", getWalletAddresses);
        WWW www = new WWW (url, form);
        StartCoroutine(handleWalletServerGet(www));
        yield return null;
    }

    /// <summary>
    /// Polls every frame until the MainGO object and its Main component exist, then builds the
    /// bottom bar left to right. Each button's x is the previous x plus width plus 15 (30 before
    /// the message button). Start calls moveButtonsDownTo right after starting this coroutine,
    /// which needs the buttons to exist already.
    /// </summary>
    IEnumerator setupBottomUI()
    {
        GameObject mainGO = GameObject.Find("MainGO");
        while(mainGO == null)
        {
            yield return null;
            mainGO = GameObject.Find("MainGO");
        }
        Main main = mainGO.GetComponent<Main>();
        while(main == null)
        {
            yield return null;
            main = mainGO.GetComponent<Main>();
        }
        if(main.isIncorrectVersion())
        {
            setIncorrectVersion();
        }

        Texture rulesBTNTxt=  Resources.Load<Texture>("UI/rulesBTN");
        // y = 880 minus the texture height puts the button's bottom edge at 880; a 100-pixel-tall
        // texture gives y 780. The later buttons copy this y.
        rulesBTN = new UButton("",0,880-rulesBTNTxt.height,rulesBTNTxt.width,rulesBTNTxt.height,false,rulesBTNTxt,new GUIStyle());
        Texture rulesBGtxt=  Resources.Load<Texture>("UI/rulesBG");
        rulesBG = new UImage ("",0,0,rulesBGtxt);
        rulesBG.setHidden (true);


        // Placed over the rules background, 200 pixels down, and hidden until Escape opens it.
        exitPanel = new ExitPanel(rulesBG.getX(),rulesBG.getY()+200);
        exitPanel.setHidden(true);

        Texture bestHandBTNTxt =  Resources.Load<Texture>("UI/bestHandBTN");
        bestHandBTN = new UButton("",rulesBTN.getX()+rulesBTN.getWidth()+15,rulesBTN.getY(),bestHandBTNTxt.width,bestHandBTNTxt.height,false,bestHandBTNTxt,new GUIStyle());

        Texture topHandGameBTNTxt = Resources.Load<Texture>("UI/topCardGameBTN");
        payoutsBTN = new UButton ("", bestHandBTN.getX () + bestHandBTN.getWidth () + 15, bestHandBTN.getY (), topHandGameBTNTxt.width, topHandGameBTNTxt.height, false,topHandGameBTNTxt,new GUIStyle());
        Texture payoutBGtxt=  Resources.Load<Texture>("UI/PayoutsBG");
        payoutsBG = new UImage ("",0,0,payoutBGtxt);
        payoutsBG.setHidden (true);
        Texture faqBTNTxt=  Resources.Load<Texture>("UI/faqBTN");
        faqBTN = new UButton("",payoutsBTN.getX()+payoutsBTN.getWidth()+15,payoutsBTN.getY(),faqBTNTxt.width,faqBTNTxt.height,false,faqBTNTxt,new GUIStyle());

        Texture walletTxt=  Resources.Load<Texture>("UI/walletBTN");
        walletBTN = new UButton("",faqBTN.getX()+faqBTN.getWidth()+15,faqBTN.getY(),walletTxt.width,walletTxt.height,false,walletTxt,new GUIStyle());
        walletTxt=  Resources.Load<Texture>("UI/walletBTNlocked");
        // Same position and size source as walletBTN; OnGUI draws exactly one of the two.
        walletBTNlocked = new UButton("",faqBTN.getX()+faqBTN.getWidth()+15,faqBTN.getY(),walletTxt.width,walletTxt.height,false,walletTxt,new GUIStyle());



        Texture messageTxt=  Resources.Load<Texture>("UI/messageBTN");
        messageBTN = new UButton("",walletBTN.getX()+walletBTN.getWidth()+30,walletBTN.getY(),messageTxt.width,messageTxt.height,false,messageTxt,new GUIStyle());
        Texture newMsgTxt=  Resources.Load<Texture>("UI/newMessage");
        // Sits on the message button's top-right corner: 13 pixels in from its right edge and 2
        // down.
        newMessageIMG = new UImage ("", messageBTN.getX () + messageBTN.getWidth () - 13, messageBTN.getY () + 2, newMsgTxt);
        newMessageIMG.setHidden (true);

        Texture referralTxt=  Resources.Load<Texture>("UI/referralBTN");
        referralBTN = new UButton("",messageBTN.getX()+messageBTN.getWidth()+15,messageBTN.getY(),referralTxt.width,referralTxt.height,false,referralTxt,new GUIStyle());

        yield return null;
    }



    /// <summary>
    /// Order matters here: the Chartboost handler is removed again in OnDestroy, and later steps
    /// read widgets built earlier (saveBTN uses walletInfoBG, showRewardVideoBTN uses closeBTN).
    /// The coroutines started here share the flags that order their requests.
    /// </summary>
    void Start()
    {
        KuCoinAd = new CustomAd();
        KuCoinAd.setHidden(true);



        // Completed rewarded videos call HandleOnAdReward; the matching unsubscribe is in
        // OnDestroy.
        ChartboostSDK.Chartboost.didCompleteRewardedVideo += HandleOnAdReward;


        eulaPopUp = new DisclaimerPopUp(0);
        privPopUp = new DisclaimerPopUp(1);
        


        Texture connectionFailedTxt = Resources.Load<Texture>("UI/Popup/ConnectionFailed");
        connectionFailedPopup = new UImage("",0,0,connectionFailedTxt);

        Texture wrongVersionTxt = Resources.Load<Texture>("UI/Popup/wrongVersion");
        wrongVersionPopup = new UImage("",0,0,wrongVersionTxt);

        Texture updateBTNtxt = Resources.Load<Texture>("UI/Popup/updateBTN");
        // Centers one third of the texture width on x = 300, the same one-third width the retry
        // and reward buttons use. A 300-pixel-wide texture gives x 250.
        updateBTN = new UButton("",300-updateBTNtxt.width/3/2,600,updateBTNtxt.width,updateBTNtxt.height,false,updateBTNtxt,new GUIStyle());
        Texture dealButtonClickFailedBGtxt = Resources.Load<Texture>("UI/Popup/dealButtonClickFailedBG");
        dealButtonFailedBG = new UImage("",0,0,dealButtonClickFailedBGtxt);

        Texture retryBTNtxt = Resources.Load<Texture>("UI/Popup/retryBTN");
        retryBTN = new UButton("",205,478,retryBTNtxt.width/3,retryBTNtxt.height,false,retryBTNtxt,new GUIStyle());
        Texture titleBGtxt = Resources.Load<Texture>("titleBG");
        titleBG = new UImage("",0,0,titleBGtxt);
        messages = new List<MessageBar>();
        mPanel = new MessagePanel(messages);
        DealBTN = Resources.Load<UnityEngine.Sprite>("UI/DealBTN_up");
        dealBTNGO = new GameObject("DealBTN_GO");


        // Component, renderer and collider all live on this runtime-created GameObject, which the
        // UI moves between the show and hide positions.
        dbco = dealBTNGO.AddComponent<DealButtonClickActions>();
        dealbtn_sr = dealBTNGO.AddComponent<SpriteRenderer>();
        dealBTNGO.GetComponent<SpriteRenderer>().sprite = DealBTN;
        showDealBTNLoc = new Vector3(0,0,-7);
        hideDealBTNLoc = new Vector3(100,100,0);
        dealBTNGO.transform.position = hideDealBTNLoc;
        // Added after the sprite is assigned, so Unity builds the collider outline from that
        // sprite.
        dealBTNGO.AddComponent<PolygonCollider2D>();
        scaleIMG();
        // Overrides the hidden position set just above; OnGUI repositions the button again on
        // every pass.
        moveButtonsTo(0,0);
        Texture walletInfoBGtxt = Resources.Load<Texture>("UI/WalletInfo/BG");
        walletInfoBG = new UImage("",55,125,walletInfoBGtxt);
        walletInfoBG.setHidden(true);
        pNotes = new PatchNotes();
		// Polls for patch notes every ten minutes for the life of this object.
		StartCoroutine("checkForPatchNotes");
        Texture messageBGtxt = Resources.Load<Texture>("UI/WalletInfo/BG");
        messageBG = new UImage("",55,125,messageBGtxt);
        messageBG.setHidden(true);

        Texture leftArrowTxt = Resources.Load<Texture>("UI/leftArrow");
        float panelUIYloc = 820;
        leftButton = new UButton("",97,panelUIYloc,leftArrowTxt.width,leftArrowTxt.height,false,leftArrowTxt,new GUIStyle());


        float pageNumSpacing = 290;
        pageNumber = new UTextBox ("", pageNumSpacing, panelUIYloc, 60, 60, "00", false);
        pageNumber.setTextValue(page+"");
        pageNumber.setFontColor ("#000000");
        pageNumber.setFontSize (40);
        pageNumber.setFocusControl (true);

        Texture rightArrowTxt = Resources.Load<Texture>("UI/rightArrow");
        rightButton = new UButton("",460,panelUIYloc,rightArrowTxt.width,rightArrowTxt.height,false,rightArrowTxt,new GUIStyle());
        // Started after messages and mPanel exist, because the reply handler fills that shared
        // list.
        StartCoroutine("getMessagesFromServer");


        Texture saveBTNtxt = Resources.Load<Texture>("UI/WalletInfo/saveBTN");
        // Centered like updateBTN and placed just below the wallet background.
        saveBTN = new UButton("",300-saveBTNtxt.width/3/2,walletInfoBG.getY()+walletInfoBG.getHeight(),saveBTNtxt.width,saveBTNtxt.height,false,saveBTNtxt,new GUIStyle());
        saveBTN.setHidden(true);

        // Wallet entries start 38 pixels right and 45 down from the background's corner.
        wallets = new WalletInfoHolder (walletInfoBG.getX()+38,walletInfoBG.getY()+45);
        StartCoroutine ("setupBottomUI");
        Texture closeBTNtxt = Resources.Load<Texture>("UI/closeBTN");
        closeBTN = new UButton ("", 600-closeBTNtxt.width/3, 0, closeBTNtxt.width, closeBTNtxt.height, false,closeBTNtxt, new GUIStyle ());
        closeBTN.setHidden (true);

        rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        Texture rewardVideoBTNtxt = Resources.Load<Texture>("UI/rewardVideoBTN");
        // Its width is one third of the texture; it is centered on x = 300 at y 650, in the same
        // row as the countdown background.
        loadRewardVideoBTN = new UButton("",300-rewardVideoBTNtxt.width/3/2,650,rewardVideoBTNtxt.width/3,rewardVideoBTNtxt.height,false,rewardVideoBTNtxt,new GUIStyle());
        loadRewardVideoBTN.setHidden (false);
        // The ad icon sits immediately right of the load-reward button.
        KuCoinAd.addKuCoinIcon(loadRewardVideoBTN.getX () + loadRewardVideoBTN.getWidth (), loadRewardVideoBTN.getY ());
        showRewardVideoBTN = new UButton("",loadRewardVideoBTN.getX()+loadRewardVideoBTN.getWidth()+3,closeBTN.getY()+closeBTN.getHeight()+5,rewardVideoBTNtxt.width/3,rewardVideoBTNtxt.height,false,rewardVideoBTNtxt,new GUIStyle());
        showRewardVideoBTN.setHidden (false);

        Texture timerBGTxt = Resources.Load<Texture> ("UI/Popup/nextRewardBG");
        timerBG = new UImage ("", 145, 650, timerBGTxt);
        timerBG.setHidden (false);
        // Offset 190 right and 10 down inside the countdown background; rewardAdWatcher writes the
        // m:ss text.
        timerTxtBox = new UTextBox ("", timerBG.getX () + 190, timerBG.getY () + 10, 100, 30, "", false);
        timerTxtBox.setFocusControl (true);
        timerTxtBox.setFontColor ("#FFFFFF");
        timerTxtBox.setHidden (false);

        Texture rewardMsgBGtxt= Resources.Load<Texture>("UI/Popup/rewardBG");
        rewardBG = new UImage ("", 0, 0, rewardMsgBGtxt);
        rewardBG.setHidden (true);
        Texture rewardYesBTNtxt= Resources.Load<Texture>("UI/Popup/rewardYesBTN");
        rewardYesBTN = new UButton("",95,415,rewardYesBTNtxt.width/3,rewardYesBTNtxt.height,false,rewardYesBTNtxt,new GUIStyle());
        rewardYesBTN.setHidden (true);
        Texture rewardNoBTNtxt= Resources.Load<Texture>("UI/Popup/rewardNoBTN");
        rewardNoBTN = new UButton("",335,415,rewardNoBTNtxt.width/3,rewardNoBTNtxt.height,false,rewardNoBTNtxt,new GUIStyle());
        rewardNoBTN.setHidden (true);
        Texture helpBTNtxt=  Resources.Load<Texture>("UI/helpBTN");
        helpBTN = new UButton ("", closeBTN.getX () - closeBTN.getWidth () - 3, 0, helpBTNtxt.width, helpBTNtxt.height, false, helpBTNtxt, new GUIStyle());
        helpBTN.setHidden (true);
        loadBar = gameObject.AddComponent<LoadingBar>();
        chipBalance = new PlayerChipBalance ();
        // All three start together; getWalletValues waits on gotMinWithdrawsFromCryptopia, which
        // the coin-value parse sets.
        StartCoroutine("getMinimumWithdrawsFromServer");
        StartCoroutine("getWalletAddressesFromServer");
		StartCoroutine("getWalletValues");
        setPanelUIHidden (true);
        // Bottom edges at 1024 rather than the 880 used when setupBottomUI built them; the close
        // button moves them back to 880.
        moveButtonsDownTo (1024);

        // Pot boxes form one column about 100 pixels apart with small offsets: royalFlush at y
        // 127, straightFlush 227, fourOfAKind 327, then fullHouse 10 pixels right at 407.
        float dist = 100;
        royalFlush = new UTextBox("", 200 + 200, 10 + 117, 170, 30, "Test...", false);
        royalFlush.setFocusControl (true);
        royalFlush.setFontColor ("#FFFFFF");
        straightFlush = new UTextBox ("", royalFlush.getX(), royalFlush.getY() + dist, 170, 30, "Test...", false);
        straightFlush.setFocusControl (true);
        straightFlush.setFontColor ("#FFFFFF");
        fourOfAKind = new UTextBox ("", straightFlush.getX (), straightFlush.getY () + dist, 170, 30, "Test...", false);
        fourOfAKind.setFocusControl (true);
        fourOfAKind.setFontColor ("#FFFFFF");
        fullHouse = new UTextBox ("", fourOfAKind.getX () + 10, fourOfAKind.getY () + dist - 20, 170, 30, "Test...", false);
        fullHouse.setFocusControl (true);
        fullHouse.setFontColor ("#FFFFFF");
        flush = new UTextBox ("", fullHouse.getX (), fullHouse.getY () + dist + 7, 170, 30, "Test...", false);
        flush.setFocusControl (true);
        flush.setFontColor ("#FFFFFF");
        straight = new UTextBox ("", flush.getX (), flush.getY () + dist - 7, 170, 30, "Test...", false);
        straight.setFocusControl (true);
        straight.setFontColor ("#FFFFFF");
        threeOfAKind = new UTextBox ("", straight.getX (), straight.getY () + dist - 3, 170, 30, "Test...", false);
        threeOfAKind.setFocusControl (true);
        threeOfAKind.setFontColor ("#FFFFFF");
        twoPair = new UTextBox ("", threeOfAKind.getX (), threeOfAKind.getY () + dist - 4, 170, 30, "Test...", false);
        twoPair.setFocusControl (true);
        twoPair.setFontColor ("#FFFFFF");
        jacksOrBetter = new UTextBox ("", twoPair.getX (), twoPair.getY () + dist - 4, 170, 30, "Test...", false);
        jacksOrBetter.setFocusControl (true);
        jacksOrBetter.setFontColor ("#FFFFFF");



        // Passing true hides the pot boxes; they start hidden until the payouts window opens.
        setPayoutAmountsVisible (true);
        StartCoroutine ("rewardAdWatcher");

        //Withdraws
        pwiH = new ProcessWithdrawHolder();
        StartCoroutine("getRecentWithdrawsFromServer");
        StartCoroutine ("swapCustomAdFrames");


    }



    /// <summary>
    /// The argument goes straight to setHidden, so true hides all nine pot boxes and false shows
    /// them.
    /// </summary>
    public void setPayoutAmountsVisible(bool b)
    {
        royalFlush.setHidden(b);
        straightFlush.setHidden (b);
        fourOfAKind.setHidden (b);
        fullHouse.setHidden (b);
        flush.setHidden (b);
        straight.setHidden (b);
        threeOfAKind.setHidden (b);
        twoPair.setHidden (b);
        jacksOrBetter.setHidden (b);
    }
    //Scales the deal button according to the aspect ratio of Main.
    public void scaleIMG()
    {
        // Returns without change if MainGO or its Main component is missing. Otherwise it ends by
        // setting a fixed half scale on x and y.
        GameObject mainGO = GameObject.Find("MainGO");
        if(mainGO == null)
        {
            return;
        }
        Main main = mainGO.GetComponent<Main>();
        if(main == null)
        {
            return;
        }

        float xScale = main.newWidth/main.originalWidth;
        float yScale = main.newHeight/main.originalHeight;
        float newWidth = dealbtn_sr.sprite.bounds.size.x * xScale;
        float newHeight = dealbtn_sr.sprite.bounds.size.y * yScale; 
        dealBTNGO.transform.localScale = new Vector3(0.5f,0.5f,1);

    }

    //This moves the deal button..
    public void moveButtonsTo(float x, float y)
    {
        // Texture height is an int, so the division truncates: a 250-pixel sprite gives 2, and the
        // button is placed at y − 1 with z = -1.
        float height = DealBTN.texture.height/100;
        dealBTNGO.transform.position = new Vector3(x,  y - height/2 ,-1);

    }

    /// <summary>
    /// Hides the custom ad, closes the deal-button banner when the UIGO object has a UI component
    /// and dbco exists, and drops the bottom bar to 1024.
    /// </summary>
    private void closeBannerAndMoveButtons()
    {
        GameObject uiGO = GameObject.Find ("UIGO");
        KuCoinAd.setHidden (true);
        if (uiGO != null) 
        {
            UI ui = uiGO.GetComponent<UI>();
            if(ui != null && dbco != null)
            {
                dbco.closeBanner ();
            }
        }
        moveButtonsDownTo (1024);
    }

    /// <summary>
    /// y is the bar's bottom edge. Every button except referral uses the rules button's height, so
    /// they share one top line: y 1024 and height 80 give 944. The new-message image moves to the
    /// message button's own x here.
    /// </summary>
    public void moveButtonsDownTo(float y)
    {
        rulesBTN.moveTo (rulesBTN.getX (), y - rulesBTN.getHeight ());
        bestHandBTN.moveTo (bestHandBTN.getX (), y - rulesBTN.getHeight ());
        payoutsBTN.moveTo (payoutsBTN.getX (), y - rulesBTN.getHeight ());
        faqBTN.moveTo (faqBTN.getX (), y - rulesBTN.getHeight ());
        walletBTN.moveTo (walletBTN.getX (), y - rulesBTN.getHeight ());
        messageBTN.moveTo (messageBTN.getX (), y - rulesBTN.getHeight ());
        referralBTN.moveTo (referralBTN.getX (), y - referralBTN.getHeight ());
        newMessageIMG.moveTo (messageBTN.getX (), y - rulesBTN.getHeight ());
    }

    /// <summary>
    /// Opens the wallet window. It hides the reward, rules, payouts, message and patch-note views,
    /// shows the wallet holder with its background, the close and help buttons and the page
    /// controls, and refreshes wallet values from the current chip count.
    /// </summary>
    private void handleWalletBTN()
    {
        if (walletBTN.getSingleClick ()) 
        {
            closeBannerAndMoveButtons ();
            KuCoinAd.setIconHidden (true);
            timerBG.setHidden (true);
            timerTxtBox.setHidden (true);
            rewardBG.setHidden (true);
            rewardYesBTN.setHidden (true);
            rewardNoBTN.setHidden (true);
            allWindowsClosed = false;
            loadRewardVideoBTN.setHidden (true);
            mPanel.setHidden (true);
            mPanel.hideWalletInfo (true);
            rulesBG.setHidden (true);
            payoutsBG.setHidden (true);
            mPanel.getWalletInfo().setConfirmButtonHidden (true);
            closeBTN.setHidden (false);
            helpBTN.setHidden (false);
            wallets.setHidden (false);
            walletInfoBG.setHidden (false);

            messageBG.setHidden (true);
            setAllMessagesHidden (true);
            // toggleDealButton reads the wallet, rules and payouts background flags, so it must
            // run after they are set; here walletInfoBG is visible, so the button is hidden.
            toggleDealButton ();
            setPanelUIHidden (false);

            wallets.setWalletValues (chipBalance.getChipCount (), chipValue);
            setPayoutAmountsVisible (true);
            hideWithdrawInfo (true);
            KuCoinAd.setPopUpHidden (true);
            pNotes.setHidden (true);
        }
    }

    /// <summary>
    /// Opens the recent-withdraw list on top of the message background; it is the only handler that
    /// calls hideWithdrawInfo(false).
    /// </summary>
    private void handleBestHandBTN()
    {
        if (bestHandBTN.getSingleClick ()) 
        {
            closeBannerAndMoveButtons ();
            KuCoinAd.setIconHidden (true);
            timerBG.setHidden (true);
            timerTxtBox.setHidden (true);
            rewardBG.setHidden (true);
            rewardYesBTN.setHidden (true);
            rewardNoBTN.setHidden (true);
            loadRewardVideoBTN.setHidden (true);
            allWindowsClosed = false;
            mPanel.setHidden (true);
            mPanel.hideWalletInfo (true);
            rulesBG.setHidden (true);
            payoutsBG.setHidden (true);
            wallets.setHidden (true);
            walletInfoBG.setHidden (true);
            closeBTN.setHidden (false);
            helpBTN.setHidden (true);
            messageBG.setHidden (false);
            setAllMessagesHidden (true);
            saveBTN.setHidden (true);
            setPanelUIHidden (true);
            mPanel.getWalletInfo().setConfirmButtonHidden (true);
            toggleDealButton ();
            setPayoutAmountsVisible (true);
            KuCoinAd.setPopUpHidden (true);
            pNotes.setHidden (true);
            hideWithdrawInfo (false);
        }
    }

    private void hideWithdrawInfo(bool b)
    {
        pwiH.setHidden (b);
    }
    /// <summary>
    /// Opens the message list: shows the message background, every bar (renderAllMessages still
    /// draws only the current page) and the page controls.
    /// </summary>
    private void handleMessageBTN()
    {
        if (messageBTN.getSingleClick ()) 
        {
            KuCoinAd.setIconHidden (true);
            closeBannerAndMoveButtons ();
            timerBG.setHidden (true);
            timerTxtBox.setHidden (true);
            rewardBG.setHidden (true);
            rewardYesBTN.setHidden (true);
            rewardNoBTN.setHidden (true);
            loadRewardVideoBTN.setHidden (true);
            allWindowsClosed = false;
            mPanel.setHidden (true);
            mPanel.hideWalletInfo (true);
            rulesBG.setHidden (true);
            payoutsBG.setHidden (true);
            wallets.setHidden (true);
            walletInfoBG.setHidden (true);
            closeBTN.setHidden (false);
            helpBTN.setHidden (true);
            messageBG.setHidden (false);
            setAllMessagesHidden (false);
            saveBTN.setHidden (true);
            setPanelUIHidden (false);
            mPanel.getWalletInfo().setConfirmButtonHidden (true);
            toggleDealButton ();
            setPayoutAmountsVisible (true);
            hideWithdrawInfo (true);
            KuCoinAd.setPopUpHidden (true);
            pNotes.setHidden (true);
        }
    }

    /// <summary>
    /// Same hiding as the other window buttons, except rulesBG is toggled, so a second click closes
    /// the rules again.
    /// </summary>
    private void handleRulesBTN()
    {
        if (rulesBTN.getSingleClick ()) 
        {
            KuCoinAd.setIconHidden (true);
            closeBannerAndMoveButtons ();
            timerBG.setHidden (true);
            timerTxtBox.setHidden (true);
            rewardBG.setHidden (true);
            rewardYesBTN.setHidden (true);
            rewardNoBTN.setHidden (true);
            loadRewardVideoBTN.setHidden (true);
            allWindowsClosed = false;
            mPanel.setHidden (true);
            mPanel.hideWalletInfo (true);
            closeBTN.setHidden (false);
            helpBTN.setHidden (true);
            wallets.setHidden (true);
            KuCoinAd.setPopUpHidden (true);
            walletInfoBG.setHidden (true);
            messageBG.setHidden (true);
            setAllMessagesHidden (true);
            saveBTN.setHidden (true);
            mPanel.getWalletInfo().setConfirmButtonHidden (true);
            rulesBG.setHidden (!rulesBG.getHidden ());
            payoutsBG.setHidden (true);
            setPanelUIHidden (true);
            toggleDealButton ();
            setPayoutAmountsVisible (true);
            hideWithdrawInfo (true);
            pNotes.setHidden (true);
        }
    }

    /// <summary>
    /// Starts a fresh pot request and toggles both the payouts background and the pot boxes.
    /// </summary>
    private void handlePayoutsBTN()
    {
        if (payoutsBTN.getSingleClick ()) 
        {
            KuCoinAd.setIconHidden (true);
            timerBG.setHidden (true);
            timerTxtBox.setHidden (true);
            rewardBG.setHidden (true);
            rewardYesBTN.setHidden (true);
            rewardNoBTN.setHidden (true);
            loadRewardVideoBTN.setHidden (true);
            StartCoroutine ("getPotsFromServer");
            closeBannerAndMoveButtons ();
            allWindowsClosed = false;
            mPanel.setHidden (true);
            mPanel.hideWalletInfo (true);
            closeBTN.setHidden (false);
            helpBTN.setHidden (true);
            KuCoinAd.setPopUpHidden (true);
            wallets.setHidden (true);
            walletInfoBG.setHidden (true);
            messageBG.setHidden (true);
            setAllMessagesHidden (true);
            saveBTN.setHidden (true);
            rulesBG.setHidden (true);
            mPanel.getWalletInfo().setConfirmButtonHidden (true);
            payoutsBG.setHidden (!payoutsBG.getHidden ());
            setPanelUIHidden (true);
            toggleDealButton ();
            // Flips the pot boxes: if royalFlush is hidden, false is passed and all nine appear.
            setPayoutAmountsVisible (!royalFlush.isHidden());
            hideWithdrawInfo (true);
            pNotes.setHidden (true);
        }
    }

    private void handleHelpBTN()
    {
        if (helpBTN.getSingleClick ()) 
        {

        }
    }

    /// <summary>
    /// Returns to the main screen: bottom bar at 880, countdown, load-reward button and ad icon
    /// shown, every window hidden, and allWindowsClosed set so Escape can open the exit panel.
    /// </summary>
    private void handleCloseBTN()
    {
        if (closeBTN.getSingleClick ()) 
        {
            moveButtonsDownTo (880);
            if (dbco != null) 
            {
                int rng = UnityEngine.Random.Range (0, 1);
                if (rng == 1) 
                {
                    KuCoinAd.setHidden (true);
                    dbco.loadBanner ();
                } 
                else 
                {
                    KuCoinAd.setHidden (false);
                }
            }
            KuCoinAd.setIconHidden (false);
            pNotes.setHidden (true);
            rewardBG.setHidden (true);
            rewardYesBTN.setHidden (true);
            rewardNoBTN.setHidden (true);
            KuCoinAd.setIconHidden (false);
            KuCoinAd.setPopUpHidden (true);
            timerBG.setHidden (false);
            timerTxtBox.setHidden (false);
            loadRewardVideoBTN.setHidden (false);
            allWindowsClosed = true;
            mPanel.setHidden (true);
            mPanel.hideWalletInfo (true);
            mPanel.getWalletInfo().setConfirmButtonHidden (true);
            wallets.setHidden (true);
            walletInfoBG.setHidden (true);
            messageBG.setHidden (true);
            setAllMessagesHidden (true);
            saveBTN.setHidden (true);
            rulesBG.setHidden (true);
            payoutsBG.setHidden (true);
            closeBTN.setHidden (true);
            helpBTN.setHidden (true);
            setPanelUIHidden (true);
            toggleDealButton ();
            setPayoutAmountsVisible (true);
            hideWithdrawInfo (true);

        }

    }

    /// <summary>
    /// Escape first hides every window. The exit panel opens only if it was hidden and no window
    /// was open; otherwise the press just marks everything closed. With a window open, the first
    /// Escape closes it and a second opens the exit panel.
    /// </summary>
    private void handleExitPanel()
    {
        if (Input.GetKeyUp (KeyCode.Escape)) 
        {
            rewardBG.setHidden (true);
            rewardYesBTN.setHidden (true);
            rewardNoBTN.setHidden (true);
            loadRewardVideoBTN.setHidden (true);

            wallets.setHidden (true);
            mPanel.setHidden (true);
            mPanel.hideWalletInfo (true);
            KuCoinAd.setPopUpHidden (true);

            walletInfoBG.setHidden (true);
            saveBTN.setHidden (true);

            messageBG.setHidden (true);
            setAllMessagesHidden (true);
            rulesBG.setHidden (true);
            mPanel.getWalletInfo().setConfirmButtonHidden (true);
            payoutsBG.setHidden (true);
            closeBTN.setHidden (true);
            helpBTN.setHidden (true);
            setPanelUIHidden (true);
            toggleDealButton ();
            setPayoutAmountsVisible (true);
            hideWithdrawInfo (true);

            if (exitPanel.getHidden () && allWindowsClosed) //This fixes a bug where escape takes 2 input attempts to fix..
            {
                exitPanel.setHidden (false);
            } 
            else 
            {
                allWindowsClosed = true;
                exitPanel.setHidden (true);
            }
        }


        //Update the exit panel if it is not hidden...
        if (!exitPanel.getHidden ()) 
        {
            // The exit panel gets per-frame input handling only while it is visible.
            exitPanel.update ();
        }
    }

    /// <summary>
    /// Moves the shared page within 0..maxPages and copies it to the wallet holder and page box.
    /// The else-if allows only one arrow per frame.
    /// </summary>
    private void handlePanelUI()
    {
        if (leftButton.getSingleClick ()) 
        {
            if (page > 0) 
            {
                page--;
                wallets.page = page;
                pageNumber.setTextValue (page + "");
            }
        } 
        else if (rightButton.getSingleClick ()) 
        {
            if (page < maxPages) 
            {
                page++;
                wallets.page = page;
                pageNumber.setTextValue (page + "");
            }
        }
    }

    /// <summary>
    /// True when any wallet's address box text differs from its default text. handleWalletUpdate
    /// copies saved addresses into the default text, which makes this false again.
    /// </summary>
    private bool walletAddressesUpdated()
    {
        foreach (WalletInfo wi in wallets.walletList) 
        {
            UTextBox uTB = wi.getWalletAddressTextBox ();
            if (uTB.getDefaultText () != uTB.getTextValue ()) 
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Waits on the www field set by the retry path. The first '|' field of the reply is the chip
    /// balance; int.Parse throws on a non-integer and ends the coroutine. The balance reaches
    /// chipBalance through the UIGO object's UI component.
    /// </summary>
    IEnumerator WaitForRequest()
    {

        yield return www;

        if (www.error == null)
        {
            string balanceString = www.text.Split('|')[0];
            int balance = int.Parse(balanceString);
            Debug.Log("Getting chips... " + balance);
            GameObject uiGO = GameObject.Find("UIGO");
            if (uiGO != null)
            {
                Debug.Log("Getting chips...");
                UI ui = uiGO.GetComponent<UI>();
                if (ui != null)
                {
                    Debug.Log("UI balance updated...");
                    ui.chipBalance.updateBalance(balance);
                }
            }
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }

    /// <summary>
    /// Set by didCompleteRewardedVideo and polled in Update, which reports the reward to the server
    /// and clears it.
    /// </summary>
    private bool completedRewardedVideo = false;

    private void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward) {
        completedRewardedVideo = true;
    }

    /// <summary>
    /// Posts the device ID with the referral code held by KuCoinAd. On success the ad shows its
    /// code-added state; on failure nothing changes.
    /// </summary>
    IEnumerator AddKucoinCodeToServer()
    {
        string url = "https://game-server.example/addKucoinReferral.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField("referralCode", KuCoinAd.kuCode);
        Debug.Log ("ADD CODE: " + KuCoinAd.kuCode);
        WWW www = new WWW (url, form);
        yield return www;

        if (www.error != null) 
        {
        } 
        else 
        {
            KuCoinAd.showCodeAdded ();
        }
        yield return null;
    }

    /// <summary>
    /// On success the reply text becomes the ad's own code; on failure the code is left unchanged.
    /// </summary>
    IEnumerator GetMyKucoinCodeFromServer()
    {

        String url = "https://game-server.example/getKucoinReferral.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        WWW www = new WWW (url, form);

        yield return www;

        if (www.error != null) 
        {
        } 
        else 
        {
            KuCoinAd.setCode (www.text);
        }
        yield return null;
    }
    /// <summary>
    /// Stores the reply as the ad's random code, or logs the error.
    /// </summary>
    IEnumerator GetRandomKucoinCodeFromServer()
    {
        String url = "https://game-server.example/getRandomKucoinReferral.php";

        WWW www = new WWW(url);

        yield return www;

        if (www.error != null) 
        {
            Debug.Log("ERROR : " + www.error);
        } 
        else 
        {
            KuCoinAd.randomKuCode = www.text;
            Debug.Log("RANDOM CODE: " + www.text);
        }
        yield return null;
    }

    private void handleReferralBTN()
    {
        if (referralBTN.getSingleClick ()) 
        {
            Debug.Log ("YO BITCHES!");
        }
    }

    // Update is called once per frame.
    void Update()
    {
        // initialCodeCheck makes both code requests run only on the first frame that finds it
        // false.
        if (!KuCoinAd.initialCodeCheck) 
        {
            KuCoinAd.initialCodeCheck = true;
            StartCoroutine ("GetRandomKucoinCodeFromServer");
            StartCoroutine ("GetMyKucoinCodeFromServer");
        }
        // Clicking the ad shows the close button so the player can dismiss it.
        if (KuCoinAd.checkForClick ()) 
        {
            closeBTN.setHidden (false);
        }
        KuCoinAd.checkKucoinOkBTN();
        // newCode is cleared before the upload starts, so one change sends one request.
        if(KuCoinAd.newCode)
        {
            Debug.Log("NEW CODE!!");
            KuCoinAd.newCode = false;
            StartCoroutine ("AddKucoinCodeToServer");
        }
        if (completedRewardedVideo) 
        {
            StartCoroutine ("updateServerAfterRewardVideo");
            completedRewardedVideo = false;
        }
        // Each handler checks only its own button's click, and all of them run every frame.
        handleReferralBTN ();
        handleWalletBTN ();
        handleBestHandBTN ();
        handleRulesBTN ();
        handlePayoutsBTN ();
        handleCloseBTN ();
        handleHelpBTN ();
        handleExitPanel ();
        handleMessageBTN ();
        handleFAQ ();
        handlePanelUI ();

        // The load button opens the yes/no reward popup and starts loading an ad; yes shows the
        // video and no closes the popup.
        if(loadRewardVideoBTN.getSingleClick())
        {
            rewardBG.setHidden (false);
            rewardYesBTN.setHidden (false);
            rewardNoBTN.setHidden (false);
            loadRewardBasedAd ();
        }

        if(rewardYesBTN.getSingleClick())
        {
            showRewardBasedAd ();
        }

        if(rewardNoBTN.getSingleClick())
        {
            rewardYesBTN.setHidden (true);
            rewardNoBTN.setHidden (true);
            rewardBG.setHidden (true);

        }

        // The retry button serves two popups. With the deal-button error showing it only dismisses
        // it; otherwise it clears the connection popup and reruns the balance, message,
        // coin-value, wallet-address and wallet-value requests.
        if(retryBTN.getSingleClick())
        {
            if(displayDealButtonErrorPopup)
            {
                displayDealButtonErrorPopup = !displayDealButtonErrorPopup;
            }
            else
            {

                displayPopup = false;
                String url = "https://game-server.example/getPlayerInfo.php";
                WWWForm form = new WWWForm();
                form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
                // Assigned to the field before WaitForRequest starts, because that coroutine
                // yields on the field.
                www = new WWW(url,form);
                StartCoroutine("WaitForRequest");
                StartCoroutine("getMessagesFromServer");
                StartCoroutine("getMinimumWithdrawsFromServer");
                StartCoroutine("getWalletAddressesFromServer");
                StartCoroutine("getWalletValues");
            }
        }
        pwiH.update();
        handleReadBTNsClicked();
        // While the wallet window is open, editing any address shows the save button and hides the
        // page controls until the edits are saved or undone.
        if(!wallets.isHidden() && walletAddressesUpdated())
        {
            saveBTN.setHidden(false);
            leftButton.setHidden (true);
            rightButton.setHidden (true);
            pageNumber.setHidden (true);
        }
        else
        {
            saveBTN.setHidden(true);
            if(!wallets.isHidden())
            {
                leftButton.setHidden (false);
                rightButton.setHidden (false);
                pageNumber.setHidden (false);
            }
        }



        // Confirming in the withdraw panel starts the withdraw with the panel's wallet type and
        // address, in that parameter order, and closes the panel.
        if (mPanel.getWalletInfo ().getConfirmBTN ().getSingleClick ()) 
        {
            StartCoroutine (withdraw (mPanel.getWalletInfo ().getWalletType (), mPanel.getWalletInfo ().getWalletAddress ()));
            mPanel.setHidden (true);
            mPanel.hideWalletInfo (true);
            mPanel.getWalletInfo ().setWithdrawBTNHidden (true);
            mPanel.getWalletInfo().setConfirmButtonHidden (true);
            messageBG.setHidden (true);
        }


        if (saveBTN.getSingleClick ()) 
        {
            StartCoroutine ("handleWalletUpdate");
        }

        // While the wallet window is open each wallet entry is updated, and its withdraw button
        // opens the confirmation. With both wallet and message windows closed, the page controls
        // are hidden.
        if (!wallets.isHidden ()) 
        {
            wallets.update ();
            foreach (WalletInfo w in wallets.walletList) 
            {
                w.update ();
                if(w.getWithdrawBTN().getSingleClick())
                {
                    showWithDrawConfirmation(w.getWalletAddress(),w.getWalletType());
                }
            }
        } 
        else if (messageBG.getHidden ()) 
        {
            leftButton.setHidden (true);
            rightButton.setHidden (true);
            pageNumber.setHidden (true);
        }
        if (updateBTN.getSingleClick ()) 
        {
            // Opens the app's store page so the player can update after a version mismatch.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.Beldetec.FreeBitcoinPoker");
        }

        // A result of 1 reports the player's EULA choice to the server; the privacy popup works
        // the same way below.
        if (eulaPopUp.Update () == 1) 
        { //I am using 0 as nothing and 1 as abort
            StartCoroutine ("updateServerEULA");
        }
        if (privPopUp.Update () == 1) 
        { //I am using 0 as nothing and 1 as abort
            StartCoroutine ("updateServerPrivacyPolicy");
        }
    }
    /// <summary>
    /// Posts the device ID with a fixed id field and logs the reply; the EULA coroutine below
    /// follows the same pattern.
    /// </summary>
    IEnumerator updateServerPrivacyPolicy()
    {
        Debug.Log ("Updating privacy policy...");
        String url = "https://game-server.example/UpdatePlayerPrivacyPolicy.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField ("id","1982");
        WWW www = new WWW(url,form);
        yield return www;
        Debug.Log ("WWW(updateServerPrivacyPolicy): " + www.text);
    }

    IEnumerator updateServerEULA()
    {
        Debug.Log ("Updating privacy eula...");
        String url = "https://game-server.example/updatePlayerEULA.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField ("id","1982");
        WWW www = new WWW(url,form);
        yield return www;
        Debug.Log ("WWW(updateServerEULA): " + www.text);
    }

    /// <summary>
    /// Only 1 changes anything: it marks the popup clicked, so OnGUI stops drawing it.
    /// </summary>
    public void setEULA(int eula)
    {
        if (eula == 1) 
        {
            eulaPopUp.btnClicked = true;
        }
    }
    public void setPrivPol(int privPol)
    {
        if (privPol == 1) 
        {
            privPopUp.btnClicked = true;
        }
    }

    /// <summary>
    /// Reuses the message background and panel as a confirmation dialog. Wallets are matched by
    /// Contains, so the last wallet whose type contains walletType supplies the background,
    /// address, type and balance shown.
    /// </summary>
    private void showWithDrawConfirmation(String walletAddress, String walletType)
    {
        wallets.setHidden (true);
        walletInfoBG.setHidden (true);
        messageBG.setHidden (false);
        mPanel.setTitle ("Withdrawl Confirmation");
        mPanel.setBody ("Please confirm that you wish to withdraw " + chipBalance.getChipCount () + " chips to:");
        mPanel.setHidden (false);
        mPanel.hideWalletInfo (false);
        mPanel.getWalletInfo ().setConfirmButtonHidden (false);
        mPanel.getWalletInfo ().setWithdrawBTNHidden (true);
        foreach(WalletInfo w in wallets.walletList)
        {
            if(w.getWalletType().Contains(walletType))
            {
                mPanel.getWalletInfo ().setBGIMG (w.getBGIMG().getActiveTexture());
                mPanel.getWalletInfo ().setAddress (w.getAddress());
                mPanel.getWalletInfo ().setWalletType(w.getWalletType());
                mPanel.getWalletInfo().cloneCoinBalance(w.getCoinBalanceAsString());
                mPanel.getWalletInfo().getNoWalletIMG().setHidden(true);
            }
        }
        setPanelUIHidden (true);
        saveBTN.setHidden (true);

    }

    /// <summary>
    /// A clicked read button opens that message in the panel and marks it read on the server. If
    /// any was clicked, every bar and the page controls are hidden so the panel stands alone.
    /// </summary>
    private void handleReadBTNsClicked()
    {
        bool anythingRead = false;
        foreach(MessageBar mB in messages)
        {
            if(mB.getReadBTN().getSingleClick())
            {
                showPanel(mB.getID ());
                StartCoroutine(SetServerMessageToRead(mB.getID ()));
                anythingRead = true;
            }
        }
        if (anythingRead) {
            foreach (MessageBar mB in messages) {
                mB.setHidden (true);
            }
            setPanelUIHidden (true);
        }
    }

    /// <summary>
    /// Looks the message up by ID; with duplicate IDs the last match fills the panel.
    /// </summary>
    private void showPanel(int messageID)
    {
        foreach(MessageBar mB in messages)
        {
            if (mB.getID () == messageID) 
            {
                mPanel.setTitle (mB.getTitle ());
                mPanel.setDate (mB.getDate ());
                mPanel.setBody (mB.getBody ());
                mPanel.setHidden (false);
            }
        }
    }

    /// <summary>
    /// After the server answers, the shared list is cleared and refetched, so viewed states and the
    /// new-message marker come from the server.
    /// </summary>
    IEnumerator SetServerMessageToRead(int id)
    {
        String url = "https://game-server.example/readMessage.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField ("messageID", id);
        WWW www = new WWW(url,form);
        yield return www;
        messages.Clear();
        StartCoroutine("getMessagesFromServer");
    }

    //The deviceID will be used to help authenticate user.
    //after authentication, we will transfer amount of satoshis
    //to the wallet address.

    IEnumerator withdraw(String walletType, String walletAddress)
    {
        // Posts the device ID, address, type and the whole local chip count; withdrawResponse
        // handles the reply.
        String url = "https://game-server.example/withdraw.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField("walletAddr", walletAddress);
        form.AddField("walletType", walletType);
        {
            form.AddField ("chipBalance", chipBalance.getChipCount ());
        }
        WWW www = new WWW (url, form);
        StartCoroutine(withdrawResponse(www));
        yield return null;
    }

    /// <summary>
    /// Only a successful request resets local chips, refreshes wallet values with the new count and
    /// reloads messages; on error nothing local changes.
    /// </summary>
    IEnumerator withdrawResponse(WWW www)
    {
        yield return www;

        if(www.error == null)
        {
            //Here we can output to the UI the response from the server..
            Debug.Log(www.text);
            chipBalance.resetChips ();
            wallets.setWalletValues (chipBalance.getChipCount (), chipValue);
            messages.Clear();
            StartCoroutine("getMessagesFromServer");
        }
        yield return null;
    }

    //After a request for a wallet is made..The values from the request are stored inside the WWW object which is
    //received here.
    IEnumerator handleWalletServerGet(WWW www)
    {

        // Reply is "type:value" pairs separated by '|'. Empty chunks, such as after a trailing
        // '|', are skipped. A type containing "free" sets chipValue (invariant culture); every
        // other pair loads an address, so "free:0.5|ABC:addr|" sets chipValue 0.5 and loads one
        // address.
        yield return www;

        if(www.error == null)
        {
            string text = www.text;
            char[] delimiters = {'|'};
            String[] blockChains = text.Split (delimiters);
            foreach(String s in blockChains)
            {
                if(s.Length > 0)
                {
                    delimiters = new Char[]{':'};
                    String[] w = s.Split(delimiters);
                    string t = w[0];
                    string v = w[1];
                    if(t.Contains("free"))
                    {
                        chipValue = double.Parse (w[1], CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        wallets.loadAddresses(t,v);
                    }

                }

            }
        }
        yield return null;
    }

    //Checks to see if we need to update the server with new wallet addresses..
    IEnumerator handleWalletUpdate()
    {
        // Sends action 2 for each wallet needing an update. handleWalletServerUpdate clears
        // walletUpdateComplete before its first yield, so the next wallet waits for the previous
        // reply. Local state and the default text are updated without waiting, which clears
        // walletAddressesUpdated.
        walletUpdateInProgress = true;
        foreach(WalletInfo wi in wallets.walletList)
        {
            //We wait for the walletUpdateComplete flag so the previous
            //request finishes first..
            while(!walletUpdateComplete)
            {
                yield return null;
            }
            if(wi.updateNeeded())
            {
                Debug.Log ("Updating wallet: " + wi.getWalletType ());
                string walletAddr = wi.getWalletAddress();
                string walletType = wi.getWalletType();
                int action = 2;
                String url = "https://game-server.example/updateWallet.php";
                WWWForm form = new WWWForm();
                form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
                form.AddField ("walletAddr",walletAddr);
                form.AddField ("walletType",walletType);
                form.AddField("action", action);
                WWW www = new WWW (url, form);
                StartCoroutine(handleWalletServerUpdate(www));
                wi.setUpdated ();
                wi.setAddressLoaded(true);
                wi.getWalletAddressTextBox().setTextValue(walletAddr);
                wi.getWalletAddressTextBox().setDefaultText(walletAddr);
            }
            yield return null;
        }
        yield return null;
        walletUpdateInProgress = false;
    }

    IEnumerator handleWalletServerUpdate(WWW www)
    {
        // Restored on both success and error, so handleWalletUpdate never stalls waiting for it.
        walletUpdateComplete = false;
        yield return www;

        if(www.error == null)
        {
            Debug.Log("No Errors: "+ www.text);
        }
        else
        {
            Debug.Log("Errors: "+ www.error);
        }
        walletUpdateComplete = true;
        yield return null;
    }
    private void handleFAQ()
    {
    }


    //If the wallet info holder bar is not hidden, dealbutton should be hidden..
    public void toggleDealButton()
    {
        // Hidden while the wallet, rules or payouts background is visible; otherwise moved to the
        // show position.
        if (!walletInfoBG.getHidden () || !rulesBG.getHidden () || !payoutsBG.getHidden ()) 
        {
            dealBTNGO.transform.position = hideDealBTNLoc;
        }
        else 
        {
            dealBTNGO.transform.position = showDealBTNLoc;
        }
    }

    void OnDestroy()
    {
        // Removes the handler added in Start, so the SDK stops calling into a destroyed component.
        ChartboostSDK.Chartboost.didCompleteRewardedVideo -= HandleOnAdReward;
    }

    private void setAllMessagesHidden(bool b)
    {
        foreach(MessageBar mB in messages)
        {
            mB.setHidden (b);
        }
    }

    private void renderAllMessages()
    {
        foreach(MessageBar mB in messages)
        {
            // Only bars whose index lies in [page*6, page*6+6) are drawn: page 1 draws indexes 6
            // to 11.
            if(mB.getIndex() >= page*6 && mB.getIndex() < page*6+6)
            {
                mB.render ();
            }
        }
    }

    public void showDealButtonErrorPopup()
    {
        displayDealButtonErrorPopup = true;
    }
    //These are the graphics that get rendered to the user..


    void OnGUI()
    {
        // IMGUI draws in call order, so later widgets cover earlier ones. A version mismatch
        // replaces everything with the update screen. Otherwise the chain below shows the loading
        // overlay, the connection popup, the deal-button error or the normal deal-button
        // placement, in that priority.
        if(!wrongVersion)
        {
            
            rulesBG.render();
            payoutsBG.render();

            chipBalance.render ();
            walletInfoBG.render();
            messageBG.render();
            renderAllMessages ();
            wallets.render ();

            //Render panel UI
            leftButton.render();
            pageNumber.render ();
            rightButton.render();

            if(walletButtonReady)
            {
                // The unlocked button appears once getWalletValues has begun.
                walletBTN.render();

            }
            else
            {
                walletBTNlocked.render ();
            }
            rulesBTN.render();
            bestHandBTN.render();
            payoutsBTN.render ();
            faqBTN.render();
            messageBTN.render();
            closeBTN.render();
            helpBTN.render ();
            exitPanel.render();
            // Either the reward button and popup or the countdown is drawn, never both.
            if (showRewards) 
            {
                loadRewardVideoBTN.render();
                renderRewardPopUp ();
            } 
            else 
            {
                timerBG.render ();
                timerTxtBox.render ();
            }

            royalFlush.render ();
            straightFlush.render ();
            fourOfAKind.render ();
            fullHouse.render ();
            flush.render ();
            straight.render ();
            threeOfAKind.render ();
            twoPair.render ();
            jacksOrBetter.render ();

            KuCoinAd.render ();
            pNotes.render();
            if(!walletUpdateInProgress)
            {
                saveBTN.render();
            }
            else
            {
                // Clears keyboard focus while a save is running.
                GUI.FocusControl (null); //Prevent PopUp From happening....
            }
            //should we render the message or not?
            mPanel.render ();
            newMessageIMG.render ();
            //Check to see if the wallets have loaded and
            //If not, the dealBTN should be hidden since message panel is
            //over it

            if(!walletButtonReady && !displayPopup)
            {
                // Still loading: title and loading bar cover the screen, and the deal button is
                // kept away.
                dealBTNGO.transform.position = hideDealBTNLoc;
                titleBG.render();
                loadBar.render();

            }
            else if(displayPopup)
            {
                dealBTNGO.transform.position = hideDealBTNLoc; //If the main screen didn't load, we don't
                //show deal button..No use in letting them click..
                titleBG.render();

                connectionFailedPopup.render();
                retryBTN.render();

            }
            else if(displayDealButtonErrorPopup)
            {
                dealButtonFailedBG.render ();
                dealBTNGO.transform.position = hideDealBTNLoc;
                retryBTN.render ();
            }
            else
            {
                toggleDealButton ();
            }


        }
        else
        {
            dealBTNGO.transform.position = hideDealBTNLoc;
            titleBG.render();
            wrongVersionPopup.render();
            updateBTN.render();
        }

        // The EULA popup comes first; the privacy popup is drawn only once the EULA is clicked or
        // its server number is nonzero.
        if(!eulaPopUp.btnClicked && eulaServerNum == 0)
        {
            eulaPopUp.render ();
        }
        else if(!privPopUp.btnClicked && privPolServerNum == 0)
        {
            privPopUp.render ();
        }
        // Drawn last, so the withdraw list sits on top of everything else.
        pwiH.render ();
    }

    IEnumerator checkForPatchNotes()
    {
		// Every ten minutes asks for notes newer than currentMsgNumber. The reply is
		// "notes~number". Current 3 and reply "text~4" shows the notes and stores 4; an empty
		// reply stores 0. A non-empty reply without an integer after '~' throws and ends the loop.
		while(true)
		{
			String url = "https://game-server.example/getNewPatchNotes.php";
			WWWForm form = new WWWForm();
			form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
			form.AddField ("msgNumber",currentMsgNumber);
			WWW www = new WWW(url,form);
			yield return www;

			Debug.Log ("SHOW PATCH NOTES! ... " + www.text);
			int patchNumber = 0;
			string patchNotesString = "";
			if(www.text != "")
			{
				char[] delimiter = {'~'};
				String[] notes = www.text.Split(delimiter); //get the notes...
				patchNumber = int.Parse(notes[1]);
				patchNotesString = notes[0];
			}
			// Notes show when the number changed or nothing has been seen yet, and only if the
			// text is non-empty; the close button is shown with them.
			if(currentMsgNumber != patchNumber || currentMsgNumber == 0)
			{
				if(patchNotesString != "")
				{
					pNotes.setPatchNotes(patchNotesString);
					pNotes.setHidden (false);
					closeBTN.setHidden (false);
				}
			}
			currentMsgNumber = patchNumber;
			yield return new WaitForSeconds(600);
		}
    }

    /// <summary>
    /// Advances the custom ad one frame about every three seconds for the life of this object.
    /// </summary>
    IEnumerator swapCustomAdFrames()
    {
        while(true)
        {
            yield return new WaitForSeconds(3);
            KuCoinAd.changeFrame ();
            yield return null;
        }
    }
    /// <summary>
    /// The popup widgets also keep their own hidden flags, so they appear only when showRewards is
    /// true and they are unhidden.
    /// </summary>
    private void renderRewardPopUp()
    {
        if (showRewards) 
        {
            rewardBG.render();
            rewardYesBTN.render();
            rewardNoBTN.render();
        }
    }

    void showRewardBasedAd()
    {
        // Plays a Chartboost rewarded video; completion reaches HandleOnAdReward through the
        // subscription made in Start.
        ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.MainMenu);
    }

    public void loadRewardBasedAd()
    {
        String AD_UNIT_ID = "YOUR_AD_UNIT_ID";
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject> ("getContentResolver");
        AndroidJavaClass secureClass = new AndroidJavaClass ("android.provider.Settings$Secure");
        var deviceID = secureClass.CallStatic<string> ("getString",contentResolver,"android_id");
        // Builds an empty AdRequest and loads it into the shared RewardBasedVideoAd instance.
        request = new  AdRequest.Builder().Build();
        rewardBasedVideoAd.LoadAd (request,AD_UNIT_ID);
    }
    /// <summary>
    /// Ignores the location and amount; the reward is always handled by newAdWatched.
    /// </summary>
    public void HandleOnAdReward(ChartboostSDK.CBLocation cbl,int val)
    {
        StartCoroutine ("newAdWatched");

    }
    /// <summary>
    /// Closes the popup, animates and adds 25 chips locally, switches to the countdown with 900
    /// seconds and reports 25 awarded chips to the server.
    /// </summary>
    IEnumerator newAdWatched()
    {

        rewardYesBTN.setHidden (true);
        rewardNoBTN.setHidden (true);
        rewardBG.setHidden (true);
        StartCoroutine(dbco.createAndMoveRewardChips ("25"));
        chipBalance.updateBalance (25);
        showRewards = false;
        timer = 900;
        String url = "https://game-server.example/GetRewardAdWatched.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField ("chips_awarded",25);
        WWW www = new WWW(url,form);
        yield return www;
    }
    /// <summary>
    /// chips_awarded -1 asks the server for two "yyyy-MM-dd HH:mm:ss" stamps split by '|'. With
    /// 6m30s between them the timer becomes 900 − 390 = 510, shown as 8:30. A reply of "-1" leaves
    /// showRewards false and the timer at its current value.
    /// </summary>
    IEnumerator rewardAdWatcher()
    {
        String url = "https://game-server.example/GetRewardAdWatched.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField ("chips_awarded",-1);
        WWW www = new WWW(url,form);
        yield return www;

        if (www.text != "-1") 
        {
            string[] stamps = www.text.Split ('|');
            string[] stampParts = stamps [0].Split (' '); //Splits server parameters by space...
            string[] dateParts = stampParts [0].Split ('-'); //splits year month day
            string[] timeParts = stampParts [1].Split (':'); //splits hour mintues seconds
            int curYear = int.Parse (dateParts [0]);
            int curMonth = int.Parse (dateParts [1]);
            int curDay = int.Parse (dateParts [2]);
            int curHour = int.Parse (timeParts [0]);
            int curMin = int.Parse (timeParts [1]);
            int curSec = int.Parse (timeParts [2]);
            DateTime oldDate = new DateTime (curYear, curMonth, curDay, curHour, curMin, curSec);


            stampParts = stamps[1].Split (' '); //Splits server parameters by space...
            dateParts = stampParts [0].Split ('-'); //splits year month day
            timeParts = stampParts [1].Split (':'); //splits hour mintues seconds
            curYear = int.Parse (dateParts [0]);
            curMonth = int.Parse (dateParts [1]);
            curDay = int.Parse (dateParts [2]);
            curHour = int.Parse (timeParts [0]);
            curMin = int.Parse (timeParts [1]);
            curSec = int.Parse (timeParts [2]);
            DateTime dT = new DateTime (curYear, curMonth, curDay, curHour, curMin, curSec);
            TimeSpan timeDifference = dT - oldDate;
            // Any gap over 15 minutes unlocks the reward button at once.
            if (timeDifference.Days > 0 || timeDifference.Hours > 0 || timeDifference.Minutes > 15) 
            {
                showRewards = true;
            }
            else
            {
                showRewards = false;
                timer = 900 - (60 * timeDifference.Minutes + timeDifference.Seconds);
            }
        }

        // Loops forever: while the countdown runs it ticks once a second and writes m:ss, so 65
        // goes to 64 and shows "1:04". When the timer drops below 0 the rewards are shown.
        while(true)
        {
            if(!showRewards)
            {
                timer--;
                yield return new WaitForSeconds(1);
                int mins = Mathf.FloorToInt(timer/60);
                int secs = timer%60;
                String secZero = "";
                if(secs < 10)
                {
                    secZero = "0";
                }
                timerTxtBox.setTextValue (mins + ":" + secZero + secs);
                if(timer < 0)
                {
                    showRewards = true;

                }
            }
            // Waits one frame each pass, so the loop also idles while showRewards is true.
            yield return 0;

        }
    }
    /// <summary>
    /// Tells the server that 25 chips were awarded; Update starts it when completedRewardedVideo is
    /// set.
    /// </summary>
    IEnumerator updateServerAfterRewardVideo()
    {
        String url = "https://game-server.example/GetRewardAdWatched.php";
        WWWForm form = new WWWForm();
        form.AddField("deviceID", SystemInfo.deviceUniqueIdentifier);
        form.AddField ("chips_awarded",25);
        WWW www = new WWW(url,form);
        yield return www;
    }
}
