/*
 * Shows a unit's equipped parts in fixed slots with a cost gauge, and hands off to the parts list
 * window when a slot is tapped. Open builds the panel, and Init fills each locator from the
 * PartsInfo array. A tap adds a handler to the window's ClosedDelegate and then closes the window,
 * so the list window opens only after this panel's group has been cleared. The list window's close
 * callback stores the changed slots, notifies the caller and calls Open again, so the two windows
 * take turns instead of stacking. currentCost is computed once per Init and reused by every slot
 * handler.
 */
using System;
using UnityEngine;

public class CardSelectChangePartsWin : CardSelectPartsCommon
{
	#region Define

	private const string Group = "card_select_change_parts";
	private const string WinPrefabPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/Window/panel_select_change_parts_win.prefab";

    #endregion

    #region Field

    [SerializeField] private GameObject partsPrefab;
    [SerializeField] private UISprite[] costSprite;
	[SerializeField] private Transform[] partsLocator;
	[SerializeField] private PartsEmptyInfo[] emptyInfo;
	[SerializeField] private UILabel title;
	[SerializeField] private GameObject hint;
	[SerializeField] private WindowBase winBase;

    /// <summary>
    /// Slot contents for this unit, indexed the same way as partsLocator and emptyInfo; an entry
    /// whose bid is 0 or less is treated as an empty slot.
    /// </summary>
    private CardSelectPartsListWin.PartsInfo[] partsInfo;

    #endregion

    #region CardSelectChangePartsWin

    public static void Open(Int64 unitUid, CardSelectPartsListWin.PartsInfo[] infos, int maxCost, Action<CardSelectPartsListWin.PartsInfo[]> partsChagned = null, bool isUserCard = true)
	{
		GameObject obj = UIManager.InstantiatePanel(WinPrefabPath, Group);
		CardSelectChangePartsWin win = obj.GetComponent<CardSelectChangePartsWin>();
		
		win.Init (isUserCard, unitUid, infos, maxCost, partsChagned);

		// Assigned with = so it replaces any earlier handler; the slot handlers in Init add their
		// own handlers after this one with +=.
		win.winBase.ClosedDelegate = delegate(WindowBase winBase)
		{
			UIManager.ClearGroup(Group);
		};
		
		win.winBase.Open(SECommonDef.NONE);
	}

    private void Init(bool isUserCard, Int64 unitUid, CardSelectPartsListWin.PartsInfo[] infos, int maxCost, Action<CardSelectPartsListWin.PartsInfo[]> partsChagned = null)
    {
        // Sum of the slot cost of every filled slot: for example, parts with slot costs 2 and 3
        // plus one empty slot give 5. This value is passed on to the list window so it can work
        // out the remaining budget.
        int currentCost = 0;

        partsInfo = infos;

        hint.gameObject.SetActive(isUserCard); 
        title.text = isUserCard ? Localization.Get("SELECT_CHANGE_PARTS_TITLE") : Localization.Get("SELECT_CHANGE_PARTS_NOPLAYER_TITLE");

        foreach (var parts in partsInfo)
        {
            if (parts.bid > 0)
            {
                SSvPartsBaseData data = DataContext.GetPowerUpBaseData(parts.bid);
                currentCost += data.slot;
            }
        }
        SetCost(costSprite, currentCost, maxCost, 0);

        // The loop runs over partsLocator, so partsInfo must have at least as many entries; a
        // shorter array throws IndexOutOfRangeException here.
        for (int i = 0; i < partsLocator.Length; i++)
        {
            if (partsInfo[i].bid > 0)
            {
				EquipPartsContainerView partsObj = SystemFunction.InstantiateRefTransform(partsPrefab, partsLocator[i]).GetComponent<EquipPartsContainerView>();
                partsObj.SetData(partsInfo[i].bid, partsInfo[i].uid, null, 
                    EquipPartsContainerView.PartsIconStatus.NONE, !isUserCard);
                partsObj.selectAction = delegate(EquipPartsContainerView self, Int64 uid)
                {
                    // Added with += so it runs after the group clear set in Open, which means the
                    // list window opens once this panel is gone.
                    winBase.ClosedDelegate += delegate(WindowBase selfWin)
                    {
                        // The slot is found again by matching both the base id and the unique id;
                        // if no entry matches, FindIndex returns -1.
                        int index = Array.FindIndex(partsInfo, t => t.bid == self.GetBaseID && t.uid == self.GetUniqID);
                        CardSelectPartsListWin.Open(unitUid, index, partsInfo, currentCost, maxCost,
                            delegate(CardSelectPartsListWin.PartsInfo[] changedInfos)
                            {
                                partsInfo = changedInfos;
                                if (partsChagned != null) partsChagned(partsInfo);
                                // On return the window is rebuilt from the updated slots,
                                // keeping the same isUserCard value.
                                Open(unitUid, partsInfo, maxCost, partsChagned, isUserCard);
                            });
                    };

                    winBase.Close(SECommonDef.NONE);
                };

                // A filled slot hides its empty placeholder and drops its click handler, so only
                // the part icon reacts to taps.
                emptyInfo[i].collider.enabled = false;
                emptyInfo[i].showObj.SetActive(false);
                emptyInfo[i].clickEvent.onClick = null;
                // The collider name stores the slot index padded to four digits, for example slot
                // 2 becomes "0002"; the empty-slot handler reads it back with int.Parse.
                emptyInfo[i].collider.name = string.Format("{0:D4}", i);
            }
            else
            {
                emptyInfo[i].collider.enabled = true;
                emptyInfo[i].collider.name = string.Format("{0:D4}", i);
                emptyInfo[i].showObj.SetActive(true);
                emptyInfo[i].clickEvent.onClick = delegate(GameObject self)
                {
                    // When the card is not the user's, empty slots are still shown but do nothing
                    // when tapped.
                    if (!isUserCard) return;
                    winBase.ClosedDelegate += delegate(WindowBase selfWin)
                    {
                        int index = int.Parse(self.name);
                        CardSelectPartsListWin.Open(unitUid, index, partsInfo, currentCost, maxCost, 
                            delegate(CardSelectPartsListWin.PartsInfo[] changedInfos)
                            {
                                partsInfo = changedInfos;
                                if (partsChagned != null) partsChagned(partsInfo);
                                // isUserCard is left out here and defaults to true, which is
                                // correct because this handler returns early for any other card.
                                Open(unitUid, partsInfo, maxCost, partsChagned);
                            });
                    };

                    winBase.Close(SECommonDef.NONE);
                };
            }
        }
    }


    /// <summary>
    /// Per-slot inspector wiring for the empty placeholder: the click listener, the collider that
    /// receives taps, and the object shown while the slot is empty.
    /// </summary>
    [Serializable]
    public class PartsEmptyInfo
    {
        public UIEventListener clickEvent;
        public BoxCollider collider;
        public GameObject showObj;
    }

    #endregion
}
