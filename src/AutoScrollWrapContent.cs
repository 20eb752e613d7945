/*
 * Scrolls an NGUI UIScrollView automatically while its items are laid out by a UIWrapContent, and
 * resumes after the user stops dragging for a while. StartAutoScroll measures the wrap children
 * along the scroll axis. If they fill less than twice the panel, it duplicates them once and tags
 * the copies for Clear. It then sets itemSize and starts playing. Update waits out a start delay
 * and an idle delay, then scrolls each frame. The drag callbacks registered in Awake reset those
 * timers, and Play and Pause switch the wrap content, the drag area and isPlay together.
 */
using System;
using UnityEngine;

/// <summary>
/// AutoScroll＆WrapしたContentと親のUIScrollViewの連携
/// </summary>
[RequireComponent(typeof(UIScrollView))]
[RequireComponent(typeof(UIPanel))]
public class AutoScrollWrapContent : MonoBehaviour {

    /// <summary>
    /// Empty marker added to each duplicated item so Clear destroys only copies and leaves the
    /// original records.
    /// </summary>
    public class AutoScrollWrapCopyContent : MonoBehaviour { }

    [Tooltip("スクリプトからの制御なしで動かしたい場合のみ、チェック")]
    [SerializeField]
    private bool startUp;

    [SerializeField, Tooltip("レコードが1件の時コピーするかどうか")]
    private bool onlyRecCopy;

    [Tooltip("UIScrollViewの仕様に引っ張られるので、次の式の結果をlerpで保管された速度でスクロールします。speed * deltatime * scroll wheel factor")]
    [SerializeField]
    private float speed;

    [Tooltip("自動スクロール開始までの無操作待ち時間")]
    [SerializeField]
    private float startWaitActionTime;

    [Tooltip("自動スクロール再開までの無操作待ち時間")]
    [SerializeField]
    private float waitActionTime;

    [SerializeField]
    private UIWrapContent wrapContent;

    [SerializeField]
    private UIDragScrollView dragArea;


    private UIScrollView uiScrollView;
    private UIPanel uiPanel;

    /// <summary>
    /// 自動スクロール開始までのタイマー
    /// </summary>
    private float startWaitTime;
    /// <summary>
    /// 自動スクロール用無操作タイマー
    /// </summary>
    private float waitTime;
    /// <summary>
    /// 待っている状態かどうか
    /// </summary>
    private bool isWait;
    /// <summary>
    /// スクロールが自動発火したかどうか
    /// </summary>
    private bool isAuto;
    /// <summary>
    /// 縦に伸びるかどうか
    /// </summary>
    private bool isVertical;
    /// <summary>
    /// 動いている状態かどうか
    /// </summary>
    private bool isPlay = true;

    /// <summary>
    /// Unityから呼ばれる最初期Awake化
    /// </summary>
    private void Awake() {
        isAuto = false;
        isWait = true;
        uiPanel = GetComponent<UIPanel>();
        uiScrollView = this.GetComponent<UIScrollView>();
        uiScrollView.onDragFinished += OnDragFinish;
        uiScrollView.onDragUpdate += OnDragUpate;
        isVertical = uiScrollView.movement == UIScrollView.Movement.Vertical;
        // StartAutoScroll pauses first and calls Play only when the content is long enough, so
        // startUp alone does not guarantee movement.
        if (startUp) {
            StartAutoScroll();
        }
        else {
            Pause();
        }
    }

    /// <summary>
    /// 毎フレーム呼ばれるUpdate
    /// ドラッグした後の待ち時間に
    /// 自動でスクロールさせる
    /// </summary>
    private void Update() {
        isAuto = false;
        if (!isWait || !isPlay) {
            return;
        }

        // startWaitTime is counted down before waitTime is counted up. With startWaitActionTime 2
        // and waitActionTime 3, scrolling begins about 5 seconds after StartAutoScroll.
        if ((startWaitTime -= Time.deltaTime) >= 0.0f) {
            return;
        }

        if ((waitTime += Time.deltaTime) <= waitActionTime) {
            return;
        }
        // isAuto stays true until the next Update clears it, so OnDragUpate ignores drag updates
        // arriving in between and cannot reset the timers.
        isAuto = true;
        uiScrollView.Scroll(Time.deltaTime * speed);
        // Pinning waitTime at the limit and startWaitTime at zero makes both checks pass on the
        // next frame, so scrolling continues every frame until a drag resets them.
        waitTime = waitActionTime;
        startWaitTime = 0.0f;
    }

