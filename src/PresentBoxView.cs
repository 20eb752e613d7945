/*
 * Unity view for the present box screen. It holds the tab toggles, the tab badge counts, the
 * receive and select buttons, the effect-skip checkbox and labels, and exposes them through
 * properties and public Action fields that the caller sets. Awake resets several badges and loads
 * the effect-skip flag from saved user data. Start builds the menu bar with backAction and hides
 * both receive buttons. AddTabEvent wires the toggles: when a tab turns on, its handler plays a
 * sound, records currentType, calls that tab's Action and logs the choice.
 */
using System;
using UnityEngine;

/// <summary>
/// プレゼントBOX
/// </summary>
public class PresentBoxView : MonoBehaviour
{
	//=========================================================
	// Constant Values
	//=========================================================
	/// <summary>エフェクトスキップ</summary>
	private const string PRESENT_EFFECT_SKIP_KEY = "present_effect_skip_key";

	//=========================================================
	// Action
	//=========================================================
	/// <summary>戻る</summary>
	public Action backAction = null;
	/// <summary>全て</summary>
	public Action tabAllAction = null;
	/// <summary>ユニット</summary>
	public Action tabUnitAction = null;
	/// <summary>パーツ</summary>
	public Action tabPartsAction = null;
	/// <summary>VPARTS</summary>
	public Action tabVPartsAction = null;
	/// <summary>チップ</summary>
	public Action tabPilotChipAction = null;
	/// <summary>アイテム</summary>
	public Action tabItemAndOtherAction = null;
	/// <summary>戦艦</summary>
	public Action tabShipAction = null;
	/// <summary>幕僚</summary>
	public Action tabSupportAction = null;

	/// <summary>全て受け取るボタン</summary>
	public UIEventListener allBtn = null;
	/// <summary>選択して受け取るボタン</summary>
	public UIEventListener selectBtn = null;
	/// <summary>Gem履歴ボタン</summary>
	public UIEventListener historyBtn = null;
	/// <summary>検索ボタン</summary>
	public UIEventListener searchBtn = null;
	/// <summary>選択解除ボタン</summary>
	public UIEventListener clearBtn = null;
	/// <summary>一括売却はこちらボタン</summary>
	public UIEventListener sellBtn = null;
	/// <summary>演出スキップチェックボックス</summary>
	public UIToggle effectSkip = null;

	//=========================================================
	// SerializeField
	//=========================================================
	/// <summary>メニューの親</summary>
	[SerializeField] private Transform topMenuParent = null;
	/// <summary>メニューの親</summary>
	[SerializeField] private Transform bottomMenuParent = null;
	/// <summary>スクロールパネル</summary>
	[SerializeField] private NGUIScrollPanel panel = null;
	/// <summary>所持Gem</summary>
	[SerializeField] private ValueInfo possessionInfo = null;
	/// <summary>選択Gem</summary>
	[SerializeField] private ValueInfo selectInfo = null;
	/// <summary>未回収Gem警告</summary>
	[SerializeField] private UILabel presentWarning = null;
	/// <summary>タブ全て件数</summary>
	[SerializeField] private NotificationContext.BadgeInfo allInfo = null;
	/// <summary>タブユニット件数</summary>
	[SerializeField] private NotificationContext.BadgeInfo unitInfo = null;
	/// <summary>タブパーツ件数</summary>
	[SerializeField] private NotificationContext.BadgeInfo partsInfo = null;
	/// <summary>タブVPARTS件数</summary>
	[SerializeField] private NotificationContext.BadgeInfo vpartsInfo = null;
	/// <summary>タブビーンズ件数</summary>
	[SerializeField] private NotificationContext.BadgeInfo pilotChipInfo = null;
	/// <summary>タブアイテムと他件数</summary>
	[SerializeField] private NotificationContext.BadgeInfo itemInfo = null;
	/// <summary>タブ戦艦件数</summary>
	[SerializeField] private NotificationContext.BadgeInfo shipInfo = null;
	/// <summary>タブ幕僚件数</summary>
	[SerializeField] private NotificationContext.BadgeInfo supportInfo = null;
	/// <summary>全てタブ</summary>
	[SerializeField] private UIToggle tabAll = null;
	/// <summary>ユニットタブ</summary>
	[SerializeField] private UIToggle tabUnit = null;
	/// <summary>パーツタブ</summary>
	[SerializeField] private UIToggle tabParts = null;
	/// <summary>VPARTSタブ</summary>
	[SerializeField] private UIToggle tabVParts = null;
	/// <summary>ビーンズタブ</summary>
	[SerializeField] private UIToggle tabPilotChip = null;
	/// <summary>アイテムと他タブ</summary>
	[SerializeField] private UIToggle tabItemAndOther = null;
	/// <summary>戦艦タブ</summary>
	[SerializeField] private UIToggle tabShip = null;
	/// <summary>幕僚タブ</summary>
	[SerializeField] private UIToggle tabSupport = null;
	/// <summary>画面マスク</summary>
	[SerializeField] private GameObject maskObj = null;
	/// <summary>受取ボックスに表示するもの無いメッセージ</summary>
	[SerializeField] private UILabel noPresentHit = null;

