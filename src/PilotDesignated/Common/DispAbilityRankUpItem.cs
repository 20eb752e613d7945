/*
 * Drives one cost row: an item icon or a CP amount, the amount needed in white or red, and how
 * much the user owns. Rows with nothing to pay stay hidden.
 */
using System;
using UnityEngine;

namespace PilotDesignated
{
namespace Common
{
    [Serializable]
    public class DispAbilityRankUpItem
    {
        /// <summary>
        /// NO_0 to NO_2 index the material slot array; MAX equals the slot count, 3.
        /// </summary>
        public enum SLOT
        {
            NO_0,
            NO_1,
            NO_2,
            MAX,
        }

        [SerializeField]
        public GameObject parent;
        [SerializeField]
        public UITexture texIcon;
        [SerializeField]
        public UILabel txtNumNeed;
        [SerializeField]
        public UILabel txtNumPossession;
        [SerializeField]
        public UILabel txtCpAccounting;
        [SerializeField]
        public UISprite sprDiscount;

        /// <summary>
        /// 表示
        /// </summary>
        public void InitDisp(int itemId_, int numNeed_, bool isDiscount_)
        {
            // Hidden first so that a zero or negative need leaves the row hidden; the discount
            // sprite is only touched for shown rows. Example: need 5 and owned 3 give "x
            // [FF0000]5" and "所持:3".
            parent.SetActive(false);
            if (0 < numNeed_)
            {
                sprDiscount.gameObject.SetActive(isDiscount_);
                parent.SetActive(true);
                ItemContext.LoadTexture(texIcon, (int)ItemContext.IconType.ITEM, itemId_);
                string color = "[FFFFFF]";
                if (numNeed_ > UserInfo.Inst.GetItemCount(itemId_))
                {
                    color = "[FF0000]";
                }
                txtNumNeed.text = "x " + color + numNeed_;
                txtNumPossession.text = "所持:" + UserInfo.Inst.GetItemCount(itemId_);
            }
        }

        /// <summary>
        /// CP表示
        /// </summary>
        public void InitDispCP(int numNeed_, int numFreeNeed_)
        {
            parent.SetActive(false);

            // A paid amount takes precedence: it is checked only against CpAccounting and shows
            // txtCpAccounting, and the free amount is used only when the paid one is zero or less.
            if (0 < numNeed_)
            {
                parent.SetActive(true);
                string color = "[FFFFFF]";
                if (numNeed_ > UserInfo.Inst.CpAccounting)
                {
                    color = "[FF0000]";
                }
                txtNumNeed.text = "x " + color + numNeed_;
                txtNumPossession.text = "所持:" + UserInfo.Inst.CpAccounting;
                txtCpAccounting.gameObject.SetActive(true);
            }
            else if (0 < numFreeNeed_)
            {
                parent.SetActive(true);
                string color = "[FFFFFF]";
                // A free need is checked against the sum of both balances. Example: need 100 with
                // CPFree 60 and CpAccounting 50 gives 110 owned, so the number stays white.
                if (numFreeNeed_ > UserInfo.Inst.CPFree + UserInfo.Inst.CpAccounting)
                {
                    color = "[FF0000]";
                }
                txtNumNeed.text = "x " + color + numFreeNeed_;
                txtNumPossession.text = "所持:" + (UserInfo.Inst.CPFree + UserInfo.Inst.CpAccounting);
                txtCpAccounting.gameObject.SetActive(false);
            }
        }
    }
}
}
