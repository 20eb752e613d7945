/*
 * Fills the screen margins around the play area with left, right and bottom cover widgets, and
 * sizes a frame sprite around that area. ScreenAreaInfo is cached statically; it converts between
 * the NGUI manual size and real pixels, and returns the play rect as either the safe area or a
 * 16:9 movie rect. Start calls SetCoverArea once and hides the two debug sprites. SetCoverArea
 * scales the side covers from the horizontal margin and the bottom cover from the vertical margin,
 * clamps them to scaleMin, and hides covers that have no margin. It then places them, turns xAnim
 * and yAnim on or off, and sizes coverFrame and its two bottom corner sprites.
 */
using UnityEngine;
using System;

/// <summary>
/// 背景の余白を埋める処理
/// </summary>
internal class DynamicCover : MonoBehaviour {
    /// <summary>
    /// 左右下で３つのカバーを作る
    /// </summary>
    [Serializable]
    public class Area
    {
        /// <summary>
        /// This chooses how ScreenAreaInfo.GetArea builds the play rect.
        /// </summary>
        public ScreenAreaInfo.CoverType coverType;
        public UIWidget bottom;
        public UIWidget left;
        public UIWidget right;
    }
    [SerializeField]
    private Area coverArea;
    /// <summary>
    /// 縦に長い画面のゲーム画面の視認性を上げる用
    /// </summary>
    [SerializeField]
    private UISprite coverFrame;
    [SerializeField]
    private UISprite coverFrameBottomLeft;
    [SerializeField]
    private UISprite coverFrameBottomRight;
    /// <summary>
    /// Sets the width of both bottom corner sprites as a fraction of coverFrame's width.
    /// </summary>
    [SerializeField]
    private float coverFrameBottomScale;
    /// <summary>
    /// Sets the horizontal offset of the corner sprites from the center as a fraction of
    /// coverFrame's width.
    /// </summary>
    [SerializeField]
    private float coverFrameBottomPosScale;
    /// <summary>
    /// 背景のカバーの高さに対しての補正値
    /// </summary>
    [SerializeField]
    private float frameAdjHeight;
    /// <summary>
    /// 背景のカバーの横幅に対しての補正値
    /// </summary>
    [SerializeField]
    private float frameAdjWidth;

    /// <summary>
    /// 下側を右側に持ってきて上下グラデーションを不自然なく繋げる
    /// </summary>
    [SerializeField]
    private float scaleBottomWidth;

    [SerializeField]
    private Animation xAnim;
    [SerializeField]
    private Animation yAnim;

    /// <summary>
    /// 以下デバッグ用の四角を表示するためのリソース、作る上でのロジック再利用を重視したので処理としてクラスを分けるほどの内容じゃなくなった...
    /// </summary>
    [SerializeField]
    private UISprite debugPlayArea;
    /// <summary>
    /// セーフエリアの補助表示
    /// </summary>
    [SerializeField]
    private UISprite debugSafeArea;
    /// <summary>
    /// 再生領域の補助表示のフラグ
    /// </summary>
    [SerializeField]
    private bool enablePlayArea;
    /// <summary>
    /// セーフエリアの補助表示のフラグ
    /// </summary>
    [SerializeField]
    private bool enableSafeArea;
    /// <summary>
    /// 各タイミングで更新をしたいため。
    /// </summary>
    [SerializeField]
    private bool reflesh;
    /// <summary>
    /// これ以下の比率にはしない
    /// </summary>
	[SerializeField]
    private float scaleMin = 0.5f;

    /// <summary>
    /// 値がとても多いため、クラス化して再利用
    /// </summary>
    public class ScreenAreaInfo
    {
        /// <summary>
        /// ムービーの高さ
        /// 縦横比を16：9にしても上下に帯がでないように固定
        /// </summary>
        public const int MOVIE_HEIGHT = 700;
        public const int MOVIE_WIDTH = 1244;

        [Serializable]
        public enum CoverType
        {
            NormalMode,
            MovieMode,
        }

        //値をキャッシュします
        private static ScreenAreaInfo cache = null;

        /// <summary>
        /// キャッシュを作ります
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static ScreenAreaInfo Cache(GameObject obj) {
            // Only the first caller's GameObject is used; later calls return the same values, even
            // after a screen size change, until CacheClear is called.
            if (cache == null) {
                cache = new ScreenAreaInfo(obj);
            }
            return cache;
        }
        /// <summary>
        /// キャッシュを捨てます
        /// </summary>
        public static void CacheClear() {
            cache = null;
        }

        private Vector2 _manualSize;                                // 画面物理サイズ
        private Vector2 _realRatio;                                 // 実画面領域と画面物理サイズ領域の比率

