using System;
using LitJson;
using UnityEngine;

public class WalletInfo {
	private UImage bgIMG;						// the background bar for info.
	private float x;							// x position of info.
	private float y; 							// y position of info.
	private string coinName;					// store the name of the coin.
	private UTextBox walletAddress;				// hold the entered users wallet address
	private string coinBalance;					
	private GUIStyle gs;
	private Rect r;
	private UButton withdrawBTN;				// withdraw button, used when user requests withdraw.
	private string serverWalletAddress;			// the users wallet address stored on the server.
	private double marketValue;					// the value of the coin in chips, transform this after the fact if possible.
	private string cryptopiaAddress = string.Empty;
	private UImage noWalletIMG;					// icon showing that user has no wallet address on the server.
	private UImage lowBalanceIMG;				// icon showing that user has not achieved the minimum withdrawel threshold.
	private bool updateRequired;				// some wallet info on display is out of date.
	private bool addressLoaded;					// has the wallet address been loaded from the server.
	private UButton confirmBTN;					// shows when the users been editing the wallet address for this coin.
	private bool minimumBalanceReached;			// the minimum withdrawel threshold has been reached.
	private bool coinBalanceSet;				// the vanity coin balance has been acquired from the server.
	private double minWithdrawAmmount;			// minimum withdrawal threshold for this coin.
	public string coinSymbol = string.Empty;	// symbol for coin i.e btc, dot, dgb.
	public int page;							// the overlay page. in this case 0 or 1 for the two wallet info overlay pages.
	public int numChips;						// keep track of the current number of chips the user has.
	
	/// <summary>
	/// Builds every widget hidden and lays them out relative to the x, y passed in; the row stays
	/// invisible until setHidden(false).
	/// </summary>
	public WalletInfo(string walletName, float x, float y){
		// set the coord values of the info box.
		this.x = x;
		this.y = y;
		
		// set the name of the coin, have have seperate classes in resources directory to hold coin info.
		coinName = walletName;
		
		// ready balance for use.
		this.coinBalance = "1.0";
		
		// wallet address, can be empty at the start.
		this.serverWalletAddress = "walletAddress...";

		// load the backgound texture.
		Texture bg = (Texture)Resources.Load ("UI/WalletInfo/" + coinName +"BGBar");
		
		// setup background image.
		this.bgIMG = new UImage(string.Empty, x, y, bg);
		this.bgIMG.setHidden(true);
		
		// setup a textbox to hold the wallet address, named per coin so that focus on one is not
		// taken as focus on every row.
		this.walletAddress = new UTextBox(walletName + "Address", this.x + 100.0F, this.y + 15.0F, 310.0F, 30.0F, this.serverWalletAddress, false);
		this.walletAddress.setHidden(true);
		this.walletAddress.setFontSize(27);
		this.walletAddress.setFocusControl(false);
		this.walletAddress.setTextValue("walletAddress...");
		
		// Balance label area sits 3 units below the address box. Its text is drawn only in render
		// while the box is visible.
		this.r = new Rect(this.walletAddress.getX(), this.walletAddress.getY() + this.walletAddress.getHeight() + 3.0F, 250.0F, 30.0F);
		this.gs = new GUIStyle();
		this.gs.fontSize = 20;
		
		Texture withdrawBTNIMG = (Texture)Resources.Load("UI/WalletInfo/withdraw");
		// The button's left edge is the address box's right edge minus a third of the texture
		// width. For example, with the box at x+100 and 310 wide, it starts at x+410-width/3.
		withdrawBTN = new UButton(string.Empty, (this.walletAddress.getX()+this.walletAddress.getWidth())-(withdrawBTNIMG.width/3),this.walletAddress.getY()+this.walletAddress.getHeight()+3.0F,withdrawBTNIMG.width,withdrawBTNIMG.height,false,withdrawBTNIMG, new GUIStyle());
		withdrawBTN.setHidden(true);
		
		Texture noWalletIMGTx = (Texture)Resources.Load("UI/WalletInfo/noWalletIMG");
		// The no-wallet icon sits 20 units right of the withdraw button; the low-balance icon
		// follows it with a 5-unit gap.
		noWalletIMG = new UImage(string.Empty, withdrawBTN.getX()+20.0F, withdrawBTN.getY(), noWalletIMGTx);
		noWalletIMG.setHidden(true);
		
		Texture lowBalanceIMGTx = (Texture)Resources.Load("UI/WalletInfo/lowBalanceIMG");
		lowBalanceIMG = new UImage(string.Empty, this.noWalletIMG.getX()+this.noWalletIMG.getWidth()+5.0F, this.noWalletIMG.getY(), lowBalanceIMGTx);
		lowBalanceIMG.setHidden(true);
		
		Texture confirmBTNIMG = (Texture)Resources.Load("UI/WalletInfo/confirmBTN");
		// Centred under the background bar using a third of the texture width, halved, and placed
		// 30 units below the bar.
		confirmBTN = new UButton(string.Empty, (bgIMG.getX()+(bgIMG.getWidth()/2))-(confirmBTNIMG.width/3/2), bgIMG.getY()+bgIMG.getHeight()+30.0F, confirmBTNIMG.width, confirmBTNIMG.height, false, confirmBTNIMG, new GUIStyle());
		confirmBTN.setHidden(true);
	}

