/*
 * Holds the card chosen for evolution with its evolve, cost and unit data, and sends the evolve
 * request. SetBaseData must be called first. RequestEvolveExec then stores a callback, and
 * callbackEvolveExec invokes it once with the server's results after updating the player's gold
 * and items.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Heaven_Script = global::Heaven;

namespace EvolveMenu {
	public class EvolveMenuDataModel : ConnectBase	
	{
		public bool NewFlag { get; set; }

		public bool PilotChipSkinNewFlag { get; set; }

		public SSvCard BaseCard { get; private set; }

		public SSvCombineEvolveBaseData EvolveBaseData { get; private set; }

		public SSvCombineEvolveCostBaseData CostBaseData { get; private set; }
		
		public SSvUnitBaseData BeforeUnitBase { get; private set; }
		
		public SSvUnitBaseData AfterUnitBase { get; private set; }
		
		public List<SSvInventory> EnergyList { get; private set; }

		public int Gold{ get; private set; }

		public void SetBaseData(SSvCard baseCard, List<SSvInventory> energyList, int gold)
		{
			BaseCard = baseCard;
			EnergyList = energyList;
			Gold = gold;
			
			// The card's bid selects the evolve data; its e_type picks the cost, id the current
			// unit and e_id the resulting unit.
			this.EvolveBaseData = DataContext.GetCombineEvolveBaseData(baseCard.bid);
			this.CostBaseData = DataContext.GetCombineEvolveCostData(this.EvolveBaseData.e_type);

			BeforeUnitBase = DataContext.GetUnitBaseData(EvolveBaseData.id);
			AfterUnitBase = DataContext.GetUnitBaseData(EvolveBaseData.e_id);
		}

		public delegate void EvolveExecFunc(int gold, int afterUnitID, int is_pickup);
		private EvolveExecFunc evolveExecFunc;
		public bool RequestEvolveExec(EvolveExecFunc func, Action on_failed)
		{
			// Without base data this returns false and does not call on_failed.
			if (BaseCard == null || EvolveBaseData == null)
			{
				return false;
			}
			var exec = Request(GameCardCombineEvolveExecRequest.Create(BaseCard.uniq_id), callbackEvolveExec);
			if (exec)
			{
				evolveExecFunc = func;
			}
			else if (on_failed != null)
			{
				on_failed();
			}
			return exec;
		}
		
		private void callbackEvolveExec(bool success,ServerWebResponse response)
		{
			if (success)
			{
				var res = (GameCardCombineEvolveExecResponse)response;
				
				// res.gold is subtracted, so it is the amount spent; with 1000 gold and a res.gold
				// of 300, the player is left with 700.
				UserInfo.Inst.Gold = UserInfo.Inst.Gold - res.gold;
				
				this.Gold = UserInfo.Inst.Gold;
				
				if (res.list != null)
				{
					for(int i = 0; i < res.list.Length; i++)
					{
						if (res.list[i] != null)
						{
							UserInfo.Inst.SetItemCount(res.list[i].id, res.list[i].num);
						}
					}
				}
				this.EnergyList = UserInfo.Inst.EnergyList;
				
				// The card now refers to the evolved unit, so BeforeUnitBase and AfterUnitBase no
				// longer match it until SetBaseData runs again.
				this.BaseCard.bid = EvolveBaseData.e_id;

				if (res.evolve_flg == 1)
				{
					LoginContext.m_awakeLoginFlag = true;
				}

				PilotChipSkinNewFlag = (res.is_new_ps == 1);

				// The third argument is res.gg_id, which the controller uses to decide on the
				// gasha follow-up; the stored callback is cleared so it fires only once.
				if (evolveExecFunc != null)
				{
					evolveExecFunc(res.gold, EvolveBaseData.e_id, res.gg_id);
					evolveExecFunc = null;
				}
			}
		}
	}
}
