/*
 * Drives the main menu: profile, settings, shop, mode selection, level selection and the
 * remove-ads purchase. Start resumes a mode left pending in SelectedMode, resets Selected_Level
 * and the time scale, and reads flags that GameController sets before loading the menu, such as
 * NextLevel. Update applies isLevels to the levels panel every frame, opens the shop once when
 * isShop is set, and refreshes coin and best-score labels from PlayerPrefs. Both play modes need
 * Equiped, which Equip_Bow_Btn sets; otherwise the shop opens and the chosen mode is remembered.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
 using UnityEngine.UI;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Unity adds a GameController when this component is added to an object that lacks one.
/// </summary>
[RequireComponent(typeof(GameController))]
public class MenuController : MonoBehaviour
{

    public GameObject panelSettings;

    public static MenuController data;

    public Slider sensivitySlider;

    private float secretTimer;
    private int secretTaps;


    



  

    public GameObject QuitScreen;
    public GameObject ProfileScreen;

    public Text Player_Name_Text;

    public InputField Plyer_Input;


    public Text Player_Best_Distance;
    public Text Player_Best_Score;



    public GameObject Btn_Save_Profile;

    public GameObject  Btn_Back_Profile;

    public Text Total_Coins;
    
    public Dropdown Country_Flag_DragDrop;


     public GameObject Panel_Bonus;
    public GameObject Panel_Levels;
    public GameObject Panel_Shop;

	public GameObject Daily_Reward_Panel;
	public GameObject Loading_Screen;

    /// <summary>
    /// Source of truth for the levels panel: Update shows or hides Panel_Levels from it each frame,
    /// so set this rather than the panel.
    /// </summary>
    public bool isLevels;



    public GameObject main_env;

    public Transform Env_Point;

    public GameObject PanelServices;
    public Button RemoveAdsButton;
    public Text RemoveAdsButtonText;

    public GameObject AdsPurchasePanel;

    public GameObject SuccessAdsPanel;
    public GameObject FailAdsPanel;



   

    /// <summary>
    /// Runs each time the object is enabled, so a completed remove-ads purchase keeps the button
    /// disabled.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("RemoveAds") > 0)
        {
            RemoveAdsButtonText.text = "Ads Removed";
            RemoveAdsButton.GetComponent<Button>().interactable = false;
        }
    }


    #region Unity Methods



    private void Start()
    {

        // SelectedMode 1 or 2 is left by Story_Mode or Companion_Mode when no bow was equipped;
        // setting it to 3 first makes the resume run once, and the second check then fails.
        if(PlayerPrefs.GetInt("SelectedMode") ==1)
            {
            PlayerPrefs.SetInt("SelectedMode", 3);
            StartCoroutine(WaitForStoryLoading());
        }


        if (PlayerPrefs.GetInt("SelectedMode") == 2)
        {
            PlayerPrefs.SetInt("SelectedMode", 3);
            StartCoroutine(WaitFor1V1Loading());
        }

        // Clears the level choice; Level_Btn or Close_Shop sets it before gameplay loads.
        GameManager.Instance.Selected_Level = 0;
       
        // Gameplay can leave the time scale at 0 when paused or at 1.5; the coroutines and Invoke
        // here run on scaled time.
        Time.timeScale = 1.0f;

        data = this;

        panelSettings.SetActive(false);

        sensivitySlider.value = IO.data.sensivity;


        // Name is 1 only after Save_Profile_Btn; until then every menu start resets the name to
        // Player.
        if (PlayerPrefs.GetInt("Name") != 1)
        {
            Player_Name_Text.text = "Player";
            PlayerPrefs.SetString("PlayerName", "Player");
        }
        else
        {
            Player_Name_Text.text = PlayerPrefs.GetString("PlayerName").ToString();
            
        }

        // for editing
        Plyer_Input.GetComponent<InputField>().text = PlayerPrefs.GetString("PlayerName").ToString();
        Country_Flag_DragDrop.value = PlayerPrefs.GetInt("CountryFlag");



		// One-shot flag from GameController's NextLevel or OK_Skipped_SuccessButton; clearing it
		// keeps later menu starts on the main screen.
		if (GameManager.Instance.NextLevel == true)
		{
			isLevels = true;
			GameManager.Instance.NextLevel = false;
		}
    }

    

    public void UpdateSensivitySlider()
    {
        IO.data.sensivity = sensivitySlider.value;
        IO.data.Save();
    }
    

    

    private void Update()
    {
        if (isLevels == true)
        {
            Panel_Levels.SetActive(true);
        }

        else if (isLevels == false)
        {
            Panel_Levels.SetActive(false);
        }

       // Clearing isShop after opening lets the shop panel be closed normally afterwards.
       if (GameManager.Instance.isShop == true)
        {
            Panel_Shop.SetActive(true);
            GameManager.Instance.isShop = false;
        }

        if (Input.GetKeyDown("escape"))
        {
            Application.Quit();

        }


        // Labels are re-read from PlayerPrefs every frame, so coin changes show without extra
        // calls.
        Total_Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();

        Player_Best_Distance.text = PlayerPrefs.GetFloat("BestDistance").ToString();
        Player_Best_Score.text = PlayerPrefs.GetInt("BestScore").ToString();
        
    }

	/// <summary>
	/// The async load keeps the loading screen visible while the scene loads.
	/// </summary>
	public void LoadScene(int scene_id)
	{
		Loading_Screen.SetActive (true);
		SceneManager.LoadSceneAsync(scene_id);
	}

    public void switchSettings()
    {
        // Toggles from activeInHierarchy; the bottom banner is shown on both opening and closing.
        panelSettings.SetActive(!panelSettings.activeInHierarchy);
        AdmobAds.Ads.ShowBottomCentreBanner();
    }

    public void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }

    public void RateGame()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void QuitApplication()
    {
        QuitScreen.SetActive(true);
        AdmobAds.Ads.ShowTopCentreBanner();
        AdmobAds.Ads.ShowBottomCentreBanner();
    }

    public void Yes_Quit()
    {
        Application.Quit();
        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }

    public void No_Quit()
    {
        QuitScreen.SetActive(false);
        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }

    public void Profile_Btn()
    {
        ProfileScreen.SetActive(true);
        Plyer_Input.GetComponent<InputField>().text = PlayerPrefs.GetString("PlayerName").ToString();
        AdmobAds.Ads.ShowTopCentreBanner();
    }

    /// <summary>
    /// Stores name and country, marks Name as set so Start stops resetting it, and hides the
    /// profile screen.
    /// </summary>
    public void Save_Profile_Btn()
    {


        PlayerPrefs.SetString("PlayerName", Plyer_Input.GetComponent<InputField>().text.ToString());

        PlayerPrefs.SetInt("CountryFlag", Country_Flag_DragDrop.value);

        Player_Name_Text.text = PlayerPrefs.GetString("PlayerName").ToString();

        ProfileScreen.SetActive(false);

        PlayerPrefs.SetInt("Name", 1);
        AdmobAds.Ads.RemoveTopCentreBanner();
    }

    /// <summary>
    /// Without an equipped bow the shop opens and SelectedMode 1 is stored, so the next Start of
    /// this menu resumes story mode.
    /// </summary>
    public void Story_Mode()
    {
        if (PlayerPrefs.GetInt("Equiped") >= 1)
        {
                 StartCoroutine(WaitForStoryLoading());
            }
            else
            {
                Panel_Shop.SetActive(true);   // open shop to equip gun
            PlayerPrefs.SetInt("SelectedMode", 1);
        }

        

    }

    /// <summary>
    /// Same rule as Story_Mode, storing SelectedMode 2 so the next menu Start loads the 1V1 scene.
    /// </summary>
    public void Companion_Mode()
    {
        if (PlayerPrefs.GetInt("Equiped") >= 1)
        {
                 StartCoroutine(WaitFor1V1Loading());
                
            }
            else
            {

                Panel_Shop.SetActive(true);   // open shop to equip gun
            PlayerPrefs.SetInt("SelectedMode", 2);
        }
           
    }

    public void OK_Settings_Btn()
    {
        panelSettings.SetActive(false);
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }

    public void More_Btn(string morelink)
    {
        Application.OpenURL(morelink);
    }

    public void RateUs_Btn(string RateUslink)
    {
        Application.OpenURL(RateUslink);
    }

    public void BonusCoins_Btn()
    {
        Panel_Bonus.SetActive(true);
        AdmobAds.Ads.ShowBottomCentreBanner();
    }

    public void BackCoins_Btn()
    {
        Panel_Bonus.SetActive(false);
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }

    


    public void ServicesBtn()
    {
        PanelServices.SetActive(true);
        AdmobAds.Ads.ShowTopCentreBanner();
        AdmobAds.Ads.ShowBottomCentreBanner();
    }

    public void BackServicesBtn()
    {
        PanelServices.SetActive(false);
        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }

    public void Back_Story_Mode_Btn()
    {
        isLevels = false;
    }

    public void Level_Btn(int level)
    {
        // unlocklevel is the highest level won, so the level after it is the last one open.
        if (level > PlayerPrefs.GetInt("unlocklevel") + 1)
        {
            return;
        }

        // E.g. with unlocklevel 2, levels 1 to 3 load and level 4 returns early.
        GameManager.Instance.Selected_Level = level;
        Loading_Screen.SetActive(true);
        SceneManager.LoadScene("My_Arcade_Mode");
    }

    public void Equip_Bow_Btn(int bow)
    {
        PlayerPrefs.SetInt("UseBow", bow);
        PlayerPrefs.SetInt("Equiped", 1);
    }

    public void Open_Shop()   //shop btn
    {
        Panel_Shop.SetActive(true);
        GameManager.Instance.isShop = false;

        Analytics.CustomEvent("OpenShop", new Dictionary<string, object>
        {
          { "Open", 0 }

        });
    }

    public void Close_Shop()  // back btn or purchase btn (agr in mins sa background btn sa shop open hota ha to us ka logic ha neechy wala if condition)
    {
        // GameController.Load_Shop2 sets gameplayshop to 1; then gameplayint picks the exit: 1
        // starts level 1, 2 runs Companion_Mode, and any other value leaves the shop panel as it
        // is. The flag is cleared first so the next close just hides the panel.
        if(GameManager.Instance.gameplayshop ==1)
        {
            GameManager.Instance.gameplayshop = 0;

            if (GameManager.Instance.gameplayint == 1)
            {
                GameManager.Instance.Selected_Level = 1;
              
                SceneManager.LoadScene("My_Arcade_Mode");
                Loading_Screen.SetActive(true);
            }

            else if (GameManager.Instance.gameplayint == 2)
            {
               
                Companion_Mode();
            }
        }
        else
        {
            Panel_Shop.SetActive(false);
        }
    }


    // story mode wait coroutine
    IEnumerator WaitForStoryLoading()
    {
        // Two seconds in all: one before the interstitial and one after, then isLevels lets Update
        // show the levels panel.
        Loading_Screen.SetActive(true);
        yield return new WaitForSeconds(1f);
        AdmobAds.Ads.ShowInterstitial();
        yield return new WaitForSeconds(1f);
        Loading_Screen.SetActive(false);
        isLevels = true;

        print("levels_screen");
    }

    // 1v1 wait coroutine
    IEnumerator WaitFor1V1Loading()
    {
        Loading_Screen.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        // Loads the 1V1 scene after 1.5 seconds of loading screen.
        SceneManager.LoadScene("My_1V1_Mode");
        
    }

    
    

    public void Buy_Remove_Ads()
    {
        AdsPurchasePanel.SetActive(true);
        
    }

    /// <summary>
    /// The purchase is not awaited; CheckAdsPurchase reads the RemoveAds flag one second later and
    /// shows failure if it is not yet set.
    /// </summary>
    public void YesAds()
    {
        IAPManager.Instance.BuyRemoveAds();
        Invoke("CheckAdsPurchase",1f);
    }

    public void No_OR_Ok_Ads()
    {
        AdsPurchasePanel.SetActive(false);
        SuccessAdsPanel.SetActive(false);
        FailAdsPanel.SetActive(false);
        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }

    void CheckAdsPurchase()
    {
        // RemoveAds above 0 marks the purchase done; the button is disabled the same way as in
        // OnEnable.
        if (PlayerPrefs.GetInt("RemoveAds") > 0)
        {
            SuccessAdsPanel.SetActive(true);
            RemoveAdsButtonText.text = "Ads Removed";
            RemoveAdsButton.GetComponent<Button>().interactable = false;
            AdmobAds.Ads.ShowTopCentreBanner();
            AdmobAds.Ads.ShowBottomCentreBanner();
        }
        else
        {
            FailAdsPanel.SetActive(true);
            AdmobAds.Ads.ShowTopCentreBanner();
            AdmobAds.Ads.ShowBottomCentreBanner();
        }
    }
    #endregion        
}
