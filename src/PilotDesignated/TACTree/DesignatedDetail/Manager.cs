/*
 * Shows a one-panel window for designating a pilot chip to the unit it is equipped on, and reports
 * back whether that happened. Setup creates the panel in a UI group, stores its inputs on the
 * single static instance and opens the window. The button sends a personalize request. Its success
 * writes the unit's bid into the pilot data and refreshes the pilot chip list, and that refresh
 * closes the window. The close callback reports the result to the caller, and then Clear tears
 * everything down.
 */
using PilotDesignated.Common;
using System;
using UnityEngine;

namespace PilotDesignated.TACTree.DesignatedDetail
{
    public class Manager : MonoBehaviour
    {
        //  static.
        private const string path = "Assets/Design/MenuUI/Card/Prefab/PilotPartsTree/panel_pp_onlybonus_detail.prefab";
        private const string group = "PilotDesignatedTACTreeDesignatedDetail";
        private const string layer = "ui_object";

        /// <summary>
        /// Set by Setup and reset by Clear. Its being non-null is what IsOpen reports and what
        /// makes a second Setup return early.
        /// </summary>
        private static Manager m_instance = null;

        //  structure.
        [SerializeField]
        private WindowBase m_window;
        [SerializeField]
        private DispTgtPilotUnit m_dispTgtPilotUnit;
        [SerializeField]
        private DispAbilityDetail m_dispDesignatedAbilityDetail;
        [SerializeField]
        private UIEventListener m_btnDesignated;

        public static bool IsOpen {
            get {
                return (m_instance != null) ? true : false;
            }
        }

        private Connect m_connect;
        private SSvInventoryPilotChip m_pilotData;
        private SSvCard m_equippingUnit;
        private System.Action<bool> m_onCloseAction;
        /// <summary>
        /// Stays false unless a personalize request succeeds, so the close callback reports false
        /// for a window closed without designating.
        /// </summary>
        private bool m_isDesignated;
        /// <summary>
        /// Blocks a second personalize request while one is outstanding; it is reset only after a
        /// successful reply.
        /// </summary>
        private bool m_isWorkingDesignated;

        //  演出、UI制御用.
        private PilotDesignated.PanelAnimation.Manager m_panelAnimManager = new PilotDesignated.PanelAnimation.Manager();

        private void Start()
        {
        }

        //--------------------------------------------------------------
        //  <summary>
        //      初期化.
        //  </summary>
        //  <param name="SSvInventoryPilotChip pilot_element_data">現在のパイロット要素情報.</param>
        //  <param name="System.Action onCloseAction"></param>
        //--------------------------------------------------------------
        public static void Setup(SSvInventoryPilotChip pilot_element_data, SSvCard equippingUnit, System.Action<bool> OnCloseAction_)
        {
            // A call while a panel is already open is ignored entirely, including its close
            // callback.
            if (m_instance != null) {
                return;
            }

            // The panel is registered under the group name so that Clear can destroy it with
            // UIManager.ClearGroup.
            GameObject root = UIManager.InstantiatePanel(path, group);
            root.name = root.name;
            root.SetLayerRecrusively( LayerMask.NameToLayer( layer ) );

            //  InitDisp Inst.
            m_instance = root.GetComponent<Manager>();
            m_instance.m_connect = new Connect();
            m_instance.m_pilotData = pilot_element_data;
            m_instance.m_equippingUnit = equippingUnit;
            m_instance.m_onCloseAction = OnCloseAction_;
            m_instance.m_isWorkingDesignated = false;
            // equippingUnit must be non-null here, because InitDisp reads its bid.
            m_instance.OnFinishedAllRequest();
        }
        //--------------------------------------------------------------
        //  <summary>
        //      後処理.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        public static void Clear() {
            // The panel group is destroyed first, then the static reference is dropped and the
            // TACTree Window's static instance is cleared.
            UIManager.ClearGroup(group);
            m_instance = null;
            Window.Clear();
        }

        //  閉じるアニメーション終了後に呼ばれる.
        private void OnFinishedClose(WindowBase base_) {
            if (m_onCloseAction != null) {
                // The caller is notified before Clear runs, so IsOpen is still true inside the
                // callback.
                m_onCloseAction(m_isDesignated);
            }
            Manager.Clear();
        }

        //--------------------------------------------------------------
        //  <summary>
        //      全リクエスト完了時.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        private void OnFinishedAllRequest() {
            InitDisp();

            m_window.gameObject.SetActive(true);

            //  相漠画面を起動したら開けるアニメーション開始.
            m_window.ClosedDelegate = OnFinishedClose;
            m_window.Open(SECommonDef.OPEN_CONTAINER, true);
        }

        //--------------------------------------------------------------
        //  <summary>
        //      初期表示.
        //  </summary>
        //  <param name="None"></param>
        //--------------------------------------------------------------
        private void InitDisp()
        {
            m_dispTgtPilotUnit.InitDisp(m_pilotData, m_equippingUnit);
            // The ability detail is built from the equipped unit's bid, the same value later
            // stored as the pilot's personalize_id.
            m_dispDesignatedAbilityDetail.InitDispDesignated(m_equippingUnit.bid);

            m_btnDesignated.onClick = OnClickDesignated;
        }

        private void OnClickDesignated(GameObject tgt_)
        {
            if(m_isWorkingDesignated){
                return;
            }

            //  指定処理.
            m_connect.RequestGamePilotChipPersonalize(m_pilotData.u_id, OnFinishedRequestPilotChipPersonalize);
            SeManager.PlaySE(SECommonDef.OPEN_CONTAINER, false);
            m_isWorkingDesignated = true;
        }

        //--------------------------------------------------------------
        //  <summary>
        //      パイロット指定を設定した時.
        //  </summary>
        //  <param name="bool isSuccess_">成功か.</param>
        //--------------------------------------------------------------
        private void OnFinishedRequestPilotChipPersonalize(bool isSuccess_) {
            if(isSuccess_ == false){
                return;
            }

            m_isDesignated = true;
            // Mirrors the designation locally by storing the unit's bid as the pilot's
            // personalize_id before the chip list refresh.
            m_pilotData.personalize_id = m_equippingUnit.bid;
            UserInfo.Inst.UpdatePilotChipList(OnFinishedUpdatePilotChipList);
            m_isWorkingDesignated = false;
        }

        private void OnFinishedUpdatePilotChipList(bool isSuccess_)
        {
            // The window closes whatever the refresh result was; isSuccess_ is not read.
            m_window.Close(SECommonDef.NONE, true);
        }
    }

}
