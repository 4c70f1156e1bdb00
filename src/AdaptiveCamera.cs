/*
 * Switches the camera between a perspective view that rides on the shooter's bow and an
 * orthographic view that eases its size and slides sideways after a pivot. Awake starts in
 * first-person mode and aims the shooter. LateUpdate does nothing while the game is not playing.
 * In first-person mode it trails the flying arrow; otherwise it advances any pending resize and
 * then shifts the camera. GotoFPV saves the free pose that GotoTPV restores. ResizeCamera records
 * a start size, an end size and a duration, and UpdateCameraSize then eases between them frame by
 * frame.
 */
using UnityEngine;

public class AdaptiveCamera : MonoBehaviour {

    public static AdaptiveCamera instance;
    public Transform pivot;
    public Shooter shooter;
    float currentLerpTime;
    bool needResize = false;
    float resizeTime = 1f;
    float fromSize;
    float toSize;

    float fromX;
    float toX;

    Camera thisCamera;

    Vector3 lastPos;
    Quaternion lastRot;

    GameObject objectToFollow;

    bool fpvMode = false;
    

	void Awake () {
        instance = this;
        thisCamera = GetComponent<Camera>();
        GotoFPV();
        // This reads fpvMode after GotoFPV has set it to true.
        Time.timeScale = GameController.data.fpvMode ? 1f : 1.5f;
        shooter.UpdateAim();
	}
	void LateUpdate () {

        if(!GameController.data.isPlaying)
        {
           return;
        }

        if (GameController.data.fpvMode)
        {
             UpdateFPVCam();
             return;
        }

        

        if (needResize)
        {
            UpdateCameraSize();
        }

        Vector2 xy = thisCamera.WorldToViewportPoint(pivot.position);
        // The pivot's viewport x is multiplied by 20 and added on every frame; with the pivot at
        // viewport x 0.5 the camera moves 10 units right that frame.
        transform.position = new Vector3(transform.position.x + xy.x * 20f, transform.position.y , transform.position.z);
	}

    void UpdateFPVCam()
    {
        if(shooter.isArrowShooted)
        {
        // The world offset (2.5, 0.5, 0) keeps the view beside the arrow rather than inside it.
        transform.position = shooter.currentArrow.transform.position + new Vector3(2.5f, 0.5f, 0f);
        }
    }

    public void GotoFPV()
    {
        // The pose is saved only when leaving third-person, so a repeated GotoFPV call cannot
        // overwrite it with the bow-attached pose.
        if (!GameController.data.fpvMode)
        {
            lastPos = transform.position;
            lastRot = transform.rotation;
        }
        GameController.data.fpvMode = true;
        thisCamera.orthographic = false;
        thisCamera.fieldOfView = 110f;
        // Parenting the camera to the bow makes it move and turn with the bow.
        thisCamera.transform.parent = shooter.Bow.transform;
        thisCamera.transform.localPosition = new Vector3(-2.5f, 0f, 0.75f);
        thisCamera.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
    }
    public void GotoTPV()
    {
        GameController.data.fpvMode = false;
        thisCamera.orthographic = true;
        transform.parent = null;
        transform.position = lastPos;
        transform.rotation = lastRot;

        CamFocusArrow();
    }
    public void CamFocusArrow()
    {
        if (shooter.currentArrow != null && !shooter.currentArrow.GetComponent<Arrow>().thrown)
        {
            ChangeCameraPosition(shooter.currentArrow.transform.position);
        }
    }

    public void ResizeCamera(float newSize, float time)
    {
        resizeTime = time;
        // The target size is always held within 4 to 50.
        newSize = Mathf.Clamp(newSize, 4f, 50f);
        fromSize = thisCamera.orthographicSize;
        toSize = newSize;
        needResize = true;
        // Resetting the timer restarts the ease even if another resize was still running.
        currentLerpTime = 0f;
    }

    public void ChangeCameraPosition(Vector3 objPos)
    {
        // Orthographic size has no effect in perspective mode, so the call is skipped.
        if (GameController.data.fpvMode)
        {
            return;
        }
        Vector3 xy = thisCamera.WorldToViewportPoint(objPos);
        // A current size of 10 with the arrow at viewport x 0.8 gives a target of 10 × 0.8 × 1.15
        // = 9.2, reached in one second.
        ResizeCamera(thisCamera.orthographicSize * (xy.x * 1.15f), 1f);
    }

    void UpdateCameraSize()
    {
        currentLerpTime += Time.deltaTime;
        // Capping the timer lets perc reach exactly 1, so the flag clears.
        if (currentLerpTime > resizeTime)
        {
            currentLerpTime = resizeTime;
        }
        float perc = currentLerpTime / resizeTime;
        // Sine ease-out: halfway through the time, the size is about 0.707 of the way to its
        // target.
        perc = Mathf.Sin(perc * Mathf.PI * 0.5f);
        thisCamera.orthographicSize = Mathf.Lerp(fromSize, toSize, perc);
        if (perc >= 1f)
        {
            needResize = false;
        }
    }
}
