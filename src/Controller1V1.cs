/*
 * Runs a two-player, turn-based archery match on top of GameController. It listens to the Arrow
 * hit and fail events, scores each landed arrow for whichever player's turn flag is set, and
 * decides after every arrow whose turn comes next. Each player starts with seven arrows and every
 * arrow costs one, but landing in all five score bands without repeating one gives five more. Hits
 * also drive combo counters that light lamps and call for bonus sounds, and pop-up texts are
 * placed by converting arrow world positions to canvas coordinates. The turn flags, arrow counts
 * and sector list are shared state, so arrow counts must change before ArrowCompleted flips the
 * turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Crosstales.RTVoice;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

[RequireComponent(typeof(GameController))]
public class Controller1V1 : MonoBehaviour
{
    public Shooter shooter;

    public GameObject PanelStart;

    public int bonusTargetCombo = 3;
    public int bonusAimCombo = 5;
    public int bonusTargetLife = 3;
    public int bonusAimLife = 3;
    public GameObject target;

    /// <summary>
    /// Per-player arrow totals, set in Start before ResetData copies them into the current counts.
    /// </summary>
    int startArrowsCount;

    int start2ArrowsCount;

    public Text arrowsCountTxt, arrows2CountTxt, scoreTxt, scoreP2Txt, bestScoreTxt, FinalScoreValue;
    public Text pop_t_comboScore, pop_t_targetScore, pop_t_arrow, pop_t_aim, pop_t_big_target;
    public GameObject arrowIcon;
    public BoxCollider spawnCollider;
    public GameObject hitPointUI;
    public Color[] colors;
    public Image[] aimLamps, targetLamps;
    public Image bonusTargetIcon;
    bool hitRecord;

    /////////////// SECTOR
    public List<string> Sectors;
    /// <summary>
    /// Sprites in the same order as Sectors: index 0 is the lowest score band and index 4 is the
    /// yellow band.
    /// </summary>
    public List<Image> sectorSprites;
    public Image bonusAimIcon;
    Color lampDefaultColor;

    /////////////// GAME
    int currentArrowsCount;
    int currentArrows2Count;
    int score;
    int scoreP2;
    int comboScore, comboHits;
    int comboYellowHits;

    /// <summary>
    /// Consecutive yellow hits toward the target bonus; lit on targetLamps by UpdateLamps.
    /// </summary>
    int comboHits_bonusTarget;
    bool bonusTargetActive;
    int bonusTargetThrows;

    /// <summary>
    /// Consecutive hits of any band toward the aim bonus; lit on aimLamps by UpdateLamps.
    /// </summary>
    int comboHits_bonusAim;
    bool bonusAimActive;
    int bonusAimThrows;

    int lastRecord;
    public GameObject Animatedtarget;
    public RuntimeAnimatorController Anim_Up_Down, Anim_Side_Pose, Anim_Front_Back;

    public string VoiceName;

    public Text Arcade_Starting_Text, Objective_Title_Text;
    public GameObject Play_Button;

    public Text Player_Turn_Text;

    public GameObject Panel_Game_Complete;

    public Text Winner_Name_text, Good_Job_Text, player1_name_score, player2_name_score, Complte_Score_P1, Complte_Score_P2;

    public GameObject[] Wind_Img;

    public Image fade_img;

    /// <summary>
    /// At most one of these flags is set at a time; UpdateArrowsCount and the scoring in Hit act on
    /// whichever one is true.
    /// </summary>
    public bool playerturn1, playerturn2;

    public GameObject Player1_Column, Player2_Column;

    public GameObject NewParticles, AwesomeParticles;

    private int Environment_Ins;

    private void OnEnable()
    {
        // Arrow raises these as static events, so the handlers must be removed in OnDisable.
        // Otherwise a disabled or destroyed controller would still receive hits.
        Arrow.OnHit += Hit;
        Arrow.OnFail += Fail;
        print("1V1 Mode Environment " + GameManager.Instance.Selected_Environment);
    }

    void OnDisable()
    {
        Arrow.OnHit -= Hit;
        Arrow.OnFail -= Fail;
    }

    void Awake()
    {
    }

    void Start()
    {
        GameManager.Instance.gameplayint = 2;

        // Player 1 always opens the match, under the name saved in PlayerPrefs.
        Player_Turn_Text.text = PlayerPrefs.GetString("PlayerName")+"'s Turn";
        playerturn1 = true;
        startArrowsCount = 7;

        start2ArrowsCount = 7;
        // ResetData refreshes the arrow text only for the player whose turn flag is set, which
        // here is player 1, so player 2's text is filled in here.
        arrows2CountTxt.text = start2ArrowsCount.ToString();

        // Must come after both start counts are set, because it copies them into the current
        // counts and spawns the first arrow.
        ResetData();

        Dictionary<string, object> arcade = new Dictionary<string, object>();

        arcade.Add("CompanionMode", 0);

        
        Analytics.CustomEvent("1V1 Mode", arcade);
    }

    public void StartPlay()
    {
        GameController.data.StartPlay();
        // Checks first so that StartPlay also works when the help panel was never shown.
        if (PanelStart.activeInHierarchy)
        {
            PanelStart.SetActive(false);
        }

        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();

    }

    void ShowPanelStart()
    {
        if (PlayerPrefs.GetInt("ArcadeSkipHelp", 0) == 0)// 0 unchecked/show, 1 checked/hide
        {
            PanelStart.SetActive(true);

            // With neither UseBow nor UseArrow set above zero, the method returns here. The
            // banners are then skipped, and only the delayed Play button comes.
            if (PlayerPrefs.GetInt("UseBow") > 0 || PlayerPrefs.GetInt("UseArrow") > 0)
                Speaker.Speak(Arcade_Starting_Text.text, null, Speaker.VoiceForName(VoiceName));
            else
            {
                Invoke("wait_to_play", 2);
                return;
            }


            AdmobAds.Ads.ShowTopCentreBanner();

            AdmobAds.Ads.ShowBottomCentreBanner();
            Invoke("wait_to_play", 2);
        }
        else
        {
            // With the help panel turned off, play starts at once and no banners are shown.
            StartPlay();
        }
    }

    void wait_to_play()
    {
        Play_Button.SetActive(true);
    }



    void Update()
    {

        if (Input.GetKeyDown("y"))
        {
            print("Y");
            StartCoroutine(FadeImage(true));
        }
    }

    void Fade()
    {
        StartCoroutine(FadeImage(true));
    }

    IEnumerator FadeImage(bool fadeAway)
    {
        // fade from opaque to transparent
        if (fadeAway)
        {
            // Alpha runs down from 5 by the frame time, so the loop lasts about five seconds
            // whatever the frame rate.
            for (float i = 5; i >= 0; i -= Time.deltaTime)
            {
                // set color with i as alpha
                fade_img.color = new Color(0, 0, 0, i);
                yield return null;
            }
        }
        // fade from transparent to opaque
        else
        {
            for (float i = 2; i <= 1; i += Time.deltaTime)
            {
                // set color with i as alpha
                fade_img.color = new Color(0, 0, 0, i);
                yield return null;
            }
        }
    }

    public void ToggleNoShowAgain()
    {
        // Flips the stored flag between 0 and 1, so each call reverses the previous choice.
        PlayerPrefs.SetInt("ArcadeSkipHelp", PlayerPrefs.GetInt("ArcadeSkipHelp", 0) == 1 ? 0 : 1);
    }

    void Hit(int targetScore, float distance)
    {
        var arrowAdded = 0;
        comboHits++;
        // The grandchild of the arrow marks where it landed; pop-ups are positioned relative to
        // it.
        var arrowPos = shooter.currentArrow.transform.GetChild(0).transform.GetChild(0);

        if (!bonusAimActive)
        {
            comboHits_bonusAim++;
            //check if hits up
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
            // Every throw while the target bonus is on uses up one of its bonusTargetLife throws,
            // whatever band was hit.
            bonusTargetThrows++;
            if (bonusTargetThrows == bonusTargetLife)
            {
                SetBonusState("targetBonus", false);
            }
        }

        // A score above 8 counts as yellow. With bonusTargetCombo 3, the third yellow hit in a row
        // asks for the target bonus.
        if (targetScore > 8)
        {
            //hit yellow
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
            AwesomeParticles.SetActive(true);
            AwesomeParticles.transform.position = new Vector3(Camera.main.transform.position.x - 3, Camera.main.transform.position.y, Camera.main.transform.position.z);
            Invoke("DeactivateAwesomeParticles", 2.0f);
        }
        else
        {
            //miss yellow
            comboYellowHits = comboHits_bonusTarget = 0;
        }

        // Maps the score to a band: 9 or more gives index 4, 7–8 gives 3, 5–6 gives 2, 3–4 gives
        // 1, and anything lower gives 0. Hitting a band already marked done clears all five first,
        // so only a run of distinct bands counts.
        if (targetScore > 8)
        {
            if (Sectors[4] == "done")
            {
                ResetSectors();
            }
            Sectors[4] = "done";
            HitSectorSprite(sectorSprites[4]);
        }
        else if (targetScore > 6)
        {
            if (Sectors[3] == "done")
            {
                ResetSectors();
            }
            Sectors[3] = "done";
            HitSectorSprite(sectorSprites[3]);
        }
        else if (targetScore > 4)
        {
            if (Sectors[2] == "done")
            {
                ResetSectors();
            }
            Sectors[2] = "done";
            HitSectorSprite(sectorSprites[2]);
        }
        else if (targetScore > 2)
        {
            if (Sectors[1] == "done")
            {
                ResetSectors();
            }
            Sectors[1] = "done";
            HitSectorSprite(sectorSprites[1]);
        }
        else
        {
            if (Sectors[0] == "done")
            {
                ResetSectors();
            }
            Sectors[0] = "done";
            HitSectorSprite(sectorSprites[0]);
        }

        // Counts the bands marked done. Five means that every band was hit without a repeat since
        // the last reset.
        var full = 0;
        foreach (string c in Sectors)
        {
            if (c == "done")
            {
                full++;
            }
        }
        if (full == 5)
        {
            SetBonusState("sectorBonus", true);
            // The five bonus arrows go to the current shooter before the usual one-arrow cost
            // below. With 3 arrows left, the shooter ends at 3 + 5 − 1 = 7.
            arrowAdded = 5;
        }

        // CALCULATE
        if (playerturn1)
        {
            score += targetScore;
            AddScore(comboScore);
        } else if (playerturn2)
        {
            scoreP2 += targetScore;
            AddScoreP2(comboScore);
        }


        // POP UP TEXT
        pop_t_targetScore.text = (comboHits > 1 ? ("+" + targetScore.ToString("F0")) : targetScore.ToString("F0"));
        pop_t_targetScore.GetComponent<RectTransform>().anchoredPosition
        = GameController.data.WorldToCanvasPosition(arrowPos.position + new Vector3(0, 1.5f, 0));
        pop_t_targetScore.GetComponent<Transformer>().ScalePunch(Vector3.one, 0.5f, 1, 0.25f, 0f);
        // Starts the text turned upside down; the 180° RotateAdd then brings it back to upright.
        pop_t_targetScore.transform.localEulerAngles = new Vector3(0, 0, -180);
        pop_t_targetScore.GetComponent<Transformer>().RotateAdd(new Vector3(0, 0, 180), 0.55f);//reset angle


        if (comboHits > 1)
        {
            //                                            left/down
            pop_t_comboScore.GetComponent<RectTransform>().anchoredPosition
            = GameController.data.WorldToCanvasPosition(arrowPos.position - new Vector3(0, 2, 0));
            //move to anchored left/up
            pop_t_comboScore.GetComponent<Transformer>().MoveTo(GameController.data.WorldToCanvasPosition(scoreTxt.transform.position), 1f, 0.5f);
            pop_t_comboScore.transform.localScale = Vector3.zero;
            pop_t_comboScore.GetComponent<Transformer>().ScalePunch(Vector3.one, 0.5f, 1, 1);
        }
        if (arrowAdded > 0)
        {
            UpdateArrowsCount(arrowAdded);
            pop_t_arrow.text = "+" + arrowAdded;//diamond icon
            pop_t_arrow.GetComponent<RectTransform>().anchoredPosition
            = GameController.data.WorldToCanvasPosition(arrowPos.position - new Vector3(-0.5f, 0, 0));
            pop_t_arrow.GetComponent<Transformer>().MoveTo(GameController.data.WorldToCanvasPosition(arrowsCountTxt.transform.position), 1.5f, 0.5f);
            pop_t_arrow.GetComponent<Transformer>().ScalePunch(Vector3.one, 0.5f, 1, 1.5f);
        }

        //arrow settings
        UpdateArrowsCount(-1);
        UpdateHItPointUI();
        ArrowCompleted();
        // Blocks shooting until waittoplay re-enables it one second later.
        GameController.data.isPlaying = false;
        Invoke("waittoplay", 1);
    }

    void waittoplay()
    {
        GameController.data.isPlaying = true;
    }

    void DeactivateAwesomeParticles()
    {
        AwesomeParticles.SetActive(false);
    }

    void Fail()
    {
        UpdateArrowsCount(-1);
        // Read after the count update; positions the "-1" pop-up just above where the arrow ended.
        var arrowPos = shooter.currentArrow.transform.GetChild(0).transform.GetChild(0);

        // A miss breaks every combo, so all the lamps go dark on the next UpdateLamps.
        comboHits = comboYellowHits = comboHits_bonusTarget = comboHits_bonusAim = comboScore = 0;
        //POP UP TEXT
        pop_t_arrow.text = "-1";
        pop_t_arrow.GetComponent<RectTransform>().anchoredPosition
        = GameController.data.WorldToCanvasPosition(arrowPos.position + new Vector3(0, 0.5f, 0));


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


        // A miss also clears the sector run, so the five-band bonus has to start again.
        ResetSectors();
        ArrowCompleted();
        hitPointUI.SetActive(false);

    }

    void ArrowCompleted()
    {
       
        // Hands the turn to the other player while that player has arrows left; otherwise the
        // shooter keeps it. A new arrow spawns while either player has arrows left.
        if (playerturn1 == true && currentArrows2Count > 0 || playerturn2 == true && currentArrowsCount == 0)
        {
            // For example, if player 1 shoots while player 2 has arrows, player 2 is next. If
            // player 2 shoots while player 1 has 3 arrows, the else branch gives the turn back to
            // player 1.
            playerturn1 = false;
            playerturn2 = true;
            print("player 2 turn");
            Player_Turn_Text.text = "Player2's Turn";
            if (currentArrowsCount > 0 || currentArrows2Count > 0)
                shooter.SpawnArrow(spawnCollider.transform.position, 1f);

            // The animated column of the active player is switched on and the other one is
            // switched off.
            Player1_Column.GetComponent<DOTweenVisualManager>().enabled = false;
            Player2_Column.GetComponent<DOTweenVisualManager>().enabled = true;

        } else
        {
            playerturn2 = false;
            playerturn1 = true;
            print("player 1 turn");
            Player_Turn_Text.text = PlayerPrefs.GetString("PlayerName").ToString() + "'s Turn";
            if (currentArrows2Count > 0 || currentArrowsCount > 0)
                shooter.SpawnArrow(spawnCollider.transform.position, 1f);

            Player1_Column.GetComponent<DOTweenVisualManager>().enabled = true;
            Player2_Column.GetComponent<DOTweenVisualManager>().enabled = false;

        }


        UpdateAim();
        // Shows player 1's score only.
        FinalScoreValue.text = score.ToString();
       
        // When both players have no arrows left, celebration particles appear at 2 s and the
        // results panel at 5 s. GoNextArrow is still scheduled below.
        if (currentArrowsCount == 0 && currentArrows2Count == 0)// GAME OVER
        {
            print("Control1V1 : End Of Game");
            Invoke("NewParticlesActive", 2.0f);
            Invoke("complete_game", 5.0f);
        }


        UpdateLamps();


        // CAMERA OVER THE TARGET
        Invoke("GoNextArrow", 1);
    }

    void NewParticlesActive()
    {
        NewParticles.SetActive(true);
        // Places the particles 3 units to the camera's left and 1 unit above it.
        NewParticles.transform.position = new Vector3(Camera.main.transform.position.x - 3, Camera.main.transform.position.y + 1, Camera.main.transform.position.z);
    }

    void complete_game()
    {
        Panel_Game_Complete.SetActive(true);
        Complte_Score_P1.text = score.ToString();
        Complte_Score_P2.text = scoreP2.ToString();
        player1_name_score.text = PlayerPrefs.GetString("PlayerName").ToString()+" Score :";
        player2_name_score.text = "Player2 Score :";
        // Compares the two totals. Either winner gets the won-applause sound, and a tie gets the
        // game-over sound and a "Match Draw" message.
        if (score > scoreP2)
        {
            Winner_Name_text.text = "Winner is "+ PlayerPrefs.GetString("PlayerName").ToString();
            Good_Job_Text.text = "Good Job "+ PlayerPrefs.GetString("PlayerName").ToString();
            SoundController.data.PlayWonApplauseSound();
        } else if (scoreP2 > score)
        {
            Winner_Name_text.text = "Winner is Player2";
            Good_Job_Text.text = "Good Job Player2";
            SoundController.data.PlayWonApplauseSound();
        }
        else if (score == scoreP2)
        {
            Winner_Name_text.text = "Match Draw";
            Good_Job_Text.text = "Try Again!";
            SoundController.data.PlayGameOver();
        }
        AdmobAds.Ads.LevelCompleteOrPauseAdsCall();
    }

    void UpdateHItPointUI()
    {

        hitPointUI.SetActive(true);
        // The arrow's grandchild holds the hit-point marker as its first child.
        GameObject go = shooter.currentArrow.transform.GetChild(0).transform.GetChild(0).gameObject;
        GameObject hitPoint = go.transform.GetChild(0).gameObject;
        // Parenting under the target keeps the world position, so localPosition then gives the hit
        // offset in the target's own space.
        hitPoint.transform.parent = target.transform;//temporary for positioning
        var pos_z = hitPoint.transform.localPosition.z * 50;
        var pos_x = hitPoint.transform.localPosition.x * 50;
        // Scales the offset by 50 and swaps the axes: local z becomes UI x and local x becomes UI
        // y. For example, local z 0.2 and x −0.1 give (10, −5).
        hitPointUI.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos_z, pos_x);
        // Puts the marker back under the arrow so that the arrow's hierarchy is left as it was.
        hitPoint.transform.parent = go.transform;//reverse
        hitPointUI.GetComponent<Transformer>().ScalePunch(new Vector3(2, 2), 0.5f, 1, 0f, 0f);
    }

    void UpdateLamps()
    {
        // Lamp i (counting from 1) is green while the combo count is at least i. With
        // comboHits_bonusTarget at 2 and three lamps, the first two are green and the third is
        // not.
        var i = 1;
        foreach (Image targetLamp in targetLamps)
        {
            if (comboHits_bonusTarget >= i)
            {
                targetLamp.color = Color.green;
            }
            else
            {
                // lampDefaultColor comes from the first target lamp in ResetData, before any lamp
                // is recoloured.
                targetLamp.color = lampDefaultColor;
            }
            i++;
        }
        var j = 1;
        foreach (Image aimLamp in aimLamps)
        {
            if (comboHits_bonusAim >= j)
            {
                aimLamp.color = Color.green;
            }
            else
            {
                aimLamp.color = lampDefaultColor;
            }
            j++;
        }
    }

    void SetBonusState(string bonusName, bool enable)
    {


        // Only an enable plays a sound (the bonus-open sound); a call with false changes nothing
        // here.
        if (enable)
        {
            //activate

            SoundController.data.PlayBonusOpen();
        }
    }

    void HitSectorSprite(Image sprite)
    {
        sprite.GetComponent<Transformer>().ScalePunch(new Vector3(1.2f, 1.2f), 0.3f, 1, 0f, 0f);
        Color sclr = sprite.color;
        // Full alpha marks the band as hit; ResetSectors sets every band back to half alpha.
        sclr.a = 1f;
        sprite.color = sclr;
    }

    void ResetSectors()
    {
        // Replaces the list with five fresh entries, so no entry reads "done" until the next hit.
        Sectors = new List<string>() {
            "white", "black", "blue", "red", "yellow"
        };
        foreach (Image sprite in sectorSprites)
        {
            Color sclr = sprite.color;
            sclr.a = 0.5f;
            sprite.color = sclr;
        }

    }

    public void AddScore(int score_value)
    {
        score += score_value;
        scoreTxt.text = score.ToString();
    }

    public void AddScoreP2(int score_value)
    {
        scoreP2 += score_value;
        scoreP2Txt.text = scoreP2.ToString();
    }

    public void HitNewRecord()
    {
        SoundController.data.PlayNewRecord();
        hitRecord = true;

    }

    void UpdateArrowsCount(int deltaCount)
    {
        // Changes only the count of the player whose turn flag is set. A delta of 0 just refreshes
        // that player's text.
        if(playerturn1 == true)
        {
            currentArrowsCount += deltaCount;
            arrowsCountTxt.text = currentArrowsCount.ToString();
        }
        if(playerturn2 == true)
        {
            currentArrows2Count += deltaCount;
            arrows2CountTxt.text = currentArrows2Count.ToString();
        }
    }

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

    public void ResetData()
    {
        currentArrowsCount = startArrowsCount;
        currentArrows2Count = start2ArrowsCount;
        // Captured before UpdateLamps recolours anything, so it stores the lamps' colour as set in
        // the scene.
        lampDefaultColor = targetLamps[0].color;
        score = 0;
        scoreP2 = 0;
        // Spawns the first arrow and points the camera at it; later arrows come from
        // ArrowCompleted.
        shooter.SpawnArrow(spawnCollider.transform.position, 1f);
        AdaptiveCamera.instance.CamFocusArrow();
        ResetSectors();
        // Refreshes the arrow-count text of the player whose turn flag is set, without changing
        // any count.
        UpdateArrowsCount(0);
        UpdateAim();
        scoreTxt.text = score.ToString();
        scoreP2Txt.text = scoreP2.ToString();
        // Zero scale hides every pop-up until a hit or miss scales it up.
        pop_t_targetScore.transform.localScale = pop_t_comboScore.transform.localScale
                = pop_t_big_target.transform.localScale = pop_t_aim.transform.localScale = pop_t_arrow.transform.localScale = Vector3.zero;
        lastRecord = IO.data.bs_arcade;
    }

    Vector3 GetRandomPosInCollider()
    {
        //Get Bounds of the Collider and store them in a Vector3 variable
        Vector3 center = spawnCollider.bounds.center;

        //Calculate a random position
        Vector3 pos = center +
                        new Vector3(UnityEngine.Random.Range(-spawnCollider.bounds.size.x / 2, spawnCollider.bounds.size.x / 2),
                        UnityEngine.Random.Range(-spawnCollider.bounds.size.y / 2, spawnCollider.bounds.size.y / 2),
                        0
                        );
        //Return the Position
        return pos;
    }

    IEnumerator GameOver()
    {
        // Waits two seconds before GameController records the failed level.
        yield return new WaitForSeconds(2f);
        GameController.data.Level_Fail();
    }

    public void D_SwitchTargetUI()
    {
        // Switches the parent of hitPointUI, based on whether hitPointUI is active in the
        // hierarchy. When the parent is off, that check is false, so the next call turns the
        // parent back on.
        hitPointUI.transform.parent.gameObject.SetActive(!hitPointUI.activeInHierarchy);
    }

    public void D_SwitchAimBonus()
    {
        // Asks for the opposite of the current aim flag, then copies the flag to the shooter
        // through UpdateAim.
        SetBonusState("aimBonus", !bonusAimActive);
        UpdateAim();
    }

    public void D_SwitchTargetBonus()
    {

        SetBonusState("targetBonus", !bonusTargetActive);
    }
}
