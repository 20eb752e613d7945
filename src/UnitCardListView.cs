/*
 * Shows a scrolling list of card icons, paged through pooled objects that each hold a fixed number
 * of icon slots. LoadItem builds a CardLoader bound to the scroll panel and an object pool, then
 * restarts loading with enough pages for the card list. When the panel places a page, CardLoader
 * calls setup on first placement and update every time. The update fills the page's slots from
 * card_list with selection, state, sort, cost and supply info, hides leftover slots and records
 * shown icons in the caller's iconList.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UnitCardListView : MonoBehaviour
{
    [SerializeField]
    private NGUIScrollPanel panel;
    public NGUIScrollPanel Panel { get { return panel; } }
    [SerializeField]
    private UnitCardPool cardPoolPrefab;

	/// <summary>
	/// Applied to every filled icon whenever its page is updated, so a new value reaches icons on
	/// their next update.
	/// </summary>
	private Action<bool, long> belong_team_change_delegate = null;

    private ObjectPool<UnitCardPool> cardPool;
    private CardLoader cardLoader;

    public class CardLoader
    {
        public Action<int, UnityEngine.Transform> onSetupPool = null;
        public Action<int, UnityEngine.Transform> onUpdatePool;
        public Action onRestart;
        NGUIScrollPanel scrollPanel;
        public NGUIScrollPanel ScrollPanel { get { return scrollPanel; } }
        public CardLoader(NGUIScrollPanel scrollPanel)
        {
            this.scrollPanel = scrollPanel;
            scrollPanel.ReplaceDelegate = OnReplace;
        }

        /// <summary>
        /// src equal to dst marks a page's first placement, which attaches a pooled object to it.
        /// Every placement, including reuse at a new index, then refreshes the page's contents.
        /// </summary>
        void OnReplace(int src, int dst, GameObject go)
        {
            if (src == dst && onSetupPool != null)
                onSetupPool(dst, go.transform);
            if (onUpdatePool != null)
                onUpdatePool(dst, go.transform);
        }

        /// <summary>
        /// Pooled objects are returned before the panel clears its items and loads maxPool pages
        /// again.
        /// </summary>
        public void Restart(int maxPool, Action onLoaded = null)
        {
            scrollPanel.onLoadedItem = onLoaded;
            if (onRestart != null) onRestart();
            scrollPanel.ClearItem();
            scrollPanel.StartLoad(maxPool);
        }
    }


    public void ClearAllItem()
    {
        panel.ClearItem();
    }

    public void LoadItem(
                          SSvCard[] card_list, 
                          List<SortAndFilterDef.UnitSortType> sortType, 
                          Func<List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>> GetCardStateList, //アイコン状態
                          Func<List<Tuple<IconBaseManager.IconUniq, SSvCard>>> GetCardIconUniqList, //アイコン表示
						  bool lockStateFlag,
                          List<IconBaseManager> iconList,         //選択カード用アイコン集合
                          Func<int> GetSelectCardNum,
                          bool isPvP,
                          Action<SSvCard, IconBaseManager> selectDel,
						  int maxSelectableNum,
                          Action<bool> onLoaded = null,
						  bool isAppendCardInfo = false
        )
    {
		if (panel == null) {
			return;
		}

        // The caller's list is emptied and refilled as pages are updated, so it holds only icons
        // from this load.
        iconList.Clear();
        panel.ScrollPanel.GetComponent<UIScrollView>().ResetPosition();

        // A new loader replaces the panel's ReplaceDelegate, so only this call's closures update
        // pages.
        cardLoader = new CardLoader(panel);
        cardPool = new ObjectPool<UnitCardPool>(this.cardPoolPrefab, transform, (UnitCardPool deck) =>
            {
                deck.CreateSlot(isPvP, (icon) =>
                    {
                        icon.AddComponent<UIDragScrollView>();
                    });
            });
        cardLoader.onSetupPool = (page, trans) =>
        {
            cardPool.Get(trans);
        };
        cardLoader.onUpdatePool = ((page, trans) =>
            {
                UnitCardPool pool = trans.GetComponentInChildren<UnitCardPool>();
                if (pool != null)
                {
                    // Page p starts at card p*SlotCount. With 25 cards and 10 slots, page 2 starts
                    // at 20 and fills 5 icons.
                    int startIndex = page * pool.SlotCount;
                    int iconCount = Mathf.Min(card_list.Length - startIndex, pool.SlotCount);

                    int i = 0;
                    for (; i < iconCount; i++)
                    {
                        IconBaseManager icon = pool[i];

						icon.gameObject.SetActive(true);

						icon.SetBelongTeamChangeDelegate(belong_team_change_delegate);

						if(maxSelectableNum > 0){
							// Gray-out is applied only when a limit is given, and it is recomputed
							// from the current selection count for each icon.
							bool isGrayOut = GetSelectCardNum() >= maxSelectableNum;
							icon.SetSelectMaxGrayOut(isGrayOut);
						}

						// The icon type is reset first and is overridden only if the state list
						// has an entry with this card's uniq_id.
						icon.SetIconType(IconBaseManager.IconType.None, false, -1);

						// Long-press is turned off when extra card info is appended.
						icon.Setup(
							card: card_list[i + startIndex],
							onClickCardDel: selectDel,
							longPress: !isAppendCardInfo,
							lockStateFlag: lockStateFlag
						);

						if(isAppendCardInfo){
							icon.AppendCardInfo(card_list[i + startIndex]);
						}

                        icon.SetSortInfo(card_list[i + startIndex], sortType);

                        if (isPvP)
                        {
                            // In PvP, the shown cost includes the pilot rank bonus of the chip the
                            // card has equipped.
                            SSvInventoryPilotChip equipping_chip = UserInfo.Inst.GetPilotChipBySSvCard(card_list[i + startIndex]);
                            int pvp_vcost = DataContext.GetUnitVCostReflectedPilotRankBonus(card_list[i + startIndex].bid, equipping_chip);
                            icon.SetVcost(pvp_vcost, hideLevel: false);
                        }

                        var cardInfo = GetCardStateList();
                        if (cardInfo != null && cardInfo.Count > 0)
                        {
                            var card = System.Array.Find(cardInfo.ToArray(), t => t.Item4.uniq_id == card_list[i + startIndex].uniq_id);
                            if (card != null)
                            {
                                icon.SetIconType(card.Item1, card.Item2, card.Item3);
                            }
                        }

                        Tuple<IconBaseManager.IconUniq, SSvCard> iconUniq = null;
                        // Unlike the state source, the icon-uniq source may be null. Without a
                        // match, the icon is reset to None.
                        if (GetCardIconUniqList != null)
                        {
                            var iconInfo = GetCardIconUniqList();
                            if (iconInfo != null && iconInfo.Count > 0)
                            {
                                iconUniq = System.Array.Find(iconInfo.ToArray(), t => t.Item2.uniq_id == card_list[i + startIndex].uniq_id);
                            }
                        }
                        if (iconUniq != null)
                        {
                            icon.SetIconUniq(iconUniq.Item1);
                        }
                        else
                        {
                            icon.SetIconUniq(IconBaseManager.IconUniq.None);
                        }

                        DefeatEventData data = DefeatEventData.Instance;
                        if (data != null && data.IsSupplying(card_list[i + startIndex].uniq_id))
                        {
                            icon.SetSupply(true);
                        }

                        // HACK: ScrollPanelに入れると、倍々に増えるので対処した説
                        if (!iconList.Exists(t =>
                           {
                               return t.CardUID == card_list[i + startIndex].uniq_id;
                           }))
                        {
                            iconList.Add(icon);
                        }
                    }
                    // The remaining slots are hidden, and their type and gray-out are reset, so
                    // reused pages show no stale data.
                    for (; i < pool.SlotCount; i++)
                    {
                        IconBaseManager icon = pool[i];
                        icon.SetIconType(IconBaseManager.IconType.None, false, -1);
						icon.SelectMaxGrayOut(false);
						icon.gameObject.SetActive(false);
                    }
                }
            });
        cardLoader.onRestart = () =>
        {
            cardPool.BackAll();
        };

        // Ceiling division of cards by slots: 25 cards with 10 slots gives (24+10)/10 = 3 pages,
        // and an empty list gives 9/10 = 0.
        int maxPool = (card_list.Length - 1 + cardPoolPrefab.SlotCount) / cardPoolPrefab.SlotCount;
        cardLoader.Restart(maxPool, () =>
        {
            // onLoaded receives true when the card list is empty.
            if (onLoaded != null)
                onLoaded(card_list.Length > 0 ? false : true);
        });
    }

	/// <summary>
	/// Yields once per frame until the user's card list exists. It must be run as a Unity coroutine
	/// to actually wait.
	/// </summary>
	public System.Collections.IEnumerator StartCoroutine()
    {
        while (UserInfo.Inst.CardList == null)
        {
            yield return null;
        }
    }

	public void SetBelongTeamChangeDelegate(Action<bool, long> _belong_team_change_delegate){
		belong_team_change_delegate = _belong_team_change_delegate;
	}
}
