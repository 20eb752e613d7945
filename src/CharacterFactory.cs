/*
 * Builds battle units from prefabs: CreateCharacterFromPrefab chooses a character or ship prefab
 * and spawn point from the BattleParam, instantiates it, then fills the CharaBehavior's parameter,
 * move and battle data before posing its body. Ship units take their path from
 * GetShipPrefabFullPath, a fractional grid position and the ship rotation, while other units use
 * the character prefab path and the ground offset. SetShadow and setShipArea attach child objects
 * after scaling, and Initialize is called only after position, direction, layer and rotation are
 * set, leaving the unit in the Wait state.
 */
using UnityEngine;

public class CharacterFactory : MonoBehaviour {

	public const string ShipDataPath = "Assets/Design/BattleShip/";
	public const string ShipPrefabPath = "Assets/Design/Prefabs/BattleShip/";
	private const string shadowName = "shadow";

	public static string GetShipDataFullPath(string dataname)
	{
		// Appends a trailing slash so file names can be concatenated directly; dataname "abc"
		// gives ShipDataPath + "abc/".
		return ShipDataPath + dataname + "/";
	}

	public static string GetShipPrefabFullPath(int sid)
	{
		// The id is checked against the Captain id type first; D8 pads to eight digits, so sid 123
		// yields "ship_00000123.prefab".
		DataStruct.IDTypeUtility.IDCheck(sid, DataStruct.IDType.Captain, "CharacterFactory", true);
		return ShipPrefabPath + string.Format("ship_{0:D8}.prefab", sid);
	}

