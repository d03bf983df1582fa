using System.Collections.Generic;
using com.lorvivio.natives;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    List<string> log = new List<string>();

    public GameTests()
    {
        Engine.Out = log.Add;
        Engine.Reset();
        Statistics.calls.Clear();
    }

    [Fact]
    public void AnalyticsReachStatistics()
    {
        LorvivioGameSdk.OnBegin("3");
        Assert.Equal(new[] { "onBegin(3)", "onEvent(Mission, {Mission_3=onBegin})" }, Statistics.calls);
    }
}
