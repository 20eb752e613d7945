/*
 * Builds the "prepare" launcher sub-menu, a panel of five buttons that each lead to a formation or
 * party screen. The first instance to wake registers itself in a static field, hides its own
 * GameObject, hooks each button's onClick and hides every mark. Start then grays out the buttons
 * for the scene that is already current. The static Setup, Open, Close and OpenSwitch calls act on
 * that registered instance, so they only work between its Awake and OnDestroy. Each click handler
 * asks Launcher.Manager.CheckMoveScene before calling SceneManager.ReturnToScene with its
 * arguments.
 */
namespace Launcher
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class PrepareSubMenu : SubMenuBase
    {
        // UI オブジェクト
        [SerializeField] private UIEventListener m_btnArenaAtk = null;
        [SerializeField] private UIEventListener m_btnArenaDef = null;
        [SerializeField] private UIEventListener m_btnNormal = null;
        [SerializeField] private UIEventListener m_btnMulti = null;
        [SerializeField] private UIEventListener m_btnVs = null;

        /// <summary>
        /// Awake hides these mark objects, and nothing in this class shows them again.
        /// </summary>
        [SerializeField] private GameObject m_markArenaAtk = null;
        [SerializeField] private GameObject m_markArenaDef = null;
        [SerializeField] private GameObject m_markNormal = null;
        [SerializeField] private GameObject m_markMulti = null;
        [SerializeField] private GameObject m_markVs = null;

        //--------------------------------------------

        // 静的アクセス用インスタンス
        private static PrepareSubMenu m_instance = null;
        /// <summary>
        /// Holds the first PrepareSubMenu to wake. It stays null until then and is reset in
        /// OnDestroy, so static callers read null before the menu exists and after it is destroyed.
        /// </summary>
        public static PrepareSubMenu Instance { get { return m_instance; } }
        public static bool IsInstance { get { return m_instance != null; } }


        //--------------------------------------------
        //--------------------------------------------

        private void DisableBtn(UIEventListener tgt_)
        {
            // Grays out a button and makes it unclickable. The button needs a BoxCollider, a
            // UISprite and a direct child named spr_message_selecting; if any is missing, the
            // chain below throws a NullReferenceException before the graying finishes.
            tgt_.GetComponent<BoxCollider>().enabled = false;
            // Transform.Find with a plain name only looks at direct children. The selecting label
            // is switched on before the loop, so it is grayed too when it carries a UISprite.
            tgt_.transform.Find("spr_message_selecting").gameObject.SetActive(true);

            tgt_.GetComponent<UISprite>().color = Color.gray;

            // Iterating a Transform visits only direct children, so grandchild sprites keep their
            // color; children without a UISprite are skipped.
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
            // A second PrepareSubMenu returns here with its buttons unbound and its panel as it
            // was, while the static field keeps pointing at the first.
            if (m_instance != null) { return; }
            m_instance = this;

            // Close is static and acts on m_instance, so the assignment above must come first; if
            // swapped, Close would see null and leave the panel as it is.
            Close();

            // Handlers are bound in code, so clicks do nothing on an instance that returned early
            // above.
            m_instance.m_btnArenaAtk.onClick = m_instance.OnClickBtnArenaAtk;
            m_instance.m_btnArenaDef.onClick = m_instance.OnClickBtnArenaDef;
            m_instance.m_btnNormal.onClick = m_instance.OnClickBtnNormal;
            m_instance.m_btnMulti.onClick = m_instance.OnClickBtnMulti;
            m_instance.m_btnVs.onClick = m_instance.OnClickBtnVs;

            m_markArenaAtk.gameObject.SetActive(false);
            m_markArenaDef.gameObject.SetActive(false);
            m_markNormal.gameObject.SetActive(false);
            m_markMulti.gameObject.SetActive(false);
            m_markVs.gameObject.SetActive(false);

            // In the tutorial only the arena attack button loses its collider; the other four stay
            // clickable unless Start disables them.
            if(Tutorial.TutorialManager.IsTutorial == true)
            {
                m_instance.m_btnArenaAtk.GetComponent<BoxCollider>().enabled = false;
            }
        }

        //--------------------------------------------

        private void Start()
        {
            // Grays the buttons for the scene that is already open, matched by scene name.
            // pvp_formation disables both arena buttons, user_party_window the normal button and
            // multi_formation the multi button; any other name leaves all five active. It works on
            // m_instance, not on this.
            switch (SceneManager.CurrentScene.name)
            {
                case "pvp_formation":
                    DisableBtn(m_instance.m_btnArenaAtk);
                    DisableBtn(m_instance.m_btnArenaDef);
                    break;
                case "user_party_window":
                    DisableBtn(m_instance.m_btnNormal);
                    break;
                case "multi_formation":
                    DisableBtn(m_instance.m_btnMulti);
                    break;
                default:
                    break;
            }
        }

        private void OnDestroy()
        {
            // Clears the static field only when it points at this object, so destroying an ignored
            // duplicate leaves the registered menu reachable.
            if (m_instance == this) { m_instance = null; }
        }

        public static void Setup(GameCommonMainMenuInfoResponse res_)
        {
            // Ignores res_ and only tags the menu as PREPARE. Unlike Open and Close it has no null
            // check, so it must run while an instance is registered.
            m_instance.SetType(SubMenuBase.MENU_TYPE.PREPARE);
        }

        public static void Open()
        {
            // Open, Close and OpenSwitch do nothing when no instance is registered.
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
            // Flips activeSelf: an active panel is hidden and a hidden one is shown.
            m_instance.gameObject.SetActive(!m_instance.gameObject.activeSelf);
        }

        //--------------------------------------------

        #region button

        private void OnClickBtnArenaAtk(GameObject go_)
        {
            const string moveName = "pvp_formation";
            // ReturnToScene runs only when CheckMoveScene accepts the target name; otherwise the
            // click has no effect.
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                // Scene arguments go as name/object pairs. The (long)0 casts box longs, and
                // unboxing one of them as int would throw InvalidCastException. Here type is 1 and
                // battle_type is ARENA_PLAYER.
                SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3F, true, true, false, true, new KeyValuePair<string, object>("type", (object)1), new KeyValuePair<string, object>("user_id", (object)0), new KeyValuePair<string, object>("enemy_name", (object)string.Empty), new KeyValuePair<string, object>("battle_type", PvpFormationMain.BATTLE_TYPE.ARENA_PLAYER), new KeyValuePair<string, object>("wins", (object)0), new KeyValuePair<string, object>("bonus_until", (object)(long)0), new KeyValuePair<string, object>("is_revenge", (object)false), new KeyValuePair<string, object>("log_id", (object)(long)0), new KeyValuePair<string, object>("ep", (object)0), new KeyValuePair<string, object>("ep_max", (object)0), new KeyValuePair<string, object>("nxt_ep_time", (object)(long)0), new KeyValuePair<string, object>("max_ep_time", (object)(long)0), new KeyValuePair<string, object>("send_time", (object)(long)0), new KeyValuePair<string, object>("from_launcher", (object)true));
            }
        }

        private void OnClickBtnArenaDef(GameObject go_)
        {
            const string moveName = "pvp_formation";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                // Differs from the attack handler by passing type 2 and leaving out battle_type,
                // wins, bonus_until and log_id.
                SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3F, true, true, false, true, new KeyValuePair<string, object>("type", (object)2), new KeyValuePair<string, object>("user_id", (object)0), new KeyValuePair<string, object>("enemy_name", (object)string.Empty), new KeyValuePair<string, object>("is_revenge", (object)false), new KeyValuePair<string, object>("ep", (object)0), new KeyValuePair<string, object>("ep_max", (object)0), new KeyValuePair<string, object>("nxt_ep_time", (object)(long)0), new KeyValuePair<string, object>("max_ep_time", (object)(long)0), new KeyValuePair<string, object>("send_time", (object)(long)0), new KeyValuePair<string, object>("from_launcher", (object)true));
            }
        }

        private void OnClickBtnNormal(GameObject go_)
        {
            const string moveName = "user_party_window";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                // The log call runs before the scene change, and only when the move is accepted.
                Heaven.ToolLog.SetLogAction(9001);
                // Passes null for the extra arguments and true as the third argument, where the
                // pvp_formation handlers pass false.
                SceneManager.ReturnToScene(SceneManager.SceneList.UserPartyWindow, SceneManager.Type.Object, true, 0.3F, true, true, false, true, null);
            }
        }

        private void OnClickBtnMulti(GameObject go_)
        {
            const string moveName = "pvp_formation";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                // Same arguments as the arena attack handler except user_id, taken from
                // PlayerContext.userID, and battle_type MULTI.
                SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3F, true, true, false, true, new KeyValuePair<string, object>("type", (object)1), new KeyValuePair<string, object>("user_id", (object)PlayerContext.userID), new KeyValuePair<string, object>("enemy_name", (object)string.Empty), new KeyValuePair<string, object>("battle_type", (object)PvpFormationMain.BATTLE_TYPE.MULTI), new KeyValuePair<string, object>("wins", (object)0), new KeyValuePair<string, object>("bonus_until", (object)(long)0), new KeyValuePair<string, object>("is_revenge", (object)false), new KeyValuePair<string, object>("log_id", (object)(long)0), new KeyValuePair<string, object>("ep", (object)0), new KeyValuePair<string, object>("ep_max", (object)0), new KeyValuePair<string, object>("nxt_ep_time", (object)(long)0), new KeyValuePair<string, object>("max_ep_time", (object)(long)0), new KeyValuePair<string, object>("send_time", (object)(long)0), new KeyValuePair<string, object>("from_launcher", (object)true));
            }
        }

        private void OnClickBtnVs(GameObject go_)
        {
            const string moveName = "pvp_formation";
            if (Launcher.Manager.CheckMoveScene(moveName))
            {
                // Same as the multi handler but with user_id 0 and battle_type QUEST_VS.
                SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object, false, 0.3F, true, true, false, true, new KeyValuePair<string, object>("type", (object)1), new KeyValuePair<string, object>("user_id", (object)0), new KeyValuePair<string, object>("enemy_name", (object)string.Empty), new KeyValuePair<string, object>("battle_type", (object)PvpFormationMain.BATTLE_TYPE.QUEST_VS), new KeyValuePair<string, object>("wins", (object)0), new KeyValuePair<string, object>("bonus_until", (object)(long)0), new KeyValuePair<string, object>("is_revenge", (object)false), new KeyValuePair<string, object>("log_id", (object)(long)0), new KeyValuePair<string, object>("ep", (object)0), new KeyValuePair<string, object>("ep_max", (object)0), new KeyValuePair<string, object>("nxt_ep_time", (object)(long)0), new KeyValuePair<string, object>("max_ep_time", (object)(long)0), new KeyValuePair<string, object>("send_time", (object)(long)0), new KeyValuePair<string, object>("from_launcher", (object)true));
            }
        }
        #endregion    // button
    }
}
