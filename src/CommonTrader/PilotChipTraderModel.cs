/*
 * Pilot chip counterpart of the medal exchange model. The constructor sets
 * UserInfo.Inst.PilotChipTicket and the sorted item list. TradeStart sends one exchange request,
 * and its callback deducts tickets and lowers the item's remaining count when the request
 * succeeds.
 */
using System;

namespace CommonTrader
{
    /// <summary> パイロットチップ交換所のModelクラス </summary>
    public class PilotChipTraderModel : CommonTraderModelBase
    {
        public PilotChipTraderModel(GamePilotChipResponse response)
        {
            UserInfo.Inst.PilotChipTicket = response.ticket_num;

            foreach (SSvPilotChipTicketList list in response.list)
            {
                itemList.Add(new CommonTraderItem(list));
            }

            this.itemList.Sort((l, r) => l.SortNo.CompareTo(r.SortNo));
        }

        public override bool TradeStart(CommonTraderItem item, int changeNum, TradeFinishedCallback onFinished)
        {
            return Request(
                GamePilotChipChangeExecRequest.Create(
                    id: item.ID,
                    type: item.Data.group_id,
                    item_type: item.Data.item_type,
                    item_id: item.Data.base_id,
                    item_num: item.Data.num,
                    price: item.Data.cost_num
                ),
                (bool success, ServerWebResponse response) =>
                {
                    GetItem[] gotItems = null;
                    int gachaId = 0;

                    if (success)
                    {
                        GamePilotChipChangeExecResponse res = response as GamePilotChipChangeExecResponse;
                        if (res != null)
                        {
                            if (item.CostType == TraderType.PilotParts)
                            {
                                // The deduction is CostNum times changeNum, for example 20 times 2
                                // removes 40 tickets, and it applies only to items priced in pilot
                                // parts.
                                UserInfo.Inst.PilotChipTicket -= item.CostNum * changeNum;
                            }
                            // The whole response is wrapped as a single received item; this trader
                            // never reports PB cards, so the flag passed to onFinished is always
                            // false.
                            gotItems = new[]{new GetItem(res)};

                            if (item.RemainingCount > 0)
                            {
                                item.Data.remain -= changeNum;
                                if (item.Data.remain < 0)
                                {
                                    item.Data.remain = 0;
                                }
                            }
                            gachaId = res.gg_id;
                        }
                    }

                    // Called whether or not the request succeeded; on failure gotItems stays null
                    // and gachaId stays 0.
                    if (onFinished != null)
                    {
                        onFinished(success, gotItems, false, item, gachaId);
                    }
                }
            );
        }
    }
}
