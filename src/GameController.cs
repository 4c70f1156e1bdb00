/*
 * Runs one gameplay scene's flow: it starts in StartUp with the HUD and result panels hidden,
 * moves to InGame through StartPlay, and ends in Complete through Complete, Level_Complete or
 * Level_Fail, with TogglePause switching between InGame and Paused. The static data field exposes
 * the scene's instance, and these methods keep isPlaying, gameState and Time.timeScale in step.
 * Results are persisted through IO.data and PlayerPrefs, while pass and fail streaks on
 * GameManager.Instance decide when the rate panel appears. Menu-bound methods set
 * GameManager.Instance flags such as NextLevel, isShop and gameplayshop before loading the menu,
 * and MenuController reads them on arrival.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the latest instance, so other scripts reach the current scene's controller
    /// without a reference.
    /// </summary>
    public static GameController data;

    public GameObject GameUI, PanelPause, PanelComplete,
    DebugButtonsPanel;

    public Shooter shooter;
    public bool isPlaying;
    /// <summary>
    /// StartUp until StartPlay, then InGame or Paused, and Complete after any result; TogglePause
    /// does nothing in StartUp or Complete.
    /// </summary>
    public State gameState;

    public Slider sensivitySlider;
    public bool fpvMode;
    public RectTransform canvasRect;
    
    public enum State { InGame, Paused, Complete, StartUp}
    

    #region Unity Methods

    private void Awake()
    {
        data = this;
    }

    // Use this for initialization
    private void Start()
    {
        gameState = State.StartUp;

        GameUI.SetActive(false);

        PanelPause.SetActive(false);
        PanelComplete.SetActive(false);

        // Invokes ShowPanelStart on every component on this object and its children.
        BroadcastMessage("ShowPanelStart");

        // A time scale of 1.5 is the third-person speed and 1 the bow view's. SwitchViewMode and
        // TogglePause use the same 1.5 versus 1 split, so keep all three in step.
        Time.timeScale = fpvMode ? 1f : 1.5f;
        // The slider starts from the saved IO sensitivity, which UpdateSensivitySlider writes
        // back.
        sensivitySlider.value = IO.data.sensivity;
        // PlayerName is written by MenuController, which sets it to Player until a profile is
        // saved.
        Player_Name.text = PlayerPrefs.GetString("PlayerName").ToString();

        AdmobAds.Ads.ShowTopCentreBanner();
    }

    // Update is called once per frame
    private void Update()
    {
        // Escape toggles pause, which TogglePause ignores before play starts and after a result.
        if (Input.GetKeyDown("escape"))
        {
            TogglePause();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            // Reloading the active scene creates a fresh controller, so counter_c and every panel
            // start over.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    public void StartPlay()
    {
        GameUI.SetActive(true);
        isPlaying = true;
        gameState = State.InGame;
        // The top banner shown in Start is removed once play begins.
        AdmobAds.Ads.RemoveTopCentreBanner();
    }

    /// <summary>
    /// Ends the run with no coins, unlock or streak counting, unlike Level_Complete and Level_Fail.
    /// </summary>
    public void Complete()
    {
        PanelComplete.SetActive(true);
        isPlaying = false;
        gameState = State.Complete;
        SoundController.data.PlayGameOver();
        IO.data.Save();
        AdmobAds.Ads.ShowTopCentreBanner();
        AdmobAds.Ads.ShowBottomCentreBanner();
    }

    /// <summary>
    /// Guards the Level_Complete reward so repeated calls in the same scene pay coins and unlock
    /// only once; it returns to 0 only when the scene reloads.
    /// </summary>
    private int counter_c =0;

    public Text Player_Name;

    public Text Good_Job_Text;

    public GameObject Panel_Success;
    public GameObject Panel_Fail;
    public GameObject RatePanel;

    public GameObject Loading_Screen;

    public GameObject NoVideoLoadedPanel;
    public GameObject Success_SkippedLevel;


    public void Level_Complete()
    {
        
        if(counter_c ==0)
        {

            Panel_Success.SetActive(true);
            Good_Job_Text.text = "Good Job " + PlayerPrefs.GetString("PlayerName").ToString();
            isPlaying = false;
            gameState = State.Complete;
            SoundController.data.PlayWonApplauseSound();
            IO.data.Save();
            // Each win adds 100 coins to the stored total, e.g. 250 becomes 350; MenuController
            // displays this value.
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 100);

            // unlocklevel only rises: winning level 4 when it already holds 6 leaves it at 6.
            if(PlayerPrefs.GetInt("unlocklevel") < GameManager.Instance.Selected_Level)
                {
                PlayerPrefs.SetInt("unlocklevel", GameManager.Instance.Selected_Level);

                }
            counter_c = 1;
          }
            // The banners, the ad call and the streak updates below run on every call, even when
            // counter_c has already blocked the reward.
            AdmobAds.Ads.ShowTopCentreBanner();
            AdmobAds.Ads.ShowBottomCentreBanner();
       
       AdmobAds.Ads.LevelCompleteOrPauseAdsCall();

        // A win ends the fail streak and resets Fail_Ad, while the pass streak and Complete_Ad
        // each grow by one.
        GameManager.Instance.Continous_Fail = 0;
        GameManager.Instance.Continous_Pass = GameManager.Instance.Continous_Pass + 1;
       
        GameManager.Instance.Fail_Ad = 0;
      
        GameManager.Instance.Complete_Ad = GameManager.Instance.Complete_Ad + 1;

        // The first rating prompt comes after three straight wins and sets After3LevelRate; later
        // prompts need five straight wins, and the streak is reset to 0 each time the panel opens.
        if (PlayerPrefs.GetInt("After3LevelRate") == 0)
        {
            if (GameManager.Instance.Continous_Pass == 3)
            {
                print("3 baar paas hua ha");
                RatePanel.SetActive(true);
                GameManager.Instance.Continous_Pass = 0;
                PlayerPrefs.SetInt("After3LevelRate",1);
            }
        }

        else
        {
            if (GameManager.Instance.Continous_Pass == 5)
            {
                print("5 baar paas hua ha");
                RatePanel.SetActive(true);
                GameManager.Instance.Continous_Pass = 0;
            }
        }



        // LoadScene takes effect in the next frame, so the banner removals after it still run.
        if (PlayerPrefs.GetInt("AllLevelsComplete") ==1)
        {
            PlayerPrefs.SetInt("AllLevelsComplete",0);

            SceneManager.LoadScene("0_Menu");

            AdmobAds.Ads.RemoveTopCentreBanner();
            AdmobAds.Ads.RemoveBottomCentreBanner();

        }

    }

    public void Level_Fail()
    {

        Panel_Fail.SetActive(true);
        isPlaying = false;
        gameState = State.Complete;
        SoundController.data.PlayGameOver();
        IO.data.Save();
        AdmobAds.Ads.ShowTopCentreBanner();
        AdmobAds.Ads.ShowBottomCentreBanner();

       
       AdmobAds.Ads.LevelFailedAdsCall();

        // A loss grows the fail streak and Fail_Ad and resets Complete_Ad; the pass streak is not
        // touched here.
        GameManager.Instance.Continous_Fail = GameManager.Instance.Continous_Fail + 1;
        GameManager.Instance.Complete_Ad = 0;
                
        GameManager.Instance.Fail_Ad = GameManager.Instance.Fail_Ad + 1;

        // Every third consecutive failure opens the rate panel and restarts the count, e.g.
        // failures 3 and 6 of an unbroken run.
        if (GameManager.Instance.Continous_Fail == 3 )
        {
            print("3 baar fail hua ha");
            RatePanel.SetActive(true);
            GameManager.Instance.Continous_Fail = 0;

        }
       
        
    }

    #endregion


    #region Rate Panel Function

    
    /// <summary>
    /// Opens the store listing for the given bundle id, then closes the panel.
    /// </summary>
    public void RateGameBtn(string bundle_ID)
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=" + bundle_ID);
        RatePanel.SetActive(false);
    }

    public void RateLaterBtn()
    {

        RatePanel.SetActive(false);
    }

    #endregion


    #region Restart / Next

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }

    /// <summary>
    /// NextLevel tells MenuController.Start to open the levels panel on arrival, where the flag is
    /// cleared.
    /// </summary>
    public void NextLevel()
    {
        SceneManager.LoadScene("0_Menu");
        GameManager.Instance.NextLevel = true;
        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }

    #endregion

    #region Switch View Mode
    
    /// <summary>
    /// Picks the camera switch from the current fpvMode, then reads fpvMode again for the time
    /// scale, so the scale follows whatever fpvMode holds after the switch; the aim is refreshed
    /// last.
    /// </summary>
    public void SwitchViewMode()
    {
        if (fpvMode) AdaptiveCamera.instance.GotoTPV();
        else AdaptiveCamera.instance.GotoFPV();

        Time.timeScale = fpvMode ? 1f : 1.5f;

        shooter.UpdateAim();
    }

    #endregion

    #region Pause
    
    public void TogglePause()
    {
        if (gameState == State.StartUp || gameState == State.Complete) return;

        isPlaying = !isPlaying;

        PanelPause.SetActive(!isPlaying);

        // Nested choice: pausing gives 0 and freezes scaled time; resuming gives 1 in bow view or
        // 1.5 otherwise.
        Time.timeScale = isPlaying ? fpvMode ? 1f : 1.5f : 0f;

        gameState = isPlaying ? State.InGame : State.Paused;
    }

    #endregion
    
    #region Settings Panel
    
    public void UpdateSensivitySlider()
    {
        // Each slider change rewrites the whole IO data file.
        IO.data.sensivity = sensivitySlider.value;
        
        IO.data.Save();
    }
        
    #endregion

  
    // loadmenu button
    public void LoadMenu()
    {
        // Loads by build index 1 rather than by scene name.
        SceneManager.LoadScene(1);
        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }


    // load shop button
    public void Load_Shop()
    {
        SceneManager.LoadScene(1);
        // isShop makes MenuController.Update open its shop panel once and clear the flag.
        GameManager.Instance.isShop = true;
        AdmobAds.Ads.RemoveTopCentreBanner();

        Analytics.CustomEvent("OpenShop", new Dictionary<string, object>
        {
          { "Open", 0 }

        });


    }

    // load shop button
    public void Load_Shop2()
    {
        SceneManager.LoadScene(1);
        GameManager.Instance.isShop = true;
        AdmobAds.Ads.RemoveTopCentreBanner();
        // gameplayshop set to 1 makes MenuController.Close_Shop leave the shop by starting play
        // instead of just hiding the panel.
        GameManager.Instance.gameplayshop = 1;

        Analytics.CustomEvent("OpenShop", new Dictionary<string, object>
        {
          { "Open", 0 }

        });
    }
    #region Clear Data
    
    public void ToggleDebugPanel()
    {
        // Toggles from activeInHierarchy, so a panel hidden by an inactive parent is treated as
        // closed and gets activated.
        DebugButtonsPanel.SetActive(!DebugButtonsPanel.activeInHierarchy);
    }

    /// <summary>
    /// Resets the IO file to defaults and wipes all PlayerPrefs, including coins, unlocks and the
    /// player name.
    /// </summary>
    public void ClearData()
    {
        IO.data.Clear();
        PlayerPrefs.DeleteAll();
    }
    
    #endregion
    
    #region HUD
    
    /// <summary>
    /// Viewport coordinates in 0..1 are scaled to the canvas size, then shifted by the pivot. With
    /// a 1920x1080 canvas and pivot 0.5, the screen centre (0.5,0.5) gives 960,540 minus 960,540,
    /// i.e. 0,0, and the top-right corner gives 960,540; the viewport depth is dropped.
    /// </summary>
    public Vector2 WorldToCanvasPosition(Vector3 position)
    {
        Vector2 temp = Camera.main.WorldToViewportPoint(position);
        temp.x *= canvasRect.sizeDelta.x;
        temp.y *= canvasRect.sizeDelta.y;
        
        temp.x -= canvasRect.sizeDelta.x * canvasRect.pivot.x;
        temp.y -= canvasRect.sizeDelta.y * canvasRect.pivot.y;

        return temp;
    }
    
    #endregion





    #region New RewardedVideo Script

    /// <summary>
    /// zoneId below is the placement SkipLevel passes to Advertisement.Show.
    /// </summary>
    [Header("Rewarded Video")]
    [Space(10)]

    public string zoneId = "rewardedVideo";

    public void RemoveBanner()
    {
        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }
    public void ShowPauseBanner()
    {
        AdmobAds.Ads.ShowTopCentreBanner();
        AdmobAds.Ads.ShowBottomCentreBanner();
    }
    private int counter_skip = 0;

    /// <summary>
    /// Finished grants the skip by raising unlocklevel to the selected level, the same rule as a
    /// win but without coins or streak changes; Skipped only logs; Failed shows the no-video panel.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded ");

               if(PlayerPrefs.GetInt("unlocklevel") < GameManager.Instance.Selected_Level)
                {
                PlayerPrefs.SetInt("unlocklevel", GameManager.Instance.Selected_Level);
                }

                // Hidden again by OK_Skipped_SuccessButton.
                Success_SkippedLevel.SetActive(true);

                print("level skipped");

                AdmobAds.Ads.ShowTopCentreBanner();
                AdmobAds.Ads.ShowBottomCentreBanner();


                    Analytics.CustomEvent("Skipped Level", new Dictionary<string, object>
       {
          { "Skip", 0 }

       });

                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
            
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed! No Internet Connection");
                NoVideoLoadedPanel.SetActive(true);

                AdmobAds.Ads.ShowTopCentreBanner();
                AdmobAds.Ads.ShowBottomCentreBanner();
             
                break;
        }
    }

    /// <summary>
    /// The outcome arrives later through HandleShowResult, not as a return value here.
    /// </summary>
    public void SkipLevel()
    {
        var options = new ShowOptions { resultCallback = HandleShowResult };

        Advertisement.Show(zoneId, options);
        print("unity");
    }

    /// <summary>
    /// Closes the no-video panel and the banners shown when the video failed.
    /// </summary>
    public void OK_NoVideo_Button()
    {
        NoVideoLoadedPanel.SetActive(false);
        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();
        
    }

    /// <summary>
    /// Like NextLevel, sets NextLevel so the menu opens its levels panel.
    /// </summary>
    public void OK_Skipped_SuccessButton()
    {
        Success_SkippedLevel.SetActive(false);
        SceneManager.LoadScene("0_Menu");
        GameManager.Instance.NextLevel = true;

        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();

    }
    #endregion




}
