/*
 * Shows the battle minimap and keeps its cursor and character markers in step with the camera
 * scroll. On singleton awake it picks a minimap layout from the battle grid type, derives the
 * starting scroll ratio and starts a Procedure that Update runs every frame. That Procedure waits
 * for UIManager, builds the minimap UI once, and then repositions the cursor and markers each
 * frame. Drags and clicks on the map base change moveRatio, which places the cursor. Background
 * drags that NGUI forwards to this object through UICamera.fallThrough change moveLenge, which
 * CameraOffset turns into a camera shift.
 */
using UnityEngine;
using System.Collections.Generic;

//================================================================================
// Common
//================================================================================
/// <summary>
/// MiniMap管理クラス
/// </summary>
public class MiniMapManager : SingletonBase<MiniMapManager>
{
	#region Constants

	/// <summary>
	/// プレハブパス
	/// </summary>
	private const string path = "Assets/Design/Prefabs/Battle/";

	/// <summary>
	/// ミニマップ
	/// </summary>
	private const string prefabMinimapFile = "panel_minimap.prefab";


	/// <summary>
	/// ミニマップルート名
	/// </summary>
	private const string minimapRootName = "panel_minimap/";

	/// <summary>
	/// マーカーファイル
	/// </summary>
	private const string prefabPointFile = "panel_minimap_point.prefab";

	/// <summary>
	/// マーカーファイルパス
	/// </summary>
	private const string pointRootName = "panel_minimap_point/";

	private const float bigTargetScale = 2f;

	#endregion

	/// <summary>
	/// マップスクロールのONOFF
	/// </summary>
	public static bool BackDrag = true;

	#region Classes

	/// <summary>
	/// Being a struct, it is copied when read out of markerInfoList, so field changes made through
	/// a foreach variable don't reach the stored entry.
	/// </summary>
	private struct MarkerInfo : System.IDisposable
	{
		public string Tag;
		public MarkerType Type;
		/// <summary>
		/// Prefab is the instantiated marker panel that gets destroyed on removal; SpriteObject is
		/// the one child left active inside it.
		/// </summary>
		public GameObject Prefab;
		public GameObject SpriteObject;
		public CharaBehavior Target;
		public float Scale;

		public MarkerInfo(string tag, MarkerType type, GameObject prefab, GameObject sprite, CharaBehavior target, float scale)
		{
			Tag = tag; Type = type; Prefab = prefab; SpriteObject = sprite; Target = target; Scale = scale;
		}
		public void Dispose()
		{
			Prefab = null; SpriteObject = null; Target = null;
		}
	}


	/// <summary>
	/// ミニマップのパラメータ
	/// </summary>
	[System.Serializable]
	public class MapParameter
	{
		/// <summary>
		/// The camera X values give the scroll limits and start position. MinimapOffsetMax is how
		/// far the cursor moves across the full scroll, and MinimapWidth turns a touch X into a
		/// ratio. MarkerWidth and MarkerDepth scale ground ratios into offsets from MarkerOrigin.
		/// </summary>
		public float CameraRightX;
		public float CameraLeftX;
		public float CameraStartX;
		public float MinimapOffsetMax;
		public float MinimapWidth;
		public readonly float SliderOffsetMax;
		public float MarkerWidth;
		public readonly float MarkerDepth;
		public Vector3 MarkerOrigin;

		public MapParameter(float cameraRightX, float cameraLeftX, float cameraStartX, float minimapOffsetMax, float minimapWidth, float markerWidth, Vector3 markerOrigin)
		{
			this.CameraRightX = cameraRightX;
			this.CameraLeftX = cameraLeftX;
			this.CameraStartX = cameraStartX;
			this.MinimapOffsetMax = minimapOffsetMax;
			this.MinimapWidth = minimapWidth;
			this.SliderOffsetMax = 84f;
			this.MarkerWidth = markerWidth;
			// MarkerDepth is fixed at 57 for every layout, while MarkerWidth comes from the
			// constructor.
			this.MarkerDepth = 57f;
			this.MarkerOrigin = markerOrigin;
		}
	}



	#endregion



	#region Properites

