using System.Linq;
using Xunit;

// What the player sees when the server is newer, away at the start, or gone before a deal.
public class ServerTroubleTests
{
    /// <summary>
    /// The retry button, shared by the connection-failed and deal-failed popups.
    /// </summary>
    const string Retry = "click 300 513";

    [Fact]
    public void ANewerServerShowsTheWrongVersionScreenWhoseButtonOpensTheStore()
    {
        using (Table t = new Table())
        {
            // 1.24 brings the wrong-version screen at the next start and 1.23 below does not, so
            // the check is made as the game starts.
            t.Server.Version = "1.24";
            t.Restart();
            Assert.True(t.Shows("UI/Popup/wrongVersion"));
            Assert.False(t.Shows("UI/rulesBTN"));
            Assert.Contains("open URL https://play.google.com/store/apps/details?id=", t.Run("click 300 640"));

            t.Server.Version = "1.23";
            t.Restart();
            Assert.False(t.Shows("UI/Popup/wrongVersion"));
        }
    }

    [Fact]
    public void WithNoServerAtTheStartRetryLoadsEverythingOnceItIsUp()
    {
        using (Table t = new Table(serverUp: false))
        {
            Assert.True(t.Shows("UI/Popup/ConnectionFailed"));
            Assert.True(t.Shows("UI/Popup/retryBTN"));
            Assert.True(t.Shows("00000000 chips"));
            // Put in while the server is down. Seeing this address after the retry shows that the
            // retry loaded the wallets afresh.
            t.Device.Wallets["Bitcoin"] = "1AfterRetry";

            t.Server.Start(t.Port);
            t.Run(Retry);
            Assert.False(t.Shows("UI/Popup/ConnectionFailed"));
            Assert.True(t.Shows("00005000 chips"));
            Assert.True(t.Shows("UI/newMessage"));
            Assert.Contains("DealBTN_GO DealBTN_up", t.Screen);

            t.Run("click 375 989");
            Assert.True(t.Shows("1AfterRetry"));
            Assert.True(t.Shows("BTC: 0.00010000"));
        }
    }

    [Fact]
    public void ADealWithNoAnswerShowsTheDealFailedPopupThatRetryCloses()
    {
        using (Table t = new Table())
        {
            // With the server gone the deal's request fails, and the popup is up within the
            // two-second wait.
            t.Server.Stop();
            t.Run("click 300 512", "wait 2");
            Assert.True(t.Shows("UI/Popup/dealButtonClickFailedBG"));
            t.Run(Retry);
            Assert.False(t.Shows("UI/Popup/dealButtonClickFailedBG"));
            Assert.False(t.Shows("UI/Popup/retryBTN"));
        }
    }

    [Fact]
    public void AFailedDrawIsNotDrawnLaterAndTheNextDealBringsTheServersHand()
    {
        using (Table t = new Table())
        {
            t.Run("click 300 512", "wait 2");
            t.Server.Stop();
            // The draw fails against the stopped server, and the retry closes its popup.
            t.Run("click 300 512", "wait 2", Retry);
            // A fresh server on the same port. The cards then match its hand for the device, so
            // the press after the retry started a new deal rather than finishing the failed draw.
            GameServer back = new GameServer();
            try
            {
                back.Start(t.Port);
                t.Run("click 300 512", "wait 3");
                Assert.Equal(back.DeviceOf(t.DeviceId).Hand.Select(TableGameTests.Sheet), t.Cards);
                Assert.Contains("DealBTN_GO DealBTN_up", t.Screen);
            }
            finally { back.Stop(); }
        }
    }
}
