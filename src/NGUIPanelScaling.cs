/*
 * Animates a UIPanel's clip region from its current size to a target size over a set time. Init
 * stores the target, the anchoring mode, the duration and the end lock. StartScaling reads the
 * current clip region and either reports completion at once or installs a per-frame closure in the
 * Procedure that Update runs. Each frame the closure moves both axes by one fixed step toward the
 * target, shifts the centre for TOP or BOTTOM, reports the size change and writes the clip region.
 * Once both axes match and the end lock is off, it removes itself and calls the finish callback.
 */
using System;
using UnityEngine;

//! NGUIPanelスケーリング制御
public class NGUIPanelScaling : MonoBehaviour {

    public enum ScaleType
    {
        CENTER,
        TOP,
        BOTTOM,
    }

    public enum ScalingType
    {
        NONE,
        IN,
        OUT,
    }

    private const float GAPX = 20;
    private const float GAPY = 50;

    //! ScrollView
    private UIScrollView scrollView;
    public UIScrollView ScrollPanel
    {
        get{ return scrollView;}
    }

    [SerializeField] private Vector2 toSize;
    [SerializeField] private float time;
    [SerializeField] private ScaleType scaleType;
    [SerializeField] private Camera uiCamera;

    private UIPanel panel;
    private Vector2 currentPanelSize;
    private Vector2 startPanelSize;
    private Vector2 currentCenterPosition;
    private Vector2 startCenterPosition;
    private Vector2 sizeOffset;
    private ScalingType HorizontalScaling;
    private ScalingType VerticalScaling;

    private bool  endLock;
    private float screenOffset;

    private Procedure proc = new Procedure();

    #region Methods
    private void Awake()
    {
	    // The panel comes from the scroll view if there is one; StartScaling falls back to a
	    // UIPanel on this object.
	    scrollView = gameObject.GetComponent<UIScrollView>();
	    if(scrollView != null)
		    panel = scrollView.panel;
    }

    private void Update()
    {
        if(proc != null){
            proc.Execute();
        }
    }

    private void OnDestroy()
    {
        proc = null;
    }
    #endregion

    public NGUIPanelScaling Init(Vector2 toSize,ScaleType scaleType = ScaleType.CENTER, float time = 0, bool endLock = false)
    {
        // Each axis is clamped to at least 1, so (0, 300) becomes (1, 300) and the panel never
        // scales down to nothing.
        this.toSize    = new Vector2(Mathf.Max(toSize.x,1), Mathf.Max(toSize.y,1) );
        this.scaleType = scaleType;
        this.time      = time;
        this.endLock   = endLock;
        return this;
    }

    public void StartScaling(Action startAction = null , Action<Vector2> updateAction = null, Action finishedAction = null,Func<bool> endLockAction = null)
    {
        if(panel == null)
		    panel = gameObject.GetComponent<UIPanel>();
        currentPanelSize     = new Vector2(panel.baseClipRegion.z ,panel.baseClipRegion.w);
        currentCenterPosition = new Vector2(panel.baseClipRegion.x , panel.baseClipRegion.y);
        // Already at the target with no end lock: the finish callback runs and no per-frame
        // closure is installed.
        if(CheckFinished())
        {
            if(finishedAction != null){
                finishedAction();
                finishedAction = null;
            }
            return;
        }

	    UpdatePanelSize(startAction,updateAction,finishedAction,endLockAction);
    }

