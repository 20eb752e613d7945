/*
 * Holds the state of the energy combine page: gold, the energy inventory, the six role rows, and
 * the chosen recipe and count. SetEnergy rebuilds every row from the recipe table and the
 * inventory. SetSelectEnergy must come before RequestCombineExec, which sends the chosen recipe id
 * and count. On success, the response handler updates the player's gold and item counts locally,
 * rebuilds the rows from the updated data, and then runs the caller's callback once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace EvolveMenu
{
	/// <summary>
	/// 属性強化メニューページのデータモデル
	/// </summary>
	public class EnergyMenuDataModel : ConnectBase
	{
		public const int RoleMax = 3;
		/// <summary>
		/// The chosen count is kept within 1 to this value by the plus and minus methods.
		/// </summary>
		private const int selectEnergyMax = 99;

		//コールバック関係
		private Action combineExecFunc = null;

		//プロパティ---------------------
		public int						Gold						{ get; private set; }
		public List<SSvInventory>		EnergyList					{ get; private set; }
		public List<CombineRole>		CombineRoleList				{ get; private set; }
		public SSvCombineEnergyBaseData	SelectEnergyBase			{ get; private set; }
		public int						SelectEnergyNum				{ get; private set; }

		//メソッド---------------------
		/// <summary>
		/// エネルギーデータセット
		/// </summary>
		public void SetEnergy(SSvCombineEnergyBaseData[] energyBaseList, List<SSvInventory> energyList, int gold)
		{
			Gold = gold;
			EnergyList = energyList;

			CombineRoleList = new List<CombineRole>();
			// The rows are added in this list order while their role values run 0, 2, 1, 3, 4, 5,
			// so position and role differ. Views match rows by role, not by index.
			CombineRoleList.Add(new CombineRole(0, Localization.Get("UNIT_EVOLVE_ELEMENT_TITLE_ATK"), 501, 502, 503, energyBaseList, energyList));
			CombineRoleList.Add(new CombineRole(2, Localization.Get("UNIT_EVOLVE_ELEMENT_TITLE_DEF"), 504, 505, 506, energyBaseList, energyList));
			CombineRoleList.Add(new CombineRole(1, Localization.Get("UNIT_EVOLVE_ELEMENT_TITLE_SHT"), 507, 508, 509, energyBaseList, energyList));
			CombineRoleList.Add(new CombineRole(3, Localization.Get("UNIT_EVOLVE_ELEMENT_TITLE_FTR"), 510, 511, 512, energyBaseList, energyList));
			CombineRoleList.Add(new CombineRole(4, Localization.Get("UNIT_EVOLVE_ELEMENT_TITLE_BLS"), 513, 514, 515, energyBaseList, energyList));
			CombineRoleList.Add(new CombineRole(5, Localization.Get("UNIT_EVOLVE_ELEMENT_TITLE_ALL"), 516, 517, 518, energyBaseList, energyList));
		}

		/// <summary>
		/// 選択したエネルギーをセット
		/// </summary>
		public void SetSelectEnergy(SSvCombineEnergyBaseData energyBase)
		{
			SelectEnergyBase = energyBase;
			// Choosing a recipe always resets the count to 1.
			SelectEnergyNum = 1;
		}

		/// <summary>
		/// 選択エネルギー数 インクリメント
		/// </summary>
		public void SelectEnergyNumPlus()
		{
			SelectEnergyNum++;
			if(SelectEnergyNum > selectEnergyMax)
			{
				SelectEnergyNum = selectEnergyMax;
			}
		}

		/// <summary>
		/// 選択エネルギー数 デクリメント
		/// </summary>
		public void SelectEnergyNumMinus()
		{
			SelectEnergyNum--;
			if(SelectEnergyNum < 1)
			{
				SelectEnergyNum = 1;
			}
		}

		/// <summary>
		/// エネルギー生成通信
		/// </summary>
		public bool RequestCombineExec(Action func)
		{
			// The callback is stored only if Request accepted the call. If the server reply fails,
			// callbackCombineExec does nothing and the callback is not run.
			bool result = Request(GameCardCombineEnergyExecRequest.Create(SelectEnergyBase.id, SelectEnergyNum), callbackCombineExec);
			if(result)
			{
				//コールバック関数の登録
				combineExecFunc = func;
			}
			return result;
		}
		//エネルギー生成通信結果
		private void callbackCombineExec(bool success, ServerWebResponse response)
		{
			if(success)
			{
				// The gold comes from the response, but the item changes are worked out from the
				// current selection. Example: m_num=3 and a count of 4 take 12 of m_type and add 4
				// of g_type.
				GameCardCombineEnergyExecResponse res = response as GameCardCombineEnergyExecResponse;

				//所持ゴールド
				UserInfo.Inst.Gold -= res.gold;
				//所持エネルギー
				var costNum = SelectEnergyBase.m_num * SelectEnergyNum;
				var genNum = SelectEnergyNum;
				UserInfo.Inst.AddItemCount(SelectEnergyBase.m_type, -costNum);
				UserInfo.Inst.AddItemCount(SelectEnergyBase.g_type, genNum);
				//エネルギー最新化
				SetEnergy(DataContext.combine_energy, UserInfo.Inst.EnergyList, UserInfo.Inst.Gold);

				//コールバック
				if(combineExecFunc != null)
				{
					// Cleared after the call so a later reply cannot run the same callback again.
					combineExecFunc();
					combineExecFunc = null;
				}
			}
		}

		//----プレイヤーエネルギー強化クラス----
		public class CombineRole
		{
			/// <summary>
			/// Each row tracks one three-grade chain. Counts are 0 for items missing from the
			/// inventory or when the list is null. GradeUP1 is the recipe from low to middle and
			/// GradeUP2 from middle to high; each is null when the table has no matching pair.
			/// </summary>
			public CombineRole(int role, string title, int lowID, int midID, int highID, SSvCombineEnergyBaseData[] combineBase, List<SSvInventory> energyList)
			{
				Role = role;
				Title = title;
				LowID = lowID;
				MidID = midID;
				HighID = highID;
				LowNum = 0;
				MidNum = 0;
				HighNum = 0;
				if(energyList != null)
				{
					SSvInventory invenLow = energyList.Find(t=> t.id == LowID);
					if(invenLow != null)LowNum = invenLow.num;
					SSvInventory invenMid = energyList.Find(t=> t.id == MidID);
					if(invenMid != null)MidNum = invenMid.num;
					SSvInventory invenHigh = energyList.Find(t=> t.id == HighID);
					if(invenHigh != null)HighNum = invenHigh.num;
				}

				GradeUP1 = Array.Find(combineBase, t=> { if(t.m_type == LowID && t.g_type == MidID)return true; return false; });
				GradeUP2 = Array.Find(combineBase, t=> { if(t.m_type == MidID && t.g_type == HighID)return true; return false; });
			}

			//----プロパティ----
			public int Role						{ get; private set; }
			public string Title					{ get; private set; }
			public int LowID					{ get; private set; }
			public int MidID					{ get; private set; }
			public int HighID					{ get; private set; }
			public int LowNum					{ get; private set; }
			public int MidNum					{ get; private set; }
			public int HighNum					{ get; private set; }

			public SSvCombineEnergyBaseData GradeUP1	{ get; private set; }
			public SSvCombineEnergyBaseData GradeUP2	{ get; private set; }

		}

	}
}