    /// <summary>
    /// UIScrollViewのDrag中に行う処理
    /// </summary>
    /// <param name="offset"></param>
    private void OnDragUpate(Vector3 offset) {
        if (isAuto) {
            return;
        }

        // A user drag zeroes both timers, and isWait = false stops Update until OnDragFinish;
        // resuming then takes only waitActionTime, because startWaitTime is already zero.
        startWaitTime = 0.0f;
        waitTime = 0.0f;
        isWait = false;
    }

    /// <summary>
    /// UIScrollViewのDragを終了時に行う処理
    /// </summary>
    private void OnDragFinish() {
        waitTime = 0.0f;
        isWait = true;
    }

    /// <summary>
    /// 自動スクロールさせる
    /// </summary>
    public void Play() {
        // Pause leaves this component enabled and stops Update through isPlay, so Play re-enables
        // it in case it was disabled elsewhere.
        wrapContent.enabled = dragArea.enabled = this.enabled = isPlay = true;
        waitTime = 0.0f;
    }

    /// <summary>
    /// 一旦停止させる
    /// </summary>
    public void Pause() {
        wrapContent.enabled = dragArea.enabled = isPlay = false;
    }

    /// <summary>
    /// コピーしたものをオブジェクトを削除する
    /// </summary>
    public void Clear() {
        foreach (var content in this.gameObject.GetComponentsInChildren<AutoScrollWrapCopyContent>()) {
            DestroyImmediate(content.gameObject);
        }
    }

    /// <summary>
    /// 自動スクロールを開始
    /// </summary>
    public void StartAutoScroll(Func<bool, Transform, float> getSize = null) {
        // DestroyImmediate in Clear removes earlier copies at once, so the loop below measures
        // only the original children.
        Clear();
        Pause();
        //パネルのスコープ
        var panelSize = GetPanelSize();
        //wrapContent内のウィジェットホルダーのサイズ累積
        var wrapSize = 0.0f;
        //ウィジェットホルダーのサイズ
        var reSize = 0.0f;
        //wrapContent内のウィジェットホルダーのアイテム画面キャパシティサイズ
        var maxItemSize = panelSize;

        //引数によりサイズの取得方法を変更
        if (getSize == null) {
            getSize = GetWidgetSize;
        }

        //ウィジェットホルダーからサイズ取得
        foreach (Transform trans in wrapContent.transform) {
            reSize = getSize(isVertical, trans);
            wrapSize += reSize;
            //wrapContent内のウィジェットホルダーのアイテムの中で大きいサイズでスワップ
            if (maxItemSize < reSize) {
                maxItemSize = reSize;
            }
        }

        try {
            //Wrapを行っているウィジェットホルダーのサイズが不足している場合、
            //自動スクロールは行われない
            if (wrapSize < panelSize) {
                // Returning inside try still runs the finally block, so the layout is reset while
                // scrolling stays paused.
                return;
            }

            var bai = 2;
            //y軸のサイズがスクロールバーよりも小さい？
            if (wrapSize < panelSize * bai) {
                var wrapContentChildCount = wrapContent.transform.childCount;

                //描画するコピー数を計算する　2なら2倍

                //コピーを作る作業
                for (int i = 0; i < bai - 1; i++) {
                    // The child count is read before copying, so new copies, appended as last
                    // children, are not copied again.
                    for (int j = 0; j < wrapContentChildCount; j++) {
                        var copyContentObj = Instantiate(wrapContent.transform.GetChild(j).gameObject, wrapContent.transform);
                        copyContentObj.AddComponent<AutoScrollWrapCopyContent>();
                    }
                }
                wrapSize *= bai;
            }

            startWaitTime = startWaitActionTime;
            Play();
        }
        finally {
            // Example: panel 500 and largest item 200 give maxItemSize 500, so itemSize is 1000.
            wrapContent.itemSize = (int)(maxItemSize + panelSize);
            wrapContent.SortBasedOnScrollMovement();

            //.PanelElementシリーズのScrollbarの長さ見た目不正対策
            uiScrollView.ResetPosition();

            //csv.recordCount == 1なら表示崩れを起こすので、ダミーのプレスを起こす
            uiScrollView.Press(true);
            uiScrollView.Press(false);
        }
    }

    /// <summary>
    /// 基準のサイズを取得
    /// </summary>
    /// <returns></returns>
    protected float GetPanelSize() {
        return isVertical ? uiPanel.height : uiPanel.width;
    }

    /// <summary>
    /// 縦に伸びるのであれば高さ、横に伸びるのであれば横幅を取得
    /// </summary>
    /// <param name="isVertical"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    protected float GetWidgetSize(bool isVertical, Transform target) {
        // Children without a UIWidget count as 0 and add nothing to wrapSize.
        var widget = target.GetComponent<UIWidget>();
        if (widget == null) {
            return 0.0f;
        }
        return isVertical ? widget.height : widget.width;
    }
}
