/*
 * Draws one processed-withdrawal row from a chips total, coin name, wallet address and date. The
 * row has a border, a date, a coin logo, a chips label, a coin placeholder, the address and a view
 * button, and all of them start hidden. setURL builds a coin-specific explorer link from the
 * address, update opens that link when the view button is clicked, and setHidden keeps the button
 * hidden when no link exists.
 */
using UnityEngine;

public class ProcessWithdrawInfo{

	float x;
	float y;

	UImage blackBorder;
	UImage icon;

	UTextBox date;
	UTextBox address;
	UTextBox totalChips;
	UTextBox totalCoins;

	string coinName;
	string chipTotal;
	string walletAddress;
	string processDate;

	UButton viewBTN;
	string url;

	public ProcessWithdrawInfo(int i, string coin, string chips, string walletAddress, string date){
		this.coinName = coin;
		this.chipTotal = chips;
		this.walletAddress = walletAddress;
		this.processDate = date;
		// The position must be set before setBorderImage, which lays every widget out from x and
		// y. The fields above must be set before it too, because their values go into the text
		// boxes.
		setLocationByNumber (i);
		setBorderImage ();

		setURL (coin);
	}

	private void setURL(string coinType){
		
		// Bitcoin, Ethereum, Verge and unknown coins leave url null, so their view button stays
		// hidden.
		switch (coinType){
		
		case "ReddCoin": this.url = "https://live.reddcoin.com/address/" + this.walletAddress;
			break;

		case "Bitcore": this.url = "https://chainz.cryptoid.info/btx/address.dws?" + this.walletAddress +".htm";
			break;

		case "Bitcoin": 
			break;

		case "Bitsend": this.url = "https://chainz.cryptoid.info/bsd/address.dws?" + this.walletAddress +".htm";
			break;

		case "Ethereum": 
			break;

		case "PAC": this.url = "http://www.paccoinexplorer.com/address/" + this.walletAddress;
			break;

		case "DigiByte": this.url = "https://digiexplorer.info/address/" + this.walletAddress;
			break;
		
		case "Dogecoin":this.url = "https://dogechain.info/address/" + this.walletAddress;
			break;

		case "InvestFeed":this.url = "https://etherscan.io/token/InvestFeed?a=" + this.walletAddress;
			break;
		
		};
	}

	private void setBorderImage(){
		Texture t = Resources.Load<Texture> ("UI/processedWithdraws/border");
		this.blackBorder = new UImage (string.Empty, this.x, this.y, t);
		this.blackBorder.setHidden (true);

		this.date = new UTextBox (string.Empty, this.x + 10, this.y - 25, 275, 25, string.Empty, false);
		this.date.setFocusControl (true);
		this.date.setFontColor ("#FFFFFF");
		this.date.setHidden (true);
		this.date.setTextValue (this.processDate);

		// The logo is loaded by coin name, so each coin name needs a texture of the same name
		// under the logo folder.
		t = Resources.Load<Texture> ("UI/processedWithdraws/logo/" + this.coinName);
		this.icon = new UImage (string.Empty, this.blackBorder.getX()+ 15, this.blackBorder.getY() + 12.5f, t);
		this.icon.setHidden (true);

		// Lays the row out left to right: the chips label sits 10 right of the icon, the coin
		// placeholder 10 right of the chips label, and the address 25 below the chips label.
		this.totalChips = new UTextBox (string.Empty, this.icon.getX() + this.icon.getWidth() + 10 , this.icon.getY(), 175, 25, string.Empty, false);
		this.totalChips.setFocusControl (true);
		this.totalChips.setFontColor ("#FFFFFF");
		this.totalChips.setFontSize (20);
		this.totalChips.setHidden (true);
		this.totalChips.setTextValue (this.chipTotal + " Chips --> ");

		this.totalCoins = new UTextBox (string.Empty, this.totalChips.getX () + this.totalChips.getWidth () + 10, this.totalChips.getY (), 275, 25, string.Empty, false);
		this.totalCoins.setFocusControl (true);
		this.totalCoins.setFontColor ("#FFFFFF");
		this.totalCoins.setFontSize (20);
		this.totalCoins.setHidden (true);
		this.totalCoins.setTextValue (" --- ");

		this.address = new UTextBox (string.Empty, this.icon.getX() + this.icon.getWidth() + 10 , this.totalChips.getY() + 25, 275, 25, string.Empty, false);
		this.address.setFocusControl (true);
		this.address.setFontColor ("#FFFFFF");
		this.address.setHidden (true);
		this.address.setTextValue (this.walletAddress);

		//CREATE VIEWER BTN
		t = Resources.Load<Texture> ("UI/processedWithdraws/viewBTN");
		// The view button overhangs the border's right edge by two thirds of its width and sits 2
		// units below the border.
		this.viewBTN = new UButton (string.Empty, this.blackBorder.getX () + this.blackBorder.getWidth() -(t.width / 3), this.blackBorder.getY () + this.blackBorder.getHeight () + 2, t.width, t.height, false, t, new GUIStyle ());
		this.viewBTN.setHidden (true);
	}

	/// <summary>
	/// Rows are 120 apart, so y = 190 + 120 × i for slots 0 to 4. Any other index gets -670,
	/// outside that range.
	/// </summary>
	private void setLocationByNumber(int i){
		this.x = 95;
		switch (i) {
		case 0:
			this.y = 190;
			break;
		case 1:
			this.y = 310;
			break;
		case 2:
			this.y = 430;
			break;
		case 3:
			this.y = 550;
			break;
		case 4:
			this.y = 670;
			break;
		default:
			this.y = -670;
			break;

		}
	}

	public void update(){
		if (this.viewBTN.getSingleClick ()) {
			// url is null for coins that setURL does not map.
			Application.OpenURL (this.url);
		
		}
	}

	public void render(){
		this.blackBorder.render ();
		this.date.render ();
		this.icon.render ();
		this.address.render ();
		this.totalChips.render ();
		this.totalCoins.render ();
		this.viewBTN.render ();
	}

	public void setHidden(bool b){
		this.blackBorder.setHidden (b);
		this.date.setHidden (b);
		this.icon.setHidden (b);
		this.address.setHidden (b);
		this.totalChips.setHidden (b);
		this.totalCoins.setHidden (b);
		// The view button stays hidden whenever there is no link, even when b is false.
		this.viewBTN.setHidden (b || this.url == null);
	}
}
