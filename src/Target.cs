using UnityEngine;
using System;

/// <summary>
/// Switches the target animation by mode.
/// </summary>
public class Target : MonoBehaviour
{
    Animator thisAnimator;

    void Awake()
    {
        this.thisAnimator = this.GetComponent<Animator>();
    }

    /// <summary>
    /// Ids 1–4 map to animator states, and any other id leaves the current state. Call only after
    /// Awake has fetched the Animator.
    /// </summary>
    public void SetTargetMode(Int32 mode_id)
    {
        switch (mode_id)
        {
            case 1:
                this.thisAnimator.Play("target_1");
                break;

            case 2:
                this.thisAnimator.Play("target_2");
                break;

            case 3:
                this.thisAnimator.Play("target_3");
                break;

            case 4:
                this.thisAnimator.Play("target_4");
                break;
        }
    }

    public void SetTargetSpeed(float newSpeed)
    {
        // Scales playback of every state. 0 freezes the target.
        this.thisAnimator.speed = newSpeed;
    }
}
