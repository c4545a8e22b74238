using UnityEngine;

/// <summary>
/// Added to each cardGO by Card; clicking the card flips it between keep and discard.
/// </summary>
public class ClickActions : MonoBehaviour
{
    /// <summary>
    /// 52 is the card back. Clicks are ignored until setCardNumber gives a dealt card.
    /// </summary>
    private int cardNumber = 52;
    private string suit = "clubs";    // the card suit
    public bool keep = true; // true = keep, false = discard

    // Use this for initialization
    void Start()
    {
       
    }

    void OnMouseOver() // called when the mouse is over the card
    {
        if(Input.GetMouseButtonUp(0))
        {
            if (cardNumber != 52) // is default card not dealt
            {
                GameObject mainGO = GameObject.Find("MainGO");
                if (mainGO != null) // is mainGO not a null obj
                {
                    Main main = mainGO.GetComponent<Main>();
                    if (main != null)   // is main not a null obj
                    {
                        // In round 2 the keep/discard choice is locked.
                        if (main.getRound() != 2) // not in second round of discard
                        {
                            keep = !keep; // toggle true and false
                            // get name
                            string spriteName = this.gameObject.GetComponent<SpriteRenderer>().sprite.name;

                            // Must run before toggleCardImg, because the image index comes from
                            // the number parsed here.
                            getCardFromSpriteName(spriteName);
                            toggleCardImg();
                        }
                    }
                }
            }
        }

    }

    

    // sets the number for this card
    public void setCardNumber(int cardNum)
    {
        cardNumber = cardNum;
    }

    // toggles between the keep and discard pic 
    private void toggleCardImg()
    {
        // The discard sheet is indexed the same way as the card sheet. The whole sheet is loaded
        // on every toggle.
        if(keep == false) { // show discard image
            this.gameObject.GetComponent<SpriteRenderer>().sprite = 
                Resources.LoadAll<Sprite>("cards/discardSpriteSheet")[cardNumber];
        }
        else { // show the keep image
            this.gameObject.GetComponent<SpriteRenderer>().sprite =
                Resources.LoadAll<Sprite>("cards/cardSpriteSheet")[cardNumber];
        }
    }

    // splits name to get card number
    private string getCardFromSpriteName(string spriteName)
    {
        // Works through side effects on cardNumber and suit. A name without "_" leaves both
        // unchanged.
        string card = "null";

        string[] splits = spriteName.Split(new char[] { '_' });

        // if the array returned is not null and holds the number part
        if (splits != null && splits.Length > 1)
        {
            // The part after the first "_" must be numeric, or int.Parse throws. For example,
            // "cardSpriteSheet_27" gives 27.
            cardNumber = int.Parse(splits[1]);

            // gets the suit from the number
            if (cardNumber < 13)    suit = "clubs";
            else if(cardNumber > 12 && cardNumber < 26)    suit = "spades";
            else if(cardNumber > 25 && cardNumber < 39)    suit = "diamonds";
            else        suit = "hearts";
        }

        return card;
    }

    public int getCardNumber()
    {
        return cardNumber;
    }

}
