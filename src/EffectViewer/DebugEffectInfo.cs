/*
 * Tracks one debug effect: its prefab, an optional locator, and the spawned instance. Exec spawns
 * through EffectParamManager at the locator or at a fallback grid point. Update, called
 * repeatedly, notices when the instance is gone. It restarts looping effects and marks one-shot
 * effects as stopped. Stop and Clear destroy the instance, and Clear also drops the configuration.
 */
using System;
using UnityEngine;

namespace EffectViewer
{
    /// <summary>
    /// エフェクトプレハブ
    /// </summary>
    public class DebugEffectInfo
    {
        /// <summary>
        /// エフェクトのタイプ
        /// </summary>
        public DebugEffectType effectType;
        /// <summary>
        /// エフェクトのプレハブ
        /// </summary>
        public GameObject effectPrefab;
        /// <summary>
        /// エフェクトロケーター
        /// </summary>
        public Transform effectLocator;
        /// <summary>
        /// キャラ名
        /// </summary>
        public string charaName = string.Empty;
        /// <summary>
        /// エフェクトの生成先
        /// </summary>
        public GameObject effectInstance;
        /// <summary>
        /// 再生イベント起動フラグ
        /// </summary>
        public bool execOnEvent = false;
        /// <summary>
        /// ループフラグ
        /// </summary>
        public bool loop;
        /// <summary>
        /// 再生フラグ
        /// </summary>
        public bool isPlaying;

        public DebugEffectInfo() { }

        /// <summary>
        /// Copies the setup but not effectInstance or isPlaying, so the copy starts stopped.
        /// </summary>
        public DebugEffectInfo(DebugEffectInfo defaultInfo)
        {
            effectType = defaultInfo.effectType;
            effectPrefab = defaultInfo.effectPrefab;
            effectLocator = defaultInfo.effectLocator;
            charaName = defaultInfo.charaName;
            execOnEvent = defaultInfo.execOnEvent;
            loop = defaultInfo.loop;
        }

        /// <summary>
        /// エフェクトのタイトルを取得
        /// </summary>
        public string Title
        {
            get
            {
                // Keeps the first four characters, for example "abcd12" becomes "abcd".
                // String.Remove(4) throws unless charaName is longer than four characters.
                return charaName.IsNullOrEmpty() ? string.Empty : charaName.Remove(4);
            }
        }

        /// <summary>
        /// エフェクトプレハブ名を取得
        /// </summary>
        public string PrefabName
        {
            get
            {
                string prefabName = effectPrefab != null ? effectPrefab.name : string.Empty;

                if (effectType == DebugEffectType.CharaOriginal)
                {
                    // Strips the "name_" prefix, for example "abcd_hit" with charaName "abcd"
                    // becomes "hit". Replace removes every occurrence, not only the leading one.
                    prefabName = prefabName.Replace(charaName + "_", string.Empty);
                }

                return prefabName;
            }
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public void Update()
        {
            // A finished or destroyed instance compares equal to null in Unity, which is what
            // triggers the restart or the stop.
            if (isPlaying && effectInstance == null)
            {
                if (loop)
                {
                    Exec();
                }
                else
                {
                    isPlaying = false;
                }
            }
        }

        /// <summary>
        /// 実行
        /// </summary>
        public void Exec()
        {
            // Stopping first keeps at most one instance alive per info.
            Stop();

            // The fallback GridToPosition(1, 2) gives (1 + 1.5 - 1, 0, 3.5 - 2) = (1.5, 0, 1.5).
            Vector3 position = effectLocator != null ? effectLocator.position : GridToPosition(1, 2);
            effectInstance = EffectParamManager.InstantiateAndExec(effectPrefab, position, effectLocator, null, !loop);
            isPlaying = true;
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            if (effectInstance != null)
            {
                UnityEngine.Object.Destroy(effectInstance);
            }
            // Clearing isPlaying keeps Update from re-executing a looping effect after an explicit
            // stop.
            isPlaying = false;
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            // effectType, loop and execOnEvent are kept.
            Stop();
            effectPrefab = null;
            effectLocator = null;
            charaName = string.Empty;
        }

        /// <summary>
        /// Each gridX step adds 1.5 to x. Each gridY step subtracts 0.5 from x and 1.0 from z. For
        /// example, (0, 0) maps to (1, 0, 3.5).
        /// </summary>
        public static Vector3 GridToPosition(int gridX, int gridY)
        {
            Vector3 position = new Vector3(1.0f + gridX * 1.5f - gridY * 0.5f,
                                0.0f,
                                3.5f - gridY * 1.0f);
            return position;
        }
    }
}