	/// <summary>
	/// ミニマップが表示可能かどうか
	/// どのマップを利用するかは、ミニマップが有効であるか？かと合わせて、別で判断
	/// </summary>
	public bool mapEnable { get; private set; }

	/// <summary>
	/// Screen3 layouts use the Both set when the battle rule is BothSides; every other type, None
	/// included, uses the Screen2 set.
	/// </summary>
	public MapParameter MapParam
	{
		get
		{
			if (mapType == MinimapType.Screen3)
			{
				if (BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.BothSides)
					return this.mapParamScreen3Both;
				return this.mapParamScreen3;
			}
			else
				return this.mapParamScreen2;
		}
	}

	/// <summary>
	/// 右側のX座標（チーム紋章部分）
	/// </summary>
	public static float CameraRightX
	{
		get
		{
			// With no instance this returns 5.5, the same right edge as the Screen2 and Screen3
			// layouts.
			if (SingletonBase<MiniMapManager>.Instance == null) return 5.5f;
			return SingletonBase<MiniMapManager>.Instance.MapParam.CameraRightX;
		}
	}

	/// <summary>
	/// 出現時のカメラ補正
	/// </summary>
	public static Vector3 CameraOffset
	{
		get
		{
			if (SingletonBase<MiniMapManager>.Instance == null) return Vector3.zero;
			// moveLenge is in camera units. OnDrag keeps it between 0 and CameraRightX -
			// CameraLeftX, which is 0 to 9.5 for Screen2.
			return Vector3.left * SingletonBase<MiniMapManager>.Instance.moveLenge;
		}
	}

	#endregion

	#region MonoBehaviour methods

	private void Update()
	{
		if (this.proc != null)
		{
			this.proc.Execute();
		}
	}

	#endregion

	#region Static methods


	/// <summary>
	/// ミニマップの座標リセット
	/// </summary>
	public static void Reset()
	{
		if (SingletonBase<MiniMapManager>.Instance == null) return;
		// 0 puts the cursor at its starting X; drags and clicks keep the ratio in -1..0.
		SingletonBase<MiniMapManager>.Instance.moveRatio = 0f;
	}

	/// <summary>
	/// マーカの追加
	/// </summary>
	/// <param name="type"></param>
	/// <param name="target"></param>
	/// <returns></returns>
	public static bool AddMarker(string tag, MarkerType type, CharaBehavior target)
	{
		if (SingletonBase<MiniMapManager>.Instance == null) return false;
		if (!SingletonBase<MiniMapManager>.Instance.mapEnable) return false;
		return false;
	}

