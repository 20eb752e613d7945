/*
 * Drives an orthographic field camera over the map. Callers pick a destination in three ways:
 * SetCameraPos jumps there at once, MoveToTargetPosition glides there, and SetTargetPosition
 * pushes it by a drag delta. Each Update then eases the camera's position toward targetPos with
 * Lerp. Zoom comes from dispScale dividing the base size of 320. When movementLimit is set,
 * destinations are clamped to bounds worked out from the current size and the screen or safe-area
 * aspect. Move commands also reset an inertia timer that scales the easing rate.
 */
using UnityEngine;
using System;

public class FieldMapCamera : MonoBehaviour {
    private const float CAMERA_SIZE = 320f;

    [SerializeField]
    private Camera fieldCamera;

    [SerializeField]
    private Animation cameraAnim;
    public bool movementLimit;
    public Action onFinished;

    float damping_force = 4f;
    float acc_value = 0.5f;
    float acc_max = 800f;
    float inertia_time = 0f;
    float inertia_dumping = 0.04f;
    float inertia_start = 1f;
    float inertia_value = 1f;

    Vector3 targetPos;

    float force_dumping_per = 5.5f;

    float screenWidth;
    float screenHeight;

    public float dispScale = 0f;

    // Use this for initialization
    void Awake () {
        fieldCamera.orthographicSize = CAMERA_SIZE;
        // Renders only the field map layer.
        fieldCamera.cullingMask = 1 << FieldMapResource.Layer;
        screenWidth = Screen.width;
        screenHeight = Screen.height;
	}
	void Start () {
        dispScale = 1f;
        // With a safe area, its size replaces the screen size as the aspect used by
        // RangeCorrection and CameraWidth.
        if (SafeArea.CheckUseSafeArea())
        {
            var safeSize = SafeArea.GetArea();
            screenWidth = safeSize.width;
            screenHeight = safeSize.height;
        }
	}
	// Update is called once per frame
	void Update () {
        // Reapplied every frame so DispScale changes take effect, e.g. dispScale 2 gives size 160
        // (zoomed in twice). It runs before clamping because RangeCorrection reads
        // orthographicSize.
        fieldCamera.orthographicSize = CAMERA_SIZE / dispScale;

        // Clamping again each frame keeps the target valid after a zoom change has moved the
        // bounds.
        if(movementLimit)RangeCorrection(ref targetPos);
        UpdateTargetPosition();

        // Fires onFinished on every frame while it is assigned, not only when the camera arrives.
        OnFinish();
	}

    void OnDestroy() {
    }

    /// <summary>
    /// 倒壊のカメラ演出.
    /// </summary>
    public void PlayBossBreakAnim()
    {
        cameraAnim.Play();
    }

    public void StopCameraAnim()
    {
        cameraAnim.Stop();
        // Resets the offset left by the animation on its transform.
        cameraAnim.transform.localPosition = Vector3.zero;
    }

    public void SetCameraPos(Vector3 pos)
    {
        if(movementLimit) RangeCorrection(ref pos);

        // Setting both the position and the target leaves nothing to ease, so the camera jumps.
        fieldCamera.transform.position = pos;
        targetPos = pos;
    }

    public void MoveToTargetPosition(Vector3 tPos, float inertia_start = 1f)
    {
        // A factor of 5.5 makes programmatic moves ease faster than drags, which use 1.0.
        force_dumping_per = 5.5f;
        inertia_value = inertia_start;
        inertia_time = 1.5f;
        if (movementLimit) RangeCorrection(ref tPos);

        targetPos = tPos;
    }

    public void SetTargetPosition(Vector2 delta)
    {
        float drag_power = delta.magnitude;

        if (acc_max < 0.05f) // 除算防止
            acc_max = 0.05f;

        // Movement grows with the square of the drag: a delta of (8,0) gives acc_value 0.01, so
        // pos.x drops by 8*XNum/DispScale*0.01.
        acc_value = drag_power / acc_max;

        Vector3 pos = targetPos;
        // Subtracting moves the camera opposite to the drag, and dividing by DispScale shrinks the
        // world step when zoomed in.
        pos.x -= delta.x * FieldMapManager.Inst.XNum / DispScale * acc_value;
        pos.y -= delta.y * FieldMapManager.Inst.YNum / DispScale * acc_value;
        targetPos = pos;

        inertia_value = inertia_start;
        inertia_time = 1.5f;
        force_dumping_per = 1.0f;
	}

    /// <summary>
    /// 現在カメラが移動しているか判定
    /// </summary>
    /// <returns><c>true</c>, if distance was  moving, <c>false</c> otherwise.</returns>
    /// <param name="distance">Distance.</param>
    public bool IsMovingDistance(float distance = 0.05f)
    {
        // True while the camera is farther than distance from its target.
        return (Vector3.Distance(fieldCamera.transform.position, targetPos) > distance);
    }

    private void RangeCorrection(ref Vector3 pos)
    {
        //上下
        float yLower = this.fieldCamera.orthographicSize - 256f;
        float yUpper = Mathf.Max(FieldMapManager.Inst.FieldSizeY - yLower,
                                 CAMERA_SIZE);
        //左右
        float nowWidth = screenWidth * this.fieldCamera.orthographicSize / screenHeight;

        float xLower = nowWidth - 256f;
        float xUpper = Mathf.Max(FieldMapManager.Inst.FieldSizeX - xLower,
                                 nowWidth);

        pos.y = Mathf.Clamp(pos.y, yLower, yUpper);
        pos.x = Mathf.Clamp(pos.x, xLower, xUpper);

        Debug.LogWarning("x min/cur/max" + xLower + "/" +pos.x + "/" + xUpper);
    }

    private void UpdateTargetPosition()
	{
        inertia_time -= inertia_dumping;
        // Gives inertia_value + (1 - inertia_value) * inertia_time. With inertia_value 3 this is 0
        // (raised to 1) at time 1.5, 2 at 0.5 and 3 at 0. With the default 1 it stays 1.
        float inertia = Mathf.LerpUnclamped(inertia_value, 1.0f, inertia_time);
        if (inertia < 1.0f)
            inertia = 1.0f;

        // Keeps the camera on the z = 0 plane.
        targetPos.z = 0;

        // Fraction of the remaining distance covered this frame: at 60 fps, 1/60*4*1*5.5 is about
        // 0.37 after MoveToTargetPosition, and about 0.067 after a drag.
        float delta = Time.deltaTime * damping_force * inertia * force_dumping_per;
        this.fieldCamera.transform.position = Vector3.Lerp
            (this.fieldCamera.transform.position,
             targetPos,
             delta);
    }

    private void OnFinish()
    {
        if (onFinished != null)
        {
            onFinished.Invoke();
        }
    }

    public UnityEngine.Camera FieldCamera
    {
        get { return fieldCamera; }
    }

    public bool IsPlayingAnim
    {
        get { return cameraAnim.isPlaying; }
    }

    public float DispScale {
        get {
            return dispScale;
        }
        set {
            dispScale = value;
        }
    }

    public float CameraHeight{
        get {
            return this.fieldCamera.orthographicSize;
        }
    }
    public float CameraWidth{
        get {
            return this.screenWidth * this.fieldCamera.orthographicSize / this.screenHeight;
        }
    }

    public bool IsMoving{
        get {
            return (Vector3.Distance(this.fieldCamera.transform.position, this.targetPos) > 0.05f);
        }
    }
}
