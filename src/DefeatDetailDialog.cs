/*
 * Shows the detail window for one enemy of the defeat event. The static Open removes any window it
 * still tracks, builds the prefab and fills it from the server detail. Awake runs when the prefab
 * is instantiated and finds the child WindowBase. Initialize later uses that WindowBase for the
 * opened callback and win.Open, and closing the window removes the object through UIManager.
 * Initialize sets localized labels, hooks the four button callbacks and derives each panel's
 * visibility from the user's entry flag, the remaining gauge and the first argument.
 */
using System;
using Heaven.Linq;
using UnityEngine;

public class DefeatDetailDialog : MonoBehaviour
{
	private const string Group = "event_defeat";

	private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/RepulsionEvent/Prefab/panel_re_window_enemy_detail.prefab";

	[SerializeField]
	private UILabel title;

	[SerializeField]
	private UITexture enemy_tex;

	[SerializeField]
	private UILabel enemy_name;

	[SerializeField]
	private UILabel player_txt;

	[SerializeField]
	private UILabel player_num;

	[SerializeField]
	private UILabel gauge_txt;

	[SerializeField]
	private UIProgressBar gauge;

	[SerializeField]
	private GameObject entry;

	[SerializeField]
	private GameObject finish;

	[SerializeField]
	private GameObject bg_participate;

	[SerializeField]
	private GameObject bg_select;

	[SerializeField]
	private GameObject bg_unselect;

	[SerializeField]
	private GameObject bg_success;

	[SerializeField]
	private UILabel record;

	[SerializeField]
	private UILabel battle_txt;

	[SerializeField]
	private UILabel battle_num;

	[SerializeField]
	private UILabel points_txt;

	[SerializeField]
	private UILabel points;

	[SerializeField]
	private UILabel max_points_txt;

	[SerializeField]
	private UILabel max_points;

	[SerializeField]
	private UILabel ranking_txt;

	[SerializeField]
	private UILabel ranking;

	[SerializeField]
	private UILabel ranking_max;

	[SerializeField]
	private UILabel labelReward;

	[SerializeField]
	private UILabel labelBonus;

	[SerializeField]
	private UILabel labelRanking;

	[SerializeField]
	private UILabel labelReady;

	[SerializeField]
	private UIEventListener btnReward;

	[SerializeField]
	private UIEventListener btnBonus;

	[SerializeField]
	private UIEventListener btnRanking;

	[SerializeField]
	private UIEventListener btnReady;

	private WindowBase win;

	/// <summary>
	/// The window Open last created. Close removes it, so at most one tracked instance exists at a
	/// time.
	/// </summary>
	private static GameObject window = null;

	public string Title
	{
		set
		{
			title.text = value;
		}
	}

	public static DefeatDetailDialog Open(SSvGekitaiEventDetail data, bool first, Action btn1OnClick, Action btn2OnClick, Action btn3OnClick, Action btn4OnClick)
	{
		// Removes the previous window before the new one is assigned, so the static reference
		// never loses track of a live window.
		Close();
		window = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/RepulsionEvent/Prefab/panel_re_window_enemy_detail.prefab"));
		DefeatDetailDialog component = window.GetComponent<DefeatDetailDialog>();
		component.Initialize(data, first, btn1OnClick, btn2OnClick, btn3OnClick, btn4OnClick);
		return component;
	}

	public static void Close()
	{
		if (window != null)
		{
			UIManager.RemoveUIObject(window);
		}
		window = null;
	}

	private void Awake()
	{
		// Initialize relies on win, so this has to run first; Open calls Initialize only after the
		// prefab is instantiated.
		win = GetComponentInChildren<WindowBase>();
		// When the window finishes closing, the whole dialog object is removed, not only the
		// window child.
		win.ClosedDelegate = delegate
		{
			UIManager.RemoveUIObject(base.gameObject);
		};
	}

