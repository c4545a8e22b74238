using UnityEngine;

/// <summary>
/// Builds its own "cardGO" object with a renderer, collider and ClickActions; this object only
/// holds the references.
/// </summary>
public class Card : MonoBehaviour
{
    public Sprite card;
    private SpriteRenderer card_sr;
    public GameObject cardGO;
    private int cardNumber;

    // array of card sprites
    public Sprite[] cards;

    public ClickActions ca;

    // Use this for initialization

    void Start()
    {

        // -1 means no card set yet. getCardForServer then gives "A:C|", since -1 % 13 is -1 and
        // matches no case.
        cardNumber = -1;

        card = Resources.Load<Sprite>("cards/placeHolder");

        // sets up the gameObject "cardGO"
        cardGO = new GameObject("cardGO");
        // Kept so scaleIMG can read the sprite bounds. The sprite sheet must hold at least 53
        // sprites, because index 52 is the default back.
        card_sr = cardGO.AddComponent<SpriteRenderer>();
        cardGO.GetComponent<SpriteRenderer>().sprite = card;
        cardGO.transform.position = new Vector3(0, 0, 0);

        // loads sprites from resources
        cards = Resources.LoadAll<Sprite>("cards/cardSpriteSheet");

        // sets up default image
        cardGO.GetComponent<SpriteRenderer>().sprite = cards[52];

        // adds collider to the card gameObject
        cardGO.AddComponent<PolygonCollider2D>();

        // adds clickAction script to card gameObject
        ca = cardGO.AddComponent<ClickActions>();


        // Scaling must run after the sprite is assigned, because scaleIMG reads its bounds.
        scaleIMG();
        moveCardTo(0, 0);

    }

    public int getCardNumber() { return cardNumber; }

    /// <summary>
    /// "H" (hold) or "D" (discard), taken from the flag ClickActions toggles.
    /// </summary>
    public string getDiscard()
    {
        if (ca.keep)
            return "H"; // keep card
        return "D"; // discard card
    }

    // returns string used for sending to the server
    public string getCardForServer()
    {
        string suitChar = "N";
        string numberChar = "A";
        string cardString = string.Empty;

        // sets suit
        if (cardNumber < 13)        suitChar = "C";
        else if (cardNumber > 12 && cardNumber < 26)        suitChar = "S";
        else if (cardNumber > 25 && cardNumber < 39)        suitChar = "D";
        else        suitChar = "H";


        // sets number
        switch (cardNumber % 13)
        {
            // Each suit runs Ace first, then down to 2. For example, 27 is diamonds (26-38) and 27
            // % 13 = 1, so it encodes as "K:D|".
            case 0:     numberChar = "A";   break; // Ace
            case 1:     numberChar = "K";   break; // King
            case 2:     numberChar = "Q";   break; // Queen
            case 3:     numberChar = "J";   break; // Jack
            case 4:     numberChar = "10";  break;
            case 5:     numberChar = "9";   break;
            case 6:     numberChar = "8";   break;
            case 7:     numberChar = "7";   break;
            case 8:     numberChar = "6";   break;
            case 9:     numberChar = "5";   break;
            case 10:    numberChar = "4";   break;
            case 11:    numberChar = "3";   break;
            case 12:    numberChar = "2";   break; // 2
        }

        // The trailing "|" separates cards when several strings are joined.
        cardString = numberChar + ":" + suitChar + "|";

        return cardString;
    }


    // changes the image of the card and resets it to keep
    /*
     * card: 0-12(clubs, A-2), 13-25(spades), 26-38(diamonds), 39-51(hearts)
     *     : 52 = back of card
     */
    public void setCardImage(int card)
    {
        // card must be 0-52, or the sprite lookup throws.
        cardNumber = card;

        cardGO.GetComponent<SpriteRenderer>().sprite = cards[card];

        // A new card always starts as keep.
        ca.keep = true;
    }

    // logs clicks on the card
    private void OnMouseOver()
    {
        print(this.gameObject.name);
        if (Input.GetMouseButtonUp(0))
        {
            Debug.Log("click!");
        }
    }

    // scale cardGO to fit screen
    public void scaleIMG()
    {
        // find the main game object in order to get original width and height
        GameObject main = GameObject.Find("MainGO");
        // Without MainGO or its Main script the card keeps its current scale.
        if (main == null) { return; }

        // get the main script of game obj main
        Main mainScript = main.GetComponent<Main>();
        if (mainScript == null) { return; }

        // get the scaling for the height and width
        float scaleX = mainScript.newWidth / mainScript.originalWidth;
        float scaleY = mainScript.newHeight / mainScript.originalHeight;


        // get the new sizes for the card gameObject
        float newWidth = card_sr.sprite.bounds.size.x * scaleX;
        float newHeight = card_sr.sprite.bounds.size.y * scaleY;

        // Scale is the size ratio, as for the background. A screen 1.5 times the original width
        // gives an x scale of 1.5.
        card_sr.transform.localScale = new Vector3(scaleX, scaleY, 1);
    }

    public void moveCardTo(float x, float y)
    {
        // z is always -1, whatever x and y are.
        cardGO.transform.position = new Vector3(x, y, -1);
    }
}
