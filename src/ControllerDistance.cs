/*
 * Runs the distance mode of an archery game: each miss costs one of the lives, hits scoring above
 * 8 add lives, and every hit moves the shooting position further from the target. Arrow.OnHit and
 * Arrow.OnFail, subscribed while the component is enabled, drive Hit and Fail. These update the
 * combo and bonus counters and then pass control to ArrowCompleted. ArrowCompleted advances the
 * distance and spawns the next arrow or starts the game-over coroutine. It also records a new best
 * in IO.data and PlayerPrefs and switches the wind images and target speed by distance band.
 * ResetData, called from Start, sets the starting distance, the lives and the default lamp colour
 * before any hit arrives.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GameController))]
public class ControllerDistance : MonoBehaviour
{
    public Shooter shooter;
    public GameObject PanelStart;
    public GameObject target;
    public int startDistance;
    public GameObject[] Hearts;
    public Text distanceTxt;
    public Text bestDistanceTxt;
    public Text FinalScoreValue;
    public Text pop_t_targetScore;
    public Text pop_t_aim;
    public Text pop_t_big_target;
    public GameObject pop_delta_hearts;
    public Color[] colors;
    public Image[] aimLamps;
    public Image[] targetLamps;
    public Image bonusTargetIcon;
    public Image bonusAimIcon;

    /// <summary>
    /// Consecutive hits scoring above 8 needed to open the target bonus; the target lamps show
    /// progress toward it.
    /// </summary>
    public int bonusTargetCombo = 3;
    /// <summary>
    /// Consecutive hits of any score needed to open the aim bonus, which extends the shooter's aim
    /// through UpdateAim.
    /// </summary>
    public int bonusAimCombo = 5;
    /// <summary>
    /// Throws an open target bonus lasts before SetBonusState closes it; hits and misses both
    /// count.
    /// </summary>
    public int bonusTargetLife = 3;
    /// <summary>
    /// Throws an open aim bonus lasts; Hit and Fail both spend them.
    /// </summary>
    public int bonusAimLife = 3;

    /// <summary>
    /// Remaining lives; ArrowCompleted ends the game once this is 0 or below.
    /// </summary>
    int lifes;
    int startLifesCount  = 3;
    /// <summary>
    /// World units per metre of distance, used to place the arrow spawn on the x axis.
    /// </summary>
    int unitsPerMeter = 3;
    Color lampDefaultColor;
    float distance;

    int comboHits;
    int comboYellowHits;
    int comboHits_bonusTarget;
    bool bonusTargetActive;
    int bonusTargetThrows;
    int comboHits_bonusAim;
    bool bonusAimActive;
    int bonusAimThrows;
    float lastRecord;
    bool hitRecord;
    bool lastArrow;
    #region
    public Text My_Lifes_Text;

    public Text My_FinalBest_Score_Text;

    public Text Distance_Starting_Text;
    public string VoiceName;
    public GameObject Play_Button;
    
    /// <summary>
    /// Indices 0 to 7 follow the distance bands in ArrowCompleted; index 8 is the image shown below
    /// 10 m.
    /// </summary>
    public GameObject[] WindImgs;
    public GameObject target_block;
    #endregion

    int Environment_Ins;
    /// <summary>
    /// Random.Range with int bounds excludes 8, so the draw is 0 to 7. Because 3 becomes 4 and 6
    /// becomes 5, environments 3 and 6 are never selected, and 4 and 5 are twice as likely as the
    /// others.
    /// </summary>
    void OnEnable()
    {
        Arrow.OnHit += Hit;
        Arrow.OnFail += Fail;
        
        Environment_Ins = Random.Range(0, 8);
        if(Environment_Ins == 3)
        {
            Environment_Ins = 4;
        }
        if(Environment_Ins == 6)
        {
            Environment_Ins = 5;
        }
        GameManager.Instance.Selected_Environment = Environment_Ins;
        print("Distance Mode Environment " + GameManager.Instance.Selected_Environment);
    }
    /// <summary>
    /// The Arrow events are reached through the type, so they are static; without unsubscribing, a
    /// disabled controller would keep receiving hits and misses.
    /// </summary>
    void OnDisable()
    {
        Arrow.OnHit -= Hit;
        Arrow.OnFail -= Fail;
   
    }

    /// <summary>
    /// lastRecord is cleared here and then reloaded inside ResetData from IO.data.bs_distance.
    /// </summary>
    void Start()
    {
        lastRecord = 0f;
        ResetData();
        GameManager.Instance.isArrowStay = false;
    }

    /// <summary>
    /// Begins a round after the help panel: the panel is hidden, the under-10 m wind image is shown
    /// and the target speed is set for the starting distance.
    /// </summary>
    public void StartPlay()
    {
        GameController.data.StartPlay();
        if (PanelStart.activeInHierarchy)
        {
            PanelStart.SetActive(false);
            WindImgs[8].SetActive(true);
        }
        UpdateTargetMode();


    }

    /// <summary>
    /// Shows the help panel unless the DistanceSkipHelp preference is set, in which case play
    /// starts at once. In both panel branches the Play button appears 2 seconds later through
    /// wait_to_play.
    /// </summary>
    void ShowPanelStart()

    {
        if(PlayerPrefs.GetInt("DistanceSkipHelp",0)==0)
        {
            PanelStart.SetActive(true);
            Play_Button.SetActive(false);
            if (PlayerPrefs.GetInt("UseBow") > 0 || PlayerPrefs.GetInt("UseArrow") > 0)
            {
                // The intro is only read aloud if a bow or arrow has been chosen; otherwise the
                // method returns after scheduling the Play button.
                Crosstales.RTVoice.Speaker.Speak(Distance_Starting_Text.text, null, Crosstales.RTVoice.Speaker.VoiceForName(VoiceName), true, 1, 1, 1, string.Empty);
            }
            else
            {
                Invoke("wait_to_play", 2f);
                return;
            }
            Invoke("wait_to_play", 2f);
        }
        else
        {
            StartPlay();
        }
      

    }
    void wait_to_play()
    {
        Play_Button.SetActive(true);
    }
    void Update()
    {

    }

    /// <summary>
    /// Flips DistanceSkipHelp between 0 and 1; a missing key counts as 0.
    /// </summary>
    public void ToggleNoShowAgain()
    {
       
        PlayerPrefs.SetInt("DistanceSkipHelp", PlayerPrefs.GetInt("DistanceSkipHelp", 0) == 1 ? 0 : 1);
    }


    /// <summary>
    /// Handles a scored arrow. Life counting for a bonus happens only while that bonus is open and
    /// is checked before it can open, so the hit that opens a bonus is not counted against that
    /// bonus's life.
    /// </summary>
    void Hit(int targetScore, float distance)

    {
        comboHits++;

        // The popup anchor is the first child of the current arrow's first child.
        Transform hitPoint = shooter.currentArrow.transform.GetChild(0).transform.GetChild(0);

        // Without an open aim bonus every hit counts toward bonusAimCombo, so with the default of
        // 5 the fifth consecutive hit opens it. While it is open, each hit spends one of its
        // bonusAimLife throws.
        if (!bonusAimActive)
        {
            comboHits_bonusAim++;
            if (comboHits_bonusAim == bonusAimCombo)
            {
                SetBonusState("aimBonus", true);
            }
        }
        else
        {
            bonusAimThrows++;
            if (bonusAimThrows == bonusAimLife)
            {
                SetBonusState("aimBonus", false);
            }
          
        }
        if (bonusTargetActive)
        {
            bonusTargetThrows++;
            if (bonusTargetThrows == bonusTargetLife)
            {
                SetBonusState("targetBonus", false);
            }
        }


        // Scores above 8 earn extra lives: 9 gives 1 and any higher score gives 2. They also
        // advance the target-bonus combo, which any lower score resets.
        if (targetScore > 8)
        {
            int delta = targetScore == 9 ? 1 : 2;
            lifes += delta;
            PopUpDeltaHeart(delta);
           
            comboYellowHits++;
            if (!bonusTargetActive)
            {
                comboHits_bonusTarget++;
                if (comboHits_bonusTarget == bonusTargetCombo)
                {
                    SetBonusState("targetBonus", true);
                }
            }
           
            SoundController.data.PlayApplauseSound();

        }
        else
        {
            comboYellowHits = comboHits_bonusTarget = 0;
        }

        
        // Colour buckets are above 8, 7 to 8, 5 to 6, 3 to 4, and everything lower, so colors
        // needs at least 5 entries.
        pop_t_targetScore.color = targetScore > 8 ? colors[0] : targetScore > 6 ? colors[1] : targetScore > 4 ? colors[2] : targetScore > 2 ? colors[3] : colors[4];
        pop_t_targetScore.text = targetScore.ToString("F0");
        pop_t_targetScore.GetComponent<RectTransform>().anchoredPosition = GameController.data.WorldToCanvasPosition(hitPoint.position + new Vector3(0, 1.5f, 0));
        Transformer Transformer = pop_t_targetScore.GetComponent<Transformer>();
        Transformer.ScalePunch(Vector3.one, 0.5f, 1, 0.25f, 0f);
        // The score popup starts upside down and turns back by 180 degrees while its scale
        // punches.
        pop_t_targetScore.transform.localEulerAngles = new Vector3(0, 0, -180);
        Transformer.RotateAdd(new Vector3(0, 0, 180), 0.55f, 0f);
        // Each point moves the shooter 0.3 m back, so a 10 adds 3.0 m and a 7 adds 2.1 m.
        ArrowCompleted(targetScore * 0.3f);
        // This runs after ArrowCompleted, so the announced distance already includes this hit.
        my_dis_call();
        // Input is paused here and restored one second later by waittoplay.
        GameController.data.isPlaying = false;
        Invoke("waittoplay", 1f);
     }

    /// <summary>
    /// Speaks the field's raw float value followed by "meters", not the one-decimal text shown on
    /// screen.
    /// </summary>
    void my_dis_call()
    {
        Crosstales.RTVoice.Speaker.Speak(distance.ToString()+"meters", null, Crosstales.RTVoice.Speaker.VoiceForName(VoiceName), true, 1, 1, 1, string.Empty);
    }

    void waittoplay()
    {
            GameController.data.isPlaying = true;
       
    }

    /// <summary>
    /// Handles a miss: every combo counter resets, any open bonus still spends a throw, and one
    /// life is lost with no distance gained.
    /// </summary>
    void Fail()
    {
        
        Transform hitPoint = shooter.currentArrow.transform.GetChild(0).transform.GetChild(0);
   
        comboHits = comboYellowHits = comboHits_bonusTarget = comboHits_bonusAim = 0;
        Crosstales.RTVoice.Speaker.Speak("You Missed The Shot", null, Crosstales.RTVoice.Speaker.VoiceForName(VoiceName), true, 1, 1, 1, string.Empty);

        if (bonusAimActive)
        {
            bonusAimThrows++;
            if (bonusAimThrows == bonusAimLife)
            {
                SetBonusState("aimBonus", false);
            }
         }

        if (bonusTargetActive)
        {
            bonusTargetThrows++;
            if (bonusTargetThrows == bonusTargetLife)
            {
                SetBonusState("targetBonus", false);
     
            }          
         }


        lifes--;
        ArrowCompleted(0);
    }

        /// <summary>
        /// Invoked one second after each completion in the 10 to 15 m band; it enables the
        /// TweenPosition on target_block.
        /// </summary>
        void Dis_Anim_Start()
    {
        target_block.GetComponent<TweenPosition>().enabled = true;
        
    }

    /// <summary>
    /// Shared tail of Hit and Fail. The new distance sets the next spawn x: for example, 12.0 m at
    /// 3 units per metre gives x = 36 at height 6.
    /// </summary>
    void ArrowCompleted(float deltaDistance)
    {

    
        distance += deltaDistance;
        distanceTxt.text = distance.ToString("0.0") + " M";

        float x = distance * unitsPerMeter;
        Vector3 pos = new Vector3(x, 6, 0);

        // Only Fail lowers lifes, so the game ends on the miss that takes it to 0.
        if (lifes>0)
        {
            shooter.SpawnArrow(pos, 1.0f);
        }
        else
        {
            StartCoroutine(GameOver());
        }

        // Every arrow that improves on the stored best updates both texts, PlayerPrefs and
        // IO.data.bs_distance. The record sound needs a previous best above 0 and plays once per
        // run.
        if (distance > IO.data.bs_distance)
        {
            bestDistanceTxt.text = distance.ToString("0.0") + " M";
            PlayerPrefs.SetFloat("BestDistance", distance);
            My_FinalBest_Score_Text.text = distance.ToString() + " M";
            IO.data.bs_distance = distance;
            if (lastRecord > 0 && !hitRecord)
            {
                HitNewRecord();
            }
        }


        // Each band turns on its own image and turns off only the images of the one or two bands
        // directly below it.
        if (distance < 10)
        {
            WindImgs[8].SetActive(true);
           
        }
       
        if(distance >= 10 && distance < 15)
        {
            WindImgs[8].SetActive(false);
            WindImgs[0].SetActive(true);
            Invoke("Dis_Anim_Start", 1f);
            
        }
        else if(distance >= 15 && distance < 17)
        {
            WindImgs[0].SetActive(false);
            WindImgs[1].SetActive(true);
        }
       else if(distance >= 17 && distance < 20)
        {
            WindImgs[0].SetActive(false);
            WindImgs[1].SetActive(false);
            WindImgs[2].SetActive(true);
        }
       else if(distance >= 20 && distance < 22)
        {
            WindImgs[1].SetActive(false);
            WindImgs[2].SetActive(false);
            WindImgs[3].SetActive(true);
        }
       else if(distance >= 22 && distance < 25)
        {
            WindImgs[2].SetActive(false);
            WindImgs[3].SetActive(false);
            WindImgs[4].SetActive(true);
        }
        else if(distance >= 25 && distance < 30)
        {
            WindImgs[4].SetActive(false);
            WindImgs[5].SetActive(true);
        }
        else if (distance >= 30 && distance < 35)
        {
            WindImgs[5].SetActive(false);
            WindImgs[6].SetActive(true);
        }
        
        else if(distance >= 35)
        {
            WindImgs[6].SetActive(false);
            WindImgs[7].SetActive(true);
        }


        FinalScoreValue.text = distance.ToString() + " M";
        UpdateAim();
        UpdateLamps();
        UpdateHearts();
        UpdateTargetMode();

        // The camera moves to the new arrow one second after it is spawned.
        Invoke("GoNextArrow", 1f);
    }


    /// <summary>
    /// Starts a run at startDistance with 3 lives and one spawned arrow. The popups are hidden at
    /// zero scale until their Transformer punches them. lampDefaultColor is read from the first
    /// target lamp, and UpdateLamps returns lamps to that colour.
    /// </summary>
    public void ResetData()
    {
        distance = startDistance;
        shooter.SpawnArrow(new Vector3(startDistance * unitsPerMeter, 6, 0), 1.0f);
        lifes = startLifesCount;
        UpdateHearts();
        AdaptiveCamera.instance.CamFocusArrow();
        UpdateAim();
        distanceTxt.text = distance.ToString("0.0") + " M";      

        // hide pops-up
     
        pop_t_targetScore.transform.localScale =
        pop_t_big_target.transform.localScale =
        pop_t_aim.transform.localScale =
        pop_delta_hearts.transform.localScale = Vector3.zero;

      
        lastRecord = IO.data.bs_distance;
        // With no stored best, the starting distance is written to PlayerPrefs as the best.
        if (lastRecord > 0)
        {
            bestDistanceTxt.text = lastRecord.ToString("0.0") + " M";
            My_FinalBest_Score_Text.text = lastRecord.ToString() + " M";
            PlayerPrefs.SetFloat("BestDistance", lastRecord);
        }
        else
        {
            PlayerPrefs.SetFloat("BestDistance", distance);
        }
        lampDefaultColor = targetLamps[0].color;
    }


    public void UpdateHearts()
    {
        My_Lifes_Text.text = lifes.ToString();
    }


    /// <summary>
    /// Builds text such as "+2Shots" and spins the popup upright from -180 degrees while punching
    /// its scale.
    /// </summary>
    void PopUpDeltaHeart(int delta)
    {
        pop_delta_hearts.GetComponentInChildren<Text>().text = delta > 0 ? "+" : "-";
        pop_delta_hearts.GetComponentInChildren<Text>().text += Mathf.Abs(delta) + "Shots";

        pop_delta_hearts.transform.localRotation = Quaternion.Euler(0, 0, -180);


        Transformer Transformer = pop_delta_hearts.GetComponent<Transformer>();
        Transformer.ScalePunch(Vector3.one, 0.75f, 1, 1.5f, 0f);
        Transformer.RotateAdd(new Vector3(0, 0, 180), 0.75f, 0f);

    }

    /// <summary>
    /// Lamp n, counting from 1, turns green once its combo reaches n; a target combo of 2 lights
    /// the first two target lamps.
    /// </summary>
    void UpdateLamps()
    {
        int count = 1; foreach (Image lamp in targetLamps) { if (comboHits_bonusTarget >= count) { lamp.color = Color.green; } else { lamp.color = lampDefaultColor; } count++; }
        count = 1; foreach (Image lamp in aimLamps) { if (comboHits_bonusAim >= count) { lamp.color = Color.green; } else { lamp.color = lampDefaultColor; } count++; }
    }

    /// <summary>
    /// Opening or closing a bonus resets its combo and throw counters; an unknown name changes
    /// nothing.
    /// </summary>
    void SetBonusState(string bonusName, bool enable)
    {
        switch (bonusName)
        {
            case "targetBonus":
                bonusTargetActive = enable;
                comboHits_bonusTarget = 0;
                bonusTargetThrows = 0;
                UpdateLamps();
                if (bonusTargetActive)
                {
                    
                    SoundController.data.PlayBonusOpen();
                }
                
                break;
            case "aimBonus":
                bonusAimActive = enable;
                comboHits_bonusAim = 0;
                bonusAimThrows = 0;
                UpdateAim();
                UpdateLamps();
                if (bonusAimActive)
                {
                    
                    SoundController.data.PlayBonusOpen();
                }
             
                break;
        }
    }

    /// <summary>
    /// The net effect is a speed of 0.05 up to and including 30 m, and 0.1 beyond it.
    /// </summary>
    void UpdateTargetMode()
    {
        target.transform.parent.GetComponent<Target>().SetTargetSpeed(0.1f);
        if (distance <= 30f)
        {
            target.transform.parent.GetComponent<Target>().SetTargetSpeed(0.05f);
        }

        if (distance > 30f)
        {

            target.transform.parent.GetComponent<Target>().SetTargetSpeed(0.1f);
        }
    }

    /// <summary>
    /// hitRecord stops the record sound from repeating for the rest of the run.
    /// </summary>
    public void HitNewRecord()
    {
        SoundController.data.PlayNewRecord();
        hitRecord = true;
    }



    /// <summary>
    /// fpvMode chooses between first-person view and the arrow-focus camera.
    /// </summary>
    void GoNextArrow()
    {
        if (GameController.data.fpvMode)
        {
            AdaptiveCamera.instance.GotoFPV();
        }
        else
        {
            AdaptiveCamera.instance.CamFocusArrow();
        }
    }
    /// <summary>
    /// Mirrors bonusAimActive onto the shooter's extended aim.
    /// </summary>
    public void UpdateAim()
    {
        if (bonusAimActive)
        {
            shooter.isAimExtended = true;
        }
        else
        {
            shooter.isAimExtended = false;
        }

    }


    /// <summary>
    /// GameController.data.Complete runs 2 seconds after the final miss.
    /// </summary>
    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(2f);
        GameController.data.Complete();
    }
}
