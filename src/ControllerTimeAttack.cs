/*
 * Runs the time-attack mode, in which a draining time bar limits play and each hit refills it in
 * proportion to its score and adds points. Arrows spawn at random points inside spawnCollider.
 * Update drains the bar and drives a clock sound whose pitch rises as time runs out. Hit and Fail,
 * subscribed through Arrow's events, update the combo and bonus counters and pass control to
 * ArrowCompleted. ArrowCompleted spawns the next arrow while time remains and switches the wind
 * images by score. lastArrow is set by whichever of Update, Throw or ArrowCompleted first sees the
 * bar empty, and AddScore saves each new best to IO.data at once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GameController))]
public class ControllerTimeAttack : MonoBehaviour
{
    public Shooter shooter;
    public GameObject PanelStart;
    public GameObject target;
    /// <summary>
    /// Drain rate: Update removes gameSpeed/100 of the bar per second, so a value of 5 empties a
    /// full bar in 20 seconds.
    /// </summary>
    public float gameSpeed = 0;
    public Image timeProgress;
    /// <summary>
    /// Lifetime passed to Shooter.SpawnArrow for arrows after the first; ResetData spawns the first
    /// one with 1.0.
    /// </summary>
    public float arrowLifeTime;
    public Text scoreTxt;
    public Text bestScoreTxt;
    public Text FinalScoreValue;
    public Text My_Final_Best_Score;
    public Text pop_t_comboScore;
    public Text pop_t_targetScore;
    public Text pop_t_aim;
    public Text pop_t_big_target;
    public BoxCollider spawnCollider;
    public Color[] colors;
    public Image[] aimLamps;
    public Image[] targetLamps;
    public Image bonusTargetIcon;
    public Image bonusAimIcon;
    public AudioSource ClockSound;
    
    /// <summary>
    /// Consecutive hits scoring above 8 needed to open the target bonus.
    /// </summary>
    public int bonusTargetCombo = 3;
    /// <summary>
    /// Consecutive hits of any score needed to open the aim bonus.
    /// </summary>
    public int bonusAimCombo = 5;
    /// <summary>
    /// Throws an open bonus lasts, counted on both hits and misses; the aim bonus uses bonusAimLife
    /// below.
    /// </summary>
    public int bonusTargetLife = 3;
    public int bonusAimLife = 3;
    Color lampDefaultColor;

    int score;
    /// <summary>
    /// Sum of target scores over the current run of consecutive hits; Fail resets it.
    /// </summary>
    int comboScore;

    int comboHits;
    int comboYellowHits;
    int comboHits_bonusTarget;
    bool bonusTargetActive;
    int bonusTargetThrows;
    int comboHits_bonusAim;
    bool bonusAimActive;
    int bonusAimThrows;
    int lastRecord;
    bool hitRecord;
    /// <summary>
    /// Set once the time bar is empty; the arrow completing after that ends the game.
    /// </summary>
    bool lastArrow;
    #region
    public string VoiceName;
    public Text Time_Starting_Text;
    public GameObject Play_Button;
    public GameObject Bow_Compound;
    public GameObject[] WindImg;
    #endregion
    int Environment_Ins;
    public static int Env_No;
    /// <summary>
    /// The environment is drawn uniformly from 0 to 7, since the int overload of Random.Range
    /// excludes 8.
    /// </summary>
    void OnEnable()
    {
        Arrow.OnHit += Hit;
        Arrow.OnFail += Fail;
        Arrow.OnThrow += Throw;
        Environment_Ins = UnityEngine.Random.Range(0, 8);
        GameManager.Instance.Selected_Environment = Environment_Ins;
        print("Time Mode Environment " + GameManager.Instance.Selected_Environment);
    }
    void OnDisable()
    {
        Arrow.OnHit -= Hit;
        Arrow.OnFail -= Fail;
        Arrow.OnThrow -= Throw;
    }

    void Start()
    {
        ResetData();
        GameManager.Instance.isArrowStay = false;
    }

    void Update()
    {
        if (GameController.data.gameState == GameController.State.InGame)
        {
            // Scaling by frame time makes the drain a rate per second rather than per frame.
            timeProgress.fillAmount -= gameSpeed * Time.deltaTime / 100;
            // Image.fillAmount is clamped at 0, so this exact comparison is reached. lastArrow
            // makes completion fire once; an arrow in flight completes it through GameOver.
            if (timeProgress.fillAmount == 0 && !lastArrow)
            {
                lastArrow = true;
                ClockSound.Stop();
                if (!shooter.isArrowShooted) GameController.data.Complete ();
            }
            if (!ClockSound.isPlaying && !lastArrow)
            {
                ClockSound.Play();
            }
            // Pitch climbs from 1 at a full bar to 2 at an empty one.
            ClockSound.pitch = 2 - timeProgress.fillAmount;
        }
        else
        {
            // Outside InGame the clock is only paused, so Play resumes it where it stopped.
            if (ClockSound.isPlaying == true) ClockSound.Pause();
        }


    }

    /// <summary>
    /// Puts the target in mode 2 at speed 0.1 for the round; GoNextArrow later lowers the speed
    /// past 1000 points in first-person view.
    /// </summary>
    public void StartPlay()
    {

        GameController.data.StartPlay();

        if (PanelStart.activeInHierarchy)
        {
            PanelStart.SetActive(false);

        }
       
        ClockSound.Play();
        target.transform.parent.GetComponent<Target>().SetTargetMode(2);
        target.transform.parent.GetComponent<Target>().SetTargetSpeed(0.1f);

    }

    /// <summary>
    /// Shows the help panel unless TimeSkipHelp is set, and otherwise starts at once; the Play
    /// button appears 2 seconds later in both panel branches.
    /// </summary>
    void ShowPanelStart()

    {
        if (PlayerPrefs.GetInt("TimeSkipHelp",0) == 0)
        {
            PanelStart.SetActive(true);
            Play_Button.SetActive(false);
            if(PlayerPrefs.GetInt("UseBow") >0 || PlayerPrefs.GetInt("UseArrow") >0 )
            {
                Crosstales.RTVoice.Speaker.Speak(Time_Starting_Text.text, null, Crosstales.RTVoice.Speaker.VoiceForName(VoiceName), true, 1, 1, 1, string.Empty);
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
    /// <summary>
    /// Flips TimeSkipHelp between 0 and 1; a missing key counts as 0.
    /// </summary>
    public void ToggleNoShowAgain()
    {
        PlayerPrefs.SetInt("TimeSkipHelp", PlayerPrefs.GetInt("TimeSkipHelp", 0) == 1 ? 0 : 1);
    }

    /// <summary>
    /// An arrow released after the bar has emptied becomes the last arrow; its Hit or Fail then
    /// reaches GameOver through ArrowCompleted.
    /// </summary>
    void Throw()
    {
        if(timeProgress.fillAmount == 0 && !lastArrow )
        {
            lastArrow = true;
            ClockSound.Stop();
        }
    }
    /// <summary>
    /// Time refills only while the game is not on its last arrow, by gameSpeed × score / 200. With
    /// gameSpeed 5, a 10 adds 0.25 of the bar, and Image.fillAmount caps the bar at full.
    /// </summary>
    void Hit(int targetScore, float distance)
    {
        if(!lastArrow) timeProgress.fillAmount += gameSpeed * targetScore / 200;

        comboHits++;

        Transform hitPoint = shooter.currentArrow.transform.GetChild(0).transform.GetChild(0);

        // Life counting runs only in the active branches, which are checked before activation, so
        // the hit that opens a bonus is not counted against its life.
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



        // Only scores above 8 build the target-bonus combo; any lower score resets it.
        if (targetScore > 8)
        {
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

        // Points grow with the streak because the running total is added on each hit: hits of 10
        // then 9 add 10 and then 19, 29 in all.
        comboScore += targetScore;

        pop_t_targetScore.color = targetScore > 8 ? colors[0] : targetScore > 6 ? colors[1] : targetScore > 4 ? colors[2] : targetScore > 2 ? colors[3] : colors[4];
        pop_t_targetScore.text = comboHits > 1 ? "+" + targetScore.ToString("F0") : "+" + targetScore.ToString("F0");
        pop_t_targetScore.GetComponent<RectTransform>().anchoredPosition = GameController.data.WorldToCanvasPosition(hitPoint.position + new Vector3(0, 1.5f, 0));
        Transformer Transformer = pop_t_targetScore.GetComponent<Transformer>();
        Transformer.ScalePunch(Vector3.one, 0.5f, 1, 0.25f, 0f);

       
        pop_t_targetScore.transform.localEulerAngles = new Vector3(0, 0, -180);
        Transformer.RotateAdd(new Vector3(0, 0, 180), 0.55f, 0f);

        //add combo!
        if (comboHits > 1)
        {
            // From the second consecutive hit, the running combo total pops up below the hit
            // point, then flies to the score text while punching in from zero scale.
            pop_t_comboScore.text = "+" + comboScore.ToString();
            pop_t_comboScore.GetComponent<RectTransform>().anchoredPosition = GameController.data.WorldToCanvasPosition(hitPoint.position - new Vector3(0, 2, 0));
            Transformer transformer = pop_t_comboScore.GetComponent<Transformer>();
            transformer.MoveTo(
                GameController.data.WorldToCanvasPosition(scoreTxt.transform.position),
                     1.0f, 0.5f
             );
            pop_t_comboScore.transform.localScale = Vector3.zero;
            transformer.ScalePunch(Vector3.one, 0.5f, 1, 1f, 0f);
        }
        // Announces the target score followed by the word "seconds".
        Crosstales.RTVoice.Speaker.Speak(targetScore.ToString()+"seconds", null, Crosstales.RTVoice.Speaker.VoiceForName(VoiceName), true, 1, 1, 1, string.Empty);



        AddScore(comboScore);
        ArrowCompleted();
        // Input pauses for one second; waittoplay restores it.
        GameController.data.isPlaying = false;
        Invoke("waittoplay", 1f);
    }

    void waittoplay()

    {
            GameController.data.isPlaying = true;
       
    }
    /// <summary>
    /// A miss resets all combos and the running combo score, spends a throw of any open bonus, and
    /// adds no time or points.
    /// </summary>
    void Fail()
    {
        Transform hitPoint = shooter.currentArrow.transform.GetChild(0).transform.GetChild(0);

        comboHits = comboYellowHits = comboHits_bonusTarget = comboHits_bonusAim =  comboScore = 0;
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



        ArrowCompleted();
    }

    /// <summary>
    /// Shared tail of Hit and Fail. GameOver starts only if lastArrow was already set on entry, and
    /// a new arrow spawns only while the bar still holds time.
    /// </summary>
    void ArrowCompleted()
    {

        if (lastArrow)
        {
            StartCoroutine(GameOver());
        }
        else
        {
            UpdateAim();
        }

        FinalScoreValue.text = score.ToString();

        UpdateLamps();

        Invoke("GoNextArrow", 1f);
        // The next arrow uses arrowLifeTime and a random point inside spawnCollider.
        if (timeProgress.fillAmount > 0) shooter.SpawnArrow(GetRandomPosInCollider(), arrowLifeTime);
        if (timeProgress.fillAmount == 0 && !lastArrow )
        {
            lastArrow = true;
            ClockSound.Stop();
        }
        AdaptiveCamera.instance.CamFocusArrow();


        #region
        // Score bands pick the wind image. The final branch runs only from 2000 up, because scores
        // from 1800 to 1999 are caught by the branch before it.
        if (score >= 100 && score < 400)
        {
            WindImg[0].SetActive(true);
        }
        else if (score >= 400 && score < 500)
        {
            WindImg[0].SetActive(false);
            WindImg[1].SetActive(true);
        }
        else if (score >= 500 && score < 600)
        {
            WindImg[1].SetActive(false);
        }
        else if (score >= 600 && score < 900)
        {
            WindImg[2].SetActive(true);
        }
        else if (score >= 900 && score < 1200)
        {
            WindImg[2].SetActive(false);
            WindImg[3].SetActive(true);
        }
        else if (score >= 1200 && score < 1600)
        {
            WindImg[3].SetActive(false);
            WindImg[4].SetActive(true);
        }
        else if (score >= 1600 && score < 1800)
        {
            WindImg[4].SetActive(false);
            WindImg[5].SetActive(true);
        }
        else if (score >= 1800 && score < 2000)
        {
            WindImg[5].SetActive(false);
            WindImg[6].SetActive(true);
        }
        else if (score >= 1800)
        {
            WindImg[6].SetActive(false);
            WindImg[7].SetActive(true);
        }
        #endregion
    }

    /// <summary>
    /// In first-person view, spawnCollider moves to x 34, 44 or 54 past 500, 1000 and 1500 points,
    /// and later checks override earlier ones, so 1200 points gives 44. This runs a second after
    /// ArrowCompleted has spawned the current arrow, so the move affects the next spawn.
    /// </summary>
    void GoNextArrow()
    {
        if (GameController.data.fpvMode)
        {
            AdaptiveCamera.instance.GotoFPV();
            if (score > 500)
            {
                print("Increase Distance Of Bow");
                spawnCollider.transform.position = new Vector3(34, spawnCollider.transform.position.y, spawnCollider.transform.position.z);
            }
            if (score > 1000)
            {
                print("Increase Distance Of Bow");
                spawnCollider.transform.position = new Vector3(44, spawnCollider.transform.position.y, spawnCollider.transform.position.z);
            }

            if (score > 1500)
            {
                print("Increase Distance Of Bow");
                spawnCollider.transform.position = new Vector3(54, spawnCollider.transform.position.y, spawnCollider.transform.position.z);
            }

            if (score > 1000)
            {
                target.transform.parent.GetComponent<Target>().SetTargetSpeed(0.05f);
             }
        }
        else
        {
            AdaptiveCamera.instance.CamFocusArrow();
        }
    }

    /// <summary>
    /// Lamp n lights green once its combo reaches n; the others return to the lampDefaultColor read
    /// in ResetData.
    /// </summary>
    void UpdateLamps()
    {
        int count = 1; foreach (Image lamp in targetLamps) { if (comboHits_bonusTarget >= count) { lamp.color = Color.green; } else { lamp.color = lampDefaultColor; } count++; }

        count = 1; foreach (Image lamp in aimLamps) { if (comboHits_bonusAim >= count) { lamp.color = Color.green; } else { lamp.color = lampDefaultColor; } count++; }
    }

    /// <summary>
    /// Each switch resets that bonus's combo and throw counters. Opening either bonus plays the
    /// bonus sound, and the aim bonus also updates the shooter's aim.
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
    /// Punches the sprite to 1.2 scale and makes it fully opaque while keeping its RGB.
    /// </summary>
    void HitSectorSprite(Image sprite)
    {
        sprite.GetComponent<Transformer>().ScalePunch(new Vector3(1.2f, 1.2f), 0.3f, 1, 0);

        Color alpha = sprite.color;
        alpha.a = 1;
        sprite.color = alpha;
    }



    /// <summary>
    /// Every improvement over IO.data.bs_arcade is saved at once to PlayerPrefs and IO; the record
    /// sound needs a previous best above 0.
    /// </summary>
    public void AddScore(int score_value)
    {
        score += score_value;
        scoreTxt.text = score.ToString();
        if (score > IO.data.bs_arcade)
        {
            bestScoreTxt.text = score.ToString();
            My_Final_Best_Score.text = score.ToString();
            PlayerPrefs.SetInt("BestScore", score);
            IO.data.bs_arcade = score;
            IO.data.Save();
            if (lastRecord > 0 && !hitRecord)
            {
                HitNewRecord();
            }
        }
    }

    /// <summary>
    /// hitRecord keeps the record sound to once per run.
    /// </summary>
    public void HitNewRecord()
    {
        SoundController.data.PlayNewRecord();
        hitRecord = true;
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
    /// lampDefaultColor is read from the first target lamp before anything else, and the first
    /// arrow gets a lifetime of 1.0 rather than arrowLifeTime. The popups stay hidden at zero scale
    /// until they are punched.
    /// </summary>
    public void ResetData()
    {
        lampDefaultColor = targetLamps[0].color;
        score = 0;
        shooter.SpawnArrow(GetRandomPosInCollider(), 1.0f);
        AdaptiveCamera.instance.CamFocusArrow();
        UpdateAim();
        scoreTxt.text = score.ToString();


        // hide pops-up
       
        pop_t_targetScore.transform.localScale =
        pop_t_comboScore.transform.localScale =
        pop_t_big_target.transform.localScale =
        pop_t_aim.transform.localScale = Vector3.zero;

       
        lastRecord = IO.data.bs_arcade;
        bestScoreTxt.text = lastRecord.ToString();
        My_Final_Best_Score.text = lastRecord.ToString();
    }

    /// <summary>
    /// Picks x and y uniformly within the collider's world bounds and keeps z at the centre. For
    /// example, centre (30, 5, 0) and size (4, 2, 6) give x in 28..32 and y in 4..6.
    /// </summary>
    public Vector3 GetRandomPosInCollider()
    {
        Vector3 rootPos = spawnCollider.bounds.center;
        Vector3 randomPos = rootPos + new Vector3(UnityEngine.Random.Range(-spawnCollider.bounds.size.x / 2, spawnCollider.bounds.size.x / 2), UnityEngine.Random.Range(-spawnCollider.bounds.size.y / 2, spawnCollider.bounds.size.y / 2), 0);
        return randomPos;
    }

    /// <summary>
    /// Hides the bow at once, then completes the game 2 seconds later.
    /// </summary>
    IEnumerator GameOver()
    {
        Bow_Compound.SetActive(false);
        yield return new WaitForSeconds(2f);
        GameController.data.Complete();

    }

}