	public void setPage(int i){
		// this is set in main as we don't want to fuck up the constructor.
		page = i;
	}
	
	public int getPage(){
		// what overlay page this wallet belongs on.
		return page;
	}

	public UImage getNoWalletIMG(){
		// this is here so the wallet info holder can dispaly the text msg.
		return noWalletIMG;
	}

	// Positioning the ui wallet info correctly on screen size.
	public void moveTo(float x, float y){
		// Only the background, address box, label area and withdraw button follow the new
		// position; the icons and confirm button keep their constructor placement.
		this.bgIMG.moveTo(x, y);
		this.walletAddress.moveTo(x + 100.0F, y + 15.0F);
		this.r = new Rect(this.walletAddress.getX(), this.walletAddress.getY() + this.walletAddress.getHeight() + 10.0F, 250.0F, 30.0F);
		this.gs = new GUIStyle();
		this.gs.fontSize = 20;
		Texture withdrawBTNIMG = (Texture)Resources.Load("UI/WalletInfo/withdraw");
		withdrawBTN.moveTo ((this.walletAddress.getX () + this.walletAddress.getWidth ()) - (withdrawBTNIMG.width / 3), this.walletAddress.getY () + this.walletAddress.getHeight () + 3.0F);
	}
	
	public void setMinWithdrawAmmount(string[] names, double minWithdraw){
		// Making sure the min withdrawal is set correctly for the coin: names holds tickers.
		string ticker = getCoinTicker (coinName);
		ticker.Trim ();
		for (int i = 0; i < names.Length; i++) {
			string name = names[i].ToUpper();
			name.Trim();
			if(name.Contains(ticker)){
				minWithdrawAmmount = minWithdraw;
				break;
			}
		}
	}

	public UButton getConfirmBTN(){
		// getter for confirm wallet address button.
		return confirmBTN;
	}
	
	public void setWithdrawBTNHidden(bool b){
		// state of the withdrawal button.
		this.withdrawBTN.setHidden(b);
	}
	
	public UButton getWithdrawBTN(){
		// the withdrawal button.
		return this.withdrawBTN;
	}
	
	public void setMarketValue(double v){
		// value of a chip in this unit of currency.
		this.marketValue = v;
	}
	
	public double getMarketValue(){
		// the value of a chip in this unit of currency.
		return this.marketValue;
	}
	
	public void setMarketAddress(string addr){
		cryptopiaAddress = addr;
	}
	
	public string getMarketAddress(){
		return cryptopiaAddress;
	}
	
	public bool updateNeeded(){
		// are the wallet values up to date?
		return updateRequired;
	}
	
	public void setUpdated(){
		// update flag is now up to date.
		updateRequired = false;
	}
	
	public UImage getBGIMG(){
		// background image for the wallet info.
		return bgIMG;
	}
	
	public void setBGIMG(Texture bgIMG){
		// change the background image.
		this.bgIMG.setActiveTexture(bgIMG);
	}
	
	public float getX() {
		return x;
	}

	public float getY() {
		return y;
	}
	
	public UTextBox getWalletAddressTextBox(){
		// get the textbox that dispalys the wallet address.
		return walletAddress;
	}
	
	public string getServerWalletAddress(){
		// get the wallet address from the server.
		return serverWalletAddress;
	}
	
	/// <summary>
	/// Sets both the text value and the default text, so update() sees no difference from the
	/// server copy until the user types.
	/// </summary>
	public void setAddress(string v){
		// when loaded from server store the wallet address.
		serverWalletAddress = v;
		walletAddress.setTextValue(v);
		walletAddress.setDefaultText(v);
	}
	
	public string getAddress(){
		// get the current wallet address from the gui.
		return walletAddress.getTextValue();
	}
	
	/// <summary>
	/// Until this is set true, render shows the no-wallet icon in place of the withdraw button.
	/// </summary>
	public void setAddressLoaded(bool b){
		// has the user got a wallet address stored on the server?
		addressLoaded = b;
	}

	/// <summary>
	/// Leaves the confirm button out; its visibility is driven separately through
	/// setConfirmButtonHidden.
	/// </summary>
	public void setHidden(bool b){
		this.bgIMG.setHidden(b);
		this.walletAddress.setHidden(b);
		this.withdrawBTN.setHidden(b);
		this.noWalletIMG.setHidden(b);
		this.lowBalanceIMG.setHidden(b);
	}
	
