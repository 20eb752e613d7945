/*
 * Wraps the server calls for card combining and keeps the shared UserInfo card list and gold in
 * step with their results. The constructor loads the top-screen response into UserInfo, then each
 * request method sends its request through Request and, in the callback, turns the response into a
 * result object, changes the shared card list and gold, and passes the outcome to the caller's
 * delegate. Each callback invokes a non-null delegate whether the call succeeded or not, with null
 * or default values on failure. The cross-omega cost field is set only after OmegaCrossCombiSelect
 * succeeds, and GetAutoSelectedMat picks up to ten material cards from the shared list.
 */
using System;
using System.Collections.Generic;

//==============================================================
//  新合成対応版
//==============================================================

public class EnhancedSynthesizationDatamodel : ConnectBase
{
    /// <summary>
    /// Preview of a card's stats after a cross-omega combine, filled by OmegaCrossCombiSelect; the
    /// field defaults stay only on an instance that is never filled.
    /// </summary>
    public class OmegaCrossCombiAfterData
    {
        public int total = 0;
        public int hp = 0;
        public int atk = 0;
        public int def = 0;
        public int agi = 0;
        public int lv = 1;
        public int exp = 0;
        public int cross_omega_cost_gold = 6000;

        /// <summary>
        /// Builds a new card with the given bid, taking type and limit from the material and stats
        /// from this preview; every other field of the new card keeps its default.
        /// </summary>
        public SSvCard ToSSvCard(int bid, SSvCard material)
        {
            return new SSvCard
            {
                bid = bid,
                type = material.type,
                limit = material.limit,
                total = total,
                hp = hp,
                atk = atk,
                def = def,
                agi = agi,
                lv = lv,
                exp = exp
            };
        }
    }

    /// <summary>
    /// Before-values and outcome of a combine for the result screen; Combine fills them from the
    /// server's before-fields, and CrossOmegaCombine fills them from the local cards via
    /// SetBaseCard.
    /// </summary>
    public class ResultStruct
    {
        public int result;
        public int[] learnMind;
        public int before_total;
        public int before_hp;
        public int before_atk;
        public int before_def;
        public int before_agi;
        public int before_lv;
        public int before_f1;
        public int before_f2;
        public int before_f3;
        public int before_fa1;
        public int before_fa2;
        public int before_fa3;
        public int before_lb;
        public int before_exp;
        public float rate_2;
        public float rate_3;
        public int[] list_did;
        public bool omega_awaken;
        public int[] learn_skill;

        public ResultStruct() { }

        //ベースカードを設定（合成前状態を保持）
        public void SetBaseCard(SSvCard base_card, SSvCard matetrial)
        {
            before_total = base_card.total;
            before_hp = base_card.hp;
            before_atk = base_card.atk;
            before_def = base_card.def;
            before_agi = base_card.agi;
            before_lv = base_card.lv;
            before_f1 = base_card.f1_lv;
            before_f2 = base_card.f2_lv;
            before_f3 = base_card.f3_lv;
            before_fa1 = base_card.fa1_lv;
            before_fa2 = base_card.fa2_lv;
            before_fa3 = base_card.fa3_lv;
            before_lb = base_card.limit;
            before_exp = base_card.exp;
            // True only when the base had no omega skill and the material has one, e.g. base
            // skl_omega 0 and material 1 gives true, while base 1 gives false whatever the
            // material holds.
            omega_awaken = base_card.skl_omega <= 0 && matetrial.skl_omega > 0;

            // These arrays are set to empty, so callers get empty arrays here rather than null.
            learnMind = new int[] { };
            list_did = new int[] { };
            learn_skill = new int[] { };
        }
    }

    //---係数と合成結果
    private int cost;                   //合成コスト
    /// <summary>
    /// Stays 0 until OmegaCrossCombiSelect succeeds, so CrossOmegaCostGold reads 0 before that.
    /// </summary>
    private int cross_omega_cost_gold;  //クロスオメガ変身コスト

    public EnhancedSynthesizationDatamodel(GameCardCombineTopResponse res)
    {
        // With a null list, UserInfo is left as it was, but cost is still taken from the response.
        if (res.list != null)
        {
            // Replaces the shared card list with a new list holding the response's cards.
            UserInfo.Inst.CardList = new List<SSvCard>(res.list);

            var unitCards = UserInfo.Inst.CardList.FindAll(t => t.type == GameDef.CARD_TYPE_UNIT);
            UserInfo.Inst.UnitCardNum = unitCards != null ? unitCards.Count : 0;

            var reinforceCards = UserInfo.Inst.CardList.FindAll(t => t.type == GameDef.CARD_TYPE_REINFORCE);
            UserInfo.Inst.ReinforceCardNum = reinforceCards != null ? reinforceCards.Count : 0;

            UserInfo.Inst.Gold = res.gold;

            // ソートキャッシュリセット
            UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.MEMORIZED;
        }

        cost = res.cost;
    }

