/*
 * Fills the evolve confirmation window for one card. It shows before and after unit icons,
 * rarities and levels, up to four energy costs against owned inventory, and gold needed against
 * gold held. Each shortfall turns its label red and adds a phrase to a warning line; the caller's
 * gray-out flag is cleared only when nothing is lacking. SetButton then rebuilds the stop and
 * execute buttons, disabling execute when asked.
 */
using System;
using System.Collections.Generic;
using Heaven;
using UnityEngine;

namespace EvolveMenu
{
	[Serializable]
	public class EvolveMenuViewWinParam
	{
		[Serializable]
		public class EnergyWin
		{
			public UITexture EnergyIcon;

			public UILabel NeedNum;
		}

		public const int NeedEnerygMax = 4;

		public UITexture BeforeIcon;

		public UITexture AfterIcon;

		public UITexture BeforeRarity;

		public UITexture AfterRarity;

		public UILabel BeforeLV;

		public UILabel AfterLV;

		/// <summary>
		/// Set indexes slots 0 to 3, so the list needs at least four entries; a null entry is
		/// skipped.
		/// </summary>
		public List<EvolveMenuViewWinParam.EnergyWin> NeedEnergyList;

		public UILabel WarningText;

		public UILabel NeedGold;

		public UILabel Gold;

		public Transform Stop;

		public Transform Exec;

		private CommonButton stopButton;

		private CommonButton execButton;

		/// <summary>
		/// Level the card must reach, keyed by the unevolved unit's rarity; for unlisted rarities
		/// no level check happens and maxLv stays 1.
		/// </summary>
		private Dictionary<int, int> rarityToMaxLV = new Dictionary<int, int>
		{

			{
				7,
				40
			},

			{
				8,
				45
			},

			{
				9,
				50
			},

			{
				10,
				55
			}
		};

