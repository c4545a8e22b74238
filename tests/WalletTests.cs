/*
 * Opens the wallet screen and finds each coin's row by the y of its BGBar texture. It checks the
 * balances, marks and buttons inside that row, the addresses stored on the server and the
 * withdrawals the server records. Devices start with 5000 chips and no wallets unless a test
 * stores some on the server and restarts.
 */
using System.Linq;
using Xunit;

// The wallet screen: balances per coin, saving an address, withdrawing.
public class WalletTests
{
    const string Wallets = "click 375 989", NextPage = "click 490 850", PreviousPage = "click 127 850";

    /// <summary>
    /// Single fails unless exactly one bar for the coin is on screen, so the coin must be on the
    /// current page.
    /// </summary>
    static string Row(Table t, string coin) { return t.Lines("texture").Single(l => l.EndsWith("UI/WalletInfo/" + coin + "BGBar")); }

    static int RowY(Table t, string coin) { return int.Parse(Row(t, coin).Split(' ')[2]); }

    static bool RowShows(Table t, string coin, string what)
    {
        int y = RowY(t, coin);
        // A line counts when it ends with the text and its y lies strictly between the bar's y and
        // 100 past it. EndsWith is tested first, so only matching lines have field 2 parsed.
        return t.Screen.Split('\n').Any(l => l.EndsWith(what) && int.Parse(l.Split(' ')[2]) > y && int.Parse(l.Split(' ')[2]) < y + 100);
    }

    [Fact]
    public void WalletsShowTenCoinsOnTwoPagesWithBalancesAndMarks()
    {
        using (Table t = new Table())
        {
            lock (t.Server) t.Device.Wallets["Bitcoin"] = "1BitcoinAddr";
            t.Restart();
            t.Run(Wallets);
            Assert.True(t.Shows("0"));
            Assert.Equal(new[] { "Bitcoin", "Ethereum", "Bitsend", "ReddCoin", "Bitcore" }, t.Lines("texture").Where(l => l.EndsWith("BGBar")).Select(l => l.Split('/').Last().Replace("BGBar", "")));
            // 5000 chips at 0.001 USD with BTC at 50000 USD.
            Assert.True(t.Shows("BTC: 0.00010000"));
            // 5 USD of chips give 0.002 ETH, which prices ETH at 2500 USD.
            Assert.True(t.Shows("ETH: 0.00200000"));
            Assert.True(t.Shows("1BitcoinAddr"));
            Assert.False(RowShows(t, "Bitcoin", "UI/WalletInfo/noWalletIMG"));
            // Bitcoin has an address but too little balance; Ethereum has no address.
            Assert.True(RowShows(t, "Bitcoin", "UI/WalletInfo/lowBalanceIMG"));
            Assert.True(RowShows(t, "Ethereum", "UI/WalletInfo/noWalletIMG"));
            Assert.False(RowShows(t, "Bitsend", "UI/WalletInfo/lowBalanceIMG"));

            t.Run(NextPage);
            Assert.True(t.Shows("1"));
            Assert.Equal(new[] { "DigiByte", "Dogecoin", "InvestFeed", "Verge", "PAC" }, t.Lines("texture").Where(l => l.EndsWith("BGBar")).Select(l => l.Split('/').Last().Replace("BGBar", "")));
            // 50 DOGE for 5 USD prices DOGE at 0.1 USD.
            Assert.True(t.Shows("DOGE: 50.000"));
            // PAC is priced in DOGE: 50 DOGE at 0.01 DOGE a PAC.
            Assert.True(t.Shows("PAC: 5000.000"));
            // Next on the last page keeps page 1.
            t.Run(NextPage);
            Assert.True(t.Shows("1"));
            t.Run(PreviousPage);
            Assert.True(t.Shows("BTC: 0.00010000"));

            Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.coinomi.wallet", t.Run("click 480 744"));
        }
    }

