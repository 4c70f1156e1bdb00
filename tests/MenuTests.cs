/*
 * Checks the main menu through Session. Buttons are pressed with call commands, inputs are filled
 * with set, panels are read back as active or inactive, and saved values are read through Pref or
 * the gameData.dat file under the session's home. A second Session built on game.Home is a restart
 * that keeps both PlayerPrefs and the saved file. Timing is checked by splitting waits, so that an
 * event must be absent in one window and present in the next.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void OpeningTheMenuShowsTheSavedNameCoinsBestsSensitivityAndStartsMusic()
    {
        Session game = new Session();
        // The very first logged line must be the menu scene load, and music must have started
        // during that same start.
        Assert.Equal("scene: 0_Menu", game.Lines[0]);
        Assert.Contains(game.Lines, l => l.StartsWith("play: tracks["));
        Assert.Equal("Player", game.Show("MenuController.Player_Name_Text"));
        Assert.Equal("3", game.Show("MenuController.sensivitySlider"));
        // These prefs are written after the menu opened, so the 0.1 s wait checks that the menu
        // shows them without being reloaded.
        PlayerPrefs.SetInt("TotalCoins", 250);
        PlayerPrefs.SetFloat("BestDistance", 12.5f);
        PlayerPrefs.SetInt("BestScore", 90);
        game.Run("wait 0.1");
        Assert.Equal("250", game.Show("MenuController.Total_Coins"));
        Assert.Equal("12.5", game.Show("MenuController.Player_Best_Distance"));
        Assert.Equal("90", game.Show("MenuController.Player_Best_Score"));
    }

    [Fact]
    public void ASavedProfileKeepsItsNameAndFlagAfterARestart()
    {
        Session game = new Session();
        // The name and flag go into the profile inputs before saving; the restart on the same home
        // then proves both were stored, not just shown.
        game.Run("call MenuController.Profile_Btn", "set MenuController.Plyer_Input Robin Hood",
            "set MenuController.Country_Flag_DragDrop 4", "call MenuController.Save_Profile_Btn");
        Assert.Equal("inactive", game.Show("MenuController.ProfileScreen"));
        Assert.Equal("Robin Hood", game.Show("MenuController.Player_Name_Text"));

        Session again = new Session(game.Home);
        Assert.Equal("Robin Hood", again.Show("MenuController.Player_Name_Text"));
        Assert.Equal("4", again.Show("MenuController.Country_Flag_DragDrop"));
    }

    [Fact]
    public void SettingsSaveTheSensitivityAtOnceAndTheVolumesOnQuit()
    {
        Session game = new Session();
        game.Run("call MenuController.switchSettings");
        Assert.Equal("active", game.Show("MenuController.panelSettings"));
        // Setting the slider alone saves nothing; UpdateSensivitySlider must be called, and the
        // JSON already holds the new value right after that call.
        game.Run("set MenuController.sensivitySlider 5", "call MenuController.UpdateSensivitySlider");
        Assert.Contains("\"sensivity\":5", File.ReadAllText(Application.persistentDataPath + "/gameData.dat"));
        game.Run("call SoundController.SetMusicVolume 0.5", "call SoundController.SetSoundVolume 0.25", "call MenuController.OK_Settings_Btn");
        Assert.Equal("inactive", game.Show("MenuController.panelSettings"));
        // The volumes are expected back in the next session only after this quit, which is where
        // they get saved.
        game.Run("quit");

        Session again = new Session(game.Home);
        Assert.Equal("5", again.Show("MenuController.sensivitySlider"));
        Assert.Equal("0.5", again.Show("SoundController.musicVolumeSlider"));
        Assert.Equal("0.25", again.Show("SoundController.soundVolumeSlider"));
    }

    [Fact]
    public void TheShopEquipsABow()
    {
        Session game = new Session();
        game.Run("call MenuController.Open_Shop");
        Assert.Equal("active", game.Show("MenuController.Panel_Shop"));
        // Equipping bow 2 stores it in UseBow and sets Equiped to 1, as the prefs show after the
        // shop closes.
        game.Run("call MenuController.Equip_Bow_Btn 2", "call MenuController.Close_Shop");
        Assert.Equal("inactive", game.Show("MenuController.Panel_Shop"));
        Assert.Equal("2", game.Pref("UseBow"));
        Assert.Equal("1", game.Pref("Equiped"));
    }

    [Fact]
    public void StoryModeWithoutABowOpensTheShopAndResumesOnTheNextStart()
    {
        Session game = new Session();
        // Without an equipped bow, Story_Mode opens the shop instead and records SelectedMode 1.
        // On the next start that pending choice shows the loading screen, opens the level panel
        // within 2.5 s, and leaves SelectedMode at 3.
        game.Run("call MenuController.Story_Mode");
        Assert.Equal("active", game.Show("MenuController.Panel_Shop"));
        Assert.Equal("1", game.Pref("SelectedMode"));

        Session again = new Session(game.Home);
        Assert.Equal("active", again.Show("MenuController.Loading_Screen"));
        again.Run("wait 2.5");
        Assert.Equal("active", again.Show("MenuController.Panel_Levels"));
        Assert.Equal("3", again.Pref("SelectedMode"));
    }

    [Fact]
    public void StoryModeShowsTheLevelPanelAndOpensOnlyUnlockedLevels()
    {
        Session game = new Session();
        game.Run("call MenuController.Equip_Bow_Btn 1", "call MenuController.Story_Mode");
        Assert.Equal("active", game.Show("MenuController.Loading_Screen"));
        // The interstitial must appear after 0.8 s but by 1.1 s, and the level panel is still
        // hidden at that point; by 2.1 s the panel is up and the loading screen is gone.
        Assert.DoesNotContain("ad: ShowInterstitial", game.Run("wait 0.8"));
        Assert.Contains("ad: ShowInterstitial", game.Run("wait 0.3"));
        Assert.Equal("inactive", game.Show("MenuController.Panel_Levels"));
        game.Run("wait 1");
        Assert.Equal("active", game.Show("MenuController.Panel_Levels"));
        Assert.Equal("inactive", game.Show("MenuController.Loading_Screen"));

        // On a fresh home only level 1 is open, so pressing level 2 loads no scene.
        Assert.DoesNotContain("scene: My_Arcade_Mode", game.Run("call MenuController.Level_Btn 2"));
        game.Run("call MenuController.Back_Story_Mode_Btn");
        Assert.Equal("inactive", game.Show("MenuController.Panel_Levels"));

        Assert.Contains("scene: My_Arcade_Mode", game.Run("call MenuController.Level_Btn 1"));
        // Level 1's objective is spoken within half a second of the load and titled on the arcade
        // controller.
        Assert.Contains("speak: Get 20 Scores In 3 Hits", game.Run("wait 0.5"));
        Assert.Equal("Level 1 Objective", game.Show("ControllerArcade.Objective_Title_Text"));
    }

    [Fact]
    public void CompanionModeLoadsTheTwoPlayerSceneOrOpensTheShopWithoutABow()
    {
        Session game = new Session();
        // Companion mode without a bow also falls back to the shop, this time recording
        // SelectedMode 2.
        game.Run("call MenuController.Companion_Mode");
        Assert.Equal("active", game.Show("MenuController.Panel_Shop"));
        Assert.Equal("2", game.Pref("SelectedMode"));

        game.Run("call MenuController.Equip_Bow_Btn 1", "call MenuController.Close_Shop", "call MenuController.Companion_Mode");
        // With a bow, the two-player scene loads after 1.3 s but by 1.6 s.
        Assert.DoesNotContain("scene: My_1V1_Mode", game.Run("wait 1.3"));
        Assert.Contains("scene: My_1V1_Mode", game.Run("wait 0.3"));
    }

    [Fact]
    public void DistanceAndTimeModesLoadBehindTheLoadingScreen()
    {
        Session game = new Session();
        // Scene 4 loads within the call itself. Scene 5 is loaded again from the menu after
        // returning there, which checks that the menu works after a round trip.
        Assert.Contains("scene: My_Distance_Mode", game.Run("call MenuController.LoadScene 4"));
        game.Run("call GameController.LoadMenu", "wait 0.1", "call MenuController.LoadScene 5");
        Assert.Contains("scene: My_Time_Mode", game.Lines);
        Assert.DoesNotContain(game.Lines, l => l.StartsWith("exception:"));
    }

    [Fact]
    public void RemovingAdsUnpaidShowsTheFailurePanelAndAPaidRemovalHidesTheAds()
    {
        Session game = new Session();
        game.Run("call MenuController.Buy_Remove_Ads");
        Assert.Equal("active", game.Show("MenuController.AdsPurchasePanel"));
        // The unpaid purchase is logged at once, but the failure panel only shows within the next
        // second, and RemoveAds stays unset.
        Assert.Contains("purchase: RemoveAds unpaid", game.Run("call MenuController.YesAds"));
        Assert.Equal("inactive", game.Show("MenuController.FailAdsPanel"));
        game.Run("wait 1");
        Assert.Equal("active", game.Show("MenuController.FailAdsPanel"));
        Assert.Null(game.Pref("RemoveAds"));
        game.Run("call MenuController.No_OR_Ok_Ads");
        Assert.Equal("inactive", game.Show("MenuController.AdsPurchasePanel"));

        // Setting RemoveAds before a restart stands in for a completed payment. The menu then
        // labels the button as removed and opening services shows no ad.
        PlayerPrefs.SetInt("RemoveAds", 1);
        Session paid = new Session(game.Home);
        Assert.Equal("Ads Removed", paid.Show("MenuController.RemoveAdsButtonText"));
        Assert.DoesNotContain(paid.Run("call MenuController.ServicesBtn"), l => l.StartsWith("ad:"));
    }

    [Fact]
    public void MenuPanelsOpenCloseOpenLinksAndQuit()
    {
        Session game = new Session();
        // Each triple opens a panel, checks it is active, closes it and checks it is inactive, all
        // in one session.
        foreach ((string open, string close, string panel) in new[] {
            ("ServicesBtn", "BackServicesBtn", "PanelServices"), ("BonusCoins_Btn", "BackCoins_Btn", "Panel_Bonus"),
            ("QuitApplication", "No_Quit", "QuitScreen") })
        {
            game.Run("call MenuController." + open);
            Assert.Equal("active", game.Show("MenuController." + panel));
            game.Run("call MenuController." + close);
            Assert.Equal("inactive", game.Show("MenuController." + panel));
        }
        // The rating link is built from the app identifier; the other three buttons open whatever
        // address they are given.
        Assert.Contains("url: market://details?id=" + Application.identifier, game.Run("call MenuController.RateGame"));
        Assert.Contains("url: https://example.com/more", game.Run("call MenuController.More_Btn https://example.com/more"));
        Assert.Contains("url: https://example.com/rate", game.Run("call MenuController.RateUs_Btn https://example.com/rate"));
        Assert.Contains("url: https://example.com/x", game.Run("call MenuController.OpenUrl https://example.com/x"));
        game.Run("call MenuController.Yes_Quit");
        // Yes_Quit ends the run by setting Host.quit instead of logging a line.
        Assert.True(Host.quit);
    }
}