	/// <summary>
	/// idx becomes both the object name suffix and _charaParamInfo.index; startPos is truncated to
	/// whole grid cells except for ships, which keep fractional coordinates.
	/// </summary>
	public static CharaBehavior CreateCharacterFromPrefab(eCharaType charaType, BattleParam bParam, int idx, Vector2 startPos, eDirectionType dirType, EnemyInfo enemyInfo = null, bool isGuardian = false, bool isHelpAttacker = false,bool isBattleShipAttacker = false)
	{
		string name = (charaType == eCharaType.CHARACTER)?"Chara #":"Enemy #";
		string fullPath = CharaPrefabUtility.PrefabIDToFullPath(bParam.pfb_id);
		Vector3 bodyPos = GroundManager.GetOffsetChara();
		Vector3 bodyRot = Vector3.zero;
		Vector3 gridPos = GroundManager.GetPos((int)startPos.x,(int)startPos.y,true);

		// Ships override every default chosen above: name prefix, prefab path, zero body offset,
		// fractional grid position and the ship rotation applied later.
		if(bParam.moveType == MOVE_TYPE.SHIP)
		{
			name = (charaType == eCharaType.CHARACTER)?"CharaShip #":"EnemyShip #";
			fullPath = GetShipPrefabFullPath(bParam.pfb_id);
			bodyPos = Vector3.zero;
			gridPos = GroundManager.GetPosFloatGrid(startPos.x,startPos.y,true);
			bodyRot = RotPosUtility.ShipRot;
		}

		Object resource = ResourceLoader.Load(fullPath);
		// Spawned at gridPos with identity rotation; the body's own offset and rotation are
		// applied further down through local transforms.
		GameObject body = Instantiate( resource, gridPos, Quaternion.identity) as GameObject;
		body.name = name + idx;

		CharaBehavior chara = body.GetComponent<CharaBehavior>();
		// The prefab's CharaBehavior may be saved disabled, so it is switched on before any setup.
		if( !chara.enabled )
		{
			chara.enabled = true;
		}
		//PVPの時、リーダーかキャラかを判別する
		if(BattleDataManager.battle.rule.isPVP)
		{
			// Players are matched to their leader by unique id; enemies by unique id under the
			// user-data rule and otherwise by position. isLeader stays false when vs_data or the
			// relevant leader is null.
			bool isLeader = false;
			if(BattleDataManager.vs_data != null)
			{
				if(charaType == eCharaType.CHARACTER && BattleDataManager.vs_data.myLeader != null)
				{
					isLeader = bParam.unique_id == BattleDataManager.vs_data.myLeader.uid;
				}				
				else if(charaType == eCharaType.ENEMY && BattleDataManager.vs_data.enemyLeader != null)
				{
					bool isUserDataRule = BattleDataManager.vs_data.isVSUserDataRule;
					if(isUserDataRule)
					{
						isLeader = bParam.unique_id == BattleDataManager.vs_data.enemyLeader.uid;
					}
					else
					{
						isLeader = bParam.posi == BattleDataManager.vs_data.enemyLeader.posi;
					}
					
				}
			}

			chara._charaParamInfo.isLeader = isLeader;
		}

		chara._charaParamInfo.index = idx;
		chara._charaParamInfo.type = charaType;
		chara._charaParamInfo.startPos = gridPos;
		chara._charaParamInfo.isGuardian = isGuardian;
		chara._charaParamInfo.isHelpAttacker = isHelpAttacker;
		chara._charaParamInfo.isBattleShipAttacker = isBattleShipAttacker;

		chara._moveInfo.moveTarget = gridPos;
		chara._battleParamInfo = bParam;
		// Hands chara to the param object so it refers back to this behavior.
		chara._battleParamInfo.SetBehavior(chara);

		if(isBattleShipAttacker)
		{
			//data init
			int spawnTurn = 0;
			// The spawn turn comes from the arena finisher table only in PVP and only when the
			// skill id has an entry; otherwise the ship data starts at turn 0.
			if(BattleDataManager.battle.rule.isPVP && DataContext.skill_finisher_captain_arena.ContainsKey(chara._battleParamInfo.skill_id))
			{
				SSvSkillFinisherCaptainArenaBaseData data = DataContext.skill_finisher_captain_arena[chara._battleParamInfo.skill_id];
				if(data!=null)
				{
					spawnTurn = data.turn;
				}
			}

			chara._battleShipData = new BattleShipData();
			chara._battleShipData.Init(spawnTurn,1);

			//setting pos rot change BattleShip
			BattleShipBehaviour battleshipBehaviour = chara.gameObject.GetComponent<BattleShipBehaviour>();

			// Prefabs with a BattleShipBehaviour take the offset and rotation on its OffsetTarget
			// instead of the body transform.
			if(battleshipBehaviour != null)
			{
				battleshipBehaviour.OffsetTarget.localPosition = bodyPos;
				battleshipBehaviour.OffsetTarget.localRotation = Quaternion.Euler(bodyRot);
				
			}
			else
			{
				chara._bodyTransform.localPosition = bodyPos;
				chara._bodyTransform.localRotation = Quaternion.Euler(bodyRot);
			}		
		}
		else
		{
			chara._bodyTransform.localPosition = bodyPos;
			chara._bodyTransform.localRotation = Quaternion.Euler(bodyRot);
		}


		if (enemyInfo != null)
		{
			chara._enemyInfo = enemyInfo;
		}
		
		//モデルの大きさ
		if( bParam.modelScale > 0f )
		{
			// Scaling happens only for a positive modelScale; the radius passed is bodyRadius
			// divided by the scale, so scale 2 with bodyRadius 1 passes 0.5.
			chara._bodyTransform.localScale = new Vector3(bParam.modelScale, bParam.modelScale, bParam.modelScale);
			chara.AdjustColliderRadius((1f / bParam.modelScale) * bParam.bodyRadius);
		}
		//影（床）
		chara._shadow = SetShadow( body ,bParam.modelScale);
		
		// The area marker is attached only to enemy ships outside PVP.
		if (bParam.moveType == MOVE_TYPE.SHIP && charaType == eCharaType.ENEMY && !BattleDataManager.battle.rule.isPVP)
		{
			setShipArea(body);
		}

		chara._moveInfo.directionType = dirType;
		// Direction is assigned ahead of the ship rotation below, which branches on
		// IsDirectionLeft and IsDirectionRight.
		chara._charaMat.InitDirection( chara._moveInfo.directionType );

		//レイヤーを変更
		if( charaType == eCharaType.ENEMY )
		{
			//タッチ＆ドラッグできないようにする為
			chara._bodyTransform.gameObject.layer = LayerMask.NameToLayer("Enemy");
		}
		else
		{
			chara._bodyTransform.gameObject.layer = LayerMask.NameToLayer("Player");
		}
	
		if(bParam.moveType == MOVE_TYPE.SHIP)
		{

			// Ships turn -90 degrees about Y when facing left and +90 otherwise.
			chara._bodyTransform.Rotate(new Vector3(0f,chara.IsDirectionLeft?-90:90,0f));

			BattleShipBehaviour sh = chara.gameObject.GetComponent<BattleShipBehaviour>();
			
			if(sh != null)
			{

				sh.ChangeLocalPosision(chara.IsDirectionLeft);
				
			}
			else
			{
				// Without a BattleShipBehaviour, a right-facing ship mirrors its first child: X
				// position is negated and the X and Z Euler angles flipped, so a child at (1.5, 0,
				// 2) moves to (-1.5, 0, 2). GetChild(0) needs the body to have at least one child.
				if(chara.IsDirectionRight)
				{
					Transform ch = chara._bodyTransform.GetChild(0);
					Vector3 pos = new Vector3(-ch.localPosition.x, ch.localPosition.y, ch.localPosition.z);
					Vector3 rot = new Vector3(-ch.localRotation.eulerAngles.x, ch.localRotation.eulerAngles.y, -ch.localRotation.eulerAngles.z);
					
					ch.localPosition = pos;
					ch.localRotation = Quaternion.Euler(rot);
				}
			}
		}
		else
		{
			//キャラ別姿勢補正
			RotPosUtility.CharaTypeRotation(chara._bodyTransform, charaType);
		}
		// Called only after every field, transform and the layer above have been assigned.
		chara.Initialize();
		//Displayに使われるtextureをキャッシュさせる(大量に使われるので)
		if(bParam.abilityData != null)
		{
			bParam.abilityData.CreateDisplayTextureCache();
		}

		chara._animInfo.SetState( eCharaState.Wait );

		return chara;
	}

