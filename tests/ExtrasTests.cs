using System;
using System.Linq;
using Xunit;

// Messages, the reward video and the sponsor's referral ad.
public class ExtrasTests
{
    const string RewardButton = "click 300 685", Icon = "click 440 667";

    [Fact]
    public void ReadingTheUnreadMessageOpensItAndClearsTheNewMark()
    {
        using (Table t = new Table())
        {
            // Single throws unless the device holds exactly one unread message, so the test also
            // depends on the server starting it with exactly one.
            GameServer.Message unread = t.Device.Messages.Single(m => !m.Viewed);
            Assert.True(t.Shows("UI/newMessage"));
            t.Run("click 475 989");
            foreach (GameServer.Message m in t.Device.Messages)
            {
                Assert.True(t.Shows(m.Title));
                Assert.True(t.Shows(m.Date));
            }
            t.Run("click 440 330", "wait 0.5");
            Assert.True(t.Shows(unread.Title));
            Assert.True(t.Shows(unread.Body));
            Assert.True(unread.Viewed);
            Assert.False(t.Shows("UI/newMessage"));
        }
    }

    [Fact]
    public void MessagesKeepThePageArrowsThatTheWalletsLeftOnPageOne()
    {
        using (Table t = new Table())
        {
            t.Run("click 375 989", "click 490 850", "click 475 989");
            Assert.True(t.Shows("UI/leftArrow"));
            Assert.True(t.Shows("1"));
            // The wallet screen was left on page 1, and the message list keeps that page, which
            // holds none of the device's messages. Going back to page 0 shows them all.
            Assert.False(t.Device.Messages.Any(m => t.Shows(m.Title)));
            t.Run("click 127 850");
            Assert.True(t.Shows("0"));
            Assert.True(t.Device.Messages.All(m => t.Shows(m.Title)));
        }
    }

    /// <summary>
    /// Reads the countdown label at 335 660 as seconds. Its last word is mm:ss, so 14:59 gives 14 *
    /// 60 + 59 = 899.
    /// </summary>
    static int Timer(Table t)
    {
        string[] mmss = t.Lines("label").Single(l => l.StartsWith("label 335 660 ")).Split(' ').Last().Split(':');
        return int.Parse(mmss[0]) * 60 + int.Parse(mmss[1]);
    }

    [Fact]
    public void ARewardVideoPaysTwentyFiveChipsAndStartsTheCountdown()
    {
        using (Table t = new Table())
        {
            t.Run(RewardButton);
            Assert.True(t.Shows("UI/Popup/rewardBG"));
            t.Run("click 420 455");
            Assert.False(t.Shows("UI/Popup/rewardBG"));

            t.Run(RewardButton);
            string printed = t.Run("click 180 455");
            Assert.Contains("ad: Chartboost rewarded video", printed);
            Assert.Contains(t.Lines("label"), l => l.EndsWith(" + 25"));
            // This is the 5000 starting chips plus the 25-chip reward, shown as an eight-digit
            // number.
            Assert.True(t.Shows("00005025 chips"));
            Assert.Equal(5025, t.Device.Balance);
            Assert.True(DateTime.Now - t.Device.LastReward < TimeSpan.FromMinutes(1));
            Assert.False(t.Shows("UI/rewardVideoBTN"));
            Assert.True(t.Shows("UI/Popup/nextRewardBG"));
            t.Run("wait 0.5");
            Assert.True(t.Shows("14:59"));
            t.Run("wait 60");
            // Each tick waits a second and then a frame.
            int left = Timer(t);
            // The countdown starts at 900 s (15:00). After 60.5 s of waits, at most 61 s can have
            // ticked, and ticks that run slower than one a second leave up to 845.
            Assert.InRange(left, 900 - 61, 900 - 55);

            // Moving the last reward five minutes back leaves 15 - 5 = 10 minutes. After the
            // restart the countdown reads at most 600 s and no reward button shows.
            lock (t.Server) t.Device.LastReward = DateTime.Now.AddMinutes(-5);
            t.Restart();
            t.Run("wait 0.5");
            Assert.InRange(Timer(t), 600 - 3, 600);
            Assert.False(t.Shows("UI/rewardVideoBTN"));
        }
    }

    [Fact]
    public void TheReferralAdAlternatesOpensItsUrlAndStoresATypedCode()
    {
        using (Table t = new Table())
        {
            lock (t.Server) t.Device.Referral = "STORED42";
            t.Restart();
            t.Run("click 570 30");
            // The ad frame is the one button line from the CustomAds folder drawn 600 by 120.
            // Three seconds later another frame takes its place.
            string frame = t.Lines("button").Single(l => l.Contains("UI/CustomAds/KuCoin/") && l.Contains(" 600 120 "));
            t.Run("wait 3");
            string next = t.Lines("button").Single(l => l.Contains("UI/CustomAds/KuCoin/") && l.Contains(" 600 120 "));
            Assert.NotEqual(frame, next);
            Assert.Contains("open URL https://www.kucoin.com/#/?r=", t.Run("click 300 960"));

            t.Run(Icon);
            Assert.True(t.Shows("UI/CustomAds/KuCoin/PopUp"));
            // The popup's code field opens filled with the referral the server had stored.
            Assert.Contains("field 100 700 250 40 STORED42", t.Screen);

            // Focuses the field, types and presses the send button. The server's record then holds
            // only the typed code.
            t.Run("click 150 720", "type TYPED77", "click 470 715");
            Assert.Equal("TYPED77", t.Device.Referral);
            Assert.True(t.Shows("UI/CustomAds/KuCoin/codeAdded"));
        }
    }
}
