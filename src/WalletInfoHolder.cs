/*
 * Groups the ten coin wallet rows into one two-page overlay. It builds their layout and passes
 * visibility, per-frame updates, server addresses and balance values to each row. The constructor
 * stacks five row slots vertically, with a page 0 coin and a page 1 coin sharing each slot, then
 * adds a legend of icons with captions and a download button below the last slot. update and
 * render are meant to run every frame, and render draws only the rows whose page matches the
 * public page field. setWalletValues needs the Bitcoin row's market value set first, since every
 * balance is derived from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class WalletInfoHolder {
	public WalletInfo BitcoinWalletInfo;
	public WalletInfo EthereumWalletInfo;
	public WalletInfo BitsendWalletInfo;
	public WalletInfo ReddCoinWalletInfo;
	public WalletInfo BitcoreWalletInfo;
	public WalletInfo DigibyteWalletInfo;
	public WalletInfo DogecoinWalletInfo;
	public WalletInfo InvestFeedWalletInfo;
	public WalletInfo VergeWalletInfo;
	public WalletInfo PACWalletInfo;
	/// <summary>
	/// Holds every row in construction order, alternating page 0 and page 1 coins; update,
	/// loadAddresses and render all loop over it.
	/// </summary>
	public List<WalletInfo> walletList;
	private float pos1_x;
	private float pos1_y;
	private float pos2_x;
	private float pos2_y;
	private float pos3_x;
	private float pos3_y;
	private float pos4_x;
	private float pos4_y;
	private float pos5_x;
	private float pos5_y;
	private UImage noWalletAddressIcon;
	private UImage minBalanceIcon;
	private UTextBox minBalanceTB;
	private UTextBox noWalletTB;
	private UButton walletDLBTN;
	/// <summary>
	/// Mirrors the last value passed to setHidden; it starts true because every control is built
	/// hidden.
	/// </summary>
	private bool hidden = true;
	/// <summary>
	/// Page shown by render; rows whose getPage differs are skipped, and it defaults to 0 until set
	/// from outside.
	/// </summary>
	public int page;
	
	public WalletInfoHolder(float x,float y){
		// initialise a class to hold all the coin wallet infos and an array to loop them over.
		pos1_x = x;
		pos1_y = y;
		walletList = new List<WalletInfo>();

		BitcoinWalletInfo = new WalletInfo("Bitcoin", pos1_x, pos1_y);
		// The Bitcoin market is quoted against USDT, while the other coins are quoted in BTC,
		// except PAC, which is quoted in DOGE.
		BitcoinWalletInfo.setMarketAddress("https://www.cryptopia.co.nz/api/GetMarket/BTC_USDT");
		BitcoinWalletInfo.setPage(0);
		walletList.Add(BitcoinWalletInfo);

		DigibyteWalletInfo = new WalletInfo("DigiByte", pos1_x, pos1_y);
		DigibyteWalletInfo.setMarketAddress("https://www.cryptopia.co.nz/api/GetMarket/DGB_BTC");
		DigibyteWalletInfo.setPage(1);
		walletList.Add(DigibyteWalletInfo);

		// Each slot sits one background height plus 10 below the previous one, so with y 50 and
		// heights of 80 the slots fall at 50, 140, 230, 320 and 410.
		pos2_x = pos1_x;
		pos2_y = pos1_y+BitcoinWalletInfo.getBGIMG().getHeight()+10;

		EthereumWalletInfo = new WalletInfo("Ethereum", pos2_x, pos2_y);
		EthereumWalletInfo.setMarketAddress("https://www.cryptopia.co.nz/api/GetMarket/ETH_BTC");
		EthereumWalletInfo.setPage(0);
		walletList.Add(EthereumWalletInfo);

		DogecoinWalletInfo = new WalletInfo("Dogecoin", pos2_x, pos2_y);
		DogecoinWalletInfo.setMarketAddress("https://www.cryptopia.co.nz/api/GetMarket/DOGE_BTC");
		DogecoinWalletInfo.setPage(1);
		walletList.Add(DogecoinWalletInfo);

		pos3_x = pos2_x;
		pos3_y = pos2_y+EthereumWalletInfo.getBGIMG().getHeight()+10;

		BitsendWalletInfo = new WalletInfo("Bitsend", pos3_x, pos3_y);
		BitsendWalletInfo.setMarketAddress("https://www.cryptopia.co.nz/api/GetMarket/BSD_BTC");
		BitsendWalletInfo.setPage(0);
		walletList.Add(BitsendWalletInfo);

		InvestFeedWalletInfo = new WalletInfo("InvestFeed", pos3_x, pos3_y);
		InvestFeedWalletInfo.setMarketAddress("https://www.cryptopia.co.nz/api/GetMarket/IFT_BTC");
		InvestFeedWalletInfo.setPage(1);
		walletList.Add(InvestFeedWalletInfo);

		pos4_x = pos3_x;
		pos4_y = pos3_y+EthereumWalletInfo.getBGIMG().getHeight()+10;

		ReddCoinWalletInfo = new WalletInfo("ReddCoin", pos4_x, pos4_y);
		ReddCoinWalletInfo.setMarketAddress("https://www.cryptopia.co.nz/api/GetMarket/RDD_BTC");
		ReddCoinWalletInfo.setPage(0);
		walletList.Add(ReddCoinWalletInfo);

		VergeWalletInfo = new WalletInfo("Verge", pos4_x, pos4_y);
		VergeWalletInfo.setMarketAddress("https://www.cryptopia.co.nz/api/GetMarket/XVG_BTC");
		VergeWalletInfo.setPage(1);
		walletList.Add(VergeWalletInfo);

		pos5_x = pos4_x;
		pos5_y = pos4_y+EthereumWalletInfo.getBGIMG().getHeight()+10;

		BitcoreWalletInfo = new WalletInfo("Bitcore", pos5_x, pos5_y);
		BitcoreWalletInfo.setMarketAddress("https://www.cryptopia.co.nz/api/GetMarket/BTX_BTC");
		BitcoreWalletInfo.setPage(0);
		walletList.Add(BitcoreWalletInfo);

		PACWalletInfo = new WalletInfo("PAC", pos5_x, pos5_y);
		PACWalletInfo.setMarketAddress("https://www.cryptopia.co.nz/api/GetMarket/PAC_DOGE");
		PACWalletInfo.setPage(1);
		walletList.Add(PACWalletInfo);
		
		// setup the little exclamation icon to be shown on display when we need it.
		Texture img = (Texture)Resources.Load("UI/WalletInfo/noWalletIMG");
		// The legend starts 2 units under the last slot's background and reuses the textures of
		// the per-row no-wallet and low-balance markers.
		noWalletAddressIcon = new UImage(string.Empty, pos5_x, pos5_y+BitcoreWalletInfo.getBGIMG().getHeight()+2.0F, img);
		noWalletAddressIcon.setHidden(true);
		noWalletTB = new UTextBox("noWallet",this.noWalletAddressIcon.getX()+this.noWalletAddressIcon.getWidth()+10.0F, this.noWalletAddressIcon.getY() + 15.0F, 310.0F, 30.0F, string.Empty, false);
		noWalletTB.setHidden(true);
		noWalletTB.setFontColor("#FFFFFF");
		noWalletTB.setFontSize(18);
		noWalletTB.setFocusControl(true);
		noWalletTB.setTextValue("= No Wallet Address on Server");
		
		img = (Texture)Resources.Load("UI/WalletInfo/lowBalanceIMG");
		minBalanceIcon = new UImage(string.Empty, this.noWalletAddressIcon.getX(), this.noWalletAddressIcon.getY()+this.noWalletAddressIcon.getHeight()+2.0F, img);
		minBalanceIcon.setHidden(true);
		minBalanceTB = new UTextBox("noWallet",this.minBalanceIcon.getX()+this.minBalanceIcon.getWidth()+10.0F, this.minBalanceIcon.getY() + 15.0F, 310.0F, 30.0F, string.Empty, false);
		minBalanceTB.setHidden(true);
		minBalanceTB.setFontColor("#FFFFFF");
		minBalanceTB.setFontSize(18);
		minBalanceTB.setFocusControl(true);
		minBalanceTB.setTextValue("= Minimum withdraw not met");
		
		img = (Texture)Resources.Load("UI/downloadWalletBTN");
		// The download button sits 300 to the right of the minimum-balance caption and 45 above
		// it, beside the legend.
		walletDLBTN = new UButton(string.Empty, minBalanceTB.getX()+300.0F, this.minBalanceTB.getY()-45.0F, img.width/3, img.height, false, img, new GUIStyle());
		walletDLBTN.setHidden(true);
	}
	
	public void setHidden(bool b){
		// this sets the visibility of the wallet info.
		BitcoinWalletInfo.setHidden(b);
		EthereumWalletInfo.setHidden(b);
		BitsendWalletInfo.setHidden(b);
		ReddCoinWalletInfo.setHidden(b);
		BitcoreWalletInfo.setHidden(b);
		DigibyteWalletInfo.setHidden(b);
		DogecoinWalletInfo.setHidden(b);
		InvestFeedWalletInfo.setHidden(b);
		VergeWalletInfo.setHidden(b);
		PACWalletInfo.setHidden(b);
		noWalletAddressIcon.setHidden(b);
		minBalanceIcon.setHidden(b);
		noWalletTB.setHidden(b);
		minBalanceTB.setHidden(b);
		walletDLBTN.setHidden(b);
		// Stored after the controls are changed, so isHidden reports the state that was last
		// applied.
		hidden = b;
	}
	
	/// <summary>
	/// Lets each row flag itself as needing an update when its address text differs from the server
	/// address, then opens an external store page for a wallet app when the download button
	/// registers a single click.
	/// </summary>
	public void update(){
		// updating the wallets.
		foreach(WalletInfo a in walletList){
			a.update();
		}
		if(this.walletDLBTN.getSingleClick()){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.coinomi.wallet");
		}
	}
	
	public void loadAddresses(string walletType, string walletAddress){
		// load the addressed stored on the server.
		foreach(WalletInfo info in walletList){
			// Matches on the exact, case-sensitive coin name, such as DigiByte; an unknown name
			// changes nothing, and a repeat call overwrites the earlier address.
			if(string.Compare(walletType, info.getWalletType()) == 0){
				info.setAddress(walletAddress);
				info.setAddressLoaded(true);
			}
		}
	}

	public bool isHidden(){
		// are the wallet info visible?
		return hidden;
	}
	
	public void render(){
		// render the wallet info.
		foreach(WalletInfo a in walletList){
			if(a.getPage() == this.page){
				a.render ();
			}
		}
		// The legend and download button are drawn on every call, whichever page is active.
		noWalletAddressIcon.render();
		minBalanceIcon.render();
		noWalletTB.render();
		minBalanceTB.render();
		walletDLBTN.render (0.0F, 0.0F);
	}
	
	/// <summary>
	/// btcholder is the chip total expressed in BTC: 3000 chips at 0.01 gives 30, and with a
	/// Bitcoin market value of 10000 that becomes 0.003. Bitcoin shows this value directly with
	/// eight decimals, while each other row divides it again by its own market value, so Ethereum
	/// at 0.05 would show 0.06.
	/// </summary>
	public void setWalletValues(int numChips, double chipValue){
		// set the virtual coin balances.
		double marketValue = BitcoinWalletInfo.getMarketValue();
		// With the Bitcoin market value still 0, this double division yields Infinity, or NaN when
		// numChips is 0, rather than throwing.
		double btcholder = ((chipValue*numChips)/marketValue);
		BitcoinWalletInfo.setCoinBalance(numChips, btcholder, true);
		EthereumWalletInfo.setCoinBalance(numChips, btcholder, false);
		BitsendWalletInfo.setCoinBalance(numChips, btcholder, false);
		ReddCoinWalletInfo.setCoinBalance(numChips, btcholder, false);
		BitcoreWalletInfo.setCoinBalance(numChips, btcholder, false);
		DigibyteWalletInfo.setCoinBalance(numChips, btcholder, false);
		DogecoinWalletInfo.setCoinBalance(numChips, btcholder, false);
		// PAC's market is quoted in DOGE, so the total is divided by both the Dogecoin and Bitcoin
		// values before PAC divides by its own; with values of 0.0000003 and 10000, a total of 30
		// becomes 10000.
		double btcDogeholder = ((chipValue*numChips)/(DogecoinWalletInfo.getMarketValue() * BitcoinWalletInfo.getMarketValue()));
		InvestFeedWalletInfo.setCoinBalance(numChips, btcholder, false);
		VergeWalletInfo.setCoinBalance(numChips, btcholder, false);
		PACWalletInfo.setCoinBalance(numChips, btcDogeholder, false);
	}
}
