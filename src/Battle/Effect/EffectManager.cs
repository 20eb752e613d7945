/*
 * Pools effect instances per prefab behind a singleton and exposes static entry points that fall
 * back to plain instantiation or destruction when no singleton instance exists. A path is first
 * resolved through pathToPrefab to a loaded prefab, and that prefab keys an EffectPool in
 * prefabCache. TakeInternal creates a pool of size 1 when one is missing, takes an instance and
 * reparents it under the active global root. ReleaseInternal hands an instance back to the pool
 * found through its BasePrefab, or destroys it when no pool matches. OnSingletonAwake must build
 * both roots before any pool is made, because each new pool's holder object is parented to
 * nonActiveEffectRoot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Battle.Effect
{
    /// <summary>
    /// <para>エフェクト情報クラス.</para>
    /// <para> エフェクトの描画タイミングやエフェクトデータなど、描画に必要な情報を<br/>
    /// 保持しています.</para>
    /// </summary>
    public class EffectManager : SingletonBase<EffectManager>
    {
        /// <summary>
        /// Lazily filled by the myTransform and myGameObject getters so the component lookups
        /// happen once.
        /// </summary>
        private Transform cachedTransform;
        private GameObject cachedGameObject;
        private const string DebugEffectInfoPrefabPath = "Assets/Resources/Prefabs/Debug/debug_battle_effect_info.prefab";
        private const string DebugInfoUIGroupName = "battle_debug";
        /// <summary>
        /// Inactive parent for every pool's holder object; created in OnSingletonAwake and
        /// destroyed in OnSingletonDestroy.
        /// </summary>
        private Transform nonActiveEffectRoot;
        /// <summary>
        /// Active parent that taken effects are moved under; exposed through GlobalRoot.
        /// </summary>
        private Transform activeEffectGlobalRoot;
        /// <summary>
        /// Holds only paths whose load succeeded, so each such path goes through ResourceLoader
        /// once; a failed load is not stored and is tried again on the next call with that path.
        /// </summary>
        Dictionary<string, GameObject> pathToPrefab = new Dictionary<string, GameObject>();
        /// <summary>
        /// Keyed by the prefab reference itself, so a prefab reached by path and the same prefab
        /// passed directly share one pool.
        /// </summary>
        Dictionary<GameObject, EffectPool> prefabCache = new Dictionary<GameObject, EffectPool>();

        /// <summary>
        /// 自身のTransform.
        /// </summary>
        Transform myTransform
        {
            get
            {
                if( cachedTransform == null ) cachedTransform = transform;
                return cachedTransform;
            }
        }

        /// <summary>
        /// 自身のGameObject
        /// </summary>
        GameObject myGameObject
        {
            get
            {
                if( cachedGameObject == null ) cachedGameObject = gameObject;
                return cachedGameObject;
            }
        }

        /// <summary>
        /// エフェクト描画を担うグローバルルート
        /// </summary>
        public static Transform GlobalRoot
        {
            get
            {
                // Yields null without an instance; PutIntoEffectGlobal then calls SetParent(null),
                // which in Unity moves the child to the scene root.
                return (SingletonBase<EffectManager>.Instance != null) ? SingletonBase<EffectManager>.Instance.activeEffectGlobalRoot : null;
            }
        }

        /// <summary>
        /// キャラの子オブジェクトになっているエフェクトをグローバル管理にする
        /// </summary>
        /// <param name="childEffect">グローバル管理にするエフェクト</param>
        /// <param name="worldPositionStays">親が変わった時に、ワールド空間位置、回転、スケールを維持するかどうか</param>
        public static void PutIntoEffectGlobal( EffectParam childEffect, bool worldPositionStays = false )
        {
            // The worldPositionStays argument is forwarded to the Transform overload.
            if( childEffect != null ) PutIntoEffectGlobal( childEffect.myTransform, worldPositionStays );
        }

        public static void PutIntoEffectGlobal( GameObject childObject, bool worldPositionStays = false )
        {
            // Null objects are skipped here; the Transform overload does the reparenting.
            if( childObject != null ) PutIntoEffectGlobal( childObject.transform, worldPositionStays );
        }

        public static void PutIntoEffectGlobal( Transform childTransform, bool worldPositionStays = false )
        {
            // With worldPositionStays false, the child keeps its local position, rotation and
            // scale, now taken relative to the new parent.
            if( childTransform != null ) childTransform.SetParent( GlobalRoot, worldPositionStays );
        }

        /// <summary>
        /// Does nothing without an instance or with null data. PreCacheInternal creates a pool of
        /// cacheSize when none exists, or adds cacheSize through IncreasePoolSize; e.g. two
        /// PreCache(prefab, 3) calls create a pool of 3, then add 3.
        /// </summary>
        public static void PreCache( EffectData effectData, int cacheSize = 1 )
        {
            if( SingletonBase<EffectManager>.Instance != null && effectData != null )
            {
                SingletonBase<EffectManager>.Instance.PreCacheInternal( effectData.prefab, cacheSize );
            }
        }

        public static void PreCache( GameObject effectPrefab, int cacheSize = 1 )
        {
            if( SingletonBase<EffectManager>.Instance != null && effectPrefab != null )
            {
                SingletonBase<EffectManager>.Instance.PreCacheInternal( effectPrefab, cacheSize );
            }
        }

        /// <summary>
        /// The path itself is not checked here; PreCacheInternal loads and records the prefab on
        /// first use.
        /// </summary>
        public static void PreCache( string effectPrefabPath, int cacheSize = 1 )
        {
            if( SingletonBase<EffectManager>.Instance != null )
            {
                SingletonBase<EffectManager>.Instance.PreCacheInternal( effectPrefabPath, cacheSize );
            }
        }

        public static void ClearCache( EffectData effectdata, int clearSize = 1 )
        {
            if( SingletonBase<EffectManager>.Instance != null && effectdata != null )
            {
                SingletonBase<EffectManager>.Instance.ClearCacheInternal( effectdata.prefab, clearSize );
            }
        }

        /// <summary>
        /// The null check for the prefab is left to ClearCacheInternal.
        /// </summary>
        public static void ClearCache( GameObject effectPrefab, int clearSize = 1 )
        {
            if( SingletonBase<EffectManager>.Instance != null )
            {
                SingletonBase<EffectManager>.Instance.ClearCacheInternal( effectPrefab, clearSize );
            }
        }

        /// <summary>
        /// エフェクトプールから使用可能なエフェクトを取得.
        /// シングルトンが使用不可の場合は、new Instantiateする
        /// </summary>
        public static EffectParam Take( string effectPath )
        {
            if( SingletonBase<EffectManager>.Instance != null )
            {
                // An unknown path is loaded and given a pool of size 1 through PreCache before the
                // prefab is looked up again.
                if( ! SingletonBase<EffectManager>.Instance.pathToPrefab.ContainsKey( effectPath ) )
                {
                    PreCache( effectPath );
                }
                
                return EffectManager.Take( SingletonBase<EffectManager>.Instance.pathToPrefab.GetSafely( effectPath ) );
            }

            // Without an instance, every call loads and instantiates a new object; nothing is
            // pooled.
            return EffectManager.DefaultInstantiate( effectPath );
        }

        public static EffectParam Take( GameObject effectPrefab )
        {
            if( SingletonBase<EffectManager>.Instance != null )
            {
                return SingletonBase<EffectManager>.Instance.TakeInternal( effectPrefab );
            }

            // Without an instance, a fresh copy is made each call and TakeInternal's reparenting
            // does not happen.
            return EffectManager.DefaultInstantiate( effectPrefab );
        }

        public static EffectParam Take( EffectData effectData )
        {
            // Null data returns null instead of being passed to the prefab overload.
            if( effectData == null ) return null;
            return Take( effectData.prefab );
        }

        public static EffectParam DefaultInstantiate( string effectPrefabPath )
        {
            // The as cast turns a loaded asset that is not a GameObject into null, which then
            // returns null.
            GameObject prefab = ResourceLoader.Load( effectPrefabPath ) as GameObject;
            if( prefab != null )
            {
                return EffectManager.DefaultInstantiate( prefab );
            }
            
            return null;
        }

        public static EffectParam DefaultInstantiate( GameObject effectPrefab )
        {
            if( effectPrefab == null ) return null;

            // The copy is not parented under either root by this method.
            GameObject effectObject = Object.Instantiate( effectPrefab ) as GameObject;

            if( effectObject != null )
            {
                // Instances made here are not registered in any pool by this method.
                return effectObject.AddComponentOnce<EffectParam>();
            }
            
            return null;
        }

        public static void Release( EffectParam effectInstance )
        {
            // With an instance, ReleaseInternal decides between pooling and destroying; without
            // one, the object is always destroyed.
            if( SingletonBase<EffectManager>.Instance != null )
            {
                SingletonBase<EffectManager>.Instance.ReleaseInternal( effectInstance );
            }
            else if( effectInstance != null )
            {
                Object.Destroy( effectInstance.gameObject );
            }
        }

        public static void Release( GameObject effectObject )
        {
            if( SingletonBase<EffectManager>.Instance != null && effectObject != null )
            {
                // Objects without an EffectParam cannot be matched to a pool, so they are
                // destroyed even while the manager exists.
                EffectParam effectInstance = effectObject.GetComponent<EffectParam>();
                if( effectInstance != null )
                {
                    SingletonBase<EffectManager>.Instance.ReleaseInternal( effectInstance );
                }
                else
                {
                    Object.Destroy( effectObject );
                }
            }
            else if( effectObject != null )
            {
                Object.Destroy( effectObject );
            }
        }

        /// <summary>
        /// 使用中のエフェクトのアクティブ状態切り替え
        /// </summary>
        /// <param name="isActive">アクティブにするかどうか</param>
        public static void SetActiveCharaEffect( bool isActive, CharaBehavior self = null )
        {
            // Switches visibility by moving effects between the "Effect" and "HideChara" layers
            // rather than deactivating them.
            if( SingletonBase<EffectManager>.Instance == null ) return;

            if( SingletonBase<EffectManager>.Instance.activeEffectGlobalRoot == null ) return;

            // The true argument includes inactive children, so effects switched off in the
            // hierarchy are relabelled too.
            List<EffectParam> _effectList = new List<EffectParam>( SingletonBase<EffectManager>.Instance.activeEffectGlobalRoot.GetComponentsInChildren<EffectParam>(true) );
            if( _effectList != null )
            {
                foreach( EffectParam _each in _effectList )
                {
                    // Effects whose names appear as values in either CharaStatus name table keep
                    // their layer in both directions.
                    if( CharaStatus.typeEffectName.ContainsValue(_each.name) ) continue;
                    else if( CharaStatus.typeKeepEffectName.ContainsValue(_each.name) ) continue;
                    else
                    {
                        if( isActive ) 
                        {
                            _each.gameObject.SetLayerRecrusively( LayerMask.NameToLayer("Effect") );
                        }
                        else
                        {
                            // Only when hiding, and only if a character is given, that character's
                            // own skill effects are left visible.
                            if( self != null )
                            {
                                if( self._skillEffectInfo.IsSkillEffect(_each.name) )
                                {
                                    continue;
                                }
                            }

                            _each.gameObject.SetLayerRecrusively( LayerMask.NameToLayer("HideChara") );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// PreCache goes through SingletonBase Instance, so the preload calls below only take
        /// effect if that instance is already set when this runs.
        /// </summary>
        protected override void OnSingletonAwake()
        {
            //非アクティブのエフェクト配置
            GameObject nae = new GameObject("non_active_effect_root");
            
            nae.SetLayer( "Effect" );
            // Making the root inactive makes every pool holder beneath it inactive in the
            // hierarchy.
            nae.SetActive( false );
            nonActiveEffectRoot = nae.transform;
            // Parented to the manager, so destroying the manager's object also destroys both roots
            // and all they hold.
            nonActiveEffectRoot.SetParent(this.myTransform);

            //アクティブのエフェクト配置
            GameObject aeg = new GameObject( "active_effect_root" );

            aeg.SetLayer( "Effect" );
            aeg.SetActive( true );
            activeEffectGlobalRoot = aeg.transform;
            activeEffectGlobalRoot.SetParent( this.myTransform );

            //必須エフェクトシート
            PreCache("Assets/Design/Prefabs/Effects/GameCommon/eff_unitset.prefab", 5);
            // Each path gets a pool of the given size on first load; a repeated call with the same
            // path would add to that pool instead.
            PreCache("Assets/Design/Prefabs/Effects/GameCommon/eff_unitset_inside.prefab", 8);
            PreCache("Assets/Design/Prefabs/Effects/CharaCommon/eff_robo_break_explosion.prefab", 8);
            PreCache("Assets/Design/Prefabs/Effects/CharaCommon/eff_common_guard.prefab", 5);
            PreCache("Assets/Design/Prefabs/Effects/BuffCommon/eff_buff_attack_up_keep.prefab", 16);
        }

        /// <summary>
        /// Clears every pool, empties both maps, then destroys the two roots.
        /// </summary>
        protected override void OnSingletonDestroy()
        {
            // キャッシュ破棄
            foreach( GameObject prefab in prefabCache.Keys )
            {
                // A prefab destroyed in Unity compares equal to null, so its pool is skipped here
                // but still dropped from the map below.
                if( prefab == null ) continue;
                
                prefabCache[prefab].Clear();
            }

            prefabCache.Clear();
            pathToPrefab.Clear();

            // ルート消去
            if( nonActiveEffectRoot != null )
            {
                Object.Destroy( nonActiveEffectRoot.gameObject );
            }

            if( activeEffectGlobalRoot != null )
            {
                Object.Destroy( activeEffectGlobalRoot.gameObject );
            }
        }

        /// <summary>
        /// Loads and records the prefab for an unknown path, then reuses the GameObject overload
        /// for pool creation or growth.
        /// </summary>
        private void PreCacheInternal( string effectPrefabPath, int cacheSize )
        {
            if( !pathToPrefab.ContainsKey( effectPrefabPath ) )
            {
                GameObject effectPrefab = ResourceLoader.Load( effectPrefabPath ) as GameObject;
                if( effectPrefab != null )
                {
                    pathToPrefab.Add( effectPrefabPath, effectPrefab );
                }
            }

            PreCacheInternal( pathToPrefab.GetSafely( effectPrefabPath ), cacheSize );
        }

        private void PreCacheInternal( GameObject effectPrefab, int cacheSize )
        {
            if( effectPrefab != null )
            {
                // A new pool gets its own inactive holder object named after the prefab plus
                // "_pool", placed under nonActiveEffectRoot.
                if( ! prefabCache.ContainsKey( effectPrefab ) )
                {
                    // 新しいプールの子要素セット用の親を作る
                    GameObject poolObject = new GameObject(effectPrefab.name + "_pool");
                    poolObject.SetLayer( "Effect" );
                    poolObject.SetActive( false );
                    poolObject.SetParent( nonActiveEffectRoot );

                    // プールを作る
                    var pool = new EffectPool( effectPrefab, poolObject.transform, cacheSize );

                    // プールを保存する
                    prefabCache.Add( effectPrefab, pool );
                }
                else
                {
                    // プールサイズを増やす
                    prefabCache[effectPrefab].IncreasePoolSize(cacheSize);
                }
            }
        }

        /// <summary>
        /// Shrinks a pool, or removes it when clearSize reaches its Size. E.g. Size 3 with
        /// clearSize 5 clears and removes the pool, and the next Take builds a new one of size 1;
        /// Size 8 with clearSize 5 calls DecreasePoolSize(5).
        /// </summary>
        private void ClearCacheInternal( GameObject effectPrefab, int clearSize = 1 )
        {
            if( effectPrefab != null )
            {
                if( prefabCache.ContainsKey( effectPrefab ) && prefabCache[effectPrefab] != null )
                {
                    // プールにある残りの容量が削除対象以下だったら
                    if( prefabCache[effectPrefab].Size <= clearSize )
                    {
                        prefabCache[effectPrefab].Clear();
                        prefabCache.Remove( effectPrefab );
                    }
                    else
                    {
                        prefabCache[effectPrefab].DecreasePoolSize(clearSize);
                    }
                }
            }
        }

		/// <summary>
		/// Returns null for a null prefab; otherwise guarantees a pool exists before taking from
		/// it.
		/// </summary>
		private EffectParam TakeInternal( GameObject effectPrefab )
        {
            if( effectPrefab != null )
            {
                // プールが見つからなければ
                if( ! prefabCache.ContainsKey( effectPrefab ) )
                {
                    // プールを作る
                    PreCacheInternal( effectPrefab, 1 );
                }

                // The taken instance is then moved from its pool holder to the active global root.
                EffectParam targetEffect = prefabCache[effectPrefab].Take();

                //エフェクトの親はこのオブジェクトでなくてはいけない
                PutIntoEffectGlobal( targetEffect, false );

                return targetEffect;
            }

            return null;
        }

        /// <summary>
        /// 使用済みエフェクトを返却
        /// </summary>
        /// <param name="effectInstance">返却するエフェクト</param>
        private void ReleaseInternal( EffectParam effectInstance )
        {
            if( effectInstance == null ) return;

            // Instances whose BasePrefab is null or has no pool, such as after ClearCache removed
            // it, are destroyed instead of returned.
            if( effectInstance.BasePrefab != null && prefabCache.ContainsKey( effectInstance.BasePrefab ) )
            {
                prefabCache[effectInstance.BasePrefab].Release( effectInstance );
            }
            else
            {
                Object.Destroy( effectInstance.gameObject );
            }
        }
    }
}
