using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing the game does.
public class FeatureTests : GameTest {

    [Fact]
    public void LaunchCountsAndShowsSavedCoinsChosenCarAndShop() {
        Launch();
        Save("money", 7);
        Save("selected_item", 2);
        Launch();
        Assert.Equal(2, PlayerPrefs.GetInt("launches"));
        Assert.Contains("t_money: 7", Look);
        Assert.Contains("img_active_car [police]", Look);
        Run("tap btn_shop");
        Assert.Equal(new[] { "taxi", "police", "truck" }, Object.FindObjectsOfType<ShopItemButton>().Select(i => i.item_name.text));
        Assert.Contains("img_chosen [police]", Look);
    }

    [Fact]
    public void LanguageIsTheSystemsUntilChosenInTheLanguageScene() {
        Application.systemLanguage = SystemLanguage.German;
        Launch();
        Assert.Contains("btn_play (button): SPIELEN", Look);
        Run("tap btn_language", "tap btn_polish", "wait 1");
        Assert.Contains("btn_play (button): GRAJ", Look);
        Assert.Equal("Polish", PlayerPrefs.GetString("language"));
    }

    [Fact]
    public void CarDrivesSteersAndIsFollowedByCameraAndShadow() {
        Launch();
        Drive();
        Assert.InRange(Player.position.z, 1.5f, 2f);
        Run("press btn_left", "wait 10", "release btn_left");
        Assert.InRange(Player.rotation.eulerAngles.y, 300f, 340f);
        Run("press btn_right", "wait 20", "release btn_right", "wait 40");
        Assert.InRange(Player.rotation.eulerAngles.y, 20f, 50f);
        Assert.DoesNotContain("hint", Look);
        Vector3 p = Player.position;
        Assert.Equal(new Vector3(p.x, 12f, p.z - 6f).ToString(), GameObject.Find("Main Camera").transform.position.ToString());
        Assert.Equal(new Vector3(p.x + 0.2f, p.y - 0.45f, p.z - 0.2f).ToString(), GameObject.Find("shadow").transform.position.ToString());
    }

    [Fact]
    public void DrivingIntoACarMakesItFollowAndSpawnsAnother() {
        Launch();
        Drive();
        FollowerController car = Ahead(Cars.Single().gameObject).GetComponent<FollowerController>();
        Run("wait 30");
        Assert.True(car.follow);
        Assert.Contains("t_score: 1", Look);
        Assert.Contains(Cars, c => !c.follow);
        Assert.InRange((car.transform.position - Player.position).magnitude, 1.9f, 2.1f);
    }

