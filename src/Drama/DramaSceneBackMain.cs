/*
 * Builds the drama backdrop: once SceneManager has an instance, it instantiates the back panel
 * prefab under GroupName, and it clears that UI group when destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Drama
{
    public class DramaSceneBackMain : MonoBehaviour
    {
        public static readonly string GroupName = "drama_scene_back";
        private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Drama/Prefab/panel_drama_back.prefab";

        private void Start()
        {
            StartCoroutine(BuildScene());
        }

        private void OnDestroy()
        {
            UIManager.ClearGroup(GroupName);
        }

        private IEnumerator BuildScene()
        {
            // Polls once per frame, so InstantiatePanel runs only after SceneManager.Instance
            // exists.
            while (SceneManager.Instance == null)
            {
                yield return null;
            }

            //パネル生成
            UIManager.InstantiatePanel(PrefabPath, GroupName);
        }
    }
}
