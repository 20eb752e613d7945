/*
 * Debug screen that lists the server's dramas and plays the one picked from the list. A small
 * state machine lives in m_proc.Func: the list request sent on awake leads to OnUpdateWaitTouch,
 * and a button click goes through OnUpdateBtnJudgement to OnUpdateWaitDramaDetailConnect. The
 * detail response either hands the story script to EpisodePlay or falls back to waiting for touch,
 * and ClearStoryPanel returns there after playback. Network callbacks check the current state
 * before acting, and m_isDisableONGUI hides the whole GUI while a detail loads, a story plays or
 * the title scene is entered.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace DramaDebug
{
    public class DramaDebugMain : SingletonBase<DramaDebugMain>
    {
        private const	float DBG_DRAMA_BTN_WIDTH = 640f;

        // ------ Prefabデータ ------
        private const string m_prefabStory		= "Assets/Design/MenuUI/MenuFlow/StorySystem/Prefab/panel_story.prefab";
        private const string m_prefabNameStory	= "panel_story";		// UIManagerに登録する際の名前
        private const string m_groupName		= "drama_debug";

        // ------ UIパーツ ------
        private GameObject m_obj_story_panel;
        /// <summary>
        /// Taken from the instantiated story panel and reused for as long as that panel exists.
        /// </summary>
        private EpisodePlayer m_ep_player;
        /// <summary>
        /// While true, OnGUI draws nothing at all, not even the title button.
        /// </summary>
        private bool m_isDisableONGUI;

        // ------ DBG用 ------
        struct DbgDramaDigest
        {
            public int drama_id;
            public string drama_name;

            public DbgDramaDigest(int id =-1, string name = "")
            {
                drama_id = id;
                drama_name = name;
            }

            public DbgDramaDigest(SSvDramaCheck res_drama)
            {
                drama_id = res_drama.id ;
                // Button label; for example, id 12 with title "Prologue" becomes "[12] Prologue".
                drama_name = "[" + res_drama.id.ToString() + "] " + res_drama.title;
            }
        }
        /// <summary>
        /// Stays null until a successful list response with a body arrives, and is kept sorted by
        /// ascending drama_id.
        /// </summary>
        private List<DbgDramaDigest> m_drama_list = null;


        private enum DBG_DRAMA_ENUM_BTN
        {
            NONE,
            REQ_DRAMA_DETAIL,
            RETURN_TITLE,
        };
        /// <summary>
        /// Set just before switching to OnUpdateBtnJudgement, which reads it to pick the next
        /// state.
        /// </summary>
        private DBG_DRAMA_ENUM_BTN m_btn_pressed;

        // ドラマ一覧API　DBG用コネクタ
        private GameDramaListConnector m_DramaConnector = new GameDramaListConnector();


        //===============================================
        //関数：MonoBehaviourコールバック
        //===============================================

        private Procedure m_proc = new Procedure();
        /// <summary>
        /// Vertical scroll offset of the list, changed both by the scroll view and by finger drags
        /// in OnDragMove.
        /// </summary>
        private Vector2 m_scrollPosition = Vector2.zero;

        /// <summary>
        /// callback_WaitRequestGameDramaList acts only while the state is OnUpdateWaitListConnect,
        /// and that state is set here right after the request is sent.
        /// </summary>
        protected override void OnSingletonAwake()
        {
            //ドラマの作品一覧リクエスト  最初の1回だけ
            m_DramaConnector.RequestGameDramaList(callback_WaitRequestGameDramaList);

            //Procedure遷移
            m_proc.Func = OnUpdateWaitListConnect;

            FingerGestures.OnFingerDragMove += OnDragMove;
        }

        protected override void OnSingletonDestroy()
        {
            // Aborting an open request keeps its callback from arriving after this object is gone.
            if (m_DramaConnector != null && m_DramaConnector.IsConnecting)
            {
                m_DramaConnector.Abort();
            }

            // OnGUI checks m_proc for null before drawing the list section.
            m_proc = null;
        }

        private void Update()
        {
            m_proc.Execute();
        }


        //ドラマ一覧を表示
        private void OnGUI()
        {
            if( m_isDisableONGUI )
            {
                return;
            }

            // ------------👇 非表示時にスレッド動作するGUI ------------
            GUILayout.BeginVertical(DebugMenu.DebugGUIStyle.BoxStyle("blue"));
            DebugMenu.DebugGUIStyle.LabelLarge("ドラマデバッグ", DBG_DRAMA_BTN_WIDTH);
            GUILayout.EndVertical();


            // タイトル戻りボタン
            if (GUI.Button(new Rect(Screen.width - 130, 0, 120, 40), "タイトルに戻る", DebugMenu.DebugGUIStyle.BoxStyle("red")))
            {
                // The button is anchored top-right, so on a 1280-wide screen the 120x40 rectangle
                // starts at x 1150; a press takes effect only while idle.
                SendMessageBack();
            }

            // ------------👆 非表示時にスレッド動作するGUI ------------


            // ------------👇 アセットバンドル読み込み完了時のみGUI ------------
            if (AssetBundleManager.IsDone == false)
            {
                // Everything below needs the asset bundles, so only the header and the title
                // button show until AssetBundleManager reports done.
                return;
            }
            // ------------ 👆アセットバンドル読み込み完了時のみGUI  ------------



            // ゲーム機能関係がスレッド中だったら、リスト表示させない
            if (m_proc != null)
            {
                GUILayout.BeginHorizontal(DebugMenu.DebugGUIStyle.BoxStyle("gray"));

                // 左の余白
                GUILayout.BeginHorizontal();
                DebugMenu.DebugGUIStyle.LabelLarge("", 50);
                GUILayout.EndHorizontal();

                // スクロールビュー
                GUILayout.BeginHorizontal();
                m_scrollPosition = GUILayout.BeginScrollView(m_scrollPosition, GUILayout.Width(Screen.width * 0.9f), GUILayout.Height(Screen.height * 0.9f));

                // Buttons appear only while waiting for touch and only when the list has entries,
                // so they vanish as soon as a request is under way.
                if ((m_proc.Func != null) && (m_drama_list != null) && 
                    (m_proc.Func == OnUpdateWaitTouch) && (m_drama_list.Count > 0) )
                {
                    for (int i = 0; i < m_drama_list.Count; i++)
                    {
                        GUILayout.BeginVertical(DebugMenu.DebugGUIStyle.BoxStyle("gray"));
                        // The state is tested again because an earlier button in this same loop
                        // may already have changed it, which keeps one GUI pass from sending two
                        // requests.
                        if (DebugMenu.DebugGUIStyle.Button(m_drama_list[i].drama_name, DBG_DRAMA_BTN_WIDTH, 30f) && m_proc.Func == OnUpdateWaitTouch)
                        {
                            m_DramaConnector.RequestGameDramaBase(m_drama_list[i].drama_id, callback_WaitRequestGameDramaBase);	// ドラマの基礎情報取得
                            m_btn_pressed = DBG_DRAMA_ENUM_BTN.REQ_DRAMA_DETAIL;	// ドラマ詳細の取得
                            m_proc.Func = OnUpdateBtnJudgement;
                        }
                        GUILayout.EndVertical();
                    }
                }

                GUILayout.EndScrollView();

                GUILayout.EndHorizontal();


                // 右の余白
                GUILayout.BeginHorizontal();
                DebugMenu.DebugGUIStyle.LabelLarge("", 50);
                GUILayout.EndHorizontal();

                GUILayout.EndHorizontal();
            }



        }

        private void SendMessageBack()
        {
            // Presses made during list loading, detail loading or playback are ignored.
            if (m_proc.Func == OnUpdateWaitTouch)
            {
                m_btn_pressed = DBG_DRAMA_ENUM_BTN.RETURN_TITLE;
                m_proc.Func = OnUpdateBtnJudgement;
            }
        }

        private void OnUpdateWaitListConnect()
        {
        }


        private void OnUpdateWaitTouch()
        {
        }

        private void OnUpdateWaitDramaDetailConnect()
        {
        }


        /// <summary>
        /// storyスクリプトからストーリー再生
        /// </summary>
        /// <param name="episode_scr"></param>
        private void EpisodePlay(string episode_scr)
        {
            // Only an exactly empty script takes the fallback branch, which re-enables the GUI and
            // returns to waiting for touch.
            if (string.Empty != episode_scr)
            {
                GameObject obj = UIManager.GetUIObject(m_prefabNameStory);		// これが必要なのは、プログラムから見て使いまわしのように見えるから
                // If a panel is already registered under m_prefabNameStory, nothing new is
                // created, though the state still moves to OnUpdateWaitEpisodePlay.
                if (obj == null)
                {
                    UIManager.BeginGroup(m_groupName);

                    // The panel and its EpisodePlayer are created once and cached. After
                    // ClearStoryPanel destroys the panel, Unity's overloaded equality makes this
                    // field compare equal to null, so a fresh panel is built next time.
                    if (m_obj_story_panel == null)
                    {
                        m_obj_story_panel = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabStory));
                        m_ep_player = m_obj_story_panel.GetComponent<EpisodePlayer>();
                    }
                    if (m_obj_story_panel != null)
                    {
                        // The episode starts once loading completes; ClearStoryPanel is passed as
                        // the further callback, which tears the panel down and goes back to the
                        // list.
                        m_ep_player.LoadDramaAndDownload(episode_scr, () =>
                        {
                            m_ep_player.StartEpisode(true);
                        }, ClearStoryPanel);
                    }

                    UIManager.EndGroup();
                }

                m_proc.Func = OnUpdateWaitEpisodePlay;
            }
            else
            {
                m_isDisableONGUI = false;
                m_proc.Func = OnUpdateWaitTouch;
            }
        }

        private void OnUpdateWaitEpisodePlay()
        {

        }

        /// <summary>
        /// Releases the player's data, destroys the panel, frees unreferenced assets, and then
        /// restores the list GUI and the idle state.
        /// </summary>
        private void ClearStoryPanel()
        {
            if (m_ep_player != null)
            {
                m_ep_player.Unload();
            }

            if (m_obj_story_panel != null)
            {
                GameObject.Destroy(m_obj_story_panel);
            }

            Resources.UnloadUnusedAssets();

            m_isDisableONGUI = false;

            m_proc.Func = OnUpdateWaitTouch;
        }


        /// <summary>
        /// Makes one decision per button press. Returning to the title hides the GUI for good and
        /// clears the state, a detail request hides the GUI while its response is awaited, and
        /// anything else returns to idle.
        /// </summary>
        private void OnUpdateBtnJudgement()
        {
            if (m_btn_pressed == DBG_DRAMA_ENUM_BTN.RETURN_TITLE)
            {
                m_isDisableONGUI = true;
                SceneManager.ReturnToScene(SceneManager.SceneList.Title, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
                m_proc.Func = null;
            }
            else if (m_btn_pressed == DBG_DRAMA_ENUM_BTN.REQ_DRAMA_DETAIL)
            {
                m_isDisableONGUI = true;
                m_proc.Func = OnUpdateWaitDramaDetailConnect;
            }
            else
            {
                m_isDisableONGUI = false;
                m_proc.Func = OnUpdateWaitTouch;
            }
        }


        private void OnDragMove(int id, Vector2 pos, Vector2 delta)
        {
            // Zeroing x limits drags to vertical scrolling; the raw delta is added, so a 30-pixel
            // drag moves the offset by 30.
            delta.x = 0.0f;
            m_scrollPosition += delta;
        }


        // ドラマ一覧取得
        void callback_WaitRequestGameDramaList(bool success)
        {
            // Responses that arrive in any state other than OnUpdateWaitListConnect are dropped.
            if (m_proc.Func == OnUpdateWaitListConnect)
            {
                if (success)
                {
                    if (m_DramaConnector.m_resGameDramaList != null)
                    {
                        m_drama_list = new List<DbgDramaDigest>();
                        if (m_DramaConnector.m_resGameDramaList.drama_list != null)
                        {
                            foreach (var res_drama in m_DramaConnector.m_resGameDramaList.drama_list)
                            {
                                if (res_drama != null)
                                {
                                    m_drama_list.Add(new DbgDramaDigest(res_drama));
                                }

                                if (m_drama_list.Count > 1)
                                {
                                    // Sorted ascending by id with a subtracting comparer, so ids
                                    // 9, 2, 5 end up as 2, 5, 9; the sort runs again after every
                                    // added entry.
                                    m_drama_list.Sort((x, y) =>
                                    {   // IDの昇順ソート
                                        return (x.drama_id - y.drama_id);
                                    });
                                }
                            }
                        }
                    }
                    else
                    {
                        m_proc.Func = OnUpdateWaitTouch;
                    }
                }
                else
                {
                
                }
                // Success or not, the screen goes idle; after a failure the list stays null and no
                // buttons are drawn.
                m_proc.Func = OnUpdateWaitTouch;
            }
        }


        // ドラマ詳細取得　成功したら、EpisodePlayerにシナリオを伝達
        void callback_WaitRequestGameDramaBase(bool success)
        {
            // Only a response awaited in OnUpdateWaitDramaDetailConnect is used, and one that
            // arrives in another state is dropped.
            if (m_proc.Func == OnUpdateWaitDramaDetailConnect)
            {
                if (success)
                {
                    if (m_DramaConnector.m_resGameDramaBase != null)
                    {
                        EpisodePlay(m_DramaConnector.m_resGameDramaBase.story);
                    }
                    else
                    {
                        // Any failure re-enables the GUI and returns to the list.
                        m_isDisableONGUI = false;
                        m_proc.Func = OnUpdateWaitTouch;
                    }
                }
                else
                {
                    m_isDisableONGUI = false;
                    m_proc.Func = OnUpdateWaitTouch;
                }
            }
        }


    }
}
