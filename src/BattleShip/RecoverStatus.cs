/*
 * Tracks one character's recovery aboard ship, keeping its HP at construction, a boarding timer
 * and flag, and an icon that Dispose releases.
 */
using UnityEngine;

namespace BattleShip
{
	public class RecoverStatus : System.IDisposable
	{
		public CharaBehavior Chara;
		public bool IsOnBoard;  // 出現タイミングか
		public float OnBoardTimer;	// 出現までの時間
		public float CharaHP;
		public ShipBoardIcon Icon;	// 乗船アイコン

		public RecoverStatus(CharaBehavior chara)
		{
			this.Chara = chara;
			this.IsOnBoard = false;
			this.OnBoardTimer = 0.0f;
			// A snapshot taken at construction; IsMax and IsDead read live HP instead.
			this.CharaHP = chara._battleParamInfo.hp;
			this.Icon = null;
		}

		// 回復済みか
		public bool IsMax
		{
			get
			{
				// Once Chara is null, for example after Dispose, the status reports neither full
				// nor dead.
				if(Chara == null) return false;
				if(Chara._battleParamInfo.hp >= Chara._battleParamInfo.hpMax) return true;
				return false;
			}
		}

		// 戦死
		public bool IsDead
		{
			get
			{
				if(Chara == null) return false;
				if(Chara._battleParamInfo.hp <= 0) return true;
				return false;
			}
		}
		
		// アイコンをつける
		public void SetIcon(Transform parent)
		{
			Icon = new ShipBoardIcon();
			Icon.Initialize(Chara._battleParamInfo.cid, Chara._battleParamInfo.pilot_chip_id, parent);
		}

		public void Dispose()
		{
			Chara = null;
			// Icon stays null until SetIcon runs.
			if(Icon != null) Icon.Dispose();
		}
	}
}
