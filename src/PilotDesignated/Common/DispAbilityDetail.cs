/*
 * Fills a name and detail label pair for three kinds of pilot ability text: a unit's
 * personalization bonus, the bonus gained at a pilot rank, and a P ability at a given rank. The
 * rank-up text is compared with the previous rank's bonus so that newly gained or raised values
 * can be coloured yellow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PilotDesignated
{
namespace Common
{
    [Serializable]
    public class DispAbilityDetail
    {
        [SerializeField]
        public UILabel name;
        [SerializeField]
        public UILabel detail;

        /// <summary>
        /// 専用化ボーナス表示
        /// </summary>
        public void InitDispDesignated(int unit_bid_)
        {
            UnitParamArenaBaseData p = DataContext.GetArenaUnitParam(unit_bid_, false);
            SSvSkillUnitBaseData s = DataContext.GetSkillUnitArenaBaseData(p.personalize_bonus_id, true);
            name.text = "専用化ボーナス";
            detail.text = s.detail;
        }

        /// <summary>
        /// パイロットランクアップボーナス表示
        /// </summary>
        public void InitDispPPRankUp(int pilot_bid_, int pilot_rank_, bool isColorChange_=true)
        {
            var p = DataContext.GetPilotChipRankGrowthBonus(pilot_bid_, pilot_rank_);

            string text = string.Empty;

            string curCost     = string.Empty;
            string curCostNum  = string.Empty;
            string prevCost    = string.Empty;
            string prevCostNum = string.Empty;
            if (isColorChange_)
            {
                var prevP = new Dictionary<int, int>();
                // Ranks of 1 or below compare against an empty bonus, so every entry present
                // counts as new and is fully highlighted.
                if (pilot_rank_ > 1)
                {
                    prevP = DataContext.GetPilotChipRankGrowthBonus(pilot_bid_, pilot_rank_ - 1);
                }

                //COST上限
                if (!prevP.ContainsKey(1) && p.ContainsKey(1))
                {
                    //このランク分
                    curCost    = "[FFFF00]";
                    curCostNum = "[FFFF00]";
                }
                // A key already present whose value grew colours only the number. Example: rank 2
                // holds {1:3} and rank 3 holds {1:5}, so rank 3 shows "Pアビリティコスト上限[FFFF00] +5"; a
                // key new at this rank also colours the label.
                if (prevP.ContainsKey(1) && p.ContainsKey(1) && prevP[1] < p[1])
                {
                    curCostNum = "[FFFF00]";
                }

                //対象のコスト
                if (!prevP.ContainsKey(2) && p.ContainsKey(2))
                {
                    // prevCost and prevCostNum hold the markup for key 2, following the same
                    // new-or-grown rules as key 1.
                    prevCost    = "[FFFF00]";
                    prevCostNum = "[FFFF00]";
                }
                if (prevP.ContainsKey(2) && p.ContainsKey(2) && prevP[2] < p[2])
                {
                    prevCostNum = "[FFFF00]";
                }
            }

            //アビリティ装備可能コスト
            if (p.ContainsKey(1))
            {
                text += curCost + "Pアビリティコスト上限" + curCostNum + " +" + p[1];
            }

            //Vコスト
            if (p.ContainsKey(2))
            {
                // The newline is added only when the key 1 line was written, so a lone key 2 bonus
                // starts on the first line.
                if (0 < text.Length)
                {
                    text += "\n";
                }
                text += prevCost +  "装着ユニットのVコスト" + prevCostNum + " -" + p[2];
            }

            name.text   = "ランクアップボーナスステータス";
            detail.text = text;
        }

        /// <summary>
        /// P能力表示
        /// </summary>
        public void InitDispPAbility(int skill_id_, int skill_rank_)
        {
            // Example: a rank of 0 or -2 is looked up as rank 1.
            if (skill_rank_ <= 0)
            {
                skill_rank_ = 1; //ランク0で作られているスキルがあるため
            }

            SSvSkillUnitArenaPilotBaseData d = DataContext.GetSkillUnitArenaPilotBaseData(skill_id_, skill_rank_, true);
            name.text   = d.name;
            detail.text = d.detail;
        }
    }
}
}
