/*
 * Builds a display record for one trade-list entry from one of three server list types, copying
 * its id, counts, limits and remaining stock into public fields. Each constructor looks up a
 * display name in master data by base id. It then sets IsNew from a locally stored int whose key
 * is a prefix plus the id. That key is kept in keyShow, so SaveShowFlag later writes to the same
 * key and marks the entry as seen.
 */
using UnityEngine;

namespace UnitTrader
{
    public class UnitData
    {
        private const string keyEvolveUnitShow = "trade_ev_unit";
        private const string keySpUnitShow = "trade_sp_unit";

        //ユニット進化交換所
        public UnitData(SSvTicketUnitList ticket)
        {
            ID = ticket.id;
            BaseID = ticket.base_id;
            Name = ticket.name;
            Num = ticket.num;
            NeedItemNum = ticket.ticket_num;
            Limit = ticket.limit;
            Remain = ticket.remain;
            ItemType = 1;
            
            UnitName = getUnitName(BaseID);
            // This prefix is shared with the cross omega constructor, so entries with the same id
            // in either list share one seen flag.
            IsNew = getSaveNewFlag(keyEvolveUnitShow, ID);
        }

        //クロスオメガ武器
        public UnitData(SSvCrossomegaUnitList ticket)
        {
            ID = ticket.id;
            BaseID = ticket.base_id;
            Name = ticket.name;
            // Num is copied from remain here, so Num and Remain hold the same value.
            Num = ticket.remain;
            NeedItemNum = ticket.gold_num;
            Limit = ticket.limit;
            Remain = ticket.remain;
            ItemType = 1;

            UnitName = getUnitName(BaseID);
            IsNew = getSaveNewFlag(keyEvolveUnitShow, ID);
            
        }

        //超越交換所
        public UnitData(SSvChipUnitList chip)
        {
            ID = chip.id;
            BaseID = chip.base_id;

            Name = chip.name;
            Num = chip.num;
            NeedItemNum = chip.chip_num;
            Limit = chip.limit;
            Remain = chip.remain;
            ItemType = chip.item_type;
            // Only item types 1 and 4 get a name, so for any other type UnitName stays null.
            if(ItemType == 1)
            {
                UnitName = getUnitName(BaseID);
            }
            else if(ItemType == 4)
            {
                UnitName = getReinforceName(BaseID);
            }

            IsNew = getSaveNewFlag(keySpUnitShow, ID);
        }
        public string UnitName { get; private set; }
        public int ID;
        public int BaseID;
        public string Name;
        public int Num;
        public int NeedItemNum;
        public long Limit;
        public int Remain;

        public bool IsNew;
        public int ItemType;

        public void SaveShowFlag()
        {
            // This relies on a constructor having already set keyShow.
            SystemFunction.SaveLocalInt(keyShow, 1);
        }

        private string getUnitName(int baseID)
        {
            var unitBase = DataContext.GetUnitBaseData(baseID);
            string rarity = ItemContext.GetRarityName(unitBase.rarity);
            
            return string.Format("{0} {1}", rarity, unitBase.m_name);
        }

        private  string getReinforceName(int baseID)
        {
            var reinforceBase = DataContext.GetReinforceCardBaseData(baseID);
            string rarity = ItemContext.GetRarityName(reinforceBase.rarity);

            // Returns the card name alone, without the rarity prefix that getUnitName adds.
            return reinforceBase.name;
        }
        
        private bool getSaveNewFlag(string keyPrefix, int id)
        {
            keyShow = keyPrefix + id;
            int flag = SystemFunction.LoadLocalInt(keyShow, 0);
            // An entry counts as new unless the stored value is exactly 1, so a key that was never
            // saved reads as 0 and shows as new.
            return !(flag == 1);
        }

        private string keyShow;


        
    }

}
