/*
 * Drives a drag-to-aim bow: a press outside the UI starts a draw, LateUpdate turns the pointer
 * offset into a power and an angle, and a release after at least one second of holding launches
 * the current arrow. Update handles press and release and keeps the three-point bow string in
 * place. LateUpdate computes the aim, moves the trajectory preview or crosshairs, and cancels the
 * draw when the pointer nears the screen edge. Arrows come from a pool filled by SpawnArrow, which
 * must run before a release because the release code and Shoot use arrowRigidbody and
 * currentArrow. Power sets both the launch impulse and the spring target of the bow's two hinge
 * joints.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Shooter : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the most recently awakened instance, giving other scripts static access.
    /// </summary>
    public static Shooter shooterr;
    /// <summary>
    /// Number of preview markers built in Start; UpdateTrajectory's loop and its marker scale
    /// formula both read it.
    /// </summary>
    int trajectoryPointsCount = 10;
    public GameObject TPV_CrossHair;
    public GameObject FPV_CrossHair;
    public GameObject ExtendedCrosshairPrefab;
    public GameObject ArrowPrefab;
    public GameObject Bow;
    public LineRenderer BowString;
    public Transform BowStringStart;
    public Transform BowStringEnd;

    [HideInInspector]
    public Transform BowStringMiddle;
    [HideInInspector]
    public GameObject currentArrow;
    [HideInInspector]
    public bool isPressed = false;
    [HideInInspector]
    public bool isArrowShooted = false;
    [HideInInspector]
    public bool isAimExtended = false;

    HingeJoint bowJoint_1;
    HingeJoint bowJoint_2;
    /// <summary>
    /// One spring shared by both hinge joints; because JointSpring is a struct, changes reach the
    /// joints only when it is assigned to them again.
    /// </summary>
    JointSpring js;
    /// <summary>
    /// Pointer position in viewport units (0 to 1) at press time; every aim calculation measures
    /// from it, so drag distance does not depend on screen resolution.
    /// </summary>
    Vector3 mouseStartPos;
    Rigidbody arrowRigidbody;

    List<GameObject> Arrows;
    List<GameObject> TrajectoryPoints;

    GameObject SpawnedObjects;
    Vector3 ThrowForce;
    /// <summary>
    /// Draw strength: in third-person mode it is the drag force magnitude, in first-person mode it
    /// grows while held; Shoot resets it to zero.
    /// </summary>
    float power;
    /// <summary>
    /// Bounds for normalizing power and for clamping the drag force; 10 is also the smallest
    /// allowed leftward force component.
    /// </summary>
    float minPowerX = 10f;
    float maxPowerX = 45f;
    bool outOfscreen;
    /// <summary>
    /// Power mapped to 0..1 between minPowerX and maxPowerX; it drives crosshair position, scale,
    /// rotation and colour.
    /// </summary>
    float normalizedPower;
    Vector3 startPos;
    float angle_Z, angle_Y;

    public GameObject Selected_Bow1;
    public GameObject Selected_Bow2;
    public GameObject Selected_Bow3;

    public GameObject Sling_Object;
    /// <summary>
    /// Seconds the pointer has been held, in scaled time; Update resets it whenever isTouch is
    /// false.
    /// </summary>
    float touch_time;
    public GameObject Stop_Play_Image,HandImage;
    bool isTouch;
    public GameObject cart;
    void Awake()
    {
        shooterr = this;
        SpawnedObjects = new GameObject("SpawnedObjects");

        this.isPressed = this.isArrowShooted = false;
        this.Arrows = new List<GameObject>();

        // Bow must have at least two HingeJoints among its children; the first two found drive the
        // limbs.
        HingeJoint[] b = Bow.GetComponentsInChildren<HingeJoint>();
        this.bowJoint_1 = b[0];
        this.bowJoint_2 = b[1];

        this.js = new JointSpring();
        this.js.spring = 1000f;
    }
   
    void Start()
    {
        FPV_CrossHair.SetActive(false);

   


        // Preview markers are created once, hidden, and only repositioned and shown later.
        GameObject dots = new GameObject("Dots");
        dots.transform.parent = SpawnedObjects.transform;
        this.TrajectoryPoints = new List<GameObject>();

        for (int i = 0; i < this.trajectoryPointsCount; i++)
        {
            GameObject Ghost = Object.Instantiate(this.ExtendedCrosshairPrefab);
            Ghost.transform.parent = dots.transform;
            Ghost.GetComponent<Renderer>().enabled = false;
            this.TrajectoryPoints.Insert(i, Ghost);
        }
    }

    void Update()
    {
        // Hold timer: a release fires only if this has reached one second.
        if (isTouch) 
        {
            touch_time += 1 * Time.deltaTime;
        } 
        else if (!isTouch) 
        {
            touch_time = 0;
        }
        // The string line has three points: both tips every frame, and a middle point that follows
        // the loaded arrow only while it is active and not yet shot.
        this.BowString.SetPosition(0, this.BowStringStart.position);
        this.BowString.SetPosition(2, this.BowStringEnd.transform.position);

        if (this.BowStringMiddle != null && this.BowStringMiddle.gameObject.activeInHierarchy == true && this.isArrowShooted == false)
        {
            this.BowString.SetPosition(1, this.BowStringMiddle.transform.position);
        }
        else
        {
            this.BowString.SetPosition(1, this.BowStringStart.position);
        }

        // While the game is not playing, no input is read, but the string above is still drawn.
        if (GameController.data != null && !GameController.data.isPlaying)
        {
            print ("Starting , till nothing is pressed");

            return;
        }

        if (GameController.data.isPlaying)
        {
            if (Input.GetMouseButtonDown(0) && !this.isPressed)
            {
                // Presses on a selected UI element or over UI do not start a draw.
                if (EventSystem.current.currentSelectedGameObject != null || EventSystem.current.IsPointerOverGameObject(0))
                {
                    return;
                }
                isTouch = true;
                this.isPressed = true;
                this.mouseStartPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
              
                SoundController.data.PlaySound(SoundController.data.bowString);
                print ("Animation to Bow Zoom In");
                Camera.main.fieldOfView = 100;
               	Bow.GetComponent<Animator>().Play("Sling_In");
				Sling_Object.transform.GetChild (0).GetComponent<Animator>().Play("Sling01");
                FPV_CrossHair.SetActive(true);
               

            }
            else if (Input.GetMouseButtonUp(0) && this.isPressed == true)
            {
                isTouch = false;
                this.isPressed = false;
                // Taps shorter than one second, a draw cancelled at the screen edge, or an arrow
                // already shot only clear the aim.
                if (touch_time >= 1) {
                    if (this.isArrowShooted == false && this.outOfscreen == false) {
                        this.Shoot ();
                    }
                }
                ClearAim ();

                print ("Animation To Bow Zoom Out");
                Bow.GetComponent<Animator>().Play("Sling_Out");
				Sling_Object.transform.GetChild (0).GetComponent<Animator>().Play("Sling02");
                // Needs arrowRigidbody from an earlier SpawnArrow call.
                arrowRigidbody.transform.GetChild(0).gameObject.SetActive(true);
              
                Camera.main.fieldOfView = 100;     	
                // Brief slow motion after release; time_scale_back restores normal speed through
                // the delayed call.
                Time.timeScale = 0.8f;
                Invoke ("time_scale_back", 1f);
            }
        }
        else
        {
            return;  
        }
    }

    void DeviceVibrate()
    {
        Handheld.Vibrate();
       

    }
    void time_scale_back()
    {
        Time.timeScale = 1f;
    }
    void cart_move_back()
    {
        cart.GetComponent<TweenPosition> ().enabled = true;
    }
   
    /// <summary>
    /// Runs after Update, so it sees the press state set this frame.
    /// </summary>
    void LateUpdate()
    {
        if (GameController.data != null && !GameController.data.isPlaying)
        {
            return;
        }

        if (this.isPressed == true && this.isArrowShooted == false)
        {
                if (GameController.data.fpvMode)
                {
                    // First-person aim: pointer offset from the start maps to yaw (60 degrees per
                    // full screen width) and roll (40 per full height), while power climbs by 100
                    // per second up to maxPowerX.
                    Vector2 mouseVector = mouseStartPos - Camera.main.ScreenToViewportPoint(Input.mousePosition);
                    angle_Y = -mouseVector.x * 60f;
                    angle_Z = -mouseVector.y * 40f;
                    power += 100 * Time.deltaTime;
                    power = Mathf.Clamp(power, 0.2f, this.maxPowerX);

                }
                else
                {
                    // Third-person aim: force comes from the drag vector, and angle_Z turns its
                    // direction into the bow's roll; force (-30, 18) gives atan2 of about 149
                    // degrees, so angle_Z is about 31.
                    this.ThrowForce = this.GetForceFrom(mouseStartPos, Camera.main.ScreenToViewportPoint(Input.mousePosition));
                    this.power = this.ThrowForce.magnitude;

                    this.angle_Y = 0f;
                    this.angle_Z = 180 - Mathf.Atan2(ThrowForce.y, ThrowForce.x) * Mathf.Rad2Deg;
                }

                // Power 27.5 gives (27.5 - 10) / 35 = 0.5; anything at or below 10 gives 0, and
                // anything at or above 45 gives 1.
                this.normalizedPower = (Mathf.Clamp(power, this.minPowerX, this.maxPowerX) - this.minPowerX) / (this.maxPowerX - this.minPowerX);

                if (this.currentArrow != null)
                {
                    // Dividing the impulse by mass gives the launch velocity the preview uses.
                    this.UpdateTrajectory(this.currentArrow.transform.position, this.ThrowForce / this.arrowRigidbody.mass);
                }

                float xPos = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;
                float yPos = Camera.main.ScreenToViewportPoint(Input.mousePosition).y;

                // Within 2% of any viewport edge the draw is cancelled: the press flags drop, the
                // aim is hidden, and outOfscreen blocks a shot on the next release.
                if (yPos < 0.02f || yPos > 0.98f || xPos < 0.02f || xPos > 0.98f)
                {
                    this.outOfscreen = true;
                    this.isPressed = false;
                    this.isTouch = false;
                    this.ClearAim();
                }
                else
                {
                    this.outOfscreen = false;
                }

                this.UpdateBowTransform();
            }
    }

    /// <summary>
    /// Same string update as in Update, except that it does not check whether the middle point is
    /// active.
    /// </summary>
    void UpdateBowString()
    {
        this.BowString.SetPosition(0, this.BowStringStart.transform.position);

        this.BowString.SetPosition(2, this.BowStringEnd.transform.position);

        if (this.BowStringMiddle != null && this.isArrowShooted == false)
        {
            this.BowString.SetPosition(1, this.BowStringMiddle.transform.position);
        }
        else
        {
            this.BowString.SetPosition(1, this.BowStringStart.transform.position);
        }
    }

    void UpdateBowTransform()
    {
        // The bow faces backwards (-180 yaw), and the aim angles are added to that base.
        this.Bow.transform.eulerAngles = new Vector3(0, -180 + this.angle_Y, this.angle_Z);

        // Spring target grows with power, so full power 45 bends the limbs toward 30; assigning js
        // copies the new values into both joints.
        this.js.targetPosition = this.power / 1.5f;
        this.js.damper = 40f;

        this.bowJoint_1.spring = this.bowJoint_2.spring = this.js;
    }

    /// <summary>
    /// Loads an arrow onto the bow: reuses the first inactive pooled arrow, or grows the pool and
    /// retries, and the retry then finds the new inactive arrow.
    /// </summary>
    public void SpawnArrow(Vector3 newPos, float lifeTime = 1f)
    {
        this.isArrowShooted = false;
        // The argument is replaced by a fixed local position, so each arrow is placed at the same
        // spot on the bow.
        newPos = new Vector3(-4.25f, -1.02f, 0.67f);

        Bow.transform.rotation = Quaternion.Euler(new Vector3(0, -180, 0));

        for (int i = 0; i < this.Arrows.Count; i++)
        {
            if (this.Arrows[i].activeInHierarchy == false)
            {
                this.currentArrow = this.Arrows[i];
                this.currentArrow.SetActive(true);

                // Kinematic until Shoot, so the arrow moves with the bow instead of falling.
                this.currentArrow.GetComponent<Rigidbody>().isKinematic = true;
                this.currentArrow.GetComponent<Arrow>().arrowLifeTime = lifeTime;

                this.currentArrow.transform.parent = this.Bow.transform;
                this.currentArrow.transform.localPosition = newPos;
                this.currentArrow.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));

                this.startPos = this.currentArrow.transform.localPosition;
                this.arrowRigidbody = this.currentArrow.GetComponent<Rigidbody>();
                this.currentArrow.transform.Find("Particle").gameObject.SetActive(false);
                // The string's middle point follows this grandchild, so the arrow prefab needs
                // that hierarchy.
                this.BowStringMiddle = this.currentArrow.transform.GetChild(0).GetChild(2);


                return;
            }
        }

        this.AddPoolArrow(newPos);
    }

    /// <summary>
    /// Adds an inactive arrow and calls SpawnArrow again, whose loop then picks it up.
    /// </summary>
    void AddPoolArrow(Vector3 newPos)
    {
        GameObject arrow = Object.Instantiate(this.ArrowPrefab);
        arrow.SetActive(false);

        this.Arrows.Add(arrow);
        this.SpawnArrow(newPos, 1f);
    }

    /// <summary>
    /// Releases the loaded arrow: physics turns on, an impulse is applied according to the mode, a
    /// spin torque is added, and then sound, trail particles, bow springs, string and camera are
    /// set for the flight.
    /// </summary>
    void Shoot()
    {
        this.isPressed = false;
        this.arrowRigidbody.isKinematic = false;

        if (GameController.data.fpvMode)
        {
            // First-person mode launches along forward, scaled by the accumulated power, and does
            // not use ThrowForce.
            this.arrowRigidbody.AddRelativeForce(transform.forward * this.power, ForceMode.Impulse);
        }
        else
        {
            this.arrowRigidbody.AddForce(this.ThrowForce, ForceMode.Impulse);
        }

        this.arrowRigidbody.AddRelativeTorque(0, 0, -180, ForceMode.Impulse);

        this.isArrowShooted = true;

        this.currentArrow.GetComponent<Arrow>().SetThrown(this.ThrowForce);

        // The arrow's own source is stopped, cleared and set to the saved sound volume before a
        // random shot clip plays on it.
        this.currentArrow.GetComponent<AudioSource>().Stop();
        this.currentArrow.GetComponent<AudioSource>().clip = null;
        this.currentArrow.GetComponent<AudioSource>().pitch = 1;
        this.currentArrow.GetComponent<AudioSource>().volume = IO.data.sound_volume;
        this.currentArrow.GetComponent<AudioSource>().PlayOneShot(SoundController.data.arrowShots[Random.Range(0, SoundController.data.arrowShots.Length)], 1.0f);

        this.currentArrow.transform.Find("Particle").gameObject.SetActive(true);

        SoundController.data.PlayArrowShot();

        // A zero target with low damping lets the limbs spring back freely.
        this.js.targetPosition = 0;
        this.js.damper = 1f;

        this.bowJoint_1.spring = this.bowJoint_2.spring = this.js;

        this.BowString.SetPosition(1, this.BowStringStart.transform.position);
        this.power = 0f;

        FPV_CrossHair.SetActive(false);

        // Unparents the camera so it stops following its former parent's transform.
        AdaptiveCamera.instance.gameObject.transform.parent = null;

        // Shows the two images for three seconds, after which Touch_Active hides them.
        Stop_Play_Image.SetActive(true);
        HandImage.SetActive(true);
        Invoke ("Touch_Active", 3);
    }
    void Touch_Active()
    {
        Stop_Play_Image.SetActive(false);
        HandImage.SetActive(false);
    }

    /// <summary>
    /// Places the aim preview from a start point and a launch velocity, using projectile motion x =
    /// v t cos a and y = v t sin a - g t²/2.
    /// </summary>
    void UpdateTrajectory(Vector3 startPos, Vector3 forceVector)
    {
        if (GameController.data.fpvMode)
        {
            FPV_CrossHair.SetActive(true);
          
            // The crosshair is pushed further along its local z as power rises, but only when the
            // bow is at x 24 or beyond.
            if (Bow.transform.position.x >= 24) 
            {
                FPV_CrossHair.transform.localPosition = -new Vector3 (-0.125f, 0, 9 * normalizedPower);
            }
            FPV_CrossHair.transform.localEulerAngles = new Vector3(0, 0, (180 * this.normalizedPower));
        }
        else
        {
            // Speed and angle in degrees of the velocity's x-y part; converting back with Deg2Rad
            // gives the original direction.
            float mag = Mathf.Sqrt(forceVector.x * forceVector.x + forceVector.y * forceVector.y);
            float rad = Mathf.Rad2Deg * Mathf.Atan2(forceVector.y, forceVector.x);

            float time = 0f;
            time += 0.05f;

            if (this.isAimExtended == true)
            {
                // Marker i sits at time 0.05 × (i + 1); indices 0 and 1 are skipped, so the
                // visible arc starts at 0.15 s and marker 9 sits at 0.5 s.
                for (int i = 0; i < this.trajectoryPointsCount; i++)
                {
                    if (i > 1)
                    {
                        float dx = mag * time * Mathf.Cos(rad * Mathf.Deg2Rad);
                        float dy = mag * time * Mathf.Sin(rad * Mathf.Deg2Rad) - (Physics2D.gravity.magnitude * time * time) / 2f;

                        Vector3 pos = new Vector3(startPos.x + dx, startPos.y + dy, 0) ;

                        this.TrajectoryPoints[i].transform.position = pos;

                        // Markers shrink along the arc: i = 2 gives 0.8 and i = 9 gives 0.1.
                        float scale = 1 - (i / (float)this.trajectoryPointsCount);
                        this.TrajectoryPoints[i].transform.localScale = new Vector3(scale, scale, 1f);
                        this.TrajectoryPoints[i].GetComponent<Renderer>().sortingOrder = i;
                        this.TrajectoryPoints[i].GetComponent<Renderer>().enabled = true;

                        // Each marker points along the velocity at its moment, whose y component
                        // falls by g × t.
                        this.TrajectoryPoints[i].transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(forceVector.y - Physics.gravity.magnitude * time, forceVector.x) * Mathf.Rad2Deg);
                    }

                    time += 0.05f;
                }
            }
            else
            {
                // Single crosshair at 0.2 s; as power reaches maximum it grows from 0 to 1.5,
                // turns a full circle, and loses its blue channel.
                time = 0.2f;
                float dx = mag * time * Mathf.Cos(rad * Mathf.Deg2Rad);
                float dy = mag * time * Mathf.Sin(rad * Mathf.Deg2Rad) - (Physics2D.gravity.magnitude * time * time) / 2f;
                this.TPV_CrossHair.transform.position = new Vector3(startPos.x + dx, startPos.y + dy);
                this.TPV_CrossHair.transform.localScale = new Vector3(Mathf.Lerp(0, 1.5f, normalizedPower), Mathf.Lerp(0, 1.5f, normalizedPower), 1);
                this.TPV_CrossHair.transform.localRotation = Quaternion.Euler(0, 0, (360 * this.normalizedPower));

                Color c = this.TPV_CrossHair.transform.GetChild(0).GetComponent<SpriteRenderer>().color;
                c.b = 1 - (this.normalizedPower);
                this.TPV_CrossHair.transform.GetChild(0).GetComponent<SpriteRenderer>().color = c;

                TPV_CrossHair.SetActive (true);
            }
        }
    }

    public void UpdateAim()
    {
        if (GameController.data.fpvMode)
        {
            FPV_CrossHair.SetActive(true);
        }
        else
        {
            FPV_CrossHair.SetActive(false);
        }
    }

    /// <summary>
    /// Only hides the preview markers and both crosshairs, so repeated calls change nothing
    /// further.
    /// </summary>
    void ClearAim()
    {
        for (int i = 0; i < this.TrajectoryPoints.Count; i++)
        {
            this.TrajectoryPoints[i].GetComponent<Renderer>().enabled = false;
        }

        this.TPV_CrossHair.SetActive(false);
        this.FPV_CrossHair.SetActive(false);
    }

    /// <summary>
    /// Turns a viewport drag into a 2D force: the drag is scaled by sensitivity, negated so that
    /// pulling back shoots forward, x is forced to -10 or less, and the length is capped at 45.
    /// With sensitivity 1, dragging from (0.5, 0.5) to (0.8, 0.2) gives (-30, 18), with a length of
    /// about 35.
    /// </summary>
    Vector2 GetForceFrom(Vector3 fromPos, Vector3 toPos)
    {
        float xPower = 100 * IO.data.sensivity;
        float yPower = 60 * IO.data.sensivity;

        Vector2 v = new Vector2(toPos.x, toPos.y) - new Vector2(fromPos.x, fromPos.y);

        v = -new Vector2(v.x * xPower, v.y * yPower);
        v = new Vector2(Mathf.Clamp(v.x, float.NegativeInfinity, -this.minPowerX), v.y);
        v = Vector2.ClampMagnitude(v, this.maxPowerX);
        return v;
    }
}
