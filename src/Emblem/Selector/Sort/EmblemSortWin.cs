/*
 * Popup with two sort buttons, one for update order and one for rarity. Open adds ChangeSortType
 * to the caller's callback, and Init lights the current sort's button and wires both buttons. A
 * tap reports its sort type only if it differs from the current one, then plays a sound and closes
 * the window; tapping the current sort just closes it. Unlike the filter window, no tap goes back
 * to NONE. The close handler clears the window's group.
 */
using System;
using UnityEngine;

namespace Emblem.Selector.Sort
{
	public class EmblemSortWin : SortAndFilterBase
	{
		private const string Group = "emblem_sort_win";
		private const string EmblemSortWinPath = "Assets/Design/MenuUI/MenuFlow/Friend/FriendTabBar/Prefab/panel_emblem_sort.prefab";

		/// <summary>
		/// Used only in the priority button's check, where its integer value is compared with the
		/// current sort type's.
		/// </summary>
		private enum ButtonType : int
		{
			PRIORITY = 0, //!< お知らせ順
			RARITY = 1, //!< レア度順
			MAX,
		}

		public Action<SortAndFilterDef.EmblemSortType> SelectedAction;

		[SerializeField]
		private UIEventListener m_btnPriority; 
		[SerializeField]
		private NGUIWidgetSwitch m_activePriority; 
		[SerializeField]
		private UIEventListener m_btnRarity; 
		[SerializeField]
		private NGUIWidgetSwitch m_activeRarity; 

		//現在のソート方法
		private SortAndFilterDef.EmblemSortType m_currentSortType;

		void Awake()
		{
 		}

		/// <summary>
		/// ウィンドウを開く
		/// </summary>
		/// <param name="currentSortType">現在のソート順</param>
		/// <param name="selectedAction">選択時の処理</param>
		public static void Open(SortAndFilterDef.EmblemSortType currentSortType, Action<SortAndFilterDef.EmblemSortType> selectedAction)
		{
			var panel = UIManager.InstantiatePanel(EmblemSortWinPath, EmblemSortWin.Group);
			EmblemSortWin sortWin = panel.GetComponent<EmblemSortWin>();
			// The caller's handler runs first, then the highlight update; a null selectedAction
			// leaves only the update.
			selectedAction += (SortAndFilterDef.EmblemSortType type) => 
			{
				sortWin.ChangeSortType(type);
			};
			sortWin.Init(currentSortType, selectedAction);

			sortWin.winBase.ClosedDelegate = (WindowBase winBase) =>
			{
				UIManager.ClearGroup(EmblemSortWin.Group);
			};

			sortWin.winBase.Open(SECommonDef.NONE, true);
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		private void Init(SortAndFilterDef.EmblemSortType sortType, Action<SortAndFilterDef.EmblemSortType> selectedAction)
		{
			m_currentSortType = sortType;
			SelectedAction = selectedAction;
			if(m_currentSortType != SortAndFilterDef.EmblemSortType.NONE)
			{
				SetLight(GetSprite(m_currentSortType), LightType.ON);
			}

			m_btnPriority.onClick = (GameObject go_) => 
			{
				if (winBase.IsClosing) { return; }
				// Sends UPDATE only when the current sort's integer value is not 0
				// (ButtonType.PRIORITY).
				if((int)m_currentSortType != (int)ButtonType.PRIORITY)
				{
					if(SelectedAction != null)
					{
						SelectedAction(SortAndFilterDef.EmblemSortType.UPDATE);
					}
				}
				//選択SE
				SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close(SECommonDef.NONE, true);
			};

			m_btnRarity.onClick = (GameObject go_) => 
			{
				if (winBase.IsClosing) { return; }
				// Rarity is reported only if it is not already the current sort; tapping it again
				// just closes the window.
				if(m_currentSortType != SortAndFilterDef.EmblemSortType.RARITY)
				{
					if( SelectedAction != null)
					{
						SelectedAction(SortAndFilterDef.EmblemSortType.RARITY);
					}
				}
				//選択SE
				SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close(SECommonDef.NONE, true);
			};
		}

		/// <summary>
		/// 対象UISpriteを取得
		/// </summary>
		/// <returns>対象UISprite</returns>
		private UISprite GetSprite(SortAndFilterDef.EmblemSortType sortType)
		{
			// UPDATE maps to the priority button and RARITY to the rarity button; every other type
			// gives null, which SetLight ignores.
			switch(sortType)
			{
				case SortAndFilterDef.EmblemSortType.UPDATE:
					return m_btnPriority.GetComponent<UISprite>();
				case SortAndFilterDef.EmblemSortType.RARITY:
					return m_btnRarity.GetComponent<UISprite>();
				default:
					return null;
			}
		}

		/// <summary>
		/// ライトを変える
		/// </summary>
		private void ChangeSortType(SortAndFilterDef.EmblemSortType changeSortType)
		{
			// Returns the previously lit button to its default sprite before recording the new
			// type.
			if(m_currentSortType != SortAndFilterDef.EmblemSortType.NONE)
			{
				SetLight(GetSprite(m_currentSortType), LightType.OFF);
			}
			m_currentSortType = changeSortType;
			SetLight(GetSprite(m_currentSortType), LightType.OFF);
		}
	}
}
