/*
 * Runs the game through a scripted engine and checks what it did. The constructor sends all engine
 * output into a per-test log and opens the scenes. Each test then plays typed command lines
 * through Scenes.Do, such as waits, sends to named objects, key presses and "net off". The tests
 * assert on that log, on the DataPool singleton, on StartUp's UI objects and on Statistics.calls.
 * Parallel runs are disabled because Engine, the singleton and Statistics are static and shared by
 * every test.
 */
using System.Collections.Generic;
using System.Linq;
using com.lorvivio.natives;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh world from the startup scene that example/ builds, and plays typed lines.
public class GameTests : System.IDisposable
{
    /// <summary>
    /// Filled by every line the engine writes. xUnit builds a new instance per test, so each test
    /// starts with an empty list.
    /// </summary>
    List<string> log = new List<string>();

    public GameTests()
    {
        // The sink is set before Scenes.Open so that output written while the startup scene opens
        // is captured too.
        Engine.Out = log.Add;
        Scenes.Open();
    }

    public void Dispose()
    {
        // Runs after each test, so a test whose own asserts pass still fails if the engine logged
        // any line starting with "error".
        Assert.DoesNotContain(log, l => l.StartsWith("error"));
    }

    void Play(params string[] lines)
    {
        // Lines run in order. A send issued without a wait runs in the same frame as the previous
        // one, and ArrowsStopAtTheEndsAndWhileMoving relies on this.
        foreach (string line in lines) Scenes.Do(line);
    }

    /// <summary>
    /// The first second loads the level select. After EnterGame the next three seconds cover the
    /// jump animation and the load of level 0's scene "s0", as EnterJumpsIntoTheLevel checks.
    /// </summary>
    void InLevel() { Play("wait 1", "send StartUp EnterGame", "wait 3"); }

    static DataPool Data => Singleton<DataPool>.me;
    static StartUp Me => StartUp.Me;

    [Fact]
    public void StartLoadsTheLevelSelect()
    {
        Play("wait 1");
        Assert.Contains("scene: chose_test", log);
        Assert.NotNull(GameObject.Find("LorvivioNative"));
        Assert.Contains("java: LorvivioSdk.lorvivioSdkInit(android.app.Activity)", log);
        // At startup the screen is resized to 750x1334. StartLeavesALowScreenAlone shows that a
        // 720x1280 screen keeps its own size.
        Assert.Equal((750, 1334), (Screen.width, Screen.height));
        Assert.True(Me.UI_Tutorial.activeSelf);
        Assert.Equal("bgm0", Me.ad.clip.name);
        Assert.True(Me.ad.isPlaying);
    }

    [Fact]
    public void StartLeavesALowScreenAlone()
    {
        // The engine size is set before opening "startup" directly, so the check runs with the
        // smaller screen in place.
        Engine.width = 720;
        Engine.height = 1280;
        Engine.Open("startup");
        Assert.Equal((720, 1280), (Screen.width, Screen.height));
    }

    [Fact]
    public void LevelSelectShowsTheCurrentLevel()
    {
        // Set before any time passes, so the select scene reads level 3 when it lays out the cat,
        // the level items and the water colour.
        Data.currentLevelId = 3;
        Play("wait 0.5");
        Assert.True(Me.title.view.activeSelf);
        Play("wait 0.5");
        Select_Cat cat = Me.cat;
        Assert.Equal(cat.PosList[3].position, cat.transform.position);
        // Only the current level's item is active. Every other entry in levelItem is hidden.
        Assert.Equal(new[] { cat.levelItem[3] }, cat.levelItem.Where(i => i.gameObject.activeSelf));
        WaterColorGroup group = cat.colorgroup.GetComponentsInChildren<WaterColorGroup>()[1];
        // The second WaterColorGroup under colorgroup takes the colour at index 3, matching the
        // current level.
        Assert.Equal(group.colors[3], group.GetComponentsInChildren<Renderer>()[0].material.color);
        Assert.Equal("bgm3", Me.ad.clip.name);
        Assert.False(Me.title.view.activeSelf);
    }

    [Fact]
    public void LevelAbove8PlaysItsPickedMusic()
    {
        Data.currentLevelId = 10;
        Play("wait 1");
        // Range(9, LevelCount - 9) covers levels 9 through LevelCount - 1. With LevelCount 20 that
        // is 9..19, and each of those levels must map to a BGM id from 0 to 8.
        Assert.All(Enumerable.Range(9, Data.LevelCount - 9), l => Assert.InRange(Data.GetBGMID(l), 0, 8));
        Assert.Equal("bgm" + Data.GetBGMID(10), Me.ad.clip.name);
    }

