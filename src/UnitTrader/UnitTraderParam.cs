/*
 * Binds one trader card's widgets to a UnitData and keeps its enabled state current. Set shows or
 * hides the card, restores widget colors captured on first use, and fills in name, icon, count,
 * cost, time limit and remaining count. It wires the tap and press listeners. It also builds a
 * checkLimit closure that greys the card and removes its tap handler when the unit has expired, is
 * sold out, or costs more than itemNum. UpdateCheckTime re-runs that closure every frame through
 * the row, so a card can become disabled while on screen.
 */
using System;
using Heaven;
using UnityEngine;

namespace UnitTrader
{
    [Serializable]
    public class UnitTraderParam
    {
        public GameObject UnitParent;

        public UILabel UnitName;

        public UITexture UnitIcon;

        public UILabel UnitNum;

        public GameObject SpecificAbility;

        public UITexture NeedItemIcon;

        public UILabel NeedItemNum;

        public UILabel LimitTime;

        public UISprite Remain;

        public UILabel RemainCount;

        public UIEventListener OnPush;

        public GameObject lateBlomer;

        public GameObject live2D;

        private Action checkLimit;

        /// <summary>
        /// Colors of the six widgets as they were on the first Set with a unit; later calls restore
        /// them to undo the red and gray that checkLimit applies to a reused card.
        /// </summary>
        private Color[] defaultColors;

        public void Set(UnitData unitData, TraderMode mode, int itemNum, Action onPush, Action<GameObject, bool> onPress)
        {
            // A null unit only hides the card and returns before any binding.
            if (unitData == null)
            {
                UnitParent.SetActive(false);
                return;
            }
            UnitParent.SetActive(true);
            // defaultColors is indexed by position in this array, so the order must stay fixed; a
            // null entry, such as a missing UIWidget, is skipped on capture and on restore.
            UIWidget[] widgets = new UIWidget[] { LimitTime, RemainCount, NeedItemNum, UnitIcon, lateBlomer.GetComponent<UIWidget>(), live2D.GetComponent<UIWidget>() };
            if (defaultColors == null)
            {
                defaultColors = new Color[widgets.Length];
                for (int i = 0; i < widgets.Length; i++)
                {
                    if (widgets[i] != null)
                    {
                        defaultColors[i] = widgets[i].color;
                    }
                }
            }
            for (int i = 0; i < widgets.Length; i++)
            {
                if (widgets[i] != null)
                {
                    widgets[i].color = defaultColors[i];
                }
            }
            UnitName.text = unitData.UnitName;
            // ItemType 1 and 4 load icons from different paths; for any other type the icon keeps
            // whatever texture it had.
            if (unitData.ItemType == 1)
            {
                TextureLoader.SetID(UnitIcon, TextureUtil.Path.UNIT_ICON, unitData.BaseID);
            }
            else if (unitData.ItemType == 4)
            {
                TextureLoader.SetID(UnitIcon, TextureUtil.Path.REINFORCE_ICON, unitData.BaseID);
            }
            UnitNum.text = string.Empty;
            // The count label shows only above one, e.g. Num 3 gives "x3"; 1 or less leaves it
            // empty.
            if (unitData.Num > 1)
            {
                UnitNum.text = "x" + unitData.Num;
            }
            if (unitData.ItemType == 1)
            {
                SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(unitData.BaseID);
                SpecificAbility.SetActive(unitBaseData.IsSpecificAbility(StructDefExtentions.SpecificType));
                lateBlomer.SetActive(unitBaseData.grow_type == 2);
                live2D.SetActive(!string.IsNullOrEmpty(unitBaseData.live2d));
            }
            else
            {
                lateBlomer.SetActive(false);
                live2D.SetActive(false);
                SpecificAbility.SetActive(false);
            }
            if (mode == TraderMode.Evolve)
            {
                TextureLoader.SetID(NeedItemIcon, TextureUtil.Path.ITEM_ICON, 33);
            }
            else
            {
                TextureLoader.SetID(NeedItemIcon, TextureUtil.Path.ITEM_ICON, 35);
            }
            NeedItemNum.text = unitData.NeedItemNum.ToString();
            // Limit 0 means no expiry: the unlimited text is set but the label is hidden.
            // Otherwise the date from TimeUtil.GetDateTime replaces the [time] placeholder.
            if (unitData.Limit == 0L)
            {
                LimitTime.text = Localization.Get("COMMON_TRADER_TXT_TIME_UNLIMITED");
                LimitTime.gameObject.SetActive(false);
            }
            else
            {
                LimitTime.text = Localization.Get("COMMON_TRADER_TXT_TIME_LIMIT").Replace("[time]", TimeUtil.GetDateTime(unitData.Limit, true).ToString("yyyy/MM/dd HH:mm:ss"));
                LimitTime.gameObject.SetActive(true);
            }
            // Remain -1 hides the remain sprite and shows the no-limit text; any other value, 0
            // included, is formatted into the count text.
            if (unitData.Remain == -1)
            {
                Remain.gameObject.SetActive(false);
                RemainCount.text = Localization.Get("UNIT_TRADER_NO_LIMIT");
            }
            else
            {
                Remain.gameObject.SetActive(true);
                RemainCount.text = string.Format(Localization.Get("UNIT_TRADER_LIMIT_COUNT"), unitData.Remain);
            }
            // Assigned on every Set, so a tap handler removed by setDisalbe for an earlier unit is
            // put back.
            OnPush.onClick = delegate
            {
                if (onPush != null)
                {
                    onPush();
                }
            };
            OnPush.onPress = delegate(UnityEngine.GameObject go, bool isPress)
            {
                if (onPress != null)
                {
                    onPress(go, isPress);
                }
            };
            checkLimit = delegate
            {
                // Limit is compared with the current time multiplied by 1000, so it must be stored
                // at that scale; a Limit of 0 skips this check.
                if (unitData.Limit != 0L && (long)TimeManager.CurrentTime * 1000L > unitData.Limit)
                {
                    LimitTime.color = Color.red;
                    setDisalbe();
                }
                if (unitData.Remain == 0)
                {
                    RemainCount.color = Color.red;
                    setDisalbe();
                }
                // itemNum is captured when Set runs, so the cost check keeps using that amount
                // until Set is called again.
                if (unitData.NeedItemNum > itemNum)
                {
                    NeedItemNum.color = Color.red;
                    setDisalbe();
                }
            };
            // Run once now so the card is already disabled on its first frame.
            checkLimit();
        }

        public void UpdateCheckTime()
        {
            if (checkLimit != null)
            {
                checkLimit();
            }
        }

        /// <summary>
        /// Greys the icon and any visible badge and removes the tap handler; onPress stays wired,
        /// so long presses still work on a disabled card.
        /// </summary>
        private void setDisalbe()
        {
            if (lateBlomer.activeSelf)
            {
                lateBlomer.GetComponent<UIWidget>().color = Color.gray;
            }
            if (live2D.activeSelf)
            {
                live2D.GetComponent<UIWidget>().color = Color.gray;
            }
            OnPush.onClick = null;
            UnitIcon.color = Color.gray;
        }
    }
}
