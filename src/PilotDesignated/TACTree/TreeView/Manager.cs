/*
 * Drives a pilot chip's skill tree. InitDisp picks one of four slot layouts and works out each
 * slot's state from the pilot's rank, prerequisites, equipped skills and skill point budget. It
 * then seeds an EquipManager with the already-equipped slots and hands it to the caller's
 * callback. Clicks on OPEN or SELECT slots add them to or remove them from that equip list, up to
 * four, and report it again. Acquire and level-up actions from slots send a rank-up request; on
 * success the local rank, item or CP stock, badges and effects are updated. InitDispLineup shows a
 * read-only preview built from base data.
 */
using PilotDesignated.AbilityDetail;
using System.Collections.Generic;
using UnityEngine;

namespace PilotDesignated.TACTree.TreeView
{
    public class Manager : MonoBehaviour
    {
        //  UI関係.
        [SerializeField]
        private DispPattern[] m_dispTreePattern;
        [SerializeField]
        private DispRankBg[] m_dispRankBgList;
        [SerializeField]
        private GameObject m_guardMask;     //  ツリー入れ替え演出中や、リクエスト作成時に表示させとくガードマスク.

        //  DATA系.
        private Connect m_connect;
        private SSvInventoryPilotChip m_pilotData;
        private Pattern m_ptn;
        /// <summary>
        /// Per-slot skill data in slot order; the rank-up callbacks change its ranks in place by
        /// slot index.
        /// </summary>
        private SSvUserPilotChipSkill[] m_skillList;

        //  コントロール系.
        private DispPattern m_currentDisp;          //  UIコントロール系.
        private Dictionary<int, DispContaints> m_selectDict;    //  コンテインツ演出用.
        /// <summary>
        /// Only one request's slot, CP flag and discount flag are kept at a time, and whichever
        /// rank-up callback runs next reads them.
        /// </summary>
        private int m_renewTgtNo;       //  リクエストイベント通知からリロード通知への受け渡し用.
        private bool m_isUseCP;         //  リクエストイベント通知からリロード通知への受け渡し用.
        private bool m_isDiscount;      //  リクエストイベント通知からリロード通知への受け渡し用.
        private EquipManager m_equipMngr;           //  装備AB管理.
        /// <summary>
        /// Receives m_equipMngr each time the equipped set changes, or when an equipped skill's
        /// rank changes; InitDisp replaces that instance.
        /// </summary>
        private System.Action<EquipManager> m_onEquipChange;

        //  演出、UI制御用.
        private PilotDesignated.PanelAnimation.Manager m_panelAnimManager = new PilotDesignated.PanelAnimation.Manager();

        //--------------------------------------------------------------
        //  <summary>
        //      パイロットデータを返す.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        public SSvInventoryPilotChip PilotData {
            get {
                return m_pilotData;
            }
        }

        public EquipManager EquipMngr {
            get {
                return m_equipMngr;
            }
        }

