using System.Collections.Generic;
using com.lorvivio.natives;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh world from the startup scene that example/ builds, and plays typed lines.
public class GameTests
{
    List<string> log = new List<string>();

    public GameTests()
    {
        Engine.Out = log.Add;
        Scenes.Open();
    }

    List<string> Play(params string[] lines)
    {
        foreach (string line in lines) Scenes.Do(line);
        return log;
    }

    static DataPool Data => Singleton<DataPool>.me;

    [Fact]
    public void StartLoadsTheLevelSelect()
    {
        Play("wait 1");
        Assert.Contains("scene: chose_test", log);
        Assert.NotNull(GameObject.Find("LorvivioNative"));
        Assert.Contains("java: LorvivioSdk.lorvivioSdkInit(android.app.Activity)", log);
        Assert.Equal((750, 1334), (Screen.width, Screen.height));
        Assert.True(StartUp.Me.UI_Tutorial.activeSelf);
        Assert.Equal("bgm0", StartUp.Me.ad.clip.name);
        Assert.True(StartUp.Me.ad.isPlaying);
    }

    [Fact]
    public void AnalyticsReachStatistics()
    {
        LorvivioGameSdk.OnBegin("3");
        Assert.Equal(new[] { "onBegin(3)", "onEvent(Mission, {Mission_3=onBegin})" }, Statistics.calls);
    }
}
