/*
 * Shows one confirmation panel at a time before acquiring or levelling a P ability or ranking up a
 * pilot part, paid either with materials or with CP. Setup instantiates the panel, copies the
 * request onto the new component and opens its window. OK and NG both close the window, and the
 * window's close callback runs Clear, which tears the panel group down and resets the static
 * instance so Setup can run again. Only OK invokes the agreement callback, so the caller hears
 * nothing when the user cancels.
 */
using System;
using UnityEngine;

namespace PilotDesignated
{
namespace AbilityDetail
{
namespace Confirm
{
    public class Manager : MonoBehaviour
    {
        /// <summary>
        /// Selects the cost layout: Item shows the material slots, CP shows the single crystal cost
        /// row.
        /// </summary>
        public enum Type
        {
            Item,
            CP,
        }

        private const string path = "Assets/Design/MenuUI/Card/Prefab/PilotPartsTree/panel_pp_confirmation.prefab";
        private const string group = "PilotDesignatedConfirm";
        private const string layer = "ui_object";

        /// <summary>
        /// Set by Setup and reset only by Clear; while it is non-null, IsOpen is true and further
        /// Setup calls return at once.
        /// </summary>
        static Manager m_instance = null;
        [SerializeField]
        WindowBase m_window;
        [SerializeField]
        UILabel m_txtTitle;
        [SerializeField]
        UILabel m_txtMessage;
        [SerializeField]
        GameObject m_itemParent;
        [SerializeField]
        GameObject m_cpParent;
        [SerializeField]
        Common.DispAbilityInfo m_dispAbilityInfo;
        [SerializeField]
        UIEventListener m_btnOK;
        [SerializeField]
        UIEventListener m_btnNG;

        /// <summary>
        /// Request values copied in by Setup and read by InitDisp: m_detailType picks the texts and
        /// growth type, m_type picks the item or CP layout, and m_isDiscount only affects the item
        /// layout.
        /// </summary>
        AbilityDetail.Manager.Type m_detailType;
        Type m_type;
        Action m_onAgreement;
        int m_tgtId;
        int m_tgtRank;
        bool m_isDiscount;

        public static bool IsOpen
        {
            get { return (m_instance != null) ? true : false; }
        }

        void Start()
        {
        }

        public static void Setup(AbilityDetail.Manager.Type detailType_, Manager.Type type_, int id_, int rank_, bool isDiscount_, Action OnAgreement)
        {
            // A second request while the panel is open is dropped, including its OnAgreement
            // callback.
            if (m_instance != null)
            {
                return;
            }

            GameObject obj = UIManager.InstantiatePanel(path, group);
            obj.name = obj.name;
            obj.SetLayerRecrusively(LayerMask.NameToLayer(layer));
            m_instance = obj.GetComponent<Manager>();
            m_instance.m_detailType = detailType_;
            m_instance.m_type = type_;
            m_instance.m_tgtId = id_;
            m_instance.m_tgtRank = rank_;
            m_instance.m_isDiscount = isDiscount_;
            m_instance.m_onAgreement = OnAgreement;
            m_instance.OnFinishedAllRequest();
        }

        /// <summary>
        /// Clears the panel group, drops the static instance and clears Confirm.Window's instance,
        /// so IsOpen turns false and Setup accepts a new request.
        /// </summary>
        public static void Clear()
        {
            UIManager.ClearGroup(group);
            m_instance = null;
            Window.Clear();
        }

        void OnFinishedClose(WindowBase base_)
        {
            Clear();
        }

        void OnFinishedAllRequest()
        {
            InitDisp();
            m_window.gameObject.SetActive(true);
            // Hooking ClosedDelegate before Open ties every close path, OK or NG, to Clear.
            m_window.ClosedDelegate = OnFinishedClose;
            m_window.Open(SECommonDef.WINDOW_OPEN, true);
        }

        private void InitDisp()
        {
            // Both layouts start hidden so only the one matching m_type shows; a type outside the
            // enum leaves both hidden.
            m_itemParent.SetActive(false);
            m_cpParent.SetActive(false);

            switch (m_type)
            {
            case Type.Item:
                InitDispItem();
                break;
            case Type.CP:
                InitDispCP();
                break;
            }

            m_btnOK.onClick = OnClickOK;
            m_btnNG.onClick = OnClickNG;
        }

        private void InitDispItem()
        {
            m_itemParent.SetActive(true);

            // PPRankUp reads the PilotRank growth data and the two ability types read PAbility; a
            // detail type outside these three leaves the prefab's texts and the cost rows as they
            // were.
            switch (m_detailType)
            {
            case AbilityDetail.Manager.Type.AbilityGet:
                m_txtTitle.text = "アビリティ詳細";
                m_txtMessage.text = "素材を消費して\nＰアビリティを習得します。";
                m_dispAbilityInfo.InitDisp(DataUtil.GrowthType.PAbility, m_tgtId, m_tgtRank, m_isDiscount);
                break;
            case AbilityDetail.Manager.Type.AbilityLvUp:
                m_txtTitle.text = "アビリティ詳細";
                m_txtMessage.text = "素材を消費して\nＰアビリティをレベルアップします。";
                m_dispAbilityInfo.InitDisp(DataUtil.GrowthType.PAbility, m_tgtId, m_tgtRank, m_isDiscount);
                break;
            case AbilityDetail.Manager.Type.PPRankUp:
                m_txtTitle.text = "ランクアップ";
                m_txtMessage.text = "素材を消費して\nパイロットパーツをランクアップします。";
                m_dispAbilityInfo.InitDisp(DataUtil.GrowthType.PilotRank, m_tgtId, m_tgtRank, m_isDiscount);
                break;
            }
        }

        private void InitDispCP()
        {
            // Unlike the item layout, the CP layout ignores m_isDiscount.
            m_cpParent.SetActive(true);

            switch (m_detailType)
            {
            case AbilityDetail.Manager.Type.AbilityGet:
                m_txtTitle.text = "アビリティ詳細";
                m_txtMessage.text = "Ωクリスタルを消費して\nＰアビリティを習得します。";
                m_dispAbilityInfo.InitDispCP(DataUtil.GrowthType.PAbility, m_tgtId, m_tgtRank);
                break;
            case AbilityDetail.Manager.Type.AbilityLvUp:
                m_txtTitle.text = "アビリティ詳細";
                m_txtMessage.text = "Ωクリスタルを消費して\nＰアビリティをレベルアップします。";
                m_dispAbilityInfo.InitDispCP(DataUtil.GrowthType.PAbility, m_tgtId, m_tgtRank);
                break;
            case AbilityDetail.Manager.Type.PPRankUp:
                m_txtTitle.text = "ランクアップ";
                m_txtMessage.text = "Ωクリスタルを消費して\nパイロットパーツをランクアップします。";
                m_dispAbilityInfo.InitDispCP(DataUtil.GrowthType.PilotRank, m_tgtId, m_tgtRank);
                break;
            }
        }

        void OnClickOK(GameObject tgt_)
        {
            // The close is started before the agreement callback runs, and the OK sound plays
            // last; a null callback only skips the action.
            m_window.Close(SECommonDef.NONE, true);
            if (m_onAgreement != null)
            {
                m_onAgreement();
            }
            SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        }

        void OnClickNG(GameObject tgt_)
        {
            m_window.Close(SECommonDef.NONE, true);
        }
    }
}
}
}