    [Fact]
    public void BanknotesAddCoinsThatAreSaved() {
        Launch();
        Drive();
        Ahead(Spawn(GameCore.instance.banknote));
        Run("wait 3");
        Assert.Contains("t_money: 1", Look);
        CrashOffTheGrid();
        Assert.Equal(1, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void ScissorsCutTheQueue() {
        Launch();
        Drive();
        Collect(5);
        Ahead(GameObject.Find("scissors") ?? Spawn(GameCore.instance.scissors));
        Run("wait 3");
        Assert.Equal(2, Cars.Count(c => c.follow));
        Assert.Equal(2, GameCore.instance.snake_length);
    }

    [Fact]
    public void IntoTheTailTheCarCrashesThenGameOverShowsScoresAndPlayAgainReloads() {
        Launch();
        Drive();
        Collect(4);
        Run("press btn_left");
        PlayerController car = Player.GetComponent<PlayerController>();
        for (int i = 0; i < 200 && !car.stopped; i++) Run("wait 1");
        Assert.True(car.stopped);
        Assert.True(GameObject.Find("snd_fail").GetComponent<AudioSource>().isPlaying);
        AudioSource music = GameObject.Find("snd_music_main").GetComponent<AudioSource>();
        Run("wait 75");
        Assert.InRange(music.volume, 0.4f, 0.6f);
        Assert.DoesNotContain("t_final_score", Look);
        Run("wait 76");
        Assert.False(music.isPlaying);
        Assert.Contains("t_final_score: 4", Look);
        Assert.Contains("t_best_score: 4", Look);
        Assert.Equal(4, PlayerPrefs.GetInt("best_score"));
        Run("tap btn_play_again", "wait 1");
        Assert.Contains("btn_play (button)", Look);
    }

    [Fact]
    public void OffTheGridTheRoundEnds() {
        Launch();
        Drive();
        Run("wait 95");
        Assert.True(Player.GetComponent<PlayerController>().stopped);
        Assert.InRange(Player.position.z, 8.5f, 9.5f);
    }

    [Fact]
    public void PauseStopsTheGameContinueGoesOnMainMenuReloads() {
        Launch();
        Drive();
        Run("key escape");
        Assert.Contains("t_paused: paused", Look);
        Assert.True(Everyplay.IsPaused());
        Vector3 p = Player.position;
        Run("wait 10");
        Assert.Equal(p, Player.position);
        Run("tap btn_continue", "wait 5");
        Assert.False(Everyplay.IsPaused());
        Assert.DoesNotContain("t_paused", Look);
        Assert.True(Player.position.z > p.z);
        Run("tap btn_pause", "tap btn_main_menu", "wait 1");
        Assert.Contains("btn_play (button)", Look);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ShopBuysACarForItsPriceAndThatCarDrives() {
        Launch();
        Save("money", 25);
        Launch();
        Run("tap btn_shop", "tap btn_buy 1");
        Assert.Contains("t_money: 5", Look);
        Assert.Contains("img_active_car [police]", Look);
        Assert.Equal(5, PlayerPrefs.GetInt("money"));
        Assert.True(Logged("Play Games: achievement YOUR_ACHIEVEMENT_ID_1 at 100%"));
        Run("tap item_shop_button 1");
        Assert.Contains("img_chosen [taxi]", Look);
        Run("tap item_shop_button 2", "tap btn_back");
        Assert.Equal(2, PlayerPrefs.GetInt("selected_item"));
        Drive();
        Assert.Equal(new[] { false, true, false }, Player.GetComponent<PlayerController>().models.Select(m => m.activeSelf));
        Assert.True(Player.position.z > 1f);
    }

    [Fact]
    public void FreeMoneyIsAddedOnReturnFromRatingLikingAndTellingFriends() {
        Launch();
        Run("tap btn_free_money");
        foreach (string award in new[] { "award_rate", "award_like", "award_share" }) Run("tap " + award, "return", "tap btn_ok");
        Assert.True(Logged("URL opened: market://details?id=com.carsnake"));
        Assert.True(Logged("URL opened: https://www.facebook.com/carsnakegame"));
        Assert.Contains(Engine.Log, l => l.StartsWith("Android: activity started"));
        Assert.Contains("t_money: 70", Look);
        Assert.Equal(70, PlayerPrefs.GetInt("money"));
        Assert.DoesNotContain("award_", Look);
    }

    [Fact]
    public void RatingPromptOnTheThirdLaunchOpensTheStoreUntilRated() {
        for (int i = 0; i < 3; i++) Launch();
        Assert.Contains("t_rate_question: Would you give this game a rating?", Look);
        Run("tap btn_yes");
        Assert.True(Logged("URL opened: market://details?id=com.carsnake"));
        Assert.DoesNotContain("t_rate_question", Look);
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
        Launch();
        Launch();
        Assert.DoesNotContain("t_rate_question", Look);
    }

    [Fact]
    public void ShareSendsTheScreenshotWithTheScore() {
        Launch();
        Drive();
        Collect(1);
        CrashOffTheGrid();
        Run("tap btn_share");
        string line = Engine.Log.Single(l => l.StartsWith("Android: activity started with android.content.Intent"));
        Assert.Contains("action=android.intent.action.SEND", line);
        Assert.Contains("carsnakescreenshot.png", line);
        Assert.Contains("I collected 1 cars in Car Snake!", line);
        Assert.Contains("type=image/jpeg", line);
    }

    [Fact]
    public void LiveCommentaryIsRecordedWithTheReplayToWatchAndShare() {
        Launch();
        Run("tap lc_audio");
        Assert.Contains("lc_audio (button) [toggle_on]: audio", Look);
        Assert.Contains("lc_off (button) [toggle_off]: off", Look);
        Drive();
        Assert.True(Logged("Everyplay: live commentary started (audio)"));
        Assert.Contains("info_audio [microphone]", Look);
        Assert.True(Everyplay.IsRecording());
        CrashOffTheGrid();
        Assert.False(Everyplay.IsRecording());
        Assert.True(Logged("Everyplay: live commentary stopped"));
        Run("tap btn_watch_replay", "tap btn_share_replay", "tap btn_play_again", "wait 1", "tap lc_facecam");
        Assert.True(Logged("Everyplay: playing the last recording (score 0)"));
        Assert.True(Logged("Everyplay: sharing the last recording (score 0)"));
        Drive();
        Assert.True(Logged("Everyplay: live commentary started (face-cam)"));
    }

    [Fact]
    public void ScoreIsPostedAndAchievementsUnlockedAtGameOver() {
        Launch();
        Drive();
        Collect(10);
        CrashOffTheGrid();
        Assert.True(Logged("Social: score 10 posted to YOUR_LEADERBOARD_ID"));
        Assert.True(Logged("Play Games: achievement YOUR_ACHIEVEMENT_ID_2 at 100%"));
        Run("tap btn_play_again", "wait 1", "tap btn_leaderboard", "tap btn_achievements");
        Assert.True(Logged("Play Games: leaderboard YOUR_LEADERBOARD_ID shown"));
        Assert.True(Logged("Social: achievements shown"));
    }

    [Fact]
    public void BannerShowsInTheListedScenesAndInterstitialsAfterTheFirstGames() {
        Launch();
        int[] shown = Enumerable.Range(0, 5).Select(i => {
            Run("tap btn_language", "key escape");
            return Engine.Log.Count(l => l.Contains("interstitial"));
        }).ToArray();
        Assert.Equal(new[] { 0, 1, 1, 1, 2 }, shown);
        Assert.Equal(5, Engine.Log.Count(l => l.StartsWith("AdMob: banner") && l.EndsWith("hidden")));
    }

    [Fact]
    public void HexLandingScoresAfterTheFirstAndKeepsTheNeighbours() {
        Launch();
        Drive();
        GameCore.instance.NewHex(Player);
        Run("wait 1");
        Hex[] hexes = Object.FindObjectsOfType<Hex>();
        Assert.Equal(7, hexes.Length);
        Assert.Contains("t_score: 0", Look);
        Hex behind = hexes.First(h => h.transform.position.z < Player.position.z - 1f);
        behind.transform.position += new Vector3(20f, 0f, 0f);
        Run("wait 15");
        Assert.Contains("t_score: 1", Look);
        Assert.False(behind);
        Assert.Equal(9, Object.FindObjectsOfType<Hex>().Length);
    }

    [Fact]
    public void MoneyHexPaysJumpLeavesTheHexAndFallingSensorClearsHexes() {
        Launch();
        Drive();
        Ahead(Spawn(GameCore.instance.money_hex_prefab));
        Run("wait 3");
        Assert.Contains("t_money: 1", Look);
        GameCore.instance.NewHex(Player);
        Run("wait 1");
        PlayerController car = Player.GetComponent<PlayerController>();
        car.Jump();
        Assert.True(car.rb.velocity.y > 0f);
        Assert.True(GameObject.Find("snd_jump").GetComponent<AudioSource>().isPlaying);
        Hex hex = Object.FindObjectsOfType<Hex>().First();
        hex.transform.position = new Vector3(10.5f, 0f, 0f);
        Run("wait 1");
        Assert.False(hex);
    }

    [Fact]
    public void ResetDeletesTheSavedData() {
        Launch();
        Save("money", 9);
        Run("tap btn_reset", "wait 1");
        Assert.Contains("t_money: 0", Look);
        Assert.False(PlayerPrefs.HasKey("money"));
        Launch();
        Assert.Equal(1, PlayerPrefs.GetInt("launches"));
    }
}
