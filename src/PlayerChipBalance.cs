/*
 * Keeps a running chip count and shows it next to a chip icon. updateBalance adds a delta to the
 * count and rewrites the text as the zero-padded count followed by " chips".
 */
using UnityEngine;

/// <summary>
/// Chip icon plus balance text padded to eight digits.
/// </summary>
public class PlayerChipBalance {
	UImage icon;
	UTextBox balance;

	//RUNNING CHIP COUNT
	int chipCount;

	public PlayerChipBalance(){

		Texture t = Resources.Load<Texture> ("UI/ChipBalance/icon");
		this.icon = new UImage (string.Empty, 0, 0, t);

		// The text box starts 10 units to the right of the icon.
		this.balance = new UTextBox (string.Empty, icon.getWidth() + 10, 0, 200, 35, "0000", false);
		this.balance.setTextValue ("00000000 chips");
		this.balance.setFontColor ("#FFFFFF");
		this.balance.setFontSize (35);
		this.balance.setFocusControl (true);
		this.balance.showBorders (false);
	}

	public void setBalance(string s){
		this.balance.setTextValue (s);
	}

	public void resetChips(){
		this.chipCount = 0;

		string zeroes = getLeadingZeroes(chipCount);

		this.balance.setTextValue (zeroes + chipCount + " chips");
	}

	public void updateChipCount(int c){
		// Changes only the count; the shown text updates when updateBalance or resetChips runs.
		this.chipCount = chipCount + c;
	}

	public void updateBalance(int chips){
		updateChipCount (chips);
		//DETERMINE THE AMOUNT OF ZEROES NEEDED
		string zeroes = getLeadingZeroes(this.chipCount);

		this.balance.setTextValue (zeroes + this.chipCount + " chips");

	}

	//DETERMINE THE AMMOUNT OF LEADING ZEROS BASED ON CHIP AMMOUNT
	private string getLeadingZeroes(int chips){
		const int MAX_DISPLAY_THRESH = 10000000;
		const int MAX_WALLET_THRESH = 1000000;
		const int CHIP_THRESH_SIX = 100000;
		const int CHIP_THRESH_FIVE = 10000;
		const int CHIP_THRESH_FOUR = 1000;
		const int CHIP_THRESH_THREE = 100;
		const int CHIP_THRESH_TWO = 10;

		if (chips >= MAX_DISPLAY_THRESH) {
			return string.Empty;
		}
		if (chips >= MAX_WALLET_THRESH) {
			return "0";
		}
		if (chips >= CHIP_THRESH_SIX) {
			return "00";
		}
		if (chips >= CHIP_THRESH_FIVE) {
			return "000";
		}
		if (chips >= CHIP_THRESH_FOUR) {
			return "0000";
		}
		if (chips >= CHIP_THRESH_THREE) {
			return "00000";
		}
		if (chips >= CHIP_THRESH_TWO) {
			return "000000";
		}
		return "0000000";
	}

	public int getChipCount(){
		return this.chipCount;
	}

	void Update () {

	}

	public void render(){
		icon.render ();
		balance.render ();
	}
}