	//=========================================================
	// Type
	//=========================================================
	public enum Tabtype
	{
		/// <summary>
		/// The values are neither consecutive nor in declaration order, so any conversion to or
		/// from int must use these exact values, not positions in the list.
		/// </summary>
		All = 1,
		Unit = 2,
		Parts = 3,
		PilotChip = 6,
		VParts = 7,
		ItemAndOther = 5,
		Ship = 8,
		Support = 9,
	};


	/// <summary>
	/// Starts at All. The tab handlers write this field directly, while the CurrentType setter also
	/// turns on the matching toggle.
	/// </summary>
	private Tabtype currentType = Tabtype.All;

	//=========================================================
	// Property
	//=========================================================
	/// <summary>
	/// スクロールパネルのプロパティ
	/// </summary>
	public NGUIScrollPanel Panel
	{
		get
		{
			return panel;
		}
	}

	/// <summary>
	/// 所持の空きを現在の数にセット
	/// </summary>
	public ValueInfo PresentPossInfo
	{
		get
		{
			// Returns the ValueInfo itself, so callers write its num and max labels directly;
			// PresentSelectInfo works the same way.
			return possessionInfo;
		}
	}


	/// <summary>
	/// Gem選択数を現状の数にセット
	/// </summary>
	public ValueInfo PresentSelectInfo
	{
		get
		{
			return selectInfo;
		}
	}


	/// <summary>
	/// Gem受け取り警告文
	/// </summary>
	public string PresentWarning
	{
		set
		{
			// Setter only; it throws if presentWarning was not assigned in the inspector.
			presentWarning.text = value;
		}
	}

	/// <summary>
	/// 全て件数
	/// </summary>
	public int AllInfo
	{
		set
		{
			// Each badge setter hands the count to NotificationContext.SetBadgeNum, which decides
			// how a value such as 0 or -1 is shown.
			NotificationContext.SetBadgeNum(allInfo, value);
		}
	}

	/// <summary>
	/// ユニット件数
	/// </summary>
	public int UnitInfo
	{
		set
		{
			NotificationContext.SetBadgeNum(unitInfo, value);
		}
	}

	/// <summary>
	/// パーツ件数
	/// </summary>
	public int PartsInfo
	{
		set
		{
			NotificationContext.SetBadgeNum(partsInfo, value);
		}
	}

	/// <summary>
	/// VPARTS件数
	/// </summary>
	public int VPartsInfo
	{
		set
		{
			NotificationContext.SetBadgeNum(vpartsInfo, value);
		}
	}

	/// <summary>
	/// ビーンズ件数の件数
	/// </summary>
	public int PilotChipInfo
	{
		set
		{
			NotificationContext.SetBadgeNum(pilotChipInfo, value);
		}
	}

	/// <summary>
	/// アイテムと他件数
	/// </summary>
	public int ItemInfo
	{
		set
		{
			NotificationContext.SetBadgeNum(itemInfo, value);
		}
	}

