/*
 * Plays whole sessions through Session, which sends text commands to Host, keeps every output
 * line, and reads fields back with Show. Each loop pass builds a new Session on a fresh temporary
 * home, so no scene or mode inherits state from another.
 */
using Xunit;

public class HostTests
{
    [Fact]
    public void EveryGameplaySceneRunsTenSecondsWithoutAnException()
    {
        foreach (string scene in new[] { "2", "3", "4", "5" })
        {
            Session game = new Session();
            // Bow 1 is equipped first so the mode scenes can start. The whole log, start output
            // included, is then searched for exception or error lines after ten seconds of play.
            game.Run("call MenuController.Equip_Bow_Btn 1", "call MenuController.LoadScene " + scene, "wait 10");
            Assert.DoesNotContain(game.Lines, l => l.StartsWith("exception:") || l.StartsWith("error:"));
        }
    }

    [Fact]
    public void SkippingTheHelpStartsPlayAtOnceInEveryMode()
    {
        foreach ((string scene, string controller) in new[] { ("2", "ControllerArcade"), ("4", "ControllerDistance"), ("5", "ControllerTimeAttack") })
        {
            Session game = new Session();
            // Ticking no-show-again and restarting should skip the help panel, so half a second
            // later the state must already be InGame.
            game.Run("call MenuController.Equip_Bow_Btn 1", "call MenuController.LoadScene " + scene, "wait 0.5",
                "call " + controller + ".ToggleNoShowAgain", "call GameController.Restart", "wait 0.5");
            Assert.Equal("InGame", game.Show("GameController.gameState"));
            Assert.Equal("inactive", game.Show(controller + ".PanelStart"));
            Assert.DoesNotContain(game.Lines, l => l.StartsWith("exception:"));
        }
    }

    [Fact]
    public void WithNoBowChosenTheHelpPanelStillOffersPlay()
    {
        foreach ((string[] start, string controller) in new[] {
            (new[] { "call MenuController.LoadScene 4" }, "ControllerDistance"), (new[] { "call MenuController.LoadScene 5" }, "ControllerTimeAttack"),
            (new[] { "call MenuController.Equip_Bow_Btn 1", "call MenuController.Companion_Mode", "wait 4", "call GameController.ClearData", "call GameController.Restart" }, "Controller1V1") })
        {
            Session game = new Session();
            game.Run(start);
            game.Run("wait 4");
            Assert.Equal("active", game.Show(controller + ".Play_Button"));
        }
    }
}
