/*
 * Runs the recovery hangar on the battleship, where player characters who walk far enough right
 * are taken off the field, healed over time and sent back out. SetInfo must be called first to
 * supply the roster, heal rate and ship position. Each Update then runs dockUpdate, which heals
 * docked characters, docks new arrivals, launches full or tapped ones while fewer than five are
 * fielded, and pushes the oldest out if more than two remain. The two HP gauges and each
 * character's icon are then refreshed from dockList order. The special-attack methods only forward
 * to an interface object when one exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Battle;
using Battle.Effect;

namespace BattleShip
{
	public class ShipHanger : IDisposable
	{
		#region フィールド
		private const float targetFrameRate = 30.0f;
		private const int hangerMax = 2;
		private const int battleMax = 5;
		private const string prefabPath = "Assets/Design/Prefabs/Battle/panel_ship_hanger.prefab";
		private const string rootName = "panel_ship_hanger/anc_right/null_board/";

		private GameObject[] posList;
		private UIProgressBar[] gaugeList;
		/// <summary>
		/// Full roster supplied by SetInfo; null until then, and Update does nothing while it is
		/// null.
		/// </summary>
		private RecoverStatus[] charaList;
		/// <summary>
		/// Heal amount per frame at 30 fps; Recover scales it by deltaTime so the rate per second
		/// does not depend on frame rate.
		/// </summary>
		private float recoverFrame;
		/// <summary>
		/// Where docked characters are parked; captured once in SetInfo.
		/// </summary>
		private Vector3 shipPos;
		/// <summary>
		/// Hidden parent for the icons of characters who are not docked.
		/// </summary>
		private Transform nonActiveGaugePool;
		/// <summary>
		/// Seconds of unscaled time a character must stay in the boarding zone before docking.
		/// </summary>
		private readonly float onBoardTime = 0.1f;
		/// <summary>
		/// Docked characters in arrival order; index 0 is the oldest and the first one LeavePop
		/// removes, and indexes 0 and 1 map to the two gauges.
		/// </summary>
		private List<RecoverStatus> dockList = new List<RecoverStatus>();
		/// <summary>
		/// Exit cells as grid X and Z, tried in this order; GoOut uses the first cell no roster
		/// character stands on.
		/// </summary>
		private readonly Vector2[] goOutPosTable = new Vector2[]
		{
			new Vector2(5.0f, 1.0f),
			new Vector2(5.0f, 2.0f),
			new Vector2(5.0f, 0.0f),
			new Vector2(5.0f, 3.0f),
		};
		#endregion フィールド

		#region コンストラクタ
		public ShipHanger(Transform parent)
		{
			// Under the PvPDefault rule no panel is created, Prefab stays null and the constructor
			// returns with empty arrays, so the gauge methods rely on their Prefab null checks.
			if (BattleDataManager.battle.rule.rule != daBattleRule.HeavenRule.PvPDefault)
			{
				Prefab = UIManager.InstantiatePanel(prefabPath, InterfaceManager.Get()._transPanelBattleMain, "battle");
			}
			posList = new GameObject[hangerMax];
			gaugeList = new UIProgressBar[hangerMax];
			if (BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault)
			{
				return;
			}
			posList[0] =
				UIManager.GetUIObject(rootName + "null_unit1");
			posList[1] =
				UIManager.GetUIObject(rootName + "null_unit2");
			gaugeList[0] =
				UIManager.GetUIObject(rootName + "null_frame1_hp").GetComponent<UIProgressBar>();
			gaugeList[1] =
				UIManager.GetUIObject(rootName + "null_frame2_hp").GetComponent<UIProgressBar>();
			if (Prefab != null)
			{
				var shipHanger = Prefab.GetComponent<ShipHangerView>();
				if (shipHanger != null)
				{
					// The special-attack methods below do nothing unless the panel has a
					// ShipHangerView to build this from.
					this.battleShipActionInterface = new BattleShipActionInterface(shipHanger);
				}
			}
			nonActiveGaugePool = UIManager.GetUIObject(rootName + "non_active_gauge_pool").transform;
			// The pool object is hidden, so any icon reparented into it is hidden as well.
			nonActiveGaugePool.gameObject.SetActive(false);

			gaugeList[0].gameObject.SetActive(false);
			gaugeList[1].gameObject.SetActive(false);
		}
		#endregion コンストラクタ

		#region プロパティ

		/// <summary>本体プレハブ</summary>
		public GameObject Prefab { get; private set; }

		#endregion プロパティ

		#region その他パブリックメソッド
		public bool IsDock(CharaBehavior cb_)
		{
			// Matches by character reference, not by RecoverStatus instance.
			foreach (RecoverStatus status in dockList)
			{
				if (status.Chara == cb_)
				{
					return true;
				}
			}
			return false;
		}

		public void SetInfo(RecoverStatus[] charaList, float recoverFrame, Transform shipTrans)
		{
			this.charaList = charaList;
			this.recoverFrame = recoverFrame;
			this.shipPos = shipTrans.transform.position;
		}

		public void Dispose()
		{
			posList[0] = null;
			posList[1] = null;
			gaugeList[0] = null;
			gaugeList[1] = null;
			dockList.Clear();
			charaList = null;

			if (Prefab != null)
			{
				UIManager.RemoveUIObject(Prefab);
				Prefab = null;
			}
		}

		public void Update()
		{
			if (charaList == null)
			{
				return;
			}

			dockUpdate();
			int unitCount = countUnit(charaList);
			// Docked icons are marked launchable only while fewer than five characters are
			// fielded; icons of characters not on board are moved into the hidden pool.
			foreach (RecoverStatus status in charaList)
			{
				if (status.IsOnBoard)
				{
					if (unitCount < battleMax)
					{
						status.Icon.SetGoOutOK(true);
					}
					else
					{
						status.Icon.SetGoOutOK(false);
					}
				}
				else
				{
					status.Icon.SetOffBoard(nonActiveGaugePool);
				}
			}
			// Gauges 0 and 1 track the two oldest docked entries; any slot without an entry is
			// hidden.
			for (int i = 0; i < hangerMax; i++)
			{
				if (i < dockList.Count)
				{
					gaugeOn(i, dockList[i]);
				}
				else
				{
					gaugeOff(i);
				}
			}
		}

		void gaugeOn(int index, RecoverStatus status)
		{
			if ((index < 0) && (index >= hangerMax))
			{
				return;
			}
			if (Prefab == null)
			{
				return;
			}
			gaugeList[index].gameObject.SetActive(true);
			// HP ratio for the bar, such as 300 of 600 giving 0.5.
			float rate = status.CharaHP / status.Chara._battleParamInfo.hpMax;
			gaugeList[index].value = rate;
			status.Icon.SetOnBoard(posList[index].transform);
		}

		void gaugeOff(int index)
		{
			if ((index < 0) && (index >= hangerMax))
			{
				return;
			}
			if (Prefab == null)
			{
				return;
			}
			gaugeList[index].gameObject.SetActive(false);
		}

		public void OnGUI()
		{
			// Draws a 200 by 400 area at the right edge of the screen, listing each on-board
			// docked entry as its index, name, whole-number HP and max HP.
			GUILayout.BeginArea(new Rect(Screen.width - 200, 200, 200, 400));
			for (int i = 0; i < dockList.Count; i++)
			{
				RecoverStatus status = dockList[i];
				if (status == null)
				{
					continue;
				}
				if (status.IsOnBoard)
				{
					GUILayout.Label(string.Format("No.{0}[{1}]{2}/{3}", i, status.Chara.name, (int)status.CharaHP,
					                              status.Chara._battleParamInfo.hpMax));
				}
			}
			GUILayout.EndArea();
		}

		public int Dock(RecoverStatus status)
		{
			// Docking does not hide or move the character; dockUpdate calls OnBoard right after
			// this.
			status.IsOnBoard = true;
			dockList.AddSafely(status);

			//回復アビリティ再計算
			List<CharaBehavior> list = CharaManager.Search(eCharaType.PLAYER, TagMove.Chara, TagStatus.Alive).Copy();
			// Active bonuses are re-run for every living player character after each dock or
			// launch.
			list.ForEach(chr => { chr._battleParamInfo.abilityData.ExecActiveBonus(); });

			// Returns the dock size including the new entry.
			return dockList.Count;
		}

		public RecoverStatus LeaveMax()
		{
			RecoverStatus status = null;
			// Frees only the first entry at max HP, searching in arrival order.
			for (int i = 0; i < dockList.Count; i++)
			{
				if (dockList[i].IsMax)
				{
					status = dockList[i];
					status.IsOnBoard = false;
					dockList.RemoveAt(i);
					break;
				}
			}
			return status;
		}

		public RecoverStatus LeavePop()
		{
			if (dockList.Count > 0)
			{
				RecoverStatus status = dockList[0];
				status.IsOnBoard = false;
				dockList.RemoveAt(0);
				return status;
			}
			return null;
		}

		public RecoverStatus Leave(RecoverStatus status)
		{
			if (status == null)
			{
				return null;
			}
			if (status.Chara == null)
			{
				return null;
			}
			for (int i = 0; i < dockList.Count; i++)
			{
				// The cast to object forces a reference comparison, so only this exact instance is
				// removed; null is returned if it is not docked.
				if ((object)dockList[i] == status)
				{
					RecoverStatus _status = dockList[i];
					_status.IsOnBoard = false;
					dockList.RemoveAt(i);
					return _status;
				}
			}
			return null;
		}

		public void OnBoard(RecoverStatus status)
		{
			if (status == null)
			{
				return;
			}
			if (status.Chara == null)
			{
				return;
			}
			// Effects under the character that were set by another character are released; effects
			// with no owner or owned by this character are kept.
			var effectParams = status.Chara.GetComponentsInChildren<EffectParam>();
			if (effectParams != null)
			{
				foreach (var ep in effectParams)
				{
					if (ep.Cb == null)
					{
						continue;
					}
					if (ep.Cb == status.Chara)
					{
						continue;
					}
					EffectManager.Release(ep);
				}
			}
			status.Chara.SetActive(false);
			status.OnBoardTimer = 0.0f;
			status.IsOnBoard = true;
			// Copies the integer HP into the float field that Recover accumulates in.
			status.CharaHP = status.Chara._battleParamInfo.hp;
			status.Chara.transform.position = this.shipPos;
			// If the character being boarded is the selected one, selection moves to another
			// character.
			if (CharaManager.Current == status.Chara)
			{
				CharaManager.SelectNextChara();
			}

			if (BattleManager.Get().IsBattleSequence)
			{
				SeManager.PlaySE(Battle.Sound.SEBattleDef.SHIP_HANGER, false);
			}
		}

		public void GoOut(RecoverStatus status)
		{
			if (status == null)
			{
				return;
			}
			if (status.Chara == null)
			{
				return;
			}
			status.Chara.SetActive(true);
			// If every exit cell is taken, the first entry, grid X 5 and Z 1, is used anyway.
			Vector2 groundXZ = goOutPosTable[0];
			foreach (Vector2 tableXZ in goOutPosTable)
			{
				bool result = IsOnGround((int)tableXZ.x, (int)tableXZ.y, charaList);
				if (!result)
				{
					groundXZ = tableXZ;
					break;
				}
			}
			Vector3 outPos = GroundManager.GetPos((int)groundXZ.x, (int)groundXZ.y);
			status.Chara._moveInfo.ResetShipMoveTarget(outPos);
			status.Chara.SetExApper();
			status.Chara._charaMat.InitDirection(eDirectionType.LEFT);
			status.Chara._moveInfo.directionType = eDirectionType.LEFT;
			RotPosUtility.CharaTypeRotation(status.Chara._bodyTransform, eCharaType.PLAYER);
			status.OnBoardTimer = 0.0f;
			status.IsOnBoard = false;

			//回復アビリティ再計算
			List<CharaBehavior> list = CharaManager.Search(eCharaType.PLAYER, TagMove.Chara, TagStatus.Alive).Copy();
			list.ForEach(chr => { chr._battleParamInfo.abilityData.ExecActiveBonus(); });
			// The launched character becomes selected only when nothing is selected.
			if (CharaManager.Current == null)
			{
				CharaManager.SelectChara(status.Chara);
			}
		}

		void dockUpdate()
		{
			foreach (RecoverStatus status in dockList)
			{
				if (status.IsOnBoard)
				{
					Recover(status);
				}
			}

			// Boarding candidates: alive, with no skill or mind request, not blocked by a pause or
			// an NG state, and not already on board.
			var list = new List<RecoverStatus>();
			foreach (RecoverStatus status in charaList)
			{
				if (status.Chara._battleParamInfo.hp <= 0)
				{
					continue;
				}
				if (status.Chara._charaParamInfo.skillRequest)
						{ 
					continue;
				}
				if (status.Chara._charaParamInfo.mindRequest)
						{ 
					continue;
				}
				// These checks do not depend on the character, so any pause stops every
				// character's boarding timer for this frame.
				if (BattleManager.Get().IsSkillPause)
				{
					continue;
				}
				if (BattleManager.Get().IsGamePause)
				{
					continue;
				}
				if (InterfaceManager.Get() && InterfaceManager.Get().ContinueSkillStop())
				{
					continue;
				}
				if (status.Chara._charaParamInfo.IsNgState())
				{
					continue;
				}
				if (!status.IsOnBoard)
				{
					int charaGridX = GroundManager.GetGroundX(status.Chara.transform.position);
					int moveGridX = GroundManager.GetGroundX(status.Chara._moveInfo.moveTarget);
					// The timer runs only while both the character's grid column and its move
					// target's column are 6 or more; leaving the zone resets it to zero.
					if (charaGridX >= 6 &&
					    moveGridX >= 6)
					{
						// Dividing by timeScale counts real time, so at timeScale 0.5 and
						// deltaTime 0.01 the timer gains 0.02.
						status.OnBoardTimer += Time.deltaTime / Time.timeScale;
					}
					else
					{
						status.OnBoardTimer = 0.0f;
					}
					if (status.OnBoardTimer >= onBoardTime)
					{
						list.Add(status);
					}
				}
			}
			foreach (RecoverStatus status in list)
			{
				if (status.Chara._battleParamInfo.hp <= 0)
				{
					continue;
				}
				// Each boarding adds one to the mission ship-recovery count.
				MissionDataManager.Inst.ShipRecoveryCount++;
				Dock(status);
				OnBoard(status);
			}
			int curUnit = countUnit(charaList);
			int dockCount = dockList.Count;
			var leaveStatusList = new List<RecoverStatus>();
			// Launch pass: while fielded units stay under five, docked characters at max HP or
			// whose icon was pushed are queued, each counted as fielded. With 4 fielded and two
			// full, only the earlier one leaves.
			foreach (RecoverStatus status in dockList)
			{
				if (curUnit >= battleMax)
				{
					break;
				}
				if (dockCount <= 0)
				{
					break;
				}
				if (status.IsOnBoard)
				{
					if (status.IsMax || status.Icon.IsPush)
					{
						leaveStatusList.Add(status);
						curUnit++;
						dockCount--;
					}
				}
			}
			// Pushed characters are selected before launching, so GoOut's own selection only
			// applies to those launched for being at full HP.
			foreach (RecoverStatus status in leaveStatusList)
			{
				if (status.Icon.IsPush)
				{
					CharaManager.SelectChara(status.Chara);
				}
			}
			// IsPush is cleared on every docked entry, including those about to leave, since Leave
			// has not run yet.
			foreach (RecoverStatus status in dockList)
			{
				status.Icon.IsPush = false;
			}

			foreach (RecoverStatus subStatus in leaveStatusList)
			{
				RecoverStatus status = Leave(subStatus);
				GoOut(status);
			}
			// dockCount now equals what remains docked; anything past two is launched oldest
			// first, so three remaining launches one.
			if (dockCount > hangerMax)
			{
				for (int i = 0; i < dockCount - hangerMax; i++)
				{
					RecoverStatus pop = LeavePop();
					if (pop != null)
					{
						GoOut(pop);
					}
				}
			}
		}

		public void Recover(RecoverStatus status, float ratio = 1.0f)
		{
			// No healing outside battle mode or when timeScale is below 0.1.
			if (EnemyManager.Get().IsBattleMode == false)
			{
				return;
			}
			if (Time.timeScale < 0.1f)
			{
				return;
			}
			if (status == null)
			{
				return;
			}
			if (status.Chara == null)
			{
				return;
			}
			if (status.Chara._battleParamInfo.hp <= 0)
			{
				return;
			}
			// With recoverFrame 2 at 60 fps, each frame adds 2 × (1/60) × 30 = 1 HP, giving 60 HP
			// per second, the same as at 30 fps.
			float recover = recoverFrame * Time.deltaTime * targetFrameRate * ratio;
			status.CharaHP += recover;
			// The float keeps fractions between frames; CharaHP 10.5 stores hp 10, and both are
			// clamped to hpMax.
			status.Chara._battleParamInfo.hp = (int)status.CharaHP;
			if (status.Chara._battleParamInfo.hp >= status.Chara._battleParamInfo.hpMax)
			{
				status.Chara._battleParamInfo.hp = status.Chara._battleParamInfo.hpMax;
				status.CharaHP = status.Chara._battleParamInfo.hpMax;
			}
		}

		#endregion その他パブリックメソッド

		#region その他プライベートメソッド

		int countUnit(RecoverStatus[] charaList)
		{
			int count = 0;
			foreach (RecoverStatus status in charaList)
			{
				// Counts characters who are on the field, that is, neither docked nor dead.
				if (!status.IsOnBoard && !status.IsDead)
				{
					count++;
				}
			}
			return count;
		}

		#endregion その他プライベートメソッド

		#region 必殺技アイコン
		/// <summary>必殺技のアイコンハンドラー</summary>
		private BattleShipActionInterface battleShipActionInterface;
		/// <summary>船の必殺技の表示をおこなう</summary>
		public void ShowBattleShipAttackBtn(bool _isActive)
		{
			if (this.battleShipActionInterface != null)
			{
				this.battleShipActionInterface.ShowBattleShipAttackBtn(_isActive);
			}
		}
		public void LoadShowBattleShipAttackIcon(int bid, CharaBehavior cb)
		{
			if (this.battleShipActionInterface != null)
			{
				this.battleShipActionInterface.LoadShowBattleShipAttackIcon(bid, cb);
			}
		}
		/// <summary>対象のキャラクターを設定する</summary>
		public void SetBattleShipCharaBehavior(CharaBehavior cb)
		{
			if (this.battleShipActionInterface != null)
			{
				this.battleShipActionInterface.SetBattleShipCharaBehavior(cb);
			}
		}
		/// <summary>アイコン有効フラグと必殺技ゲージの設定をする</summary>
		public void BattleShipAttackBtnEnable(bool _enable)
		{
			if (this.battleShipActionInterface != null)
			{
				this.battleShipActionInterface.BattleShipAttackBtnEnable(_enable);
			}
		}
		public void BattleShipAttackBtnUpdate()
		{
			if (this.battleShipActionInterface != null)
			{
				this.battleShipActionInterface.Update();
			}
		}
		public void SetActiveBattleShipIcon( bool _active )
		{
			if( this.battleShipActionInterface != null )
			{
				this.battleShipActionInterface.SetActiveIcon( _active );
			}
		}

		#endregion

		#region 座標
		/// <summary>キャラクターがいる地点かどうか</summary>
		public static bool IsOnGround(int gridX, int gridZ, RecoverStatus[] charaList)
		{
			// A Z outside the ground depth returns false, as if the cell were free.
			if (gridZ < 0 || gridZ >= GroundManager.groundDepth)
			{
				return false;
			}
			foreach (RecoverStatus status in charaList)
			{
				int charaGridX = GroundManager.GetGroundX(status.Chara.transform.position);
				int charaGridZ = GroundManager.GetGroundZ(status.Chara.transform.position.z);
				if (gridX == charaGridX && gridZ == charaGridZ)
				{
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
