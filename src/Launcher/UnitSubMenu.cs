/*
 * Builds the unit launcher sub-menu: eight buttons leading to unit-related screens, each paired
 * with a mark object that can flag it. As in PrepareSubMenu, the first Awake registers the static
 * instance, hides the panel, binds onClick handlers and hides every mark. During a tutorial it
 * also disables all eight button colliders. Start grays out the button whose screen is the current
 * scene. Setup copies flags from a GameCommonMainMenuInfoResponse into the marks. Each click
 * handler logs an action through Heaven.ToolLog before asking SceneManager to change scene, and
 * the reinforce and sell handlers also pass a campaign entry.
 */
namespace Launcher
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UnitSubMenu : SubMenuBase
    {
        // UI オブジェクト
        [SerializeField] private UIEventListener m_btnUnitScenario = null;
        [SerializeField] private UIEventListener m_btnCollection = null;
        [SerializeField] private UIEventListener m_btnPilot = null;
        [SerializeField] private UIEventListener m_btnRareAwake = null;
        [SerializeField] private UIEventListener m_btnSell = null;
        [SerializeField] private UIEventListener m_btnEnfoce = null;
        [SerializeField] private UIEventListener m_btnList = null;
        [SerializeField] private UIEventListener m_btnSynthesization = null;

        /// <summary>
        /// Awake hides all eight marks; Setup sets only the reinforce, synthesis, sell, rare-awake
        /// and collection marks.
        /// </summary>
        [SerializeField] private GameObject m_markUnitScenario = null;
        [SerializeField] private GameObject m_markCollection = null;
        [SerializeField] private GameObject m_markPilot = null;
        [SerializeField] private GameObject m_markRareAwake = null;
        [SerializeField] private GameObject m_markSell = null;
        [SerializeField] private GameObject m_markEnfoce = null;
        [SerializeField] private GameObject m_markList = null;
        [SerializeField] private GameObject m_markSynthesization = null;

        // 静的アクセス用インスタンス
        private static UnitSubMenu m_instance = null;
        /// <summary>
        /// Points at the first UnitSubMenu to wake and is cleared in OnDestroy; the static Setup,
        /// Open, Close and OpenSwitch all go through it.
        /// </summary>
        public static UnitSubMenu Instance { get { return m_instance; } }
        public static bool IsInstance { get { return m_instance != null; } }

        /// <summary>
        /// Campaign entries searched by the reinforce and sell handlers; while it is null they pass
        /// a null campaign.
        /// </summary>
        SSvCampaignList[] m_campaignList;

        //--------------------------------------------

        //--------------------------------------------

        private void DisableBtn(UIEventListener tgt_)
        {
            // The button needs a BoxCollider, a UISprite and a direct child named
            // spr_message_selecting; a missing one throws before the sprites are grayed.
            tgt_.GetComponent<BoxCollider>().enabled = false;
            tgt_.transform.Find("spr_message_selecting").gameObject.SetActive(true);
            tgt_.GetComponent<UISprite>().color = Color.gray;

            // Only direct children are grayed, including the selecting label when it has a
            // UISprite.
            foreach (Transform child in tgt_.transform)
            {
                UISprite spr = child.GetComponent<UISprite>();
                if (spr != null)
                {
                    spr.color = Color.gray;
                }
            }
        }

        //--------------------------------------------

        //--------------------------------------------
        private void Awake()
        {
            // Later instances return here without binding handlers or hiding themselves.
            if (m_instance != null) { return; }
            m_instance = this;

            // Must follow the assignment above, because the static Close acts on m_instance.
            Close();

            m_instance.m_btnCollection.onClick = m_instance.OnClickBtnCollection;
            m_instance.m_btnUnitScenario.onClick = m_instance.OnClickBtnUnitScenario;
            m_instance.m_btnRareAwake.onClick = m_instance.OnClickBtnRareAwake;
            m_instance.m_btnPilot.onClick = m_instance.OnClickBtnPilot;
            m_instance.m_btnEnfoce.onClick = m_instance.OnClickBtnEnfoce;
            m_instance.m_btnSell.onClick = m_instance.OnClickBtnSell;
            m_instance.m_btnList.onClick = m_instance.OnClickBtnList;
            m_instance.m_btnSynthesization.onClick = m_instance.OnClickBtnSynthesization;

            m_markUnitScenario.gameObject.SetActive(false);
            m_markCollection.gameObject.SetActive(false);
            m_markPilot.gameObject.SetActive(false);
            m_markRareAwake.gameObject.SetActive(false);
            m_markSell.gameObject.SetActive(false);
            m_markEnfoce.gameObject.SetActive(false);
            m_markList.gameObject.SetActive(false);
            m_markSynthesization.gameObject.SetActive(false);

            // Unlike PrepareSubMenu, the tutorial disables all eight buttons, including the
            // belongings list.
            if (Tutorial.TutorialManager.IsTutorial == true)
            {
                m_instance.m_btnCollection.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnUnitScenario.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnRareAwake.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnPilot.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnEnfoce.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnSell.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnSynthesization.GetComponent<BoxCollider>().enabled = false;
                m_instance.m_btnList.GetComponent<BoxCollider>().enabled = false;
            }
        }

        private void Start()
        {
            // Each case uses the same scene name as the matching handler's moveName, so the button
            // for the screen already open is grayed. For example, in sell_items only the sell
            // button is disabled, and unknown names disable none.
            switch (SceneManager.CurrentScene.name)
            {
                case "card_collections":
                    DisableBtn(m_instance.m_btnCollection);
                    break;
                case "unit_quest":
                    DisableBtn(m_instance.m_btnUnitScenario);
                    break;
                case "evolve_menu":
                    DisableBtn(m_instance.m_btnRareAwake);
                    break;
                case "pilot_main_menu":
                    DisableBtn(m_instance.m_btnPilot);
                    break;
                case "unit_reinforcement":
                    DisableBtn(m_instance.m_btnEnfoce);
                    break;
                case "sell_items":
                    DisableBtn(m_instance.m_btnSell);
                    break;
                case "manage_synthesization":
                    DisableBtn(m_instance.m_btnSynthesization);
                    break;
                case "belongings":
                    DisableBtn(m_instance.m_btnList);
                    break;
                default:
                    break;
            }
        }

        private void OnDestroy()
        {
            // Resets the static field only for the registered instance, so a destroyed duplicate
            // cannot clear it.
            if (m_instance == this) { m_instance = null; }
        }

        public static void Setup(GameCommonMainMenuInfoResponse res_)
        {
            // Dereferences m_instance without a check, so it needs a registered instance.
            m_instance.SetType(SubMenuBase.MENU_TYPE.UNIT);

            // Three flags show their mark for any positive value, while tac_fg and album_fg must
            // equal 1. So sell_fg 2 shows the sell mark, but tac_fg 2 hides the rare-awake mark.
            m_instance.SetCampaignEnforce(res_.remodel_fg > 0);
            m_instance.SetCampaignSyn(res_.combine_fg > 0);
            m_instance.SetCampaignSell(res_.sell_fg > 0);
            m_instance.EvolveChanged(res_.tac_fg == 1);
            m_instance.CollectionNew(res_.album_fg == 1);
            
        }

        public static void Open()
        {
            if (m_instance == null) { return; }
            m_instance.gameObject.SetActive(true);
        }

        public static void Close()
        {
            if (m_instance == null) { return; }
            m_instance.gameObject.SetActive(false);
        }
        public static void OpenSwitch()
        {
            if (m_instance == null) { return; }
            // Toggles the panel's own active flag; calling it twice restores the original state.
            m_instance.gameObject.SetActive(!m_instance.gameObject.activeSelf);
        }

        /// <summary>
        /// Each setter below switches one mark object and keeps no other state.
        /// </summary>
        private void SetCampaignEnforce(bool isDisp_)
        {
            m_markEnfoce.SetActive(isDisp_);
        }
        private void SetCampaignSyn(bool isDisp_)
        {
            m_markSynthesization.SetActive(isDisp_);
        }
        private void SetCampaignSell(bool isDisp_)
        {
            m_markSell.SetActive(isDisp_);
        }
        /// <summary>
        /// Public, unlike the campaign setters, so code outside this class can update the
        /// rare-awake mark directly.
        /// </summary>
        public void EvolveChanged(bool flag)
        {
            m_markRareAwake.SetActive(flag);
        }

        public void CollectionNew(bool flag)
        {
            m_markCollection.SetActive(flag);
        }
        //--------------------------------------------
        #region button

        private void OnClickBtnCollection(GameObject go_)
        {
            const string moveName = "card_collections";
            // Every handler has the same shape: the log entry and scene change happen only if
            // CheckMoveScene accepts moveName.
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                Heaven.ToolLog.SetLogAction(LogActionDef.UNIT_MENU_COLLECTION);
                SceneManager.ReturnToScene(SceneManager.SceneList.CardCollections, SceneManager.Type.Object, true, 0.3F, true, true, false, true, null);
            }
        }
        private void OnClickBtnUnitScenario(GameObject go_)
        {
            const string moveName = "unit_quest";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                // Logs a raw number here, where the other handlers use LogActionDef constants.
                Heaven.ToolLog.SetLogAction(5022);
                SceneManager.ReturnToScene(SceneManager.SceneList.UnitQuest, SceneManager.Type.Object, true, 0.3F, true, true, false, true, null);
            }
        }

        private void OnClickBtnRareAwake(GameObject go_)
        {
            const string moveName = "evolve_menu";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                Heaven.ToolLog.SetLogAction(LogActionDef.UNIT_MENU_EVOLVE);
                SceneManager.ReturnToScene(SceneManager.SceneList.EvolveMenu, SceneManager.Type.Object, true, 0.3F, true, true, false, true, null);
            }
        }

        private void OnClickBtnPilot(GameObject go_)
        {
            const string moveName = "pilot_main_menu";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                Heaven.ToolLog.SetLogAction(LogActionDef.MYPAGE_PILOT);
                SceneManager.ReturnToScene(SceneManager.SceneList.PilotMainMenu, SceneManager.Type.Object, true, 0.3F, true, true, false, true, null);
            }
        }

        private void OnClickBtnEnfoce(GameObject go_)
        {
            const string moveName = "unit_reinforcement";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                Heaven.ToolLog.SetLogAction(LogActionDef.UNIT_MENU_REINFORCE);
                // Array.Find returns the first entry whose ctype is 9, or null when none matches.
                // The null check keeps a null array away from Array.Find, which would throw
                // ArgumentNullException.
                var campaign = (m_campaignList != null) ? Array.Find(m_campaignList, t => t.ctype == 9) : null;

                // The campaign pair is always passed, with a null value when nothing was found.
                SceneManager.ReturnToScene(SceneManager.SceneList.UnitReinforcement, SceneManager.Type.Object, true, 0.3F, true, true, false, true
                    , new System.Collections.Generic.KeyValuePair<string, object>[] { new System.Collections.Generic.KeyValuePair<string, object>("campaign", campaign) } );
            }
        }

        private void OnClickBtnSell(GameObject go_)
        {
            const string moveName = "sell_items";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                Heaven.ToolLog.SetLogAction(LogActionDef.UNIT_MENU_SELL);
                // Same lookup as the reinforce handler, but for ctype 10.
                var campaign = (m_campaignList != null) ? Array.Find(m_campaignList, t => t.ctype == 10) : null;
                SceneManager.ReturnToScene(SceneManager.SceneList.Sell, SceneManager.Type.Object, true, 0.3F, true, true, false, true
                    , new System.Collections.Generic.KeyValuePair<string, object>[] { new System.Collections.Generic.KeyValuePair<string, object>("campaign", campaign) });
            }
        }

        private void OnClickBtnSynthesization(GameObject go_)
        {
            const string moveName = "manage_synthesization";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                Heaven.ToolLog.SetLogAction(LogActionDef.UNIT_MENU_SYNTHESIZATION);
                SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization, SceneManager.Type.Object, true, 0.3F, true, true, false, true, null);
            }
        }

        private void OnClickBtnList(GameObject go_)
        {
            const string moveName = "belongings";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                Heaven.ToolLog.SetLogAction(LogActionDef.UNIT_MENU_BELONGINGS);
                // Forwards whatever pairs Launcher.Manager.TmpKeyValuePair holds; when it is null,
                // the belongings scene gets null like the other plain handlers.
                if (Manager.TmpKeyValuePair != null)
                {
                    SceneManager.ReturnToScene(SceneManager.SceneList.Belongings, SceneManager.Type.Object, true, 0.3F, true, true, false, true, Manager.TmpKeyValuePair);
                }
                else
                {
                    SceneManager.ReturnToScene(SceneManager.SceneList.Belongings, SceneManager.Type.Object, true, 0.3F, true, true, false, true, null);
                }
            }
        }

        #endregion    // button
    }
}
