/*
 * Fills a name and detail label pair for one pilot ability entry.
 */
using System;
using UnityEngine;

namespace PilotDesignated
{
namespace Common
{
    [Serializable]
    public class DispAbility
    {
        public enum Type
        {
            Designated,   // 専用化ボーナス
            PAbility,     // P能力
        }

        [SerializeField]
        public UILabel name;
        [SerializeField]
        public UILabel detail;

        /// <summary>
        /// 表示
        /// </summary>
        public void InitDisp(Type type_, int unit_bid_)
        {
            switch (type_)
            {
            case Type.Designated:
                {
                    // Designated reads the unit's arena parameters, then the skill data named by
                    // their personalize_bonus_id, and shows that skill's detail under the fixed
                    // bonus title.
                    UnitParamArenaBaseData p = DataContext.GetArenaUnitParam(unit_bid_, false);
                    SSvSkillUnitBaseData s = DataContext.GetSkillUnitArenaBaseData(p.personalize_bonus_id, true);
                    name.text = "専用化ボーナス";
                    detail.text = s.detail;
                }
                break;
            case Type.PAbility:
                break;
            }
        }
    }
}
}
