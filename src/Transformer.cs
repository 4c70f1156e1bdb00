using UnityEngine;

/// <summary>
/// Tweens a UI element, driven from Update on scaled time. A scale punch goes out by punch and
/// back to the scale it started from, so a pop-up at scale 0 appears and vanishes.
/// </summary>
public class Transformer : MonoBehaviour
{
    Vector3 scaleFrom, scalePunch;
    float scaleTime, scaleElapsed, elasticity;
    int vibrato;
    bool scaling;

    Vector3 rotateFrom, rotateBy;
    float rotateTime, rotateElapsed;
    bool rotating;

    Vector3 moveFrom, moveTo;
    float moveTime, moveElapsed;
    bool moving;

    public void ScalePunch(Vector3 punch, float time, int vibrato, float elasticity = 1f, float delay = 0f)
    {
        if (!scaling) scaleFrom = transform.localScale;
        scalePunch = punch;
        scaleTime = time;
        scaleElapsed = -delay;
        this.vibrato = vibrato;
        this.elasticity = elasticity;
        scaling = true;
    }

    public void RotateAdd(Vector3 angles, float time, float delay = 0f)
    {
        rotateFrom = transform.localEulerAngles;
        rotateBy = angles;
        rotateTime = time;
        rotateElapsed = -delay;
        rotating = true;
    }

    public void MoveTo(Vector3 position, float time, float delay)
    {
        moveFrom = GetComponent<RectTransform>().anchoredPosition;
        moveTo = position;
        moveTime = time;
        moveElapsed = -delay;
        moving = true;
    }

    void Update()
    {
        // A tween still in its delay has a negative elapsed time, so it stays at its start.
        if (scaling)
        {
            scaleElapsed += Time.deltaTime;
            float perc = Mathf.Clamp(scaleElapsed / scaleTime, 0f, 1f);
            // vibrato swings out and back; the swings past the start scale are scaled by elasticity.
            float swing = Mathf.Sin(Mathf.PI * vibrato * perc);
            transform.localScale = scaleFrom + scalePunch * (swing < 0f ? swing * elasticity : swing);
            scaling = perc < 1f;
        }

        if (rotating)
        {
            rotateElapsed += Time.deltaTime;
            float perc = Mathf.Clamp(rotateElapsed / rotateTime, 0f, 1f);
            transform.localEulerAngles = rotateFrom + rotateBy * perc;
            rotating = perc < 1f;
        }

        if (moving)
        {
            moveElapsed += Time.deltaTime;
            float perc = Mathf.Clamp(moveElapsed / moveTime, 0f, 1f);
            GetComponent<RectTransform>().anchoredPosition = moveFrom + (moveTo - moveFrom) * perc;
            moving = perc < 1f;
        }
    }
}
