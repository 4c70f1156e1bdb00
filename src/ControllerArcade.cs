/*
 * Runs one arcade slingshot level from setup to result. Awake reads
 * GameManager.Instance.Selected_Level and sets the arrow count, required score, slingshot position
 * and visible props; Start then resets counters, spawns the first arrow and sends a level-start
 * analytics event. During play the static Arrow.OnHit and Arrow.OnFail events drive Hit and Fail,
 * which update the combo and sector counters, the score and the arrows left, and then hand over to
 * ArrowCompleted to spawn the next arrow and refocus the camera. Update compares score with
 * Required_Score every frame and schedules the completion path once, while UpdateArrowsCount
 * starts the GameOver coroutine when arrows run out below that score. Both endings call into
 * GameController.data and send a matching analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using GooglePlayGames;
/// <summary>
/// Unity adds a GameController to the same GameObject when this component is added. The methods
/// below reach it through the static GameController.data, not through GetComponent.
/// </summary>
[RequireComponent(typeof(GameController))]
public class ControllerArcade : MonoBehaviour
{
	/// <summary>
	/// Static handle to an instance, assigned at the top of Awake. If several controllers exist,
	/// the last one to wake is the one this field holds.
	/// </summary>
	public static ControllerArcade arcadescript;

	/// <summary>
	/// Owns the arrow in flight. Hit, Fail and UpdateHItPointUI walk shooter.currentArrow's child
	/// hierarchy, and ArrowCompleted and ResetData ask it to spawn the next arrow.
	/// </summary>
	public Shooter shooter;

	/// <summary>
	/// Shown by ShowPanelStart when the help flag is off, and hidden again by StartPlay.
	/// </summary>
	public GameObject PanelStart;
	/// <summary>
	/// UpdateHItPointUI briefly parents the arrow's hit marker to this object, so the marker's
	/// local position is measured in the target's own space.
	/// </summary>
	public GameObject target;

	/// <summary>
	/// Written by the Awake branch for the selected level and copied into currentArrowsCount by
	/// ResetData. Unity runs Awake before Start on the same object, so the value is set by the time
	/// it is copied. It stays 0 when Selected_Level matches none of the branches for levels 1 to
	/// 30.
	/// </summary>
	int startArrowsCount; // On level start
	public Text arrowsCountTxt; // UI
	public Text scoreTxt; // UI  
	public Text bestScoreTxt; // UI
	/// <summary>
	/// Rewritten with the current score each time ArrowCompleted runs, whether the arrow hit or
	/// missed.
	/// </summary>
	public Text FinalScoreValue;

	/// <summary>
	/// The pop_t_ popup texts start at zero scale, set in ResetData, and only become visible when
	/// Hit runs a Transformer ScalePunch on them.
	/// </summary>
	public Text pop_t_comboScore;
	public Text	pop_t_targetScore;
	public Text pop_t_arrow; 
	public Text pop_t_aim;
	public Text pop_t_big_target;

	public GameObject arrowIcon;
	/// <summary>
	/// The collider's world position is where every new arrow is spawned. GetRandomPosInCollider
	/// also samples a point inside its bounds.
	/// </summary>
	public BoxCollider spawnCollider; // Arrows spawn collider
	/// <summary>
	/// Shown and repositioned on each hit and hidden on each miss. D_SwitchTargetUI toggles its
	/// parent object rather than the marker itself.
	/// </summary>
	public GameObject hitPointUI; // Arrow hit point UI

	public Color[] colors; // aim colors
	/// <summary>
	/// Lamp k, counting from 1, turns green in UpdateLamps once comboHits_bonusAim reaches k.
	/// Otherwise it falls back to lampDefaultColor.
	/// </summary>
	public Image[] aimLamps; // UI
	/// <summary>
	/// Same rule as aimLamps, driven by comboHits_bonusTarget. ResetData reads element 0 to capture
	/// the default colour, so this array needs at least one entry.
	/// </summary>
	public Image[] targetLamps; // UI 
	public Image bonusTargetIcon; // UI at the bottom
	
	/// <summary>
	/// Set by HitNewRecord so the new-record sound plays at most once per level run. Nothing shown
	/// here clears it again; only a fresh instance starts it as false.
	/// </summary>
	bool hitRecord = false;
	
	/// <summary>
	/// Sector state for five score bands, index 0 lowest to index 4 highest. ResetSectors rebuilds
	/// it as white, black, blue, red, yellow, and Hit overwrites an entry with "done". Hit indexes
	/// up to 4 directly, so the list must hold five entries in the same order as sectorSprites.
	/// </summary>
	public List<string> Sectors;
	/// <summary>
	/// Parallel to Sectors by index. A hit raises a sprite's alpha to 1, and ResetSectors drops
	/// every sprite back to 0.5.
	/// </summary>
	public List<Image> sectorSprites; // UI
	public Image bonusAimIcon; // UI at the bottom
	// Main bonus variables : auto initialization at start
	Color lampDefaultColor;
	/// <summary>
	/// Counts hits since the last miss. Above 1, it adds a "+" to the score popup and animates the
	/// combo popup. Only Fail resets it.
	/// </summary>
	int comboHits = 0; // Hits count since the last miss
	/// <summary>
	/// Arrows still available. It changes only through ResetData and UpdateArrowsCount, and
	/// UpdateArrowsCount is where running out is detected.
	/// </summary>
	int currentArrowsCount; // Remain arrows count
	/// <summary>
	/// Points earned in this run. It is compared with Required_Score in Update, in ArrowCompleted
	/// and in UpdateArrowsCount, so each of those reads it after Hit or AddExternalScore has added
	/// to it.
	/// </summary>
	int score = 0; // Player score
	/// <summary>
	/// Passed to AddScore at the end of every hit, and set back to 0 by Fail along with the other
	/// combo counters.
	/// </summary>
	int comboScore = 0; // Hits score since the last miss

	/// <summary>
	/// Incremented on each hit scoring above 8, and reset by any lower-scoring hit or by a miss.
	/// </summary>
	int comboYellowHits = 0; // Yellow hits count since the last miss
	// Special bonus variables
	public int bonusTargetCombo = 3;
	/// <summary>
	/// Consecutive yellow hits counted while the target bonus is off. SetBonusState fires when this
	/// equals bonusTargetCombo; with the default of 3, that is the third yellow hit in a row. A
	/// lower hit or a miss resets it.
	/// </summary>
	int comboHits_bonusTarget = 0;
	/// <summary>
	/// Read by Hit, Fail and D_SwitchTargetBonus. While true, every arrow, hit or miss, counts
	/// toward bonusTargetLife instead of toward a new combo.
	/// </summary>
	bool bonusTargetActive = false;
	/// <summary>
	/// Arrows thrown while the target bonus is on. Reaching bonusTargetLife, 3 by default, triggers
	/// the switch-off call. The test is equality, so the call fires once per count.
	/// </summary>
	int bonusTargetThrows = 0;
	public int bonusTargetLife = 3;
	
	/// <summary>
	/// Hits in a row, on any ring, needed for the aim bonus; the default is 5. Unlike the target
	/// combo, a low-scoring hit does not reset the counter; only a miss does.
	/// </summary>
	public int bonusAimCombo = 5;
	/// <summary>
	/// Counts every hit while the aim bonus is off. When it equals bonusAimCombo, Hit calls
	/// SetBonusState; later hits move past the value without firing again until Fail zeroes it.
	/// </summary>
	int comboHits_bonusAim = 0;
	/// <summary>
	/// Drives shooter.isAimExtended through UpdateAim. While true, Hit and Fail count throws toward
	/// bonusAimLife instead of building the combo.
	/// </summary>
	bool bonusAimActive = false;
	/// <summary>
	/// Throws made during the aim bonus, counted by both Hit and Fail. Equality with bonusAimLife
	/// triggers the switch-off call.
	/// </summary>
	int bonusAimThrows = 0;
	public int bonusAimLife = 3;

	/// <summary>
	/// Best arcade score captured by ResetData before play begins. AddScore treats 0 here as "no
	/// earlier record" and skips the new-record sound in that case.
	/// </summary>
	int lastRecord; // Last player record, on level start

    /// <summary>
    /// Update reads this object's Animator speed every frame, so it must carry an Animator
    /// component for Update to run.
    /// </summary>
    public GameObject Animatedtarget ;

    public RuntimeAnimatorController Anim_Up_Down;

    public RuntimeAnimatorController Anim_Side_Pose;

    public RuntimeAnimatorController Anim_Front_Back;

    /// <summary>
    /// Stays 0 until Update first sees score reach Required_Score, then is set to 1. Because Update
    /// runs every frame, this guard is what makes the success particles and Level_Complete_Call get
    /// scheduled only once.
    /// </summary>
    int level_suc_int = 0;

    /// <summary>
    /// Passed to Speaker.VoiceForName when ShowPanelStart reads the objective aloud.
    /// </summary>
    public string VoiceName;

    /// <summary>
    /// Set per level in Awake. ShowPanelStart reuses the same text as the spoken objective.
    /// </summary>
    public Text Arcade_Starting_Text;

    public Text Objective_Title_Text;

    /// <summary>
    /// Kept hidden until wait_to_play enables it, 2 seconds after the start panel appears.
    /// </summary>
    public GameObject Play_Button;

    /// <summary>
    /// Public, but Awake overwrites it for levels 1 to 30. It is both the win threshold and the
    /// coin reward: level 4 sets 50, so winning it adds 50 to TotalCoins.
    /// </summary>
    public int Required_Score;

    /// <summary>
    /// Refreshed from Required_Score every frame in Update.
    /// </summary>
    public Text Required_Score_Text;

    public GameObject[] Wind_Img;

    /// <summary>
    /// Awake moves it per level. Some branches keep the scene's y and z values, others fix y, and
    /// levels 18, 25, 26 and 28 also fix z.
    /// </summary>
    public GameObject SlingShot;

    public GameObject Target_Board;

    public GameObject Table;

    public GameObject SparteStand;

    /// <summary>
    /// Moved along x, and in some levels y, for levels 11, 14 to 16, 21, 22 and 28 to 30. Other
    /// levels keep its scene position.
    /// </summary>
    public GameObject DeadCollider;

    /// <summary>
    /// Switched off for levels 12, 16, 21 to 26, 28 and 30. It is never switched back on in this
    /// class.
    /// </summary>
    public GameObject Directional_Light;

    /// <summary>
    /// Filled with the Required_Score reward before play, when the start panel is shown.
    /// </summary>
    public Text Starting_Reward_Text;

    /// <summary>
    /// Filled with the same Required_Score amount once the level completes.
    /// </summary>
    public Text Reward_Text;

    /// <summary>
    /// Shown by ActiveSuccessParticles 5 units left of the camera along x, and hidden by
    /// Level_Complete_Call.
    /// </summary>
    public GameObject SuccessParticles;

    /// <summary>
    /// Shown by GameOver for 5 seconds, 2.5 units left of the camera, before the level-fail call.
    /// </summary>
    public GameObject FailParticles;

    /// <summary>
    /// Shown for 2 seconds on every yellow hit and on every AddExternalScore call, 3 units left of
    /// the camera.
    /// </summary>
    public GameObject AwesomeParticles;

    /// <summary>
    /// Per-level prop sets that Awake activates by index. Level 30 uses index 22, so the array
    /// needs at least 23 entries. Levels 1, 6, 7, 8, 17, 18 and 19 activate none of them.
    /// </summary>
    public GameObject[] LevelsStuff;
	#region Start / Clear
	/// <summary>
	/// Subscribes to Arrow's static events. A static event holds a reference to each handler's
	/// target, so subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed
	/// controller from receiving Hit and Fail calls.
	/// </summary>
	void OnEnable()
	{		
		Arrow.OnHit += Hit;
		Arrow.OnFail += Fail;
	}
	/// <summary>
	/// Must remove exactly the handlers added in OnEnable. Otherwise a re-enable would add them
	/// twice, and each arrow would then run Hit or Fail twice.
	/// </summary>
	void OnDisable()
	{
		Arrow.OnHit -= Hit;
		Arrow.OnFail -= Fail;
	}
	#endregion

	#region Play / Restart
	/// <summary>
	/// Holds one independent if block per level from 1 to 30, each comparing the same
	/// Selected_Level, so at most one block applies. A block sets the objective text,
	/// startArrowsCount and Required_Score, places the slingshot, and activates the props for that
	/// level. Start and ResetData depend on these values already being in place.
	/// </summary>
	void Awake()
    {
        arcadescript = this;
        // GameManager.Instance.Selected_Level must be set before this scene loads, because every
        // branch below and every analytics method reads it.
        Objective_Title_Text.text = "Level " + GameManager.Instance.Selected_Level + " Objective";

        if (GameManager.Instance.Selected_Level == 1)
        {
            Arcade_Starting_Text.text = "Get 20 Scores In 3 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            // Three arrows and 20 points: the level is won by averaging about 7 points per arrow,
            // since no other score source is enabled here.
            startArrowsCount = 3;
            Required_Score = 20;
            Target_Board.SetActive(true);
            // Only x changes. The new Vector3 passes the slingshot's current y and z straight back
            // in.
            SlingShot.transform.position = new Vector3(40, SlingShot.transform.position.y, SlingShot.transform.position.z);
            print("ok");
            // Google Play Unlock Condition
            if (Social.localUser.authenticated)
            {
                // A progress value of 100 reports the achievement as complete through the Google
                // Play Games plugin. The call only happens when Social.localUser is authenticated,
                // and the callback only logs whether the report succeeded.
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_WELCOME_ID", 100, (bool success) =>
                {
                    Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                });
            }
        }

        if (GameManager.Instance.Selected_Level == 2)
        {
            Arcade_Starting_Text.text = "Demolish 5 Bottles In 5 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 5;
            // Five bottle objects and a required score of 50 match AddExternalScore's fixed 10
            // points per call, since 5 × 10 = 50.
            Required_Score = 50;
            Table.SetActive(true);
            SlingShot.transform.position = new Vector3(30, SlingShot.transform.position.y, SlingShot.transform.position.z);

            // Prop set 0 belongs to level 2. Each later object-based level uses its own index, as
            // listed against LevelsStuff.
            LevelsStuff[0].SetActive(true);
        }

        if (GameManager.Instance.Selected_Level == 3)
        {
            Arcade_Starting_Text.text = "Smash Down 3 Watermellons In 4 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 4;
            Required_Score = 30;
            Table.SetActive(true);
            SlingShot.transform.position = new Vector3(30, SlingShot.transform.position.y, SlingShot.transform.position.z);

            LevelsStuff[1].SetActive(true);
        }

        if (GameManager.Instance.Selected_Level == 4)
        {
            Arcade_Starting_Text.text = "Wreck 5 TV in 5 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 5;
            Required_Score = 50;
            Table.SetActive(true);
            SlingShot.transform.position = new Vector3(54, SlingShot.transform.position.y, SlingShot.transform.position.z);
            LevelsStuff[2].SetActive(true);
        }

        if (GameManager.Instance.Selected_Level == 5)
        {

            Arcade_Starting_Text.text = "Demolish 3 Plates In 3 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 3;
            Required_Score = 30;
            Table.SetActive(true);
            SlingShot.transform.position = new Vector3(54, SlingShot.transform.position.y, SlingShot.transform.position.z);
            LevelsStuff[3].SetActive(true);
        }

        if (GameManager.Instance.Selected_Level == 6)
        {
            Arcade_Starting_Text.text = "Get 50 Scores In 6 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 6;
            Required_Score = 50;
            // This branch fixes y at 7 instead of keeping the scene value, and enables SparteStand
            // instead of Table.
            SlingShot.transform.position = new Vector3(54, 7, SlingShot.transform.position.z);
            SparteStand.SetActive(true);

            if (Social.localUser.authenticated)
            {
                // Reported when level 6 starts, not when it is won. The same is true of the other
                // achievement blocks in this method.
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_HITMEN_ID", 100, (bool success) =>
                {
                    Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                });
            }
        }

        if (GameManager.Instance.Selected_Level == 7)
        {
            Arcade_Starting_Text.text = "Get 60 Scores In 8 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 8;
            Required_Score = 60;
            SlingShot.transform.position = new Vector3(54, 7, SlingShot.transform.position.z);
            SparteStand.SetActive(true);
            // Enables the TweenPosition that moves the stand's child. Transform.Find returns null
            // when no child named "TargetBlock" exists, so the stand's hierarchy must contain that
            // name.
            SparteStand.transform.Find("TargetBlock").GetComponent<TweenPosition>().enabled = true;

         }
        if (GameManager.Instance.Selected_Level == 8)
        {

            Arcade_Starting_Text.text = "Get 65 Scores In 8 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 8;
            Required_Score = 65;
            SlingShot.transform.position = new Vector3(54, 6.5f, SlingShot.transform.position.z);
            Target_Board.SetActive(true);

        }

        if (GameManager.Instance.Selected_Level == 9)
        {
            Arcade_Starting_Text.text = "Demolish 8 Bottles In 8 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 8;
            Required_Score = 80;
            SlingShot.transform.position = new Vector3(44, 8, SlingShot.transform.position.z);
            Table.SetActive(true);
            LevelsStuff[4].SetActive(true);
        }

        if (GameManager.Instance.Selected_Level == 10)
        {
            Arcade_Starting_Text.text = "Smash Down 8 Watermellons In 8 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 8;
            Required_Score = 80;
            SlingShot.transform.position = new Vector3(44, 8, SlingShot.transform.position.z);
            Table.SetActive(true);
            LevelsStuff[5].SetActive(true);
        }

        if (GameManager.Instance.Selected_Level == 11)
        {
            Arcade_Starting_Text.text = "Wreck 7 TV in 8 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 8;
            Required_Score = 70;
            SlingShot.transform.position = new Vector3(34, 8, SlingShot.transform.position.z);
            // Level 11 moves DeadCollider much further along x than the other levels that move it,
            // and it does not activate Table.
            DeadCollider.transform.position = new Vector3(-365, DeadCollider.transform.position.y, DeadCollider.transform.position.z);
            LevelsStuff[6].SetActive(true);
        }

        if (GameManager.Instance.Selected_Level == 12)
        {
            Arcade_Starting_Text.text = "Demolish 9 Bottles In 9 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 9;
            Required_Score = 90;
            SlingShot.transform.position = new Vector3(44, 8, SlingShot.transform.position.z);
            LevelsStuff[7].SetActive(true);
            Table.SetActive(true);
            // Level 12 is the first level here to switch off the directional light.
            Directional_Light.SetActive(false);

            // Google Play Unlock Condition
            if (Social.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_CHAMPION_ID", 100, (bool success) =>
                {
                    Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                });
            }
        }

        if (GameManager.Instance.Selected_Level == 13)
        {
            Arcade_Starting_Text.text = "Smash Down 10 Watermellons In 10 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 10;
            Required_Score = 100;
            // Level 13 places the slingshot higher, at y 15, and activates neither Table nor
            // SparteStand.
            SlingShot.transform.position = new Vector3(54, 15, SlingShot.transform.position.z);
            LevelsStuff[8].SetActive(true);
        }

        if (GameManager.Instance.Selected_Level == 14)
        {
            Arcade_Starting_Text.text = "Demolish 3 Bottles And Smash Down 5 Watermellons in 12 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 12;
            Required_Score = 80;
            // The same DeadCollider position, (-170, 15), is shared by levels 14, 15 and 16.
            DeadCollider.transform.position = new Vector3(-170, 15, DeadCollider.transform.position.z);
            LevelsStuff[9].SetActive(true);
            SlingShot.transform.position = new Vector3(24, 18, SlingShot.transform.position.z);
        }
        if (GameManager.Instance.Selected_Level == 15)
        {
            Arcade_Starting_Text.text = "Smash Down 5 Watermellons And Wreck 3 TV in 9 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 9;
            Required_Score = 80;
            SlingShot.transform.position = new Vector3(34, 18, SlingShot.transform.position.z);
            DeadCollider.transform.position = new Vector3(-170, 15, DeadCollider.transform.position.z);
            LevelsStuff[10].SetActive(true);
        }

        if (GameManager.Instance.Selected_Level == 16)
        {
            Arcade_Starting_Text.text = "Wreck 6 TV And Smash Down 5 Watermellons in 12 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 12;
            Required_Score = 110;
            SlingShot.transform.position = new Vector3(34, 18, SlingShot.transform.position.z);
            DeadCollider.transform.position = new Vector3(-170, 15, DeadCollider.transform.position.z);
            LevelsStuff[11].SetActive(true);
            Directional_Light.SetActive(false);
        }

        if (GameManager.Instance.Selected_Level == 17)
        {
            Arcade_Starting_Text.text = "Get 65 Scores In 7 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 7;
            Required_Score = 65;
            SlingShot.transform.position = new Vector3(40, SlingShot.transform.position.y, SlingShot.transform.position.z);
            Target_Board.SetActive(true);

            // Google Play Unlock Condition
            if (Social.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_MASTER_ID", 100, (bool success) =>
                {
                    Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                });
            }
        }
        if (GameManager.Instance.Selected_Level == 18)
        {
            Arcade_Starting_Text.text = "Get 75 Scores In 8 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 8;
            Required_Score = 75;
            // Unlike most branches, this one overwrites z as well, setting a fixed (44, 6, 1).
            SlingShot.transform.position = new Vector3(44, 6, 1);
            SparteStand.SetActive(true);
        }
        if (GameManager.Instance.Selected_Level == 19)
        {
            Arcade_Starting_Text.text = "Get 60 Scores In 7 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 7;
            Required_Score = 60;
            SlingShot.transform.position = new Vector3(44, 6, SlingShot.transform.position.z);
            SparteStand.SetActive(true);
            // Same moving-block setup as level 7: it needs a child named "TargetBlock" that
            // carries a TweenPosition.
            SparteStand.transform.Find("TargetBlock").GetComponent<TweenPosition>().enabled = true;

        }
        if (GameManager.Instance.Selected_Level == 20)
        {
            Arcade_Starting_Text.text = "Demolish 8 Bottles in 8 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 8;
            Required_Score = 80;
            Table.SetActive(true);
            SlingShot.transform.position = new Vector3(44, SlingShot.transform.position.y, SlingShot.transform.position.z);
            LevelsStuff[12].SetActive(true);
        }

        if (GameManager.Instance.Selected_Level == 21)
        {
            Arcade_Starting_Text.text = "Smash Down 5 Watermellons And Wreck 3 TV In 8 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 8;
            Required_Score = 80;
            SlingShot.transform.position = new Vector3(34, 20, SlingShot.transform.position.z);
            // Levels 21, 22 and 28 to 30 share this DeadCollider position, slightly different from
            // the one used by levels 14 to 16.
            DeadCollider.transform.position = new Vector3(-165, 15, DeadCollider.transform.position.z);
            LevelsStuff[13].SetActive(true);
            Directional_Light.SetActive(false);
        }


        if (GameManager.Instance.Selected_Level == 22)
        {
            Arcade_Starting_Text.text = "Wreck 5 TV And Smash Down 7 Watermellons In 15 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 15;
            Required_Score = 120;
            SlingShot.transform.position = new Vector3(34, 20, SlingShot.transform.position.z);
            DeadCollider.transform.position = new Vector3(-165, 15, DeadCollider.transform.position.z);
            LevelsStuff[14].SetActive(true);
            Directional_Light.SetActive(false);
        }

        if (GameManager.Instance.Selected_Level == 23)
        {
            Arcade_Starting_Text.text = "Get 110 Scores In 12 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 12;
            Required_Score = 110;
            SlingShot.transform.position = new Vector3(36, SlingShot.transform.position.y, SlingShot.transform.position.z);
            Target_Board.SetActive(true);
            // Level 23 combines Target_Board with a prop set, so the board score and any
            // AddExternalScore calls both count toward its 110 points.
            LevelsStuff[15].SetActive(true);
            Directional_Light.SetActive(false);

            // Google Play Unlock Condition
            if (Social.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_EXPERT_ID", 100, (bool success) =>
                {
                    Debug.Log("(Lollygagger) Welcome Unlock: " + success);
                });
            }
        }
        if (GameManager.Instance.Selected_Level == 24)
        {
            Arcade_Starting_Text.text = "Demolish 8 Bottles In 9 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 9;
            Required_Score = 80;
            SlingShot.transform.position = new Vector3(44, SlingShot.transform.position.y, SlingShot.transform.position.z);
            Table.SetActive(true);
            LevelsStuff[16].SetActive(true);
            Directional_Light.SetActive(false);
        }
        if (GameManager.Instance.Selected_Level == 25)
        {
            Arcade_Starting_Text.text = "Get 85 Scores In 10 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 10;
            Required_Score = 85;
            SlingShot.transform.position = new Vector3(44, 7, 1);
            SparteStand.SetActive(true);
            LevelsStuff[17].SetActive(true);
            Directional_Light.SetActive(false);
        }
        if (GameManager.Instance.Selected_Level == 26)
        {
            Arcade_Starting_Text.text = "Smash Down 12 Watermellons In 12 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 12;
            Required_Score = 120;
            SlingShot.transform.position = new Vector3(44, 7, 1);
            Table.SetActive(true);
            LevelsStuff[18].SetActive(true);
            Directional_Light.SetActive(false);
        }

        if (GameManager.Instance.Selected_Level == 27)
        {
            Arcade_Starting_Text.text = "Smash Down 10 Watermellons In 10 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 10;
            Required_Score = 100;
            SlingShot.transform.position = new Vector3(54, 15, SlingShot.transform.position.z);
            LevelsStuff[19].SetActive(true);     
        }
        if (GameManager.Instance.Selected_Level == 28)
        {
            Arcade_Starting_Text.text = "Demolish 3 Bottles And Smash Down 7 Watermellons In 13 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 13;
            Required_Score = 100;
            // Here z is fixed at -10 instead of keeping the scene value.
            SlingShot.transform.position = new Vector3(34, 18, -10);
            DeadCollider.transform.position = new Vector3(-165, 15, DeadCollider.transform.position.z);
            LevelsStuff[20].SetActive(true);
            Directional_Light.SetActive(false);
        }
        if (GameManager.Instance.Selected_Level == 29)
        {
            Arcade_Starting_Text.text = "Wreck 5 TV And Smash Down 5 Watermellons In 10 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 10;
            Required_Score = 100;
            SlingShot.transform.position = new Vector3(34, 18, SlingShot.transform.position.z);
            DeadCollider.transform.position = new Vector3(-165, 15, DeadCollider.transform.position.z);
            LevelsStuff[21].SetActive(true);
        }
        if (GameManager.Instance.Selected_Level == 30)
        {
            Arcade_Starting_Text.text = "Smash Down 8 Watermellons And Wreck 6 TV in 14 Hits";
            print("Current_Level is " + GameManager.Instance.Selected_Level);

            startArrowsCount = 14;
            Required_Score = 140;
            SlingShot.transform.position = new Vector3(34, 18, SlingShot.transform.position.z);
            DeadCollider.transform.position = new Vector3(-165, 15, DeadCollider.transform.position.z);
            LevelsStuff[22].SetActive(true);

            Table.SetActive(true);
            Directional_Light.SetActive(false);
        }
        

    }
	
	/// <summary>
	/// Public so a UI button can call it. It asks GameController.data to begin play, hides the
	/// start panel only if it is currently showing, and removes both banners that ShowPanelStart
	/// displayed.
	/// </summary>
	public void StartPlay()
	{
		GameController.data.StartPlay();
		if(PanelStart.activeInHierarchy)
		{
			PanelStart.SetActive(false);
		}
        AdmobAds.Ads.RemoveTopCentreBanner();
        AdmobAds.Ads.RemoveBottomCentreBanner();
    }
	/// <summary>
	/// Runs after Awake, so startArrowsCount and Required_Score are already set for the selected
	/// level when ResetData copies them into the run state.
	/// </summary>
	void Start()
	{
        // Sets shared GameManager flags read elsewhere. Their meaning is not visible from this
        // class.
        GameManager.Instance.gameplayint = 1;
        print("Controller Arcade Starts");
        GameManager.Instance.isArrowStay = true;
        // Spawns the first arrow and resets score, sectors and popups. This must happen before any
        // Hit or Fail event can arrive.
        ResetData();

        AdmobAds.Ads.RemoveTopCentreBanner();


        // Fires "<level> LevelStart" once per scene load. This controller runs it from Start, not
        // from StartPlay.
        LevelStartAnalytics();
    }
    /// <summary>
    /// Shows the objective panel unless the player has turned help off, and otherwise starts play
    /// at once. Either way play begins through StartPlay: directly here, or later from the Play
    /// button.
    /// </summary>
    void ShowPanelStart()
    {
        // The default of 0 means a player who has never toggled the setting sees the panel.
        // ToggleNoShowAgain flips the stored value.
        if (PlayerPrefs.GetInt("ArcadeSkipHelp", 0) == 0)
        {
            PanelStart.SetActive(true);

            // The reward equals Required_Score, matching the coins Level_Complete_Call later adds.
            Starting_Reward_Text.text = "You Will Get " + Required_Score + " Coins As Reward";

            // Reads the objective text set in Awake aloud, using the voice looked up from
            // VoiceName.
            Crosstales.RTVoice.Speaker.Speak(Arcade_Starting_Text.text, null, Crosstales.RTVoice.Speaker.VoiceForName(VoiceName), true,1, 1, 1, string.Empty);
            AdmobAds.Ads.ShowTopCentreBanner();
            AdmobAds.Ads.ShowBottomCentreBanner();

            // Invoke looks the method up by its string name, so renaming wait_to_play without
            // updating this string silently stops the Play button from appearing.
            Invoke("wait_to_play", 2);
        }
        else
        {
            StartPlay();
        }
    }

    /// <summary>
    /// Delayed target of the Invoke above. It only reveals the button; play does not start until
    /// StartPlay runs.
    /// </summary>
    void wait_to_play()
    {
        Play_Button.SetActive(true);
    }
    #endregion

    #region Update Logic
    // Called every frame
    void Update()
	{
        // Logs every frame. GetComponent returns null if Animatedtarget has no Animator, and
        // reading speed would then throw before the score check below runs.
        print(Animatedtarget.GetComponent<Animator>().speed);
        Required_Score_Text.text = Required_Score.ToString();


        // Inclusive test: on level 1, a score of exactly 20 against Required_Score 20 already
        // counts as success. A score that overshoots also counts.
        if (Required_Score <= score)
        {
            // Repeats every frame while the condition holds. This overrides waittoplay, which sets
            // isPlaying back to true one second after each hit.
            GameController.data.isPlaying = false;
            if (level_suc_int == 0)
            {
                print("success");
                // Particles appear 2 seconds after success and the completion call follows at 5
                // seconds, so the last arrow's effects finish first.
                Invoke("ActiveSuccessParticles", 2);
                Invoke("Level_Complete_Call", 5);
                level_suc_int = 1;
            }
        }

    }
	#endregion

    /// <summary>
    /// Turns the success particles on, placed 5 units left of the main camera along x at the
    /// camera's height and depth. Camera.main must exist.
    /// </summary>
    void ActiveSuccessParticles()
    {
        SuccessParticles.SetActive(true);
        SuccessParticles.transform.position = new Vector3(Camera.main.transform.position.x - 5, Camera.main.transform.position.y, Camera.main.transform.position.z);
    }

    /// <summary>
    /// Runs once, 5 seconds after success. It clears the particles, tells GameController.data the
    /// level is done, shows the reward and credits the coins.
    /// </summary>
    void Level_Complete_Call()
    {
        SuccessParticles.SetActive(false);
        GameController.data.Level_Complete();
        Reward_Text.text = "You Got " + Required_Score + " Coins";
        // PlayerPrefs.GetInt returns 0 for a missing key, so the first reward starts from nothing.
        // For example, 100 stored coins plus level 2's 50 gives 150.
        PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+Required_Score);
        LevelCompleteAnalytics();
    }

    /// <summary>
    /// Stored value 1 becomes 0, and any other value, including a missing key, becomes 1.
    /// ShowPanelStart skips the panel only while it is not 0.
    /// </summary>
    public void ToggleNoShowAgain()
    {
        PlayerPrefs.SetInt("ArcadeSkipHelp", PlayerPrefs.GetInt("ArcadeSkipHelp", 0) == 1 ? 0 : 1);
    }

    /// <summary>
    /// Public entry for a fixed 10 points per call. Object-count levels size Required_Score to
    /// match: level 9 has 8 bottles and needs 80. This method writes scoreTxt directly and does not
    /// go through AddScore, so it does not update the saved best score.
    /// </summary>
    public void AddExternalScore()
    {
        print("Bottle Score Add");
        score += 10;
        scoreTxt.text = score.ToString();

        AwesomeParticles.SetActive(true);
        AwesomeParticles.transform.position = new Vector3(Camera.main.transform.position.x - 3, Camera.main.transform.position.y, Camera.main.transform.position.z);
        // Invoked by name. A second call within 2 seconds adds another pending deactivation, and
        // the first one to run hides the particles.
        Invoke("DeactivateAwesomeParticles", 2);
    }

    void DeactivateAwesomeParticles()
    {
        AwesomeParticles.SetActive(false);
    }

	#region On arrow hit
	/// <summary>
	/// Handles a scoring arrow in this order: update the aim and target bonus counters, update the
	/// yellow streak, mark the score band in Sectors (granting 5 arrows when all five are marked),
	/// add the points, play the popups, apply the arrow change, then run the shared ArrowCompleted
	/// tail. Input is paused for one second afterwards.
	/// </summary>
	void Hit(int targetScore, float distance)	// Called on arrow fully stopped
	{
		// Stays 0 unless this hit completes all five sectors.
		int arrowsBonus = 0;
		comboHits++;
		// Expects the arrow's first child to have a first child of its own, used as the hit point
		// for placing popups. A different arrow prefab hierarchy would throw here.
		Transform hitPoint = shooter.currentArrow.transform.GetChild(0).transform.GetChild(0);
		
		// While the aim bonus is off, every hit builds toward it regardless of its score. While it
		// is on, hits count toward its lifetime instead.
		if(!bonusAimActive)	// Add combo hits count
		{
			comboHits_bonusAim++;
			// Equality, not greater-than or equal, so the call fires on exactly the fifth hit with
			// the default bonusAimCombo.
			if (comboHits_bonusAim == bonusAimCombo)
			{
				SetBonusState("aimBonus", true);
			}
		}
		else	// Add bonus hits count
		{
			// With bonusAimLife 3, the third throw during the bonus triggers the switch-off call.
			// Misses also count, in Fail.
			bonusAimThrows++;
			if (bonusAimThrows == bonusAimLife)
			{
				SetBonusState("aimBonus", false);
			}
		}
		
		// Checked before the yellow branch below, so a hit that enables the target bonus is not
		// counted toward that bonus's life in the same call.
		if(bonusTargetActive)
		{
			bonusTargetThrows++;
			if (bonusTargetThrows == bonusTargetLife)
			{
				SetBonusState("targetBonus", false);
			}
		}
		
		// Scores of 9 and 10 count as yellow. The same threshold maps them to sector index 4
		// further down.
		if(targetScore > 8)	// If target yellow hit
		{
			comboYellowHits++;
			if(!bonusTargetActive)	// Add combo hits count in target bonus is disabled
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
            Invoke("DeactivateAwesomeParticles", 2);
        }
		else	// Remove combo hits count
		{
			// Any lower hit breaks the yellow streak and the target combo, but leaves comboHits
			// and comboHits_bonusAim running.
			comboYellowHits = 0;
			comboHits_bonusTarget = 0;
		}			
		
		// {Update Sectors state}
		if(targetScore > 8)
		{
			// The bands are above 8 → 4, 7 to 8 → 3, 5 to 6 → 2, 3 to 4 → 1, and everything else →
			// 0. Hitting a band that is already marked clears all marks first, so only distinct
			// bands in a row build toward the bonus; for example, 10 then 9 resets before marking
			// index 4 again.
			if(Sectors[4] == "done")
			{
				ResetSectors();
			}
			Sectors[4] = "done";
			HitSectorSprite(sectorSprites[4]);
		}
		else if(targetScore > 6)
		{
			if(Sectors[3] == "done")
			{
				ResetSectors();
			}
			Sectors[3] = "done";
			HitSectorSprite(sectorSprites[3]);
		}
		else if(targetScore > 4)
		{
			if(Sectors[2] == "done")
			{
				ResetSectors();
			}
			Sectors[2] = "done";
			HitSectorSprite(sectorSprites[2]);
		}
		else if(targetScore > 2)
		{
			if(Sectors[1] == "done")
			{
				ResetSectors();
			}
			Sectors[1] = "done";
			HitSectorSprite(sectorSprites[1]);
		}
		else
		{
			if(Sectors[0] == "done")
			{
				ResetSectors();
			}
			Sectors[0] = "done";
			HitSectorSprite(sectorSprites[0]);
		}
		// Counts the marked entries. It can reach 5 only when the last five hits landed in five
		// different bands without a repeat or a miss, for example 10, 7, 5, 3, 1.
		int i = 0;
		foreach(string ss in Sectors)
		{
			if(ss == "done")
				i++;
		}
		// Completing the set does not clear it, so the next hit always finds its band already
		// marked and starts a fresh set. The bonus adds 5 arrows, which nets +4 after this hit's
		// own arrow is taken.
		if(i == 5)
		{
			SetBonusState("sectorBonus", true);
			arrowsBonus = 5;
		}
		// {/Update Sectors state}
		
		score += targetScore; // Add arrow score to player score
		
		// An int formatted with "F0" prints as a plain whole number. The "+" prefix only appears
		// from the second hit in a combo onwards.
		pop_t_targetScore.text = comboHits > 1 ? "+" + targetScore.ToString("F0") : targetScore.ToString("F0");
		// The popup is placed 1.5 world units above the hit point, then converted to canvas
		// coordinates by GameController.data.
		pop_t_targetScore.GetComponent<RectTransform>().anchoredPosition = GameController.data.WorldToCanvasPosition(hitPoint.position + new Vector3(0, 1.5f, 0)); // Texts position
		pop_t_targetScore.GetComponent<Transformer>().ScalePunch(Vector3.one, 0.5f, 1, 0.25f);	// Texts scale anim
		// The rotation is set to -180 and then 180 is added over 0.55 seconds, so the text spins
		// once and ends upright.
		pop_t_targetScore.transform.localEulerAngles = new Vector3(0, 0, -180);	// Texts rotation anim
		pop_t_targetScore.GetComponent<Transformer>().RotateAdd(new Vector3(0, 0, 180), 0.55f, 0);	// Texts rotation anim
		// On a combo, the combo popup starts 2 units below the hit point and flies to the score
		// label over one second while it scales in from zero.
		if (comboHits > 1)	// Add combo bonus
		{
			pop_t_comboScore.GetComponent<RectTransform>().anchoredPosition = GameController.data.WorldToCanvasPosition(hitPoint.position - new Vector3(0, 2, 0));// Texts positions
			// Texts movments and scales anims
			pop_t_comboScore.GetComponent<Transformer>().MoveTo(GameController.data.WorldToCanvasPosition(scoreTxt.transform.position), 1, 0.5f);
			pop_t_comboScore.transform.localScale = Vector3.zero;
			pop_t_comboScore.GetComponent<Transformer>().ScalePunch(Vector3.one, 0.5f, 1, 1);
		}	
		
		// The arrow popup starts half a unit to the side of the hit point and moves to the arrow
		// counter over 1.5 seconds.
		if(arrowsBonus > 0) // Add arrows bonus
		{ 
			// The bonus is applied before the -1 below. On a last arrow that completes the
			// sectors, the count never drops to 0 first, so no game over is started.
			UpdateArrowsCount(arrowsBonus); // Add arrows count
			
			pop_t_arrow.text = "+" + arrowsBonus;
			pop_t_arrow.GetComponent<RectTransform>().anchoredPosition = GameController.data.WorldToCanvasPosition(hitPoint.position - new Vector3(-0.5f, 0, 0));	// Texts positions 
			pop_t_arrow.GetComponent<Transformer>().MoveTo(GameController.data.WorldToCanvasPosition(arrowsCountTxt.transform.position), 1.5f, 0.5f); // Texts movments and scales anims
			pop_t_arrow.GetComponent<Transformer>().ScalePunch(Vector3.one, 0.5f, 1, 1.5f);
		}
		// Besides adding comboScore, this refreshes scoreTxt and checks the best score after
		// targetScore has already been added above.
		AddScore(comboScore); // Add player score
        
        // Runs after the score is added. The game-over test compares Required_Score with score, so
        // a last arrow that reaches the target does not trigger a loss; for example, 15 points
        // plus 5 on level 1's third arrow makes 20.
        UpdateArrowsCount(-1);
        UpdateHItPointUI();
        ArrowCompleted();
        // isPlaying is false for one second after each hit, and waittoplay restores it. After
        // success, Update keeps setting it false every frame.
        GameController.data.isPlaying = false;
        Invoke("waittoplay", 1);
     }

    /// <summary>
    /// Target of the one-second Invoke in Hit, again looked up by name.
    /// </summary>
    void waittoplay()
    {
        GameController.data.isPlaying = true;
    }
	#endregion

	#region Miss arrow hit
	/// <summary>
	/// Handles a miss: take the arrow, clear every combo counter, count bonus lifetimes, clear the
	/// sectors, then run the shared ArrowCompleted tail with the hit marker hidden.
	/// </summary>
	void Fail() // Called on arrow failed
	{
		// Taken before anything else. On the last arrow below the required score, this starts
		// GameOver, which waits 2 seconds while the rest of this method finishes.
		UpdateArrowsCount(-1);
		// Uses the same child path as Hit, so the missed arrow must have the same hierarchy.
		Transform hitPoint = shooter.currentArrow.transform.GetChild(0).transform.GetChild(0);
		
		// Reset combo
		comboHits = 0;
		// A miss resets both bonus combos and the aim combo. A low-scoring hit resets only the
		// yellow ones.
		comboYellowHits = 0;
		comboHits_bonusTarget = 0;
		comboHits_bonusAim = 0;
		comboScore = 0;
		
		// Sets the "-1" text and its position above the hit point. No Transformer animation runs
		// on it here.
		pop_t_arrow.text = "-1";// Texts position
		pop_t_arrow.GetComponent<RectTransform>().anchoredPosition = GameController.data.WorldToCanvasPosition(hitPoint.position + new Vector3(0, 0.5f, 0));

		// Throws made during an active bonus count even when they miss, so a bonus can expire on
		// misses alone.
		if (bonusAimActive)
		{
			bonusAimThrows++;
			if (bonusAimThrows == bonusAimLife)
			{
				SetBonusState("aimBonus", false);
			}
		}
		if(bonusTargetActive)
		{
			bonusTargetThrows++;
			if (bonusTargetThrows == bonusTargetLife)
			{
				SetBonusState("targetBonus", false);
			}
		}

		// Any miss breaks the sector set, so the five bands must be hit without a miss in between.
		ResetSectors();
		ArrowCompleted();
		hitPointUI.SetActive(false);		
	}
	#endregion

	#region Game logic
	/// <summary>
	/// Shared tail of Hit and Fail. It applies the aim state, shows the final score, spawns a new
	/// arrow if any remain, refreshes the lamps and, unless the score has passed the requirement,
	/// moves the camera to the next arrow after one second.
	/// </summary>
	void ArrowCompleted()
	{
		UpdateAim();

		FinalScoreValue.text = score.ToString();

        // With 0 arrows left, no arrow is spawned. GameOver or the success path takes over from
        // here.
        if (currentArrowsCount > 0) // If not last arrow
			shooter.SpawnArrow(spawnCollider.transform.position, 1);

		UpdateLamps();
        // The test includes equality, so an exact hit on the requirement still moves the camera.
        // Only a score above Required_Score skips it.
        if (Required_Score >= score)
        {
            Invoke("GoNextArrow", 1);
        }

    }

    /// <summary>
    /// Reproduces the arrow's landing spot on the flat target UI. It converts the hit marker's
    /// position into the target's local space, scales that by 50 into anchored UI units, and then
    /// restores the marker's original parent.
    /// </summary>
    void UpdateHItPointUI()
	{
		hitPointUI.SetActive(true);
		
		GameObject arrow = shooter.currentArrow.transform.GetChild(0).transform.GetChild(0).gameObject;
		GameObject hitPointOnPlane = arrow.transform.GetChild(0).gameObject;
		// Setting transform.parent keeps the world position, so the marker's localPosition now
		// reads in target coordinates.
		hitPointOnPlane.transform.parent = target.transform;
		
		// Local z becomes UI x and local x becomes UI y. For example, z 0.2 and x -0.1 give an
		// anchored position of (10, -5).
		float pos_x = hitPointOnPlane.transform.localPosition.z * 50;// z position is x for offset
		float pos_y = hitPointOnPlane.transform.localPosition.x * 50;// x position is y for offset
		
		hitPointUI.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos_x, pos_y);
		// Returns the marker to the arrow so the arrow's hierarchy is unchanged for the next read.
		hitPointOnPlane.transform.parent = arrow.transform;
		hitPointUI.GetComponent<Transformer>().ScalePunch(new Vector3(2, 2), 0.5f, 1);
	}

	/// <summary>
	/// Repaints both lamp rows from the current combo counters. It runs after every arrow, so the
	/// lamps also clear after a miss.
	/// </summary>
	void UpdateLamps()	// Update UI lamps states
	{
		// Target hits
		int i = 1;
		foreach(Image lamp in targetLamps)
		{
			// With comboHits_bonusTarget at 2 and three lamps, lamps 1 and 2 turn green and lamp 3
			// keeps the default colour.
			if(comboHits_bonusTarget >= i)
			{
				lamp.color = Color.green;
			}
			else
			{
				lamp.color = lampDefaultColor;
			}
			i++;
		}
		// Aim hits
		int j = 1;
		foreach(Image lamp in aimLamps)
		{
			if(comboHits_bonusAim >= j)
			{
				lamp.color = Color.green;
			}
			else
			{
				lamp.color = lampDefaultColor;
			}
			j++;
		}
	}

    /// <summary>
    /// Plays the bonus-open sound when enable is true. In this method body neither bonusName nor
    /// the bonus flags are read or written.
    /// </summary>
    void SetBonusState(string bonusName, bool enable)
	{
		if(enable)
            SoundController.data.PlayBonusOpen();
	}

	/// <summary>
	/// Punch-scales the sprite to 1.2 over 0.3 seconds and makes it fully opaque. Only alpha
	/// changes, so the sprite's own colour is kept.
	/// </summary>
	void HitSectorSprite(Image sprite)
	{
		sprite.GetComponent<Transformer>().ScalePunch(new Vector3(1.2f, 1.2f), 0.3f, 1);
		Color color = sprite.color;
		color.a = 1f;
		sprite.color = color;
	}

	/// <summary>
	/// Assigns a new list each time, so any Sectors list set in the Inspector is replaced at the
	/// first reset. Every sector sprite drops to half alpha.
	/// </summary>
	void ResetSectors() // Reset all sectors states
	{
		Sectors = new List<string>{"white", "black", "blue", "red", "yellow"};
		foreach(Image sector in sectorSprites)
		{
			Color color = sector.color;
			color.a = 0.5f;
			sector.color = color;
		}
	}

	/// <summary>
	/// Adds points, refreshes the label and saves a new arcade best through IO.data whenever the
	/// score passes it. It can therefore save on every later hit in the same run.
	/// </summary>
	public void AddScore(int score_value) // Add player score
	{
		score += score_value;
		scoreTxt.text = score.ToString();
		if (score > IO.data.bs_arcade)
		{
			IO.data.bs_arcade = score;
			IO.data.Save();
			// The sound needs an earlier record above 0 and must not have played yet. A first-ever
			// run with lastRecord 0 saves silently, and a run that beats 40 plays the sound once.
			if (lastRecord > 0 && hitRecord == false)
			{
				HitNewRecord();
			}
		}
	}

	/// <summary>
	/// Public so it can also be triggered from outside. Besides playing the sound, it sets
	/// hitRecord, which blocks AddScore from calling it again.
	/// </summary>
	public void HitNewRecord()
	{
		SoundController.data.PlayNewRecord();
		hitRecord = true;
	}

	/// <summary>
	/// Applies a signed change, such as -1 per arrow or +5 for the sector bonus, and checks for
	/// game over.
	/// </summary>
	void UpdateArrowsCount(int deltaCount)	// Add/remove arrows count
	{
		currentArrowsCount += deltaCount;
		arrowsCountTxt.text = currentArrowsCount.ToString();
		// Game over needs both no arrows left and the score still below the requirement. At 0
		// arrows with score equal to Required_Score, the success path in Update runs instead.
		if(currentArrowsCount < 1 && Required_Score > score) // On game over
        {
			StartCoroutine(GameOver());
        }
			
	}

	/// <summary>
	/// Looks at GameController.data.fpvMode to choose between AdaptiveCamera's first-person view
	/// and its arrow focus.
	/// </summary>
	void GoNextArrow()
	{
		if(GameController.data.fpvMode)
		{
			AdaptiveCamera.instance.GotoFPV();
		}
		else
		{
			AdaptiveCamera.instance.CamFocusArrow();
		}
	}

	/// <summary>
	/// Mirrors bonusAimActive into shooter.isAimExtended. It runs after every arrow and from the
	/// debug switch.
	/// </summary>
	public void UpdateAim() // Update lines aim
	{
		if(bonusAimActive)
        {
			shooter.isAimExtended = true;
		}
		else
		{ 
			shooter.isAimExtended = false;
		}
	}

	/// <summary>
	/// Puts the run back to its starting state: full arrow count, zero score, a fresh arrow with
	/// the camera on it, cleared sectors, hidden popups and the best score captured for record
	/// detection.
	/// </summary>
	public void ResetData()
	{
		// Set default variables/data
		currentArrowsCount = startArrowsCount;
		// Captured from the first target lamp's scene colour before any combo can change it.
		// UpdateLamps restores lamps to this colour.
		lampDefaultColor = targetLamps[0].color;
		score = 0;
		shooter.SpawnArrow(spawnCollider.transform.position, 1);
		AdaptiveCamera.instance.CamFocusArrow();
		ResetSectors();
		// A delta of 0 only refreshes the arrow label. If Selected_Level matched no Awake branch,
		// the count is 0 here and this call already starts GameOver whenever Required_Score is
		// above 0.
		UpdateArrowsCount(0);
		UpdateAim();
		
		scoreTxt.text = score.ToString();
		
		// Texts positions
		pop_t_arrow.transform.localScale = 
		pop_t_targetScore.transform.localScale = 
		pop_t_comboScore.transform.localScale =
		pop_t_big_target.transform.localScale =
		pop_t_aim.transform.localScale = Vector3.zero;

		// Read after score is reset, so the comparison in AddScore is against the best from
		// earlier runs only.
		lastRecord = IO.data.bs_arcade;
	}

    #endregion
 
	/// <summary>
	/// Picks a point uniformly across the spawn collider's x and y extents, keeping the centre's z.
	/// For bounds 4 by 2 centred at (0, 0, 5), x falls in -2..2, y in -1..1, and z is 5.
	/// </summary>
	Vector3 GetRandomPosInCollider()
	{
		Vector3 colliderCenterPosition = spawnCollider.bounds.center;
		Vector3 newPos = colliderCenterPosition + new Vector3(Random.Range(-spawnCollider.bounds.size.x / 2, spawnCollider.bounds.size.x / 2), Random.Range(-spawnCollider.bounds.size.y / 2, spawnCollider.bounds.size.y / 2), 0);
		return newPos;
	}
	#region Game over
	/// <summary>
	/// Started by UpdateArrowsCount. It waits 2 seconds, shows the fail particles for 5 seconds,
	/// then reports the failure to GameController.data and analytics, 7 seconds after the last
	/// arrow.
	/// </summary>
	IEnumerator GameOver()
	{
        yield return new WaitForSeconds(2);

        FailParticles.SetActive(true);
        FailParticles.transform.position = new Vector3(Camera.main.transform.position.x - 2.5f, Camera.main.transform.position.y, Camera.main.transform.position.z);
        yield return new WaitForSeconds(5);
        FailParticles.SetActive(false);
        GameController.data.Level_Fail();
        LevelFailAnalytics();
	}
	#endregion

	#region DEBUG
	/// <summary>
	/// Flips the hit marker's parent panel, using the marker's own activeInHierarchy as the current
	/// state.
	/// </summary>
	public void D_SwitchTargetUI()
	{
		hitPointUI.transform.parent.gameObject.SetActive(!hitPointUI.activeInHierarchy);
	}

	/// <summary>
	/// Requests the opposite of the current aim bonus flag and then reapplies the aim, so the
	/// shooter reflects bonusAimActive.
	/// </summary>
	public void D_SwitchAimBonus()
	{
		SetBonusState("aimBonus", !bonusAimActive);
		UpdateAim();
	}

	/// <summary>
	/// Requests the opposite of the current target bonus flag through SetBonusState.
	/// </summary>
	public void D_SwitchTargetBonus()
	{
		SetBonusState("targetBonus", !bonusTargetActive);
	}

    /// <summary>
    /// Sends one custom Unity Analytics event per level start, named "&lt;level&gt; LevelStart"
    /// with a single "Level&lt;level&gt;" parameter holding the level number; level 7, for example,
    /// sends "7 LevelStart" with Level7 = 7. Levels outside 1 to 30 match no block and send
    /// nothing.
    /// </summary>
    public void LevelStartAnalytics()
    {

        if (GameManager.Instance.Selected_Level == 1)
        {
            string customEvent = "1 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level1", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        
        if (GameManager.Instance.Selected_Level == 2)
        {
            string customEvent = "2 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level2", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 3)
        {
            string customEvent = "3 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level3", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 4)
        {
            string customEvent = "4 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level4", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 5)
        {
            string customEvent = "5 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level5", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 6)
        {
            string customEvent = "6 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level6", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 7)
        {
            string customEvent = "7 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level7", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 8)
        {
            string customEvent = "8 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level8", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 9)
        {
            string customEvent = "9 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level9", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 10)
        {
            string customEvent = "10 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level10", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 11)
        {
            string customEvent = "11 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level11", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 12)
        {
            string customEvent = "12 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level12", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 13)
        {
            string customEvent = "13 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level13", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 14)
        {
            string customEvent = "14 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level14", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 15)
        {
            string customEvent = "15 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level15", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 16)
        {
            string customEvent = "16 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level16", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 17)
        {
            string customEvent = "17 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level17", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 18)
        {
            string customEvent = "18 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level18", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 19)
        {
            string customEvent = "19 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level19", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }

        if (GameManager.Instance.Selected_Level == 20)
        {
            string customEvent = "20 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level20", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 21)
        {
            string customEvent = "21 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level21", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 22)
        {
            string customEvent = "22 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level22", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 23)
        {
            string customEvent = "23 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level23", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 24)
        {
            string customEvent = "24 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level24", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 25)
        {
            string customEvent = "25 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level25", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 26)
        {
            string customEvent = "26 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level26", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 27)
        {
            string customEvent = "27 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level27", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 28)
        {
            string customEvent = "28 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level28", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 29)
        {
            string customEvent = "29 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level29", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 30)
        {
            string customEvent = "30 LevelStart";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level30", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }

    }

    /// <summary>
    /// Same pattern with "&lt;level&gt; LevelComplete". Only Level_Complete_Call calls it, after
    /// the coins are credited.
    /// </summary>
    public void LevelCompleteAnalytics()
    {
        if (GameManager.Instance.Selected_Level == 1)
        {
            string customEvent = "1 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level1", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 2)
        {
            string customEvent = "2 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level2", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 3)
        {
            string customEvent = "3 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level3", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 4)
        {
            string customEvent = "4 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level4", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 5)
        {
            string customEvent = "5 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level5", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 6)
        {
            string customEvent = "6 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level6", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 7)
        {
            string customEvent = "7 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level7", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 8)
        {
            string customEvent = "8 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level8", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 9)
        {
            string customEvent = "9 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level9", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 10)
        {
            string customEvent = "10 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level10", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 11)
        {
            string customEvent = "11 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level11", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 12)
        {
            string customEvent = "12 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level12", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 13)
        {
            string customEvent = "13 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level13", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 14)
        {
            string customEvent = "14 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level14", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 15)
        {
            string customEvent = "15 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level15", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 16)
        {
            string customEvent = "16 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level16", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 17)
        {
            string customEvent = "17 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level17", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 18)
        {
            string customEvent = "18 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level18", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 19)
        {
            string customEvent = "19 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level19", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 20)
        {
            string customEvent = "20 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level20", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 21)
        {
            string customEvent = "21 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level21", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 22)
        {
            string customEvent = "22 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level22", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 23)
        {
            string customEvent = "23 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level23", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 24)
        {
            string customEvent = "24 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level24", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 25)
        {
            string customEvent = "25 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level25", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 26)
        {
            string customEvent = "26 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level26", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 27)
        {
            string customEvent = "27 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level27", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 28)
        {
            string customEvent = "28 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level28", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 29)
        {
            string customEvent = "29 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level29", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 30)
        {
            string customEvent = "30 LevelComplete";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level30", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
    }

    /// <summary>
    /// Same pattern with "&lt;level&gt; LevelFail". GameOver calls it after
    /// GameController.data.Level_Fail.
    /// </summary>
    public void LevelFailAnalytics()
    {
        if (GameManager.Instance.Selected_Level == 1)
        {
            string customEvent = "1 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level1", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 2)
        {
            string customEvent = "2 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level2", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 3)
        {
            string customEvent = "3 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level3", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 4)
        {
            string customEvent = "4 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level4", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 5)
        {
            string customEvent = "5 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level5", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 6)
        {
            string customEvent = "6 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level6", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 7)
        {
            string customEvent = "7 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level7", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 8)
        {
            string customEvent = "8 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level8", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 9)
        {
            string customEvent = "9 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level9", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 10)
        {
            string customEvent = "10 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level10", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 11)
        {
            string customEvent = "11 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level11", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 12)
        {
            string customEvent = "12 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level12", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 13)
        {
            string customEvent = "13 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level13", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 14)
        {
            string customEvent = "14 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level14", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 15)
        {
            string customEvent = "15 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level15", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 16)
        {
            string customEvent = "16 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level16", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 17)
        {
            string customEvent = "17 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level17", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 18)
        {
            string customEvent = "18 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level18", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 19)
        {
            string customEvent = "19 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level19", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 20)
        {
            string customEvent = "20 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level20", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 21)
        {
            string customEvent = "21 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level21", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 22)
        {
            string customEvent = "22 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level22", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 23)
        {
            string customEvent = "23 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level23", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 24)
        {
            string customEvent = "24 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level24", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 25)
        {
            string customEvent = "25 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level25", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 26)
        {
            string customEvent = "26 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level26", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 27)
        {
            string customEvent = "27 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level27", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 28)
        {
            string customEvent = "28 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level28", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 29)
        {
            string customEvent = "29 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level29", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }
        if (GameManager.Instance.Selected_Level == 30)
        {
            string customEvent = "30 LevelFail";
            var sampleParameters = new Dictionary<string, object>
            {
                { "Level30", GameManager.Instance.Selected_Level},
            };
            Analytics.CustomEvent(customEvent, sampleParameters);
        }

    }
    #endregion
}
