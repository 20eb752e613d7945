/*
 * Plays one of three panel effects. Play stores the finish callback and parameters, and CreateAnim
 * instantiates the chosen prefab into a shared group, applies type-specific setup and a tap
 * handler, and returns it inactive. Play then shows and starts it. When playback finishes, the
 * group is cleared and the callback runs once. The tap counter is state shared across plays and
 * reset by DestoryAnim.
 */
namespace PilotDesignated.PanelAnimation
{
    public class Manager
    {
        /// <summary>
        /// Setup data per type: rank up reads the first two entries of valueList, ability level up
        /// reparents under parent, and the designated effect uses neither.
        /// </summary>
        public class Param
        {
            public int[]                valueList;
            public UnityEngine.Transform parent;
        }
        public enum Type
        {
            Designated      = 0,
            PPRunkUp,
            PAbilityLevelUp
        }

        private const string RankUpAnimPrefabPath = "Assets/Design/MenuUI/Card/Prefab/PilotPartsTree/panel_pprunkup_anim.prefab";
        private const string DesignatedAnimPrefabPath = "Assets/Design/MenuUI/Card/Prefab/PilotPartsTree/panel_pponly_anim.prefab";
        private const string PAbilityLevelUpAnimPrefabPath = "Assets/Design/MenuUI/Card/Prefab/PilotPartsTree/panel_Pability_levelup.prefab";
        private const string AnimGroup = "pilot_designated_anim";
        
        private int m_touchIndex = 0;
        private AnimationController m_animCtrl;

        private Param m_param;
        private System.Action m_onFinished;
        
        /// <summary>
        /// アニメーション再生
        /// </summary>
        public void Play(Type type_, Param param_ = null, System.Action onFinished_ = null)
        {
            // 再生が終わったら呼ばれるコールバック
            m_onFinished = onFinished_;
            
            // セットアップで必要なパラメータ
            m_param = param_;
            
            // アニメーションを作成
            m_animCtrl = CreateAnim(type_);
            // The parameters were stored before CreateAnim because its setup reads m_param. The
            // panel was created inactive and is shown only here, just before playback.
            m_animCtrl.gameObject.SetActive(true);
            
            // 再生
            m_animCtrl.PlayAnim(0, -1f, null, OnFinishedPlayAnim);
        }
        
        private void OnFinishedPlayAnim(UnityEngine.GameObject obj_)
        {
            // The group is cleared before the callback runs, and the callback is dropped
            // afterwards so a later finish cannot call it again.
            DestoryAnim();
            
            if(m_onFinished != null)
            {
                m_onFinished();
            }
            m_onFinished = null;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// アニメを作成
        /// </summary>
        private AnimationController CreateAnim(Type type = Type.Designated, System.Action<UnityEngine.GameObject> onFinished = null)
        {
            var select_prefab = string.Empty;
            switch(type)
            {
                case Type.Designated:
                    select_prefab = DesignatedAnimPrefabPath;
                    break;

                case Type.PPRunkUp:
                    select_prefab = RankUpAnimPrefabPath;
                    break;
                
                case Type.PAbilityLevelUp:
                    select_prefab = PAbilityLevelUpAnimPrefabPath;
                    break;
            }
            
            UnityEngine.GameObject  creat_anim  = UIManager.InstantiatePanel(select_prefab, AnimGroup);
            AnimationController     anim_ctrl   = creat_anim.AddComponent<AnimationController>();

            switch(type)
            {
                case Type.Designated:
                    break;

                case Type.PPRunkUp:
                    SetUpAnimPPRankUp(creat_anim);
                    break;

                case Type.PAbilityLevelUp:
                    SetUpAnimPAbilityLevelUp(creat_anim);
                    break;
            }

            // A tap before 30% of the length jumps to the 30% mark and makes the next tap stop. A
            // tap after that point stops at once. Example: for a 2.0 s animation, a tap at 0.4 s
            // jumps to 0.6 s and a second tap stops it.
            anim_ctrl.gameObject.GetComponentInChildren<UnityEngine.BoxCollider>().GetComponent<UIEventListener>().onClick = delegate(UnityEngine.GameObject self)
            {
                switch(m_touchIndex)
                {
                    case 0:
                        if(anim_ctrl.AnimCurrentTime(0) < (anim_ctrl.AnimMaxTime(0)*0.3f))
                        {
                            anim_ctrl.SetCurrentTime(anim_ctrl.AnimMaxTime(0)*0.3f);
                            ++m_touchIndex;
                        }
                        else
                        {
                            anim_ctrl.StopAnim();
                        }
                        break;

                    case 1:
                        anim_ctrl.StopAnim();
                        break;
                }
            };
            
            anim_ctrl.gameObject.SetActive(false);
            return anim_ctrl;
        }

        private void SetUpAnimPPRankUp(UnityEngine.GameObject obj_)
        {
            obj_.transform.Find("anc_center").Find("txt_rank_point").GetComponent<UILabel>().text  = m_param.valueList[0].ToString();
            obj_.transform.Find("anc_center").Find("txt_rank_point2").GetComponent<UILabel>().text = m_param.valueList[1].ToString();
            obj_.transform.Find("anc_center").Find("txt_rank_point3").GetComponent<UILabel>().text = m_param.valueList[1].ToString();
        }

        private void SetUpAnimPAbilityLevelUp(UnityEngine.GameObject obj_)
        {
            // Reparents under m_param.parent with zero local position and unit scale, so this type
            // needs m_param set.
            obj_.transform.parent        = m_param.parent;
            obj_.transform.localPosition = UnityEngine.Vector3.zero;
            obj_.transform.localScale    = UnityEngine.Vector3.one;
        }

        public void DestoryAnim()
        {
            //演出が閉じる時用に使う
            UIManager.ClearGroup(AnimGroup);

            // Resetting the counter lets the next Play start with the skip step again.
            m_touchIndex = 0;
        }
    }
}