        private ScreenAreaInfo(GameObject obj)
        {
            UIRoot root = NGUITools.FindInParents<UIRoot>(obj);
            // 画面物理サイズは取得できないのでUINGUIRootCustomから取得
            _manualSize = new Vector2(root.GetComponent<NGUIRootCustom>().manualWidth, root.manualHeight);
            // Gives manual units per real pixel; a manual size of 1000 by 750 on a 2000 by 1500
            // screen gives 0.5 on both axes.
            _realRatio = new Vector2(manualSize.x / Screen.width, manualSize.y / Screen.height);
        }

        // 画面物理サイズ
        public Vector2 manualSize { get { return _manualSize; } }
        // 実画面領域と画面物理サイズ領域の比率
        public Vector2 realRatio { get { return _realRatio; } }
        // 情報を取り出す
        public Rect GetArea(Area area)
        {
            switch (area.coverType)
            {
                case CoverType.NormalMode:
                    return SafeArea.GetArea();
                case CoverType.MovieMode:
                    // ムービーは
                    // 16:9を固定にする
                    const float MOVIE_RATIO = 16f / 9f;
                    // 16:9を基準の物理の高さで数値作る
                    float temp_height = manualSize.y;
                    // 横幅がはみ出る場合は高さを縮める
                    float temp_width = manualSize.y * MOVIE_RATIO;
                    // With a manual size of 1000 by 750, the 16:9 width would be 1333.3. That is
                    // too wide, so the height drops by 333.3 divided by 16/9, to 562.5, and the
                    // width becomes 1000. At a ratio of 0.5 this gives a rect of (0, 375, 2000,
                    // 1125), so y holds the bottom margin.
                    if (temp_width > manualSize.x) {
                        temp_height -= (temp_width - manualSize.x)/ MOVIE_RATIO;
                    }
                    // 16:9を作る、ついでに実画面の比率に戻す
                    temp_width = temp_height / 9f * 16f / realRatio.x;
                    // 実画面の比率に戻す
                    temp_height /= realRatio.y;
                    // 戻す
                    // 右下から作るので帳尻あわせないと左下になってしまいます以上座標
                    return new Rect((Screen.width - temp_width) / 2f, Screen.height - temp_height, temp_width, temp_height);
                default:
                    // Any other cover type falls back to the safe area.
                    return SafeArea.GetArea();
            }
        }

        public override string ToString() { return string.Format("manual x:{0}/y:{1} ratio x:{2}/y:{3}", manualSize.x, manualSize.y, _realRatio.x, _realRatio.y); }
    }

    void Awake()
    {
        float base_height = Screen.height / 9;
        float base_width = base_height * 16;
        float add_print = 0;
        if (Screen.width != base_width)
        {
            add_print = (Screen.width - base_width) / base_height;
        }
    }

    void Start()
    {
        SetCoverArea(coverArea);
        if (debugPlayArea != null) { debugPlayArea.gameObject.SetActive(false); }
        if (debugSafeArea != null) { debugSafeArea.gameObject.SetActive(false); }
    }

