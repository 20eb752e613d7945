/*
 * Shows a detail window for a unit's cross omega finisher. CreateWindow instantiates the prefab
 * inside a named UI group and hooks the window's close delegate, which clears that group through
 * the singleton instance. OpenFinisher then fills the title and attack name. When the unit has a
 * nonzero finisher id, it also fills the normal and arena skill panels and the partner icons
 * before opening the window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardDetailWindowCrossOmega : SingletonBase<CardDetailWindowCrossOmega>
{
	private const string Group = "cross_omega_window";
	private const string PrefabPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_window_cross_omega_detail.prefab";
	public System.Action<int, int> CloseAction;

	public WindowBase WinBase
	{
		get
		{
			return winBase;
		}
	}

	public static CardDetailWindowCrossOmega CreateWindow()
	{
		UIManager.BeginGroup(Group);

		// Wrapping instantiation in BeginGroup/EndGroup lets Close remove the panel later by the
		// group name alone.
		var ins = UIManager.InstantiatePanel(PrefabPath).GetComponent<CardDetailWindowCrossOmega>();
		UIManager.EndGroup();

		ins.WinBase.ClosedDelegate = OnClickClose;
		return ins;
	}

	public void OpenFinisher(SSvUnit unit)
	{
		txtTitle.text = Localization.Get("CARD_DETAIL_UNIT_CROSS_OMEGA_TITLE");

		int lv_finisher_xomega = unit.skl_xomega;
		// Id 0 is still looked up; the attack name falls back to empty when no combi data is
		// found.
		SSvSkillFinisherBaseData combiData = DataContext.GetSkillFinisherCombiBaseData(lv_finisher_xomega, false);
		string attackName = string.Empty;
		if (combiData != null)
		{
			attackName = combiData.name;
		}

		txtAttackName.text = attackName;

		// With id 0 the skill panels and icons are not touched in this call.
		if (unit.skl_xomega != 0)
		{
			SetNormalFinisherDetailData(skillDetail, lv_finisher_xomega, unit.f1_lv, unit, false);
			SetPvpFinisherDetailData(pvpSkillDetail, lv_finisher_xomega, unit.fa3_lv, unit, false);
			List<int> cmbIds = unit.GetCrossOmegaCombiBaseIdList();
			SetCombiUnitList(cmbIds);
		}

		winBase.Open();
	}

	private static void OnClickClose(WindowBase win)
	{
		if (SingletonBase<CardDetailWindowCrossOmega>.Instance != null)
		{
			SingletonBase<CardDetailWindowCrossOmega>.Instance.Close();
		}
	}

	private void Close()
	{
		UIManager.ClearGroup(Group);
	}
	private void SetNormalFinisherDetailData(CardDetailCrossOmegaSkillDetail skillCase, int finisherId, int lv, SSvUnit unit, bool notClick)
	{
		skillCase.gameObject.SetActive(true);

		bool crossOmega = unit.HasCrossOmegaFinisher();

		SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(unit.bid);
		if (unitBase != null)
		{
			SetSkillData(skillCase, finisherId, lv, unitBase, crossOmega, true, false);
		}
	}

	private static void SetSkillData(CardDetailCrossOmegaSkillDetail skillCase, int finisherId, int lv, SSvUnitBaseData unitBase, bool omega, bool awake, bool swipe)
	{
		// First throws when no entry matches finisherId, so this path expects the id to exist in
		// the table.
		SSvSkillFinisherBaseData sklFinisher = DataContext.skill_finisher_crossomega.First(s => s.id == finisherId);
		if (sklFinisher != null)
		{
			// The fourth argument, !omega || awake, is true for every call from
			// SetNormalFinisherDetailData, because awake is passed as true.
			skillCase.SetSkillData(sklFinisher, unitBase.role, lv, !omega || awake, omega, swipe);
		}
	}


	private void SetPvpFinisherDetailData(CardDetailCrossOmegaSkillDetail skillCase, int finisherId, int lv, SSvUnit unit, bool notClick)
	{
		skillCase.gameObject.SetActive(true);

		SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(unit.bid);
		if (unitBase != null)
		{
			// Unlike the normal panel, omega is fixed to true here rather than taken from
			// HasCrossOmegaFinisher.
			SetPvpSkillData(skillCase, finisherId, lv, unitBase, true, true, false);
		}
	}

	private static void SetPvpSkillData(CardDetailCrossOmegaSkillDetail skillCase, int finisherId, int lv, SSvUnitBaseData unitBase, bool omega, bool awake, bool swipe)
	{
		SSvSkillFinisherArenaBaseData sklFinisher = DataContext.skill_finisher_crossomega_arena.First(s => s.id == finisherId);
		if (unitBase != null && sklFinisher != null)
		{
			skillCase.SetSkillData(sklFinisher, unitBase.role, lv, !omega || awake, omega, swipe);
		}
	}

	private void SetCombiUnitList(List<int> unitIdList)
	{
		for (int i = 0; i < icons.Length; i++)
		{
			GameObject obj = icons[i];

			// Slots past the end of the list are hidden. For example, with 4 icons and 2 ids,
			// slots 0 and 1 get textures and slots 2 and 3 are turned off.
			if (unitIdList.Count - 1 < i)
			{
				obj.SetActive(false);
				continue;
			}

			int unitId = unitIdList[i];
			TextureLoader.SetID(obj.GetComponent<UITexture>(), TextureUtil.Path.UNIT_ICON, unitId);
			IconBaseManager.SetEffect(obj.transform, unitId);
		}
	}

	[SerializeField]
	private WindowBase winBase;
	[SerializeField]
	private CardDetailCrossOmegaSkillDetail skillDetail;
	[SerializeField]
	private CardDetailCrossOmegaSkillDetail pvpSkillDetail;
	[SerializeField]
	private UILabel txtTitle;
	[SerializeField]
	private UILabel txtAttackName;
	[SerializeField]
	private UILabel txtPartner;
	/// <summary>
	/// Partner icon slots, filled in order by SetCombiUnitList.
	/// </summary>
	[SerializeField]
	private GameObject[] icons;
}
