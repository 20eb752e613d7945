/*
 * Shows a pick-one filter window for V parts, with an "all" button, five part-slot buttons and
 * eleven stat buttons, and reports the chosen type to a caller. Open loads the prefab into a
 * UIManager group, chains the caller's callback with a handler that moves the highlight, runs Init
 * to wire every button, and opens the window. Closing the window clears the group. Each button
 * compares its type with currentFilterType, fires SelectedAction only when the type differs, plays
 * the select sound and closes. Open_LimitEquip wraps Open, lights a second type and switches off
 * the five part buttons.
 */
using System;
using UnityEngine;

/// <summary>
/// Vパーツフィルタウィンドウ
/// </summary>
public class VPartsFilterWin : SortAndFilterBase
{
	#region 定義

	// UIManager用グループ（クローズ時に一緒にInstantiatePanelしたPrefabも破棄される）
	private const string Group = "vParts_filter_win";

	// Prefabパス
	private const string VPartsFilterWinPath = "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/Vparts/panel_vparts_filter.prefab";
	#endregion

	// VパーツタイプChangeイベント
	public Action<SortAndFilterDef.VPartsFilterType> SelectedAction;
	#region Button Event
	/// <summary>
	/// 全て
	/// </summary>
	public UIEventListener allBtn;

	/// <summary>
	/// 頭
	/// </summary>
	public UIEventListener headBtn;

	/// <summary>
	/// 体
	/// </summary>
	public UIEventListener bodyBtn;

	/// <summary>
	/// 肩
	/// </summary>
	public UIEventListener shoulderBtn;

	/// <summary>
	/// 腕
	/// </summary>
	public UIEventListener armBtn;

	/// <summary>
	/// 足
	/// </summary>
	public UIEventListener legBtn;

	/// <summary>
	/// HP
	/// </summary>
	public UIEventListener hpBtn;

	/// <summary>
	/// 攻撃力
	/// </summary>
	public UIEventListener atkBtn;

	/// <summary>
	/// 機動力
	/// </summary>
	public UIEventListener agiBtn;

	/// <summary>
	/// 防御力
	/// </summary>
	public UIEventListener defBtn;

	/// <summary>
	/// 命中
	/// </summary>
	public UIEventListener accBtn;

	/// <summary>
	/// クリティカル発動率
	/// </summary>
	public UIEventListener criRateBtn;

	/// <summary>
	/// クリティカルダメージ
	/// </summary>
	public UIEventListener criDmgBtn;

	/// <summary>
	/// 状態異常耐性
	/// </summary>
	public UIEventListener stResBtn;

	/// <summary>
	/// 状態異常効果
	/// </summary>
	public UIEventListener stEffBtn;

	/// <summary>
	/// 回避効果
	/// </summary>
	public UIEventListener dodgeBtn;

	/// <summary>
	/// 防護効果
	/// </summary>
	public UIEventListener guardBtn;

	#endregion

	#region ボタンスプライト(取得専用プロパティ)

