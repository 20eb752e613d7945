/*
 * Tracks recovery state for the player's non-ship characters in a battle and routes ship UI calls
 * through a ShipHanger. Set rebuilds everything: it takes the last player character with ship move
 * type as the ship, makes a RecoverStatus for every other player character, passes these to the
 * hanger, and docks and boards statuses past the battle unit count. Update drives the hanger each
 * frame once a ship is known, and Dispose releases the statuses and the hanger.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace BattleShip
{
	public class BattleShipRecover : IDisposable
	{
		#region member
		public const float OnBoardRangeOffset = 1.8f;

		private CharaBehavior battleShip;
		private float recoverFrame;

		private List<RecoverStatus> charaStatusList = new List<RecoverStatus>();
		/// <summary>
		/// Statuses at an index below this count stay on the field when Set runs; later ones start
		/// docked and on board.
		/// </summary>
		private readonly int battleUnitNum = 0;
		private readonly int reservUnitNum = 0;
		private readonly Vector2[] goOutPosTable = new Vector2[]
		{ 
			new Vector2(5f, 1f),
			new Vector2(5f, 2f),
			new Vector2(5f, 0f),
			new Vector2(5f, 3f)
		};
		private List<CharaBehavior> allChara;
		private ShipHanger hanger;


		#endregion member

		public BattleShipRecover(int battleNum, int reserveNum)
		{
			battleUnitNum = battleNum;
			reservUnitNum = reserveNum;
		}

		public ShipHanger Hanger
		{ get { return hanger; } }

		public void Dispose()
		{
			this.battleShip = null;
			this.allChara = null;
			foreach (var a in this.charaStatusList)
			{
				a.Dispose();
			}
			this.charaStatusList.Clear();
			if (this.hanger != null)
			{
				this.hanger.Dispose();
				this.hanger = null;
			}
		}

		public void Set(
			List<CharaBehavior> allChara,
			float recoverFrame,
			SSvUnitParty party,
			bool isContinue)
		{
			// Clears earlier statuses and the hanger first, so calling Set again does not add
			// duplicate entries.
			Dispose();

			Transform iconRoot = InterfaceManager.Get()._transformIndicator;

			this.hanger = new ShipHanger(iconRoot);
			this.allChara = allChara;
			this.recoverFrame = recoverFrame;
			allChara.ForEach(chara =>
			{
				if (chara._charaParamInfo.IsPlayerChara)
				{
					if (chara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
					{
						this.battleShip = chara;
					}
					else
					{
						this.charaStatusList.Add(new RecoverStatus(chara));
					}
				}
			});
			// Needs a player ship character in allChara, since its transform is read here.
			hanger.SetInfo(this.charaStatusList.ToArray(), this.recoverFrame, battleShip.transform);
			// 戦艦攻撃ボタン
			if (!isContinue)
			{
				// A fresh start loads the attack icon from party.cap.bid, while a continue only
				// passes the ship to the hanger.
				hanger.LoadShowBattleShipAttackIcon(party.cap.bid, this.battleShip);
			}
			else
			{
				hanger.SetBattleShipCharaBehavior(this.battleShip);
			}

			for (int i = 0; i < charaStatusList.Count; i++)
			{
				var status = charaStatusList[i];
				status.SetIcon(iconRoot);
				// With battleUnitNum 3 and five statuses, indexes 3 and 4 are docked and boarded,
				// in allChara order.
				if (i>=battleUnitNum)
				{
					this.hanger.Dock(status);
					this.hanger.OnBoard(status);
				}
			}
		}

		public void SetHPFull()
		{
			if (charaStatusList == null)
			{
				return;
			}

			foreach (var a in charaStatusList)
			{
				// Only characters currently on board are refilled to hpMax.
				if (a.IsOnBoard)
				{
					a.CharaHP = a.Chara._battleParamInfo.hpMax;
				}
			}
		}

		public RecoverStatus GetRecoverStatus(CharaBehavior chara)
		{
			foreach (var a in charaStatusList)
			{
				if (a.Chara == chara)
				{
					return a;
				}
			}
			// Returns null for any character without a status, such as the ship or an enemy.
			return null;
		}

		public void ShowBattleShipAttackBtn(bool _show)
		{
			if (hanger != null)
			{
				this.hanger.ShowBattleShipAttackBtn( _show );
			}
		}

		public void BattleShipAttackBtnEnable(bool _enable)
		{
			if (hanger != null)
			{
				this.hanger.BattleShipAttackBtnEnable( _enable );
			}
		}

		public void SetActiveBattleShipIcon( bool _active )
		{
			if( this.hanger != null )
			{
				this.hanger.SetActiveBattleShipIcon( _active );
			}
		}

		public void OnGUI()
		{
			return;
		}

		public void Update()
		{
			// たまに例外発生するので・・・
			if (battleShip == null)
			{
				return;
			}
			if (this.hanger != null)
			{
				this.hanger.BattleShipAttackBtnUpdate();
				this.hanger.Update();
			}
			return;
		}

		public static bool isOnRecoverArea(CharaBehavior chara, bool checkShipArea = true)
		{
			int gx = GroundManager.GetGroundX(chara.transform.position);

			// With frontLine 2 and checkShipArea true, gx 5 gives true, while gx 6 and gx 1 give
			// false.
			if (gx >= GroundManager.frontLine)
			{
				// 戦艦行より前か?
				if (checkShipArea)
				{
					return gx < 6;
				}
				return true;
			}
			return false;
		}

		public static bool isOnBoardCondition(CharaBehavior chara)
		{
			eBehaviorMode behavior = chara.GetBehaviorMode();
			// Boarding is refused in these modes, including MAX; any other mode allows it.
			if (behavior == eBehaviorMode.exAppearRight ||
				behavior == eBehaviorMode.exResult ||
				behavior == eBehaviorMode.exRunAway ||
				behavior == eBehaviorMode.exAppear ||
				behavior == eBehaviorMode.exWait ||
				behavior == eBehaviorMode.exShipAppear ||
				behavior == eBehaviorMode.MAX)
			{
				return false;
			}
			return true;
		}
	};
}
