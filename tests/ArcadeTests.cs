/*
 * Plays the arcade mode end to end through a Session. Every test builds a fresh one, drives it
 * with Run commands such as call, wait, shoot, hit, key, set and prefs, and checks the printed
 * lines Run returns along with the values Show and Pref read back. Most tests open a level with
 * StartLevel and hit named targets with Shoot, and their wait commands, given in seconds, time the
 * panels that appear later. A few tests also touch static state directly (EventSystem.current,
 * Shooter.shooterr, ControllerArcade.arcadescript, Advertisement.result), and the two tests that
 * change it set it back before they end.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using Xunit;

public class ArcadeTests
{
    [Fact]
    public void TheStartPanelSpeaksTheObjectiveShowsPlayAfterTwoSecondsAndCanBeSkipped()
    {
        Session game = new Session();
        game.Run("call MenuController.Equip_Bow_Btn 1", "call MenuController.Level_Btn 1");
        Assert.Contains("speak: Get 20 Scores In 3 Hits", game.Run("wait 1"));
        Assert.Equal("active", game.Show("ControllerArcade.PanelStart"));
        Assert.Equal("You Will Get 20 Coins As Reward", game.Show("ControllerArcade.Starting_Reward_Text"));
        // Play is still hidden one second in and showing by 2.5 seconds, which brackets the
        // two-second delay named in the test.
        Assert.Equal("inactive", game.Show("ControllerArcade.Play_Button"));
        game.Run("wait 1.5");
        Assert.Equal("active", game.Show("ControllerArcade.Play_Button"));
        game.Run("call ControllerArcade.ToggleNoShowAgain", "call ControllerArcade.StartPlay");
        Assert.Equal("inactive", game.Show("ControllerArcade.PanelStart"));
        Assert.Equal("True", game.Show("GameController.isPlaying"));

        // After ToggleNoShowAgain, a Restart followed by half a second keeps the start panel
        // hidden and the game InGame, so the choice outlasts the restart.
        game.Run("call GameController.Restart", "wait 0.5");
        Assert.Equal("inactive", game.Show("ControllerArcade.PanelStart"));
        Assert.Equal("InGame", game.Show("GameController.gameState"));
    }

    [Fact]
    public void OnlyAHoldOfASecondAwayFromTheEdgeThrowsTheArrow()
    {
        Session game = new Session();
        game.StartLevel(1);
        // With the shooter's own GameObject selected, even a full 1.2 hold must not throw; the
        // isArrowShooted False check after the short hold covers this shot too.
        EventSystem.current.currentSelectedGameObject = Shooter.shooterr.gameObject;
        game.Run("shoot 0.1 -0.05 1.2");
        EventSystem.current.currentSelectedGameObject = null;
        Assert.DoesNotContain("sound: arrowShots[0] (x2)", game.Run("shoot 0.1 -0.05 0.5"));
        Assert.Equal("False", game.Show("Shooter.isArrowShooted"));
        // A drag starting at x 0.49, near the edge, is refused even with a full hold and leaves
        // isPressed False as well.
        game.Run("wait 2", "shoot 0.49 0 1.2");
        Assert.Equal("False", game.Show("Shooter.isArrowShooted"));
        Assert.Equal("False", game.Show("Shooter.isPressed"));
        game.Run("wait 2", "shoot 0.1 -0.05 0.5");
        Assert.Equal("False", game.Show("Shooter.isArrowShooted"));

        game.Run("wait 2");
        // Only this plain 1.2 hold away from the edge plays the shot sound tagged (x2) and hides
        // the FPV crosshair.
        Assert.Contains("sound: arrowShots[0] (x2)", game.Run("shoot 0.1 -0.05 1.2"));
        Assert.Equal("True", game.Show("Shooter.isArrowShooted"));
        Assert.Equal("inactive", game.Show("Shooter.FPV_CrossHair"));
    }

    [Fact]
    public void InThirdPersonViewTheDragSetsTheForceAndTheCrosshairShows()
    {
        Session game = new Session();
        game.StartLevel(1);
        game.Run("call GameController.SwitchViewMode");
        Assert.Equal("False", game.Show("GameController.fpvMode"));
        game.Run("shoot 0.1 0.05");
        Rigidbody arrow = Shooter.shooterr.currentArrow.GetComponent<Rigidbody>();
        // The drag (0.1, 0.05) gives velocity (-30, -9): both signs flip and the 2:1 ratio becomes
        // 10:3, so the force is not a plain multiple of the drag.
        Assert.Equal(-30f, arrow.velocity.x, 3);
        Assert.Equal(-9f, arrow.velocity.y, 3);
        Assert.True(Shooter.shooterr.TPV_CrossHair.transform.localScale.x > 0f);
        game.Run("call GameController.SwitchViewMode");
        // A second switch brings fpvMode back to True, so SwitchViewMode toggles between the two
        // views.
        Assert.Equal("True", game.Show("GameController.fpvMode"));
    }

    [Fact]
    public void ARingScoresItsNumberAndDeadZonePoleAndGroundAreMisses()
    {
        Session game = new Session();
        game.StartLevel(7);
        game.Shoot("7");
        Assert.Equal("7", game.Show("ControllerArcade.scoreTxt"));
        // Each shot costs one arrow: 7 are left after the first shot and 4 after three misses, so
        // level 7 starts with 8, and the arrow pop-up reads -1 after the last miss.
        Assert.Equal("7", game.Show("ControllerArcade.arrowsCountTxt"));
        foreach (string miss in new[] { "deadZone", "pole", "ground" }) game.Shoot(miss);
        Assert.Equal("7", game.Show("ControllerArcade.scoreTxt"));
        Assert.Equal("4", game.Show("ControllerArcade.arrowsCountTxt"));
        Assert.Equal("-1", game.Show("ControllerArcade.pop_t_arrow"));
    }

    [Fact]
    public void TheScorePopUpAppearsTurnsUprightAndVanishes()
    {
        Session game = new Session();
        game.StartLevel(1);
        game.Run("shoot 0.1 -0.05", "hit 9", "wait 0.15");
        Transform popUp = ControllerArcade.arcadescript.pop_t_targetScore.transform;
        Assert.Equal("9", ControllerArcade.arcadescript.pop_t_targetScore.text);
        Assert.InRange(popUp.localScale.x, 0.5f, 1f);
        game.Run("wait 1");
        Assert.InRange(popUp.localScale.x, -0.001f, 0.001f);
        // localEulerAngles wraps into 0 to 360, so upright may read as 0 or just under 360; the
        // cosine test accepts both.
        Assert.InRange(Mathf.Cos(popUp.localEulerAngles.z * Mathf.Deg2Rad), 0.999f, 1.001f);
    }

    [Fact]
    public void BreakingTheFiveBottlesOfLevelTwoWinsIt()
    {
        Session game = new Session();
        game.StartLevel(2);
        for (int i = 1; i <= 5; i++)
        {
            game.Shoot("Pickup");
            Assert.Equal((10 * i).ToString(), game.Show("ControllerArcade.scoreTxt"));
        }
        Assert.Equal(9, ControllerArcade.arcadescript.LevelsStuff[0].GetComponentsInChildren<destruction>().Count(d => d.gameObject.activeSelf));
        game.Run("wait 4");
        Assert.Equal("active", game.Show("GameController.Panel_Success"));
        // unlocklevel records the last level cleared, not the next one: winning level 1 leaves 1,
        // winning level 2 gives 2, and skipping level 3 gives 3.
        Assert.Equal("2", game.Pref("unlocklevel"));
    }

    [Fact]
    public void WinningLevelOnePaysCoinsUnlocksLevelTwoAndReportsIt()
    {
        Session game = new Session();
        game.StartLevel(1);
        game.Shoot("10");
        // The closing hit goes through Run with no wait of its own, so the waits that follow are
        // timed from it: particles by 2.5 seconds, then the analytics line and the success panel
        // within 3 more.
        game.Run("shoot 0.1 -0.05", "hit 10");
        Assert.Equal("20", game.Show("ControllerArcade.scoreTxt"));
        game.Run("wait 2.5");
        Assert.Equal("active", game.Show("ControllerArcade.SuccessParticles"));
        Assert.Equal("inactive", game.Show("GameController.Panel_Success"));
        Assert.Contains(game.Run("wait 3"), l => l.StartsWith("analytics: 1 LevelComplete"));
        Assert.Equal("active", game.Show("GameController.Panel_Success"));
        Assert.Equal("Good Job Player", game.Show("GameController.Good_Job_Text"));
        Assert.Equal("You Got 20 Coins", game.Show("ControllerArcade.Reward_Text"));
        // 120 is the balance after the 20-coin reward that Reward_Text names.
        Assert.Equal("120", game.Pref("TotalCoins"));
        Assert.Equal("1", game.Pref("unlocklevel"));

        game.Run("call GameController.NextLevel", "wait 0.1");
        Assert.Equal("active", game.Show("MenuController.Panel_Levels"));
        // With level 1 cleared, the level 2 button loads the arcade scene.
        Assert.Contains("scene: My_Arcade_Mode", game.Run("call MenuController.Level_Btn 2"));
    }

    [Fact]
    public void ThreeMissesLoseTheLevelAndThreeLossesInARowAskForARating()
    {
        Session game = new Session();
        game.StartLevel(1);
        for (int loss = 1; loss <= 3; loss++)
        {
            foreach (string miss in new[] { "deadZone", "pole" }) game.Shoot(miss);
            // The third miss goes through Run so the fail delay is timed from it: the panel is
            // still hidden at 6.9 seconds and shows, with the LevelFail analytics line, by 7.4.
            game.Run("shoot 0.1 -0.05", "hit deadZone", "wait 6.9");
            Assert.Equal("inactive", game.Show("GameController.Panel_Fail"));
            Assert.Contains(game.Run("wait 0.5"), l => l.StartsWith("analytics: 1 LevelFail"));
            Assert.Equal("active", game.Show("GameController.Panel_Fail"));
            // Only the third loss in a row opens the rating prompt.
            Assert.Equal(loss == 3 ? "active" : "inactive", game.Show("GameController.RatePanel"));
            if (loss < 3) game.Run("call GameController.Restart", "wait 2.5", "call ControllerArcade.StartPlay");
        }
        // The button's argument becomes the id in the store URL, and the rating panel closes.
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.x", game.Run("call GameController.RateGameBtn com.x"));
        Assert.Equal("inactive", game.Show("GameController.RatePanel"));
    }

    [Fact]
    public void ThreeWinsInARowAskForARatingThenEveryFifth()
    {
        Session game = new Session();
        for (int win = 1; win <= 8; win++)
        {
            game.StartLevel(1);
            game.Shoot("10");
            game.Run("shoot 0.1 -0.05", "hit 10", "wait 5.5");
            // The prompt opens on wins 3 and 8, the third win in a row and then five wins later (3
            // + 5 = 8); 5.5 seconds covers the success sequence timed in the level-one win test.
            Assert.Equal(win == 3 || win == 8 ? "active" : "inactive", game.Show("GameController.RatePanel"));
            game.Run("call GameController.RateLaterBtn");
            Assert.Equal("inactive", game.Show("GameController.RatePanel"));
            game.Run("call GameController.LoadMenu", "wait 0.1");
        }
    }

    [Fact]
    public void FiveHitsInFiveSectorsAddFiveArrows()
    {
        Session game = new Session();
        game.StartLevel(6);
        foreach (string ring in new[] { "10", "7", "5", "3" }) game.Shoot(ring);
        // Four hits leave 2 arrows, so level 6 starts with 6; the fifth sector's hit costs one and
        // adds five, 2 - 1 + 5 = 6, shown as +5.
        Assert.Equal("2", game.Show("ControllerArcade.arrowsCountTxt"));
        Assert.Contains(game.Shoot("1"), l => l.StartsWith("sound: bonusOpen"));
        Assert.Equal("6", game.Show("ControllerArcade.arrowsCountTxt"));
        Assert.Equal("+5", game.Show("ControllerArcade.pop_t_arrow"));
    }

    [Fact]
    public void PauseRestartViewAndSensitivityButtonsWork()
    {
        Session game = new Session();
        game.StartLevel(1);
        Assert.Equal(1f, Time.timeScale);
        game.Run("key escape");
        Assert.Equal("active", game.Show("GameController.PanelPause"));
        Assert.Equal(0f, Time.timeScale);
        game.Run("call GameController.TogglePause");
        Assert.Equal("inactive", game.Show("GameController.PanelPause"));
        Assert.Equal("InGame", game.Show("GameController.gameState"));

        game.Run("set GameController.sensivitySlider 4.5", "call GameController.UpdateSensivitySlider");
        Assert.Equal("4.5", game.Show("IO.sensivity"));
        Assert.Contains("scene: My_Arcade_Mode", game.Run("key r"));
        Assert.Contains("scene: My_Arcade_Mode", game.Run("wait 0.1", "call GameController.Restart"));
        game.Run("wait 0.1");
        // After both reloads the slider reads 4.5 again, so the sensitivity set before outlasts a
        // scene reload.
        Assert.Equal("4.5", game.Show("GameController.sensivitySlider"));
    }

    [Fact]
    public void TheShopAndMenuButtonsLeaveTheLevelAndTheGameplayShopReturnsToLevelOne()
    {
        Session game = new Session();
        game.StartLevel(3);
        Assert.Contains("scene: 0_Menu", game.Run("call GameController.Load_Shop"));
        game.Run("wait 0.1");
        Assert.Equal("active", game.Show("MenuController.Panel_Shop"));
        game.Run("call MenuController.Close_Shop");
        Assert.Equal("inactive", game.Show("MenuController.Panel_Shop"));

        game.StartLevel(3);
        game.Run("call GameController.Load_Shop2", "wait 0.1");
        Assert.Equal("active", game.Show("MenuController.Panel_Shop"));
        // Close_Shop stays in the menu after Load_Shop, but after Load_Shop2 it reloads the arcade
        // scene at level 1, although level 3 was being played.
        Assert.Contains("scene: My_Arcade_Mode", game.Run("call MenuController.Close_Shop"));
        Assert.Equal("Level 1 Objective", game.Show("ControllerArcade.Objective_Title_Text"));

        Assert.Contains("scene: 0_Menu", game.Run("call GameController.LoadMenu"));
        game.Run("wait 0.1");
        // LoadMenu lands in the menu with the level list closed, while NextLevel and the
        // skipped-level OK button open it.
        Assert.Equal("inactive", game.Show("MenuController.Panel_Levels"));
    }

    [Fact]
    public void SkippingALevelNeedsAFinishedVideo()
    {
        Session game = new Session();
        game.StartLevel(3);
        // With the failing ad in place, the skip logs the failure, opens NoVideoLoadedPanel and
        // leaves unlocklevel at 2.
        Assert.Contains("log: Video failed! No Internet Connection", game.Run("call GameController.SkipLevel"));
        Assert.Equal("active", game.Show("GameController.NoVideoLoadedPanel"));
        game.Run("call GameController.OK_NoVideo_Button");
        Assert.Equal("inactive", game.Show("GameController.NoVideoLoadedPanel"));
        Assert.Equal("2", game.Pref("unlocklevel"));

        // Advertisement.result is static and shared by all tests, so the finally block puts Failed
        // back even if the call throws.
        Advertisement.result = ShowResult.Finished;
        try { game.Run("call GameController.SkipLevel"); }
        finally { Advertisement.result = ShowResult.Failed; }
        Assert.Equal("3", game.Pref("unlocklevel"));
        Assert.Equal("active", game.Show("GameController.Success_SkippedLevel"));
        game.Run("call GameController.OK_Skipped_SuccessButton", "wait 0.1");
        Assert.Equal("active", game.Show("MenuController.Panel_Levels"));
    }

    [Fact]
    public void TheDebugPanelClearsTheSavedData()
    {
        Session game = new Session();
        game.StartLevel(1);
        game.Run("set GameController.sensivitySlider 6", "call GameController.UpdateSensivitySlider", "call GameController.ToggleDebugPanel");
        Assert.Equal("active", game.Show("GameController.DebugButtonsPanel"));
        game.Run("call GameController.ClearData");
        // ClearData drops the saved 6: sensitivity reads 3 and the prefs listing has no key =
        // value line left.
        Assert.Equal("3", game.Show("IO.sensivity"));
        Assert.DoesNotContain(game.Run("prefs"), l => l.Contains(" = "));
    }

    [Fact]
    public void TheHudShowsTheFrameRate()
    {
        Session game = new Session();
        game.StartLevel(1);
        // Exact text equality needs the frame rate to read a steady 30.0 in this session.
        Assert.Equal("FPS 30.0", game.Show("HUDFPS.thisText"));
    }
}