	/// <summary>
	/// 戦艦件数
	/// </summary>
	public int ShipInfo
	{
		set
		{
			NotificationContext.SetBadgeNum(shipInfo, value);
		}
	}

	/// <summary>
	/// 幕僚件数
	/// </summary>
	public int SupportInfo
	{
		set
		{
			NotificationContext.SetBadgeNum(supportInfo, value);
		}
	}

	/// <summary>
	/// 受け取りマスクON/OFF
	/// </summary>
	public bool TouchMask
	{
		set
		{
			// Passing true activates the mask object and false hides it.
			maskObj.gameObject.SetActive(value);
		}
	}

	/// <summary>
	/// タブ種別
	/// </summary>
	public Tabtype CurrentType
	{
		get
		{
			return currentType;
		}
		set
		{
			// The type is stored first and then only the matching toggle is turned on. A value
			// that no case matches updates currentType but touches no toggle.
			currentType = value;
			switch (currentType)
			{
				case Tabtype.All:
					{
						tabAll.value = true;
						break;
					}
				case Tabtype.Unit:
					{
						tabUnit.value = true;
						break;
					}
				case Tabtype.Parts:
					{
						tabParts.value = true;
						break;
					}
				case Tabtype.VParts:
					{
						tabVParts.value = true;
						break;
					}
				case Tabtype.PilotChip:
					{
						tabPilotChip.value = true;
						break;
					}
				case Tabtype.ItemAndOther:
					{
						tabItemAndOther.value = true;
						break;
					}
				case Tabtype.Ship:
					{
						tabShip.value = true;
						break;
					}
				case Tabtype.Support:
					{
						tabSupport.value = true;
						break;
					}
			}
		}

	}

	/// <summary>
	/// 受け取るGemが無いときのメッセージ
	/// </summary>
	public string NoPresentHint
	{
		set
		{
			// Setter only; the text goes to the noPresentHit label.
			noPresentHit.text = value;
		}
	}

	//=========================================================
	// MonoBehaviour
	//=========================================================
	void Awake()
	{
		// Writes -1 to the all, unit, parts, pilot chip and item badges at startup; how a negative
		// count is shown is decided by SetBadgeNum.
		int count = -1;

		ItemInfo = count;
		PilotChipInfo = count;
		PartsInfo = count;
		UnitInfo = count;
		AllInfo = count;

		// A saved value of 1 turns the checkbox on; any other value, or the default 0 when nothing
		// is saved, leaves it off.
		effectSkip.value = SystemFunction.LoadUserInt(PRESENT_EFFECT_SKIP_KEY, 0) == 1;
	}

	void Start()
	{
		// backAction is read once here, so it has to be set before Start runs; assigning it later
		// does not reach the menu bar.
		MenuBarManager.CreateMenuBar(topMenuParent, bottomMenuParent,
			Localization.Get("PRESENTBOX_TITLE"), Localization.Get("TOP_BAR_SUB_MESSAGE_PRESENTBOX"), backAction, null, 27
		);

		// Both receive buttons start hidden; AllBtnEnbale and UpdateSelectNum change them later.
		allBtn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		selectBtn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
	}
	//=========================================================
	// method
	//=========================================================

	/// <summary>
	/// タブイベントの追加
	/// </summary>
	public void AddTabEvent()
	{
		// Each tab handler acts only when its toggle's value is true, so changes to off are
		// ignored. This one sets currentType to All before calling tabAllAction, so the action
		// already sees the new tab.
		EventDelegate.Add(tabAll.onChange, () =>
		{
			if (tabAll.value)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				currentType = Tabtype.All;
				if (tabAllAction != null)
				{
					tabAllAction();
				}

				// The log entry is written after the tab's Action returns, so an exception in the
				// Action skips it.
				Heaven.ToolLog.SetLogAction(LogActionDef.PRESENTBOX_TAB_ALL);
			}
		}
	   );

