/*
 * Main trader panel view: a title scroll of categories, a unit scroll of two-card rows with side
 * arrows, the held item display, the menu bar and the back buttons. Its methods only bind data and
 * callbacks; selection state lives in UnitTraderDataModel, and user actions go to the delegates
 * passed in. The scroll panels build rows lazily through ReplaceDelegate, so each list setter
 * installs the delegate, clears the existing items and then starts loading with a row count.
 */
using System;
using System.Collections.Generic;
using Heaven;
using UnityEngine;

namespace UnitTrader
{
    public class UnitTraderView : ObjectGroupTransformerBaseView
    {
        [SerializeField]
        public NGUIScrollPanel TitleScroll;

        [SerializeField]
        public NGUIScrollPanel UnitScroll;

        [SerializeField]
        public UIScrollBar UnitScrollBar;

        [SerializeField]
        public Transform TopMenuParent;

        [SerializeField]
        public Transform BottomMenuParent;

        [SerializeField]
        public UILabel ItemName;

        [SerializeField]
        public UILabel ItemNum;

        [SerializeField]
        public UITexture ItemIcon;

        [SerializeField]
        public UILabel NoUnitMessage;

        [SerializeField]
        public GameObject LeftArrow;

        [SerializeField]
        public GameObject RightArrow;

        [SerializeField]
        public UIEventListener BackCommonTrader;

        [SerializeField]
        public UIEventListener BackEvolveTop;

        /// <summary>
        /// True only when the last SetUnitList call had more than 6 units.
        /// </summary>
        private bool isArrowRequired;

        protected override void _Destroy()
        {
        }

        protected override void Update()
        {
            base.Update();
            if (isArrowRequired)
            {
                // The arrows follow the scroll bar with a margin: the left one hides at value 0.01
                // or less, the right one at 0.99 or more.
                LeftArrow.SetActive(UnitScrollBar.value > 0.01f);
                RightArrow.SetActive(UnitScrollBar.value < 0.99f);
            }
            else
            {
                LeftArrow.SetActive(false);
                RightArrow.SetActive(false);
            }
        }

        public void SetTilteList(UnitTraderDataModel dataModel, Action<int> onSelect)
        {
            if (dataModel.TitleData != null)
            {
                // Called for each title row the panel builds; next is the title index, and a row
                // starts active only if it equals SelectTitleNo at that moment.
                TitleScroll.ReplaceDelegate = delegate(int pref, int next, GameObject go)
                {
                    UnitTitleContainerView component2 = go.GetComponent<UnitTitleContainerView>();
                    bool targetActive = next == dataModel.SelectTitleNo;
                    component2.Set(dataModel.TitleData[next].TitleName, targetActive, delegate
                    {
                        // Removes the highlight from all existing title rows, the tapped one
                        // included, before onSelect runs.
                        clearTitleActive();
                        if (onSelect != null)
                        {
                            onSelect(next);
                        }
                    });
                    component2.SetNewCount((int)dataModel.TitleData[next].GetNewCount());
                };
                TitleScroll.ClearItem();
                TitleScroll.StartLoad(dataModel.TitleData.Length, 0);
            }
        }

        /// <summary>
        /// Walks the live children of the title scroll's parent and skips any without a
        /// UnitTitleContainerView.
        /// </summary>
        private void clearTitleActive()
        {
            int childCount = TitleScroll.ParentTransform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = TitleScroll.ParentTransform.GetChild(i);
                UnitTitleContainerView component = child.gameObject.GetComponent<UnitTitleContainerView>();
                if (component != null)
                {
                    component.SetTitleActive(false);
                }
            }
        }

        public void InitUnitList(TraderMode mode, TitleUnitData[] titleData, int itemNum, Action<int> onPush, Action<int, GameObject> onPress)
        {
            // The no-unit message stays unless at least one title exists; only the first title's
            // units are shown at first, and the message is hidden even if that list is null or
            // empty.
            NoUnitMessage.gameObject.SetActive(true);
            if (titleData != null && titleData.Length != 0)
            {
                SetUnitList(mode, titleData[0].UnitList, itemNum, onPush, onPress);
                NoUnitMessage.gameObject.SetActive(false);
            }
        }