    //--------係数、各基礎ステータスの取得プロパティ-------
    //コスト
    public int Cost { get { return cost; } }

    //クロスオメガ変身コスト
    public int CrossOmegaCostGold { get { return cross_omega_cost_gold; } }
    //--------------------------------------------

    //--------------合成　or　合成を媒介にした処理----------------

    /* 合成 */
    public bool Combine(long base_uid, long[] mat_uid, Action<bool, SSvCard, ResultStruct> del = null)
    {
        return Request(GameCardCombineExecRequest.Create(base_uid, mat_uid), (bool success, ServerWebResponse response) =>
        {
            SSvCard base_card = null;
            ResultStruct resultData = new ResultStruct();
            if (success)
            {
                var r = response as GameCardCombineExecResponse;
                if (r != null)
                {
                    // The card object found here is changed in place below, so anything else
                    // holding the same object sees the new stats.
                    base_card = UnitCardListDataModel.Instance.GetCardByUniqId(base_uid);

                    resultData = new ResultStruct();
                    resultData.result = r.result;
                    resultData.learnMind = r.learn_mind;
                    resultData.list_did = r.did;
                    resultData.before_lv = r.mae_lv;
                    resultData.before_lb = r.mae_lb;
                    resultData.before_total = r.mae_ttl;
                    resultData.before_atk = r.mae_atk;
                    resultData.before_def = r.mae_def;
                    resultData.before_agi = r.mae_agi;
                    resultData.before_exp = r.mae_exp;
                    resultData.before_f1 = r.mae_f1;
                    resultData.before_f2 = r.mae_f2;
                    resultData.before_f3 = r.mae_f3;
                    resultData.before_fa1 = r.mae_fa1;
                    resultData.before_fa2 = r.mae_fa2;
                    resultData.before_fa3 = r.mae_fa3;
                    resultData.before_hp = r.mae_hp;
                    resultData.rate_2 = r.rate_s2;
                    resultData.rate_3 = r.rate_s3;
                    // Awakening means the omega flag was 0 before and is positive after the
                    // combine.
                    resultData.omega_awaken = r.mae_f_omega == 0 && r.ato_f_omega > 0;
                    resultData.learn_skill = r.learn_skill;

                    base_card.lv = r.ato_lv;
                    base_card.limit = (byte)r.ato_lb;
                    base_card.hp = r.ato_hp;
                    base_card.atk = r.ato_atk;
                    base_card.def = r.ato_def;
                    base_card.agi = r.ato_agi;
                    base_card.exp = r.ato_exp;
                    base_card.f1_lv = r.ato_f1;
                    base_card.f2_lv = r.ato_f2;
                    base_card.f3_lv = r.ato_f3;
                    base_card.fa1_lv = r.ato_fa1;
                    base_card.fa2_lv = r.ato_fa2;
                    base_card.fa3_lv = r.ato_fa3;
                    base_card.rec = r.ato_rec;
                    base_card.total = r.ato_ttl;
                    // Stored as 1 when either the before or the after omega flag is nonzero, and
                    // as 0 only when both are 0.
                    base_card.skl_omega = (r.mae_f_omega != 0 || r.ato_f_omega != 0) ? 1 : 0;

                    // Each material uid is removed from the shared list; a uid that is not
                    // present, or appears twice, removes nothing more.
                    foreach (var removeUniqId in mat_uid)
                    {
                        UserInfo.Inst.CardList.RemoveAll(t => t.uniq_id == removeUniqId);
                    }

                    // The gold charged by the server is subtracted from the locally held gold.
                    UserInfo.Inst.Gold -= r.gold;
                }
            }
            // On failure the delegate gets false, a null card and a ResultStruct with all default
            // values.
            if (del != null) del(success, base_card, resultData);
        }, true);
    }

    /* 素材カード選択 */
    public bool MatSelect(long base_uid, long[] mat_uid, Action<bool, float[], int[], int> dlg)
    {
        return Request(GameCardCombineMatSelectRequest.Create(base_uid, mat_uid), (bool success, ServerWebResponse response) =>
        {
            int[] total = null;
            float[] rate = null;            //成功率
            int limit = 0;
            if (success)
            {
                var r = response as GameCardCombineMatSelectResponse;
                if (r != null)
                {
                    // The stat array is ordered hp, atk, def, agi, total, and the rate array f1,
                    // f2, f3, fa1, fa2, fa3; note that the delegate takes the rates before the
                    // stats.
                    total = new int[] { r.hp, r.atk, r.def, r.agi, r.total };
                    rate = new float[] { r.f1rate, r.f2rate, r.f3rate, r.fa1rate, r.fa2rate, r.fa3rate };
                    limit = r.limit;
                }
            }
            // On failure or an unexpected response type, both arrays are null and limit is 0.
            if (dlg != null) dlg(success, rate, total, limit);
        }, true);
    }

