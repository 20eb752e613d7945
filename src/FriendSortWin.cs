/*
 * Runs a pop-up panel where the player picks one of thirteen friend-list orderings. It highlights
 * the ordering in effect and reports a new pick to the caller. Open builds the panel from a prefab
 * inside its own UI group, chains the caller's callback with a highlight update, hands both to
 * Init and shows the window. Init lights the button for the starting ordering and wires every
 * button. A click that picks a different ordering calls the chained callback with that ordering
 * and its display name. Every accepted click then plays the select sound and closes the window,
 * and closing clears the UI group.
 */
using System;
using UnityEngine;

public class FriendSortWin : SortAndFilterBase
{
    #region member variable
    /// <summary>
    /// Group name given to UIManager both when the panel is created in Open and when it is cleared
    /// on close; the two uses must match for closing to remove what Open made.
    /// </summary>
    private const string Group = "friend_sort_win";
    /// <summary>
    /// Prefab that Open instantiates; it must carry a FriendSortWin component, or GetComponent
    /// yields null and Open fails when it calls Init on it.
    /// </summary>
    private const string FriendSortWinPath = "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/friend/panel_friend_sort.prefab";

    /// <summary>
    /// Called with the chosen ordering and the name from SortAndFilterContext.GetFriendSortName.
    /// Open stores the caller's delegate combined with the highlight update here, so the caller's
    /// code runs first and the highlight moves after it.
    /// </summary>
    public Action<SortAndFilterDef.FriendSortType, string> SelectedAction;

    /// <summary>
    /// Click sources for the thirteen ordering buttons; each one's GameObject must also carry the
    /// UISprite that the matching property below returns for highlighting.
    /// </summary>
    public UIEventListener loginLatest;
    public UIEventListener loginOldest;
    public UIEventListener rarityLow;
    public UIEventListener rarityHigh;
    public UIEventListener rankLow;
    public UIEventListener rankHigh;
    public UIEventListener lvLow;
    public UIEventListener lvHigh;
    public UIEventListener totalHigh;
    public UIEventListener hpHigh;
    public UIEventListener atkHigh;
    public UIEventListener defHigh;
    public UIEventListener agiHigh;
    #endregion

    #region  property
    /// <summary>
    /// Ordering whose button is lit. Init seeds it, and after that only ChangeSortType changes it,
    /// always together with the highlight.
    /// </summary>
    private SortAndFilterDef.FriendSortType currentSortType;

    /// <summary>
    /// Each sprite property looks the component up again on every access instead of caching it, so
    /// it follows whatever is on the button's GameObject at that moment.
    /// </summary>
    public UISprite LoginLatestSprite
    {
        get
        {
            return loginLatest.GetComponent <UISprite> ();
        }
    }

    public UISprite LoginOldestSprite
    {
        get
        {
            return loginOldest.GetComponent <UISprite> ();
        }
    }

    public UISprite RarityLowSprite
    {
        get
        {
            return rarityLow.GetComponent <UISprite> ();
        }
    }

    public UISprite RarityHighSprite
    {
        get
        {
            return rarityHigh.GetComponent <UISprite> ();
        }
    }

    public UISprite RankLowSprite
    {
        get
        {
            return rankLow.GetComponent <UISprite> ();
        }
    }

    public UISprite RankHighSprite
    {
        get
        {
            return rankHigh.GetComponent <UISprite> ();
        }
    }

    public UISprite LvLowSprite
    {
        get
        {
            return lvLow.GetComponent <UISprite> ();
        }
    }

    public UISprite LvHighSprite
    {
        get
        {
            return lvHigh.GetComponent <UISprite> ();
        }
    }

    public UISprite TotalHighSprite
    {
        get
        {
            return totalHigh.GetComponent <UISprite> ();
        }
    }

    public UISprite HpHightSprite
    {
        get
        {
            return hpHigh.GetComponent <UISprite> ();
        }
    }

    public UISprite AtkHighSprite
    {
        get
        {
            return atkHigh.GetComponent <UISprite> ();
        }
    }

    public UISprite DefHighSprite
    {
        get
        {
            return defHigh.GetComponent <UISprite> ();
        }
    }

    public UISprite AgiHighSprite
    {
        get
        {
            return agiHigh.GetComponent <UISprite> ();
        }
    }
    #endregion
    #region  public function
    public static void Open(SortAndFilterDef.FriendSortType sortType, Action<SortAndFilterDef.FriendSortType, string> selectAction)
    {
        var friendSortWin = UIManager.InstantiatePanel(FriendSortWinPath, Group).GetComponent <FriendSortWin> ();

        // += builds a new combined delegate with this lambda after the caller's, and leaves the
        // caller's own delegate object untouched. If the caller passed null, the combined delegate
        // holds only the highlight update.
        selectAction += (type, name) =>
        {
            friendSortWin.ChangeSortType(type);
        };

        friendSortWin.Init(sortType, selectAction);

        // On close the whole UI group is cleared, which removes the panel Open created under that
        // group.
        friendSortWin.winBase.ClosedDelegate = winBase =>
        {
            UIManager.ClearGroup(Group);
        };

        friendSortWin.winBase.Open(SECommonDef.NONE, true);
    }
    #endregion

