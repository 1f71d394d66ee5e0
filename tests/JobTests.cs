/*
 * Runs Program.Main end to end. Each test clears PlayerPrefs, sets whether ads were bought, feeds
 * commands through standard input and checks the printed output. Starting scene N means level id
 * N−1. Statics such as PlayerPrefs and the engine lists carry over between tests, so Run and
 * Program's Load reset them at the start of each run.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class JobTests
{
    private static string Run(string scene, string input, bool bought = false)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("removeads", bought ? 1 : 0);
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        Program.Main(new[] { scene });
        return output.ToString();
    }

    /// <summary>
    /// Splitting gives one more piece than there are matches: "a,b,a" split on "a" gives three
    /// pieces, so the count is 2.
    /// </summary>
    private static int Count(string output, string text) => output.Split(text).Length - 1;

    private static void InOrder(string output, params string[] texts)
    {
        var at = 0;
        foreach (var text in texts)
        {
            // Searching from just past the previous match enforces the order and keeps one
            // occurrence from satisfying two entries.
            var found = output.IndexOf(text, at);
            Assert.True(found >= 0, text);
            at = found + text.Length;
        }
    }

    [Fact]
    public void LevelStartSetsUpAnalyticsThenShowsAdsAfterHalfASecond()
    {
        // Splitting the wait into 0.4 and 0.1 places the hint before the ads that appear at 0.5
        // seconds.
        var output = Run("4", "wait 0.4\nhint\nwait 0.1\n");
        InOrder(output, "enabled: True", SystemInfo.deviceUniqueIdentifier, "00:30:00", "Volume 1", "Hint", "banner shown", "rewarded ad loaded");
    }

    [Fact]
    public void LevelStartWhenBoughtLoadsOnlyTheRewardedAd()
    {
        var output = Run("4", "wait 0.5\n", bought: true);
        Assert.Contains("rewarded ad loaded", output);
        Assert.DoesNotContain("banner", output);
    }

    [Fact]
    public void NextShowsAnInterstitialOnTheThirdAdvanceAndLoadsAfterOnePointTwoSeconds()
    {
        // Only the third next shows the interstitial. The hint between the 1.1 and 0.1 waits shows
        // that the load comes at 1.2 seconds and not before.
        var output = Run("4", "next\nnext\nhint\nnext\nwait 1.1\nhint\nwait 0.1\n");
        InOrder(output, "Hint", "interstitial shown", "Hint", "Loading active: True", "Scene 5 loaded");
        Assert.Equal(1, Count(output, "interstitial"));
        Assert.Equal(0, PlayerPrefs.GetInt("ShowAds"));
    }

    [Fact]
    public void NextWhenBoughtLoadsAtOnceWithoutInterstitial()
    {
        var output = Run("4", "next\nnext\nnext\n", bought: true);
        InOrder(output, "Scene 5 loaded", "Scene 6 loaded", "Loading active: True", "Scene 7 loaded");
        Assert.DoesNotContain("interstitial", output);
    }

    [Fact]
    public void SkipShowsTheRewardedInterstitialAndLoadsAfterPointSixSeconds()
    {
        var output = Run("4", "skip\nwait 0.5\nhint\nwait 0.1\n");
        InOrder(output, "event SkipClicked Number=1", "Loading active: True", "rewarded interstitial shown", "Hint", "Scene 5 loaded");
    }

    [Fact]
    public void ReloadLoadsTheSameLevel()
    {
        InOrder(Run("4", "reload\n"), "Loading active: True", "Scene 4 loaded");
    }

    [Fact]
    public void LevelCheckLogsTheLevelEventOnlyUpToTwentyAndAlwaysTheLevelUp()
    {
        var output = Run("4", "check\nscene 22\ncheck\n");
        // Scene 4 gives level id 3, hence Level_3 and level 4. Scene 22 gives id 21, so its
        // level_up still shows but Level_21 is past twenty and must not appear.
        InOrder(output, "event Level_3 Number=1", "level_up level=4 character=Mr. Ninja Star hit_accuracy=3.14", "Scene 22", "level_up level=22");
        Assert.DoesNotContain("Level_21", output);
    }

    [Fact]
    public void LoadSceneLoadsThatScene()
    {
        InOrder(Run("0", "scene 7\n"), "Loading active: True", "Scene 7 loaded");
    }

    [Theory]
    [InlineData("4", "Scene 4 loaded")]
    [InlineData("30", "Scene 21 loaded")]
    public void ContinueLoadsTheSceneAfterTheLastLevelCappedAtTwentyOne(string scene, string loaded)
    {
        InOrder(Run(scene, "scene 0\nlast\n"), "Scene 0 loaded", "Loading active: True", loaded);
    }

    [Fact]
    public void HintIsLogged()
    {
        Assert.Contains("Logging a Hint event.", Run("4", "hint\n"));
    }

    [Fact]
    public void SwitchPressesAndDestroysOnTheFirstHitOnly()
    {
        var output = Run("4", "hit\nhit\n");
        Assert.Equal(1, Count(output, "Animator trigger Press"));
        Assert.Equal(1, Count(output, "Destroyed Switcher"));
    }
}
