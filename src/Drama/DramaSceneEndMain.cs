/*
 * Ends a drama scene. On Start it reads the drama type from the current scene arguments, removes
 * the drama keys and unlocks the back key; Update then runs the chosen action once. For
 * QUEST_DRAMA_ONLY that action returns to the scene stored under next_scene, or to MyPage if there
 * is none. Destroying this object removes the additive back scene loaded under
 * DramaSceneBackMain.GroupName.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Drama
{
    public class DramaSceneEndMain : MonoBehaviour
    {
        DramaSceneMain.DramaType drama_type;
        /// <summary>
        /// Set only for QUEST_DRAMA_ONLY, and cleared after one run so Update stops invoking it.
        /// </summary>
        private System.Action proc;

        public DramaSceneEndMain()
        {
        }

        void Start()
        {
            if (SceneManager.CurrentScene.args != null)
            {
                object drama_type_object = null;
                if (SceneManager.CurrentScene.args.ContainsKey("drama_scene_type"))
                {
                    if (SceneManager.CurrentScene.args.TryGetValue("drama_scene_type", out drama_type_object))
                    {
                        // The stored value must be a boxed DramaType, or this unboxing cast
                        // throws.
                        drama_type = (DramaSceneMain.DramaType)drama_type_object;

                        Debug.Log(drama_type.ToString());
                        switch (drama_type)
                        {
                            case DramaSceneMain.DramaType.QUEST_DRAMA_ONLY:
                                proc = ReturnScene;
                                break;
                            default:
                                break;
                        }
                    }
                    // Removed here, before ReturnScene runs on a later Update, so the forwarded
                    // arguments no longer carry the drama type; drama_list is removed the same way
                    // below.
                    SceneManager.CurrentScene.args.Remove("drama_scene_type");
                }

                if (SceneManager.CurrentScene.args.ContainsKey("drama_list"))
                {
                    SceneManager.CurrentScene.args.Remove("drama_list");
                }

            }
            //back key lock解除
            StaticManager.BackKeyLock = false;
        }

        void Update()
        {
            if (proc != null)
            {
                proc.Invoke();
            }
        }
        void OnDestroy()
        {
            SceneManager.RemoveScene(DramaSceneBackMain.GroupName);
        }

        private void ReturnScene()
        {
            object next_scene_object = null;
            if (SceneManager.CurrentScene.args.ContainsKey("next_scene") && SceneManager.CurrentScene.args.TryGetValue("next_scene", out next_scene_object))
            {
                var next_scene = (SceneManager.SceneList)next_scene_object;
                SceneManager.ReturnToScene(next_scene, SceneManager.Type.Object, true, 0.3f, true, true, false, true, SceneManager.CurrentScene.args.ToArray());
                proc = null;
                return;
            }

            //back key lock解除
            StaticManager.BackKeyLock = false;
            // With no next_scene, the fallback goes to MyPage and passes no arguments.
            SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
            proc = null;
            return;
        }
    }
}