	/// <summary>
	/// Reuses an existing child named shadow instead of adding a second one; only a newly created
	/// shadow is parented at the body origin and scaled, an existing one keeps its scale.
	/// </summary>
	public static GameObject SetShadow ( GameObject body ,float scale)
	{
		Transform shadowTrans = body.transform.Find(shadowName);
		GameObject retObj = null;
		if(shadowTrans == null)
		{
			retObj = ResourceLoader.Instantiate( "Assets/Resources/Prefabs/Grids/shadow.prefab" ) as GameObject;
			retObj.transform.parent		= body.transform;
			retObj.transform.localPosition	= Vector3.zero;
			retObj.transform.localScale	= new Vector3(scale,scale,scale);
			retObj.name = shadowName;
		}
		else
		{
			retObj = shadowTrans.gameObject;
		}

		// Visibility is reset on every call, hidden while the stage is in space.
		retObj.SetActive(!Stage.StageDataManager.IsSpace);

		return retObj;
	}
	
	static GameObject setShipArea ( GameObject body )
	{
		GameObject retObj = ResourceLoader.Instantiate( "Assets/Resources/Prefabs/Grids/ship_area.prefab" ) as GameObject;
		retObj.transform.parent		= body.transform;
		retObj.transform.localPosition	= new Vector3(-2.16f, 0.05f, 0.05f);
		retObj.name = "ship_area";

		return retObj;
	}
	
	static void setColliderMaterial ( GameObject body )
	{
		//ドラッグ範囲用の表示
		SphereCollider col = body.GetComponentInChildren<SphereCollider>();
		if(col != null)
		{
			GameObject obj = ResourceLoader.Instantiate( "Assets/Resources/Debug/DragTest/Prefabs/drag_sphere.prefab" ) as GameObject;
			obj.transform.parent			= col.transform;
			obj.transform.localPosition		= col.center;
			obj.transform.localScale		= new Vector3(col.radius * 2f,col.radius * 2f,col.radius * 2f);
		}
	}
}