    [Fact]
    public void ATypedAddressIsSavedToTheServerAndShownAtTheNextStart()
    {
        using (Table t = new Table())
        {
            t.Run(Wallets, NextPage);
            Assert.False(t.Shows("UI/WalletInfo/saveBTN"));
            // The click at 300 310 opens Dogecoin's address box. After typing, the save button
            // appears and the right arrow is hidden.
            t.Run("click 300 310", "type DTypedAddress7", "wait 0.2");
            Assert.True(t.Shows("UI/WalletInfo/saveBTN"));
            Assert.False(t.Shows("UI/rightArrow"));

            t.Run("click 300 845");
            Assert.Equal("DTypedAddress7", t.Device.Wallets.Single(w => w.Key == "Dogecoin").Value);
            // The device held no address before, so the save adds exactly this one.
            Assert.Single(t.Device.Wallets);
            Assert.False(t.Shows("UI/WalletInfo/saveBTN"));

            t.Restart();
            t.Run(Wallets, NextPage);
            Assert.True(t.Shows("DTypedAddress7"));
            Assert.False(RowShows(t, "Dogecoin", "UI/WalletInfo/noWalletIMG"));
        }
    }

    [Fact]
    public void AnAddressBoxOverTheDealButtonTakesTheAddressAndDealsNoHand()
    {
        using (Table t = new Table())
        {
            t.Run(Wallets, NextPage);
            // The address box at 300 530 sits over the deal button at 300 512. Typing into it and
            // saving at 300 845 stores Verge's address, and neither click deals a hand.
            string printed = t.Run("click 300 530", "type DVergeRow4", "wait 0.2", "click 300 845");
            Assert.Equal("DVergeRow4", t.Device.Wallets["Verge"]);
            Assert.DoesNotContain("ad: AdMob banner", printed);
            Assert.All(t.Cards, c => Assert.Equal("cardSpriteSheet_52", c));
        }
    }

    [Fact]
    public void WithdrawAsksForConfirmationThenEmptiesTheBalanceAndAddsAMessage()
    {
        using (Table t = new Table())
        {
            lock (t.Server)
            {
                t.Device.Wallets["Dogecoin"] = "DWithdrawTo1";
                t.Device.Wallets["Bitcoin"] = "1WithdrawTo1";
            }
            t.Restart();
            t.Run(Wallets);
            // 0.0001 BTC is short of Bitcoin's minimum.
            Assert.False(RowShows(t, "Bitcoin", "UI/WalletInfo/withdraw"));
            t.Run(NextPage);
            Assert.True(RowShows(t, "Dogecoin", "UI/WalletInfo/withdraw"));

            // Dogecoin's withdraw button on page 1.
            t.Run("click 453 348");
            Assert.True(t.Shows("Please confirm that you wish to withdraw 5000 chips to:"));
            Assert.True(t.Shows("DWithdrawTo1"));
            Assert.Equal(5000, t.Device.Balance);

            t.Run("click 300 560", "wait 0.5");
            // The server logs a withdrawal as chips, coin and address joined by %, with more
            // after.
            Assert.StartsWith("5000%Dogecoin%DWithdrawTo1%", t.Server.Withdrawals[0]);
            Assert.Equal(0, t.Device.Balance);
            Assert.True(t.Shows("00000000 chips"));
            Assert.True(t.Shows("UI/newMessage"));
            // Messages share the page number with the wallets.
            t.Run(Wallets, PreviousPage, "click 475 989");
            Assert.True(t.Shows("Withdrawal requested"));
        }
    }

    [Fact]
    public void FewerThanThreeThousandChipsShowNoWithdrawButtonEvenAtTheCoinsMinimum()
    {
        using (Table t = new Table())
        {
            lock (t.Server)
            {
                t.Device.Wallets["Dogecoin"] = "DFewChips1";
                // 2000 chips come to 20 DOGE, Dogecoin's minimum.
                t.Device.Balance = 2000;
            }
            t.Restart();
            t.Run(Wallets, NextPage);
            Assert.True(t.Shows("DOGE: 20.000"));
            // 20 DOGE meets Dogecoin's minimum, but 2000 chips is under 3000, so the row shows the
            // low-balance mark and no button.
            Assert.False(RowShows(t, "Dogecoin", "UI/WalletInfo/withdraw"));
            Assert.True(RowShows(t, "Dogecoin", "UI/WalletInfo/lowBalanceIMG"));
        }
    }
}