    [Fact]
    public void ArrowMovesTheCat()
    {
        Play("wait 1", "send UI_SelectLevel Right");
        Select_Cat cat = Me.cat;
        Assert.Equal(1, Data.currentLevelId);
        Assert.True(cat.smoke.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("bgm1", Me.ad.clip.name);
        // The move takes about 0.6 seconds. After that CanChange is true again, the smoke has
        // stopped and the cat sits on PosList[1].
        Play("wait 0.6");
        Assert.True(cat.CanChange);
        Assert.Equal(cat.PosList[1].position, cat.transform.position);
        Assert.False(cat.smoke.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(new[] { cat.levelItem[1] }, cat.levelItem.Where(i => i.gameObject.activeSelf));
    }

    [Fact]
    public void ArrowsStopAtTheEndsAndWhileMoving()
    {
        // Left at level 0 changes nothing. Two Rights sent in the same frame advance only one
        // level, because the second arrives while the cat is still moving.
        Play("wait 1", "send UI_SelectLevel Left");
        Assert.Equal(0, Data.currentLevelId);
        Play("send UI_SelectLevel Right", "send UI_SelectLevel Right");
        Assert.Equal(1, Data.currentLevelId);
        // The level is forced to the last one, then the 0.6-second wait lets any move finish, so
        // Right is refused only because of the upper end.
        Data.currentLevelId = Data.LevelCount - 1;
        Play("wait 0.6", "send UI_SelectLevel Right");
        Assert.Equal(Data.LevelCount - 1, Data.currentLevelId);
    }

    [Fact]
    public void EnterJumpsIntoTheLevel()
    {
        Play("wait 1", "send StartUp EnterGame", "wait 2");
        SelectLevelItem item = Me.cat.levelItem[0];
        Assert.Equal("in", item.animScale.trigger);
        Assert.False(item.animRot.enabled);
        Play("wait 1");
        Assert.Contains("scene: s0", log);
        Assert.Contains("onBegin(0)", Statistics.calls);
        Assert.Contains("java: LorvivioSdk.showBannerAd(100000001)", log);
        Assert.True(Me.UI_Playing.activeSelf);
    }

    [Fact]
    public void RestartWithoutLivesShowsGetBallUntilTheRefill()
    {
        InLevel();
        Data.LifeNumber = 0;
        // Entering the level has just stamped LastClearBall, so the refill timer starts from about
        // now.
        Assert.True((System.DateTime.Now - Data.LastClearBall).TotalSeconds < 1);
        Me.UI_Playing.SetActive(false);
        Play("send StartUp Restart", "wait 0.1");
        // Restart reloads "s0" even with no lives, so the scene log line appears twice, but
        // GetBall replaces the playing UI.
        Assert.Equal(2, log.Count(l => l == "scene: s0"));
        Assert.True(Me.UI_GetBall.activeSelf);
        Assert.False(Me.UI_Playing.activeSelf);
        // Moving the stamp back by AutoLifeSecond + 1 seconds makes the refill due. The next
        // Restart then sets the lives to AutoLifeNumber and shows the playing UI.
        Data.LastClearBall = Data.LastClearBall.AddSeconds(-Data.AutoLifeSecond - 1);
        Play("send StartUp Restart", "wait 0.1");
        Assert.Equal(Data.AutoLifeNumber, Data.LifeNumber);
        Assert.True(Me.UI_Playing.activeSelf);
    }

    [Fact]
    public void StarsCountOncePerLevel()
    {
        InLevel();
        Play("send Star1 OnHit");
        Assert.Equal(1, Data.StarNumber);
        Assert.Null(GameObject.Find("Star1"));
        Assert.Contains("sound: pickstar", log);
        // Replaying level 0 and hitting Star1 again leaves the count at 1. Switching to level 1
        // and hitting its Star1 raises it to 2.
        Play("send StartUp Restart", "wait 0.1", "send Star1 OnHit");
        Assert.Equal(1, Data.StarNumber);
        Data.currentLevelId = 1;
        Play("send StartUp Restart", "wait 0.1", "send Star1 OnHit");
        Assert.Equal(2, Data.StarNumber);
    }

    [Fact]
    public void ExitReportsAFailureAndGoesBackToTheSelect()
    {
        InLevel();
        Play("send StartUp ToSelectLevel", "wait 0.1");
        // Skip(2) passes over the onBegin(0) entry and its Mission event, both recorded when the
        // level was entered.
        Assert.Equal(new[] { "onFailed(0, exit)", "onEvent(Mission, {Mission_0=onFailed_exit})" }, Statistics.calls.Skip(2));
        Assert.Equal("scene: chose_test", log.Last(l => l.StartsWith("scene")));
        Assert.False(Me.UI_Playing.activeSelf);
        Assert.True(Me.UI_SelectLevel.activeSelf);
    }

    [Fact]
    public void VideoGivesTenLives()
    {
        Play("wait 0.1", "send StartUp Get10Life");
        // The starting five lives plus ten from the video give 15.
        Assert.Equal(15, Data.LifeNumber);
        Assert.Contains("show: UI_BuyLoading", log);
        Assert.False(Me.UI_BuyLoading.activeSelf);
    }

    [Fact]
    public void VideoRewardsOnlyTrueAndEveryEndHidesTheLoading()
    {
        Play("wait 0.1", "send LorvivioNative OnVideoAdPlayComplete True");
        // A completion callback that arrives on its own leaves the lives at their starting 5.
        Assert.Equal(5, Data.LifeNumber);
        // Each of these callbacks, whether it reports success, failure or close, must hide
        // UI_BuyLoading.
        foreach (string end in new[] { "OnVideoAdFailed e", "OnVideoAdPlayStart", "OnVideoAdPlayComplete false", "OnVideoAdPlayFailed e", "OnVideoAdClose" })
        {
            Me.UI_BuyLoading.SetActive(true);
            Play("send LorvivioNative " + end);
            Assert.False(Me.UI_BuyLoading.activeSelf);
        }
        log.Clear();
        Play("net off", "send StartUp Get10Life");
        // With the network off, Get10Life writes nothing beyond the two echoed command lines: no
        // loading screen and no SDK call.
        Assert.Equal(new[] { "> net off", "> send StartUp Get10Life" }, log);
    }

    [Fact]
    public void AdsGoToTheSdkExceptForMaxLife()
    {
        Play("wait 0.1", "send StartUp ShowBanner", "send StartUp HideBanner", "send StartUp ShowChaping");
        Assert.Contains("log: OnBannerAdShow", log);
        Assert.Contains("java: LorvivioSdk.closeBannerAd(100000001)", log);
        Assert.Contains("log: OnInsertAdClose", log);
        log.Clear();
        Data.IsMaxLife = true;
        Play("send StartUp ShowBanner", "send StartUp ShowChaping", "send StartUp ShowVideoForTenLife");
        // Once IsMaxLife is set, banner, interstitial and video requests all stop before reaching
        // the Java SDK.
        Assert.DoesNotContain(log, l => l.StartsWith("java"));
    }

    [Fact]
    public void UnpaidPurchaseFails()
    {
        Play("wait 0.1", "send StartUp OnPurchaseClicked");
        Assert.Contains("show: UI_BuyLoading", log);
        Assert.False(Me.UI_BuyLoading.activeSelf);
        Assert.True(Me.UI_BuyFail.activeSelf);
        Assert.False(Data.IsMaxLife);
        Play("send StartUp HideUI_BuyFail");
        Assert.False(Me.UI_BuyFail.activeSelf);
    }

    [Fact]
    public void PaidPurchaseGivesMaxLife()
    {
        // With this flag set, the SDK stub reports a completed payment, so the purchase grants max
        // life and hides Btn_Max in the settings.
        LorvivioSdk.paid = true;
        Play("wait 0.1", "send StartUp ShowBanner", "send StartUp OnPurchaseClicked");
        Assert.True(Data.IsMaxLife);
        Assert.True(Me.UI_BuyDone.activeSelf);
        Assert.False(Me.UI_Setting.GetComponent<SettingUI>().Btn_Max.activeSelf);
        Play("send StartUp HideUI_BuyDone", "send StartUp HideBanner");
        Assert.False(Me.UI_BuyDone.activeSelf);
        Assert.Contains("java: LorvivioSdk.closeBannerAd(100000001)", log);
    }

    [Fact]
    public void AdRewards()
    {
        Play("wait 1");
        Me.UI_GetBall.SetActive(true);
        Play("send StartUp CallBack_GetBallAd");
        // The label text is written to the log as "label <object>: <text>", which lets tests read
        // UI text.
        Assert.Contains("label UI_GetBall: 10", log);
        Me.UI_BuyLoading.SetActive(true);
        Play("send StartUp CallBack_GetMaxBall");
        Assert.Contains("label UI_BuyLoading: You have unlimited lives now!", log);
        ClearUI clear = Me.UI_Clear.GetComponent<ClearUI>();
        Assert.True(clear.Btn_Restart.activeSelf);
        Assert.False(clear.Btn_GetBall.activeSelf);
        // The max-life notice on UI_BuyLoading closes by itself within 2.1 seconds.
        Play("wait 2.1");
        Assert.False(Me.UI_BuyLoading.activeSelf);
        Me.UI_UnLock.SetActive(true);
        // The unlock-ad callback closes UI_UnLock and goes into the level. After three seconds
        // "s0" has loaded.
        Play("send StartUp CallBack_EnterLevelAd", "wait 3");
        Assert.False(Me.UI_UnLock.activeSelf);
        Assert.Contains("scene: s0", log);
    }

    [Fact]
    public void BackKeyQuitsOnlyOnTrue()
    {
        Play("wait 0.1", "send LorvivioNative OnQuitCallBack True");
        // The quit callback alone leaves Engine.quit false. Only the later Escape key, which calls
        // onBackPressed, ends with quit set.
        Assert.False(Engine.quit);
        Play("key Escape");
        Assert.Contains("java: LorvivioSdk.onBackPressed()", log);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LeaderboardAndAchievementsOpen()
    {
        Play("send StartUp OpenLeaderBoard", "send StartUp OpenAchievements");
        Assert.Equal(new[] { "leaderboard shown", "achievements shown" }, log.Where(l => l.EndsWith("shown")));
    }

    [Fact]
    public void SettingsAndNotices()
    {
        Me.UI_AdNoteLoad.SetActive(true);
        Play("send StartUp OpenSetting", "send StartUp HideAdNotLoadPage");
        Assert.True(Me.UI_Setting.activeSelf);
        Assert.False(Me.UI_AdNoteLoad.activeSelf);
    }

    [Fact]
    public void AnalyticsReachStatistics()
    {
        LorvivioGameSdk.OnChargeRequest("o1", "max", 6, "CNY", 0.5, "ali");
        LorvivioGameSdk.OnChargeSuccess("o1");
        LorvivioGameSdk.OnReward(5, "ad");
        LorvivioGameSdk.OnPurchase("ball", 2, 1);
        LorvivioGameSdk.OnUse("ball", 1);
        LorvivioGameSdk.OnBegin("3");
        LorvivioGameSdk.OnCompleted("3");
        // Amounts reach Statistics as doubles, for example 6 becomes "6.0" and 5 becomes "5.0",
        // while counts stay integers. OnBegin and OnCompleted each add a Mission event keyed by
        // the level.
        Assert.Equal(new[] { "onChargeRequest(o1, max, 6.0, CNY, 0.5, ali)", "onChargeSuccess(o1)", "onReward(5.0, ad)",
            "onPurchase(ball, 2, 1.0)", "onUse(ball, 1)", "onBegin(3)", "onEvent(Mission, {Mission_3=onBegin})",
            "onCompleted(3)", "onEvent(Mission, {Mission_3=onCompleted})" }, Statistics.calls);
    }

    [Fact]
    public void OnEventSendsNoMapAsNullAndNumbersAsDoubles()
    {
        LorvivioGameSdk.OnEvent("a", null);
        LorvivioGameSdk.OnEvent("b", new Dictionary<string, object>());
        LorvivioGameSdk.OnEvent("c", new Dictionary<string, object> { { "s", "5" }, { "n", 5 } });
        // A null map and an empty map are both sent as null. In a map, int values become doubles
        // while strings pass unchanged.
        Assert.Equal(new[] { "onEvent(a, null)", "onEvent(b, null)", "onEvent(c, {s=5, n=5.0})" }, Statistics.calls);
    }

    [Fact]
    public void OtherSdkCalls()
    {
        Play("wait 0.1", "send LorvivioNative OnVideoAdReady", "send LorvivioNative OnInsertAdFailed e");
        LorvivioGameSdk.ShowMoreGame();
        LorvivioGameSdk.RepairPay();
        LorvivioGameSdk.OnRewardCode("c");
        Assert.Contains("log: OnVideoAdReady", log);
        Assert.Contains("log: OnInsertAdFailed:e", log);
        Assert.Contains("java: LorvivioSdk.onMoreGame()", log);
        Assert.Contains("java: LorvivioSdk.repairPay()", log);
        // The reward code is sent after the device's unique identifier.
        Assert.Contains("java: LorvivioSdk.onRewardCode(" + SystemInfo.deviceUniqueIdentifier + ", c)", log);
    }

    [Fact]
    public void DebugScreenAndKeys()
    {
        Play("send StartUp ScreenDebug hi", "key F", "key G");
        // ScreenDebug text goes to UI_Debug followed by the key output, and key G logs "False".
        Assert.Contains("label UI_Debug: hi\nfffff\n", log);
        Assert.Contains("log: False", log);
        // On the Windows editor platform, ScreenDebug writes nothing, so the "no" text never shows
        // up in the log.
        Engine.platform = RuntimePlatform.WindowsEditor;
        Play("send StartUp ScreenDebug no");
        Assert.DoesNotContain(log, l => l.Contains("no\n"));
    }
}