    /// <summary>
    /// メインの処理、UI(UIWidget.transform.localScale.xy)を動かす
    /// </summary>
    /// <param name="area"></param>
    public void SetCoverArea(Area area)
    {
        ScreenAreaInfo sai = ScreenAreaInfo.Cache(this.gameObject);
        Rect safe = sai.GetArea(area);
        // 横に少し大きくする（配置の都合上で不可解だった）処理
        safe.x -= frameAdjWidth / sai.realRatio.x;
        safe.width += (frameAdjWidth / sai.realRatio.x) * 2;
        // 左右のカバー画面
        // 上下位置と高さはポート比率で固定。余白X軸を見る
        area.left.transform.localScale = ClampVector3X(scaleMin, safe.x * sai.realRatio.x / area.left.width, 
                                                                 sai.manualSize.y / area.left.height, 
                                                                 area.left.transform.localScale.z);

        area.right.transform.localScale = ClampVector3X(scaleMin, safe.x * sai.realRatio.x / area.right.width, 
                                                                  sai.manualSize.y / area.right.height, 
                                                                  area.right.transform.localScale.z);

        // 下側のカバー画面
        // 左右位置と幅はポート比率で固定。余白Y軸を見る
        area.bottom.transform.localScale = ClampVector3Y(scaleMin, (safe.width + (safe.x * scaleBottomWidth)) * sai.realRatio.x / area.bottom.width, 
                                                                   safe.y * sai.realRatio.y / area.bottom.height, 
                                                                   area.bottom.transform.localScale.z);

        // 左右が存在するか
        area.left.gameObject.SetActive(0 < safe.x);
        area.right.gameObject.SetActive(area.left.gameObject.activeSelf);

        // 左右位置リセート
        SetEnabled(xAnim, area.left.gameObject.activeSelf);
        if (area.left.gameObject.activeSelf)
        {
            // UIの大きさを取得
            float frame_x_size = area.left.transform.localScale.x * area.left.width;
            // 半分の位置をだす
            float base_position_x = sai.manualSize.x / 2f;
            // 移動位置算出
            base_position_x = base_position_x - frame_x_size;

            // どのタイミングか?
            float add_stop = area.left.transform.localScale.x != scaleMin ? 0 : (frame_x_size - safe.x * sai.realRatio.x);
            // 止まっているか?
            SetEnabled(xAnim, add_stop == 0);
            
            // 流す
            area.left.transform.localPosition = new Vector3(((base_position_x * -1f) - add_stop),
                                                             area.left.transform.localPosition.y, 
                                                             area.left.transform.localPosition.z);
            area.right.transform.localPosition = new Vector3((base_position_x + add_stop),
                                                              area.right.transform.localPosition.y,
                                                              area.right.transform.localPosition.z);
        }

        // 上下が存在するか
        area.bottom.gameObject.SetActive(0 < safe.y);
        SetEnabled(yAnim, area.bottom.gameObject.activeSelf);
        if (area.bottom.gameObject.activeSelf)
        {
            // UIの大きさを取得
            float frame_y_size = (float)System.Math.Truncate(area.bottom.transform.localScale.y * area.bottom.height);

            // どのタイミングか?
            float add_stop = area.bottom.transform.localScale.y != scaleMin ? 0 : (frame_y_size - safe.y * sai.realRatio.y);
            // 止まっているか?
            SetEnabled(yAnim, add_stop == 0);
            
            // 流す
            area.bottom.transform.localPosition = new Vector3(area.bottom.transform.localPosition.x,
                                                               ((((Screen.height / 2) * sai.realRatio.y) * -1f) - add_stop) + frame_y_size,
                                                               area.bottom.transform.localPosition.z);
        }

        // ゲーム背景を黒く薄くする
        if (coverFrame != null) {
            // The rect is fetched again without the frameAdjWidth widening applied above.
            safe = sai.GetArea(area);
			// The size is rounded up to whole manual units, then padded by frameAdjWidth on both
			// sides and by frameAdjHeight once.
			coverFrame.width  = (int)(System.Math.Ceiling(safe.width * sai.realRatio.x) + frameAdjWidth * 2f);
			coverFrame.height = (int)(System.Math.Ceiling(safe.height * sai.realRatio.y) + frameAdjHeight);
            // 上下に調整する
			coverFrame.transform.localPosition = new Vector3(coverFrame.transform.localPosition.x,
                                                              (safe.y * sai.realRatio.y - (frameAdjHeight)) / 2f,
                                                              coverFrame.transform.localPosition.z);

            // This is the frame's bottom edge (integer half-height below its center) raised by
            // frameAdjHeight, and both corner sprites are placed there.
            float offset_posY = ((coverFrame.height / 2 * -1) + coverFrame.transform.localPosition.y) + frameAdjHeight;
            float offset_posX = coverFrame.width * coverFrameBottomPosScale;
            int scale_posY = (int)(coverFrame.width * coverFrameBottomScale);
            if (coverFrameBottomLeft != null) {
                // The corner sprites are shown only when there is a bottom margin.
                coverFrameBottomLeft.gameObject.SetActive(0 < safe.y);
                coverFrameBottomLeft.width = scale_posY;
                coverFrameBottomLeft.transform.localPosition = new Vector3((offset_posX * -1f), offset_posY, coverFrameBottomLeft.transform.localPosition.z);
            }
            if (coverFrameBottomRight != null) {
                coverFrameBottomRight.gameObject.SetActive(0 < safe.y);
                coverFrameBottomRight.width = scale_posY;
                coverFrameBottomRight.transform.localPosition = new Vector3(offset_posX, offset_posY, coverFrameBottomRight.transform.localPosition.z);
            }
        }
    }
    
    /// <summary>
    /// x軸の最低値を指定
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <returns></returns>
	private static Vector3 ClampVector3X(float scaleMin, float x, float y, float z)
    {
        // z is clamped as well, so a z scale of zero becomes scaleMin.
        return new Vector3(Mathf.Max(scaleMin, x), y, Mathf.Max(scaleMin, z));
    }

    /// <summary>
    /// y軸の最低値を指定
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <returns></returns>
	private static Vector3 ClampVector3Y(float scaleMin, float x, float y, float z) {
		return new Vector3(x, Mathf.Max(scaleMin, y), Mathf.Max(scaleMin, z));
	}

    /// <summary>
    /// nullチェックを踏まえてEnabledを設定
    /// </summary>
    /// <param name="target"></param>
    /// <param name="enabled"></param>
    private static void SetEnabled(Behaviour target, bool enabled)
    {
        // A null Animation reference is skipped, so covers without animations can still be laid
        // out.
        if (target == null)
        {
            return;
        }

        target.enabled = enabled;
    }

}