		EventDelegate.Add(tabUnit.onChange, () =>
		{
			if (tabUnit.value)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				currentType = Tabtype.Unit;
				if (tabUnitAction != null)
				{
					tabUnitAction();
				}

				Heaven.ToolLog.SetLogAction(LogActionDef.PRESENTBOX_TAB_UNIT);
			}
		}
		);
		EventDelegate.Add(tabParts.onChange, () =>
		{
			if (tabParts.value)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				currentType = Tabtype.Parts;
				if (tabPartsAction != null)
				{
					tabPartsAction();
				}

				Heaven.ToolLog.SetLogAction(LogActionDef.PRESENTBOX_TAB_PARTS);
			}
		}
		);
		EventDelegate.Add(tabVParts.onChange, () =>
		{
			if (tabVParts.value)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				currentType = Tabtype.VParts;
				if (tabVPartsAction != null)
				{
					tabVPartsAction();
				}

				Heaven.ToolLog.SetLogAction(LogActionDef.PRESENTBOX_TAB_VPARTS);
			}
		}
	   );
		EventDelegate.Add(tabPilotChip.onChange, () =>
		{
			if (tabPilotChip.value)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				currentType = Tabtype.PilotChip;
				if (tabPilotChipAction != null)
				{
					tabPilotChipAction();
				}

				Heaven.ToolLog.SetLogAction(LogActionDef.PRESENTBOX_TAB_PILOTPARTS);
			}
		}
	   );
		EventDelegate.Add(tabItemAndOther.onChange, () =>
		{
			if (tabItemAndOther.value)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				currentType = Tabtype.ItemAndOther;
				if (tabItemAndOtherAction != null)
				{
					tabItemAndOtherAction();
				}

				Heaven.ToolLog.SetLogAction(LogActionDef.PRESENTBOX_TAB_ITEM);
			}
		}
		);
		EventDelegate.Add(tabShip.onChange, () =>
		{
			if (tabShip.value)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				currentType = Tabtype.Ship;
				if (tabShipAction != null)
				{
					tabShipAction();
				}

				Heaven.ToolLog.SetLogAction(LogActionDef.PRESENTBOX_TAB_SHIP);
			}
		}
		);
		EventDelegate.Add(tabSupport.onChange, () =>
		{
			if (tabSupport.value)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				currentType = Tabtype.Support;
				if (tabSupportAction != null)
				{
					tabSupportAction();
				}

				Heaven.ToolLog.SetLogAction(LogActionDef.PRESENTBOX_TAB_SUPPORT);
			}
		}
		);
		// Unlike the tab handlers, this one runs on both on and off and saves 1 or 0 under the key
		// that Awake reads back on the next load.
		EventDelegate.Add(effectSkip.onChange, () =>
		{
			SeManager.PlaySE(SECommonDef.SELECT, false);
			SystemFunction.SaveUserInt(PRESENT_EFFECT_SKIP_KEY, effectSkip.value ? 1 : 0);
		}
	  );
	}


	/// <summary>
	/// 全て受け取るボタンの表示切り替え
	/// </summary>
	/// <param name="count"></param>
	public void AllBtnEnbale(int count)
	{
		// The button is shown when count is zero or below and hidden when count is positive; for
		// example, count 3 hides it and count 0 shows it.
		allBtn
			.GetComponent<NGUIWidgetSwitch>()
			.SetActive(count <= 0, false);
	}

	/// <summary>
	/// 選択して受け取るボタンと選択数の数字表示:
	/// </summary>
	/// <param name="selectNum"></param>
	public void UpdateSelectNum(int selectNum)
	{
		// The number goes to selectInfo's num label, and the select button is shown only when at
		// least one item is selected: 2 shows it, 0 hides it.
		selectInfo.num.text = selectNum.ToString();
		selectBtn.GetComponent<NGUIWidgetSwitch>().SetActive(selectNum > 0, false);
	}

	//=========================================================
	// Class
	//=========================================================
	/// <summary>
	/// 所持数の表示管理クラス
	/// </summary>
	[Serializable]
	public class ValueInfo
	{
		/// <summary>
		/// A label pair for a count and its maximum; [Serializable] lets Unity show both fields in
		/// the inspector inside PresentBoxView.
		/// </summary>
		public UILabel num;
		public UILabel max;
	}
}