        public void SetUnitList(TraderMode mode, List<UnitData> unitList, int itemNum, Action<int> onPush, Action<int, GameObject> onPress)
        {
            if (unitList == null)
            {
                return;
            }
            // next is the row index; each row receives the whole list and starts at next * 2, so
            // row 2 shows units 4 and 5.
            UnitScroll.ReplaceDelegate = delegate(int pref, int next, GameObject go)
            {
                UnitListContainerView component = go.GetComponent<UnitListContainerView>();
                // ToArray runs on each row rebuild, so every row sees the list as it is at that
                // time.
                component.Set(unitList.ToArray(), mode, next * 2, itemNum, delegate(int no)
                {
                    if (onPush != null)
                    {
                        onPush(no);
                    }
                }, delegate(int no)
                {
                    if (onPress != null)
                    {
                        // The long-press callback adds the row's GameObject to the unit index.
                        onPress(no, go);
                    }
                });
            };
            UnitScroll.ClearItem();
            // The row count is the unit count rounded up to pairs, e.g. 7 units give 3 + 1 = 4
            // rows.
            int num = unitList.Count / 2;
            if (unitList.Count % 2 == 1)
            {
                num++;
            }
            UnitScroll.StartLoad(num, 0);
            isArrowRequired = false;
            if (unitList.Count > 6)
            {
                isArrowRequired = true;
            }
        }

        public void SetMenuBar(TraderMode mode, Action back, Action myPageBack)
        {
            string pageTitle = string.Empty;
            string subTitle = string.Empty;
            // The values 16 for SP and 13 otherwise are passed to MenuBarManager unchanged.
            int myPageMode = 0;
            if (mode == TraderMode.SP)
            {
                pageTitle = Localization.Get("UNIT_TRADER_TITLE_SP");
                subTitle = Localization.Get("TOP_BAR_SUB_MESSAGE_UNIT_TRADER_SP");
                myPageMode = 16;
            }
            else
            {
                pageTitle = Localization.Get("UNIT_TRADER_TITLE");
                subTitle = Localization.Get("TOP_BAR_SUB_MESSAGE_UNIT_TRADER");
                myPageMode = 13;
            }
            MenuBarManager.CreateMenuBar(TopMenuParent, BottomMenuParent, pageTitle, subTitle, delegate
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK);
                if (back != null)
                {
                    back();
                }
            }, myPageBack, myPageMode);
        }

        public void SetItem(TraderMode mode, int itemNum)
        {
            // SP shows item 35 and every other mode 33, the same ids the cards use for their cost
            // icon.
            int itemId = 33;
            itemId = ((mode != TraderMode.SP) ? 33 : 35);
            TextureLoader.SetID(ItemIcon, TextureUtil.Path.ITEM_ICON, itemId);
            ItemName.text = ItemContext.GetItemName(itemId);
            ItemNum.text = itemNum.ToString();
        }

        public void SetBackButton(TraderMode mode, Action onPush, Action onTapEvolveTop)
        {
            if (mode == TraderMode.SP)
            {
                BackEvolveTop.gameObject.SetActive(false);
                BackCommonTrader.gameObject.SetActive(true);
                BackCommonTrader.onClick = delegate
                {
                    ToolLog.SetLogAction(LogActionDef.SS_TRADER_TO_TRADER);
                    SeManager.PlaySE(SECommonDef.BUTTON_OK);
                    if (onPush != null)
                    {
                        onPush();
                    }
                };
            }
            else
            {
                BackCommonTrader.gameObject.SetActive(false);
                BackEvolveTop.gameObject.SetActive(true);
                BackEvolveTop.onClick = delegate
                {
                    ToolLog.SetLogAction(LogActionDef.EVOLVE_TRADER_TO_EVOLVE_MENU);
                    SeManager.PlaySE(SECommonDef.BUTTON_OK);
                    if (onTapEvolveTop != null)
                    {
                        onTapEvolveTop();
                    }
                };
            }
            // In the tutorial the evolve-top button is hidden in any mode; the common trader
            // button is left as set.
            if (Tutorial.TutorialManager.IsTutorial)
            {
                BackEvolveTop.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hide slides the window out and calls onFinish when done; Close uses WindowOut with no
        /// completion callback.
        /// </summary>
        public void Hide(Action onFinish)
        {
            MoveWindowOut(true, delegate
            {
                if (onFinish != null)
                {
                    onFinish();
                }
            });
        }

        public void Close()
        {
            WindowOut();
        }
    }
}