    //! パネルのサイズを変更する
    private void UpdatePanelSize(Action startActioin,Action<Vector2> updateAction ,Action finishedAction, Func<bool> endLockAction = null)
    {
        if(uiCamera == null) {
            uiCamera = UIManager.MainCamera;
        }

        startPanelSize       = currentPanelSize;
        startCenterPosition  = currentCenterPosition;
        // UIRoot.list must hold at least one root here.
        screenOffset          = Mathf.Abs(UIRoot.list[0].manualHeight - Screen.height);
        if(toSize.y > currentPanelSize.y)
            VerticalScaling =ScalingType.IN;
        else if(toSize.y < currentPanelSize.y)
            VerticalScaling =ScalingType.OUT;

        if(toSize.x > currentPanelSize.x)
            HorizontalScaling=ScalingType.IN;
        else if(toSize.x < currentPanelSize.x)
            HorizontalScaling=ScalingType.OUT;

        float deltaX = Mathf.Abs(Mathf.Abs(toSize.x) - Mathf.Abs(currentPanelSize.x));
        float deltaY = Mathf.Abs(Mathf.Abs(toSize.y) - Mathf.Abs(currentPanelSize.y));
        float max = Mathf.Max(deltaX,deltaY);
        // The step is computed once, from the delta time of the starting frame, and the larger
        // axis change drives it so both axes move by the same amount. Example: width 100→300,
        // height 200→250, time 0.5, deltaTime 0.02 gives max 200 and speed 200/0.5*0.02 = 8 per
        // frame. With time 0 the step is infinite, and the clamps below snap each axis on the
        // first frame.
        float speed = max/time * Time.deltaTime;
        if(startActioin != null)
        {
            startActioin();
        }

        proc.Func= () =>
        {
            if(endLockAction != null){
                // The lock is polled every frame; while it returns true, CheckFinished stays false
                // and the closure keeps running even at the target size.
                endLock = endLockAction();
            }

            if(VerticalScaling == ScalingType.IN)
                currentPanelSize.y = Mathf.Min(currentPanelSize.y += speed, toSize.y);
            else if(VerticalScaling == ScalingType.OUT)
                currentPanelSize.y = Mathf.Max(currentPanelSize.y -= speed, toSize.y);
            if(HorizontalScaling== ScalingType.IN)
                currentPanelSize.x = Mathf.Min(currentPanelSize.x += speed, toSize.x);
            else if(HorizontalScaling== ScalingType.OUT)
                currentPanelSize.x = Mathf.Max(currentPanelSize.x -= speed, toSize.x);

            // The offset is measured from the size at the start, not from the previous frame, so
            // the callback receives the total change so far.
            sizeOffset = new Vector2( currentPanelSize.x - startPanelSize.x , currentPanelSize.y - startPanelSize.y);
            // TOP grows toward the top, keeping the bottom edge in place by moving the centre by
            // half the height change; BOTTOM grows toward the bottom, keeping the top edge in
            // place. CENTER leaves the position unchanged.
            switch(scaleType){
                case ScaleType.TOP:
                    // Example: start centre y 0 and height 200→300 give an offset of 100, so the
                    // centre moves to 50.
                    currentCenterPosition.y = startCenterPosition.y + (sizeOffset.y * 0.5f);
                    break;

                case ScaleType.BOTTOM:
                    currentCenterPosition.y = startCenterPosition.y - (sizeOffset.y * 0.5f);
                    break;
            }

            if(updateAction != null){
                updateAction(sizeOffset);
            }

            panel.baseClipRegion = new Vector4(currentCenterPosition.x , currentCenterPosition.y , currentPanelSize.x, currentPanelSize.y);

            // The check comes after the region is written, so the final size is applied before
            // completion.
            if(CheckFinished()){
                currentPanelSize     = toSize;
                UpdatePanelSizeFinished(finishedAction);
                return;
            }
        };
    }

    //! パネル拡大縮小の終了時の処理
    private void UpdatePanelSizeFinished(Action finishedAction)
    {
        // Clearing Func stops Procedure.Execute from running the closure on later frames.
        proc.Func = null;
        panel.baseClipRegion = new Vector4(currentCenterPosition.x , currentCenterPosition.y , currentPanelSize.x,
                                           currentPanelSize.y);
        if(finishedAction != null){
            finishedAction();
            finishedAction = null;
        }
    }

    //! 拡縮完了確認
    private bool CheckFinished()
    {
        // While the end lock is set, scaling is never reported as finished.
        if(endLock) return false;

        return (currentPanelSize.y ==  toSize.y && currentPanelSize.x == toSize.x);
    }

    //! 拡縮最大サイズ確認
    private bool CheckScaledMax(Vector2 maxSize)
    {
        if(endLock) return false;

        if(currentPanelSize.y ==  maxSize.y && currentPanelSize.x == maxSize.x)
            return true;
        if(currentPanelSize.y ==  maxSize.y && currentPanelSize.x == toSize.x)
            return true;
        if(currentPanelSize.y ==   toSize.y&& currentPanelSize.x == maxSize.x)
            return true;

        return false;
    }
}
