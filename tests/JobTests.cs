/*
 * Drives the whole game through Program.Run with text commands (wait, tap, key, aim), then checks
 * the printed screens, the saved PlayerPrefs and scene objects found afterwards. HostTest clears
 * PlayerPrefs in its constructor, so each test starts from an empty save and seeds only the keys
 * it needs. Within one test, prefs carry over from one Play to the next, which lets later runs see
 * earlier purchases and progress. Screens captures everything printed, and Last and Play cut it at
 * the final "== " header. Level and Shoot build the command lists that the tests join into longer
 * scenarios.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host from the splash screen, as a player would, for tests that check
/// the screen and the saved PlayerPrefs. The engine stand-in is static, so the tests run one at a time.
/// </summary>
public abstract class HostTest
{
    /// <summary>
    /// The splash still shows at 1.9 seconds and the main menu at 2.1 (see the start test), so
    /// waiting 2.5 always lands on the main menu.
    /// </summary>
    protected const string Menu = "wait 2.5";

    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one. Keys never set
    /// then read back as the game's own defaults, for example LevelPassed as 1.
    /// </summary>
    protected HostTest() => PlayerPrefs.DeleteAll();

    /// <summary>
    /// The level index is zero-based: Level(1) shows the "Level 2" objective. The 5.5-second wait
    /// clears the five-second load, which still shows the menu at 4.8 and the next scene at 5.2.
    /// Closing the objective afterwards lets play run. For example, Level(1, "wait 2.1") gives five
    /// commands.
    /// </summary>
    protected static string[] Level(int index, params string[] more) =>
        new[] { Menu, $"tap UIManager_MM OnLevelSelection {index}", "wait 5.5", "tap UIManager_GP CrossObjectiveFun" }.Concat(more).ToArray();

    /// <summary>
    /// Shoot("Car1", 2) gives "aim Car1" followed by two "tap Camera Fire" lines; every shot goes
    /// at the last aimed target.
    /// </summary>
    protected static string[] Shoot(string target, int shots = 1) =>
        new[] { "aim " + target }.Concat(Enumerable.Repeat("tap Camera Fire", shots)).ToArray();

    /// <summary>Plays the lines and returns every screen printed.</summary>
    protected static string Screens(params string[] lines)
    {
        // Output is swapped for the whole run and restored in the finally block, so a run that
        // throws does not leave later tests writing into this buffer. Error output is sent to
        // TextWriter.Null and discarded.
        var output = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(output);
        Console.SetError(TextWriter.Null);
        try { Program.Run(new StringReader(string.Join("\n", lines))); }
        finally { Console.SetOut(stdout); }
        return output.ToString();
    }

    /// <summary>
    /// Each screen starts with "== ", so this keeps the last one. Output with no header makes
    /// LastIndexOf return -1, and Substring then throws.
    /// </summary>
    protected static string Last(string output) => output.Substring(output.LastIndexOf("== "));

    /// <summary>Plays the lines and returns the last screen.</summary>
    protected static string Play(params string[] lines) => Last(Screens(lines));

    /// <summary>
    /// Used when the first part is a built list such as Level(...); the extra lines play after it.
    /// </summary>
    protected static string Play(string[] first, params string[] more) => Play(first.Concat(more).ToArray());
}

/// <summary>Each job of the game, played as a player would.</summary>
public class JobTests : HostTest
{
    [Fact]
    public void Start_SplashClearsIsNextThenMainMenuOpensOnItsMainPanel()
    {
        // Sets IsNext as if a level had asked for the next one. The main menu still opening on
        // MM_Panel rather than level selection shows that the splash reset it.
        PlayerPrefs.SetInt("IsNext", 1);
        // Split leaves an empty string at index 0, so index 2 is the second screen printed, which
        // is still the splash. The last screen, 2.1 seconds in, is the main menu.
        string output = Screens("wait 1.9", "wait 0.2");
        Assert.StartsWith("== Splash", output);
        Assert.StartsWith("Splash", output.Split("== ")[2]);
        Assert.Contains("MM_Panel", Last(output));
        Assert.DoesNotContain("LevelSelection_panel", Last(output));
    }

    [Fact]
    public void MainMenu_UnlocksFirstWeaponAndLevelOneShowsPointsAndBanners()
    {
        PlayerPrefs.SetInt("Points", 40);
        // Starting from cleared prefs, reaching the main menu writes PistolIsUnlock and
        // LevelPassed as 1 and leaves the rifle locked.
        string screen = Last(Play(Menu));
        Assert.Equal(1, PlayerPrefs.GetInt("PistolIsUnlock"));
        Assert.Equal(0, PlayerPrefs.GetInt("RifleIsUnlock"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelPassed"));
        Assert.Contains("PriceText: 40", screen);
        Assert.Contains("banners: TopLeft, TopRight\n", screen);
    }

    [Fact]
    public void QuitDialog_EscapeOpensItNoClosesItYesEndsTheProgram()
    {
        Assert.Contains("QuitPanel", Play(Menu, "key Escape"));
        Assert.DoesNotContain("QuitPanel", Play(Menu, "key Escape", "tap UIManager_MM NoQuit"));
        // After YesQuit, the last screen printed still holds the quit panel, so the later waits
        // bring up no other screen.
        string output = Screens(Menu, "key Escape", "tap UIManager_MM YesQuit", "wait 1", "wait 1");
        Assert.Contains("QuitPanel", Last(output));
    }

    [Fact]
    public void LevelSelection_OpensButtonsUpToLevelPassedAndLoadsAfterFiveSeconds()
    {
        // With LevelPassed at 3, buttons 1 to 3 are open and button 4 is locked.
        PlayerPrefs.SetInt("LevelPassed", 3);
        string screen = Play(new[] { Menu, "tap UIManager_MM LevelSelectionScreenOpen" });
        Assert.Contains("LevelBtn3\n", screen);
        Assert.Contains("LevelBtn4 (locked)", screen);
        screen = Play(new[] { Menu, "tap UIManager_MM OnLevelSelection 0", "wait 4.8" });
        Assert.StartsWith("== MainMenu", screen);
        Assert.Contains("Loading_Panel", screen);
        // Index 0 loads the cut scene first, while index 2 goes straight to gameplay.
        Assert.StartsWith("== CutScene", Play(new[] { Menu, "tap UIManager_MM OnLevelSelection 0", "wait 5.2" }));
        Assert.StartsWith("== Gp_Scene", Play(new[] { Menu, "tap UIManager_MM OnLevelSelection 2", "wait 5.2" }));
    }

    [Fact]
    public void WeaponShop_ShowsTheWeaponAndBrowsingWrapsAtBothEnds()
    {
        // Stepping back from the first weapon, the pistol, wraps to the last one, the sniper.
        // Stepping forward from there wraps back to the pistol.
        string screen = Play(Menu, "tap UIManager_MM StoreScreenOpen", "tap UIManager_MM GunInventroy_explore -1");
        Assert.Contains("editname: Sniper\n  editprice: 1500\n  editrange: 150\n  editrounds: 5\n  editintensity: 200", screen);
        Assert.Contains("in view: Sniper\n", screen);
        screen = Play(Menu, "tap UIManager_MM StoreScreenOpen", "tap UIManager_MM GunInventroy_explore -1", "tap UIManager_MM GunInventroy_explore 1");
        Assert.Contains("editname: Pistol", screen);
    }

    [Fact]
    public void BuyWeapon_UnlocksAndChargesOrShowsNotEnoughCashAndChargesNothing()
    {
        // The rifle costs 500, so 600 points leave 100. Those 100 carry into the next run, where
        // the 1500 sniper is refused and nothing is charged.
        PlayerPrefs.SetInt("Points", 600);
        string screen = Play(Menu, "tap UIManager_MM StoreScreenOpen", "tap UIManager_MM GunInventroy_explore 1", "tap UIManager_MM AddtoCart");
        Assert.Equal(1, PlayerPrefs.GetInt("RifleIsUnlock"));
        Assert.Equal(100, PlayerPrefs.GetInt("Points"));
        Assert.Contains("SelectGun_btn", screen);
        screen = Play(Menu, "tap UIManager_MM StoreScreenOpen", "tap UIManager_MM GunInventroy_explore -1", "tap UIManager_MM AddtoCart");
        Assert.Contains("NotEnoughCash", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("SniperIsUnlock"));
        Assert.Equal(100, PlayerPrefs.GetInt("Points"));
        // CloseNotEnoughCash leaves no NotEnoughCash panel on screen, whatever AddtoCart showed.
        Assert.DoesNotContain("NotEnoughCash", Play(Menu, "tap UIManager_MM StoreScreenOpen", "tap UIManager_MM AddtoCart", "tap UIManager_MM CloseNotEnoughCash"));
    }

    [Fact]
    public void SelectGun_SavesGunIndexAndTheLevelsGunHasItsRangeAndDamage()
    {
        // 500 points buy the rifle exactly. LevelPassed 2 opens level index 1 for the shooting run
        // that follows the shop.
        PlayerPrefs.SetInt("Points", 500);
        PlayerPrefs.SetInt("LevelPassed", 2);
        string[] shop = { Menu, "tap UIManager_MM StoreScreenOpen", "tap UIManager_MM GunInventroy_explore 1", "tap UIManager_MM AddtoCart", "tap UIManager_MM SelectGun" };
        Assert.Contains("LevelSelection_panel", Play(shop));
        Assert.Equal(1, PlayerPrefs.GetInt("GunIndex"));
        // The rifle's 100 damage downs the 100-health target in one shot.
        string screen = Play(shop.Concat(Level(1)).ToArray(), Shoot("Target").Append("wait 0.6").ToArray());
        Assert.DoesNotContain("view: Target", screen);
        Assert.Contains("Rifle", screen);
    }

    [Fact]
    public void Settings_VolumesFollowTheSlidersAndSoundMutesAndUnmutes()
    {
        // The slider value goes straight to the bg_Source volume. SoundOnFun sets Sound to 1,
        // pauses AudioListener and swaps the button to SoundOff.
        string[] settings = { Menu, "tap UIManager_MM OpenSettings", "tap bg_SourceSlider SetValueWithoutNotify 0.3", "tap UIManager_MM SoundOnFun" };
        string screen = Play(settings);
        Assert.Contains("bg_SourceSlider: 0.3", screen);
        Assert.Equal(0.3f, GameObject.Find("bg_Source").GetComponent<AudioSource>().volume);
        Assert.Contains("SoundOff", screen);
        Assert.DoesNotContain("SoundOn", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(AudioListener.pause);
        // SoundOffFun undoes the mute by unpausing the listener and showing SoundOn again.
        screen = Play(settings, "tap UIManager_MM SoundOffFun");
        Assert.Contains("SoundOn", screen);
        Assert.False(AudioListener.pause);
        Assert.Contains("MM_Panel", Play(settings, "tap UIManager_MM MainMenuScreenOpen"));
    }

    [Fact]
    public void RewardedVideo_ButtonIsLiveAndAWatchedVideoAdds300Points()
    {
        // Starting from 0 points, one rewarded video gives 300.
        string screen = Play(Menu, "tap UIManager_MM OnRewardedVideo");
        Assert.Contains("rewarded_btn\n", screen);
        Assert.Contains("PriceText: 300", screen);
    }

    [Fact]
    public void RateUsAndMoreGames_OpenTheStorePage()
    {
        // The main menu's rate and more-games buttons and the gameplay rate button each print an
        // "open" line with a store page address.
        Assert.Contains("open https://play.google.com/store/apps/details?id=", Screens(Menu, "tap UIManager_MM rateus"));
        Assert.Contains("open https://play.google.com/store/apps/developer?id=", Screens(Menu, "tap UIManager_MM moreGames"));
        Assert.Contains("open https://play.google.com/store/apps/details?id=", Screens(Level(1, "tap UIManager_GP rateus")));
    }

    [Fact]
    public void CutScene_LevelZeroPlaysItsThreeSubScenes()
    {
        // Level index 0 plays three sub-scenes in order: L01, then L0, then L1. The next dialog
        // line shows 3.5 seconds later, and each sub-scene moves on after a further 14 seconds.
        string[] start = { Menu, "tap UIManager_MM OnLevelSelection 0", "wait 5.5", "tap CutSceneManager PrintDialog" };
        string screen = Play(start);
        Assert.Contains("dialogtxt: L01 line 1", screen);
        Assert.Contains("camera: L01Cam\n", screen);
        Assert.Contains("dialogtxt: L01 line 2", Play(start, "wait 3.5"));
        string[] second = start.Concat(new[] { "wait 14", "tap CutSceneManager PrintDialog" }).ToArray();
        screen = Play(second);
        Assert.Contains("dialogtxt: L0 line 1", screen);
        Assert.Contains("camera: L0Cam\n", screen);
        Assert.Contains("in view: kidnapGirl1\n", screen);
        Assert.Equal("Kidnap", GameObject.Find("CutSceneSounds").GetComponent<AudioSource>().clip.name);
        screen = Play(second, "wait 14");
        Assert.Contains("camera: L1Cam\n", screen);
        Assert.Contains("in view: kidnapGirl2\n", screen);
        // kidnapGirl2 starts at x 0 and has moved to positive x once the third sub-scene has run
        // for 13 seconds.
        Assert.True(GameObject.Find("kidnapGirl2").transform.position.x == 0);
        Play(second, "wait 14", "tap CutSceneManager PrintDialog", "wait 13");
        Assert.True(GameObject.Find("kidnapGirl2").transform.position.x > 0);
    }

    [Fact]
    public void LeaveCutScene_LevelZeroFadesIntoTheLevelAndLevelEightCompletes()
    {
        string[] leave = { Menu, "tap UIManager_MM OnLevelSelection 0", "wait 5.5", "tap CutSceneManager StartGamePlay" };
        // StartGamePlay fades first and loads Gp_Scene only after the fade, so the scene has
        // changed 2 seconds later.
        Assert.Contains("FadeInImg", Play(leave));
        Assert.StartsWith("== Gp_Scene", Play(leave, "wait 2"));
        PlayerPrefs.SetInt("LevelPassed", 9);
        // LevelPassed 9 opens index 8. Two shots down the Doctor, and 2.5 seconds later the cut
        // scene shows. Leaving it completes level 9 instead of fading into a level.
        string screen = Play(Level(8, Shoot("Doctor", 2)), "wait 2.5", "tap CutSceneManager StartGamePlay", "wait 2");
        Assert.Contains("camera: L9Cam", screen);
        Assert.Contains("LevelCompleteText: Level 9 complete", screen);
    }

    [Fact]
    public void Objective_ShowsTheLevelsObjectiveOverAFrozenGameAndClosingResumes()
    {
        string[] start = { Menu, "tap UIManager_MM OnLevelSelection 1", "wait 5.5" };
        // While the objective is open, time stands still: the GhostTarget, which 2.1 seconds of
        // running play hides, is still in view after three seconds.
        string screen = Play(start, "wait 3");
        Assert.Contains("ObjectivePanel", screen);
        Assert.Contains("ObjectiveText: Level 2: shoot every target but the red one", screen);
        Assert.Contains("GhostTarget", screen);
        Assert.DoesNotContain("GhostTarget", Play(start, "tap UIManager_GP ObjectiveCloseFun", "wait 2.1"));
        // The tutorial panel freezes play in the same way.
        screen = Play(start, "tap UIManager_GP CrossObjectiveFun", "tap UIManager_GP tutorialFun", "wait 3");
        Assert.Contains("TutoiralPanel", screen);
        Assert.Contains("GhostTarget", screen);
        Assert.DoesNotContain("TutoiralPanel", Play(start, "tap UIManager_GP CrossObjectiveFun", "tap UIManager_GP tutorialFun", "tap UIManager_GP Crosstutorial"));
    }

    [Fact]
    public void ShootTargets_TheyLoseHealthBreakVanishBlinkFlyAndAllDownCompletesTheLevel()
    {
        PlayerPrefs.SetInt("LevelPassed", 2);
        // One pistol shot leaves Target standing and two down it. One shot breaks BreakTarget into
        // two pieces thrown upward.
        string screen = Play(Level(1, Shoot("Target")));
        Assert.Contains("view: Target", screen);
        screen = Play(Level(1, Shoot("Target", 2).Concat(Shoot("BreakTarget")).Append("wait 0.6").ToArray()));
        Assert.DoesNotContain("view: Target", screen);
        Assert.Contains("Piece1, Piece2", screen);
        Assert.True(GameObject.Find("Piece1").GetComponent<Rigidbody>().velocity.y > 0);
        // GhostTarget blinks: hidden at 2.1 seconds of play, back by 4.1.
        Assert.DoesNotContain("GhostTarget", Play(Level(1, "wait 2.1")));
        Assert.Contains("GhostTarget", Play(Level(1, "wait 4.1")));
        Play(Level(1, "wait 1"));
        // FlyTarget rises over time and sits near a height of 1.5 after one second.
        Assert.InRange(GameObject.Find("FlyTarget").transform.position.y, 1.4f, 1.6f);
        // Downing all five targets completes the level. Because index 1 was the furthest open
        // level, LevelPassed goes from 2 to 3.
        screen = Play(Level(1, Shoot("Target", 2).Concat(Shoot("BreakTarget")).Concat(Shoot("GhostTarget")).Concat(Shoot("FlyTarget")).ToArray()));
        Assert.Contains("LevelCompletePanel", screen);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelPassed"));
    }

    [Fact]
    public void Guards_HearTheShotFallShotDeadAndAllDeadCompletesTheLevel()
    {
        PlayerPrefs.SetInt("LevelPassed", 3);
        // A shot makes Guard1 switch to attack.
        Play(Level(2, Shoot("Guard1")));
        EnemyGuardAI guard1 = GameObject.Find("Guard1").GetComponent<EnemyGuardAI>();
        Assert.Equal(Behavior.attack, guard1.currentState);
        // Once the player is dead, the guard stops attacking and goes back to idle.
        Play(Level(2, Shoot("Guard1")), "wait 10");
        Assert.True(playercontroller._instance.hitpoints <= 0);
        Assert.Equal(Behavior.idle, GameObject.Find("Guard1").GetComponent<EnemyGuardAI>().currentState);
        // Two shots kill each guard. The Dead animation flag is set right away, but the level
        // completes only between 1.2 and 1.4 seconds later, when the bodies show.
        string screen = Play(Level(2, Shoot("Guard1", 2).Concat(Shoot("Guard2", 2)).Append("wait 1.2").ToArray()));
        Assert.DoesNotContain("LevelCompletePanel", screen);
        Assert.True(GameObject.Find("Guard1").GetComponent<Animator>().GetBool("Dead"));
        screen = Play(Level(2, Shoot("Guard1", 2).Concat(Shoot("Guard2", 2)).Append("wait 1.4").ToArray()));
        Assert.Contains("LevelCompletePanel", screen);
        Assert.Contains("Guard1Body, Guard2Body", screen);
    }

    [Fact]
    public void EnemyCars_ADestroyedCarLeavesAWreckThrownUpAndAllDestroyedCompletesTheLevel()
    {
        PlayerPrefs.SetInt("LevelPassed", 4);
        // Two shots destroy Car1 and spawn a wreck thrown upward. Car2 is still up, so the level
        // goes on.
        string screen = Play(Level(3, Shoot("Car1", 2)));
        Assert.Contains("in view: Car2, Civilian, Pistol, Wreck(Clone)\n", screen);
        Assert.True(GameObject.Find("Wreck(Clone)").GetComponent<Rigidbody>().velocity.y > 0);
        Assert.DoesNotContain("LevelCompletePanel", screen);
        Assert.Contains("LevelCompletePanel", Play(Level(3, Shoot("Car1", 2).Concat(Shoot("Car2", 2)).ToArray())));
    }

    [Fact]
    public void Civilians_ShootingOneFailsTheLevelAfterTwoSeconds()
    {
        PlayerPrefs.SetInt("LevelPassed", 4);
        // The fail panel is still absent at 1.9 seconds and shows at 2.1.
        Assert.DoesNotContain("LevelFailPanel", Play(Level(3, Shoot("Civilian")), "wait 1.9"));
        Assert.Contains("LevelFailPanel", Play(Level(3, Shoot("Civilian")), "wait 2.1"));
    }

    [Fact]
    public void Revive_LowHealthOpensThePanelAndCashReviveCosts300Points()
    {
        PlayerPrefs.SetInt("LevelPassed", 3);
        PlayerPrefs.SetInt("Points", 350);
        // With no shots, the guards bring the player low within six seconds, which opens the
        // revive panel with its cash button.
        string screen = Play(Level(2, "wait 6"));
        Assert.Contains("RevivePanel", screen);
        Assert.Contains("CashBtn\n", screen);
        // Cash revive takes 300 of the 350 points and sets hitpoints to 1000.
        screen = Play(Level(2, "wait 6", "tap UIManager_GP CashRevive"));
        Assert.DoesNotContain("RevivePanel", screen);
        Assert.Equal(50, PlayerPrefs.GetInt("Points"));
        Assert.Equal(1000, playercontroller._instance.hitpoints);
    }

    [Fact]
    public void PauseAndAds_ThePreAdPanelClosesOnceTheAdReportsBackAndResumeHidesTheBanners()
    {
        // Pausing shows the pause panel, a pre-ad panel and a third banner. The pre-ad panel is
        // gone 0.4 seconds later, and resuming clears every banner.
        string screen = Play(Level(1, "tap UIManager_GP PauseFun"));
        Assert.Contains("PausePanel", screen);
        Assert.Contains("PreAdPanel", screen);
        Assert.Contains("banners: TopLeft, TopRight, BottomLeft\n", screen);
        screen = Play(Level(1, "tap UIManager_GP PauseFun", "wait 0.4"));
        Assert.DoesNotContain("PreAdPanel", screen);
        Assert.Contains("PausePanel", screen);
        screen = Play(Level(1, "tap UIManager_GP PauseFun", "wait 0.4", "tap UIManager_GP ResumeFun"));
        Assert.DoesNotContain("PausePanel", screen);
        Assert.Contains("banners: \n", screen);
    }

    [Fact]
    public void LevelComplete_AddsPointsUnlocksTheNextLevelAwardsAGunAndAsksForAReview()
    {
        PlayerPrefs.SetInt("LevelPassed", 7);
        // LevelPassed 7 opens index 6, and downing both cars wins it: the score of 400 is added to
        // the empty points, LevelPassed goes to 8, a gun is awarded and the review panel asks for
        // a review.
        string screen = Play(Level(6, Shoot("Car1", 2).Concat(Shoot("Car2", 2)).Append("wait 0.1").ToArray()));
        Assert.Contains("LevelCompleteText: Level 7 complete\n  LevelCompleteScore: 400", screen);
        Assert.Contains("AwardedGun6", screen);
        Assert.Contains("ReviewPanel", screen);
        Assert.Equal(400, PlayerPrefs.GetInt("Points"));
        Assert.Equal(8, PlayerPrefs.GetInt("LevelPassed"));
        Assert.DoesNotContain("ReviewPanel", Play(Level(6, Shoot("Car1", 2).Concat(Shoot("Car2", 2)).Append("tap UIManager_GP CancelFunReviewPanel").ToArray())));
    }

    [Fact]
    public void AfterALevel_NextRestartAndBackToMain()
    {
        PlayerPrefs.SetInt("LevelPassed", 2);
        // NextFun returns to level selection and leaves IsNext at 0.
        Assert.Contains("LevelSelection_panel", Play(Level(1, "tap UIManager_GP NextFun", "wait 0.1")));
        Assert.Equal(0, PlayerPrefs.GetInt("IsNext"));
        // Restart reopens the objective and brings back the BreakTarget broken before it.
        string screen = Play(Level(1, Shoot("BreakTarget").Append("tap UIManager_GP RestartFun").Append("wait 0.1").ToArray()));
        Assert.Contains("ObjectivePanel", screen);
        Assert.Contains("BreakTarget", screen);
        // Going back to the main menu passes through the splash again. The main menu scene holds
        // one AdsManager, not a second copy.
        Assert.StartsWith("== Splash", Play(Level(1, "tap UIManager_GP BacktoMainFun")));
        screen = Play(Level(1, "tap UIManager_GP BacktoMainFun", "wait 2.1"));
        Assert.StartsWith("== MainMenu", screen);
        Assert.Contains("MM_Panel", screen);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AdsManager>());
    }

    [Fact]
    public void Banners_EachScreenShowsTheBannersItAsksFor()
    {
        // The quit dialog and the loading screen ask for all four banners, the plain main menu for
        // the top two, and gameplay for none.
        Assert.Contains("banners: TopLeft, TopRight, BottomLeft, BottomRight\n", Play(Menu, "key Escape"));
        Assert.Contains("banners: TopLeft, TopRight\n", Play(Menu, "key Escape", "tap UIManager_MM NoQuit"));
        Assert.Contains("banners: TopLeft, TopRight, BottomLeft, BottomRight\n", Play(Menu, "tap UIManager_MM OnLevelSelection 0"));
        Assert.Contains("banners: \n", Play(Level(1)));
    }

    [Fact]
    public void Camera_KeepsFacingItsTarget()
    {
        Play(Level(1, "aim FlyTarget", "wait 1"));
        Transform camera = GameObject.Find("Camera").transform;
        Vector3 toAim = (GameObject.Find("AimPoint").transform.position - camera.position).normalized;
        // A dot product above 0.9999 between unit vectors means the camera points less than about
        // 0.8 degrees off the aim point.
        Assert.True(Vector3.Dot(camera.forward, toAim) > 0.9999f);
    }
}
