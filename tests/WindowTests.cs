/*
 * Drives a Table through scripted clicks, key presses and waits, then checks which UI elements and
 * lines it shows for the rules, payouts and recent-withdrawal windows. Each test creates its own
 * Table in a using block, so it is disposed even when an assertion fails.
 */
using System.Linq;
using Xunit;

// The windows behind the bottom buttons, and the ways to close them.
public class WindowTests
{
    /// <summary>
    /// Each constant is a command string for Table.Run, with the numbers as x y positions of the
    /// buttons.
    /// </summary>
    const string Rules = "click 35 989", Recent = "click 120 989", Payouts = "click 205 989", Close = "click 570 30";

    [Fact]
    public void RulesButtonShowsTheRulesAndHidesThemOnASecondClick()
    {
        using (Table t = new Table())
        {
            t.Run(Rules);
            Assert.True(t.Shows("UI/rulesBG"));
            t.Run(Rules);
            Assert.False(t.Shows("UI/rulesBG"));
        }
    }

    [Fact]
    public void PayoutsShowTheServersPotsOrAnErrorWhenTheServerFails()
    {
        using (Table t = new Table())
        {
            t.Run(Payouts);
            Assert.True(t.Shows("UI/PayoutsBG"));
            // Keeps only label lines ending in " chips." and takes the sixth space-separated word
            // as the pot, which must match the server's pots in reverse order.
            string[] pots = t.Lines("label").Where(l => l.EndsWith(" chips.")).Select(l => l.Split(' ')[5]).ToArray();
            Assert.Equal(t.Server.Pots.Reverse().Select(p => p.ToString()), pots);

            // The second click closes the window, so the third reopens it after the server stops
            // and the fetch fails; nine labels must then show the error text.
            t.Run(Payouts);
            t.Server.Stop();
            t.Run(Payouts);
            Assert.Equal(9, t.Lines("label").Count(l => l.EndsWith(" error... chips.")));
        }
    }

    [Fact]
    public void RecentWithdrawalsShowFiveRowsAndTheViewButtonOpensTheExplorer()
    {
        using (Table t = new Table())
        {
            t.Run(Recent);
            foreach (string w in t.Server.Withdrawals.Take(5))
            {
                // Each withdrawal record has four '%'-separated fields: amount, logo name, and two
                // more shown as plain text.
                string[] f = w.Split('%');
                Assert.True(t.Shows(f[0] + " Chips --> "), w);
                Assert.True(t.Shows("UI/processedWithdraws/logo/" + f[1]), w);
                Assert.True(t.Shows(f[2]), w);
                Assert.True(t.Shows(f[3]), w);
            }
            // The third field of the first record is the address that the explorer URL must carry.
            string address = t.Server.Withdrawals[0].Split('%')[2];
            Assert.Contains("open URL https://dogechain.info/address/" + address, t.Run("click 465 285"));
        }
    }

    [Fact]
    public void CloseShutsTheWindowAndBringsBackTheButtonsAndTheReferralAd()
    {
        using (Table t = new Table())
        {
            t.Run(Rules);
            Assert.DoesNotContain("UI/CustomAds/KuCoin/", t.Screen);
            t.Run(Close);
            Assert.False(t.Shows("UI/rulesBG"));
            Assert.False(t.Shows("UI/closeBTN"));
            Assert.Contains("button 0 810 70 70 UI/rulesBTN", t.Screen);
            Assert.Contains("button 0 904 600 120 UI/CustomAds/KuCoin/", t.Screen);
            Assert.True(t.Shows("UI/CustomAds/KuCoin/kuCoinBTN"));
        }
    }

    [Fact]
    public void EscapeClosesTheWindowThenAsksToQuitWhereNoStaysAndYesQuits()
    {
        using (Table t = new Table())
        {
            // Run takes several commands and runs them in order.
            t.Run(Rules, "key Escape");
            Assert.False(t.Shows("UI/rulesBG"));
            Assert.False(t.Shows("UI/QuitPanel/quitBG"));

            t.Run("key Escape");
            Assert.True(t.Shows("UI/QuitPanel/quitBG"));
            t.Run("click 368 557");
            Assert.False(t.Shows("UI/QuitPanel/quitBG"));
            Assert.False(UnityEngine.Engine.Quitting);

            t.Run("key Escape", "click 179 557");
            Assert.True(UnityEngine.Engine.Quitting);
        }
    }

    [Fact]
    public void ASecondClickWithinHalfASecondIsADoubleClickAndLeavesTheWindowAsItIs()
    {
        using (Table t = new Table())
        {
            for (int i = 0; i < 2; i++)
            {
                // Pressing the engine directly, with no wait between the two clicks, keeps the
                // second click inside the double-click window.
                UnityEngine.Engine.Press(35, 989);
                UnityEngine.Engine.Release();
            }
            t.Run("wait 0.2");
            Assert.True(t.Shows("UI/rulesBG"));
        }
    }
}