	private void Initialize(SSvGekitaiEventDetail data, bool first, Action btn1OnClick, Action btn2OnClick, Action btn3OnClick, Action btn4OnClick)
	{
		title.text = Localization.Get("DEFEAT_DETAIL_TITLE");
		labelReward.text = Localization.Get("DEFEAT_BUTTON_INDIVIDUAL_REWARD");
		labelBonus.text = Localization.Get("DEFEAT_BUTTON_BONUS");
		labelRanking.text = Localization.Get("DEFEAT_BUTTON_RANKING");
		labelReady.text = Localization.Get("DEFEAT_BUTTON_READY");
		// Each button forwards to the matching caller action: reward to btn1, bonus to btn2,
		// ranking to btn3 and ready to btn4. A null action throws only when its button is tapped.
		btnReward.onClick += delegate
		{
			btn1OnClick();
		};
		btnBonus.onClick += delegate
		{
			btn2OnClick();
		};
		btnRanking.onClick += delegate
		{
			btn3OnClick();
		};
		btnReady.onClick += delegate
		{
			btn4OnClick();
		};
		SSvGekitaiEventDetailBase detail_base = data.detail_base;
		SSvGekitaiEventDetailUser detail_user = data.detail_user;
		win.OpenedDelegate = delegate
		{
			TextureLoader.SetBasename(enemy_tex, TextureUtil.Path.GEKITAI_ENEMY_ICON, detail_base.image);
		};
		enemy_name.text = detail_base.seiryoku_name;
		// The "#,0" format adds group separators and no decimals, so 12345 entries show as 12,345
		// followed by the localized suffix.
		player_num.text = $"{detail_user.entry_num:#,0}" + Localization.Get("DEFEAT_DETAIL_PLAYER_FORMAT");
		// The fill is remaining over maximum; for example, 300 of 1000 gives 0.3.
		gauge.value = (float)detail_user.gauge_now / (float)detail_base.gauge_max;
		entry.SetActive(detail_user.is_entry != 0);
		finish.SetActive(detail_user.gauge_now <= 0);
		bg_participate.SetActive(detail_user.is_entry != 0);
		// Select shows only for an alive enemy the user hasn't entered, and only when first is
		// true. Unselect covers the not-first, not-entered case whatever the gauge.
		bg_select.SetActive(detail_user.gauge_now > 0 && first && detail_user.is_entry == 0);
		bg_unselect.SetActive(!first && detail_user.is_entry == 0);
		bg_success.SetActive(detail_user.gauge_now <= 0);
		// Ready shows while the enemy is alive and either first is true or the user has already
		// entered. For example, first false, entered and gauge 50 shows it, while gauge 0 hides it
		// in every case.
		btnReady.gameObject.SetActive(detail_user.gauge_now > 0 && (first || detail_user.is_entry != 0));
		battle_num.text = $"{detail_user.try_count:#,0}" + Localization.Get("DEFEAT_DETAIL_ATK_NUM_FORMAT");
		points.text = $"{detail_user.pt_total:#,0}" + Localization.Get("DEFEAT_DETAIL_POINT_FORMAT");
		max_points.text = $"{detail_user.pt_one_max:#,0}" + Localization.Get("DEFEAT_DETAIL_POINT_FORMAT");
		// A rank of zero or below shows a dash instead of a number.
		string text = ((detail_user.rank <= 0) ? "-" : $"{detail_user.rank:#,0}");
		ranking.text = text + Localization.Get("DEFEAT_DETAIL_RANKING_FORMAT");
		// The ranking total is the entry count, written as "/12,345" for 12345 entries.
		ranking_max.text = $"/{detail_user.entry_num:#,0}" + Localization.Get("DEFEAT_DETAIL_RANKING2_FORMAT");
		player_txt.text = Localization.Get("DEFEAT_DETAIL_PLAYER");
		gauge_txt.text = Localization.Get("DEFEAT_DETAIL_REMAIN");
		record.text = Localization.Get("DEFEAT_DETAIL_RECORD");
		battle_txt.text = Localization.Get("DEFEAT_DETAIL_ATK_NUM");
		points_txt.text = Localization.Get("DEFEAT_DETAIL_POINT");
		max_points_txt.text = Localization.Get("DEFEAT_DETAIL_MAX_POINT");
		ranking_txt.text = Localization.Get("DEFEAT_DETAIL_RANKING");
		// The window opens last, after every label and visibility flag is set.
		win.Open(SECommonDef.BUTTON_OK, true);
	}
}
