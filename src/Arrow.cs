/*
 * Tracks one arrow through its thrown, hit and failed states and reports each change through
 * static events that every arrow instance shares. Trigger contacts choose the sound and particle
 * effects by tag, score a hit from an object on layer 8, fail the arrow on a pole or dead zone,
 * and otherwise freeze its body in place. Hit and failed exclude each other, so the first outcome
 * wins. Once either is set, Update counts toward arrowLifeTime and then clears the flags and
 * deactivates the object so it can be used again.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{

    public bool thrown = false;
    public bool failed = false;
    public bool hitted = false;
    /// <summary>
    /// Seconds accumulated since the arrow was hit or failed.
    /// </summary>
    float delayTimer = 0f;
    public float arrowLifeTime = 1f;
    /// <summary>
    /// Sent unchanged with OnHit; nothing in this class assigns it.
    /// </summary>
    public float distance = 0f;

    GameObject target;
    public Rigidbody thisRigidbody;
    [HideInInspector]
    public Vector3 startSpeed;
    public GameObject SlingHitParticle;

    public string VoiceName;

    public delegate void ThrowAction();
    public delegate void HitAction(int score, float distance);
    public delegate void FailAction();

    /// <summary>
    /// These events are static, so a subscriber hears them from every arrow.
    /// </summary>
    public static event ThrowAction OnThrow;
    public static event HitAction OnHit;
    public static event FailAction OnFail;


    void Awake()
    {

        target = GameObject.Find("target");
        thisRigidbody = GetComponent<Rigidbody>();

    }

    void Update()
    {

        if (failed || hitted)
        {
            Disable();
            return;
        }
        // A thrown arrow whose rigidbody has come to rest without a scoring contact counts as a
        // failure.
        if (thisRigidbody.IsSleeping() && thrown)
        {
            SetFailed();
        }

    }

    void FixedUpdate()
    {
    }

    void OnEnable()
    {

    }

    void Disable()
    {
        delayTimer += Time.deltaTime;
        // With arrowLifeTime 1, the arrow deactivates on the first frame after more than one
        // second has accumulated.
        if (delayTimer > arrowLifeTime)
        {
            // Flags are cleared before deactivation, so a reactivated arrow starts unthrown.
            ResetArrow();
            gameObject.SetActive(false);
        }
    }

    public void ResetArrow()
    {

        thrown = false;
        failed = false;
        hitted = false;
        delayTimer = 0f;

    }

    public void SetThrown(Vector3 startSpeed)
    {
        this.startSpeed = startSpeed;
        thrown = true;
        // Detaching from the bow lets the arrow fly on its own.
        transform.parent = null;
        if (OnThrow != null)
        {
            OnThrow();
        }
    }

    public void SetHited(int targetScore)
    {
        // The guard makes sure that only one outcome event ever fires for a flight.
        if (hitted || failed)
        {
            return;
        }
        hitted = true;
        if (OnHit != null)
        {
            OnHit(targetScore, distance);
        }
    }

    public void SetFailed()
    {
        if (failed || hitted)
        {
            return;
        }
        failed = true;
        if (OnFail != null)
        {
            OnFail();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Effects play only while the arrow has not scored yet.
        if (!hitted)
        {
            switch (other.gameObject.tag)
            {
                case "target":
                    SoundController.data.PlayArrowHitTarget();
                    GameObject hitParticle = Instantiate(SlingHitParticle, gameObject.transform.position, gameObject.transform.rotation);
                    hitParticle.transform.localRotation = Quaternion.Euler(0, 0, 270);
                    print(other.gameObject.tag);
                    Handheld.Vibrate();
                    break;

                case "pole":
                    SoundController.data.PlayArrowHitPole();
                    gameObject.transform.Find("Particle").gameObject.SetActive(false);
                    break;

                case "ground":
                    SoundController.data.PlayArrowHitGround();
                    gameObject.transform.Find("Particle").gameObject.SetActive(false);
                    break;

                case "Pickup":
                    gameObject.transform.Find("Particle").gameObject.SetActive(false);
                    other.gameObject.GetComponent<destruction>().Crushing();
                    print("Pickup Break");
                    break;

            }
        }
        if (other.gameObject.layer == 8)
        {
            if(!hitted)
            {
                // Reparenting under the target's parent makes the stuck arrow move with the
                // target.
                transform.parent = target.transform.parent;
                // The score is the hit object's name parsed as an integer, so a name that is not
                // numeric throws FormatException.
                SetHited(int.Parse(other.gameObject.name));
            }

        }
        


        if (other.gameObject.tag == "pole")
        {
            transform.parent = target.transform.parent;
            gameObject.transform.Find("Particle").gameObject.SetActive(false);
            SetFailed();
        }

        if (other.gameObject.tag == "target")
        {
            gameObject.transform.Find("Particle").gameObject.SetActive(false);
        }

        // A dead zone fails the arrow and leaves its physics running.
        if (other.gameObject.tag == "deadZone")
        {
            SetFailed();
        }
        else
        {
            // Any other trigger makes the body kinematic, so the arrow stays where it struck.
            thisRigidbody.isKinematic = true;
        }
    }
}
