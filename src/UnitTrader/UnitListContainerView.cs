/*
 * Fills one scroll row of two unit cards and detects long presses on them. Set binds each card to
 * an index into the full unit list (offset plus column) and hooks its tap and press handlers. A
 * press records that index and the row's position. Update then adds up time until the row or
 * finger moves, which cancels, or until the hold exceeds IconBaseManager.LongPressTime, which
 * fires onPress once. Update also has every card re-check its availability each frame.
 */
using System;
using System.Collections.Generic;
using Heaven;
using UnityEngine;

namespace UnitTrader
{
    public class UnitListContainerView : MonoBehaviour
    {
        /// <summary>
        /// Cards per row; Set loops over a literal 2 and the view computes offsets as next * 2, so
        /// all three must agree.
        /// </summary>
        public const int LineUnitNum = 2;

        public const int ScreenUnitNum = 6;

        [SerializeField]
        public List<UnitTraderParam> UnitLine;

        private Action<int> onPress;

        private float pressCounter;

        private Vector3 cardPos = Vector3.zero;

        /// <summary>
        /// -1 means no press in progress; otherwise it is the unit-list index being held.
        /// </summary>
        private int pressNo = -1;

        public void Set(UnitData[] unitList, TraderMode mode, int offset, int itemNum, Action<int> onPush, Action<int> onPress)
        {
            this.onPress = onPress;
            for (int i = 0; i < 2; i++)
            {
                int no = offset + i;
                // Past the end of the list, such as the second card of the last row when the count
                // is odd, the card gets a null unit and is hidden.
                if (no >= unitList.Length)
                {
                    UnitLine[i].Set(null, mode, 0, null, null);
                    continue;
                }
                UnitLine[i].Set(unitList[no], mode, itemNum, delegate
                {
                    if (pressNo > 0)
                    {
                        return;
                    }
                    if (onPush != null)
                    {
                        onPush(no);
                    }
                    ToolLog.SetLogAction((UnitTraderMain.Mode == TraderMode.Evolve) ? LogActionDef.EVOLVE_TRADER_SELECT_UNIT : LogActionDef.SS_TRADER_SELECT_UNIT);
                }, delegate(UnityEngine.GameObject go, bool isPress)
                {
                    // Every press edge resets first, so a release drops the pending long press and
                    // a new press restarts the timer at zero.
                    resetLongPress();
                    if (isPress)
                    {
                        pressNo = no;
                        cardPos = base.transform.position;
                    }
                });
            }
        }

        public void Update()
        {
            foreach (UnitTraderParam item in UnitLine)
            {
                item.UpdateCheckTime();
            }
            if (pressNo < 0)
            {
                return;
            }
            pressCounter += Time.deltaTime;
            // Comparing with the position saved at press time cancels the hold when the row
            // scrolls, within a 0.01 tolerance.
            if (Vector3.Distance(base.transform.position, cardPos) > 0.01f || MenuUIExtentions.IsFingerMoved())
            {
                resetLongPress();
            }
            else if (pressCounter > IconBaseManager.LongPressTime)
            {
                SeManager.PlaySE(SECommonDef.SELECT);
                if (onPress != null)
                {
                    onPress(pressNo);
                }
                // Resetting after firing keeps a continued hold from firing again.
                resetLongPress();
            }
        }

        private void resetLongPress()
        {
            cardPos = Vector3.zero;
            pressCounter = 0f;
            pressNo = -1;
        }
    }
}