	public bool getHidden(){
		return this.bgIMG.getHidden();
	}
	
	public string getWalletType(){
		return coinName;
	}
	
	public void setWalletType(string cn){
		coinName = cn;
	}
	
	public string getWalletAddress(){
		// get the current wallet address from the gui.
		return walletAddress.getTextValue();
	}
	
	/// <summary>
	/// Raises the flag once the box text differs from the stored server address. Only setUpdated
	/// clears it; matching text again does not.
	/// </summary>
	public void update(){
		if(string.Compare(walletAddress.getTextValue(),serverWalletAddress) != 0){
			if(!updateRequired){
				// wallet address has been edited.
				updateRequired = true;
			}
		}
	}
	
	public float getCoinBalance(){
		// update the menu values once figured out.
		return Single.Parse(coinBalance);
	}
	
	public string getCoinBalanceAsString(){
		// balance as string
		return coinBalance;
	}
	
	public void cloneCoinBalance(string cB){
		// clone the overlay
		coinBalance = cB;
	}

	private void setNumChips(int nc){
		// num of chips the user has.
		numChips = nc;
	}

	/// <summary>
	/// d is a value already converted to BTC. Bitcoin shows it as is, with 8 decimals. Other coins
	/// divide it by their own market value first. A zero market value gives infinity or NaN rather
	/// than an exception, since this is double division.
	/// </summary>
	public void setCoinBalance(int numChips,double d, bool isBitcoin){
		// really not pretty, but it works - vanity balance for gui display only, actual withdrawl uses chips.
		setNumChips (numChips);
		double temp = d / this.marketValue;
		if(!isBitcoin){
			if(temp < 1){
				coinBalance = temp.ToString("N8");
			}else{
				if(temp >1 && temp <10){
					coinBalance = temp.ToString("N7");
				}else{
					if(temp > 9 && temp < 100){
						coinBalance = temp.ToString("F3");
					}else{
						coinBalance = temp.ToString("F3");
					}
				}
			}
		}else{
			coinBalance = d.ToString("N8");
		}
	}
	
	public void setConfirmButtonHidden(bool b){
		// show a confirm button when the user has changed the wallet address for this coin.
		confirmBTN.setHidden(b);
	}
	
	public void render(){
		// main render method.
		this.bgIMG.render();
		this.walletAddress.render();
		// The withdraw button needs all three: the minimum balance reached, an address from the
		// server, and at least 3000 chips. Otherwise the matching warning icons show.
		if(minimumBalanceReached && addressLoaded && numChips > 2999){
			this.withdrawBTN.render(0.0F, 0.0F);
		}else{
			if(!addressLoaded){
				noWalletIMG.render();
			}
			if(!minimumBalanceReached || numChips < 3000){
				lowBalanceIMG.render();
			}
		}
		this.confirmBTN.render(0.0F, 0.0F);
		// minimumBalanceReached is refreshed here, after the button check above, so the button
		// reflects the previous frame's balance. It is only refreshed while the address box is
		// visible.
		if(!this.walletAddress.isHidden()){
			double temp = Double.Parse(coinBalance);
			if(temp >= minWithdrawAmmount){
				this.minimumBalanceReached = true;
			}else{
				this.minimumBalanceReached = false;
			}
			GUI.Label(this.r, this.getCoinTicker(coinName)+": "+this.coinBalance,this.gs);
		}
	}
	
	/// <summary>
	/// Also stores the ticker in coinSymbol as a side effect. Names match exactly and are
	/// case-sensitive; an unknown name returns empty and leaves coinSymbol unchanged.
	/// </summary>
	public string getCoinTicker(string coinName){
		switch(coinName){
		case "Bitcoin":
			this.coinSymbol = "BTC";
			return "BTC";
		case "Ethereum":
			this.coinSymbol = "ETH";
			return "ETH";
		case "Bitsend":
			this.coinSymbol = "BSD";
			return "BSD";
		case "ReddCoin":
			this.coinSymbol = "RDD";
			return "RDD";
		case "Bitcore":
			this.coinSymbol = "BTX";
			return "BTX";
		case "DigiByte":
			this.coinSymbol = "DGB";
			return "DGB";
		case "Dogecoin":
			this.coinSymbol = "DOGE";
			return "DOGE";
		case "InvestFeed":
			this.coinSymbol = "IFT";
			return "IFT";
		case "Verge":
			this.coinSymbol = "XVG";
			return "XVG";
		case "PAC":
			this.coinSymbol = "PAC";
			return "PAC";
		default:
			return string.Empty;
		}
	}
}