        //--------------------------------------------------------------
        //  <summary>
        //      表示の初期化.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        public void InitDisp(SSvInventoryPilotChip pilotData_, Pattern pattern_,
                             SSvUserPilotChipSkill[] skillList_, System.Action<EquipManager> onEquipChange_)
        {
            //  DATA初期化.
            m_connect = new Connect();
            // Must run before the other members are used: it creates m_connect and m_equipMngr and
            // sets the pilot data that GetContaintsState reads.
            m_pilotData = pilotData_;
            m_ptn = pattern_;
            m_skillList = skillList_;
            m_onEquipChange = onEquipChange_;

            //  pattern毎のUI格納.
            int ptn = ((int)pattern_ - 1);
            m_currentDisp = m_dispTreePattern[ptn];

            //  フィールド情報初期化.
            m_selectDict = new Dictionary<int, DispContaints>();

            //  object初期化（いったん全てOFFにする）.
            for(int j = 0; j < m_dispTreePattern.Length; j++){
                m_dispTreePattern[j].parent.SetActive(false);
            }
            m_currentDisp.parent.SetActive(true);

            //  装備AB初期化.
            m_equipMngr = new EquipManager();

            //  コンテインツ表示初期化.
            for(int i = 0; i < skillList_.Length; i++){
                DispContaints.Status status = GetContaintsState(m_currentDisp.dispContaintsList[i], skillList_[i]);
                if(status == DispContaints.Status.SELECT){
                    // Slots already equipped on the pilot seed the equip list, so the first
                    // callback reflects the saved loadout.
                    m_equipMngr.equipAbilityContaintsList.Add(m_currentDisp.dispContaintsList[i]);
                }

                m_currentDisp.dispContaintsList[i].InitDisp(i, skillList_[i], status, OnFinishedExecution, OnClickEquipAbility);
            }

            //  装備中ABリクエスト.
            m_onEquipChange(m_equipMngr);


            //  ランク背景色設定.
            for(int i = 0; i < 5; ++i){
                // A bar is lit when its index is below the pilot's rank: rank 3 lights bars 0 to 2
                // and grays bars 3 and 4.
                m_dispRankBgList[i].InitDisp(i < m_pilotData.rank);
            }
        }

        /// <summary>
        /// Preview mode with no owned pilot. Only the layout and slots change; m_pilotData,
        /// m_connect and m_equipMngr keep their previous values, so members that read them still
        /// need InitDisp.
        /// </summary>
        public void InitDispLineup(int pilotChipBaseId_, Pattern pattern_)
        {
            //  DATA初期化.
            m_ptn = pattern_;

            //  pattern毎のUI格納.
            int ptn = ((int)pattern_ - 1);
            m_currentDisp = m_dispTreePattern[ptn];

            //  object初期化（いったん全てOFFにする）.
            for(int j = 0; j < m_dispTreePattern.Length; j++){
                m_dispTreePattern[j].parent.SetActive(false);
            }
            m_currentDisp.parent.SetActive(true);

            //  コンテインツ表示初期化.
            for(int i = 0; i < m_currentDisp.dispContaintsList.Length; i++){
                // Slot numbers are 1-based in the base data, so slot index 0 looks up skill slot
                // 1; each ability is taken at level 1.
                SSvPilotChipSkillBaseData getBase = DataContext.GetPilotChipSkillBaseData(pilotChipBaseId_, i + 1, false);
                SSvSkillUnitArenaPilotBaseData abilityBase = DataContext.GetSkillUnitArenaPilotBaseData(getBase.skill_id, 1, false);

                // A placeholder skill at rank 1 with release_flg 0 is built for display only, and
                // every slot is shown as DISABLE.
                SSvUserPilotChipSkill skill = new SSvUserPilotChipSkill();
                skill.id = abilityBase.id;
                skill.rank = 1;
                skill.release_flg = 0;

                m_currentDisp.dispContaintsList[i].InitDispOnly(i, skill, DispContaints.Status.DISABLE);
            }

            //  ランク背景色設定.
            for(int i = 0; i < 5; ++i){
                // All five rank bars are grayed in the preview.
                m_dispRankBgList[i].InitDisp(false);
            }
        }

        //--------------------------------------------------------------
        //  <summary>
        //      状態生成.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        private DispContaints.Status GetContaintsState(DispContaints tgtContaints_, SSvUserPilotChipSkill skill_)
        {
            // Checks run in a fixed order. A required rank above the pilot's rank gives DISABLE,
            // and prerequisites with none active give DISCONNECT. A skill of rank 0 gives CLOSE,
            // and a matching equipped id and rank gives SELECT. A cost above the remaining points
            // gives COSTOVER; otherwise the result is OPEN.
            int needRank = tgtContaints_.GetRankByName();
            List<KeyValuePair<int, int>> isEq = new List<KeyValuePair<int, int>>();

            //  ポイントを計算し直す.
            int needRankPoint = 0;
            // Points in use are summed over the pilot's stored skills, skipping entries whose id
            // or rank is 0; each kept (id, rank) pair is also recorded for the SELECT test.
            if(m_pilotData.skill != null){
                for(int i = 0; i < m_pilotData.skill.Length; ++i){
                    if((m_pilotData.skill[i].id == 0) || (m_pilotData.skill[i].rank == 0)){
                        continue;
                    }

                    KeyValuePair<int, int> equip = new KeyValuePair<int, int>(
                        m_pilotData.skill[i].id, (int)m_pilotData.skill[i].rank);

                    isEq.Add(equip);
                    needRankPoint += DataUtil.GetAbilityCost(
                        m_pilotData.skill[i].id, m_pilotData.skill[i].rank);
                }
            }

            //  殴り書きで計算もする.
            int getCanPoint =
                DataContext.GetPilotSkillCostReflectedPilotRankBonus(m_pilotData.b_id, m_pilotData.rank);
            // Remaining points: with a capacity of 10 and equipped skills costing 3 and 4, 3
            // remain. An unequipped skill costing 3 is then OPEN, and one costing 5 is COSTOVER.
            getCanPoint -= needRankPoint;

            // The rank check wins over every other state, even for a skill that is already
            // equipped.
            if(needRank > m_pilotData.rank){
                return DispContaints.Status.DISABLE;
            }

            // A slot with no connected slots skips this test. With several, any one that is not
            // DISABLE, CLOSE or DISCONNECT is enough.
            if((tgtContaints_.connectContaints != null) && (tgtContaints_.connectContaints.Length > 0)){
                bool isConnect = false;
                for(int i = 0; i < tgtContaints_.connectContaints.Length; ++i){
                    Containts getSkill = tgtContaints_.connectContaints[i];
                    switch(getSkill.DispContaints.State){
                    case DispContaints.Status.DISABLE:
                    case DispContaints.Status.CLOSE:
                    case DispContaints.Status.DISCONNECT:
                        continue;
                    }

                    isConnect = true;
                }

                if(!isConnect){
                    return DispContaints.Status.DISCONNECT;
                }
            }


            DispContaints.Status status = DispContaints.Status.CLOSE;
            if(skill_.rank == 0){
                status = DispContaints.Status.CLOSE;
            } else {
                KeyValuePair<int, int> isEquip = new KeyValuePair<int, int>(skill_.id, (int)skill_.rank);
                // Matching is on both id and rank, so an equipped skill stored at a different rank
                // from this slot's data is not treated as SELECT.
                if(isEq.Contains(isEquip)){
                    status = DispContaints.Status.SELECT;
                } else if(DataUtil.GetAbilityCost(skill_.id, skill_.rank) > getCanPoint){
                    status = DispContaints.Status.COSTOVER;
                } else {
                    status = DispContaints.Status.OPEN;
                }
            }

            return status;
        }

        //--------------------------------------------------------------
        //  <summary>
        //      スキルコンテインツの既読状態を更新的な.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        public void RenewAllContaintsBadge()
        {
            for(int i = 0; i < m_currentDisp.dispContaintsList.Length; ++i){
                m_currentDisp.dispContaintsList[i].RenewBadge();
            }
        }

        /// <summary>
        /// Saves the slot and payment flags in fields because the rank-up request's callback
        /// receives only a success flag. Acquisition and level-up send the same request and differ
        /// only in their callback; PPRankUp sends nothing.
        /// </summary>
        private void OnFinishedExecution(int no_, PilotDesignated.AbilityDetail.Manager.Type type_, int skillId_, bool isUseCP_, bool isDiscount_)
        {
            switch(type_){
            case PilotDesignated.AbilityDetail.Manager.Type.AbilityGet:
                m_renewTgtNo = no_;
                m_isUseCP = isUseCP_;
                m_isDiscount = isDiscount_;
                m_connect.RequestGamePilotChipSkillRankUp(
                    m_pilotData.u_id, skillId_, m_isUseCP, m_isDiscount, OnFiniehdRequestAbilityGet);
                break;

            case PilotDesignated.AbilityDetail.Manager.Type.AbilityLvUp:
                m_renewTgtNo = no_;
                m_isUseCP = isUseCP_;
                m_isDiscount = isDiscount_;
                m_connect.RequestGamePilotChipSkillRankUp(
                    m_pilotData.u_id, skillId_, m_isUseCP, m_isDiscount, OnFiniehdRequestAbilityLvUp);
                break;

            case PilotDesignated.AbilityDetail.Manager.Type.PPRankUp:
                break;
            }
        }

        //--------------------------------------------------------------
        //  <summary>
        //      終エデ.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        private void OnFiniehdRequestAbilityGet(bool isSuccess_)
        {
            if(isSuccess_ == false){
                return;
            }

            // Acquisition always lands at rank 1. The slot is shown as OPEN until
            // RenewAllContaintsStatus below recomputes every slot, this one included.
            m_skillList[m_renewTgtNo].rank = 1;
            m_currentDisp.dispContaintsList[m_renewTgtNo].SetDispStatus(DispContaints.Status.OPEN);

            //  報酬消費.
            if(m_isUseCP == false){
                DataUtil.ConsumeNeedItemLocalNum(DataUtil.GrowthType.PAbility, m_skillList[m_renewTgtNo].id, m_skillList[m_renewTgtNo].rank, m_isDiscount);
            } else {
                DataUtil.ConsumeNeedCPLocalNum(DataUtil.GrowthType.PAbility, m_skillList[m_renewTgtNo].id, m_skillList[m_renewTgtNo].rank);
            }
            // The my-page gold display is refreshed only when that controller exists.
            if(SingletonBase<MyPageController>.Instance != null){
                SingletonBase<MyPageController>.Instance.UpdateMyPageGoldDraw();
            }

            //  他コンテインツを再描画.
            RenewAllContaintsBadge();
            // Statuses are recomputed because remaining points and prerequisite states can change
            // for other slots.
            RenewAllContaintsStatus();

            SeManager.PlaySE(SECommonDef.PLAYER_LEVEL_UP, false);

            //  演出.
            PilotDesignated.PanelAnimation.Manager.Param param = new PilotDesignated.PanelAnimation.Manager.Param();
            // The level-up effect is attached under the updated slot's object.
            param.parent = m_currentDisp.dispContaintsList[m_renewTgtNo].ParentObject.transform;
            m_panelAnimManager.Play(PilotDesignated.PanelAnimation.Manager.Type.PAbilityLevelUp, param, OnFinishedPanelAnimPabilityLevelUp );
        }

        private void OnFiniehdRequestAbilityLvUp(bool isSuccess_)
        {
            if(isSuccess_ == false){
                return;
            }

            // Raises the stored rank in place, for example from 2 to 3; the consumption below is
            // then looked up for rank 3, the rank just reached.
            m_skillList[m_renewTgtNo].rank += 1;
            m_currentDisp.dispContaintsList[m_renewTgtNo].RenewDisp();

            //  装備中ABならまた別イベントを渡す.
            if(m_equipMngr.equipAbilityContaintsList.Contains(m_currentDisp.dispContaintsList[m_renewTgtNo])){
                m_onEquipChange(m_equipMngr);
            }


            //  報酬消費.
            if(m_isUseCP == false){
                DataUtil.ConsumeNeedItemLocalNum(DataUtil.GrowthType.PAbility, m_skillList[m_renewTgtNo].id, m_skillList[m_renewTgtNo].rank, m_isDiscount);
            } else {
                DataUtil.ConsumeNeedCPLocalNum(DataUtil.GrowthType.PAbility, m_skillList[m_renewTgtNo].id, m_skillList[m_renewTgtNo].rank);
            }
            if(SingletonBase<MyPageController>.Instance != null){
                SingletonBase<MyPageController>.Instance.UpdateMyPageGoldDraw();
            }

            //  他コンテインツを再描画.
            RenewAllContaintsBadge();

            // Only badges were refreshed above; slot statuses keep their current values.
            SeManager.PlaySE(SECommonDef.PLAYER_LEVEL_UP, false);

            //  演出.
            PilotDesignated.PanelAnimation.Manager.Param param = new PilotDesignated.PanelAnimation.Manager.Param();
            param.parent = m_currentDisp.dispContaintsList[m_renewTgtNo].ParentObject.transform;
            m_panelAnimManager.Play(PilotDesignated.PanelAnimation.Manager.Type.PAbilityLevelUp, param, OnFinishedPanelAnimPabilityLevelUp );
        }

        //--------------------------------------------------------------
        //  <summary>
        //      レベルアップ演出終エデ.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        private void OnFinishedPanelAnimPabilityLevelUp()
        {

        }

        //--------------------------------------------------------------
        //  <summary>
        //      パイロットスキル装備したんめんと.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        private void OnClickEquipAbility(GameObject obj_)
        {
            // The clicked object's parent must carry a Containts whose DispContaints is set.
            DispContaints dispContainer = obj_.transform.parent.GetComponent<Containts>().DispContaints;

            switch(dispContainer.State){
            // These states ignore the click without notifying listeners. DISCONNECT matches no
            // case, so it leaves the list unchanged but still reaches m_onEquipChange.
            case DispContaints.Status.DISABLE:
            case DispContaints.Status.CLOSE:
            case DispContaints.Status.COSTOVER:
                return;

            case DispContaints.Status.OPEN:
                // At most four skills can be equipped; a fifth click returns without a sound or a
                // callback.
                if(m_equipMngr.equipAbilityContaintsList.Count >= 4)
                    return;
                m_equipMngr.equipAbilityContaintsList.Add(dispContainer);
                SeManager.PlaySE(SECommonDef.HEAVY_UPGRADE, false);

                break;

            case DispContaints.Status.SELECT:
                // Removal is skipped if the slot isn't in the list, but the sound and the callback
                // still run.
                if(m_equipMngr.equipAbilityContaintsList.Contains(dispContainer)){
                    m_equipMngr.equipAbilityContaintsList.Remove(dispContainer);
                }
                SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);

                break;
            }

            // The list is changed in place and the same EquipManager is passed, so listeners read
            // the current set from it.
            m_onEquipChange(m_equipMngr);
        }

        //--------------------------------------------------------------
        //  <summary>
        //      装備状態が変わるたびに、現レベルでのステータスを更新する.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        public void RenewAllContaintsStatus()
        {
            for(int j = 0; j < m_currentDisp.dispContaintsList.Length; ++j){
                // Recomputes each slot from its own Skill and the pilot's stored data, then pushes
                // the result with SetDispStatus.
                DispContaints.Status getStatus = GetContaintsState(m_currentDisp.dispContaintsList[j], m_currentDisp.dispContaintsList[j].Skill);
                m_currentDisp.dispContaintsList[j].SetDispStatus(getStatus);
            }
        }


        //  装備AB管理.
        public class EquipManager {
            /// <summary>
            /// Holds equipped slots in click order; GetUseCost and both skill-list getters read it.
            /// </summary>
            public List<DispContaints> equipAbilityContaintsList;       //  現在のレベルでの装備中パイロットスキル群.
            public List<KeyValuePair<int, int>> equipAbilityList;

            //--------------------------------------------------------------
            //  <summary>
            //      初期化コンストラクタ.
            //  </summary>
            //  <param name="None"></param>
            //--------------------------------------------------------------
            public EquipManager()
            {
                //  初期化.
                equipAbilityContaintsList = new List<DispContaints>();
            }

            //--------------------------------------------------------------
            //  <summary>
            //      装備リストを返す.
            //  </summary>
            //  <param name="None"></param>
            //--------------------------------------------------------------
            public List<SSvUserPilotChipSkill> GetSkillList()
            {
                // Returns the equipped skills sorted by ascending id; GetSkillIdList keeps click
                // order instead.
                List<SSvUserPilotChipSkill> retList = new List<SSvUserPilotChipSkill>();
                for(int i = 0; i < equipAbilityContaintsList.Count; ++i){
                    retList.Add(equipAbilityContaintsList[i].dispPAbility.SkillInfo);
                }

                retList.Sort((SSvUserPilotChipSkill a, SSvUserPilotChipSkill b) => { return a.id - b.id; });
                return retList;
            }

            public List<int> GetSkillIdList()
            {
                List<int> retList = new List<int>();
                for(int i = 0; i < equipAbilityContaintsList.Count; ++i){
                    retList.Add(equipAbilityContaintsList[i].dispPAbility.SkillInfo.id);
                }

                return retList;
            }

            //--------------------------------------------------------------
            //  <summary>
            //      装備してるかすきるのコスト合計を返す.
            //  </summary>
            //  <param name="None"></param>
            //--------------------------------------------------------------
            public int GetUseCost()
            {
                // Sum of each equipped slot's Cost; 0 when nothing is equipped.
                int retCost = 0;
                for(int i = 0; i < equipAbilityContaintsList.Count; i++){
                    retCost += equipAbilityContaintsList[i].Cost;
                }

                return retCost;
            }
        }

        public enum Pattern
        {
            /// <summary>
            /// A=1 through D=4 map to m_dispTreePattern entries 0 to 3; MAX is 5.
            /// </summary>
            A = 1,
            B,
            C,
            D,
            MAX,
        }
    }
}
