/*
 * Popup with four category buttons that set the emblem list's filter. Open creates the panel and
 * adds ChangeFilterType to the caller's callback, so the button highlight follows the choice. Init
 * lights the current category and wires each button. A tap reports that category, or NONE when it
 * is the category the window opened with, then plays a sound and closes the window. The close
 * handler clears the window's group.
 */
using System;
using UnityEngine;

namespace Emblem.Selector.Filter
{
	public class EmblemFilterWin : SortAndFilterBase
	{
		private const string Group = "emblem_filter_win";
		private const string EmblemFilterWinPath = "Assets/Design/MenuUI/MenuFlow/Friend/FriendTabBar/Prefab/panel_emblem_filter.prefab";

		/// <summary>
		/// Caller's callback combined with ChangeFilterType by Open; the caller's handler runs
		/// first, then the highlight update.
		/// </summary>
		public Action<SortAndFilterDef.EmblemFilterType> SelectedAction;

		[SerializeField]
		private UIEventListener m_btnAchivement; 
		[SerializeField]
		private UIEventListener m_btnEvent; 
		[SerializeField]
		private UIEventListener m_btnEntry; 
		[SerializeField]
		private UIEventListener m_btnOther; 

		//現在の選択
		private SortAndFilterDef.EmblemFilterType currentFilterType;

		/// <summary>
		/// ウィンドウを開く
		/// </summary>
		public static void Open(SortAndFilterDef.EmblemFilterType currentSortType, Action<SortAndFilterDef.EmblemFilterType> selectedAction)
		{
			var panel = UIManager.InstantiatePanel(EmblemFilterWinPath, EmblemFilterWin.Group);
			EmblemFilterWin filterWin = panel.GetComponent<EmblemFilterWin>();
			// If the caller passed null, the combined delegate is just the highlight update.
			selectedAction += (SortAndFilterDef.EmblemFilterType type) => 
			{
				filterWin.ChangeFilterType(type);
			};
			filterWin.Init(currentSortType, selectedAction);

			filterWin.winBase.ClosedDelegate = (WindowBase winBase) =>
			{
				UIManager.ClearGroup(EmblemFilterWin.Group);
			};

			filterWin.winBase.Open(SECommonDef.NONE, true);
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		private void Init(SortAndFilterDef.EmblemFilterType currentType, Action<SortAndFilterDef.EmblemFilterType> selectedAction)
		{
			SelectedAction = selectedAction;
			currentFilterType = currentType;
			// NONE has no button, so nothing is lit.
			if(currentType != SortAndFilterDef.EmblemFilterType.NONE)
			{
				SetLight(GetSprite(currentFilterType), LightType.ON);
			}

			// Taps during the closing animation are ignored, so a double tap reports only once.
			m_btnAchivement.onClick = (GameObject self) =>
			{
				if (winBase.IsClosing) { return; }
				// This handler tests the parameter while the others test the field; after Init
				// both hold the same delegate.
				if(selectedAction != null)
				{
					// Toggle rule: opening with ACHIVEMENT and tapping it again sends NONE, which
					// clears the filter.
					if(currentType != SortAndFilterDef.EmblemFilterType.ACHIVEMENT)
					{
						SelectedAction(SortAndFilterDef.EmblemFilterType.ACHIVEMENT);
					}
					else
					{
						SelectedAction(SortAndFilterDef.EmblemFilterType.NONE);
					}
				}
				//選択SE
				SeManager.PlaySE(SECommonDef.SELECT);
				// Every choice closes the window; the ClosedDelegate set in Open then clears the
				// group.
				winBase.Close(SECommonDef.NONE, true);
			};

			m_btnEvent.onClick = (GameObject self) => 
			{
				if (winBase.IsClosing) { return; }
				if(SelectedAction != null)
				{
					if(currentType != SortAndFilterDef.EmblemFilterType.EVENT)
					{
						SelectedAction(SortAndFilterDef.EmblemFilterType.EVENT);
					}
					else
					{
						SelectedAction(SortAndFilterDef.EmblemFilterType.NONE);
					}
				}
				//選択SE
				SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close(SECommonDef.NONE, true);
			};

			m_btnEntry.onClick = (GameObject self) => 
			{
				if (winBase.IsClosing) { return; }
				if(SelectedAction != null)
				{
					if(currentType != SortAndFilterDef.EmblemFilterType.ENTRY)
					{
						SelectedAction(SortAndFilterDef.EmblemFilterType.ENTRY);
					}
					else
					{
						SelectedAction(SortAndFilterDef.EmblemFilterType.NONE);
					}
				}
				//選択SE
				SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close(SECommonDef.NONE, true);
			};

			m_btnOther.onClick = (GameObject self) => 
			{
				if (winBase.IsClosing) { return; }
				if(SelectedAction != null)
				{
					if(currentType != SortAndFilterDef.EmblemFilterType.OTHER)
					{
						SelectedAction(SortAndFilterDef.EmblemFilterType.OTHER);
					}
					else
					{
						SelectedAction(SortAndFilterDef.EmblemFilterType.NONE);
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
		private UISprite GetSprite(SortAndFilterDef.EmblemFilterType filterType)
		{
			// Maps a filter to its button's sprite; NONE and any other value give null, which
			// SetLight ignores.
			switch(filterType)
			{
				case SortAndFilterDef.EmblemFilterType.ACHIVEMENT:
					return m_btnAchivement.GetComponent<UISprite>();
				case SortAndFilterDef.EmblemFilterType.EVENT:
					return m_btnEvent.GetComponent<UISprite>();
				case SortAndFilterDef.EmblemFilterType.ENTRY:
					return m_btnEntry.GetComponent<UISprite>();
				case SortAndFilterDef.EmblemFilterType.OTHER:
					return m_btnOther.GetComponent<UISprite>();
				default:
					return null;
			}
		}

		/// <summary>
		/// ライトを変える
		/// </summary>
		private void ChangeFilterType(SortAndFilterDef.EmblemFilterType changeFilterType)
		{
			// Returns the previously lit button to its default sprite before recording the new
			// type.
			if(currentFilterType != SortAndFilterDef.EmblemFilterType.NONE)
			{
				SetLight(GetSprite(currentFilterType), LightType.OFF);
			}
			currentFilterType = changeFilterType;
			if(currentFilterType != SortAndFilterDef.EmblemFilterType.NONE)
			{
				SetLight(GetSprite(currentFilterType), LightType.OFF);
			}
		}
	}
}
