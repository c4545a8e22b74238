/*
 * Holds five slots for processed withdrawals. setProcessWithdrawInfos splits a string into
 * '|'-separated records with '%'-separated fields for chips, coin, address and date, and each
 * record's slot index sets its row position. render, update and setHidden skip any slot that is
 * still null.
 */
using UnityEngine;

public class ProcessWithdrawHolder {

	ProcessWithdrawInfo[] pwIs;

	public ProcessWithdrawHolder(){
		this.pwIs = new ProcessWithdrawInfo[5];
	}


	public void setProcessWithdrawInfos(string s){
		string[] p = s.Split ('|');
		// Expects at least five records with four fields each. A short input throws
		// IndexOutOfRangeException, and the slots filled before the failure keep their new
		// entries.
		for (int i = 0; i < this.pwIs.Length; i++) {
			string[] inner = p[i].Split ('%');

			string chips = inner [0];
			string coin = inner [1];
			string wAddress = inner [2];
			string date = inner [3];
			this.pwIs [i] = new ProcessWithdrawInfo (i, coin, chips, wAddress, date);
		
		}
	}

	public void render(){
		for (int i = 0; i < this.pwIs.Length; i++) {
			if (this.pwIs [i] != null) {
				this.pwIs [i].render ();
			}
		}
	}

	public void update(){
		for (int i = 0; i < this.pwIs.Length; i++) {
			if (this.pwIs [i] != null) {
				this.pwIs [i].update ();
			}
		}
	}

	public void setHidden(bool b){
		for (int i = 0; i < this.pwIs.Length; i++) {
			if (this.pwIs [i] != null) {
				this.pwIs [i].setHidden(b);
			}
		}
	}
}
