/*
 * Draws one enemy panel: icon, name, gauge, entry count and, for enemies the user hasn't entered,
 * the select state and at most one bonus slot. Awake sets the fixed labels and skips the two
 * optional ones when they are unassigned. SetData then fills the per-enemy values and sets the tap
 * callback.
 */
using System;
using Heaven.Linq;
using UnityEngine;

public class DefeatEnemyInformation : MonoBehaviour
{
	/// <summary>
	/// One bonus display variant. SetData can index slots up to 2, so the array needs at least
	/// three of them.
	/// </summary>
	[Serializable]
	public class BonusUnitData
	{
		public GameObject obj;

		public UILabel txt_title;

		public UILabel txt_num;
	}

	[SerializeField]
	private UITexture enemy_tex;

	[SerializeField]
	private UILabel enemy_name;

	[SerializeField]
	private UILabel txt_title_remain;

	[SerializeField]
	private UILabel txt_title_participate;

	[SerializeField]
	private UILabel txt_num_participate;

	[SerializeField]
	private UILabel txt_participate;

	[SerializeField]
	private UILabel txt_success;

	[SerializeField]
	private UIProgressBar gauge;

	[SerializeField]
	private GameObject select;

	[SerializeField]
	private GameObject unselect;

	[SerializeField]
	private GameObject finished;

	[SerializeField]
	private UIEventListener btn;

	[SerializeField]
	private BonusUnitData[] bonus_unit;

	public SSvGekitaiEventDetail Data { get; private set; }

	private void Awake()
	{
		txt_title_remain.text = Localization.Get("DEFEAT_MENU_ENEMY_REMAIN");
		txt_title_participate.text = Localization.Get("DEFEAT_MENU_PLAYER_NUM");
		// These two labels are optional in the prefab and are left alone when missing.
		if (txt_participate != null)
		{
			txt_participate.text = Localization.Get("DEFEAT_MENU_PARTICIPATE");
		}
		if (txt_success != null)
		{
			txt_success.text = Localization.Get("DEFEAT_MENU_SUCCESS");
		}
	}

	public void SetData(SSvGekitaiEventDetail data, bool first, bool bonus_max, Action<GameObject> onClick)
	{
		if (data == null)
		{
			base.gameObject.SetActive(value: false);
			return;
		}
		Data = data;
		SSvGekitaiEventDetailBase detail_base = data.detail_base;
		SSvGekitaiEventDetailUser detail_user = data.detail_user;
		base.gameObject.SetActive(value: true);
		TextureLoader.SetBasename(enemy_tex, TextureUtil.Path.GEKITAI_ENEMY_ICON, detail_base.image);
		enemy_name.text = $"{detail_base.seiryoku_name}";
		gauge.value = (float)detail_user.gauge_now / (float)detail_base.gauge_max;
		// Written without group separators, unlike the detail dialog.
		txt_num_participate.text = $"{detail_user.entry_num}";
		int bonusSlot = 0;
		if (detail_user.is_entry == 0)
		{
			bool defeated = detail_user.gauge_now <= 0;
			bool selectable = detail_user.gauge_now > 0 && first;
			select.SetActive(selectable);
			unselect.SetActive(!selectable);
			// Slot choice for a not-entered enemy: a defeated enemy gives -1 and no slot shows.
			// Otherwise bonus_max picks 2, a selectable enemy picks 0 and anything else picks 1.
			// For example, gauge 10, first false and bonus_max false give slot 1.
			bonusSlot = ((!defeated) ? (bonus_max ? 2 : (selectable ? 0 : 1)) : (-1));
			// Only the chosen slot is shown, and -1 hides every slot.
			for (int i = 0; i < bonus_unit.Length; i++)
			{
				bonus_unit[i].obj.SetActive(i == bonusSlot);
			}
			finished.SetActive(defeated);
		}
		// For entered enemies bonusSlot stays 0, so slot 0's text is set while the visibility of every
		// slot is left unchanged.
		if (bonusSlot >= 0)
		{
			bonus_unit[bonusSlot].txt_title.text = Localization.Get("DEFEAT_MENU_BONUS_UNIT_NUM");
			bonus_unit[bonusSlot].txt_num.text = detail_user.bonus_unit_num.ToString();
		}
		// Replaces any previous handler on each call.
		btn.onClick = delegate(GameObject g)
		{
			onClick(g);
		};
	}
}