		public void Set(SSvCard card, SSvCombineEvolveBaseData combineBase, SSvCombineEvolveCostBaseData costBase, List<SSvInventory> energyList, int gold, ref bool grayOutExecBtn)
		{
			// Either null argument returns before any widget changes, leaving grayOutExecBtn
			// untouched.
			if (card == null)
			{
				return;
			}
			if (combineBase == null)
			{
				return;
			}
			bool lackLevel = false;
			bool lackEnergy = false;
			bool lackGold = false;
			TextureLoader.SetID(this.BeforeIcon, TextureUtil.Path.UNIT_ICON, combineBase.id, null, false);
			TextureLoader.SetID(this.AfterIcon, TextureUtil.Path.UNIT_ICON, combineBase.e_id, null, false);
			SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(combineBase.id, false);
			SSvUnitBaseData evolvedBaseData = DataContext.GetUnitBaseData(combineBase.e_id, false);
			TextureLoader.SetID(this.BeforeRarity, TextureUtil.Path.RARE_ICON, unitBaseData.rarity, null, false);
			TextureLoader.SetID(this.AfterRarity, TextureUtil.Path.RARE_ICON, evolvedBaseData.rarity, null, false);
			this.BeforeLV.text = "Lv. " + card.lv;
			// Example: rarity 8 and card level 40 give maxLv 45, a red before label, lackLevel set
			// and an after label of "Lv. 45"; at level 45 or above nothing turns red.
			int maxLv = 1;
			if (this.rarityToMaxLV.ContainsKey(unitBaseData.rarity))
			{
				maxLv = this.rarityToMaxLV[unitBaseData.rarity];
				if (card.lv < maxLv)
				{
					this.BeforeLV.color = Color.red;
					lackLevel = true;
				}
			}
			if (evolvedBaseData.rarity == 5)
			{
				this.AfterLV.text = "Lv. " + 1.ToString();
			}
			else
			{
				this.AfterLV.text = "Lv. " + maxLv;
			}
			int[] energyTypes = new int[]
			{
				costBase.m1_type,
				costBase.m2_type,
				costBase.m3_type,
				costBase.m4_type
			};
			int[] energyNums = new int[]
			{
				costBase.m1_num,
				costBase.m2_num,
				costBase.m3_num,
				costBase.m4_num
			};
			for (int i = 0; i < 4; i++)
			{
				EvolveMenuViewWinParam.EnergyWin energyWin = this.NeedEnergyList[i];
				if (energyWin != null)
				{
					int energyType = energyTypes[i];
					int needNum = energyNums[i];
					int ownNum = 0;
					if (energyList != null)
					{
						// The owned count comes from the first inventory entry whose id equals the
						// slot's energy type; if none is found it stays 0.
						SSvInventory inventory = energyList.Find((SSvInventory t) => t.id == energyType);
						if (inventory != null)
						{
							ownNum = inventory.num;
						}
					}
					TextureLoader.SetID(energyWin.EnergyIcon, TextureUtil.Path.ITEM_ICON, energyType, null, false);
					// Reset to white first so a reused slot loses an earlier red.
					energyWin.NeedNum.color = Color.white;
					// A need of zero or less marks an unused slot: it shows a placeholder and
					// never counts as lacking.
					if (needNum <= 0)
					{
						energyWin.NeedNum.text = "－/－";
					}
					else
					{
						energyWin.NeedNum.text = string.Format("{0}/{1}", ownNum, needNum);
						// Example: owning 3 of a needed 5 shows "3/5" in red and sets lackEnergy.
						if (needNum > ownNum)
						{
							energyWin.NeedNum.color = Color.red;
							lackEnergy = true;
						}
					}
				}
			}
			this.NeedGold.text = costBase.gold.ToString();
			// The held-gold label is optional; the needed-gold label and the shortfall check work
			// without it.
			if (this.Gold != null)
			{
				this.Gold.text = gold.ToString();
				this.Gold.color = Color.white;
			}
			this.NeedGold.color = Color.white;
			if (costBase.gold > gold)
			{
				this.NeedGold.color = Color.red;
				if (this.Gold != null)
				{
					this.Gold.color = Color.red;
				}
				lackGold = true;
			}
			// Phrases are joined by the separator only between items that are present, then the
			// lack suffix is appended once. Example: lacking level and gold gives WARN_LV,
			// separator, WARN_GOLD, WARN_LACK.
			string warning = string.Empty;
			if (lackLevel)
			{
				warning += Localization.Get("UNIT_EVOLVE_WARN_LV");
			}
			if (lackEnergy)
			{
				if (lackLevel)
				{
					warning += "、";
				}
				warning += Localization.Get("UNIT_EVOLVE_WARN_ENERGY");
			}
			if (lackGold)
			{
				if (lackLevel || lackEnergy)
				{
					warning += "、";
				}
				warning += Localization.Get("UNIT_EVOLVE_WARN_GOLD");
			}
			if (lackLevel || lackGold || lackEnergy)
			{
				warning += Localization.Get("UNIT_EVOLVE_WARN_LACK");
			}
			this.WarningText.text = warning;
			this.WarningText.gameObject.SetActive(true);
			// Only an empty warning hides the line and clears grayOutExecBtn; otherwise the flag
			// keeps whatever value the caller passed in.
			if (warning == string.Empty)
			{
				this.WarningText.gameObject.SetActive(false);
				grayOutExecBtn = false;
			}
		}

		public void SetButton(UIEventListener.VoidDelegate stop, UIEventListener.VoidDelegate exec, bool grayOutExec)
		{
			// Earlier buttons are destroyed first, so repeated calls replace them instead of
			// stacking new ones.
			if (this.stopButton != null)
			{
				UnityEngine.Object.Destroy(this.stopButton.gameObject);
				this.stopButton = null;
			}
			this.stopButton = CommonButton.Create(ButtonColor.Red, Localization.Get("UNIT_EVOLVE_STOP_BUTTON"), delegate(GameObject go)
			{
				ToolLog.SetLogAction(LogActionDef.EVOLVE_UNIT_EXEC_CANCEL);
				SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
				stop(go);
			});
			this.stopButton.SetParent(this.Stop);
			if (this.execButton != null)
			{
				UnityEngine.Object.Destroy(this.execButton.gameObject);
				this.execButton = null;
			}
			this.execButton = CommonButton.Create(ButtonColor.Green, Localization.Get("UNIT_EVOLVE_EXEC_BUTTON"), delegate(GameObject go)
			{
				ToolLog.SetLogAction(LogActionDef.EVOLVE_UNIT_EXEC);
				SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
				exec(go);
			});
			this.execButton.SetParent(this.Exec);
			// Disabling the collider keeps taps from reaching the exec callback; the disabled
			// state and gray label change only its look.
			if (grayOutExec)
			{
				this.execButton.ButtonAccessor.GetComponent<Collider>().enabled = false;
				this.execButton.ButtonAccessor.state = UIButtonColor.State.Disabled;
				this.execButton.LabelAccesser.color = Color.gray;
			}
		}
	}
}