    #region  private function
    /// <summary>
    /// Binds the panel to a starting ordering and callback. The starting ordering is lit before any
    /// handler is wired, through GetSprite, which returns null for a value it does not map.
    /// </summary>
    private void Init(SortAndFilterDef.FriendSortType sortType, Action<SortAndFilterDef.FriendSortType, string> selectAction)
    {
        currentSortType = sortType;
        SelectedAction = selectAction;
        SetLight(GetSprite(currentSortType), LightType.ON);

        // Every handler follows the same steps. First it ignores clicks while the window is
        // already closing, so a quick second tap cannot fire the callback twice. It calls
        // SelectedAction only when its ordering differs from currentSortType, then plays the
        // select sound and closes. Example: with RANK_HIGH current, tapping rankHigh only closes,
        // while tapping lvLow sends LV_LOW with its name, moves the light to lvLow through the
        // chained lambda, and closes.
        loginLatest.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.LOGIN_LATEST && SelectedAction != null)
            {
                // The name is looked up from the same enum value that is sent, so the two callback
                // arguments always match.
                SelectedAction(SortAndFilterDef.FriendSortType.LOGIN_LATEST, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.LOGIN_LATEST));
            }

            // The sound and the close run on every click that passed the closing check, whether or
            // not the ordering changed.
            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        loginOldest.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.LOGIN_OLDEST && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.LOGIN_OLDEST, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.LOGIN_OLDEST));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        rarityLow.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.RARITY_LOW && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.RARITY_LOW, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.RARITY_LOW));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        rarityHigh.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.RARITY_HIGH && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.RARITY_HIGH, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.RARITY_HIGH));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        rankLow.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.RANK_LOW && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.RANK_LOW, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.RANK_LOW));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        rankHigh.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.RANK_HIGH && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.RANK_HIGH, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.RANK_HIGH));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        lvLow.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.LV_LOW && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.LV_LOW, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.LV_LOW));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        lvHigh.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.LV_HIGH && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.LV_HIGH, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.LV_HIGH));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        totalHigh.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.TOTAL_HIGH && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.TOTAL_HIGH, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.TOTAL_HIGH));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        hpHigh.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.HP_HIGH && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.HP_HIGH, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.HP_HIGH));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        atkHigh.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.ATK_HIGH && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.ATK_HIGH, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.ATK_HIGH));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        defHigh.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.DEF_HIGH && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.DEF_HIGH, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.DEF_HIGH));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };

        agiHigh.onClick = self =>
        {
            if (winBase.IsClosing)
            {
                return;
            }

            if (currentSortType != SortAndFilterDef.FriendSortType.AGI_HIGH && SelectedAction != null)
            {
                SelectedAction(SortAndFilterDef.FriendSortType.AGI_HIGH, SortAndFilterDef.SortAndFilterContext.GetFriendSortName(SortAndFilterDef.FriendSortType.AGI_HIGH));
            }

            SeManager.PlaySE(SECommonDef.SELECT, false);
            winBase.Close(SECommonDef.NONE, true);
        };
    }

    /// <summary>
    /// Moves the highlight. It turns off the old ordering's sprite before overwriting
    /// currentSortType, then lights the new one; swapping the first two steps would leave the old
    /// button lit. When opened through Open, it runs from the lambda appended to the callback,
    /// after the caller's code.
    /// </summary>
    private void ChangeSortType(SortAndFilterDef.FriendSortType changeSortType)
    {
        SetLight(GetSprite(currentSortType), LightType.OFF);
        currentSortType = changeSortType;
        SetLight(GetSprite(currentSortType), LightType.ON);
    }

    /// <summary>
    /// Maps each ordering to its button sprite. The switch covers all thirteen FriendSortType
    /// values, in an order unrelated to the enum's. Any other value, such as an integer cast
    /// outside the enum, falls through to null.
    /// </summary>
    private UISprite GetSprite(SortAndFilterDef.FriendSortType sortType)
    {
        switch (sortType)
        {
            case SortAndFilterDef.FriendSortType.LOGIN_LATEST:
                return LoginLatestSprite;

            case SortAndFilterDef.FriendSortType.LOGIN_OLDEST:
                return LoginOldestSprite;

            case SortAndFilterDef.FriendSortType.RARITY_HIGH:
                return RarityHighSprite;

            case SortAndFilterDef.FriendSortType.RARITY_LOW:
                return RarityLowSprite;

            case SortAndFilterDef.FriendSortType.RANK_HIGH:
                return RankHighSprite;

            case SortAndFilterDef.FriendSortType.RANK_LOW:
                return RankLowSprite;

            case SortAndFilterDef.FriendSortType.LV_HIGH:
                return LvHighSprite;

            case SortAndFilterDef.FriendSortType.LV_LOW:
                return LvLowSprite;

            case SortAndFilterDef.FriendSortType.TOTAL_HIGH:
                return TotalHighSprite;

            case SortAndFilterDef.FriendSortType.HP_HIGH:
                return HpHightSprite;

            case SortAndFilterDef.FriendSortType.ATK_HIGH:
                return AtkHighSprite;

            case SortAndFilterDef.FriendSortType.DEF_HIGH:
                return DefHighSprite;

            case SortAndFilterDef.FriendSortType.AGI_HIGH:
                return AgiHighSprite;
        }
        return null;
    }
    #endregion
}
