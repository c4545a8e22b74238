/*
 * Checks the first start: the connecting label, then the table and balance once the server
 * answers, then the EULA and privacy popups, each of which stays until accepted. A second test
 * runs a start under a comma-decimal culture.
 */
using System.Globalization;
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTableBalancePatchNotesAndThePopupsUntilAccepted()
    {
        using (Table t = new Table(accepted: false))
        {
            // The Table's constructor already waited through one start. Making the scene again
            // without waiting catches the connecting label while the requests are still out.
            Player.MakeScene();
            t.Run("wait 0.3");
            Assert.Contains(t.Lines("label"), l => l.Contains(" Connecting."));
            Assert.False(t.Shows("DealBTN_up"));

            t.Run("wait 1");
            Assert.Contains("sprite 0 0 600 1024 backgroundGO background", t.Screen);
            // cardSpriteSheet_52 lies past the faces that TableGameTests.Sheet maps to 0 to 51.
            Assert.Equal(Enumerable.Repeat("cardSpriteSheet_52", 5), t.Cards);
            // Five card backs side by side, each the size of its art.
            Assert.Contains("sprite 9 181 110 150 cardGO cardSpriteSheet_52", t.Screen);
            // The left edges run 118 apart: 9 + 4 * 118 = 481. Also, 9 + 55 = 64 is the first
            // card's centre in TableGameTests.
            Assert.Contains("sprite 481 181 110 150 cardGO cardSpriteSheet_52", t.Screen);
            Assert.Contains(t.Lines("sprite"), l => l.Contains("DealBTN_GO DealBTN_up"));
            Assert.True(t.Shows("00005000 chips"));
            Assert.DoesNotContain(t.Lines("label"), l => l.Contains(" Connecting."));
            foreach (string b in new[] { "rulesBTN", "bestHandBTN", "topCardGameBTN", "faqBTN", "walletBTN", "messageBTN" })
                Assert.True(t.Shows("UI/" + b), b);
            Assert.Contains(t.Lines("label"), l => l.EndsWith(t.Server.PatchNotes));
            Assert.True(t.Shows("UI/EulaBG"));

            t.Run("click 300 800");
            Assert.True(t.Device.Eula);
            Assert.False(t.Device.Privacy);
            Assert.False(t.Shows("UI/EulaBG"));
            Assert.True(t.Shows("UI/privacyBG"));

            t.Run("click 300 800");
            Assert.True(t.Device.Privacy);
            Assert.False(t.Shows("UI/privacyBG"));

            t.Restart();
            Assert.True(t.Shows("00005000 chips"));
            Assert.False(t.Shows("UI/EulaBG") || t.Shows("UI/privacyBG"));
        }
    }

    [Fact]
    public void ADeviceThatWritesDecimalCommasReadsTheServersDecimalPoints()
    {
        using (Table t = new Table())
        {
            Player.MakeScene();
            // Set after the scene is made but before its requests are answered, so the server's
            // replies are read under de-DE.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            t.Run("wait 1.5");
            Assert.False(t.Shows("UI/Popup/wrongVersion"));
            t.Run("click 375 989");
            Assert.True(t.Shows("BTC: 0,00010000"));
        }
    }
}
