using System.Linq;
using UnityEngine;
using Xunit;

// Deal, hold or discard, draw, and what comes with the deal button: banner, interstitials, heat map.
public class TableGameTests
{
    const string Deal = "click 300 512";
    /// <summary>
    /// Centres of the five cards, 118 apart; a click at x - 34 lands on a card.
    /// </summary>
    static readonly int[] CardX = { 64, 182, 300, 418, 536 };

    public static string Sheet(string card)
    {
        string[] vs = { "A", "K", "Q", "J", "10", "9", "8", "7", "6", "5", "4", "3", "2" };
        string[] v = card.Split(':');
        // A card is rank:suit, with suits C, S, D, H in blocks of 13 and ranks from A down to 2.
        // J:D gives 2 * 13 + 3 = 29, so cardSpriteSheet_29.
        return "cardSpriteSheet_" + ("CSDH".IndexOf(v[1]) * 13 + System.Array.IndexOf(vs, v[0]));
    }

    [Fact]
    public void DealBringsTheServersHandAndABannerWhileTheButtonGoesDownWhenPressed()
    {
        using (Table t = new Table())
        {
            Engine.Press(300, 512);
            Assert.Contains("DealBTN_GO DealBTN_down", t.Screen);
            t.Run();
            Engine.Release();
            string printed = t.Run("wait 3");
            Assert.Contains("ad: AdMob banner", printed);
            Assert.Equal(t.Device.Hand.Select(Sheet), t.Cards);
            Assert.Contains("DealBTN_GO DealBTN_up", t.Screen);
        }
    }

    [Fact]
    public void CardsToggleBetweenDiscardAndKeepOnlyBetweenDealAndDraw()
    {
        using (Table t = new Table())
        {
            // Before any deal, a clicked card stays a back.
            t.Run("click 30 200");
            Assert.Equal("cardSpriteSheet_52", t.Cards[0]);

            t.Run(Deal, "wait 2");
            string first = t.Cards[0];
            t.Run("click 30 200");
            Assert.Equal(first.Replace("card", "discard"), t.Cards[0]);
            t.Run("click 30 200");
            Assert.Equal(first, t.Cards[0]);

            t.Run(Deal, "wait 2");
            string drawn = t.Cards[0];
            t.Run("click 30 200");
            Assert.Equal(drawn, t.Cards[0]);
        }
    }

    [Fact]
    public void DrawKeepsHeldCardsReplacesDiscardsAndOffersANewGame()
    {
        using (Table t = new Table())
        {
            t.Run(Deal, "wait 2");
            string[] dealt = t.Cards;
            // The three cards go on top of the deck, so the three discards are replaced by A:H,
            // K:H and Q:H in order from the left.
            lock (t.Server) t.Device.Deck.InsertRange(0, new[] { "A:H", "K:H", "Q:H" });
            // Keep cards 2 and 4, discard the others.
            t.Run("click 30 200", "click 266 200", "click 502 200");
            t.Run(Deal, "wait 2");
            Assert.Equal(new[] { Sheet("A:H"), dealt[1], Sheet("K:H"), dealt[3], Sheet("Q:H") }, t.Cards);
            Assert.Contains("DealBTN_GO NewGameBTN_up", t.Screen);

            t.Run(Deal, "wait 2");
            Assert.Contains("DealBTN_GO DealBTN_up", t.Screen);
            Assert.Equal(t.Device.Hand.Select(Sheet), t.Cards);
        }
    }

    [Fact]
    public void AWinningDrawShowsARisingPayAndAddsItToTheBalance()
    {
        using (Table t = new Table())
        {
            t.Run(Deal, "wait 2");
            lock (t.Server) t.Device.Deck.InsertRange(0, new[] { "J:C", "J:D", "3:S", "5:H", "8:C" });
            foreach (int x in CardX) t.Run("click " + (x - 34) + " 200");
            t.Run(Deal, "wait 1.5");
            string pay = t.Lines("label").Single(l => l.EndsWith(" + 25"));
            t.Run("wait 0.5");
            string later = t.Lines("label").Single(l => l.EndsWith(" + 25"));
            // The label's y, read from field 2 as in the countdown label at 335 660, must grow
            // between the two looks.
            Assert.True(int.Parse(later.Split(' ')[2]) > int.Parse(pay.Split(' ')[2]));
            Assert.True(t.Shows("00005025 chips"));
            Assert.Equal(5025, t.Device.Balance);
        }
    }

    [Fact]
    public void EveryFourthDealShowsAnInterstitialAndAClosedAdMobOnePaysAHundredChips()
    {
        using (Table t = new Table())
        {
            bool admob = false;
            // Rounds of four games go on until the admob kind of interstitial appears, at most ten
            // rounds. Each game is a deal press and a draw press, and only the fourth deal of a
            // round shows an interstitial of either kind.
            for (int round = 0; round < 10 && !admob; round++)
            {
                for (int game = 1; game <= 4; game++)
                {
                    int before = t.Device.Balance;
                    string printed = t.Run(Deal, "wait 2");
                    bool shown = printed.Contains("ad: AdMob interstitial shown") || printed.Contains("ad: Chartboost interstitial");
                    Assert.Equal(game == 4, shown);
                    admob = printed.Contains("ad: AdMob interstitial shown");
                    // When admob is set, 100 chips are added; the other interstitial kind leaves
                    // the balance as it was.
                    Assert.Equal(admob ? before + 100 : before, t.Device.Balance);
                    t.Run(Deal, "wait 2");
                }
            }
            Assert.True(admob);
        }
    }

    [Fact]
    public void FivePressesOnTheDealButtonSendTheTouchPoints()
    {
        using (Table t = new Table())
        {
            // Four presses, alternating deal and draw, send nothing yet.
            for (int i = 0; i < 4; i++) t.Run(Deal, "wait 2");
            Assert.Empty(t.Device.HeatMaps);
            t.Run(Deal, "wait 2");
            // Each press adds its point as x:y followed by |, and all five go in one record.
            Assert.Equal("300:512|300:512|300:512|300:512|300:512|", t.Device.HeatMaps.Single());
        }
    }
}
