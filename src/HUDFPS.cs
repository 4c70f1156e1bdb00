using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;
    
    private float accum;
    private int frames;
    private float timeleft;
    
    private Text thisText;
    
    // Use this for initialization
    void Start()
    {
        timeleft = updateInterval;
        thisText = GetComponent<Text>();
    }
    
    // Update is called once per frame
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds timeScale divided by deltaTime for each frame. The displayed value is scaled by
        // game speed: at a timeScale of 1.5, real 60 FPS shows as 90.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        
        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // The mean over the frames of the last interval. frames is at least 1 here, because it
            // is incremented before this check.
            var fps = accum / frames;
            var format = System.String.Format("{0:F1}", fps);
            
            thisText.text = "FPS " + format;
            
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