	/// <summary>
	/// マーカーのターゲット指定削除
	/// </summary>
	/// <param name="target"></param>
	/// <returns></returns>
	public static bool DelMarker(CharaBehavior target)
	{
		if (SingletonBase<MiniMapManager>.Instance == null) return false;
		if (!SingletonBase<MiniMapManager>.Instance.mapEnable) return false;
		// Removes only the first marker whose target matches and returns at once, so the Remove
		// never runs while the foreach continues.
		foreach (var info in SingletonBase<MiniMapManager>.Instance.markerInfoList)
		{
			if (info.Target == target)
			{
				GameObject.Destroy(info.Prefab); info.Dispose();
				SingletonBase<MiniMapManager>.Instance.markerInfoList.Remove(info);
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// 各キャラ情報からマーカータイプを取得
	/// </summary>
	/// <param name="charaType"></param>
	/// <param name="dirType"></param>
	/// <returns></returns>
	public static MarkerType GetMarkerType(eCharaType charaType, eDirectionType dirType, daBattleRule.HeavenRule ruleType)
	{
		// Anything other than an enemy maps to Player. An enemy facing DOWN becomes Third, and an
		// enemy facing any other way becomes Enemy.
		MarkerType type = MarkerType.Player;
		if (charaType == eCharaType.ENEMY)
		{
			type = MarkerType.Enemy;
			if (dirType == eDirectionType.DOWN)
			{
				type = MarkerType.Third;
			}
		}
		return type;
	}

	#endregion


	#region Implements of SingletonBase<MiniMapManager>

	protected override void OnSingletonAwake()
	{
		// Grid types missing from the table leave mapType at its default None, so Initialize
		// builds nothing.
		if (this.mapTypeDictionary.ContainsKey(GroundManager.GetGridType(BattleDataManager.battle.rule.BattleGrid)))
			this.mapType = this.mapTypeDictionary[GroundManager.GetGridType(BattleDataManager.battle.rule.BattleGrid)];
		// For Screen2 this gives -(5.5 - 5.5) / (-4 - 5.5) = 0. For Screen3Both it gives -(0 - 10)
		// / (-8.5 - 10) ≈ -0.54, so the cursor starts about 113 units (0.54 × 210) left of its
		// original X.
		this.moveRatio = -(this.MapParam.CameraStartX - this.MapParam.CameraRightX) / (this.MapParam.CameraLeftX - this.MapParam.CameraRightX);
		// UI building waits for UIManager, so the Procedure starts in WaitUIManager.
		this.proc = new Procedure(this.WaitUIManager);
	}

	protected override void OnSingletonDestroy()
	{
		// Destroys every marker panel, then clears the minimap UI group and detaches the
		// fall-through target set in Initialize.
		foreach (var info in this.markerInfoList)
		{
			GameObject.Destroy(info.Prefab); info.Dispose();
		}

		this.markerInfoList.Clear();

		UIManager.ClearGroup("minimap");

		UICamera.fallThrough = null;
		if (SingletonBase<MiniMapManager>.Instance != null)
		{
			GameObject.Destroy(SingletonBase<MiniMapManager>.Instance);
		}
	}

	#endregion
	new void SendCompleteFadein()
	{
	}

	new void SendCompleteConnect()
	{

	}

	new void SendCompleteAssetBundle()
	{

	}

	new void SendCompleteFadeout()
	{

	}

	new void SendMessageBack()
	{

	}

	private void WaitUIManager()
	{
		if (UIManager.Instance != null)
		{
			// Swapping proc.Func changes what Update runs on the next Execute. Initialize runs
			// once and then hands over to UpdateTouch.
			this.proc.Func = Initialize;
		}
	}

	private void Initialize()
	{
		this.mapEnable = false;
		// With None this returns before proc is switched, so Update keeps calling Initialize,
		// which keeps returning here with mapEnable false.
		if (this.mapType == MinimapType.None) return;

		// Prefab Instantiate
		UIManager.BeginGroup("minimap");
		GameObject uiFile = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(path+ prefabMinimapFile));
		UIManager.EndGroup();
		var baseMap2 = UIManager.GetUIObject(minimapRootName + "anc_top_right/null_minimap/spr_map_base2");
		var baseMap3 = UIManager.GetUIObject(minimapRootName + "anc_top_right/null_minimap/spr_map_base3");
		UIEventListener base_listener = null;
		// Only the base for the current layout is shown, and its UIEventListener receives the drag
		// and click handlers below.
		if (this.mapType == MinimapType.Screen3)
		{
			baseMap2.SetActive(false);
			baseMap3.SetActive(true);
			base_listener = baseMap3.GetComponent<UIEventListener>();
		}
		else
		{
			baseMap2.SetActive(true);
			baseMap3.SetActive(false);
			base_listener = baseMap2.GetComponent<UIEventListener>();
		}

		base_listener.onDrag += (GameObject go, Vector2 delta) =>
		{
			if (!this.isDragEnable()) return;
			// With Screen2's MinimapOffsetMax of 110, a 22-unit drag to the right adds 0.2 to
			// moveRatio before the clamp to -1..0.
			this.moveRatio = this.calcMoveRatio(this.moveRatio, delta.x, this.MapParam.MinimapOffsetMax);
			this.dbgMessage = "drag null_minimap : " + delta.ToString();
		};

		base_listener.onClick += (GameObject go) =>
		{
			if (!this.isDragEnable()) return;
			this.moveRatio = this.calcMoveRatioTouch(UICamera.lastTouchPosition.x, this.MapParam.MinimapWidth);
			this.dbgMessage = "click null_minimap : " + UICamera.lastTouchPosition.ToString();
		};


		// カーソルのヌル取得.
		this.minimapCursor = UIManager.GetUIObject(minimapRootName + "anc_top_right/null_minimap/spr_cursor").GetComponent<UISprite>();
		// This X is the position for ratio 0; UpdateTouch adds moveRatio × MinimapOffsetMax to it.
		this.minimapOrigianlX = this.minimapCursor.transform.localPosition.x;

		UICamera.fallThrough = this.gameObject;

		// 表示処理
		this.proc.Func = UpdateTouch;

		this.mapEnable = true;

		if (uiFile != null)
		{
			uiFile.SetActive(false);
		}
	}

	private void UpdateTouch()
	{
		if (this.minimapCursor != null)
		{
			// With a ratio of -0.5 and Screen3's 210, the cursor sits 105 units left of its
			// starting X; only X changes.
			Vector3 originPosition = this.minimapCursor.transform.localPosition;
			this.minimapCursor.transform.localPosition = new Vector3(
				this.minimapOrigianlX + this.moveRatio * this.MapParam.MinimapOffsetMax,
				originPosition.y,
				originPosition.z);
		}

		// Every registered marker is refreshed each frame from its target's current position.
		foreach (var info in this.markerInfoList)
		{
			this.calcMiniMapPosition(info);
		}
	}


	/// <summary>補正移動の計算</summary>
	/// <param name="moveRatio">移動割合</param>
	/// <param name="deltaX">移動距離</param>
	/// <param name="offsetMax">オフセット最大量</param>
	/// <returns></returns>
	private float calcMoveRatio(float moveRatio, float deltaX, float offsetMax)
	{
		moveRatio += (deltaX) / offsetMax;
		return Mathf.Clamp(moveRatio, -1, 0f);
	}

	/// <summary>補正移動時のタッチ座標計算</summary>
	/// <param name="touchPosX">移動開始位置</param>
	/// <param name="width">ミニマップ幅</param>
	/// <returns></returns>
	private float calcMoveRatioTouch(float touchPosX, float width)
	{
		// This measures distance from the right screen edge. For example, a 1280-wide screen, a
		// touch at X 1157 and a width of 246 give -(123) / 246 = -0.5.
		var percent = -(Screen.width - (touchPosX)) / width;
		return Mathf.Clamp(percent, -1, 0f);
	}

	/// <summary>
	/// マーカー情報を登録
	/// </summary>
	/// <param name="type">キャラ種別</param>
	/// <param name="target">表示するキャラ情報</param>
	private void registMarker(string tag, MarkerType type, CharaBehavior target, float scale)
	{
		// Prefab Instantiate
		UIManager.BeginGroup("minimap");
		GameObject gui = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/Prefabs/Battle/panel_minimap_point.prefab"));
		UIManager.EndGroup();

		var anchor = gui.transform.Find("anc_top_right");
		if (anchor == null) return;

		GameObject marker = null;
		string markerName = this.unitMarkerDic[type];
		if (target._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			markerName = this.shipMarjerDic[type];
		for (int i = 0; i < anchor.childCount; i++)
		{
			var child = anchor.GetChild(i).gameObject;
			if (child.name == markerName)
			{
				child.SetActive(true);
				marker = child;
			}
			else
			{
				child.SetActive(false);
			}
		}

		if (marker != null)
		{
			marker.transform.localScale = new Vector3(scale, scale);
			this.markerInfoList.Add(new MarkerInfo(tag, type, gui, marker, target, scale));
		}
	}

	private void calcMiniMapPosition(MarkerInfo info)
	{
		
		// A marker whose target or sprite is gone is left where it is.
		if (info.Target == null ||
			info.SpriteObject == null)
		{
			return;
		}

		var groundX = GroundManager.GetGroundFloatX(info.Target.transform.position.x, info.Target.transform.position.z);
		var groundZ = GroundManager.GetGroundFloatZ(info.Target.transform.position.z);

		float newX = this.MapParam.MarkerOrigin.x;
		// The origin's y is used as the vertical start because the marker moves on the UI's
		// vertical axis.
		float newZ = this.MapParam.MarkerOrigin.y;

		// Ground positions become ratios of the ground size. Only X is clamped to -0.5..0.5. With
		// Screen2's MarkerWidth of 200, a rateX of 0.25 places the marker 50 units right of -123,
		// at -73.
		float rateX = groundX / GroundManager.groundWidth;
		float rateY = groundZ / GroundManager.groundDepth;
		if (rateX < ratioXMin) rateX = ratioXMin;
		if (rateX > ratioXMax) rateX = ratioXMax;

		newX += this.MapParam.MarkerWidth * rateX;
		newZ += this.MapParam.MarkerDepth * rateY;

		info.SpriteObject.transform.localPosition = new Vector3(newX, newZ, 0f);
		var sprite = info.SpriteObject.GetComponent<UISprite>();
		// A direction value of 0.5 or more mirrors the marker sprite horizontally.
		if (info.Target._charaMat._DirectionCurrent >= 0.5f)
		{
			sprite.flip = UISprite.Flip.Horizontally;
		}
		else
		{
			sprite.flip = UISprite.Flip.Nothing;
		}

		// The marker panel follows the target's isActive flag and is toggled only when the two
		// differ.
		if (!info.Target._charaParamInfo.isActive && info.Prefab.activeInHierarchy)
		{
			info.Prefab.SetActive(false);
		}
		else if (info.Target._charaParamInfo.isActive && !info.Prefab.activeInHierarchy)
		{
			info.Prefab.SetActive(true);
		}
	}

	/// <summary>
	/// マップScrollが有効な状態かを判定
	/// </summary>
	/// <returns></returns>
	private bool isDragEnable()
	{
		// Scrolling needs all of these at once: BackDrag set, a drag marker in its no-drag mode
		// with map scrolling allowed, no skill pause, game pause or continue-skill stop, and an
		// active battle sequence.
		if (!BackDrag) return false;

		// オートスクロール中は、ユーザ意図のドラッグを発生させない方がいいので飛ばしておく
		// ドラッグ処理は有効にしておく
		var manager = InterfaceManager.Get();
		if (manager == null) return false;
		if (manager._dragMarker == null) return false;
		if (!manager._dragMarker.IsDragModeNone()) return false;
		if (!manager._dragMarker.MapScrollEnable()) return false;

		//スキル中は操作できないようにする
		if (BattleManager.Get().IsSkillPause || BattleManager.Get().IsGamePause || manager.ContinueSkillStop())
		{
			return false;
		}

		//BattleSequenceEventの最中はスクロールを効かせたくないので
		var battleManager = BattleManager.Get();
		if (battleManager == null) return false;
		if (battleManager.IsGamePause) return false;
		if (!battleManager.IsBattleSequence) return false;

		return true;
	}

	/// <summary>
	/// Accumulated background drag in screen units, shared by OnDrag and AutoDrag.
	/// </summary>
	private Vector2 dragOffset = Vector2.zero;
	/// <summary>
	/// Stores the distance as given in moveLenge and scales it by moveSpeed into dragOffset, so a
	/// later manual drag continues from that point.
	/// </summary>
	public void AutoDrag(Vector2 offSet)
	{
		dragOffset.x = offSet.x * moveSpeed;
		moveLenge = offSet.x;
	}

	private void OnDrag(Vector2 delta)
	{
		if (!isDragEnable()) return;

		// Y is discarded and X is clamped to 0..(CameraRightX - CameraLeftX) × moveSpeed; for
		// Screen2 that is 0..855, which leaves moveLenge between 0 and 9.5.
		dragOffset = dragOffset + delta;
		dragOffset.y = 0;
		dragOffset.x = Mathf.Clamp(dragOffset.x,
			0,(this.MapParam.CameraRightX - this.MapParam.CameraLeftX) * moveSpeed);
		moveLenge = dragOffset.x / moveSpeed;

		dbgMessage = "BackScreen Drag:" + delta.x;
	}

	/// <summary>
	/// The step Update runs each frame; it is replaced as setup advances.
	/// </summary>
	private Procedure proc;

	/// <summary>
	/// ミニマップの表示体
	/// </summary>
	private UISprite minimapCursor;

	/// <summary>
	/// ミニマップの表示体の座標
	/// </summary>
	private float minimapOrigianlX;

	/// <summary>
	/// ミニマップカーソルの動作率
	/// </summary>
	private float moveRatio;
    /// <summary>
    /// Stays None until OnSingletonAwake finds the grid type in mapTypeDictionary.
    /// </summary>
    private MinimapType mapType;
    private string dbgMessage;

    /// <summary>
    /// One-screen grids get no minimap, two-screen grids use Screen2, and three-screen grids use
    /// Screen3 whether or not they are both-sides.
    /// </summary>
    private readonly Dictionary<GroundManager.GridType, MinimapType> mapTypeDictionary = new Dictionary<GroundManager.GridType, MinimapType>()
    {
        { GroundManager.GridType.Grid3Line1Screen, MinimapType.None },
        { GroundManager.GridType.Grid3Line2Screen, MinimapType.Screen2 },
        { GroundManager.GridType.Grid3Line3Screen, MinimapType.Screen3 },
        { GroundManager.GridType.Grid3Line3ScreenBoth, MinimapType.Screen3 },
        { GroundManager.GridType.Grid4Line1Screen, MinimapType.None },
        { GroundManager.GridType.Grid4Line2Screen, MinimapType.Screen2 },
        { GroundManager.GridType.Grid4Line3Screen, MinimapType.Screen3 },
        { GroundManager.GridType.Grid4Line3ScreenBoth, MinimapType.Screen3 },
    };

    /// <summary>
    /// Child object names inside the point prefab; ship units use the second table instead.
    /// </summary>
    private readonly Dictionary<MarkerType, string> unitMarkerDic = new Dictionary<MarkerType, string>()
    {
        { MarkerType.Player, "spr_point_player" },
        { MarkerType.Enemy,  "spr_point_enemy" },
        { MarkerType.Third,  "spr_point_3rd" },
        { MarkerType.Unknown,"spr_point_unknown" }
    };

    private readonly Dictionary<MarkerType, string> shipMarjerDic = new Dictionary<MarkerType, string>()
    {
        { MarkerType.Player, "spr_ship_player" },
        { MarkerType.Enemy,  "spr_ship_enemy" },
        { MarkerType.Third,  "spr_ship_3rd" },
        { MarkerType.Unknown,"spr_ship_unknown" }
    };

    /// <summary> 横スクP1 </summary>
    private MapParameter mapParamScreen2 = new MapParameter(
    cameraRightX: 5.5f,
    cameraLeftX: -4f,
    cameraStartX: 5.5f,
    minimapOffsetMax: 110f,
    minimapWidth: 246f,
    markerWidth: 200f,
    markerOrigin: new Vector3(-123f, -70f, 0f)
    );

    /// <summary> 縦スクP2 </summary>
    private MapParameter mapParamScreen3 = new MapParameter(
    cameraRightX: 5.5f,
    cameraLeftX: -13f,
    cameraStartX: 5.5f,
    minimapOffsetMax: 210f,
    minimapWidth: 346f,
    markerWidth: 300f,
    markerOrigin: new Vector3(-123f, -70f, 0f)
    );

    /// <summary> 縦スクP2 </summary>
    private MapParameter mapParamScreen3Both = new MapParameter(
    cameraRightX: 10f,
    cameraLeftX: -8.5f,
    cameraStartX: 0f,
    minimapOffsetMax: 210f,
    minimapWidth: 346f,
    markerWidth: 300f,
    markerOrigin: new Vector3(-172f, -70f, 0f)
    );

    /// <summary> マーカー情報のリスト </summary>
    private List<MarkerInfo> markerInfoList = new List<MarkerInfo>();

    /// <summary>
    /// Horizontal limits on a marker's ground ratio, applied in calcMiniMapPosition.
    /// </summary>
    private float ratioXMin = -0.5f;
    private float ratioXMax = 0.5f;

    public enum MinimapType
    {
        None,
        Screen2,
        Screen3,
    }
    public enum MarkerType
    {
        Player,
        Enemy,
        Third,
        Unknown,
    }

    ///  最大スクロール[秒] .
    private const float moveSpeed = 90f;
    /// <summary>
    /// Camera scroll distance read by CameraOffset; it is set by OnDrag and AutoDrag.
    /// </summary>
    private float moveLenge = 0f;
}
