/*
 * Runs the enhancement screen, where one base card receives up to ten material cards, or exactly
 * one material when the base is a cross-omega base. Setup wires the view's buttons and opens the
 * base picker. Choosing a base fills BaseIconData. The material picker or auto-select then passes
 * a list to UpdateMaterial, which asks the datamodel for a server-side preview and redraws the
 * view. The enhance button runs a chain of confirmation dialogs that ends in CombineExec or
 * CrosssOmegaCombineExec. All callbacks share BaseIconData, materialIconData, backLock and
 * autoSelect, and BackLock is raised around each transition and server request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BattleData;
using SortAndFilterDef;

public class EnhancedSynthesizationContorller : MonoBehaviour
{
    /// <summary>
    /// Multiplier for materials whose job differs from the base card's job in GetAcquisitionExp.
    /// For example, a material worth 2000 exp of another job adds RoundToInt(2000 * 0.6) = 1200.
    /// </summary>
    const float CORRECTIONVALUE = 0.6f;
    /// <summary>
    /// Separate sort-save keys for the base picker and the material picker, so each list reloads
    /// with its own last sort choice instead of sharing one.
    /// </summary>
    const string ENHANCED_BASE_UNIT_SORT_KEY = "enhanced_base_unit_sort_key";
    const string ENHANCED_MATERIAL_UNIT_SORT_KEY = "enhanced_material_unit_sort_key";
    /// <summary>
    /// Selection cap for the material picker under a cross-omega base; the fusion requests and
    /// previews only read the first material.
    /// </summary>
    const int OMEGACROSS_MATERIAL_SELECT_MAX = 1;

    EnhancedSynthesizationDatamodel datamodel;
    EnhancedSynthesizationView view;
    /// <summary>
    /// Currently chosen base card; null until the first pick in the base picker. Most members read
    /// its fields directly, so they need a base to have been chosen.
    /// </summary>
    SSvCard BaseIconData;
    /// <summary>
    /// Selected materials, each paired with the 1-based order number drawn on its icon; null means
    /// no selection. UpdateMaterial replaces the whole list and puts the previous one back when the
    /// server preview fails.
    /// </summary>
    List<Tuple<SSvCard, int>> materialIconData;
    bool backLock;
    /// <summary>
    /// Card-list window that is currently open. Each Open...Win call rebuilds it, and its own close
    /// callbacks destroy its GameObject. The BackLock setter forwards to it whenever the reference
    /// is non-null.
    /// </summary>
    BelongingsListManager belongingsListManager;
    /// <summary>
    /// Scroll position of the base list, saved when a base is picked and restored on the next
    /// base-picker load. It is zeroed after restoring and before each combine, so the list reopens
    /// at the top after a combine.
    /// </summary>
    Vector3 baseCardScrollPos;
    /// <summary>
    /// Gate for the auto-select button. It is cleared while an auto-select result is being applied
    /// and set again on failure, on dialog close, on manual confirmation, on a material lock
    /// change, on a base change and on combine.
    /// </summary>
    bool autoSelect = true;
    /// <summary>
    /// Last filter chosen in each picker, fed back into LoadItemStart on every reload, so a filter
    /// survives closing and reopening a picker while this controller lives.
    /// </summary>
    List<FilterGroup> matSelectBaseFilterCache = new List<FilterGroup>();
    List<FilterGroup> matSelectFilterCache = new List<FilterGroup>();

    #region public プロパティ

    /// <summary>
    /// Builds a fresh array of the selected cards in list order, without their order numbers. It
    /// returns null rather than an empty array when nothing is selected, so callers test for null
    /// first, and each read allocates a new array.
    /// </summary>
    public SSvCard[] MaterialIconData
    {
        get
        {
            if (materialIconData == null)
            {
                return null;
            }

            var return_param = new List<SSvCard>();
            foreach (var item in materialIconData)
            {
                return_param.Add(item.Item1);
            }
            return return_param.ToArray();
        }
    }

    /// <summary>
    /// Requires a base card to have been chosen; used as the base id in the combine requests.
    /// </summary>
    public long BaseIconUniqId
    {
        get { return BaseIconData.uniq_id; }
    }

    /// <summary>
    /// Same order as MaterialIconData; it iterates that property, so it needs a non-null material
    /// list.
    /// </summary>
    public long[] MaterialIconsUniqId
    {
        get
        {
            var return_list = new List<long>();
            foreach (var data in this.MaterialIconData)
            {
                return_list.Add(data.uniq_id);
            }

            return return_list.ToArray();
        }
    }

    /// <summary>
    /// Looks up the master rarity of each material by its type. Only unit and reinforce cards are
    /// counted, and cards without master data are skipped, so the array can be shorter than the
    /// material list. The result is passed to the combine animation.
    /// </summary>
    public int[] MaterialIconsRarityList
    {
        get
        {
            var rarities = new List<int>();
            foreach (var card in this.MaterialIconData)
            {
                switch (card.type)
                {
                    case GameDef.CARD_TYPE_UNIT:
                        SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(card.bid);
                        if (unitBase != null)
                        {
                            rarities.Add(unitBase.rarity);
                        }
                        break;
                    case GameDef.CARD_TYPE_REINFORCE:
                        SSvReinforceCardBaseData rcBase = DataContext.GetReinforceCardBaseData(card.bid);
                        if (rcBase != null)
                        {
                            rarities.Add(rcBase.rarity);
                        }
                        break;
                }
            }
            return rarities.ToArray();
        }
    }

    /// <summary>
    /// The setter mirrors the lock onto the open list window, so its back handling is blocked
    /// together with this screen's.
    /// </summary>
    public bool BackLock
    {
        get
        {
            return backLock;
        }
        set
        {
            backLock = value;
            if (belongingsListManager != null)
                belongingsListManager.BackLock = value;
        }
    }

    #endregion

    #region public メソッド

    /// <summary>
    /// Must run once before the other members: it stores the datamodel and view, wires the enhance,
    /// auto-select and material-area buttons, and then opens the base picker with resetMaterial set
    /// to true.
    /// </summary>
    public void Setup(EnhancedSynthesizationDatamodel datamodel, EnhancedSynthesizationView view)
    {
        this.datamodel = datamodel;
        this.view = view;
        // -1 is the value this class uses for a skill slot the unit lacks (compare the skl_f
        // checks elsewhere), so all six slots start hidden until a base is known.
        view.SetBaseUnitRate(-1, -1, -1, -1, -1, -1);

        view.enhancedBtn.onClick = delegate
        {
            Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ACTION_TYPE.PLAY_ENHANCED_BTN_CLICKED);
            // Clicks before a base exists do nothing; an empty selection shows a message instead
            // of the confirmation.
            if (this.BaseIconData == null)
            {
                return;
            }

            if (this.MaterialIconData == null || this.MaterialIconData.Length == 0)
            {
                CommonDialog.ShowOKDialog(null, Localization.Get("ENHANCE_WIN_NO_MATERIAL_MESSAGE"), Localization.Get("ENHANCE_WIN_NO_MATERIAL_BUTTON"));
                return;
            }

            // Cost example for a normal base: lv 30, datamodel.Cost 100 and 3 materials give 30 *
            // 100 * 3 = 9000. A cross-omega base uses the datamodel's fixed CrossOmegaCostGold
            // instead.
            bool is_crossomega_base = StructDefExtentions.IsCrossOmegaBase(this.BaseIconData);
            int nFunds = GetNeededMoney(this.MaterialIconData);
            int pFunds = UserInfo.Inst.Gold;
            if (is_crossomega_base == true)
            {
                nFunds = datamodel.CrossOmegaCostGold;
            }

            // The cost is wrapped in red colour markup when the player's gold is below it. Gold is
            // compared again in the OK handler, so an unaffordable combine stops at a dialog
            // before any request is made.
            EnhancedConfirmation.Open(
                    Localization.Get("ENHANCE_COMFIRMATION_TITLE"),
                    string.Format(pFunds < nFunds ? "[ff0000]{0}[-]" : "{0}", nFunds),
                    pFunds.ToString(), null, null,
                    delegate { SeManager.PlaySE(SECommonDef.WINDOW_CLOSE); },
                    delegate
                    {
                        if (nFunds > pFunds)
                        {
                            CommonDialog.ShowOKDialog(null, Localization.Get("ENHANCE_WIN_NO_GOLD"), Localization.Get("ENHANCE_WIN_NO_MATERIAL_BUTTON"));
                            return;
                        }

                        // Cross-omega bases go through the transplant cautions. Other bases run
                        // CheckMaterialRarity, CheckBaseSkillLv, CheckBaseMaxParam and
                        // CheckBaseExp in turn; each step may show a dialog and only passes the
                        // final action on when its OK is pressed or when no warning applies.
                        if (is_crossomega_base == true)
                        {
                            CrossOmegaCombiCaution(delegate
                                {
                                    CrosssOmegaCombineExec();
                                });
                        }
                        else
                        {
                            CheckMaterialRarity(delegate
                            {
                                CombineExec();
                            });
                        }
                    }, null,
                    Localization.Get("ENHANCE_COMFIRMATION_OK"), Localization.Get("ENHANCE_COMFIRMATION_NO")
                ).GetComponent<EnhancedConfirmation>().Open();
        };

        view.autoSelectMaterial.onClick = delegate
            {
                // Ignored while a previous auto-select is still being applied, and for cross-omega
                // bases, which take only one hand-picked material.
                if (this.autoSelect == false)
                {
                    return;
                }

                if (this.BaseIconData != null && StructDefExtentions.IsCrossOmegaBase(this.BaseIconData) == true)
                {
                    return;
                }

                Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ACTION_TYPE.PLAY_ENHANCED_MAT_AUTO_SELECT);
                List<Tuple<SSvCard, int>> autoSeachedList = new List<Tuple<SSvCard, int>>();
                var selectCardList = new List<SSvCard>();
                // The base and the current materials are passed to the datamodel with the request;
                // what it does with them is decided there.
                selectCardList.Add(this.BaseIconData);
                if (this.MaterialIconData != null)
                {
                    selectCardList.AddRange(this.MaterialIconData);
                }
                autoSeachedList = datamodel.GetAutoSelectedMat(selectCardList);

                // When nothing was found, locked materials are dropped, the rest are renumbered
                // from 1 and resubmitted so the preview reflects the removal. The error dialog
                // only appears once the server reply arrives, and autoSelect is freed when that
                // dialog closes.
                if (autoSeachedList.Count == 0)
                {
                    if (this.materialIconData != null)
                    {
                        // Locks can be toggled on the material icons themselves (see
                        // SetMaterialCard), and locked cards are dropped here.
                        materialIconData.RemoveAll(t => t.Item1.is_lock > 0);

                        int count = 1;
                        foreach (var data in materialIconData)
                        {
                            data.Item2 = count++;
                        }
                    }
                    autoSelect = false;

                    UpdateMaterial(materialIconData, delegate(bool success)
                        {
                            if (success == false)
                            {
                                autoSelect = true;
                            }

                            var title = Localization.Get("ENHANCE_AUTO_SELECT_CARD_ERROR_TITLE");
                            var message = Localization.Get("ENHANCE_AUTO_SELECT_CARD_ERROR_MESSAGE");
                            var confirm_text = Localization.Get("ENHANCE_AUTO_SELECT_CARD_ERROR_BUTTON");
                            CommonDialog.ShowOK(title, message, ButtonColor.Green, confirm_text, null, () => { autoSelect = true; });
                        });
                }
                else
                {
                    // The results are appended after the unlocked materials already chosen.
                    // Example: 4 kept plus 9 found makes 13; GetRange sends the first 10, and
                    // UpdateMaterial stores that 10-item list, so the last 3 found are discarded.
                    if (this.materialIconData == null || this.materialIconData.Count == 0)
                    {
                        materialIconData = new List<Tuple<SSvCard, int>>(autoSeachedList);
                    }
                    else
                    {
                        materialIconData.RemoveAll(t => t.Item1.is_lock > 0);
                        materialIconData.AddRange(autoSeachedList);
                    }

                    // GetRange copies references, so renumbering Item2 here also changes the
                    // matching entries still held in materialIconData.
                    List<Tuple<SSvCard, int>> autoSeachedListMax = materialIconData.GetRange(0, Mathf.Min(materialIconData.Count, 10));
                    int count = 1;
                    foreach (var data in autoSeachedListMax)
                    {
                        data.Item2 = count++;
                    }
                    autoSelect = false;
                    UpdateMaterial(autoSeachedListMax, delegate(bool success)
                        {
                            if (success == false)
                            {
                                autoSelect = true;

                                // UpdateMaterial puts back the list it held before the call, which
                                // already had the search results appended. They are stripped here
                                // by uniq_id, which leaves only the player's own picks.
                                foreach (var remove in autoSeachedList)
                                {
                                    materialIconData.RemoveAll(t => t.Item1.uniq_id == remove.Item1.uniq_id);
                                }
                            }
                        });
                }
        };

        view.materialRange.onClick = delegate
        {
            Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ACTION_TYPE.PLAY_ENHANCED_MAT_SELECT);
            OpenMaterialCardSelectWin();
        };

        // resetMaterial true clears materials on each list load instead of on pick, and the base
        // is still null at this point.
        OpenBaseCardSelectWin(true);
    }

    /// <summary>
    /// Hides the main view and builds a single-select unit list for choosing the base.
    /// resetMaterial true clears materials whenever the list loads. With false (reopened from the
    /// base icon), the old materials are cleared only when a new base is actually picked over an
    /// existing one.
    /// </summary>
    public void OpenBaseCardSelectWin(bool resetMaterial = false)
    {
        BackLock = true;
        view.MoveOut(delegate
        {
            this.belongingsListManager = BelongingsListManager.CreateInstance(Localization.Get("ENHANCE_TITLE"), Localization.Get("TOP_BAR_SUB_MESSAGE_SYNTHESIZATION_SELECT_BASE"), false, 
                            (int)(BelongingsList.ProphetType.ENHANCE | BelongingsList.ProphetType.EVOLUTION | BelongingsList.ProphetType.BREAKTHROUGH), 
                            new BelongingsList.DisplayUnitListType[]
                            { 
                                new BelongingsList.DisplayUnitListType(
                                    BelongingsList.BelongingsTabType.UNIT,
                                    BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.OFF, null, new BelongingsList.ChangeSceneType[] { BelongingsList.ChangeSceneType.Reinforce, BelongingsList.ChangeSceneType.List }, true)
                                    )
                            });
            // Raised again after CreateInstance so that the setter pushes the lock onto the newly
            // created window; the earlier call only reached the previous window, if any.
            BackLock = true;
            this.belongingsListManager.UnitSortChangedAction = (changeSort) =>
            {
                belongingsListManager.SaveUnitSortInfo(ENHANCED_BASE_UNIT_SORT_KEY, changeSort);
            };

            this.belongingsListManager.UnitFilterChangedAction = (changeFilter) =>
                {
                    matSelectBaseFilterCache = changeFilter;
                };

            // Reload handler: loads with the cached filter and the saved base sort, which defaults
            // to GET_HIGH when nothing is saved.
            this.belongingsListManager.ChangeUnitListAction = delegate 
            {
                belongingsListManager.UnitListController.LoadItemStart(matSelectBaseFilterCache, belongingsListManager.LoadUnitSortInfo(ENHANCED_BASE_UNIT_SORT_KEY, SortAndFilterDef.UnitSortType.GET_HIGH), DispInfo.ShowTarget.UNIT, DispInfo.ShowTarget.UNIT, delegate
                {
                    // アイコン状態
                    var iconData = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
                    // Icon states are decided per owned card, and the first matching branch wins.
                    // Units flagged ng_base, non-unit card types and cards that can no longer grow
                    // are unselectable. Team members are marked Team, except cross-omega bases in
                    // a team, which get their own unselectable state.
                    var cards = UserInfo.Inst.CardList;
                    foreach (var card in cards)
                    {
                        // Assumes master unit data exists for every owned unit card.
                        if (card.type == GameDef.CARD_TYPE_UNIT && DataContext.GetUnitBaseData(card.bid).ng_base == 1)
                        {
                            // 除外対象
                            iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Unselectable, true, -1, card));
                        }
                        else if (card.type == GameDef.CARD_TYPE_CAPTAIN || card.type == GameDef.CARD_TYPE_SUPPORT || card.type == GameDef.CARD_TYPE_REINFORCE)
                        {
                            iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Unselectable, true, -1, card));
                        }
                        else if (CheckReinforcedEnable(card) == false)
                        {
                            iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Unselectable, true, -1, card));
                        }
                        else if (card.team > 0)
                        {

                            if (card.IsCrossOmegaBase() == true)
                            {
                                iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(
                                                IconBaseManager.IconType.BaseUnselectableFromCrossOmega, true, -1, card));
                            }
                            else
                            {
                                iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Team, false, -1, card));
                            }
                        }
                    }
                    belongingsListManager.UnitListController.IconState(iconData);

                }, delegate 
                {
                    belongingsListManager.PossessionNum = UserInfo.Inst.CardNum;
                    belongingsListManager.PossessionMax = UserInfo.Inst.CardMax;

                    // スクロール位置を戻す.
                    belongingsListManager.UnitViewPos = this.baseCardScrollPos;
                    // The saved position is used once and then cleared, so it only carries over a
                    // single reopen.
                    this.baseCardScrollPos = Vector3.zero;

                    // Window表示
                    belongingsListManager.MoveIn(delegate
                    {
                        // The lock is released and the launcher display shown only after the
                        // window has finished moving in.
                        BackLock = false;
                        Launcher.Manager.SetDisp(true);
                    });

                },false, StructDefExtentions.SpecificAbilityType.ALL);

                // カード選択イベント
                belongingsListManager.UnitListController.SelectedAction = delegate(List<Tuple<SSvCard, int>> cardList)
                {
                    // Scroll position is saved before the window is destroyed, so the next
                    // base-picker open starts where the player was.
                    this.baseCardScrollPos = this.belongingsListManager.UnitViewPos;

                    if (cardList.Count > 0)
                    {
                        Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ACTION_TYPE.PLAY_ENHANCED_BASECARD_SELECTED);

                        // Switching from an existing base clears its materials and unlocks
                        // auto-select. In the resetMaterial path they were already cleared at
                        // load.
                        if (BaseIconData != null && resetMaterial == false)
                        {
                            // 前回選択したBaseCardのkeyをクリアする
                            autoSelect = true;
                            ResetMaterialCard();
                        }
                        this.BaseIconData = cardList[0].Item1;
                        SetBaseCard(this.BaseIconData);

                        SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(this.BaseIconData.bid);
                        // The six slots are two groups of three, both driven by skl_f1 to skl_f3.
                        // 0 shows an empty rate for a skill the unit has, and -1 hides a skill it
                        // lacks.
                        view.SetBaseUnitRate(unitBase.skl_f1 != 0 ? 0 : -1, unitBase.skl_f2 != 0 ? 0 : -1, unitBase.skl_f3 != 0 ? 0 : -1, unitBase.skl_f1 != 0 ? 0 : -1, unitBase.skl_f2 != 0 ? 0 : -1, unitBase.skl_f3 != 0 ? 0 : -1);

                        // Transition order: lock, hide the launcher display, move the list out,
                        // destroy it, move the main view in, then unlock.
                        BackLock = true;
                        Launcher.Manager.SetDisp(false);
                        belongingsListManager.MoveOut(delegate
                        {
                            GameObject.Destroy(belongingsListManager.gameObject);

                            view.MoveIn(delegate
                            {
                                BackLock = false;
                            });
                        });
                    }
                };

                // false skips the predictive block of ResetMaterialCard, which reads BaseIconData
                // fields and would fail on the first open, when no base exists yet.
                if (resetMaterial)
                {
                    ResetMaterialCard(false);
                }
            };


            // Backing out of the base picker leaves the whole screen through view.closeAction
            // instead of returning to the main view.
            belongingsListManager.PushBackStack(delegate
            {
                BackLock = true;
                GameObject.Destroy(belongingsListManager.gameObject);

                if (view.closeAction != null)
                {
                    view.closeAction();
                }
            });
            belongingsListManager.LoadStart(BelongingsList.BelongingsTabType.NONE);
        });
    }

    /// <summary>
    /// Expects a base to be chosen. Normal bases get a multi-select of up to 10 with an EXP
    /// readout; cross-omega bases get a single select whose pick is submitted at once.
    /// </summary>
    public void OpenMaterialCardSelectWin()
    {
        SeManager.PlaySE(SECommonDef.SELECT);
        BackLock = true;
        view.MoveOut(delegate
        {
            BelongingsList.SelectOption selectByOption = null;
            BelongingsList.ResourceShowType[] typeArray = null;
            if (StructDefExtentions.IsCrossOmegaBase(this.BaseIconData) == false)
            {
                typeArray = new BelongingsList.ResourceShowType[] { BelongingsList.ResourceShowType.EXP };
                selectByOption = BelongingsList.SelectOption.MultiOption(10, BelongingsList.DecisionNameType.DECISION,
                                                                 BelongingsList.DecisionStateType.ALWAYS, BelongingsList.SelectShowTop.OFF, typeArray);
            }
            else
            {
                selectByOption = BelongingsList.SelectOption.SingleOption(BelongingsList.SelectShowTop.ON);
            }

            this.belongingsListManager = BelongingsListManager.CreateInstance(Localization.Get("ENHANCE_TITLE"), Localization.Get("TOP_BAR_SUB_MESSAGE_SYNTHESIZATION_SELECT_MAT"), false,
                            (int)(BelongingsList.ProphetType.ENHANCE | BelongingsList.ProphetType.EVOLUTION | BelongingsList.ProphetType.BREAKTHROUGH | BelongingsList.ProphetType.REINFORCE),
                            new BelongingsList.DisplayUnitListType[]
                            { 
                                new BelongingsList.DisplayUnitListType(
                                    BelongingsList.BelongingsTabType.UNIT,
                                    selectByOption
                                    )
                            });
                // Same reason as in the base picker: the lock must reach the window created just
                // above.
                BackLock = true;
                this.belongingsListManager.UnitSortChangedAction = (changeSort) =>
                {
                    belongingsListManager.SaveUnitSortInfo(ENHANCED_MATERIAL_UNIT_SORT_KEY, changeSort);
                };

                this.belongingsListManager.UnitFilterChangedAction = (changeFilter) =>
                    {
                        matSelectFilterCache = changeFilter;
                    };

                // EqualsBaseCardGroup moves the base and its related cards to the top of every
                // sort.
                belongingsListManager.UnitListController.SortExtensionAction = EqualsBaseCardGroup;

                this.belongingsListManager.ChangeUnitListAction = delegate 
                {
                    bool is_crossomega_base = StructDefExtentions.IsCrossOmegaBase(this.BaseIconData);

                    // The cap is set on each reload: 10 for normal bases and 1 for cross-omega
                    // bases.
                    belongingsListManager.SelectMax = 10;
                    if (is_crossomega_base == true)
                    {
                        belongingsListManager.SelectMax = OMEGACROSS_MATERIAL_SELECT_MAX;
                    }

                    belongingsListManager.UnitListController.LoadItemStart(matSelectFilterCache, belongingsListManager.LoadUnitSortInfo(ENHANCED_MATERIAL_UNIT_SORT_KEY, SortAndFilterDef.UnitSortType.GET_HIGH), (DispInfo.ShowTarget.BATTLE | DispInfo.ShowTarget.LEVEL), (DispInfo.ShowTarget.BATTLE | DispInfo.ShowTarget.LEVEL), delegate
                {
                    // アイコン状態
                    var iconData = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();
                    // Collects per-card badges (limit break, omega awakening, cross-omega) that
                    // are applied separately from the icon states.
                    var selectedIcons = new List<Tuple<IconBaseManager.IconUniq, SSvCard>>();
                    // The base is added as a Base icon so it cannot be picked as its own material.
                    var baseIcon = new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Base, true, -1, BaseIconData);
                    iconData.Add(baseIcon);

                    // 選択済み素材
                    if (MaterialIconData != null && MaterialIconData.Length > 0)
                    {
                        // Already chosen materials are shown with their order numbers, and the
                        // selection counters are seeded from them, so the picker continues the
                        // existing selection.
                        var iconType = IconBaseManager.IconType.SelectedNum;
                        foreach (var mData in materialIconData)
                        {
                            iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(iconType, false, mData.Item2, mData.Item1));
                        }
                        belongingsListManager.SelectNum = MaterialIconData.Length;
                        belongingsListManager.UnitListController.GetSelectCardNum = MaterialIconData.Length;
                    }

                    switch (BaseIconData.type)
                    {
                        case GameDef.CARD_TYPE_UNIT: // ユニット
                            SSvUnitBaseData base_unit_data = DataContext.GetUnitBaseData(BaseIconData.bid);
                            // A limit of 4 or more is treated as no limit-break room left. The
                            // suffix applies when the base's master data has an omega skill that
                            // this card has not yet learned.
                            bool is_limit_over = (BaseIconData.limit >= 4);
                            bool is_show_suffix = (base_unit_data.skl_f_omega != 0 && BaseIconData.skl_omega == 0);
                            foreach (var card in UserInfo.Inst.CardList)
                            {
                                if (card.type == GameDef.CARD_TYPE_UNIT)
                                {
                                    // Units flagged ng_mat in master data and evolve units are
                                    // never offered as materials.
                                    if (DataContext.GetUnitBaseData(card.bid).ng_mat == 1 || EvolveUtility.IsEvovleUnit(card.bid))
                                    {
                                        iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Unselectable, true, -1, card));
                                    }
                                    else if (card.team == 1)
                                    {
                                        if (StructDefExtentions.IsCrossOmegaMaterial(card, BaseIconData.bid) == true)
                                        {
                                            iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(
                                                            IconBaseManager.IconType.Team, true, -1, card));
                                        }
                                        else
                                        {
                                            iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(
                                                            IconBaseManager.IconType.Team, true, -1, card));
                                        }
                                    }
                                    else
                                    {
                                        // A card counts as limit-break material only while the
                                        // base has room and GetLimitBreakCount finds breaks for
                                        // this card's bid and group.
                                        bool is_break_through = false;
                                        if (!is_limit_over && StructDefExtentions.GetLimitBreakCount(BaseIconData, card.bid, card.GetGroupId()) > 0)
                                        {
                                            is_break_through = true;
                                        }

                                        bool is_omega_awaken = false;
                                        // For a cross-omega evolved base, a card whose cross-omega
                                        // result id equals the base bid counts as omega-awakening
                                        // material while the base's omega is unawakened. The base
                                        // itself is skipped so it keeps only its Base entry.
                                        if (StructDefExtentions.IsCrossOmegaEvolved(this.BaseIconData) == true)
                                        {
                                            if (this.BaseIconData.uniq_id == card.uniq_id)
                                            {
                                                //BaseIconはMaterialから除外
                                                continue;
                                            }

                                            // 各ユニークロードオメガクロス進化元と一致しているか
                                            if (this.BaseIconData.bid == card.GetAfterCrossOmegaCombinationIdFromMaterialId() && is_show_suffix)
                                            {
                                                is_omega_awaken = true;
                                            }
                                        }
                                        // Another copy of the same unit also awakens an unawakened
                                        // omega; the base's own copy is skipped.
                                        if (BaseIconData.bid == card.bid)
                                        {
                                            if (BaseIconData.uniq_id == card.uniq_id)
                                            {
                                                //BaseIconはMaterialから除外
                                                continue;
                                            }
                                            else if (is_show_suffix)
                                            {
                                                is_omega_awaken = true;
                                            }
                                        }

                                        // Once the base is fully grown apart from omega (checked
                                        // with omega=false), only omega-awakening cards stay
                                        // pickable. Example: a max-level base with all present
                                        // skills at 6 and no omega makes every non-awakening unit
                                        // unselectable.
                                        if (!is_omega_awaken && CheckReinforcedEnable(BaseIconData, false) == false)
                                        {
                                            iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Unselectable, true, -1, card));
                                        }
                                        else
                                        {
                                            // Badge priority: both effects give LimitAndOmega,
                                            // otherwise whichever single effect applies, otherwise
                                            // no badge.
                                            IconBaseManager.IconUniq iconUniq = IconBaseManager.IconUniq.None;
                                            if (is_break_through && is_omega_awaken)
                                            {
                                                iconUniq = IconBaseManager.IconUniq.LimitAndOmega;
                                            }
                                            else if (is_break_through)
                                            {
                                                iconUniq = IconBaseManager.IconUniq.LimitedBreak;
                                            }
                                            else if (is_omega_awaken)
                                            {
                                                iconUniq = IconBaseManager.IconUniq.OmegaAwake;
                                            }

                                            // Cross-omega materials get the cross-omega badge
                                            // instead of any other, in its awake variant when the
                                            // material has learned its own omega.
                                            if (StructDefExtentions.IsCrossOmegaMaterial(card, BaseIconData.bid) == true)
                                            {
                                                SSvUnitBaseData select_unit_base = DataContext.GetUnitBaseData(card.bid);
                                                bool is_crossomegaabe = (card.skl_omega != 0);
                                                selectedIcons.Add(new Tuple<IconBaseManager.IconUniq, SSvCard>(
                                                                      is_crossomegaabe ? IconBaseManager.IconUniq.CrossOmegaCombinAwakeOmega : IconBaseManager.IconUniq.CrossOmegaCombin, card));
                                            }
                                            else if (iconUniq != IconBaseManager.IconUniq.None)
                                            {
                                                selectedIcons.Add(new Tuple<IconBaseManager.IconUniq, SSvCard>(iconUniq, card));
                                            }
                                        }
                                    }
                                }
                                else if (card.type == GameDef.CARD_TYPE_CAPTAIN || card.type == GameDef.CARD_TYPE_SUPPORT)
                                {
                                    // パイロット、パートナーは除外対象
                                    iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Unselectable, true, -1, card));
                                }
                                else if (card.type == GameDef.CARD_TYPE_REINFORCE)
                                {
                                    // Reinforce cards are blocked for a fully grown base. Those
                                    // with limit_flg 1 also need limit room and at least one break
                                    // for this base.
                                    if (CheckReinforcedEnable(BaseIconData, false) == false)
                                    {
                                        iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Unselectable, true, -1, card));
                                    }
                                    else
                                    {
                                        SSvReinforceCardBaseData material_reinforce = DataContext.GetReinforceCardBaseData(card.bid);
                                        if (material_reinforce != null && material_reinforce.limit_flg == 1)
                                        {
                                            bool is_break_through = StructDefExtentions.GetLimitBreakCount(BaseIconData, card.bid, card.GetGroupId()) > 0;
                                            if (is_limit_over || is_break_through == false)
                                            {
                                                iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Unselectable, true, -1, card));
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // Non-unit bases accept no materials, so every owned card is shown
                        // unselectable.
                        case GameDef.CARD_TYPE_CAPTAIN: // パイロット
                        case GameDef.CARD_TYPE_SUPPORT: // パートナー
                        case GameDef.CARD_TYPE_REINFORCE: // 強化カード
                                // 素材使用不可能設定
                            foreach (var card in UserInfo.Inst.CardList)
                            {
                                iconData.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Unselectable, true, -1, card));
                            }
                            break;
                    }
                    belongingsListManager.UnitListController.IconState(iconData);
                    belongingsListManager.UnitListController.IconUniq(selectedIcons);
                    // Shows the exp total of the already selected materials as soon as the list
                    // appears.
                    if (MaterialIconData != null)
                    {
                        belongingsListManager.GetTypeNum = GetAcquisitionExp(MaterialIconData);
                    }

                }, delegate 
                {
                    // Window表示
                    belongingsListManager.MoveIn(delegate
                    {
                        BackLock = false;
                    });

                    belongingsListManager.PossessionNum = UserInfo.Inst.CardNum;
                    belongingsListManager.PossessionMax = UserInfo.Inst.CardMax;
                    belongingsListManager.SelectMax = 10;
                    // The reset button is enabled only while a selection exists.
                    belongingsListManager.EnableResetBtn = (this.materialIconData != null && this.materialIconData.Count > 0);
                }, true, StructDefExtentions.SpecificAbilityType.ALL, delegate(SSvCard[] card_list)
                {
                    // Card選択Winの固有の絞り込み
                    List<SSvCard> list = new List<SSvCard>();
                    // Picker-only filter: under a cross-omega base, only unit cards that are
                    // cross-omega material for this base are listed. Otherwise cross-omega bases
                    // are hidden and everything else passes.
                    foreach (SSvCard card in card_list)
                    {
                        if (is_crossomega_base == true)
                        {
                            // 扱いがユニットで、対象のオメガクロス進化がBaseIconと一致するかどうか
                            if (card.type == GameDef.CARD_TYPE_UNIT && card.IsCrossOmegaMaterial(BaseIconData.bid) == true)
                            {
                                list.Add(card);
                            }
                        }
                        else
                        {
                            // オメガクロス進化以外
                            if (card.IsCrossOmegaBase() == true)
                            {
                                //表示しない
                                continue;
                            }

                            list.Add(card);
                        }
                    }
                    return list.ToArray();
                });

                // 素材カード選択イベント
                this.belongingsListManager.UnitListController.SelectedAction = delegate(List<Tuple<SSvCard, int>> cardList)
                {
                    // A cross-omega pick is submitted immediately and closes the window on
                    // success. Normal picks only update the counters and the exp readout, and
                    // submission waits for the decision button.
                    if (is_crossomega_base == true)
                    {
                        UpdateMaterial(cardList, delegate(bool success)
                        {
                            if (success == true)
                            {
                                belongingsListManager.MoveOut(delegate
                                    {
                                        GameObject.Destroy(belongingsListManager.gameObject);
                                    });
                            }
                            else
                            {
                                this.BackLock = false;     //通信成功しなかったらバック禁止解除
                            }
                        });
                    }
                    else
                    {
                        // Reset button and counters follow the live selection.
                        this.belongingsListManager.EnableResetBtn = (cardList.Count > 0);
                        this.belongingsListManager.SelectNum = cardList.Count;

                        var enableCards = new List<SSvCard>();
                        foreach (var tuple in cardList)
                        {
                            enableCards.Add(tuple.Item1);
                        }
                        belongingsListManager.GetTypeNum = GetAcquisitionExp(enableCards.ToArray());
                    }
                };

                // カード選択窓を破棄した際
            this.belongingsListManager.DestoryAction = delegate
                {
                    // Whichever path closes the picker, the main view comes back and the lock is
                    // released here.
                    view.MoveIn(delegate
                    {
                        BackLock = false;
                    });
                };

                // 決定ボタン押下後のイベント
                belongingsListManager.UnitListController.SelectedFinished = delegate(List<Tuple<SSvCard, int>> cardList)
                {
                    // Decision button: submit the chosen list, close the window on success, and
                    // stay with the lock released on failure so the player can retry.
                    this.autoSelect = true;  // オートセレクトのlockを開放
                    this.BackLock = true;    // 通信中はBackLockを有効に
                    Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ACTION_TYPE.PLAY_ENHANCED_MAT_SELECTED);
                    UpdateMaterial(cardList, delegate(bool success)
                    {
                        if (success == true)
                        {
                            belongingsListManager.MoveOut(delegate
                            {
                                GameObject.Destroy(belongingsListManager.gameObject);
                            });
                        }
                        else
                        {
                            this.BackLock = false;     //通信成功しなかったらバック禁止解除
                        }
                    });
                };

                // Back button: if any selected material was locked while picking, those cards are
                // dropped and the rest resubmitted before closing; otherwise the window just
                // closes. RemoveAll's count tells the two cases apart.
                belongingsListManager.PushBackStack(delegate
                {
                    this.BackLock = true;
                    SeManager.PlaySE(SECommonDef.BUTTON_OK);

                    // 選択中のマテリアルカードの中にロックカードが含まれていたらロック解除後に通信し、HPの反映を行う
                    if (materialIconData != null)
                    {
                        if (materialIconData.RemoveAll(t => t.Item1.is_lock > 0) > 0)
                        {
                            this.UpdateMaterial(this.materialIconData, delegate(bool success)
                            {
                                if (success == true)
                                {
                                    belongingsListManager.MoveOut(delegate
                                        {
                                            GameObject.Destroy(belongingsListManager.gameObject);
                                        });
                                }
                                else
                                {
                                    this.BackLock = false;     //通信成功しなかったらバック禁止解除
                                }
                            });
                            return;
                        }
                    }

                    belongingsListManager.MoveOut(delegate
                        {
                            GameObject.Destroy(belongingsListManager.gameObject);
                        });
                });
            };
            belongingsListManager.LoadStart(BelongingsList.BelongingsTabType.NONE);
        });
    }

    /// <summary>
    /// Does nothing before Setup has supplied a view.
    /// </summary>
    public void UpdateGoldDraw()
    {
        if (view != null)
        {
            view.Money = UserInfo.Inst.Gold.ToString();
        }
    }
    #endregion

    #region private メソッド
    /// <summary>
    /// Central update. The new list is stored first so the properties read it during the request.
    /// An empty or null list resets the material display and reports success without a request.
    /// Only unit bases are sent to the server; for other base types the list is stored and
    /// onFinished is not called.
    /// </summary>
    private void UpdateMaterial(List<Tuple<SSvCard, int>> cardList, Action<bool> onFinished = null)
    {
        // Kept so a failed MatSelect can put the previous selection back.
        var beforeMatList = this.materialIconData;
        this.materialIconData = cardList;

        if (cardList == null || cardList.Count == 0)
        {
            ResetMaterialCard(true);
            view.ResetBaseCard();
            if (onFinished != null)
            {
                onFinished(true);
            }
            return;
        }

        if (BaseIconData.type == GameDef.CARD_TYPE_UNIT)     //ユニットの強化？
        {
            // Input on the main view stays disabled until the server callback re-enables it.
            SystemFunction.DisableEvents(view.gameObject);
            SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(BaseIconData.bid);
            var matUidList = new List<long>();
            foreach (SSvCard item in MaterialIconData)
            {
                matUidList.Add(item.uniq_id);
            }

            // Cross-omega preview sends only the first material's uid; the callback receives the
            // fused card's data and has no failure branch.
            if (StructDefExtentions.IsCrossOmegaBase(BaseIconData) == true)
            {
                datamodel.OmegaCrossCombiSelect(BaseIconData.uniq_id, matUidList[0],
                                                (combined_card_data) =>
                                                {
                                                    SystemFunction.EnableEvents(view.gameObject);

                                                    if (cardList == null)
                                                    {
                                                        return;
                                                    }

                                                    view.ResetBaseCard();
                                                    this.UpdateViewOmegaCrossInfo(this.MaterialIconData, combined_card_data);
                                                    if (onFinished != null)
                                                    {
                                                        onFinished(true);
                                                    }
                                                });
            }
            else
            {
                datamodel.MatSelect(BaseIconData.uniq_id, matUidList.ToArray(), delegate(bool success, float[] rate, int[] param, int limit)
                {
                    SystemFunction.EnableEvents(view.gameObject);

                    // エラーならば選択前の状態に戻す
                    if (success == true)
                    {
                        if (cardList == null)
                        {
                            return;
                        }

                        view.ResetBaseCard();

                        // シミュレータ
                        if (matUidList.Count > 0)
                        {
                            // rate holds six values, masked by which skill slots the base has, so
                            // missing skills show -1.
                            float param1 = unitBase.skl_f1 != 0 ? rate[0] : -1;
                            float param2 = unitBase.skl_f2 != 0 ? rate[1] : -1;
                            float param3 = unitBase.skl_f3 != 0 ? rate[2] : -1;

                            float param4 = unitBase.skl_f1 != 0 ? rate[3] : -1;
                            float param5 = unitBase.skl_f2 != 0 ? rate[4] : -1;
                            float param6 = unitBase.skl_f3 != 0 ? rate[5] : -1;
                            view.SetBaseUnitRate(param1, param2, param3, param4, param5, param6);

                            // Predicted level is capped at the base max level plus 5 per usable
                            // limit break. Example: max lv 50, base limit 2, server limit 3 gives
                            // min(3, 4 - 2) = 2, so the cap is 60, and exp worth level 63 shows
                            // 60.
                            int exp = BaseIconData.exp + GetAcquisitionExp(MaterialIconData);
                            int lv = Mathf.Min(CardExpContext.GetUnitCardLvFromExp(unitBase.exp_type, exp), BaseIconData.GetMaxLv() + Mathf.Min(limit, 4 - BaseIconData.limit) * 5);
                            float nextExpRate = 0;
                            // Progress bar value: 1 when the level rises, 0 when the base is
                            // already at max and stays there, otherwise the fraction of the
                            // current level. Example: thresholds 1000 and 1500 with exp 1200 give
                            // 200 / 500 = 0.4.
                            if (lv > BaseIconData.lv)
                            {
                                nextExpRate = 1;
                            }
                            else if (lv == BaseIconData.lv && BaseIconData.lv == BaseIconData.GetMaxLv())
                            {
                                nextExpRate = 0;
                            }
                            else
                            {
                                nextExpRate = (float)(exp - DataContext.GetPilotCaptainExpTable(unitBase.exp_type, lv).exp)
                                        / (float)(DataContext.GetPilotCaptainExpTable(unitBase.exp_type, lv + 1).exp - DataContext.GetPilotCaptainExpTable(unitBase.exp_type, lv).exp);
                            }
                            // param[4] is the total and param[0] to param[3] are hp, atk, def and
                            // agi, matching the order ResetMaterialCard passes to
                            // SetPredictiveValue; the predicted limit is capped at 4.
                            view.SetPredictiveValue(BaseIconData, lv, param[4], param[0], param[1], param[2], param[3], Mathf.Min(limit + BaseIconData.limit, 4), nextExpRate);
                        }
                        else
                        {
                            // With no material uids the rates return to the empty state: 0 for
                            // owned skills and -1 for missing ones.
                            view.SetBaseUnitRate(unitBase.skl_f1 != 0 ? 0 : -1, unitBase.skl_f2 != 0 ? 0 : -1, unitBase.skl_f3 != 0 ? 0 : -1,
                                                 unitBase.skl_f1 != 0 ? 0 : -1, unitBase.skl_f2 != 0 ? 0 : -1, unitBase.skl_f3 != 0 ? 0 : -1);
                        }
                        UpdateViewInfo(this.MaterialIconData, limit);
                    }
                    else
                    {
                        // On failure the previous selection is restored, and the view is left as
                        // it was.
                        this.materialIconData = beforeMatList;
                    }

                    if (onFinished != null)
                    {
                        onFinished(success);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Redraws the material slots, cost, gold, exp gain and remaining exp. The slots come from
    /// MaterialIconData, while cost and exp come from list; the callers pass the same cards.
    /// </summary>
    private void UpdateViewInfo(SSvCard[] list, int limit)
    {
        SetMaterialCard(MaterialIconData);
        // The hint is shown only when no materials are selected.
        view.DispHint = (list == null || list.Length <= 0);
        int neededMoney = GetNeededMoney(list);
        view.NeededMoney = string.Format(UserInfo.Inst.Gold < neededMoney ? "[ff0000]{0}[-]" : "{0}", neededMoney);
        view.Money = UserInfo.Inst.Gold.ToString();
        view.EnhancedBtnActive = (MaterialIconData.Length > 0);

        int acqExp = GetAcquisitionExp(list);
        view.GetExp = string.Format("+{0}", acqExp);
        // At max level with no limit break gained, no remaining exp is shown. Otherwise it is the
        // next level's threshold minus the predicted exp, clamped to 0 at or past max level.
        // Example: exp 1200 + 300 = 1500 at lv 10 with an 1800 threshold shows 300.
        if (BaseIconData.lv == BaseIconData.GetMaxLv() && limit == 0)
        {
            view.RemainingExperience("-");
        }
        else
        {
            SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(BaseIconData.bid);
            int lv = CardExpContext.GetUnitCardLvFromExp(unitBase.exp_type, BaseIconData.exp + acqExp);
            int remainingExp = DataContext.GetPilotCaptainExpTable(unitBase.exp_type, lv + 1).exp - (BaseIconData.exp + acqExp);
            if (remainingExp < 0 || lv >= BaseIconData.GetMaxLv())
            {
                remainingExp = 0;
            }
            view.RemainingExperience(remainingExp.ToString());
        }
    }

    /// <summary>
    /// Cross-omega preview. It uses the cost returned by the server, shows no exp gain, and builds
    /// the fused card from after_data and the first material. Missing master data for the result
    /// clears the selection.
    /// </summary>
    private void UpdateViewOmegaCrossInfo(SSvCard[] list, EnhancedSynthesizationDatamodel.OmegaCrossCombiAfterData after_data)
    {
        SetMaterialCard(list);
        view.DispHint = (list == null || list.Length <= 0);
        int neededMoney = after_data.cross_omega_cost_gold;
        view.NeededMoney = string.Format(UserInfo.Inst.Gold < neededMoney ? "[ff0000]{0}[-]" : "{0}", neededMoney);
        view.Money = UserInfo.Inst.Gold.ToString();
        view.EnhancedBtnActive = (list.Length > 0);

        int acqExp = 0;
        view.GetExp = string.Format("+{0}", acqExp);

        // The result card's bid is the cross-omega target id derived from the base card.
        var result_card = after_data.ToSSvCard(StructDefExtentions.GetAfterCrossOmegaCombinationIdFromBaseId(BaseIconData), MaterialIconData[0]);
        var unitBase = DataContext.GetUnitBaseData(result_card.bid);
        if (unitBase == null)
        {
            ResetMaterialCard(true);
            view.ResetBaseCard();
            return;
        }

        //経験値表示
        if (result_card.lv == result_card.GetMaxLv() && result_card.limit == 0)
        {
            // Remaining exp is computed the same way as in UpdateViewInfo, but from the fused
            // card's exp and max level.
            view.RemainingExperience("-");
        }
        else
        {
            int lv = CardExpContext.GetUnitCardLvFromExp(unitBase.exp_type, result_card.exp);
            int remainingExp = DataContext.GetPilotCaptainExpTable(unitBase.exp_type, lv + 1).exp - result_card.exp;
            if (remainingExp < 0 || lv >= result_card.GetMaxLv())
            {
                remainingExp = 0;
            }
            view.RemainingExperience(remainingExp.ToString());
        }

        //シミュレータ表示（Baseカードに対して、合成後の仮想パラメータを表示する
        float param7 = (float)(result_card.exp - DataContext.GetPilotCaptainExpTable(unitBase.exp_type, result_card.lv).exp) / (DataContext.GetPilotCaptainExpTable(unitBase.exp_type, result_card.lv + 1).exp - DataContext.GetPilotCaptainExpTable(unitBase.exp_type, result_card.lv).exp);
        // param7, computed just above, is the fused card's progress within its level. The last
        // argument tells the view whether the fused card can still limit break.
        view.SetPredictiveValue(BaseIconData, result_card.lv, result_card.total, result_card.hp, result_card.atk, result_card.def, result_card.agi, result_card.limit, param7, result_card.IsUnitLimitBreakOK());

        //カードの変身アニメ用の合成前の絵にする（オメガアビ発動してないかもしれないので、絵を戻す）
        view.SetCrossOmegaMaterialMoveTo(MaterialIconData[0]);

        // Cross-omega previews always show the material's limit-break display; ResetMaterialCard
        // hides it again.
        view.SetMaterialLimitBreakDisp(true);
    }

    /// <summary>
    /// Clears the material selection and its readouts. With resetPredictive true it reads
    /// BaseIconData fields unconditionally, so it is called with false when no base may exist yet.
    /// </summary>
    private void ResetMaterialCard(bool resetPredictive = true)
    {
        if (resetPredictive)
        {
            if (BaseIconData != null && BaseIconData.type == GameDef.CARD_TYPE_UNIT)
            {
                SSvUnitBaseData base_data = DataContext.GetUnitBaseData(BaseIconData.bid);
                view.SetBaseUnitRate(base_data.skl_f1 != 0 ? 0 : -1, base_data.skl_f2 != 0 ? 0 : -1, base_data.skl_f3 != 0 ? 0 : -1,
                                     base_data.skl_f1 != 0 ? 0 : -1, base_data.skl_f2 != 0 ? 0 : -1, base_data.skl_f3 != 0 ? 0 : -1);
            }
            // The predictive panel is set back to the base card's current stats with zero
            // progress.
            view.SetPredictiveValue(BaseIconData, BaseIconData.lv, BaseIconData.total, BaseIconData.hp, BaseIconData.atk
                        , BaseIconData.def, BaseIconData.agi, BaseIconData.limit, 0);
            view.SetMaterialLimitBreakDisp(false);
        }
        view.RemainingExperience("-");
        view.NeededMoney = 0.ToString();
        view.GetExp = "-";
        // Clearing the list here is what makes MaterialIconData return null afterwards.
        materialIconData = null;
        SetMaterialCard(null);
        view.DispHint = true;
        view.EnhancedBtnActive = false;
    }

    /// <summary>
    /// Shows the chosen base; tapping its icon reopens the base picker without an immediate
    /// material reset.
    /// </summary>
    private void SetBaseCard(SSvCard bCard)
    {
        view.SetBaseCard(bCard);
        view.BaseIcon.SetActive(true);
        IconBaseManager ibm = view.BaseIcon.GetComponent<IconBaseManager>();
        ibm.Setup(bCard, delegate(SSvCard card, IconBaseManager icon)
        {
            Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ACTION_TYPE.PLAY_ENHANCED_BASECARD_CLICKED);
            SeManager.PlaySE(SECommonDef.SELECT);
            OpenBaseCardSelectWin(false);
        });
        ibm.UpdateLockType(bCard.is_lock);
        ibm.DisableTxtSort();

        view.Money = UserInfo.Inst.Gold.ToString();
        // The enhance button is enabled only when materials are already selected.
        view.EnhancedBtnActive = (MaterialIconData != null && MaterialIconData.Length > 0);  // 素材選択可能な場合は有効
    }

    /// <summary>
    /// null hides every slot. Otherwise slots are filled in list order and unused slots are hidden;
    /// cards beyond the number of view slots are not drawn.
    /// </summary>
    private void SetMaterialCard(SSvCard[] mCard)
    {
        if (mCard == null)
        {
            for (int i = 0; i < view.MaterialIcon.Length; i++)
            {
                view.MaterialIcon[i].SetActive(false);
            }
        }
        else
        {
            var unitBase = DataContext.GetUnitBaseData(BaseIconData.bid, true);
            // Remaining break room, counted down as badges are handed out. Example: base limit 2
            // gives 2, so with three breaking materials only the first two get a limit-break
            // badge.
            var limit_over = unitBase.IsUnitLimitBreakOK() ? 4 - BaseIconData.limit : 0;     //通信中に回数の変わる可能性のある為、ここで計算する
            var is_show_suffix = (unitBase.skl_f_omega != 0 && BaseIconData.skl_omega == 0);
            for (int i = 0; i < view.MaterialIcon.Length; i++)
            {
                GameObject mIcon = view.MaterialIcon[i];
                // Only the first mCard.Length slots are filled.
                bool activeIcon = i < mCard.Length;
                if (activeIcon)
                {
                    SSvCard materialCard = mCard[i];
                    mIcon.SetActive(true);
                    mIcon.transform.localScale = Vector3.one * 0.75f;
                    IconBaseManager ibm = mIcon.GetComponent<IconBaseManager>();
                    ibm.Setup(materialCard, delegate(SSvCard card, IconBaseManager icon)
                    {
                        Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ACTION_TYPE.PLAY_ENHANCED_MAT_SELECT);
                        OpenMaterialCardSelectWin();
                    }, false, delegate(long uniqID, int locked)
                    {
                        // ロック状態を変更
                        var card = this.materialIconData.Find(t => t.Item1.uniq_id == uniqID);
                        // Updates the lock flag on the stored card. Auto-select and the picker's
                        // back handler later drop materials with this flag set.
                        card.Item1.is_lock = (byte)locked;

                        // オートセレクトのlockを開放する（ロック操作で取得し直す）
                        autoSelect = true;
                    });
                    ibm.DisableTxtSort();
                    IconBaseManager.IconUniq iconUniq = IconBaseManager.IconUniq.None;

                    // is_show_suffix turns false after the first awakening badge, so only the
                    // first omega-awakening material in the list gets one.
                    if (is_show_suffix == true)
                    {
                        if (BaseIconData.IsCrossOmegaEvolved() && BaseIconData.bid == materialCard.GetAfterCrossOmegaCombinationIdFromMaterialId())
                        {
                            //W解放済みアイコンのみ表示
                            iconUniq = IconBaseManager.IconUniq.OmegaAwake;
                            is_show_suffix = false;
                        }
                        if (materialCard.bid == BaseIconData.bid)
                        {
                            iconUniq = IconBaseManager.IconUniq.OmegaAwake;
                            is_show_suffix = false;
                        }
                    }

                    if (limit_over > 0 && StructDefExtentions.GetLimitBreakCount(BaseIconData, materialCard.bid, materialCard.GetGroupId()) > 0)
                    {
                        //限界突破可能回数がまだ残っている
                        iconUniq = iconUniq == IconBaseManager.IconUniq.OmegaAwake ? IconBaseManager.IconUniq.LimitAndOmega : IconBaseManager.IconUniq.LimitedBreak;
                        // One break is used up by this material.
                        limit_over--;       //ここで消費する
                    }
                    ibm.SetIconUniq(iconUniq);
                }
                else
                {
                    mIcon.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// First step of the confirm chain. If any material's rarity is above 2, a yes/no warning must
    /// be accepted before CheckBaseSkillLv runs; otherwise that step runs directly.
    /// </summary>
    private void CheckMaterialRarity(Action okButtonDel)
    {
        bool is_over_rare = false;
        foreach (var materialCard in MaterialIconData)
        {
            if (UnitCardListDataModel.Instance.GetRarity(materialCard) > 2) //HRより上？
            {
                is_over_rare = true;
                break;
            }
        }

        if (is_over_rare == true)
        {
            CommonDialog.ShowYesNoDialog(
                    "注意",
                    Localization.Get("ENHANCE_RARITY_COMFIRMATION_TITLE"),
                    Localization.Get("ENHANCE_COMFIRMATION_NO"),
                    Localization.Get("ENHANCE_COMFIRMATION_OK"),
                    null,
                    delegate { CommonDialog.ClosePeekDialog(false); CheckBaseSkillLv(okButtonDel); },                                     // OK
                    null,
                    null,
                    false);
        }
        else
        {
            CheckBaseSkillLv(okButtonDel);
        }
    }

    /// <summary>
    /// enableAll stays true only when every skill slot the base has is at level 6. In that case, a
    /// reinforce material with exp_f above 0 triggers a warning that must be accepted before
    /// CheckBaseMaxParam runs. Every other path continues straight to that step.
    /// </summary>
    private void CheckBaseSkillLv(Action okButtonDel)
    {
        // ベースユニットがスキルLv6の場合
        SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(BaseIconData.bid);
        bool enableAll = true;
        if (enableAll)
        {
            enableAll = unitBase.skl_f1 != 0 ? BaseIconData.f1_lv == 6 : true;
        }
        if (enableAll)
        {
            enableAll = unitBase.skl_f2 != 0 ? BaseIconData.f2_lv == 6 : true;
        }
        if (enableAll)
        {
            enableAll = unitBase.skl_f3 != 0 ? BaseIconData.f3_lv == 6 : true;
        }
        if (enableAll)
        {
            enableAll = unitBase.skl_f1 != 0 ? BaseIconData.fa1_lv == 6 : true;
        }
        if (enableAll)
        {
            enableAll = unitBase.skl_f2 != 0 ? BaseIconData.fa2_lv == 6 : true;
        }
        if (enableAll)
        {
            enableAll = unitBase.skl_f3 != 0 ? BaseIconData.fa3_lv == 6 : true;
        }

        // マテリアルカードがスキルLv+の強化カードの場合
        if (enableAll)
        {
            bool is_over_skill = false;
            for (int i = 0; i < MaterialIconData.Length; i++)
            {
                var card = MaterialIconData[i];
                if (card.type == GameDef.CARD_TYPE_REINFORCE)
                {
                    SSvReinforceCardBaseData data = DataContext.GetReinforceCardBaseData(card.bid);
                    if (data.exp_f > 0)
                    {
                        is_over_skill = true;
                        break;
                    }
                }
            }

            if (is_over_skill)
            {
                string title = Localization.Get("ENHANCE_BASE_CARD_SKILL_LV_MAX_TITLE");
                string message = Localization.Get("ENHANCE_BASE_CARD_SKILL_LV_MAX_MESSAGE");
                string button_no = Localization.Get("ENHANCE_BASE_CARD_SKILL_LV_MAX_BUTTON_NO");
                string button_ok = Localization.Get("ENHANCE_BASE_CARD_SKILL_LV_MAX_BUTTON_OK");

                Action action_ok = delegate
                {
                    CommonDialog.ClosePeekDialog(false);
                    CheckBaseMaxParam(okButtonDel);
                };

                CommonDialogSE se = new CommonDialogSE();
                se.open = SECommonDef.BUTTON_OK;
                se.left = SECommonDef.WINDOW_CLOSE;
                se.right = SECommonDef.BUTTON_OK;

                CommonDialog.ShowYesNoDialog(title, message, button_no, button_ok, null, action_ok, null, se, false);
            }
            else
            {
                CheckBaseMaxParam(okButtonDel);
            }
        }
        else
        {
            CheckBaseMaxParam(okButtonDel);
        }
    }

    /// <summary>
    /// ベースカードが最大ステータスか？
    /// </summary>
    /// <param name="okButtonDel"></param>
    private void CheckBaseMaxParam(Action okButtonDel)
    {
        // Same skill check as CheckBaseSkillLv, plus the omega skill being learned when the base
        // has one. A max-level, fully skilled base with no limit break shown gets a no-effect
        // message, and the chain stops there without running okButtonDel.
        SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(BaseIconData.bid);
        bool is_base_unit_skill = true;
        if (is_base_unit_skill)
        {
            is_base_unit_skill = unitBase.skl_f1 != 0 ? BaseIconData.f1_lv == 6 : true;
        }
        if (is_base_unit_skill)
        {
            is_base_unit_skill = unitBase.skl_f2 != 0 ? BaseIconData.f2_lv == 6 : true;
        }
        if (is_base_unit_skill)
        {
            is_base_unit_skill = unitBase.skl_f3 != 0 ? BaseIconData.f3_lv == 6 : true;
        }
        if (is_base_unit_skill)
        {
            is_base_unit_skill = unitBase.skl_f1 != 0 ? BaseIconData.fa1_lv == 6 : true;
        }
        if (is_base_unit_skill)
        {
            is_base_unit_skill = unitBase.skl_f2 != 0 ? BaseIconData.fa2_lv == 6 : true;
        }
        if (is_base_unit_skill)
        {
            is_base_unit_skill = unitBase.skl_f3 != 0 ? BaseIconData.fa3_lv == 6 : true;
        }
        if (is_base_unit_skill)
        {
            is_base_unit_skill = unitBase.skl_f_omega != 0 ? BaseIconData.skl_omega != 0 : true;
        }
        // With no view the base is treated as not limit breaking.
        bool is_limitbreak_unit = this.view != null ? this.view.IsLimitBreak : false;
        if (BaseIconData.lv == BaseIconData.GetMaxLv() && is_base_unit_skill && !is_limitbreak_unit)
        {
            // 最大値にもかかわらず選択した場合はアラートを出す
            CommonDialog.ShowOKDialog(null, Localization.Get("ENHANCE_ENHANCED_NO_EFFECT_MESSAGE"), Localization.Get("ENHANCE_ENHANCED_NO_EFFECT_BUTTON"));
        }
        else
        {
            CheckBaseExp(okButtonDel);
        }
    }

    /// <summary>
    /// ベースカードが最大経験値か？
    /// </summary>
    /// <param name="okButtonDel"></param>
    private void CheckBaseExp(Action okButtonDel)
    {
        // Last check before the action. A base already at its max level for limit 4 gains no exp,
        // so a reinforce material with exp_u above 0 triggers a warning that must be accepted.
        // Otherwise okButtonDel runs directly.
        SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(BaseIconData.bid);
        bool exp_unit_over = false;
        if (BaseIconData.lv == unitBase.GetUnitMaxLv(4))
        {
            for (int i = 0; i < MaterialIconData.Length; i++)
            {
                var card = MaterialIconData[i];
                if (card.type == GameDef.CARD_TYPE_REINFORCE)
                {
                    SSvReinforceCardBaseData data = DataContext.GetReinforceCardBaseData(card.bid);
                    if (data.exp_u > 0)
                    {
                        exp_unit_over = true;
                        break;
                    }
                }
            }
        }

        if (exp_unit_over == true)
        {
            string title = Localization.Get("ENHANCE_BASE_CARD_EXP_NOT_GET_TITLE");
            string message = Localization.Get("ENHANCE_BASE_CARD_EXP_NOT_GET_MESSAGE");
            string button_no = Localization.Get("ENHANCE_BASE_CARD_EXP_NOT_GET_BUTTON_NO");
            string button_ok = Localization.Get("ENHANCE_BASE_CARD_EXP_NOT_GET_BUTTON_OK");

            Action action_ok = delegate { CommonDialog.ClosePeekDialog(false); if (okButtonDel != null) okButtonDel(); };

            CommonDialogSE se = new CommonDialogSE();
            se.open = SECommonDef.BUTTON_OK;

            CommonDialog.ShowYesNoDialog(title, message, button_no, button_ok, null, action_ok, null, se, false);
        }
        else
        {
            if (okButtonDel != null) okButtonDel();
        }
    }

    /// <summary>
    /// Sends the normal combine with the base and material uids. Input and back stay locked until
    /// either the animation ends or the request fails.
    /// </summary>
    private void CombineExec()
    {
        this.autoSelect = true;  // オートセレクトのlockを開放

        SystemFunction.DisableEvents(view.gameObject);
        this.BackLock = true;    // 通信中はBackLockを有効に
        this.baseCardScrollPos = Vector3.zero;

        datamodel.Combine(BaseIconUniqId, MaterialIconsUniqId, delegate(bool isSuccess, SSvCard card, EnhancedSynthesizationDatamodel.ResultStruct resultParam)
        {
            if (isSuccess)
            {
                // 合成アニメーション生成
                view.MoveOut(null);
                // Set before the animation starts; the memo state is the card-list model's, not
                // this screen's.
                UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.NO_MEMO;
                EnhancedAnimController.CreateAnimPanel(card.bid, 
                    this.MaterialIconsRarityList, 
                    resultParam.result, 
                    new EnhancedAnimController.GrowthValue(resultParam.before_exp, card.exp),
                    false,
                                                       delegate
                    {
                        SystemFunction.EnableEvents(view.gameObject);
                        this.BackLock = false;
                        ResetMaterialCard();

                        // 結果表示
                        switch (card.type)
                        {
                            case GameDef.CARD_TYPE_UNIT: // ユニット
                                // A result of -1 is passed when the exp did not change. Units end
                                // in the result window and the callback below; other types go
                                // straight back to the base picker.
                                EnhancedUnitResult.OpenUnitResult(card, (resultParam.before_exp == card.exp) ? -1 : resultParam.result,
                                                                  resultParam.before_total, resultParam.before_hp, resultParam.before_atk, resultParam.before_def, resultParam.before_agi,
                                                                  resultParam.before_lv, resultParam.before_f1, resultParam.before_f2, resultParam.before_f3,
                                                                  resultParam.before_fa1, resultParam.before_fa2, resultParam.before_fa3, resultParam.before_lb, 
                                                                  resultParam.learnMind, 0, 
                                                                  resultParam.list_did, resultParam.rate_2, resultParam.rate_3,
                                                                  resultParam.omega_awaken, resultParam.learn_skill, delegate(EnhancedUnitResult result) { OpenUnitResultCallBack(card, result); });
                                break;
                            default:
                                OpenBaseCardSelectWin();
                                break;
                        }
                    });
            }
            else
            {
                SystemFunction.EnableEvents(view.gameObject);
                this.BackLock = false;
            }
        });
    }

    /// <summary>
    /// Shows the transplant caution. A second caution follows when any owned pilot chip
    /// personalized to the material's unit is not the chip it has equipped.
    /// </summary>
    private void CrossOmegaCombiCaution(Action okButtonDel)
    {
        SSvCard material_card = MaterialIconData[0];
        bool pilot_chip_caution = false;
        foreach (var chip in UserInfo.Inst.PilotChipList)
        {
            if (chip.personalize_id == material_card.bid && chip.u_id != material_card.p_chip_uid)
            {
                //一致するユニットIDのパイロットチップIDと、装備しているパイロットチップIDが一致しない
                pilot_chip_caution = true;
                break;
            }
        }

        // Records that OK was pressed, so the finish callback can tell OK from cancel.
        bool yes = false;
        string title       = Localization.Get("ENHANCE_TRANSPLANT_TITLE");
        string message     = Localization.Get("ENHANCE_TRANSPLANT_MESSAGE");
        string no_text     = Localization.Get("ENHANCE_TRANSPLANT_NO");
        string yes_text    = Localization.Get("ENHANCE_TRANSPLANT_OK");
        // Without a chip caution, OK runs the action directly. With one, the action is left to the
        // second dialog.
        Action okaction    = delegate { yes = true; CommonDialog.ClosePeekDialog(false); if (pilot_chip_caution == false && okButtonDel != null) okButtonDel(); };
        // Handed to the dialog as its finish callback; it opens the pilot-parts caution only after
        // OK and only when a chip mismatch was found.
        Action finishdel   = delegate
                                {
                                    if (pilot_chip_caution == true && yes == true)
                                    {
                                        CrossOmegaCombiPilotPartsCaution(okButtonDel);
                                    }
                                };
        var cd = CommonDialog.ShowYesNoDialog(title, message, no_text, yes_text, null, okaction, finishdel,
                                              new CommonDialogSE { open = SECommonDef.WINDOW_OPEN, right = SECommonDef.BUTTON_OK, left = SECommonDef.WINDOW_CLOSE }, false);

        if (cd != null)
        {
            var commonDialog = cd.GetComponent<CommonDialog>();
            if (commonDialog != null)
            {
                // Escape only plays the close sound; the action does not run.
                commonDialog.OnAction_OnEscape = delegate
                { 
                    SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);
                };
            }
        }
    }

    /// <summary>
    /// Second transplant caution; the action runs only on OK.
    /// </summary>
    private void CrossOmegaCombiPilotPartsCaution(Action okButtonDel)
    {
        string title          = Localization.Get("ENHANCE_TRANSPLANT_PP_NOT_EQUIP_TITLE");
        string message        = Localization.Get("ENHANCE_TRANSPLANT_PP_NOT_EQUIP_MESSAGE");
        string no_text        = Localization.Get("ENHANCE_TRANSPLANT_PP_NOT_EQUIP_NO");
        string yes_text       = Localization.Get("ENHANCE_TRANSPLANT_PP_NOT_EQUIP_OK");
        Action okaction       = delegate { CommonDialog.ClosePeekDialog(false); if (okButtonDel != null) okButtonDel(); };
        var cd = CommonDialog.ShowYesNoDialog(title, message, no_text, yes_text, null, okaction, null,
                                              new CommonDialogSE { open = SECommonDef.NONE, right = SECommonDef.BUTTON_OK, left = SECommonDef.WINDOW_CLOSE }, false);

        if (cd != null)
        {
            var commonDialog = cd.GetComponent<CommonDialog>();
            if (commonDialog != null)
            {
                commonDialog.OnAction_OnEscape = delegate
                { 
                    SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);
                };
            }
        }
    }

    /// <summary>
    /// Sends the cross-omega fusion of the base with the first material. On success it plays the
    /// transform animation, swaps the base for the returned card and shows the cross-omega result
    /// window.
    /// </summary>
    private void CrosssOmegaCombineExec()
    {
        SystemFunction.DisableEvents(view.gameObject);
        this.BackLock = true;    // 通信中はBackLockを有効に
        this.baseCardScrollPos = Vector3.zero;

        long material_uid = MaterialIconsUniqId[0];
        SSvCard material_card = MaterialIconData[0];
        datamodel.CrossOmegaCombine(BaseIconUniqId, BaseIconData, material_uid, material_card, delegate(bool isSuccess, SSvCard card, EnhancedSynthesizationDatamodel.ResultStruct resultParam)
        {
            if (isSuccess)
            {
                // 合成アニメーション生成
                view.MoveOut(null);
                UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.NO_MEMO;
                EnhancedAnimController.CreateAnimPanel(card.bid, 
                    this.MaterialIconsRarityList, 
                    resultParam.result, 
                    new EnhancedAnimController.GrowthValue(resultParam.before_exp, card.exp),
                    true,
                                                       delegate
                    {
                        SystemFunction.EnableEvents(view.gameObject);
                        this.BackLock = false;

                        //Viewを更新
                        this.BaseIconData = card;
                        // The base is swapped before ResetMaterialCard so the cleared preview
                        // shows the fused card's stats.
                        view.ChangeBaseCard(card);

                        ResetMaterialCard();

                        //変身演出結果表示
                        EnhancedUnitResult.OpenCrossOmegaUnitResult(card, resultParam.result, resultParam.before_total, resultParam.before_hp, resultParam.before_atk, resultParam.before_def, resultParam.before_agi,
                                                                    resultParam.before_lv, resultParam.before_f1, resultParam.before_f2, resultParam.before_f3, 
                                                                    resultParam.before_fa1, resultParam.before_fa2, resultParam.before_fa3,
                                                                    resultParam.before_lb, resultParam.learnMind, 0, 
                                                                    resultParam.list_did, 
                                                                    resultParam.rate_2, resultParam.rate_3,
                                                                    resultParam.omega_awaken, resultParam.learn_skill, delegate(EnhancedUnitResult result) { OpenUnitResultCallBack(card, result); });
                    });
            }
            else
            {
                SystemFunction.EnableEvents(view.gameObject);
                this.BackLock = false;
            }
        });

    }

    /// <summary>
    /// After the result window, a card that can still grow stays as the base and the main view
    /// returns. A fully grown card gets a message and then the base picker.
    /// </summary>
    private void OpenUnitResultCallBack(SSvCard card, EnhancedUnitResult result)
    {
        if (CheckReinforcedEnable(card))
        {
            SeManager.PlaySE(SECommonDef.BUTTON_OK);
            result.MoveWindowOut(false, delegate
            {
                result.DestoryResult();
                BaseIconData = card;
                SetBaseCard(card);
                view.MoveIn(null);
            });
        }
        else
        {
            CommonDialog.ShowOKDialog(null, Localization.Get("ENHANCE_REINFORCED_SYNTHETIC_MAX_MESSAGE"), Localization.Get("ENHANCE_REINFORCED_SYNTHETIC_MAX_BUTTON"), null,
                delegate
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK);
                    result.MoveWindowOut(false, delegate
                    {
                        result.DestoryResult();
                        OpenBaseCardSelectWin();
                    });
                });
        }
    }

    /// <summary>
    /// Sums the exp that the materials give the base. Units give master exp plus 1000 per level
    /// above 1; reinforce cards give exp_u. Each is scaled by 0.6 when its job differs. Example:
    /// master 500, lv 3, other job gives RoundToInt(2500 * 0.6) = 1500.
    /// </summary>
    private int GetAcquisitionExp(SSvCard[] mCardList)
    {
        var baseUnit = DataContext.GetUnitBaseData(BaseIconData.bid);
        if (baseUnit == null)
        {
            // Without master data for the base, no exp is counted.
            return 0;
        }
        JOB_TYPE baseJob = BattleDataUtil.GetJobType(baseUnit.role);    // 進化ユニット用

        int exp = 0;
        foreach (var card in mCardList)
        {
            if (card.type == GameDef.CARD_TYPE_UNIT) // ユニット
            {
                var unit = DataContext.GetUnitBaseData(card.bid);
                // A role of 5 is counted as the same job whatever the base's job is.
                bool isSameJob = unit.role == 5 || BattleDataUtil.GetJobType(unit.role) == baseJob;
                exp += Mathf.RoundToInt((DataContext.GetUnitBaseData(card.bid).exp + ((card.lv - 1) * 1000)) * (isSameJob ? 1 : CORRECTIONVALUE));
            }
            else if (card.type == GameDef.CARD_TYPE_REINFORCE) // 強化カード
            {
                var rcardbase = DataContext.GetReinforceCardBaseData(card.bid);
                bool isSameJob = rcardbase.role == 5 || BattleDataUtil.GetJobType(rcardbase.role) == baseJob;
                exp += Mathf.RoundToInt(DataContext.GetReinforceCardBaseData(card.bid).exp_u * (isSameJob ? 1 : CORRECTIONVALUE));
            }
        }
        return exp;
    }

    /// <summary>
    /// Cost is the base level (skill level for support cards) times the datamodel's unit cost times
    /// the material count, so an empty list costs 0.
    /// </summary>
    private int GetNeededMoney(SSvCard[] mCardList)
    {
        return (BaseIconData.type == GameDef.CARD_TYPE_SUPPORT ? BaseIconData.skl_lv : BaseIconData.lv) * datamodel.Cost * mCardList.Length;
    }

    /// <summary>
    /// Returns true while the card can still grow. It checks, in order, being below max level for
    /// limit 4, any skill slot the unit has being below level 6, and, when omega is true, an
    /// unlearned omega skill. The fa slots are gated on the same skl_f flags.
    /// </summary>
    private bool CheckReinforcedEnable(SSvCard card, bool omega = true)
    {
        var unitBase = DataContext.GetUnitBaseData(card.bid);
        if (card.lv != unitBase.GetUnitMaxLv(4))
        {
            return true;
        }
        if (unitBase.skl_f1 != 0 && card.f1_lv != 6)
        {
            return true;
        }
        if (unitBase.skl_f2 != 0 && card.f2_lv != 6)
        {
            return true;
        }
        if (unitBase.skl_f3 != 0 && card.f3_lv != 6)
        {
            return true;
        }
        if (unitBase.skl_f1 != 0 && card.fa1_lv != 6)
        {
            return true;
        }
        if (unitBase.skl_f2 != 0 && card.fa2_lv != 6)
        {
            return true;
        }
        if (unitBase.skl_f3 != 0 && card.fa3_lv != 6)
        {
            return true;
        }
        if (omega && unitBase.skl_f_omega != 0 && card.skl_omega == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reorders the list in place for the material picker: the base's own card first, then
    /// same-group cards while the base has limit room, or same-bid cards when only omega awakening
    /// remains, then the rest in their original order.
    /// </summary>
    private List<SSvCard> EqualsBaseCardGroup(List<SSvCard> cardList)
    {
        List<SSvCard> findList = new List<SSvCard>();
        if (cardList != null)
        {
            // Example: [A, B(base), C(same group), D] with limit room becomes [B, C, A, D].
            var same_id_card = cardList.Find(x => x.uniq_id == BaseIconData.uniq_id);                  //IDが同じカード
            bool is_limit_over = (BaseIconData.limit >= 4);
            var base_unit_data = DataContext.GetUnitBaseData(BaseIconData.bid);                        //BaseCardのunit_base(スキルを持ってるかど
            bool is_show_suffix = (base_unit_data != null && base_unit_data.skl_f_omega != 0 && BaseIconData.skl_omega == 0);        //サフィックスを表示するか?

            if (same_id_card != null)
            {
                cardList.Remove(same_id_card);
            }

            // Limit room takes precedence, so same-bid cards are pulled forward separately only
            // once the limit is full.
            if (is_limit_over == false)
            {
                findList = cardList.FindAll(x => x.GetGroupId() == BaseIconData.GetGroupId()); // 限界突破可能回数残ってる
                cardList.RemoveAll(x => x.GetGroupId() == BaseIconData.GetGroupId());
            }
            else if (is_show_suffix == true)
            {
                findList = cardList.FindAll(x => x.bid == BaseIconData.bid);                   // オメガ覚醒可能
                cardList.RemoveAll(x => x.bid == BaseIconData.bid);
            }
            cardList.InsertRange(0, findList);

            if (same_id_card != null)
            {
                cardList.Insert(0, same_id_card);
            }
        }
        return cardList;
    }

    #endregion
}
