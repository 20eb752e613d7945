/*
 * Confirmation popup for changing the parts fitted to a unit's numbered slots 1 to 5. It compares
 * the current layout with the proposed one, charges the gold of parts that are replaced or
 * removed, and shows both layouts with set-effect highlights and predicted stat bonuses. Open
 * instantiates the panel and Init fills it; Init then starts two chained prediction requests whose
 * results fill the stat view and enable the view toggle. Confirming calls SetRequest, which walks
 * the slots one server call at a time, updates the cached parts list, then passes the last
 * returned unit to the callback and closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RelyVpartsConfirmationtWin : MonoBehaviour
{
	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Vparts/Prefab/panel_vparts_rely_pop.prefab";
	private const string Group = "panel_vparts_rely_pop";

	private System.Action<SSvUnit> onFinished;

	[SerializeField]
	private WindowBase winBase;
	[SerializeField]
	private EquippedVPartsInfo equipInfo;
	[SerializeField]
	private UILabel gold;
	[SerializeField]
	private UILabel cost;
	[SerializeField]
	private UIEventListener changeEvent;
	[SerializeField]
	private UIEventListener changeInfoEvent;

	private RequestConnecter connecter = new RequestConnecter();

	/// <summary>
	/// Both maps are keyed by slot number. SetRequest visits only keys 1 to 5, and the parts view
	/// reads keys 1 up to the number of slot widgets.
	/// </summary>
	private Dictionary<int, SSvInventoryArenaParts> afterDir = null;
	private Dictionary<int, SSvInventoryArenaParts> beforeDir = null;

	/// <summary>
	/// Unit from the latest successful exec call. It stays null if no call succeeded or no slot
	/// changed, and that null is what onFinished then receives.
	/// </summary>
	private SSvUnit resUnit = null;
	private SSvUnit unit = null;

	public static void Open(SSvUnit unit, Dictionary<int, SSvInventoryArenaParts> beforeDir, Dictionary<int, SSvInventoryArenaParts> afterDir, System.Action<SSvUnit> onFinished)
	{
		var ins = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<RelyVpartsConfirmationtWin>();
		// Init runs before winBase.Open so labels and handlers are set when the window shows.
		ins.Init(unit, beforeDir, afterDir, onFinished);
		ins.winBase.Open(SECommonDef.NONE);
	}

	private void Init(SSvUnit unit, Dictionary<int, SSvInventoryArenaParts> beforeDir, Dictionary<int, SSvInventoryArenaParts> afterDir, System.Action<SSvUnit> onFinished)
	{
		this.unit = unit;
		this.afterDir = afterDir;
		this.beforeDir = beforeDir;
		this.onFinished = onFinished;

		gold.text = UserInfo.Inst.Gold.ToString();

		int cost = 0;

		// Charges the e_gold of each current part whose slot ends up empty or holding a different
		// uniq_id. Parts that appear only in afterDir cost nothing. Example: before {1: A costing
		// 100, 2: B costing 50} and after {1: A, 2: C} gives 50.
		foreach (var d in beforeDir)
		{
			if(afterDir.ContainsKey(d.Key) && d.Value.uniq_id == afterDir[d.Key].uniq_id)
			{
				continue;
			}
			cost += d.Value.e_gold;
		}

		this.cost.text = cost.ToString();

		winBase.CloseStart = () =>
		{
			// Once closing starts, the panel takes no more clicks.
			SystemFunction.DisableEvents(gameObject);
		};

		winBase.ClosedDelegate = (win) =>
		{
			UIManager.ClearGroup(Group);
		};

		// When gold is short, the confirm button is switched off and no click handler is attached,
		// so SetRequest cannot start.
		if (cost > UserInfo.Inst.Gold)
		{
			this.cost.color = Color.red;
			changeEvent.GetComponent<NGUIWidgetSwitch>().SetActive(false);
		}
		else
		{
			this.cost.color = Color.white;
			changeEvent.GetComponent<NGUIWidgetSwitch>().SetActive(true);
			changeEvent.onClick = (self) =>
			{
				SetRequest(0);
			};
		}
		
		equipInfo.SetupPartsInfo(unit, beforeDir, afterDir);

		// The parts view is already built above; the stat view waits for these predictions.
		GetPrediction(beforeDir, afterDir);
	}

	private void GetPrediction(Dictionary<int, SSvInventoryArenaParts> beforeDir, Dictionary<int, SSvInventoryArenaParts> afterDir)
	{
		var beforePartsList = new List<long>();
		foreach(var p in beforeDir)
		{
			// Only parts with a positive uniq_id are sent to the prediction.
			if(p.Value.uniq_id <= 0)
			{
				continue;
			}
			beforePartsList.Add(p.Value.uniq_id);
		}

		var afterPartsList = new List<long>();
		foreach (var p in afterDir)
		{
			if (p.Value.uniq_id <= 0)
				{
				continue;
			}

			afterPartsList.Add(p.Value.uniq_id);
		}

		// The after request is sent only from the before callback, so both results exist when
		// SetupParamInfo runs. An empty list yields null without a server call. The toggle handler
		// is attached only here, so the view cannot switch to stats before they are filled.
		connecter.RequestPrediction(unit.uid, beforePartsList.ToArray(), (beforeRes) =>
		{
			connecter.RequestPrediction(unit.uid, afterPartsList.ToArray(), (afterRes) =>
			{
				equipInfo.SetupParamInfo(unit, beforeRes, afterRes);
				changeInfoEvent.onClick = ChangeInfo;
			});
		});
	}

	private void SetRequest(int index)
	{
		// Index 0 to 4 maps to slot keys 1 to 5; past the last slot the run ends.
		if (index > 4)
		{
			if (onFinished != null)      onFinished(resUnit);
			winBase.Close();
			return;
		}

		var key = index + 1;
		if (afterDir.ContainsKey(key))
		{
			// Same part in both layouts: no request, and the next slot follows at once.
			if (beforeDir.ContainsKey(key) && beforeDir[key].uniq_id == afterDir[key].uniq_id)
			{
				SetRequest(++index);
			}
			else
			{
				// Fills or replaces the slot. The next slot is requested only from this callback,
				// so the calls go out strictly one after another.
				connecter.RequestChangeVParts(unit.uid, afterDir[key].uniq_id, key, 1, (success, resUnit) =>
				{
					if (success)
					{
						this.resUnit = resUnit;
					}

					// Mirrors the change in the cached parts list: the part leaving the slot loses
					// its unit. Here resUnit is the callback parameter, so the new part is tied to
					// a unit only after a successful call.
					if(beforeDir.ContainsKey(key))
					{
						var before = UserInfo.Inst.VPartsList.Find(t => t.uniq_id == beforeDir[key].uniq_id);
						if (before != null)
						{
							before.unit_bid = 0;
							before.unit_id = 0;
						}
					}

					var beforeParts = UserInfo.Inst.VPartsList.Find(t => t.uniq_id == afterDir[key].uniq_id);
					if (beforeParts != null && resUnit != null)
					{
						beforeParts.unit_bid = resUnit.bid;
						beforeParts.unit_id = resUnit.uid;
					}

					SetRequest(++index);
				});
			}
		}
		else if (beforeDir.ContainsKey(key))
		{
			// Slot emptied in the new layout: sends the old part with 0 as the last argument,
			// where the fill branch above sends 1.
			connecter.RequestChangeVParts(unit.uid, beforeDir[key].uniq_id, key, 0, (success, resUnit) =>
			{
				if (success)
				{
					this.resUnit = resUnit;
				}
				
				SetRequest(++index);

				var befeore = UserInfo.Inst.VPartsList.Find(t => t.uniq_id == beforeDir[key].uniq_id);
				if(befeore != null)
				{
					befeore.unit_bid = 0;
					befeore.unit_id = 0;
				}
			});
		}
		else
		{
			// Slot empty in both layouts.
			SetRequest(++index);
		}
	}

	private void ChangeInfo(GameObject go)
	{
		equipInfo.ChangeNextType();
	}

	/// <summary>
	/// Wraps the window's two server calls on top of ConnectBase.Request.
	/// </summary>
	public class RequestConnecter : ConnectBase
	{
		public void RequestChangeVParts(long uniqID, long partsUid, int equip, int slot, System.Action<bool, SSvUnit> onFinish)
		{
			Request(GameUnitSetArenaPartsExecRequest.Create(uniqID, partsUid, equip, slot), (success, res) =>
			{
				// On success, the player's gold is replaced by the server's value and the updated
				// unit is forwarded. On failure, onFinish gets false and null.
				SSvUnit unit = null;
				if (success)
				{
					var updateRes = (GameUnitSetArenaPartsExecResponse)res;

					UserInfo.Inst.Gold = updateRes.gold;

					unit = updateRes.unit;
				}

				if(onFinish != null)
				{
					onFinish(success, unit);
				}
			}, true);
		}

		public void RequestPrediction(long uniqID, long[] partsUid, System.Action<GameUnitSetArenaPartsSelectResponse> onFinish)
		{
			// No parts means no request: onFinish gets null, which the stat view shows as no
			// bonus.
			if(partsUid == null || partsUid.Length == 0)
			{
				if (onFinish != null)
				{
					onFinish(null);
				}
				return;
			}
			Request(GameUnitSetArenaPartsSelectRequest.Create(uniqID, partsUid), (success, res) =>
			{
				// onFinish is called only when the request succeeds.
				if(success)
				{
					var setArenaPartsSelectResponse = res as GameUnitSetArenaPartsSelectResponse;

					if(onFinish != null)
					{
						onFinish(setArenaPartsSelectResponse);
					}
				}
			}, true);
		}
	}

	/// <summary>
	/// Groups parts by attribute type and set level for the set-effect tables.
	/// </summary>
	public class CustomKey : IEquatable<CustomKey>
	{
		public int attr;
		public int setLV;

		public CustomKey(int attr, int setLV)
		{
			this.attr = attr;
			this.setLV = setLV;
		}

		public override bool Equals(object key)
		{
			if (key == null || this.GetType() != key.GetType())
			{
				return false;
			}

			return this.Equals((CustomKey)key);
		}

		public bool Equals(CustomKey k)
		{
			if (k == null)
			{
				return false;
			}

			return this.attr == k.attr && this.setLV == k.setLV;
		}

		public override int GetHashCode()
		{
			// The hash uses attr alone. Keys that are equal under Equals share attr, so hashing
			// stays consistent, and keys that differ only in setLV still stay distinct.
			return attr;
		}
	}

	[System.Serializable]
	public class VPartsInfo
	{
		public GameObject onObj;
		public GameObject offObj;
		public UILabel attrType;
		public GameObject[] star;
		public UILabel lv;

		[HideInInspector]
		public long uniqID = 0;

		public void Setup(SSvInventoryArenaParts parts, bool setEffect)
		{
			// A null part shows the empty-slot object and resets uniqID to 0, the value the
			// changed-slot hint compares against.
			if (parts == null)
			{
				uniqID = 0;

				offObj.SetActive(true);
				onObj.SetActive(false);
			}
			else
			{
				uniqID = parts.uniq_id;

				offObj.SetActive(false);
				onObj.SetActive(true);

				attrType.text = parts.name;
				attrType.color = setEffect ? Color.yellow : Color.white;

				// Stars below rarity are shown. Level 15 is drawn as MAX with the special star
				// sprite.
				for (int i = 0; i < star.Length; ++i)
				{
					star[i].gameObject.SetActive(i < parts.rarity);
					star[i].GetComponent<UISprite>().spriteName = parts.lv == 15 ? "icon_vparts_star_special" : "icon_vparts_star_normal";
				}

				if (parts.lv == 15)
				{
					lv.text = string.Format("Lv.{0}", "MAX");
				}
				else
				{
					lv.text = string.Format("Lv.{0}", parts.lv);
				}
			}
		}
	}

	[System.Serializable]
	public class VPartsParam
	{
		[System.Serializable]
		public class Param
		{
			public UILabel unit;
			public UILabel add;
		}

		public Param hp;
		public Param atk;
		public Param def;
		public Param agi;
		public Param moveSpeed;

		public Param crt;
		public Param crtDmg;
		public Param anm;
		public Param anmRst;

		public void Setup(int uHp, int uAtk, int uDef, int uAgi, float uCrt, float uCrtDmg, float uAnm, float uAnmRst, float unitMoveSpeed,float vMoveSpeed, GameUnitSetArenaPartsSelectResponse res)
		{
			// Base values fill both columns. An add label shows a bonus only when res is non-null
			// and the bonus is positive, with rates scaled by 100: v_crt 0.05 shows "+5.0%".
			hp.unit.text = uHp.ToString();
			atk.unit.text = uAtk.ToString();
			def.unit.text = uDef.ToString();
			agi.unit.text = uAgi.ToString();
			moveSpeed.unit.text = unitMoveSpeed.ToString();

			crt.unit.text = uCrt.ToString("f1") + "%";
			crtDmg.unit.text = uCrtDmg.ToString("f1") + "%";
			anm.unit.text = uAnm.ToString("f1") + "%";
			anmRst.unit.text = uAnmRst.ToString("f1") + "%";

			if (res != null && res.v_hp > 0)
			{
				hp.add.text = "+" + res.v_hp;
			}
			else
			{
				hp.add.text = string.Empty;
			}

			if (res != null && res.v_atk > 0)
			{
				atk.add.text = "+" + res.v_atk;
			}
			else
			{
				atk.add.text = string.Empty;
			}

			if (res != null && res.v_def > 0)
			{
				def.add.text = "+" + res.v_def;
			}
			else
			{
				def.add.text = string.Empty;
			}

			if (res != null && res.v_agi > 0)
			{
				agi.add.text = "+" + res.v_agi;
			}
			else
			{
				agi.add.text = string.Empty;
			}

			if (res != null && res.v_crt > 0)
			{
				crt.add.text = "+" + (res.v_crt * 100f).ToString("f1") + "%";
			}
			else
			{
				crt.add.text = string.Empty;
			}

			if (res != null && res.v_crt_dmg > 0)
			{
				crtDmg.add.text = "+" + (res.v_crt_dmg * 100f).ToString("f1") + "%";
			}
			else
			{
				crtDmg.add.text = string.Empty;
			}

			if (res != null && res.v_anm > 0)
			{
				anm.add.text = "+" + (res.v_anm * 100f).ToString("f1") + "%";
			}
			else
			{
				anm.add.text = string.Empty;
			}

			if (res != null && res.v_anm_rst > 0)
			{
				anmRst.add.text = "+" + (res.v_anm_rst * 100f).ToString("f1") + "%";
			}
			else
			{
				anmRst.add.text = string.Empty;
			}

			// The move-speed bonus hinges on the agility bonus, since vMoveSpeed is derived from
			// v_agi in SetupParamInfo.
			if (res != null && res.v_agi > 0)
			{
				moveSpeed.add.text = "+" + vMoveSpeed.ToString("#.#");
			}
			else
			{
				moveSpeed.add.text = string.Empty;
			}
		}
	}

	[System.Serializable]
	public class EquippedVPartsInfo
	{
		public enum DispType
		{
			PARTS,
			PARAM,
			MAX
		}

		[SerializeField]
		private VPartsInfo[] beforePartsInfo;
		[SerializeField]
		private VPartsInfo[] afterPartsInfo;
		[SerializeField]
		private VPartsParam beforeParamInfo;
		[SerializeField]
		private VPartsParam afterParamInfo;
		[SerializeField]
		private GameObject[] changedHint;

		[SerializeField]
		public UILabel beforeSetEffectInfo;
		[SerializeField]
		public UILabel afterSetEffectInfo;

		[SerializeField]
		private GameObject beforePartsParent;
		[SerializeField]
		private GameObject afterPartsParent;
		[SerializeField]
		private GameObject beforeParamParent;
		[SerializeField]
		private GameObject afterParamParent;

		private DispType disp = DispType.PARTS;

		/// <summary>
		/// Filled by GetSetEffectInfo; SetupPartsInfo decrements the counts as it draws each slot.
		/// </summary>
		private HashSet<CustomKey> beforeSetEffectTypes = new HashSet<CustomKey>();
		private HashSet<CustomKey> afterSetEffectTypes = new HashSet<CustomKey>();

		private Dictionary<CustomKey, int> beforeEffectNum = new Dictionary<CustomKey, int>();
		private Dictionary<CustomKey, int> afterEffectNum = new Dictionary<CustomKey, int>();

		public void SetupPartsInfo(SSvUnit unit, Dictionary<int, SSvInventoryArenaParts> beforeDir, Dictionary<int, SSvInventoryArenaParts> afterDir)
		{
			// These calls come first because they fill the effect sets and counters that the loop
			// reads.
			beforeSetEffectInfo.text = GetSetEffectInfo(beforeDir, true);
			afterSetEffectInfo.text = GetSetEffectInfo(afterDir, false);

			for (int i = 0; i < afterPartsInfo.Length; ++i)
			{
				if(beforeDir.ContainsKey(i+1))
				{
					var teSetEffect = false;
					if (beforeSetEffectTypes.Contains(new CustomKey(beforeDir[i + 1].a_type, beforeDir[i + 1].set_lv)))
					{
						// Post-decrement: each slot of a complete set takes one from the counter
						// while it is still positive. Example: five parts of one key with a_num 2
						// give a count of 4, so the first four such slots in slot order are
						// highlighted and the fifth is not.
						if(beforeEffectNum[new CustomKey(beforeDir[i + 1].a_type, beforeDir[i + 1].set_lv)]-- > 0)
						{
							teSetEffect = true;
						}
					}

					beforePartsInfo[i].Setup(beforeDir[i + 1], teSetEffect);
				}
				else
				{
					beforePartsInfo[i].Setup(null, false);
				}

				if (afterDir.ContainsKey(i+1))
				{
					var teSetEffect = false;
					if (afterSetEffectTypes.Contains(new CustomKey(afterDir[i + 1].a_type, afterDir[i + 1].set_lv)))
					{
						if (afterEffectNum[new CustomKey(afterDir[i + 1].a_type, afterDir[i + 1].set_lv)]-- > 0)
						{
							teSetEffect = true;
						}
					}

					afterPartsInfo[i].Setup(afterDir[i + 1], teSetEffect);
				}
				else
				{
					afterPartsInfo[i].Setup(null, false);
				}

				// The hint shows where the two uniqIDs differ, including a slot that became empty
				// or filled.
				changedHint[i].SetActive( (beforePartsInfo[i].uniqID == afterPartsInfo[i].uniqID) == false);
			}

			ShowDispType(DispType.PARTS);
		}

		public void SetupParamInfo(SSvUnit unit, GameUnitSetArenaPartsSelectResponse before, GameUnitSetArenaPartsSelectResponse after)
		{
			// Base stats come from GetBasicParam; rate stats come from arena data as fractions
			// scaled to percent.
			var param = unit.GetBasicParam(false, false, true, true);

			var hp = param.Hp;
			var atk = param.Atk;
			var def = param.Def;
			var agi = param.Agi;

			var unitBase = DataContext.GetUnitBaseData(unit.bid);
			var unitParam = DataContext.GetArenaUnitParam(unit.bid);

			var crt = unitParam.critical * 100f;
			var crtDmg = unitParam.critical_damage * 100f;

			var anm = unitParam.abnormal_rate * 100f;
			var anmRst = unitParam.abnormal_resist * 100f;

			var unitMoveSpeed = param.GetActionParam(agi, unitBase.adapt_fld, unitBase.size, false); 
			// A null prediction gives a move-speed bonus of 0.
			var vMoveSpeed = before == null ? 0 : param.GetActionParam(before.v_agi, unitBase.adapt_fld, unitBase.size, true);
			var afvMoveSpeed = after == null ? 0 : param.GetActionParam(after.v_agi, unitBase.adapt_fld, unitBase.size, true);

			beforeParamInfo.Setup(hp, atk, def, agi, crt, crtDmg, anm, anmRst, unitMoveSpeed, vMoveSpeed, before);
			afterParamInfo.Setup(hp, atk, def, agi, crt, crtDmg, anm, anmRst, unitMoveSpeed, afvMoveSpeed, after);
		}

		public void ChangeNextType()
		{
			var index = (int)disp;
			// MAX (2) is the modulus, so the view cycles PARTS and PARAM: 0 goes to 1, and 1 goes
			// to 2 % 2 = 0.
			disp = (DispType)(++index % (int)DispType.MAX);

			ShowDispType(disp);
		}

		private void ShowDispType(DispType t)
		{
			beforePartsParent.SetActive(t == DispType.PARTS);
			afterPartsParent.SetActive(t == DispType.PARTS);
			beforeParamParent.SetActive(t == DispType.PARAM);
			afterParamParent.SetActive(t == DispType.PARAM);
		}

		private string GetSetEffectInfo(Dictionary<int,SSvInventoryArenaParts> infos, bool before)
		{
			var strList = new List<string>();
			var partsArray = new List<SSvInventoryArenaParts>(infos.Values);
			var hashSet = new HashSet<CustomKey>();

			foreach (var p in partsArray)
			{
				// Every part in the layout counts toward its group, including any with a
				// non-positive uniq_id.
				hashSet.Add(new CustomKey(p.a_type, p.set_lv));
			}

			foreach(var type in hashSet)
			{
				var suitableArray = partsArray.FindAll(t => t.a_type ==  type.attr && t.set_lv == type.setLV);

				if (suitableArray == null || suitableArray.Count == 0)
				{
					continue;
				}

				// Group size is checked against the a_num of the group's first part; a group
				// smaller than that gives no effect.
				if(suitableArray.Count < suitableArray[0].a_num)
				{
					continue;
				}

				// Integer division: 5 parts with a_num 2 give 2 sets, recorded as 4 in the counter
				// and listed as two lines.
				var multiples = suitableArray.Count / suitableArray[0].a_num;

				if (before)
				{
					beforeSetEffectTypes.Add(new CustomKey(type.attr, type.setLV));
					if (beforeEffectNum.ContainsKey(new CustomKey(type.attr, type.setLV)) == false)
					{
						beforeEffectNum.Add(new CustomKey(type.attr, type.setLV), multiples * suitableArray[0].a_num);
					}
				}
				else
				{
					afterSetEffectTypes.Add(new CustomKey(type.attr, type.setLV));
					if (afterEffectNum.ContainsKey(new CustomKey(type.attr, type.setLV)) == false)
					{
						afterEffectNum.Add(new CustomKey(type.attr, type.setLV), multiples * suitableArray[0].a_num);
					}
				}

				for(int i = 0; i < multiples; ++i)
				{
					strList.Add(DataContext.GetVPartsSetConditionName(suitableArray[0].name, suitableArray[0].a_num, DataContext.GetVPartsSubEffectName(suitableArray[0].a_type, suitableArray[0].a_val, false)));
				}
			}

			var str = string.Empty;
			// Lines are joined with newlines; the result is empty when no set is complete.
			for(int i = 0; i < strList.Count; ++i)
			{
				if(i > 0)
				{
					str += "\n";
				}
				str += strList[i];
			}

			return str;
		}
	}
}
