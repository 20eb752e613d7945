/*
 * Turns finger gestures on the strategy map into camera zoom, camera panning and field selection.
 * Start subscribes three handlers to the static FingerGestures events, and OnDestroy removes them.
 * Pinch and drag change the FieldMapCamera, and a drag also sets isDragged so that the next
 * finger-up ends the drag instead of counting as a tap. A real tap is cast as a ray from the
 * camera. A hit becomes chip coordinates, which pass through OnInterruptSelectField to
 * OnSelectField, while a miss raises OnSelectOutField.
 */
using System;
using UnityEngine;

/*!
 * @brief    戦略マップのタップ判定
 */
public class FieldMapTap : MonoBehaviour
{
    public Action<int, int> OnSelectField;
    public Action OnSelectOutField;
    public Func<int, int, bool> OnInterruptSelectField;
    /// <summary>
    /// Set by OnDragMove and cleared by the next Tap call that gets past the camera and UI checks;
    /// that call then returns without selecting anything.
    /// </summary>
    private bool isDragged = false;

    [SerializeField] private FieldMapCamera fieldCamera = null;
    
    void Awake()
    {
        isDragged = false;
    }

    //===================================================================================
    //
    //	MonoBehavior
    //
    //===================================================================================
    void Start()
    {
        FingerGestures.OnFingerUp += Tap;
        FingerGestures.OnDragMove += OnDragMove;
        FingerGestures.OnPinchMove += OnPinchMove;
    }

    void Update()
    {
    }

    private void OnDestroy()
    {
        // The FingerGestures events are static, so without unsubscribing they would keep calling
        // into this destroyed component.
        FingerGestures.OnFingerUp -= Tap;
        FingerGestures.OnDragMove -= OnDragMove;
        FingerGestures.OnPinchMove -= OnPinchMove;
    }

    //===================================================================================
    //
    //	ユーティリティ
    //
    //===================================================================================
    // ピンチ処理
    private void OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {

        // マニュアル中なら何もしない
        if (FieldMapManager.Inst == null)
        {
            return;
        }
        if (FieldMapManager.Inst.ControlLock())
        {
            return;
        }
        if (FieldMapManager.Inst.IsMoveNGDisp)
        {
            return;
        }

        // Gestures over UI are ignored, and either finger being on UI cancels the zoom.
        if (UIManager.IsHit(ref fingerPos1))
        {
            return;
        }
        if (UIManager.IsHit(ref fingerPos2))
        {
            return;
        }

        float scale = fieldCamera.DispScale;

        // 指の開き具合で更新
        scale += delta / 64f * 0.1f;

        scale = Mathf.Clamp(scale, 0.75f, 1.3f);

        // セット
        fieldCamera.DispScale = scale;
    }

    // ドラッグ
    private void OnDragMove(Vector2 fingerPos, Vector2 delta)
    {

        if (FieldMapManager.Inst == null)
        {
            return;
        }
        if (FieldMapManager.Inst.ControlLockConnectSafe())
        {
            return;
        }
        if (FieldMapManager.Inst.IsMoveNGDisp)
        {
            return;
        }

        if (UIManager.IsHit(ref fingerPos))
        {
            return;
        }

		if(MultiMiniMap.Inst != null)
		{
			// The camera only pans when a minimap exists and is neither pressed nor in its outside
			// state, but isDragged is set below in every case that reaches this point.
			if(!MultiMiniMap.Inst.IsPressed && !MultiMiniMap.Inst.CheckOutside)
			{
				fieldCamera.SetTargetPosition(delta);
			}
		}

        isDragged = true;
    }

    private void Tap(int index, Vector2 fingerPos, float timeHeldDown)
    {
        if (fieldCamera == null)
        {
            return;
        }

        if (UIManager.IsHit(ref fingerPos))
        {
            return;
        }

        // ドラッグ中はタップしない
        if (isDragged)
        {
            isDragged = false;
            return;
        }

        // レイを飛ばして当たり判定でフィールドを決める方式に変更
        Ray ray = fieldCamera.FieldCamera.ScreenPointToRay(fingerPos);

        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, float.MaxValue))
        {
            // どこにも当たらなかった
            if (OnSelectOutField != null)
            {
                OnSelectOutField();
            }
            return;
        }

        int x = FieldMapChip.WorldXToChipX(hit.point.x);
        int y = FieldMapChip.WorldYToChipY(hit.point.y);

        // A non-null interrupt that returns false vetoes the selection, so OnSelectField is not
        // called.
        if (OnInterruptSelectField != null)
        {
            if (!OnInterruptSelectField(x, y))
            {
                return;
            }
        }

        if (OnSelectField != null)
        {
            OnSelectField(x, y);
        }
    }
}
