/*
 * Shows one cursor chip on the field map. Create instantiates the prefab under the map transform,
 * Disp moves, scales and activates it, and Hide deactivates it. Awake and OnDestroy keep the
 * static inst in step with the live object.
 */
using UnityEngine;


public class FieldMapCursor : FieldMapChipBase {
	const string PrefabPath = "Assets/Design/FieldMap/Map/Prefab/field_map_cursor.prefab";
	// 状態
	enum Status {
		NONE = 0,	// 非表示
		DISP,		// 表示中
		HIDE,
	}

	// インスタンス
	public static FieldMapCursor inst = null;
	public static FieldMapCursor Inst { get { return FieldMapCursor.inst; } }

	// メンバー変数
	string spriteName;
	Status currentStatus;

	// 初期化
	public static FieldMapCursor Create(string spriteName) {
		// Only one cursor exists: if inst is set, it is returned and spriteName is ignored. A new
		// object's Awake stores it in inst, and the object is parented to the map so it moves with
		// the map.
		if (FieldMapCursor.inst != null) {
			return FieldMapCursor.inst;
		}

		GameObject obj = Object.Instantiate(ResourceLoader.Load(PrefabPath)) as GameObject;
		if (obj == null) {
			return null;
		}
		obj.transform.parent = FieldMapManager.Inst.MapTrans;

		FieldMapCursor cursor = obj.GetComponent<FieldMapCursor>();
		cursor.Init(spriteName);
		return cursor;
	}

	// 出現処理
	public void Disp(int x, int y, float scale) {
		// Scale and chip position are applied on every call, so a shown cursor can be moved; only
		// a call made while the status is not DISP activates the object.
		gameObject.transform.localScale = new Vector3( scale, scale, 1); 
		SetChipPoison(x, y);
		
		if (currentStatus == Status.DISP) {
			return;
		}
		currentStatus = Status.DISP;

		gameObject.SetActive(true);
	}

	// 非表示
	public void Hide() {
		if (currentStatus == Status.HIDE) {
			return;
		}
		currentStatus = Status.HIDE;
		
		gameObject.SetActive(false);
	}

	// 初期化
	void Init(string spriteName) {
		currentStatus = Status.NONE;
		this.spriteName = spriteName;
		
		//汎用リソースの配置
		InitBase(1, 1, FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.CURSOR]);
	}
	
	// 毎フレーム処理
	protected override void Awake() {
		inst = this;
	}
	
	protected override void Start() {
	}
	
	protected override void Update() {
	}

	protected override void OnDestroy() {
		inst = null;
	}
		
	// アトラス設定
	protected override UIAtlas GetAtlas() {
		return FieldMapResource.Inst.GetAtlas(FieldMapResource.ATLAS_TYPE.CURSOR, 0);
	}

	// スプライト名取得
	protected override string GetSpriteName(int x, int y) {
		return spriteName;
	}
}
