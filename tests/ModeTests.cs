/*
 * Plays each game mode through Session. StartMode equips bow 1, enters the mode, waits for the
 * help panel's Play button and presses StartPlay. Shoot draws, releases, lands the arrow on a
 * named ring, the dead zone, the pole or the ground, then waits two seconds. The results are read
 * back from controller texts, prefs and gameData.dat, including after a return to the menu.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests
{
    /// <summary>
    /// Waits four seconds before checking Play_Button, so any delay before the help panel offers
    /// Play has to fit inside that time.
    /// </summary>
    static Session StartMode(string load, string controller)
    {
        Session game = new Session();
        game.Run("call MenuController.Equip_Bow_Btn 1", load, "wait 4");
        Assert.Equal("active", game.Show(controller + ".Play_Button"));
        game.Run("call " + controller + ".StartPlay");
        return game;
    }

    [Fact]
    public void TwoPlayersTakeTurnsWithSevenArrowsEachAndTheBetterScoreWins()
    {
        Session game = StartMode("call MenuController.Companion_Mode", "Controller1V1");
        Assert.Equal("Player's Turn", game.Show("Controller1V1.Player_Turn_Text"));
        // One shot passes the turn to Player2, and each player's count drops from seven to six
        // after one arrow apiece.
        game.Shoot("10");
        Assert.Equal("Player2's Turn", game.Show("Controller1V1.Player_Turn_Text"));
        game.Shoot("deadZone");
        Assert.Equal("10", game.Show("Controller1V1.scoreTxt"));
        Assert.Equal("0", game.Show("Controller1V1.scoreP2Txt"));
        Assert.Equal("6", game.Show("Controller1V1.arrowsCountTxt"));
        Assert.Equal("6", game.Show("Controller1V1.arrows2CountTxt"));
        // Six more rounds use up the last six arrows each. Player 1 ends with 10 + 6 × 8 = 58 and
        // Player 2 with 6 × 9 = 54, so Player wins.
        for (int turn = 2; turn <= 7; turn++)
        {
            game.Shoot("8");
            game.Shoot("9");
        }
        Assert.Equal("0", game.Show("Controller1V1.arrows2CountTxt"));
        // The completion panel is expected within four seconds of the last arrow.
        game.Run("wait 4");
        Assert.Equal("active", game.Show("Controller1V1.Panel_Game_Complete"));
        Assert.Equal("Winner is Player", game.Show("Controller1V1.Winner_Name_text"));
        Assert.Equal("58", game.Show("Controller1V1.Complte_Score_P1"));
        Assert.Equal("54", game.Show("Controller1V1.Complte_Score_P2"));
    }

    [Fact]
    public void APlayerWithArrowsLeftShootsOnAloneOnceTheOtherRunsOut()
    {
        Session game = StartMode("call MenuController.Companion_Mode", "Controller1V1");
        // After these fourteen shots Player 1 still has 5 arrows and Player 2 has none.
        foreach (string ring in new[] { "10", "7", "5", "3", "1" }) game.Shoot(ring);
        for (int arrow = 1; arrow <= 9; arrow++) game.Shoot("deadZone");
        Assert.Equal("5", game.Show("Controller1V1.arrowsCountTxt"));
        Assert.Equal("0", game.Show("Controller1V1.arrows2CountTxt"));
        // With Player2 out, every following shot stays on Player's turn instead of switching.
        for (int arrow = 1; arrow <= 5; arrow++)
        {
            game.Shoot("deadZone");
            Assert.Equal("Player's Turn", game.Show("Controller1V1.Player_Turn_Text"));
        }
        Assert.Equal("0", game.Show("Controller1V1.arrows2CountTxt"));
        game.Run("wait 4");
        Assert.Equal("active", game.Show("Controller1V1.Panel_Game_Complete"));
    }

    [Fact]
    public void AMatchOfMissesIsADraw()
    {
        Session game = StartMode("call MenuController.Companion_Mode", "Controller1V1");
        // Fourteen misses use all seven arrows on each side, so both scores are 0 and the result
        // is a draw.
        for (int arrow = 1; arrow <= 14; arrow++) game.Shoot("deadZone");
        game.Run("wait 4");
        Assert.Equal("Match Draw", game.Show("Controller1V1.Winner_Name_text"));
        Assert.Equal("0", game.Show("Controller1V1.Complte_Score_P2"));
    }

    [Fact]
    public void DistanceModeGrowsWithGoodShotsEndsWhenShotsRunOutAndKeepsTheBest()
    {
        Session game = StartMode("call MenuController.LoadScene 4", "ControllerDistance");
        Assert.Equal("3", game.Show("ControllerDistance.My_Lifes_Text"));
        Assert.Equal("5.0 M", game.Show("ControllerDistance.distanceTxt"));
        // The game starts with 3 shots at 5.0 M. A 10 adds two shots and announces 8 meters; a 9
        // adds one shot and reaches 10.7 M; a 5 adds no shot.
        Assert.Contains("speak: 8meters", game.Shoot("10"));
        Assert.Equal("5", game.Show("ControllerDistance.My_Lifes_Text"));
        game.Shoot("9");
        Assert.Equal("6", game.Show("ControllerDistance.My_Lifes_Text"));
        Assert.Equal("10.7 M", game.Show("ControllerDistance.distanceTxt"));
        Assert.Equal("active, inactive, inactive, inactive, inactive, inactive, inactive, inactive, inactive", game.Show("ControllerDistance.WindImgs"));
        game.Shoot("5");
        Assert.Equal("6", game.Show("ControllerDistance.My_Lifes_Text"));
        // Five misses and one ground hit use up the remaining six shots, one each.
        for (int shot = 6; shot > 1; shot--) game.Shoot("deadZone");
        game.Run("shoot 0.1 -0.05", "hit ground", "wait 1.5");
        Assert.Equal("0", game.Show("ControllerDistance.My_Lifes_Text"));
        // The completion panel is still hidden 1.5 s after the last shot and showing one second
        // later.
        Assert.Equal("inactive", game.Show("GameController.PanelComplete"));
        game.Run("wait 1");
        Assert.Equal("active", game.Show("GameController.PanelComplete"));
        Assert.Equal("12.2 M", game.Show("ControllerDistance.bestDistanceTxt"));
        // The best distance, 12.2, is written to the saved file and shown again on the menu after
        // returning there.
        Assert.Contains("\"bs_distance\":12.2", File.ReadAllText(Application.persistentDataPath + "/gameData.dat"));

        game.Run("call GameController.LoadMenu", "wait 0.1");
        Assert.Equal("12.2", game.Show("MenuController.Player_Best_Distance"));
    }

    [Fact]
    public void TheTimeAttackClockDrainsWhilePlayingHitsRefillItAndAnEmptyClockEndsTheGame()
    {
        Session game = StartMode("call MenuController.LoadScene 5", "ControllerTimeAttack");
        // The first Target's Animator must already be in the target_2 state when play starts.
        Assert.Equal("target_2", Engine.Components.OfType<Target>().First().GetComponent<Animator>().state);
        game.Run("wait 2");
        // Two seconds of play leave the clock between 0.8 and 0.9.
        float clock = float.Parse(game.Show("ControllerTimeAttack.timeProgress"));
        Assert.InRange(clock, 0.8f, 0.9f);
        // Escape pauses the game; two paused seconds may move the clock by at most 0.01, and the
        // second escape resumes it.
        game.Run("key escape", "wait 2");
        Assert.InRange(float.Parse(game.Show("ControllerTimeAttack.timeProgress")), clock - 0.01f, clock);
        game.Run("key escape");

        game.Run("shoot 0.1 -0.05", "hit 10");
        // A direct 10 hit raises the clock by at least 0.1, capped at 1.
        Assert.InRange(float.Parse(game.Show("ControllerTimeAttack.timeProgress")), clock + 0.1f, 1f);
        game.Run("wait 2");
        game.Shoot("10");
        // After these two 10 hits the score reads 30. The pole then adds nothing and the 5 adds
        // five, giving 35, which is also stored at once as BestScore.
        Assert.Equal("30", game.Show("ControllerTimeAttack.scoreTxt"));
        game.Shoot("pole");
        game.Shoot("5");
        Assert.Equal("35", game.Show("ControllerTimeAttack.scoreTxt"));
        Assert.Equal("35", game.Pref("BestScore"));

        // Twenty seconds without hits drain the clock to 0, which ends the game and saves 35 as
        // bs_arcade.
        game.Run("wait 20");
        Assert.Equal("0", game.Show("ControllerTimeAttack.timeProgress"));
        Assert.Equal("active", game.Show("GameController.PanelComplete"));
        Assert.Contains("\"bs_arcade\":35", File.ReadAllText(Application.persistentDataPath + "/gameData.dat"));
        game.Run("call GameController.LoadMenu", "wait 0.1");
        Assert.Equal("35", game.Show("MenuController.Player_Best_Score"));
    }
}
