/*
 * Places a captain piece on the field map, builds its mesh once its material and texture have
 * loaded, and animates its moves chip by chip. Create instantiates the prefab, runs Init, attaches
 * a shadow and, for allies, a name label, then registers the piece with the character manager.
 * MoveTo queues an X-axis waypoint so Update walks horizontally first and then on to targetPos.
 * When a player piece arrives, the command UI opens, and its decision starts a field search. The
 * search result spawns treasures and enemies and plays appear sequences through chained Invoke
 * calls, and each path ends by resetting the manager status and refreshing the map and display
 * order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Multi;

using System;
using FieldCapData;

public class FieldMapCaptain : FieldMapChipBase
{
	private const string CaptainPrefab      = "Assets/Design/FieldMap/Map/Prefab/field_captain.prefab";
	private const float  ICON_MOVE_SPEED    = 1000f;
	private const float  ICON_MOVE_SPEED_UP = 1500f;
	public const  float  CaptainXScale      = 80f;
	public const  float  CaptainYScale      = 80f;
	
	/// <summary>
	/// Set in Init. CapType, CapData and CreateFieldMesh all read it, so Init must run before any
	/// of them.
	/// </summary>
	FieldMapCaptainData capData         = default(FieldMapCaptainData);
	/// <summary>
	/// World position before the current move. MoveCancel returns the piece here, and
	/// SetWorldPositon resets it to the new position, which commits the move.
	/// </summary>
	Vector3 beforePos                   = Vector3.zero;
	/// <summary>
	/// Final destination of the running move. SearchSuccess commits it through SetWorldPositon.
	/// </summary>
	Vector3 targetPos                   = Vector3.zero;
	/// <summary>
	/// Intermediate waypoints. Update visits them front to back and only then heads for targetPos.
	/// </summary>
	List<Vector3> passagePoint          = new List<Vector3>();
	/// <summary>
	/// True while a move animates. MoveTo ignores new requests while it is set, and Update only
	/// moves the transform while it is set.
	/// </summary>
	bool moveCheck                      = false;
	FieldMapCaptainShadow shadow        = null;
	MultiUserName userNameLabel         = null;
	/// <summary>
	/// The three ranges below come from capBaseData in Init, or are 0 when there is no base data.
	/// </summary>
	int moveRange                       = 0;
	int searchRange                     = 0;
	int atkRange                        = 0;
	/// <summary>
	/// Chips reachable from the current chip; rebuilt by UpdateMovablePoint before each MoveCheck
	/// and after a successful search.
	/// </summary>
	List<Vector2> movablePoint          = new List<Vector2>();
	FieldMapParticle expParticle        = null;
	/// <summary>
	/// Treasures created by the latest search. They all play their appear animation together and
	/// are drained in ShowItemListEnd.
	/// </summary>
	Queue<FieldMapTreasure> treasureQueue   = new Queue<FieldMapTreasure>();
	/// <summary>
	/// World units per second. For example, at 1000 and 60 frames per second a piece advances about
	/// 16.7 units per frame; MoveToAuto switches to 1500.
	/// </summary>
	float moveSpeed                         = ICON_MOVE_SPEED;
	public  Vector3 CurrentPos {
		get; private set;
	}
	/// <summary>
	/// キャラの現在座標を２次元座標で返す
	/// </summary>
	public Vector2 CurrentChipPos
	{
		get { return FieldMapChip.WorldPosToChipPos(CurrentPos); }
	}
	/// <summary>
	/// キャラの移動前座標を２次元座標で返す
	/// </summary>
	public Vector2 BeforeChipPos
	{
		get { return FieldMapChip.WorldPosToChipPos(beforePos); }
	}
	public FieldCapData.CaptainType CapType
	{
		get { return capData.capType; }
	}

	public FieldMapCaptainData CapData
	{
		get { return capData; }
	}

	/// <summary>
	/// The drawn transform sits 10 units above CurrentPos, while chip conversions use the unshifted
	/// CurrentPos.
	/// </summary>
	readonly Vector3 offset = Vector3.up * 10.0f;
	//--------------------------------------------------------------
	//動作
	//--------------------------------------------------------------
	protected override void Awake()
	{
		
	}
	protected override void Start()
	{
		
	}
	protected override void Update()
	{
		DelayUpdate();
		base.Update();

		// While moving, each frame steps toward the first waypoint, or toward targetPos once no
		// waypoints remain.
		if (moveCheck)
		{
			if (passagePoint.Count > 0)
			{
				var target = passagePoint[0];
				float dist = Vector3.Distance(target, CurrentPos);
				// Within 0.01 the position snaps exactly onto the waypoint and the waypoint is
				// removed, so the next frame aims at the following point.
				if(dist > 0.01f)
				{
					CurrentPos = Vector3.MoveTowards(CurrentPos, target, Time.deltaTime * moveSpeed);
				}else{
					// This snap is what later chip lookups read as the current position.
					CurrentPos = passagePoint[0];
					passagePoint.Remove(target);
				}
			}
			else if(capData.capType == CaptainType.PLAYER)
			{
				float dist = Vector3.Distance(targetPos, CurrentPos);
				if(dist > 0.01f)
				{
					CurrentPos = Vector3.MoveTowards(CurrentPos, targetPos, Time.deltaTime * moveSpeed);
				}else{
					CurrentPos = targetPos;
					// On arrival, a player's selection is cancelled and the command UI opens at
					// the new chip. The display order there is then updated with the player flag
					// left at true.
					FieldMapCharaManager.Inst.CancleSelect();
					ShowCommand();

					FieldMapManager.Inst.OrderManager.UpdateDispOrder((int)CurrentChipPos.x, (int)CurrentChipPos.y);		// 表示優先度

					moveCheck = false;
				}
			}
			else
			{
				// Allies and enemies simply stop at targetPos, with no UI and no display-order
				// update.
				float dist = Vector3.Distance(targetPos, CurrentPos);
				if(dist > 0.01f)
				{
					CurrentPos = Vector3.MoveTowards(CurrentPos, targetPos, Time.deltaTime * moveSpeed);
				}else{
					CurrentPos = targetPos;
					moveCheck = false;
				}
			}
			// The transform is only written while moving; a placement without animation goes
			// through SetWorldPositon instead.
			transform.position = CurrentPos + offset;
		}
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	//--------------------------------------------------------------
	// 生成
	//--------------------------------------------------------------
	public static FieldMapCaptain Create(FieldCapData.FieldMapCaptainData capData)
	{
		// プレハブから生成
		var obj = GameObject.Instantiate(ResourceLoader.Load(CaptainPrefab)) as GameObject;
		// Instantiation failed, so nothing is set up or registered.
		if (obj == null)
			return null;
		
		// オブジェクトの基礎設定
		obj.transform.parent    = FieldMapManager.Inst.CharaTrans;
		//--
		var capObj = obj.GetComponent<FieldMapCaptain>();
		// One cell by one cell at captain depth. The mesh itself is not built here but later, by
		// the load coroutine started in Init.
		capObj.Init(capData, 1, 1, FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.CAPTAIN]);

		// 影作成
		capObj.shadow = FieldMapCaptainShadow.Create(capData.capID, capData.capType, capObj.transform);

		// Only allies get a name label. For players and enemies, userNameLabel stays null, which
		// UpdateNameLabel and Destory both check.
		switch (capData.capType)
		{
			case FieldCapData.CaptainType.PLAYER:
			case FieldCapData.CaptainType.ENEMY:
				break;
			case FieldCapData.CaptainType.ALLY:
				capObj.userNameLabel = MultiUserName.Create(capObj.transform, capData.capType, capData.userName);
				break;
		}

		//--
		FieldMapCharaManager.Inst.AddChara(capObj);

		return capObj;
	}
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="capData">キャラデータ</param>
	/// <param name="x">X数</param>
	/// <param name="y">Y数</param>
	/// <param name="depth">深度</param>
	public void Init(FieldCapData.FieldMapCaptainData capData, int x, int y, float depth)
	{
		this.capData  = capData;
		this.moveRange = capData.capBaseData != null ? capData.capBaseData.move_range : 0;
		this.searchRange = capData.capBaseData != null ? capData.capBaseData.search_range : 0;
		this.atkRange = capData.capBaseData != null ? capData.capBaseData.attack_range : 0;

		// 名前
		switch(capData.capType)
		{
			// The object name joins the type prefix and capID. For example, an enemy with capID 4
			// becomes "enemy_4".
			case FieldCapData.CaptainType.PLAYER:
				name = "player_" + capData.capID;
				break;
			case FieldCapData.CaptainType.ALLY:
				name = "ally_" + capData.capID;
				break;
			case FieldCapData.CaptainType.ENEMY:
				name = "enemy_" + capData.capID;
				break;
		}
		// パラメータ
		SetParametor(x, y, depth);
		// The mesh does not exist until this coroutine has seen both assets load.
		StartCoroutine(DelayLoadCorutine());
	}
	/// <summary>
	/// Unregisters the piece, then destroys it. BeginExplosion calls this by its string name
	/// through Invoke, so renaming it breaks that call.
	/// </summary>
	public void DestoryChara()
	{
		if (FieldMapCharaManager.Inst != null)
		{
			FieldMapCharaManager.Inst.DeleteChara(this);
		}
		Destory();
	}
	//--------------------------------------------------------------
	// 削除
	//--------------------------------------------------------------
	public void Destory()
	{
		// The explosion particle is removed by its own chip coordinates, which BeginExplosion
		// recorded from where the piece stood.
		if (expParticle != null && FieldMapParticleManager.Inst != null)
		{
			FieldMapParticleManager.Inst.RemoveParticle(FieldMapParticleData.ParticleType.EXPLOSION, expParticle.ChipX, expParticle.ChipY);
		}
		
		if (userNameLabel != null)
		{
			// The name label's object is destroyed on its own before the captain's object.
			UnityEngine.Object.Destroy(userNameLabel.gameObject);
		}

		UnityEngine.Object.Destroy(gameObject);
	}
	/// <summary>
	/// キャラがいるかの判定
	/// </summary>
	/// <param name="x">判定X</param>
	/// <param name="y">判定Y</param>
	/// <returns>true: キャラがいる, false: いない</returns>
	public bool IsShipPos(int x, int y)
	{
		// Checks the current chip, not the pre-move chip.
		var pos = CurrentChipPos;
		return pos.x == x && pos.y == y;
	}
	/// <summary>
	/// 座標ワールド座標で指定してキャラクターを移動する
	/// </summary>
	/// <param name="pos">移動先</param>
	public override void SetWorldPositon(UnityEngine.Vector3 pos)
	{
		// The display order is updated at the old chip with player set to false, which selects the
		// other characters' list there. It is updated again at the new chip after the move.
		FieldMapManager.Inst.OrderManager.UpdateDispOrder((int)CurrentChipPos.x, (int)CurrentChipPos.y, false);									// 表示優先度（移動前）
		targetPos   = pos;
		CurrentPos  = targetPos;
		// targetPos, CurrentPos and beforePos become equal, so nothing is left to animate and a
		// later MoveCancel cannot return to an older spot.
		beforePos   = CurrentPos;
		transform.position = CurrentPos + offset;
		FieldMapManager.Inst.OrderManager.UpdateDispOrder((int)CurrentChipPos.x, (int)CurrentChipPos.y);	// 表示優先度（移動後）
		moveCheck   = false;
	}
	//--------------------------------------------------------------
	// 移動
	//--------------------------------------------------------------
	public void MoveTo(int chipX, int chipY)
	{
		// A move already in progress is never redirected here; MoveToAuto cancels it first when
		// needed.
		if (moveCheck)
			return;

		// The speed is reset to normal on each call, so a caller wanting another speed must set it
		// afterwards.
		moveSpeed = ICON_MOVE_SPEED;
		beforePos = CurrentPos;
		targetPos = FieldMapChip.ChipPosToWorldPos(chipX, chipY);

		// Corner waypoint at the target X and the current Y. For example, moving from (2,5) to
		// (4,7) passes (4,5). If only Y changes, the waypoint is the current chip and is dropped
		// on the first frame. If only X changes, it equals the target and is skipped.
		var moveX = FieldMapChip.ChipPosToWorldPos(chipX, (int)CurrentChipPos.y);
		if (targetPos != moveX)
		{
			passagePoint.Add(moveX);
		}
		// Refreshes which of the other pieces still on the departure chip is shown.
		FieldMapManager.Inst.OrderManager.UpdateDispOrder((int)CurrentChipPos.x, (int)CurrentChipPos.y, false);									// 表示優先度（移動前）

		moveCheck = true;
	}
	/// <summary>
	/// 移動出来るか判定
	/// </summary>
	/// <param name="chipX">移動先X</param>
	/// <param name="chipY">移動先Y</param>
	/// <returns>true: 移動出来る, false: 移動できない</returns>
	public bool MoveCheck(int chipX, int chipY)
	{
		// Movable chips are recomputed from the current chip on every call, then the target is
		// looked up as an exact Vector2 match.
		UpdateMovablePoint();
		return movablePoint.Contains(new Vector2(chipX, chipY));
	}
    /// <summary>
    /// Records that the move-NG caution was opened, so hiding the range can close it again.
    /// </summary>
    bool isCantDiap = false;
    public void DispMoveRange(bool disp, bool isEnoughMP=true)
	{
		FieldMapCaptainRange range = FieldMapResource.Inst.GetCaptainMoveRange(moveRange, atkRange);
		if (disp == true)
		{
            // With too little MP the caution plays. It uses the data model's dialog flag and
            // search cost, falling back to false and 0 when the manager or model is missing.
            if (false == isEnoughMP)
            {
                int serachMp = 0;
                bool flg_dialog = false;
                if (null !=FieldMapManager.Inst  && null != FieldMapManager.Inst.DataModel )
                {
                    flg_dialog = FieldMapManager.Inst.DataModel.UseMPRecoverDialog;
                    serachMp = FieldMapManager.Inst.DataModel.SearchMp;
                }
                MultiCautionMoveNG.Play(flg_dialog , serachMp);
                isCantDiap = true;
            }
            range.ShowRange(new Vector2(CurrentChipPos.x, CurrentChipPos.y), CurrentChipPos);
		}
		else
		{
			// The range is hidden whenever disp is false, and a caution that is still open is
			// closed with it.
			range.HideRange();
            if (isCantDiap == true)
            {
                MultiCautionMoveNG.Close();
                isCantDiap = false;
            }
		}
	}

    void recoverMPDialog()
    { 
    }

	public void DispSearchRange(bool disp)
	{
		FieldMapCaptainRange range = FieldMapResource.Inst.GetCaptainSearchRange(searchRange, atkRange);
		if(disp == true)
		{
			range.ShowRange(new Vector2(CurrentChipPos.x, CurrentChipPos.y), CurrentChipPos);
		}
		else
		{
			range.HideRange();
		}
	}
	public void DispBattleRange(bool disp)
	{
		FieldMapCaptainRange range = FieldMapResource.Inst.GetCaptainBattleRange(atkRange);
		if(disp == true)
		{
			// The battle range uses ShowAttackRange, unlike the move and search ranges.
			range.ShowAttackRange(new Vector2(CurrentChipPos.x, CurrentChipPos.y), CurrentChipPos);
		}
		else
		{
			range.HideRange();
		}
	}
	public void ShowCommand()
	{
		// Shows the search range, then opens the command UI with the search cost, current MP and
		// position. MoveDecision and MoveCancel are passed as its callbacks.
		DispSearchRange(true);
		MultiCaptainCommand.OpenUI(
			FieldMapManager.Inst.DataModel.SearchMp,
			FieldMapManager.Inst.DataModel.CurrentMp,
			CurrentPos,
			MoveDecision,
			MoveCancel);
		FieldMapManager.Inst.FieldCamera.MoveToTargetPosition(CurrentPos, 1.0f);
	}
	public void BeginExplosion()
	{
		// The particle is placed at the current chip, and Destory later removes it at those same
		// coordinates.
		expParticle = FieldMapParticleManager.Inst.CreateParticle(FieldMapParticleData.ParticleType.EXPLOSION, (int)CurrentChipPos.x, (int)CurrentChipPos.y);
		if (CapType == FieldCapData.CaptainType.ENEMY)
		{
			SeManager.PlaySE(Multi.Sound.SEMultiDef.EXPLOSION, false);
		}
		// Removal is delayed 2 seconds, and the explosion SE plays only for enemies.
		Invoke("DestoryChara", 2.0f);
	}

	/// <summary>
	/// The name label shows only while both isActive and dispName are true.
	/// </summary>
	bool isActive = false;
	bool dispName = false;
	public void SetActive(bool active)
	{
		isActive = active;
		Disp(active ? DISP_STATUS.SHOW:DISP_STATUS.HIDE);
		UpdateNameLabel();
	}
	public void DispName(bool active)
	{
		dispName = active;
		UpdateNameLabel();
	}
	public void UpdateNameLabel()
	{
		if (userNameLabel != null)
		{
            // Both flags are combined here, so calling either setter alone never forces the label
            // on.
            userNameLabel.gameObject.SetActive(isActive && dispName);
		}
	}	
	//--------------------------------------------------------------
	// 移動
	//--------------------------------------------------------------
	public void MoveToAuto(int chipX, int chipY)
	{
		// An unfinished move is abandoned: waypoints are cleared and the chip is set to the
		// destination before MoveTo starts again.
		if(moveCheck)
		{
			moveCheck = false;
			passagePoint.Clear();
			SetChipPoison(chipX, chipY);
		}
		MoveTo(chipX, chipY);
		// This must follow MoveTo, because MoveTo resets moveSpeed to the normal speed.
		moveSpeed = ICON_MOVE_SPEED_UP;
	}
	public override void Disp(DISP_STATUS status)
	{
		base.Disp(status);
		// The shadow is shown and hidden together with the captain.
		shadow.Disp(status);
	}
	//------------------------------------------------------
	// メッシュ初期化処理
	//------------------------------------------------------
	protected override void InitBase(int x, int y, float depth)
	{
		// This adds the mesh components when called. It runs from the load coroutine once both
		// assets are available.
		meshFilter = gameObject.AddComponent<MeshFilter>();
		meshRenderer = gameObject.AddComponent<MeshRenderer>();
		mesh = meshFilter.mesh;
		xNum = x;
		yNum = y;
		this.depth = depth;
		SetScale();
		CreateFieldMesh();
		gameObject.layer = FieldMapResource.Layer;
	}
	/// <summary>
	/// No atlas or sprite is used here; CreateFieldMesh puts a loaded texture directly on the
	/// material.
	/// </summary>
	protected override UIAtlas GetAtlas()
	{
		return null;
	}
	protected override string GetSpriteName(int x, int y)
	{
		return null;
	}
	//------------------------------------------------------
	// 移動範囲有効ポジション更新
	//------------------------------------------------------
	void UpdateMovablePoint()
	{
		// Rebuilt from moveRange and the current chip, as ints.
		movablePoint = FieldMapContext.GetMovablePoint(moveRange, (int)CurrentChipPos.x, (int)CurrentChipPos.y, true, 0, true);
	}
	protected override void SetScale()
	{
		scaleX = CaptainXScale;
		scaleY = CaptainYScale;
	}
	protected override void CreateFieldMesh()
	{
		Vector3[] vertices;
		Vector2[] uv;
		int[] triangle;

		CreateMeshContents(out vertices, out uv, out triangle);

		// UV作成
		int num = xNum * yNum;

		int current = 0;
		// Four UVs per cell match the four vertices per cell. For this 1×1 piece that is one quad
		// with corners (1,1), (1,0), (0,0) and (0,1).
		for (int i = 0; i < num; i++)
		{
			uv[current++] = new Vector2(1.0f, 1.0f);
			uv[current++] = new Vector2(1.0f, 0.0f);
			uv[current++] = new Vector2(0.0f, 0.0f);
			uv[current++] = new Vector2(0.0f, 1.0f);
		}

		// メッシュ設定
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangle;
		mesh.normals = null;

		meshFilter.mesh = mesh;

		// The material is chosen by captain type, and its texture by type and capID. These are the
		// same paths DelayLoadCorutine waited on.
		meshRenderer.material        = ResourceLoader.Load(FieldMapContext.GetCaptainMaterialName(CapData.capType)) as Material;
		meshRenderer.material.mainTexture = ResourceLoader.Load(FieldMapContext.GetCaptainTextureName(CapData.capType, CapData.capID)) as Texture2D;

		return;
	}
	//--------------------------------------------------------------
	// 移動のイベント系
	//--------------------------------------------------------------
	void MoveDecision(int now_mp)
	{
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		// The status becomes SEARCH before the search starts, and SequenseEnd or a cancel sets it
		// back to NONE.
		FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.SEARCH;
		MultiSearchAround.SearchStart(now_mp, CurrentChipPos, SearchSuccess);
	}

	void SearchSuccess(bool success, FieldMapConnector.SearchFieldResult result)
	{
		// On success, SetWorldPositon makes targetPos the new beforePos, committing the move. On
		// failure, MoveCancel sends the piece back.
		if (success == true)
		{
			var point_result = result.point_result;
			var itemList = result.itemList;
			var enemyList = result.enemyList;

			SetWorldPositon(targetPos);
			DispSearchRange(false);
			UpdateMovablePoint();
			// データに通知
			foreach(var enemy in enemyList)
			{
				// Each found enemy is reported to the data model before DispSearchResults spawns
				// it.
				FieldMapManager.Inst.DataModel.AddCaptainPosDir(enemy);
			}

			DispSearchResults(point_result, itemList, enemyList);
			UpdateMp(result);
		}
		else
		{
			MoveCancel();
		}
	}
	void MoveCancel()
	{
		// Camera and piece both return to beforePos, the search range is hidden, and the status
		// goes back to NONE.
		SeManager.PlaySE(SECommonDef.BUTTON_NG, false);
		FieldMapManager.Inst.FieldCamera.MoveToTargetPosition(beforePos, 1.0f);
		SetWorldPositon(beforePos);
		DispSearchRange(false);
		FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE;
	}
	


	/// <summary>
	/// Kept on the object because ShowItemList and ShowPlayerRewardDialog run later through Invoke
	/// and take no arguments.
	/// </summary>
	List<SSvBoxRewardPrize> itemRecordList = null;
	SSvMultiPointResult point_result = null;

	void DispSearchResults(SSvMultiPointResult point_result, List<SSvMultiTresure> itemList, List<FieldMapCaptainData> enemyList)
	{
		bool isItems = false;
		this.point_result = point_result;
		// Cleared each search, and left null when itemList is null. In that case isItems is false,
		// so ShowItemList never runs.
		itemRecordList = null;
		if (itemList != null)
		{
			itemRecordList = new List<SSvBoxRewardPrize>();
			isItems = itemList.Count > 0;
			item_type_higher = 0;
			for (int i =0 ; i< itemList.Count ; i++)
			{
				itemRecordList.AddRange(itemList[i].prize_list);

				// The highest box_type among this entry's prizes, or 0 when there are none. For
				// example, prizes of types 1, 3 and 2 give 3, which FieldMapTreasure shows as
				// gold.
				int type = 0;
				var prizeList = itemList[i].prize_list;
				int len = prizeList.Length;

				for (int j = 0; j < len ; j++)
				{
					int box_type =  prizeList[j].box_type;
					if(type < box_type)
						type = box_type;
				}
				// item_type_higher tracks the highest chest type across all entries of this
				// search.
				if(item_type_higher < type)
					item_type_higher = type;
				FieldMapTreasure treasure = FieldMapTreasure.Create(type, itemList[i].x, itemList[i].y);

				// Treasures are created hidden and wait in the queue for the appear animation.
				treasureQueue.Enqueue(treasure);
				// Glitter is cleared from every chip where a treasure or an enemy turns up.
				FieldMapParticleManager.Inst.RemoveParticle(FieldMapParticleData.ParticleType.GLITTER, itemList[i].x, itemList[i].y);
			}
		}
		//--
		bool isEnemys = false;
		bool rareEnemy = false;
		int maxEnemyID = -1;
		if (enemyList != null)
		{
			isEnemys = enemyList.Count > 0;
			for (int i = 0; i < enemyList.Count; i++)
			{
				var enemyData = enemyList[i];

				// 敵を生成
				FieldMapCaptain capObj = Create(enemyData);
				 
				// Create only registers the enemy; this places it on its chip.
				capObj.SetChipPoison(enemyData.chipX, enemyData.chipY);
				FieldMapParticleManager.Inst.RemoveParticle(FieldMapParticleData.ParticleType.GLITTER, enemyData.chipX, enemyData.chipY);

				// Any enemy with capID 3 or higher marks the search as rare. maxEnemyID keeps the
				// largest capID and stays -1 when there are no enemies.
				if(3 <=enemyData.capID )
				{
					rareEnemy = true;
				}
				maxEnemyID = Mathf.Max(maxEnemyID, enemyData.capID);
			}
		}

		PlayAppearAnim(isEnemys, isItems, rareEnemy, maxEnemyID);
	}

	private void PlayAppearAnim(bool enemy , bool item, bool rareEnemy, int maxEnemyID)
	{

		if(enemy == true)
		{
			// shift is true only when enemies and items both appear.
			MultiEnemyAppear.Play(enemyID: 0,
			                      shift : enemy & item,
			                      rare : rareEnemy,
			                      maxEnemyID : maxEnemyID,
			onFinish: ()=>
			{
				// When there are also items, the treasure branch ends the sequence, so the enemy
				// animation only closes it when there are no items.
				if (false == item )
				{
					FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE;
					UpdateMap();
				}
			}
			);
		}
	    
		if(item == true)
		{
			MultiTreasureAppear.Play(enemy & item,
			                         item_type_higher,
			onFinish :() =>
			{
				// All queued treasures emerge together, and the item list follows 1 second later.
				foreach (var treasure in treasureQueue.ToArray())
				{
					treasure.PlayAppearAnim();
				}
				Invoke("ShowItemList", 1.0f);
			}
			);
		}

		// When nothing is found, the not-found animation ends straight into SequenseEnd.
		if (enemy == false && item == false)
		{
			// 宝箱も敵もみつからなかった場合
			MultiTreasureNotFound.Play(SequenseEnd);
		}
	}

	void ShowItemList()
	{
		MultiSearchTreasureResult.SetData(point_result, itemRecordList.ToArray());
		MultiSearchTreasureResult.Show(ShowItemListEnd);
	}

	void ShowItemListEnd()
	{
		// Empties the queue. Each treasure plays its disappear animation and then destroys itself.
		while (treasureQueue.Count > 0)
		{
			FieldMapTreasure treasure = treasureQueue.Dequeue();
			if (treasure != null)
				treasure.PlayDisappearAnim();
		}
		// The reward dialog shows only when pt_reward_list has entries; either way the next step
		// waits 2 seconds.
		if (point_result != null
				&&  point_result.pt_reward_list != null
			&&  point_result.pt_reward_list.Length > 0)
		{
			Invoke("ShowPlayerRewardDialog", 2.0f);
		}
		else
		{
			Invoke("SequenseEnd", 2.0f);
		}
	}
	void SequenseEnd()
	{
		// Every search outcome ends in this reset followed by UpdateMap.
		FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE;
		UpdateMap();
	}

	void ShowPlayerRewardDialog()
	{
		MultiPlayerPointRewardDialog.Show(point_result, () =>
		{
			FieldMapManager.Inst.CurrentStatus = FieldMapManager.Status.NONE;
			UpdateMap();
		});
	}

	void UpdateMap()
	{
		// Ends the search on the manager, refreshes the map, then reorders every shared chip.
		FieldMapManager.Inst.SearchEnd();
		FieldMapManager.Inst.UpdateMap();
		FieldMapManager.Inst.OrderManager.UpdateDispOrder();													// 表示優先度
	}

	void UpdateMp(FieldMapConnector.SearchFieldResult res)
	{
		FieldMapManager.Inst.UpdateMp(res);
		FieldMapManager.Inst.OrderManager.UpdateDispOrder();													// 表示優先度
	}
	IEnumerator DelayLoadCorutine()
	{
		bool load_end1 = false;
		bool load_end2 = false;
		var path = FieldMapContext.GetCaptainMaterialName(CapData.capType);
		// A flag becomes true only when its callback gets null. If a load reports something else,
		// that flag stays false and the loop keeps waiting.
		DelayLoadData(path, (ee) => load_end1 = (ee == null));
		path = FieldMapContext.GetCaptainTextureName(CapData.capType, CapData.capID);
		DelayLoadData(path, (ee) => load_end2 = (ee == null));
        
		while (!load_end1 || !load_end2) {
			yield return new WaitForEndOfFrame();
		}
		// The mesh is built only after both loads, using the chip counts and depth already held by
		// the base class.
		InitBase(xNum, yNum, depth);
		SetCreateEnd();
	}

	/// <summary>
	/// The highest chest type from the latest search, passed to the treasure appear animation.
	/// </summary>
	int item_type_higher = 0;
}
