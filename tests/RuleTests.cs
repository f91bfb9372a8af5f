/*
 * Checks the rules behind the jobs with the same HostTest helpers: seed PlayerPrefs, play a
 * script, then read prefs, screens and scene objects. The tests cover how progress grows and
 * stops, the revive timing, failing through DestruptComp or a forbidden target, guard kill
 * counting, and cut scene choice and speed. AllTargets gives a fixed volley that wins the target
 * levels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, played through the host like the job tests.</summary>
public class RuleTests : HostTest
{
    /// <summary>
    /// Two shots on Target and one on each of the other four: five aims and six shots, enough to
    /// down every target of level index 1.
    /// </summary>
    static readonly string[] AllTargets = Shoot("Target", 2).Concat(Shoot("BreakTarget")).Concat(Shoot("GhostTarget")).Concat(Shoot("FlyTarget")).ToArray();

    [Fact]
    public void LevelPassed_GrowsOnlyWhenTheFurthestOpenLevelIsWonAndNeverPastTwenty()
    {
        // Winning level 2 while LevelPassed is 5 leaves it at 5. Progress grows only from the
        // furthest open level, and at 20 it stays 20.
        PlayerPrefs.SetInt("LevelPassed", 5);
        Assert.Contains("LevelCompletePanel", Play(Level(1, AllTargets)));
        Assert.Equal(5, PlayerPrefs.GetInt("LevelPassed"));
        PlayerPrefs.SetInt("LevelPassed", 20);
        Assert.Contains("LevelCompletePanel", Play(Level(19, AllTargets)));
        Assert.Equal(20, PlayerPrefs.GetInt("LevelPassed"));
        Assert.Contains("LevelBtn20\n", Play(Menu, "tap UIManager_MM LevelSelectionScreenOpen"));
    }

    [Fact]
    public void Revive_TimesOutOpensOncePerLevelAndDeathFailsTheLevelTwoSecondsLater()
    {
        PlayerPrefs.SetInt("LevelPassed", 3);
        // Unanswered, the revive panel opened at six seconds has closed 5.1 seconds later.
        Assert.DoesNotContain("RevivePanel", Play(Level(2, "wait 6", "wait 5.1")));
        PlayerPrefs.SetInt("Points", 300);
        // After a cash revive, health falls below 100 within 4.5 seconds without the panel
        // reopening. The fail panel appears between 6.9 and 7.1 seconds after the revive, two
        // seconds after the death.
        string screen = Play(Level(2, "wait 6", "tap UIManager_GP CashRevive", "wait 4.5"));
        Assert.True(playercontroller._instance.hitpoints < 100);
        Assert.DoesNotContain("RevivePanel", screen);
        Assert.DoesNotContain("LevelFailPanel", Play(Level(2, "wait 6", "tap UIManager_GP CashRevive", "wait 6.9")));
        Assert.Contains("LevelFailPanel", Play(Level(2, "wait 6", "tap UIManager_GP CashRevive", "wait 7.1")));
    }

    [Fact]
    public void AfterDestruptComp_CompletingTheLevelCountsAsFailure()
    {
        PlayerPrefs.SetInt("LevelPassed", 4);
        // Tapping DestruptComp before winning turns the win into a fail that adds no points and no
        // progress.
        string screen = Play(Level(3, new[] { "tap UIManager_GP DestruptComp" }.Concat(Shoot("Car1", 2)).Concat(Shoot("Car2", 2)).ToArray()));
        Assert.Contains("LevelFailPanel", screen);
        Assert.DoesNotContain("LevelCompletePanel", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("Points"));
        Assert.Equal(4, PlayerPrefs.GetInt("LevelPassed"));
    }

    [Fact]
    public void ForbiddenTarget_FailsTheLevelAndIsNeverCounted()
    {
        PlayerPrefs.SetInt("LevelPassed", 2);
        // Shooting the red target removes it and fails the level after two seconds.
        string screen = Play(Level(1, Shoot("RedTarget")), "wait 2.1");
        Assert.Contains("LevelFailPanel", screen);
        Assert.DoesNotContain("RedTarget", screen);
        // Counted as destroyed, it would complete the level with one target still up.
        Assert.DoesNotContain("LevelCompletePanel", Play(Level(1, Shoot("RedTarget").Concat(AllTargets.Skip(3)).ToArray())));
    }

    [Fact]
    public void DeadGuard_ReportsItsKillOnceAndTheHeadGuardLeadsToTheCutScene()
    {
        PlayerPrefs.SetInt("LevelPassed", 6);
        // One dead guard of two must not complete the level, even after five seconds, so its kill
        // counts once.
        Assert.DoesNotContain("LevelCompletePanel", Play(Level(2, Shoot("Guard1", 2)), "wait 5"));
        // Downing the Doctor in index 5 opens the cut scene within 2.4 seconds, showing L6Cam.
        Assert.StartsWith("== CutScene", Play(Level(5, Shoot("Doctor", 2)), "wait 2.4"));
        Assert.Contains("camera: L6Cam", Play(Level(5, Shoot("Doctor", 2)), "wait 2.4", "tap CutSceneManager PrintDialog"));
    }

    [Fact]
    public void CutScene_LevelsShowTheirCameraLinesAndActionsAndRestart()
    {
        // The Level pref picks the cut scene that OpenLoading shows: 1 gives L2Cam and 3 gives
        // L4Cam.
        PlayerPrefs.SetInt("Level", 1);
        string[] start = { Menu, "tap UIManager_MM OpenLoading 0", "wait 5.5" };
        string screen = Play(start, "tap CutSceneManager PrintDialog", "tap CutSceneManager Level1Action", "wait 5");
        Assert.Contains("camera: L2Cam", screen);
        Assert.Contains("dialogtxt: L2 line 2", screen);
        Assert.True(GameObject.Find("FriendBoy").GetComponent<Animator>().GetBool("Action"));
        Assert.True(GameObject.Find("ShooterGirl").transform.position.x > 0);
        // Restart empties the dialog text.
        Assert.Contains("dialogtxt: \n", Play(start, "tap CutSceneManager PrintDialog", "tap CutSceneManager restart", "wait 0.1"));
        PlayerPrefs.SetInt("Level", 3);
        Assert.Contains("camera: L4Cam", Play(start, "tap L4Cam UpdateSpeedL5 2"));
        // UpdateSpeedL5 copies its number into the L4Cam path speed.
        Play(start, "tap CutSceneManager UpdateSpeedL5 2.5");
        Assert.Equal(2.5f, GameObject.Find("L4Cam").GetComponent<CameraPathAnimator>().pathSpeed);
    }
}
