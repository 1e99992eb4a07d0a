using System.Linq;
using UnityEngine;
using Xunit;

// The error paths that those features rest on.
public class RuleTests : GameTest {

    [Fact]
    public void TooFewCoinsBuyNothing() {
        Launch();
        Save("money", 5);
        Launch();
        Run("tap btn_shop", "tap btn_buy 1");
        Assert.Contains("t_money: 5", Look);
        Assert.False(PlayerPrefs.HasKey("item2"));
        Assert.Equal("item_shop_button cannot be tapped", Host.Run("tap item_shop_button 2"));
    }

    [Fact]
    public void AnAwardIsGivenOnce() {
        Launch();
        Run("tap btn_free_money", "tap award_rate", "return", "return");
        Assert.Equal(30, PlayerPrefs.GetInt("money"));
        Assert.Equal("award_rate is not on screen", Host.Run("tap award_rate"));
        Launch();
        Run("tap btn_free_money");
        Assert.DoesNotContain("award_rate", Look);
        Assert.Contains("award_like", Look);
    }

    [Fact]
    public void BackKeyOnEachPanel() {
        Launch();
        Run("key escape");
        Assert.Contains("t_leave: do you want to leave?", Look);
        Run("tap btn_back_to_game", "tap btn_language", "key escape", "wait 1");
        Assert.Contains("btn_play (button)", Look);
        Drive();
        CrashOffTheGrid();
        Run("key escape", "wait 1");
        Assert.Contains("btn_play (button)", Look);
        Run("key escape", "tap btn_exit");
        Assert.True(Engine.quit);
        Assert.True(Logged("app quit"));
    }

    [Fact]
    public void UnansweredRatingPromptComesBackOnTheFifthLaunchAndNoClosesIt() {
        for (int launch = 1; launch <= 5; launch++) {
            Launch();
            Assert.Equal(launch == 3 || launch == 5, Look.Contains("t_rate_question"));
        }
        Run("tap btn_no");
        Assert.DoesNotContain("t_rate_question", Look);
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
    }

    [Fact]
    public void NoScissorsWhileTheQueueIsShort() {
        Launch();
        Drive();
        Collect(3);
        Assert.Null(GameObject.Find("scissors"));
    }
}
