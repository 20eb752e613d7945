/*
 * Builds the medal exchange list from the server response and runs one trade request per call. The
 * constructor must run first: it sets UserInfo.Inst.ArenaMedal and fills the inherited itemList
 * that TradeStart's items come from. When the server reports success, the trade callback adjusts
 * those same values locally, so the view can refresh without fetching the list again.
 */
using System.Linq;
using System;

namespace CommonTrader
{
    /// <summary> 勲章交換所のModelクラス </summary>
    public class MedalTraderModel:CommonTraderModelBase
    {
        public MedalTraderModel(GameArenaMedalResponse response)
        {
            UserInfo.Inst.ArenaMedal = response.medal_num;

            foreach (SSvArenaMedalList list in response.list)
            {
                itemList.Add(new CommonTraderItem(list));
            }
            // Items are ordered by SortNo ascending rather than by arrival order; List.Sort is not
            // stable, so items with equal SortNo may appear in either order.
            this.itemList.Sort((l, r) => l.SortNo.CompareTo(r.SortNo));
        }

        public override bool TradeStart(CommonTraderItem item, int changeNum, TradeFinishedCallback onFinished)
        {
            return Request(
                GameArenaMedalChangeExecRequest.Create(
                    id: item.ID,
                    type: item.Data.group_id,
                    item_type: item.Data.item_type,
                    item_id: item.Data.base_id,
                    item_num: item.Data.num,
                    price: item.Data.cost_num,
                    change_num: changeNum
                ),
                (bool success, ServerWebResponse response) =>
                {
                    GetItem[] gotItems = null;
                    bool isGotPBCard = false;
                    int gachaId = 0;

                    if (success)
                    {
                        GameArenaMedalChangeExecResponse res = response as GameArenaMedalChangeExecResponse;
                        if (res != null)
                        {
                            if (item.CostType == TraderType.Medal)
                            {
                                // The medals are deducted locally, for example CostNum 50 with
                                // changeNum 3 removes 150 medals; items priced in another resource
                                // leave the medal count untouched.
                                UserInfo.Inst.ArenaMedal -= item.CostNum * changeNum;
                            }
                            if (res.get_cards != null)
                            {
                                gotItems = res.get_cards.Select(card => new GetItem(card)).ToArray();
                            }
                            isGotPBCard = (res.pb_cards != null) && (0 < res.pb_cards.Length);

                            // Only positive counts are decremented, so the unlimited value -1 is
                            // left alone; a remain of 2 traded 3 times would reach -1 and is
                            // clamped to 0.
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

                    // Runs on failure too, with null items, no PB card flag and gacha id 0, so the
                    // caller gets one completion call either way.
                    if (onFinished != null)
                    {
                        onFinished(success, gotItems, isGotPBCard, item, gachaId);
                    }
                }
            );
        }
    }
}
