/*
 * Opens a dialog that shows skill details, either for a list of ability IDs or for a single leader
 * skill. Open walks the serialized slots in order. It keeps one running index into abilityID, so
 * each slot takes the next ID that resolves to a showable skill. It then fills that slot's icon,
 * name and detail and shows or hides the slot. OpenLeaderSkill uses a different prefab and fills
 * only the first slot's icon and detail.
 */
using System;
using UnityEngine;

/// <summary>
/// ηζҵಥɔɋ̲ϨֱͬՔнҠϠΓΌҀ̔˷
/// </summary>
public class CardDetailWindowSpecificAbility : CommonDialog
{
	//ऩӢĕполітҲҪɴ˕Ҁͦ̔˷˟Ҿľ
	private const string prefabPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_window_card_detail_specific_skillinfo.prefab";
	/// <summary>
	/// Prefab used only by OpenLeaderSkill.
	/// </summary>
	private const string prefabPath_leaderSkill = "Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_window_card_detail_leader_skill_info.prefab";

	/// <summary>
	/// Slots filled by Open in array order; OpenLeaderSkill reads element 0, so each prefab needs
	/// at least one entry.
	/// </summary>
	[SerializeField]
	private InfoList[] abilityInfoList = null;

	/// <summary>
	/// ϢՔнҠϠΓΌҀ̔˷
	/// </summary>
	/// <param name="abilityID">ϠΓΌҿ</param>
	/// <param name="isVs">СІɁՆɦɚțۘ</param>
	public static void Open(int[] abilityID, bool isVs)
	{
		const string title = "CARD_DETAIL_SP_ABILITY_TITLE";	//۷Т
		const string message = "CARD_DETAIL_SP_ABILITY_MESSAGE";//Ş̗
		// The dialog component is fetched from the object that ShowOKDialogBase returns, with
		// localized title and message and a close sound.
		CardDetailWindowSpecificAbility instance = ShowOKDialogBase(prefabPath, Localization.Get(title),
				Localization.Get(message), null, null, null, null, null, null, null, null,
				new CommonDialogSE() { close = SECommonDef.WINDOW_CLOSE },
                false, true)
				.GetComponent<CardDetailWindowSpecificAbility>();

		// Shared across slots so no ID is used twice. With abilityID {0, 12, 34}, three slots and
		// both IDs resolving, slot 0 skips 0 and takes 12, slot 1 takes 34, and slot 2 finds
		// nothing and is hidden.
		var index = 0;
		for (int i = 0; i < instance.abilityInfoList.Length; i++)
		{
			var info = instance.abilityInfoList[i];
			var switcher = info.root.GetComponent<NGUIWidgetSwitch>();

			// Ⴄ·һΌ̿ۜͦտտϠΓΌҿش߱ۥԍԃ
			SSvSkillUnitBaseData skill = null;
			// Zero IDs, unresolved IDs and filtered skills are skipped. The index advances before
			// the break, so the next slot starts after the ID just used.
			while (index < abilityID.Length)
			{
				if (abilityID[index] != 0)
				{
					skill = isVs ? DataContext.GetSkillUnitArenaBaseData(abilityID[index], true) :
						DataContext.GetSkillUnitBaseData(abilityID[index], true);

					if(skill != null) {

						//̉̆ϠΓΌؖйЁ
						if (skill.cond1_type == 75 ||
						    skill.cond1_type == 28 ||
						    skill.cond1_type == 96 ||
						    skill.cond1_type == 97 ) {
							// For these condition types the skill counts only if
							// IsSpecificAbilitySkill agrees; otherwise the search goes on.
							if(!skill.IsSpecificAbilitySkill()) {
								skill = null;
							}
						}
					}
				}
				index++;

				if (skill != null)
				{
					break;
				}
			}

			// Each widget is null-checked, so a slot may leave out its texture, name or detail.
			if (skill != null)
			{
				if (info.tex != null)
				{
					TextureLoader.SetBasename(info.tex, TextureUtil.Path.ABILITY_ICON, skill.icon, null, false);
				}
				if (info.name != null)
				{
					info.name.text = skill.name;
				}
				if (info.detail != null)
				{
					info.detail.text = skill.detail;
				}
			}

			// Slots without an NGUIWidgetSwitch keep their prefab visibility even when empty.
			if (switcher)
			{
				// ҹؑƣʜќ۷ϊܦΖ֓̃۠
				switcher.SetActive(skill != null, false);
			}
		}
	}

	/// <summary>
	/// ϢՔнҠӍ˸Ό̿ۜͦՓ
	/// </summary>
	/// <param name="leader_skill_id">Ӎ˸ΌҔнҠ</param>
	public static void OpenLeaderSkill(int leader_skill_id)
	{
		const string title = "PILOT_CHANGE_DETAIL_LEADER_SKILL_TITLE";	//۷Т
		const string message = "PILOT_CHANGE_DETAIL_LEADER_SKILL_MESSAGE";//Ş̗
		CardDetailWindowSpecificAbility instance = ShowOKDialogBase(prefabPath_leaderSkill, Localization.Get(title),
				Localization.Get(message), null, null, null, null, null, null, null, null,
				new CommonDialogSE() { close = SECommonDef.WINDOW_CLOSE },
				false, true)
				.GetComponent<CardDetailWindowSpecificAbility>();

		SSvSkillLeaderBaseData leaderSkill_data = DataContext.GetSkillLeaderBaseData(leader_skill_id, false);
		
		// If the data is missing, the dialog is already open and keeps the prefab's default
		// content.
		if(leaderSkill_data == null) {
			return;
		}
		
		// The leader variant fills only icon and detail; the name label is left untouched.
		var info = instance.abilityInfoList[0];
		if(info.tex != null) {
			TextureLoader.SetBasename(info.tex, TextureUtil.Path.ABILITY_ICON, leaderSkill_data.icon_image, null, false);
		}
		
		if(info.detail != null) {
			info.detail.text = leaderSkill_data.detail;
		}
	}

	[Serializable]
	public class InfoList
	{
		public GameObject root;
		public UITexture tex;
		public UILabel name;
		public UILabel detail;
	}
}
