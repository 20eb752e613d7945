/*
 * Drives a selectable unit card list. Init stores the view, selection mode, cap and empty-hint
 * object. LoadItemStart or LoadItemFavoriteSelectStart makes sure the memorized list is ready,
 * then ExecLoadItem filters and sorts the cards and hands them to the view together with
 * callbacks. iconStateList holds per-card display state, which IconState turns into selectIcons
 * and UnselectableIcons. SelectCard and RemoveSelect keep selection orders, icons and counts in
 * step and report through SelectedAction. Init must run before loading, because it creates the
 * selection lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ユニット一覧画面
/// </summary>
public class UnitCardListWin : SingletonBase<UnitCardListWin>
{
	/// <summary>
	/// 強制フィルター
	/// </summary>
	public delegate SSvCard[] ForceFilterDelegate(SSvCard[] card_list);

	/// <summary>
	/// アイコンを選択した時のアクション
	/// </summary>
	public Action<List<Tuple<SSvCard, int>>> SelectedAction;

	/// <summary>
	/// 編集終了時のアクション
	/// </summary>
	public Action<List<Tuple<SSvCard, int>>> SelectedFinished;

	/// <summary>
	/// 決定ボタンのアクション
	/// </summary>
	public Action DecisionButtonAction;

	/// <summary>
	/// 特別な能力
	/// </summary>
	public StructDefExtentions.SpecificAbilityType SpecificAbilityType
	{
		get { return currentSpecificAbilityType; }
	}

	/// <summary>
	/// ソート拡張アクション
	/// </summary>
	public Func<List<SSvCard>, List<SSvCard>> SortExtensionAction;

	/// <summary>
	/// 選択したカードリストView
	/// </summary>
	UnitCardListView view;

	/// <summary>
	/// 選択中のカードリスト × 順序(Key:SSvCardの値 Value:順序)
	/// </summary>
	List<Tuple<SSvCard, int>> selectIcons;
	/// <summary>
	/// Number of selected cards, read by the view through a callback in ExecLoadItem. Resets set it
	/// to 0, and IconState, RemoveSelect and multi-select set it to selectIcons.Count.
	/// </summary>
	public int GetSelectCardNum { get; set; }
	/// <summary>
	/// 選択不可なアイコン(compositeでは0個以下)
	/// </summary>
	List<SSvCard> UnselectableIcons;

	/// <summary>
	/// SINGLE replaces the selection on each tap, MULTIPLE toggles cards up to maxSelectNum, and
	/// OPEN_DETAIL opens the icon's detail instead of selecting.
	/// </summary>
	BelongingsList.SelectIconType selectType;
	BelongingsList.SelectShowTop selectedShowTop;
	/// <summary>
	/// In SelectCard a value of zero or less removes the cap on how many cards can be selected.
	/// </summary>
	int maxSelectNum;
	List<SortAndFilterDef.UnitSortType> currentSortList;
	List<FilterGroup> currentFilterList;
	StructDefExtentions.SpecificAbilityType currentSpecificAbilityType;
	DispInfo.ShowTarget showFilterType;
	DispInfo.ShowTarget showSortType;
	/// <summary>
	/// Lock mode. ExistUnSelectable may let cards listed in UnselectableIcons be tapped, and
	/// ResetSelect leaves cards with is_lock 1 or 2 untouched.
	/// </summary>
	bool lockStateFlag;
	GameObject emptyObj;
	bool isFavoriteSelect;
	/// <summary>
	/// Kept so that ReLoadMultiCondition and the favorite loads apply the filter that the last
	/// LoadItemStart was given.
	/// </summary>
	ForceFilterDelegate forceFilterDelegateFunction;
	Action<bool, long> belong_team_change_delegate;
	/// <summary>
	/// Each entry holds the icon type, the unselectable flag, the selection order and the card.
	/// IconState replaces the whole list, SelectCard appends to it, and removals take entries out
	/// by uniq_id.
	/// </summary>
	List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> iconStateList = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
	/// <summary>
	/// Handed to the view only through a callback in ExecLoadItem; it is set by IconUniq.
	/// </summary>
	List<Tuple<IconBaseManager.IconUniq, SSvCard>> iconUniqList = new List<Tuple<IconBaseManager.IconUniq, SSvCard>>();
	/// <summary>
	/// UIDs whose lock was set to 0 on a detail screen. In lock mode ExistUnSelectable treats these
	/// cards as selectable.
	/// </summary>
	List<long> DetailLockToDefaultList = new List<long>();
	/// <summary>
	/// Filled through view.LoadItem. Every later icon update in this class walks this list.
	/// </summary>
	List<IconBaseManager> iconManagerList = new List<IconBaseManager>();

	/// <summary>
	/// セッターとゲッター
	/// </summary>
	public List<FilterGroup> SetFilterTypeList { set { currentFilterList = value; } }
	public List<FilterGroup> GetFilterTypeList { get { return currentFilterList; } }
	public List<SortAndFilterDef.UnitSortType> GetSortTypeList { get { return currentSortList; } }


	public DispInfo.ShowTarget GetShowFilterType
	{
		get { return showFilterType; }
	}

	public DispInfo.ShowTarget GetShowSortType
	{
		get { return showSortType; }
	}

	public List<IconBaseManager> IconManagerList
	{
		get { return iconManagerList; }
	}

	/// <summary>
	/// Init
	/// </summary>
	public void Init(UnitCardListView view, BelongingsList.SelectIconType selectType, int maxSelectNum, BelongingsList.SelectShowTop selectedShowTop, GameObject emptyObj, Action<bool, long> belong_team_change_delegate = null)
	{
		this.view = view;
		this.selectType = selectType;
		this.maxSelectNum = maxSelectNum;
		this.selectedShowTop = selectedShowTop;
		this.emptyObj = emptyObj;
		this.belong_team_change_delegate = belong_team_change_delegate;
		// New lists discard any earlier selection. IconState, SelectCard and ResetSelect use these
		// lists without null checks, so Init has to come first.
		selectIcons = new List<Tuple<SSvCard, int>>();
		UnselectableIcons = new List<SSvCard>();
	}

	/// <summary>
	/// Listデータのロード
	/// </summary>
	public void LoadItemStart(List<SortAndFilterDef.UnitSortType> currentSortType, DispInfo.ShowTarget showFilterType = DispInfo.ShowTarget.ALL, DispInfo.ShowTarget showSortType = DispInfo.ShowTarget.ALL, Action onLoadStart = null, Action onLoaded = null, bool lockStateFlag = false, StructDefExtentions.SpecificAbilityType specificAbilityType = StructDefExtentions.SpecificAbilityType.NONE)
	{
		// Forwards a new empty filter group list and leaves the force filter null.
		LoadItemStart(new List<FilterGroup>(), currentSortType, showFilterType, showSortType, onLoadStart, onLoaded, lockStateFlag, specificAbilityType);
	}

	/// <summary>
	/// Listデータのロード
	/// </summary>
	public void LoadItemStart(List<FilterGroup> currentFilterTypeList, List<SortAndFilterDef.UnitSortType> currentSortTypeList, DispInfo.ShowTarget showFilterType = DispInfo.ShowTarget.ALL, DispInfo.ShowTarget showSortType = DispInfo.ShowTarget.ALL, Action onLoadStart = null, Action onLoaded = null, bool lockStateFlag = false, StructDefExtentions.SpecificAbilityType specificAbilityType = StructDefExtentions.SpecificAbilityType.NONE, ForceFilterDelegate force_filter = null)
	{
		currentSpecificAbilityType = specificAbilityType;
		currentFilterList = currentFilterTypeList;
		currentSortList = currentSortTypeList;
		this.showFilterType = showFilterType;
		this.showSortType = showSortType;
		this.lockStateFlag = lockStateFlag;
		isFavoriteSelect = false;
		forceFilterDelegateFunction = force_filter;

		// A MemoState of EMPTY first refreshes the memorized list and continues in its callback,
		// while MEMORIZED loads at once. Any other state loads nothing and calls neither
		// onLoadStart nor onLoaded.
		if (UnitCardListDataModel.Instance.MemoState == UnitCardListDataModel.MEMO_STATE.EMPTY)
		{
			UnitCardListDataModel.UpdateMemorizedUnitList(() =>
			{
				// If the view has been destroyed or unset by the time the callback runs, loading
				// stops without any callbacks.
				if (view == null)
				{
					return;
				}

				if (onLoadStart != null)
				{
					onLoadStart();
				}

				// Uses the values the lambda captured, which match the fields set above unless
				// another load has changed them in between.
				ExecLoadItem(lockStateFlag, specificAbilityType, onLoaded, force_filter);
			});
		}
		else if (UnitCardListDataModel.Instance.MemoState == UnitCardListDataModel.MEMO_STATE.MEMORIZED)
		{
			if (onLoadStart != null)
			{
				onLoadStart();
			}
			ExecLoadItem(lockStateFlag, specificAbilityType, onLoaded, force_filter);
		}
	}

	/// <summary>
	/// お気に入りSelect Listデータのロード
	/// </summary>
	public void LoadItemFavoriteSelectStart(List<SortAndFilterDef.UnitSortType> currentSortTypeList, DispInfo.ShowTarget showFilterType = DispInfo.ShowTarget.ALL, DispInfo.ShowTarget showSortType = DispInfo.ShowTarget.ALL, Action onLoadStart = null, Action onLoaded = null, bool lockStateFlag = false, StructDefExtentions.SpecificAbilityType specificAbilityType = StructDefExtentions.SpecificAbilityType.NONE)
	{
		LoadItemFavoriteSelectStart(new List<FilterGroup>(), currentSortTypeList, showFilterType, showSortType, onLoadStart, onLoaded, lockStateFlag, specificAbilityType);
	}

	/// <summary>
	/// おすすめSelect Listデータのロード
	/// </summary>
	public void LoadItemFavoriteSelectStart(List<FilterGroup> currentFilterTypeList, List<SortAndFilterDef.UnitSortType> currentSortTypeList, DispInfo.ShowTarget showFilterType = DispInfo.ShowTarget.ALL, DispInfo.ShowTarget showSortType = DispInfo.ShowTarget.ALL, Action onLoadStart = null, Action onLoaded = null, bool lockStateFlag = false, StructDefExtentions.SpecificAbilityType specificAbilityType = StructDefExtentions.SpecificAbilityType.NONE)
	{
		currentSpecificAbilityType = specificAbilityType;
		currentFilterList = currentFilterTypeList;
		currentSortList = currentSortTypeList;
		this.showFilterType = showFilterType;
		this.showSortType = showSortType;
		this.lockStateFlag = lockStateFlag;
		// Makes GetFilterAndSortList read from FavoriteSelectListDataModel instead of the user's
		// card list. It stays true until the next LoadItemStart.
		isFavoriteSelect = true;

		if (FavoriteSelectListDataModel.Instance.MemoState == FavoriteSelectListDataModel.MEMO_STATE.EMPTY)
		{
			FavoriteSelectListDataModel.UpdateMemorizedFavoriteSelectList(() =>
			{
				if (view == null)
				{
					return;
				}

				if (onLoadStart != null)
				{
					onLoadStart();
				}

				// Passes the stored force filter, not a parameter, so the filter from an earlier
				// LoadItemStart still applies here.
				ExecLoadItem(lockStateFlag, specificAbilityType, onLoaded, forceFilterDelegateFunction);
			});
		}
		else if (FavoriteSelectListDataModel.Instance.MemoState == FavoriteSelectListDataModel.MEMO_STATE.MEMORIZED)
		{
			if (onLoadStart != null)
			{
				onLoadStart();
			}
			ExecLoadItem(lockStateFlag, specificAbilityType, onLoaded, forceFilterDelegateFunction);
		}
	}

	/// <summary>
	/// Listデータのリロード
	/// </summary>
	public void ClearAllItem()
	{
		view.ClearAllItem();
	}

	/// <summary>
	/// Listデータのリロード複数条件
	/// </summary>
	public void ReLoadMultiCondition(List<FilterGroup> filterTypeList = null, List<SortAndFilterDef.UnitSortType> sortTypeList = null, bool reset = false)
	{
		// A null argument keeps the current list, so a caller can change only the filter or only
		// the sort.
		if (filterTypeList != null)
		{
			currentFilterList = filterTypeList;
		}

		if (sortTypeList != null)
		{
			currentSortList = sortTypeList;
		}

		if (reset)
		{
			//リセットがtrueの場合は、選択されているカードをリストから外す
			foreach (var card in selectIcons)
			{
				// Drops the state entries of selected cards so the reloaded icons stop showing
				// them as selected.
				var r = Array.Find(iconStateList.ToArray(), t => t.Item4.uniq_id == card.Item1.uniq_id);
				iconStateList.Remove(r);
			}

			// IconState rebuilds selectIcons and UnselectableIcons from the trimmed list; the
			// count is then forced to zero.
			IconState(iconStateList);
			GetSelectCardNum = 0;
		}

		// onLoaded is null, so a reload updates the empty hint but does not repeat the original
		// load callback.
		ExecLoadItem(lockStateFlag, currentSpecificAbilityType, null, forceFilterDelegateFunction);
	}

	/// <summary>
	/// アイコン設定
	/// </summary>
	/// <param name="list">アイコン情報リスト</param>
	public void IconState(List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> list)
	{
		// Both derived lists are rebuilt from scratch. A card counts as selected when its type is
		// SelectedNum, Selected or Selecting, keeping Item3 as its order, and as unselectable when
		// Item2 is true; one entry can be both. Example: (SelectedNum, false, 2, A) adds (A, 2) to
		// selectIcons.
		selectIcons.Clear();
		UnselectableIcons.Clear();
		// Keeps the caller's list reference rather than a copy, so later adds and removes here
		// change that list too.
		iconStateList = list;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].Item1 == IconBaseManager.IconType.SelectedNum || list[i].Item1 == IconBaseManager.IconType.Selected || list[i].Item1 == IconBaseManager.IconType.Selecting)
			{
				selectIcons.Add(new Tuple<SSvCard, int>(list[i].Item4, list[i].Item3));
			}

			if (list[i].Item2 == true)
			{
				UnselectableIcons.Add(list[i].Item4);
			}
		}

		GetSelectCardNum = selectIcons.Count;
	}

	/// <summary>
	/// アイコン設定
	/// </summary>
	/// <param name="list">アイコン情報リスト</param>
	public void IconUniq(List<Tuple<IconBaseManager.IconUniq, SSvCard>> list)
	{
		iconUniqList = list;
	}

	/// <summary>
	/// タッチイベント
	/// </summary>
	/// <param name="flag">タップイベント有効にするかどうか（true：有効、false：無効）</param>
	public void TouchEvent(bool flag)
	{
		if (flag)
		{
			SystemFunction.EnableEvents(view.gameObject);
		}
		else
		{
			SystemFunction.DisableEvents(view.gameObject, true);
		}
	}

	/// <summary>
	/// リセット処理
	/// </summary>
	public void ResetSelect()
	{
		// Unlike ReLoadMultiCondition, this resets icons in place without reloading the list.
		GetSelectCardNum = 0;

		//リセットした(ソート再指定)時に選択してあるカードをリストから外す
		foreach (var card in selectIcons)
		{
			var r = Array.Find(iconStateList.ToArray(), t => t.Item4.uniq_id == card.Item1.uniq_id);
			iconStateList.Remove(r);
		}

		selectIcons.Clear();

		// Icons showing a selection number or nothing go back to None, except locked cards
		// (is_lock 1 or 2) in lock mode, which keep their look. Every icon's max-selection
		// gray-out is cleared.
		foreach (IconBaseManager icon in iconManagerList)
		{
			if (icon.GetIconType == IconBaseManager.IconType.SelectedNum || icon.GetIconType == IconBaseManager.IconType.None)
			{
				if (lockStateFlag && icon.CardData != null)
				{
					SSvCard card = icon.CardData;

					if (card.is_lock == 1 || card.is_lock == 2)
					{
						continue;
					}
				}

				icon.SetIconType(IconBaseManager.IconType.None);
			}

			icon.SelectMaxGrayOut(false);
		}

		if (SelectedAction != null)
		{
			// Reports the now empty selection.
			SelectedAction(selectIcons);
		}
	}

	/// <summary>
	/// 選択中リストからカードの削除
	/// </summary>
	/// <param name="icon">カードのアイコン情報</param>
	/// <param name="uid">カードのUID</param>
	/// <returns></returns>
	public bool RemoveSelect(IconBaseManager icon, long uid)
	{
		// Returns true when the uid was selected and is now deselected. SelectCard treats false as
		// a request to add the card.
		Tuple<SSvCard, int> t = Array.Find(selectIcons.ToArray(), _t => _t.Item1.uniq_id == uid);

		if (t != null)
		{
			selectIcons.Remove(t);

			var r = Array.Find(iconStateList.ToArray(), _t => _t.Item4.uniq_id == uid);
			iconStateList.Remove(r);

			// The count is now below the cap, so icons grayed out at the limit are restored,
			// including the tapped one.
			if (maxSelectNum >= 0 && selectIcons.Count != maxSelectNum)
			{
				GrayOutIcon(false);
				icon.SelectMaxGrayOut(false);
			}

			// 選択番号を繰り上げる
			List<IconBaseManager> icons = iconManagerList.FindAll(_t => _t.GetSelectIdx > icon.GetSelectIdx);

			// Renumbers everything ordered after the removed card: icons, state entries and
			// selections all drop by one. Example: orders 1, 2, 3 with 2 removed become 1, 2.
			// These steps read icon.GetSelectIdx, so they run before the icon's own type is reset
			// below.
			foreach (var i in icons)
			{
				i.SetIconType(i.GetIconType, i.GrayOutType, i.GetSelectIdx - 1);
			}

			foreach (var i in iconStateList.FindAll(_t => _t.Item3 > icon.GetSelectIdx))
			{
				i.Item3--;
			}

			foreach (var i in selectIcons.FindAll(_t => _t.Item2 > icon.GetSelectIdx))
			{
				i.Item2--;
			}

			// レベルマックスがアイコンに表示されていた場合は表示をクリアする。
			if (icon.GetIconType != IconBaseManager.IconType.Locked)
			{
				// Locked icons keep their type; any other deselected icon returns to None.
				icon.SetIconType(IconBaseManager.IconType.None);
			}

			// Count and callback are updated only after renumbering, so listeners see consecutive
			// orders.
			GetSelectCardNum = selectIcons.Count;

			if (SelectedAction != null)
			{
				SelectedAction(selectIcons);
			}

			SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);

			return true;
		}

		return false;
	}

	/// <summary>
	/// キャッシュ化しているユニット情報を更新(合成画面の盗む)
	/// </summary>
	/// <param name="unit_changed">装備を設定したユニット情報</param>
	/// <param name="uid_unit_been_robbed">パイロットを盗まれたユニットのUID</param>
	public void UpdateUnitCacheInfo(SSvUnit unit_changed, long uid_unit_been_robbed)
	{
		// Moves a pilot between two units in the cache. The robbed unit's card gets p_chip_bid 0,
		// and its icon loses the pilot face and the designated effect. The receiving unit's card
		// and icon take unit_changed.p_chip_bid. Nothing happens for a uid of 0 or less or a null
		// unit.
		if (uid_unit_been_robbed > 0 && iconStateList != null && unit_changed != null)
		{
			for (int i = 0; i < iconStateList.Count; ++i)
			{
				if (iconStateList[i] != null && iconStateList[i].Item4 != null)
				{
					if (iconStateList[i].Item4.uniq_id == uid_unit_been_robbed)
					{
						// パイロットを盗まれたユニットなので0
						iconStateList[i].Item4.p_chip_bid = 0;
					}
					else if (iconStateList[i].Item4.uniq_id == unit_changed.uid)
					{
						iconStateList[i].Item4.p_chip_bid = unit_changed.p_chip_bid;
					}
				}
			}

			// Card data and shown icons are separate lists, so each is updated on its own.
			for (int i = 0; i < iconManagerList.Count; ++i)
			{
				if (iconManagerList[i] != null)
				{
					if (iconManagerList[i].CardUID == uid_unit_been_robbed)
					{
						// パイロットを盗まれたユニットなので0
						iconManagerList[i].UpdatePilotFace(0);
						iconManagerList[i].UpdateDesignatedEffect(false);
					}
					else if (iconManagerList[i].CardUID == unit_changed.uid)
					{
						iconManagerList[i].UpdatePilotFace(unit_changed.p_chip_bid);
					}
				}
			}
		}
	}

	/// <summary>
	/// キャッシュ化しているユニット情報を更新(合成の盗む➝編成選択画面に戻ったとき)
	/// </summary>
	/// <param name="unit_changed">更新をかけるユニット情報</param>
	public void UpdateUnitCacheInfoFromPilotChipCustom(SSvUnit unit_changed)
	{
		// Only icons are refreshed here; cached cards in iconStateList keep their current
		// p_chip_bid.
		if (iconStateList != null && unit_changed != null)
		{
			for (int i = 0; i < iconManagerList.Count; ++i)
			{
				if (iconManagerList[i] != null && iconManagerList[i].CardUID == unit_changed.uid)
				{
					iconManagerList[i].UpdatePilotFace(unit_changed.p_chip_bid);
				}
			}
		}
	}

	/// <summary>
	/// 詳細画面（合成、内の更新時に）で、アイコンの表示を正しい表示に更新する。
	/// </summary>
	/// <param name="uniq_id"></param>
	/// <param name="lock_state"></param>
	public void UpdateDetailLockState(long uniq_id, int lock_state)
	{
		// Lock state 0 adds the uid once and any positive state removes it; a negative state
		// changes nothing. Example: unlocking and then locking again leaves the uid out.
		if (DetailLockToDefaultList.Contains(uniq_id))
		{
			if (lock_state > 0)
			{
				DetailLockToDefaultList.Remove(uniq_id);
			}
		}
		else
		{
			if (lock_state == 0)
			{
				DetailLockToDefaultList.Add(uniq_id);
			}
		}
	}


	/// <summary>
	/// 所持していない(選択不可)のは通常は所持していないのだが
	/// 合成等のロックできる場所では保持しておりロックされていないので選択できるはずである。それの判定用。
	/// </summary>
	/// <param name="uniq_id"></param>
	/// <returns></returns>
	public bool ExistLockStateOriginalUnSelectable(long uniq_id)
	{
		// True only when the uid is in UnselectableIcons, lock mode is on, and an entry for it has
		// type Base, Team, None or NotSell with the unselectable flag set. Exists is used only to
		// stop at the first match; its return value is ignored in favor of existLock.
		bool existLock = false;

		if (Array.Exists(UnselectableIcons.ToArray(), t => t.uniq_id == uniq_id))
		{
			if (lockStateFlag == true)
			{
				iconStateList.Exists(data =>
				{
					if (data.Item4.uniq_id == uniq_id)
					{
						if (data.Item1 == IconBaseManager.IconType.Base && data.Item2 == true)
						{
							existLock = true;
							return true;
						}
						else if (data.Item1 == IconBaseManager.IconType.Team && data.Item2 == true)
						{
							existLock = true;
							return true;
						}
						else if (data.Item1 == IconBaseManager.IconType.None && data.Item2 == true)
						{
							existLock = true;
							return true;
						}
						else if (data.Item1 == IconBaseManager.IconType.NotSell && data.Item2 == true)
						{
							existLock = true;
							return true;
						}
					}
					return false;
				});
			}
			return existLock;
		}

		return false;
	}

	/// <summary>
	/// 全てのチーム編成を変更からの通信復帰時にすべてのチーム編成を解除する。
	/// </summary>
	/// <param name="uniq_id"></param>
	public void UpdateTeamBelongAllClear(long uniq_id)
	{
		// Clears team membership for one card. Its cached team becomes 0, a matching icon shown as
		// Team or BaseUnselectableFromCrossOmega goes back to None with its selection index kept,
		// and the card leaves UnselectableIcons. A uid of 0 or less returns at once.
		if (uniq_id <= 0)
		{
			return;
		}

		if (iconStateList != null)
		{
			for (int i = 0; i < iconStateList.Count; ++i)
			{
				if (iconStateList[i] != null && iconStateList[i].Item4 != null)
				{
					if (iconStateList[i].Item4.uniq_id == uniq_id)
					{
						iconStateList[i].Item4.team = 0;
					}
				}
			}
		}

		for (int i = 0; i < iconManagerList.Count; ++i)
		{
			if (iconManagerList[i] != null)
			{
				if (iconManagerList[i].CardUID == uniq_id)
				{
					// 所属の状態を更新する
					if (iconManagerList[i].GetIconType == IconBaseManager.IconType.Team ||
						iconManagerList[i].GetIconType == IconBaseManager.IconType.BaseUnselectableFromCrossOmega)
					{
						iconManagerList[i].SetIconType(IconBaseManager.IconType.None, false, iconManagerList[i].GetSelectIdx);
					}
				}
			}
		}

		// 所属している場合は、強制的にそれを取り込む。本来何かしら処理が必要だと思うが面倒なので強制クリア。

		if (UnselectableIcons != null)
		{
			// Matches are collected first and removed afterwards, because removing while indexing
			// the same list would skip the entry after each removal.
			List<SSvCard> deleteObj = new List<SSvCard>();

			for (int i = 0; i < UnselectableIcons.Count; ++i)
			{
				if (UnselectableIcons[i] != null)
				{
					if (UnselectableIcons[i].uniq_id == uniq_id)
					{
						deleteObj.AddSafely(UnselectableIcons[i]);
					}
				}
			}

			foreach (SSvCard delete in deleteObj)
			{
				UnselectableIcons.Remove(delete);
			}
		}
	}

	/// <summary>
	/// ListViewのロードデータ処理
	/// </summary>
	void ExecLoadItem(bool lockStateFlag, StructDefExtentions.SpecificAbilityType specificAbilityType, Action onLoaded = null, ForceFilterDelegate force_filter = null)
	{
		// Rebuilt on every load. It reads selectIcons when the button fires, so it reports the
		// selection at that moment.
		DecisionButtonAction = () =>
		{
			if (SelectedFinished != null)
			{
				SelectedFinished(selectIcons);
			}
		};

		// Filtering and sorting come first, then the optional force filter, which sees the final
		// order and may drop or reorder cards.
		SSvCard[] cardList = GetFilterAndSortList(currentFilterList, currentSortList, specificAbilityType);

		if (force_filter != null)
		{
			cardList = force_filter(cardList);
		}

		// The state lists and the count go in as callbacks, so the view gets the current field
		// values each time it asks. Taps are routed to SelectCard with the stored cap.
		view.LoadItem(
			cardList,
			currentSortList,
			() =>
			{
				return iconStateList;
			},
			() =>
			{
				return iconUniqList;
			},
			lockStateFlag,
			iconManagerList,
			() =>
			{
				return GetSelectCardNum;
			},
			false,
			(card, icon) =>
			{
				SelectCard(card, icon, maxSelectNum);
			},
			maxSelectNum,
			isEmpty =>
			{
				// Shows the localized empty hint when the view reports no items and hides it
				// otherwise; onLoaded runs in both cases.
				if (isEmpty)
				{
					emptyObj.gameObject.SetActive(true);
					emptyObj.GetComponent<UILabel>().text = Localization.Get("UNIT_LIST_IS_EMPTY_HINT");
				}
				else
				{
					emptyObj.gameObject.SetActive(false);
				}

				if (onLoaded != null)
				{
					onLoaded();
				}
			},
			isFavoriteSelect);

		view.SetBelongTeamChangeDelegate(belong_team_change_delegate);
	}

	/// <summary>
	/// カードを選択した時の処理
	/// </summary>
	/// <param name="card">選択したカード</param>
	/// <param name="icon">選択したカードのアイコン情報</param>
	/// <param name="maxSelectNum">最大選択個数</param>
	void SelectCard(SSvCard card, IconBaseManager icon, int maxSelectNum)
	{

		// SINGLE replaces the selection with the tapped card using order -1, unless the card is
		// unselectable or, in lock mode, locked. Icons are not changed here.
		if (selectType == BelongingsList.SelectIconType.SINGLE)
		{
			//所持していない、所持もしていないようなカードは選択できない。（通常はDetailに遷移）
			if (ExistUnSelectable(card.uniq_id) == true)
			{
				return;
			}

			if (icon.LockStateFlag)
			{
				if (card.is_lock == 1 || card.is_lock == 2)
				{
					return;
				}
			}

			SeManager.PlaySE(SECommonDef.SELECT);

			// Clearing before adding keeps exactly one card selected.
			selectIcons.Clear();
			selectIcons.Add(new Tuple<SSvCard, int>(card, -1));

			if (SelectedAction != null)
			{
				SelectedAction(selectIcons);
			}
			// 単体選択は単体選択から変更しない
		}
		else if (selectType == BelongingsList.SelectIconType.MULTIPLE)
		{
			//所持していない、所持もしていないようなカードは選択できない。（通常はDetailに遷移）
			if (ExistUnSelectable(card.uniq_id) == true)
			{
				return;
			}

			if (icon.LockStateFlag)
			{
				if (card.is_lock == 1 || card.is_lock == 2)
				{
					return;
				}
			}

			// A tap on a selected card deselects it through RemoveSelect; otherwise the card is
			// added while under the cap. Example: with maxSelectNum 3 and two selected, the third
			// card gets order 3 and GrayOutIcon(true) grays the remaining None icons. A fourth
			// unselected card is then ignored.
			if (RemoveSelect(icon, card.uniq_id) == false)
			{
				if (maxSelectNum <= 0 || selectIcons.Count < maxSelectNum)
				{
					SeManager.PlaySE(SECommonDef.SELECT);

					// count + 1 before the add equals the new count, so orders stay 1 to n
					// together with RemoveSelect's renumbering.
					selectIcons.Add(new Tuple<SSvCard, int>(card, selectIcons.Count + 1));
					iconStateList.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.SelectedNum, false, selectIcons.Count, card));

					if (maxSelectNum > 0 && selectIcons.Count == maxSelectNum)
					{
						GrayOutIcon(true);
					}

					GetSelectCardNum = selectIcons.Count;
					icon.SetIconType(IconBaseManager.IconType.SelectedNum, false, selectIcons.Count);

					if (SelectedAction != null)
					{
						SelectedAction(selectIcons);
					}
				}
			}
		}
		else if (selectType == BelongingsList.SelectIconType.OPEN_DETAIL)
		{
			//連打防止後に実行される処理
			icon.OpenDetail();
		}
	}

	/// <summary>
	/// 所持していないのを通常は選択できない仕組みをして管理化しているのだが、
	/// どうしても選択できない部分（カードのロック状態は所持という条件として持っているが実際はロックしているだけで所持している状態ではない）
	/// </summary>
	/// <param name="uniq_id"></param>
	/// <returns></returns>
	bool ExistUnSelectable(long uniq_id)
	{
		// Cards not in UnselectableIcons return false. A listed card returns true unless lock mode
		// is on and one of its entries has a type other than Base, Team, NotSell or None while its
		// uid is in DetailLockToDefaultList. Entries of those four types leave the result
		// unchanged.
		if (Array.Exists(UnselectableIcons.ToArray(), t => t.uniq_id == uniq_id))
		{
			bool result = true;

			//現在リストがロックモードならばタップ自体は可能
			if (lockStateFlag == true)
			{
				iconStateList.Exists(data =>
				{
					if (data.Item4.uniq_id == uniq_id)
					{
						if (data.Item1 == IconBaseManager.IconType.Base || data.Item1 == IconBaseManager.IconType.Team || data.Item1 == IconBaseManager.IconType.NotSell || data.Item1 == IconBaseManager.IconType.None)
						{
							return false;
						}
						else
						{
							if (DetailLockToDefaultList.Contains(uniq_id))
							{
								result = false;
								return true;
							}
						}
					}
					return false;
				});
			}
			return result;
		}

		return false;
	}

	/// <summary>
	/// Maxの選択数に達したらそれ以外はグレー表示にする
	/// </summary>
	/// <param name="grayOut">グレーアウトするかどうか</param>
	void GrayOutIcon(bool grayOut)
	{
		// Only icons of type None are grayed out or restored; selected, locked or team icons keep
		// their look.
		foreach (IconBaseManager icon in iconManagerList)
		{
			if (icon.GetIconType == IconBaseManager.IconType.None)
			{
				icon.SelectMaxGrayOut(grayOut);
			}
		}
	}

	/// <summary>
	/// 選択中のユニットのアイコン表示を更新する
	/// </summary>
	public void UpdateIconState()
	{
		// Resets every icon to None, then reapplies the first state entry that matches its card
		// UID. Icons with no entry stay None, and nothing runs while iconStateList is null.
		if (iconStateList != null)
		{
			foreach (IconBaseManager icon in iconManagerList)
			{
				icon.SetIconType(IconBaseManager.IconType.None);

				var r = Array.Find(iconStateList.ToArray(), t => t.Item4.uniq_id == icon.CardUID);

				if (r != null)
				{
					icon.SetIconType(r.Item1, r.Item2, r.Item3);
				}
			}
		}
	}

	/// <summary>
	/// フィルターを元に絞り込みとソートを行う
	/// </summary>
	/// <param name="filterTypeList">フィルターの条件</param>
	/// <returns>ソートした結果のカードリスト</returns>
	private SSvCard[] GetFilterAndSortList(List<FilterGroup> filterTypeList, List<SortAndFilterDef.UnitSortType> sortTypeList, StructDefExtentions.SpecificAbilityType specificAbilityType)
	{
		//チュートリアル攻略中はソートは「評価順」
		if (Tutorial.TutorialManager.IsTutorial)
		{
			// The tutorial sorts by GET_HIGH alone, whatever the caller passed.
			sortTypeList = new List<SortAndFilterDef.UnitSortType>() { SortAndFilterDef.UnitSortType.GET_HIGH };
		}

		List<SSvCard> cards = null;

		if (isFavoriteSelect)
		{
			cards = FavoriteSelectListDataModel.Instance.GetAddFilterCardList(showFilterType, currentFilterList);
		}
		else
		{
			cards = UnitCardListDataModel.Instance.GetAddFilterCardList(showFilterType, UserInfo.Inst.CardList, currentFilterList);
		}

		// The same sortStart is used for both sources, so favorite cards are ordered like owned
		// ones.
		List<SSvCard> cardsSort = UnitCardListDataModel.Instance.sortStart(cards, sortTypeList);

		//対象の能力を持っているカードがあったら、先頭に持ってくる
		List<SSvCard> hasSpecificAbilityCards = cardsSort.FindAll(card =>
		{
			// Non-unit cards and units without base data never count as having the ability.
			if (card.type != GameDef.CARD_TYPE_UNIT)
			{
				return false;
			}

			SSvUnitBaseData baseData = DataContext.GetUnitBaseData(card.bid);

			if (baseData == null)
			{
				return false;
			}

			return baseData.IsSpecificAbility(specificAbilityType);
		});

		if (hasSpecificAbilityCards != null)
		{
			// Ability cards are sorted by the same keys, then inserted at the front from last to
			// first so they keep that order. Example: [X, Y] inserts Y and then X at index 0,
			// giving X, Y, followed by the rest.
			UnitCardListDataModel.Instance.CardSort(hasSpecificAbilityCards, sortTypeList);

			for (int i = hasSpecificAbilityCards.Count - 1; 0 <= i; --i)
			{
				cardsSort.Remove(hasSpecificAbilityCards[i]);
				cardsSort.Insert(0, hasSpecificAbilityCards[i]);
			}
		}

		// Runs after the ability move, so it can reorder those cards too; its result replaces the
		// list.
		if (SortExtensionAction != null)
		{
			cardsSort = SortExtensionAction(cardsSort);
		}

		//選択しているカードを先頭に持ってくる
		if (selectedShowTop == BelongingsList.SelectShowTop.SELECTED)
		{
			// Selected cards move ahead of everything, ability cards included, in selection order.
			// Selected cards missing from the list are skipped.
			List<SSvCard> list = new List<SSvCard>();

			foreach (SSvCard card in GetSelectedCard(cardsSort))
			{
				SSvCard select = cardsSort.Find(t => t.uniq_id == card.uniq_id);

				if (select != null)
				{
					cardsSort.Remove(select);
					list.Add(select);
				}
			}

			cardsSort.InsertRange(0, list);
		}

		return cardsSort.ToArray();
	}

	/// <summary>
	/// 選択しているカードを先頭に
	/// </summary>
	/// <param name="allCardList">カードリスト</param>
	/// <returns>編成した結果のカードリスト</returns>
	private List<SSvCard> GetSelectedCard(List<SSvCard> allCardList)
	{
		// 選択した順に先頭へ
		selectIcons.Sort((x, y) =>
		{
			// Sorts selectIcons in place by ascending order, so the list later passed to
			// SelectedAction or SelectedFinished is in that order as well.
			if (x.Item2 < y.Item2) return -1;
			else return 1;
		});

		List<SSvCard> ret = new List<SSvCard>();

		foreach (Tuple<SSvCard, int> selectedCard in selectIcons)
		{
			ret.Add(selectedCard.Item1);
		}

		// Returns the cards in selection order.
		return ret;
	}
}