	/// <summary>
	/// すべてのボタンスプライト
	/// </summary>
	/// <value>すべてのボタンスプライト</value>
	public UISprite AllBtnSprite { get { return allBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 頭ボタンスプライト
	/// </summary>
	/// <value>頭ボタンスプライト</value>
	public UISprite HeadBtnSprite { get { return headBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 体ボタンスプライト
	/// </summary>
	/// <value>体ボタンスプライト</value>
	public UISprite BodyBtnSprite { get { return bodyBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 肩ボタンスプライト
	/// </summary>
	/// <value>肩ボタンスプライト</value>
	public UISprite ShoulderBtnSprite { get { return shoulderBtn.GetComponent<UISprite>();} }
	
	/// <summary>
	/// 腕ボタンスプライト
	/// </summary>
	/// <value>腕ボタンスプライト</value>
	public UISprite ArmBtnSprite { get { return armBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 足ボタンスプライト
	/// </summary>
	/// <value>足ボタンスプライト</value>
	public UISprite LegBtnSprite { get { return legBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// HPボタンスプライト
	/// </summary>
	/// <value>HPボタンスプライト</value>
	public UISprite HpBtnSprite { get { return hpBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 攻撃ボタンスプライト
	/// </summary>
	/// <value>攻撃ボタンスプライト</value>
	public UISprite AtkBtnSprite { get { return atkBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 機動ボタンスプライト
	/// </summary>
	/// <value>機動ボタンスプライト</value>
	public UISprite AgiBtnSprite { get { return agiBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 防御ボタンスプライト
	/// </summary>
	/// <value>防御ボタンスプライト</value>
	public UISprite DefBtnSprite { get { return defBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 命中ボタンスプライト
	/// </summary>
	/// <value>命中ボタンスプライト</value>
	public UISprite AccBtnSprite { get { return accBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// クリティカル発動率ボタンスプライト
	/// </summary>
	/// <value>クリティカル発動率ボタンスプライト</value>
	public UISprite CriRateBtnSprite { get { return criRateBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// クリティカルダメージボタンスプライト
	/// </summary>
	/// <value>クリティカルダメージボタンスプライト</value>
	public UISprite CriDmgBtnSprite { get { return criDmgBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 状態異常耐性ボタンスプライト
	/// </summary>
	/// <value>状態異常耐性ボタンスプライト</value>
	public UISprite StResBtnSprite { get { return stResBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 状態異常効果ボタンスプライト
	/// </summary>
	/// <value>状態異常効果ボタンスプライト</value>
	public UISprite StEffBtnSprite { get { return stEffBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 回避効果ボタンスプライト
	/// </summary>
	/// <value>回避効果ボタンスプライト</value>
	public UISprite DodgeBtnSprite { get { return dodgeBtn.GetComponent<UISprite>();} }

	/// <summary>
	/// 防護効果ボタンスプライト
	/// </summary>
	/// <value>防護効果ボタンスプライト</value>
	public UISprite GuardBtnSprite { get { return guardBtn.GetComponent<UISprite>();} }

	#endregion

	#region メンバ
	// Vパーツフィルタタイプ
	private SortAndFilterDef.VPartsFilterType currentFilterType;
	#endregion

	/// <summary>
	/// ウィンドウを開く
	/// </summary>
	/// <param name="filterType">現在のタイプ</param>
	/// <param name="selectAction">タイプ変更時のイベント</param>
	/// <returns>Vパーツフィルタインスタンス</returns>
	public static VPartsFilterWin Open(SortAndFilterDef.VPartsFilterType filterType, Action<SortAndFilterDef.VPartsFilterType> selectAction)
	{
		// The panel is registered under Group, so the single ClearGroup call set up below can tear
		// it down with anything else instantiated into that group. The prefab root must carry a
		// VPartsFilterWin, since the next line's result is used directly.
		GameObject obj = UIManager.InstantiatePanel(VPartsFilterWinPath, Group);
		// Every later step, from the callback chain to winBase, works on this component instance.
		VPartsFilterWin filterWin = obj.GetComponent<VPartsFilterWin>();

		// 選択時にボタンのライト表示を切り替える
        selectAction += (SortAndFilterDef.VPartsFilterType type) => {
            // Delegate combination runs the caller's handler first and this lambda second, so the
            // caller still sees the old currentFilterType and highlight while it reacts. If
            // selectAction was null, the combined delegate is just this lambda. The lambda
            // captures filterWin, so the highlight changes on this window instance.
            filterWin.ChangeSortType(type);
        };
		// Init stores the combined delegate in SelectedAction, so a click on a new type both
		// notifies the caller and updates currentFilterType through ChangeSortType.
		filterWin.Init(filterType, selectAction);

		// ウィンドウが閉じられた時にUIManagerのグループを破棄する
		filterWin.winBase.ClosedDelegate = (WindowBase winBase) =>
		{
			// The group is cleared when the window closes, and Open always instantiates a fresh
			// panel, so each opening starts with newly wired buttons and a newly set
			// currentFilterType.
			UIManager.ClearGroup(Group);
		};

		// ウィンドウを開く
		filterWin.winBase.Open();

		// The instance is returned already open; Open_LimitEquip applies its extra highlight and
		// button changes to it afterwards.
		return filterWin;
	}

	/// <summary>
	/// ウィンドウ（強化/限界突破/排気適応用）を開く
	/// </summary>
	/// <param name="filterType">現在のタイプ</param>
	/// <param name="equipType">強化or排気のタイプ</param>
	/// <param name="selectAction">タイプ変更時のイベント</param>
	public static void Open_LimitEquip(SortAndFilterDef.VPartsFilterType filterType, SortAndFilterDef.VPartsFilterType equipType, Action<SortAndFilterDef.VPartsFilterType> selectAction)
	{
		// Open does the whole setup, including lighting filterType, so the changes below are
		// layered on top of a window that is already open and wired.
		VPartsFilterWin filterWin = Open(filterType, selectAction);
		// The equip type is lit in addition to filterType, so two buttons can glow at once.
		// ChangeSortType only turns off the sprite for currentFilterType, so this extra light is
		// not cleared by a later selection unless equipType is the type being left.
		filterWin.SetLight(filterWin.GetSprite(equipType), LightType.ON);

		// part_vparts_filterを変更できなくする
		filterWin.headBtn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		// Together with the head button above, the body, shoulder, arm and leg buttons are
		// switched through their NGUIWidgetSwitch with both flags false. Every part-slot button
		// must therefore carry that component. The onClick handlers Init assigned to these buttons
		// are not removed here.
		filterWin.bodyBtn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		filterWin.shoulderBtn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		filterWin.armBtn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		filterWin.legBtn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
	}

	/// <summary>
	/// Vパーツフィルタの初期化
	/// </summary>
	/// <param name="filterType">現在のフィルタタイプ</param>
	/// <param name="selectAction">選択した時のイベント</param>
	private void Init(SortAndFilterDef.VPartsFilterType filterType, Action<SortAndFilterDef.VPartsFilterType> selectAction)
	{
		// currentFilterType must be set before the lighting below and before any click. Every
		// handler compares against it, and ChangeSortType turns off the sprite it names.
		currentFilterType = filterType;
		// SelectedAction is public, so code holding the window can replace it. A replacement drops
		// the chained ChangeSortType call unless it includes it.
		SelectedAction = selectAction;

		// If filterType has no case in GetSprite, SetLight receives null here.
		SetLight(GetSprite(filterType), LightType.ON);

		// All seventeen handlers follow one pattern: ignore clicks while closing, notify only on a
		// real change, then play the sound and close. Example: with currentFilterType HEAD,
		// pressing the head button only plays the sound and closes, while pressing ATK calls
		// SelectedAction with ATK first.
		allBtn.onClick = (GameObject self) =>
			{
				// While the window is already closing, a further tap neither fires SelectedAction
				// nor calls Close again.
				if (winBase.IsClosing) { return; }
				// Reselecting the current type still closes the window but sends no callback, so
				// the caller only hears about real changes.
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.ALL)
                {
                    // When the window comes from Open, SelectedAction holds at least the chained
                    // lambda. The check matters only if the field was cleared or replaced after
                    // Init.
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.ALL);
                    }
                }
                // The sound and the close happen whether or not the type changed.
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		headBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.HEAD)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.HEAD);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		bodyBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.BODY)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.BODY);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		shoulderBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.SHOULDER)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.SHOULDER);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		armBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.ARM)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.ARM);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		// This handler is the last of the five part-slot handlers that Open_LimitEquip switches
		// off through NGUIWidgetSwitch.
		legBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.LEG)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.LEG);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		// From here the handlers cover the eleven stat types, whose buttons Open_LimitEquip leaves
		// as they are.
		hpBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.HP)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.HP);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		atkBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.ATK)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.ATK);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		agiBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.AGI)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.AGI);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		defBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.DEF)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.DEF);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		accBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.ACC)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.ACC);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		criRateBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.CRI_RATE)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.CRI_RATE);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		criDmgBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.CRI_DMG)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.CRI_DMG);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		stResBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.ST_RES)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.ST_RES);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		stEffBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.ST_EFF)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.ST_EFF);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		dodgeBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.DODGE)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.DODGE);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
		// Handlers are assigned with =, not added, so wiring the same button again replaces its
		// handler rather than stacking a second one.
		guardBtn.onClick = (GameObject self) =>
			{
                if (winBase.IsClosing) { return; }
				if (currentFilterType != SortAndFilterDef.VPartsFilterType.GUARD)
				{
                    if (SelectedAction != null)
                    {
                        SelectedAction(SortAndFilterDef.VPartsFilterType.GUARD);
                    }
				}
                SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			};
	}

	/// <summary>
	/// フィルタタイプ変更
	/// </summary>
	/// <param name="changeFilterType">新しく指定するタイプ</param>
	private void ChangeSortType(SortAndFilterDef.VPartsFilterType changeFilterType)
	{
		// The old sprite is turned off before currentFilterType is overwritten; in the reverse
		// order the new sprite would be turned off and the old one left lit. Example: current
		// HEAD, new ARM turns HEAD off, stores ARM and turns ARM on.
		SetLight(GetSprite(currentFilterType), LightType.OFF);
		currentFilterType = changeFilterType;
		// Runs after the caller's handler through the chain built in Open, so the highlight and
		// currentFilterType follow the selection even though the click also closes the window.
		SetLight(GetSprite(currentFilterType), LightType.ON);
	}

	/// <summary>
	/// 引数のフィルタタイプのスプライトを返します。
	/// </summary>
	/// <returns>The sprite.</returns>
	/// <param name="filterType">Filter type.</param>
	private UISprite GetSprite(SortAndFilterDef.VPartsFilterType filterType)
	{

		// Each case returns the sprite of its matching button field. Each property call runs
		// GetComponent<UISprite> on that button afresh, so a button without a UISprite yields
		// null.
		switch (filterType) {
		case SortAndFilterDef.VPartsFilterType.ALL:
			return AllBtnSprite;
		case SortAndFilterDef.VPartsFilterType.HEAD:
			return HeadBtnSprite;
		case SortAndFilterDef.VPartsFilterType.BODY:
			return BodyBtnSprite;
		case SortAndFilterDef.VPartsFilterType.SHOULDER:
			return ShoulderBtnSprite;
		case SortAndFilterDef.VPartsFilterType.ARM:
			return ArmBtnSprite;
		case SortAndFilterDef.VPartsFilterType.LEG:
			return LegBtnSprite;
		case SortAndFilterDef.VPartsFilterType.HP:
			return HpBtnSprite;
		case SortAndFilterDef.VPartsFilterType.ATK:
			return AtkBtnSprite;
		case SortAndFilterDef.VPartsFilterType.AGI:
			return AgiBtnSprite;
		case SortAndFilterDef.VPartsFilterType.DEF:
			return DefBtnSprite;
		case SortAndFilterDef.VPartsFilterType.ACC:
			return AccBtnSprite;
		case SortAndFilterDef.VPartsFilterType.CRI_RATE:
			return CriRateBtnSprite;
		case SortAndFilterDef.VPartsFilterType.CRI_DMG:
			return CriDmgBtnSprite;
		case SortAndFilterDef.VPartsFilterType.ST_RES:
			return StResBtnSprite;
		case SortAndFilterDef.VPartsFilterType.ST_EFF:
			return StEffBtnSprite;
		case SortAndFilterDef.VPartsFilterType.DODGE:
			return DodgeBtnSprite;
		case SortAndFilterDef.VPartsFilterType.GUARD:
			return GuardBtnSprite;
		}
		// Any value without a case returns null, which SetLight then receives.
		return null;
	}
}