    /* オメガクロス選択*/
    public bool OmegaCrossCombiSelect(long base_uid, long mat_uid, Action<OmegaCrossCombiAfterData> dlg)
    {
        return Request(GameCardCrossomegaMatSelectRequest.Create(base_uid, mat_uid), (bool success, ServerWebResponse response) =>
        {
            OmegaCrossCombiAfterData data = null;
            if (success)
            {
                var r = response as GameCardCrossomegaMatSelectResponse;
                if (r != null)
                {
                    data = new OmegaCrossCombiAfterData();
                    data.lv = r.lv;
                    data.exp = r.exp;
                    data.hp = r.hp;
                    data.total = r.total;
                    data.atk = r.atk;
                    data.def = r.def;
                    data.agi = r.agi;
                    data.cross_omega_cost_gold = r.gold;
                    // Also kept in the field so CrossOmegaCostGold returns the most recent quoted
                    // cost.
                    cross_omega_cost_gold = r.gold;
                }
            }
            // The delegate gets null when the request failed or the response had another type.
            if (dlg != null) dlg(data);
        }, true);
    }

    /* オメガ適性進化*/
    public bool CrossOmegaCombine(long base_uid, SSvCard base_card, long mat_uid, SSvCard material, Action<bool, SSvCard, ResultStruct> del = null)
    {
        return Request(GameCardCrossomegaEvolveExecRequest.Create(base_uid, mat_uid), (bool success, ServerWebResponse response) =>
        {
            SSvCard card = null;
            ResultStruct resultData = new ResultStruct();
            if (success)
            {
                var r = response as GameCardCrossomegaEvolveExecResponse;
                if (r != null)
                {
                    // The before-values come from the cards passed in, so callers must pass their
                    // state from before the combine.
                    resultData.SetBaseCard(base_card, material);
                    resultData.result = r.result;
                    card = r.card;
                    if (card != null)
                    {
                        // Any entry with the returned card's uniq_id is swapped out for the
                        // server's card object.
                        SSvCard base_carditem = UserInfo.Inst.CardList.Find(t => t.uniq_id == card.uniq_id);
                        if (base_carditem != null)
                        {
                            UserInfo.Inst.CardList.Remove(base_carditem);
                        }

                        // The removal below skips the new card by reference, so if it keeps
                        // base_uid it survives while the old base entry and the material are
                        // dropped.
                        UserInfo.Inst.CardList.Add(card);

                        // 素材削除
                        UserInfo.Inst.CardList.RemoveAll(t => t != card && (t.uniq_id == base_uid || t.uniq_id == mat_uid));

                        // Gold is deducted only when the server returned a card.
                        UserInfo.Inst.Gold -= r.gold;
                    }
                }
            }
            if (del != null) del(success, card, resultData);
        }, true);
    }

    /* オート選択 */
    public List<Tuple<SSvCard, int>> GetAutoSelectedMat(List<SSvCard> excludeCard = null)
    {
        // 所持カード
        if (UserInfo.Inst.CardList == null) return null;
        var materialList = new List<SSvCard>();
        // Rarity 1 cards are added before rarity 2 cards, so the lower rarity is picked first;
        // only level 1 MEMBER cards qualify.
        materialList.AddRange(UserInfo.Inst.CardList.FindAll(t => t.lv == 1 && t.GetRarity() == 1 && t.type == (int)StructDef.CardType.MEMBER));
        materialList.AddRange(UserInfo.Inst.CardList.FindAll(t => t.lv == 1 && t.GetRarity() == 2 && t.type == (int)StructDef.CardType.MEMBER));

        // Excluded cards are matched by uniq_id, not by reference.
        if (excludeCard != null)
        {
            foreach (var excardLoop in excludeCard)
            {
                materialList.RemoveAll(t => t.uniq_id == excardLoop.uniq_id);
            }
        }

        // Nパ以上の強化ユニットは素材にしない
        materialList.RemoveAll(t => t.team == 1);
        // Team members and locked cards are never offered as material.
        materialList.RemoveAll(t => t.is_lock > 0);

        // 素材にしてはいけないユニット
        materialList.RemoveAll(t => DataContext.GetUnitBaseData(t.bid, false).ng_mat == 1);
        // Units marked ng_mat in their base data, and units that EvolveUtility reports as evolve
        // units, are dropped as well.
        materialList.RemoveAll(t => EvolveUtility.IsEvovleUnit(t.bid));

        //10枚取得
        var results = new List<Tuple<SSvCard, int>>();
        // Takes the first ten candidates in list order and numbers them from 1, e.g. 14 candidates
        // give tuples numbered 1 to 10, and no candidates give an empty list; null is returned
        // only when the card list itself is null.
        for (var i = 0; i < UnityEngine.Mathf.Min(materialList.Count, 10); i++)
        {
            results.Add(new Tuple<SSvCard, int>(materialList[i], i + 1));
        }

        return results;
    }
}
