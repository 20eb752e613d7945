/*
 * Starts a drama scene from the current scene arguments. For QUEST_DRAMA_ONLY it loads the back
 * scene additively under DramaSceneBackMain.GroupName and schedules a one-shot transition that
 * runs on its first Update. That transition goes to UnitQuestPlayer when a drama_list argument
 * exists, otherwise to next_scene, otherwise to MyPage. Other drama types set no action, so no
 * transition happens.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Drama
{
    public partial class DramaSceneMain : MonoBehaviour
    {
        /// <summary>
        /// Read from the drama_scene_type argument; QUEST_DRAMA_ONLY is its only member.
        /// </summary>
        public enum DramaType
        {
            QUEST_DRAMA_ONLY,
        }

        public const string Group = "Drama";
        public const string DramaPanelPrefabPath = "Assets/Design/MenuUI/MenuFlow/Drama/panel_drama.prefab";

        private DramaType drama_type;
        /// <summary>
        /// One-shot action run by Update; null means nothing is pending.
        /// </summary>
        private System.Action proc;
        /// <summary>
        /// 開始処理
        /// </summary>
        void Start()
        {
            if (SceneManager.CurrentScene.args != null)
            {
                object drama_type_object = null;
                if (SceneManager.CurrentScene.args.ContainsKey("drama_scene_type") && SceneManager.CurrentScene.args.TryGetValue("drama_scene_type", out drama_type_object))
                {
                    drama_type = (DramaType)drama_type_object;

                    Debug.Log(drama_type.ToString());
                    switch (drama_type)
                    {
                        case DramaType.QUEST_DRAMA_ONLY:
                            // The transition is deferred to Update rather than run inside Start.
                            proc = ChengeUnitQuesPlayer;
                            SceneManager.LoadAdditive(DramaSceneBackMain.GroupName);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        void Update()
        {
            if (proc != null)
            {
                proc.Invoke();
            }
        }

        /// <summary>
        /// シーン遷移
        /// </summary>
        private void ChengeUnitQuesPlayer()
        {
            if (SceneManager.CurrentScene.args.ContainsKey("drama_list"))
            {
                // Adds a drama_scene flag set to true, then forwards every current argument,
                // drama_list included, to UnitQuestPlayer.
                SceneManager.CurrentScene.args.Add("drama_scene", true);
                SceneManager.ReturnToScene(SceneManager.SceneList.UnitQuestPlayer, SceneManager.Type.Object, true, 0.3f, true, true, false, true, SceneManager.CurrentScene.args.ToArray());
            }
            else
            {
                ReturnScene();
            }
            // Cleared after either branch so the transition fires only once; ReturnScene itself
            // leaves proc untouched.
            proc = null;
            return;

        }

        private void ReturnScene()
        {
            object next_scene_object = null;
            if (SceneManager.CurrentScene.args.ContainsKey("next_scene") && SceneManager.CurrentScene.args.TryGetValue("next_scene", out next_scene_object))
            {
                var next_scene = (SceneManager.SceneList)next_scene_object;
                SceneManager.ReturnToScene(next_scene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, SceneManager.CurrentScene.args.ToArray());
                return;
            }

            //back key lock解除
            StaticManager.BackKeyLock = false;
            // Only this fallback clears the back key lock, and it passes no arguments.
            SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
        }
    }
}
