/*
 * Shows the cost of one growth step, either as up to three material slots or as a single CP row.
 * Both public entry points turn type, id and rank into a growth id and share InitDispCore, which
 * reads the growth record and fills the chosen display.
 */
using System;
using UnityEngine;

namespace PilotDesignated
{
namespace Common
{
    [Serializable]
    public class DispAbilityInfo
    {
        public DispAbilityRankUpItem[] dispRankUpItemList;
        public DispAbilityRankUpItem dispRankUpCP;

        public void InitDisp(DataUtil.GrowthType type_, int id_, int rank_, bool isDiscount_=false)
        {
            int growth_id = DataUtil.GetGrowthId(type_, id_, rank_);
            InitDispCore(growth_id, false, isDiscount_);
        }

        public void InitDispCP(DataUtil.GrowthType type_, int id_, int rank_)
        {
            int growth_id = DataUtil.GetGrowthId(type_, id_, rank_);
            InitDispCore(growth_id, true);
        }

        private void InitDispCore(int growth_id_, bool isCP_ = false, bool isDiscount_ = false)
        {
            SSvPilotChipGrowthBaseData pc = DataContext.GetPilotChipGrowthBaseData(growth_id_, true);

            if (!isCP_)
            {
                // With discount on, each slot shows the pack count, and its sale mark appears only
                // if that count differs from the normal one. Example: item_num1 10 and
                // item_ppack_num1 8 show 8 with the mark; without discount, 10 and no mark.
                bool showSale0 = false;
                bool showSale1 = false;
                bool showSale2 = false;
                if (isDiscount_)
                {
                    if (pc.item_ppack_num1 != pc.item_num1) showSale0 = true;
                    if (pc.item_ppack_num2 != pc.item_num2) showSale1 = true;
                    if (pc.item_ppack_num3 != pc.item_num3) showSale2 = true;
                }

                // dispRankUpItemList needs at least three entries, indexed by SLOT.
                dispRankUpItemList[(int)DispAbilityRankUpItem.SLOT.NO_0].InitDisp(pc.item_id1, isDiscount_ ? pc.item_ppack_num1 : pc.item_num1, showSale0);
                dispRankUpItemList[(int)DispAbilityRankUpItem.SLOT.NO_1].InitDisp(pc.item_id2, isDiscount_ ? pc.item_ppack_num2 : pc.item_num2, showSale1);
                dispRankUpItemList[(int)DispAbilityRankUpItem.SLOT.NO_2].InitDisp(pc.item_id3, isDiscount_ ? pc.item_ppack_num3 : pc.item_num3, showSale2);
            }
            else
            {
                dispRankUpCP.InitDispCP(pc.cp_buy, pc.cp_free);
            }
        }
    }
}
}
