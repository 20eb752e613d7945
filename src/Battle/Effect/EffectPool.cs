/*
 * Keeps a reusable set of effect objects cloned from one prefab. Each object carries an
 * EffectParam component whose IsInUse flag decides whether Take may hand it out. The constructor
 * fills the list through IncreasePoolSize. Take returns the first idle entry, or grows the list by
 * one. Release hands an entry back under the pool's parent transform, or destroys an object the
 * list does not hold. CreateInstance is the one place where objects are cloned, renamed, put on
 * the Effect layer and parented. Clear destroys every pooled object and the parent's GameObject,
 * while the fields still refer to them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battle.Effect
{
    /// <summary>
    /// エフェクトプールの実装
    /// </summary>
    public class EffectPool
    {
        // BasePrefab
        private readonly UnityEngine.GameObject basePrefab;
        // 親Transform
        private readonly UnityEngine.Transform parentTransform;

        // EffectParamリスト
        private List<EffectParam> pool = new List<EffectParam>();

        #region プロパティ
        /// <summary>
        /// プールサイズ
        /// </summary>
        public int Size
        {
            get
            {
                // Counts every entry, idle or in use, including destroyed ones that have not yet
                // been pruned.
                return this.pool.Count;
            }
        }

        /// <summary>
        /// プール内で使用中のインスタンス数
        /// </summary>
        public int UsingCount
        {
            get
            {
                // This is a linear scan on every read. For example, five entries with two taken
                // gives 2.
                int count = 0;
                this.pool.ForEach(instance =>
                    {
                        if (instance.IsInUse)
                        {
                            ++count;
                        }
                    });
                return count;
            }
        }
        #endregion

        #region PublicMethod
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="effectPrefab">BasePrefab</param>
        /// <param name="parent">親Transform</param>
        /// <param name="poolSize">プールサイズ</param>
        public EffectPool(GameObject effectPrefab, Transform parent, int poolSize = 1)
        {
            // Both references stay fixed for the pool's life. With a null prefab, IncreasePoolSize
            // and CreateInstance create nothing, so the pool stays empty and Take returns null.
            basePrefab = effectPrefab;
            parentTransform = parent;
            
            // インスタンスを生成しておく
            IncreasePoolSize(poolSize);
        }

        /// <summary>
        /// GameObjectの削除
        /// </summary>
        public void Clear()
        {
            // null要素を削除する
            pool.RemoveAll(
                (EffectParam instance) =>
                {
                    // Destroyed entries are pruned first, so the Destroy loop below only touches
                    // objects that still exist.
                    return instance == null;
                });
            // プール内のGameObjectを削除
            pool.ForEach(
                (EffectParam instance) =>
                {
                    GameObject.Destroy(instance.gameObject);
                });
            // プールの親になる空のGameObjectを削除
            GameObject.Destroy(parentTransform.gameObject);
            // プールをクリアする
            this.pool.Clear();
        }
        
        /// <summary>
        /// プール内のインスタンスを取得する
        /// </summary>
        /// <returns>使用可能なインスタンス（使用可能なインスタンスが無ければ内部で生成する）</returns>
        public EffectParam Take()
        {
            EffectParam found = null;

            // null要素を削除する
            pool.RemoveAll(
                (EffectParam instance) =>
                {
                    // The same pruning as in Clear, so the search below never reads IsInUse on a
                    // destroyed entry.
                    return instance == null;
                });
            // プール内検索
            foreach (var instance in pool)
            {
                // The first idle entry in list order wins, so earlier entries are reused before
                // later ones. OnTakeInstance runs on it before it is returned.
                if (!instance.IsInUse)
                {
                    found = instance;
                    found.OnTakeInstance();
                    break;
                }
            }
            // 無ければ作る
            if (found == null)
            {
                // The pool grows only when no entry is idle. For example, a pool of 3 with all 3
                // taken becomes 4. The result is null if the prefab is null or cloning fails.
                var newInstance = this.CreateInstance();
                if (newInstance != null)
                {
                    newInstance.OnTakeInstance();
                    this.pool.Add(newInstance);
                    found = newInstance;
                }
            }

            return found;
        }
        
        /// <summary>
        /// プールに戻す
        /// </summary>
        /// <param name="instance">使用可能な状態にするインスタンス</param>
        public void Release(EffectParam instance)
        {
            if (instance != null)
            {
                // An entry the pool holds is moved back under the pool's parent and reset through
                // OnReleaseInstance. An object not in the list, such as one DecreasePoolSize
                // dropped, is destroyed rather than adopted, so Size does not change. A null
                // argument is ignored.
                if (this.pool.Contains(instance))
                {
                    instance.gameObject.SetParent(this.parentTransform);
                    instance.OnReleaseInstance();
                }
                else
                {
                    // プールのサイズは変更しない（デキューしたインスタンスは既に削除されてる場合もあり、戻しても意味がない）
                    GameObject.Destroy(instance.gameObject);
                }
            }
        }

        /// <summary>
        /// プールに追加する
        /// </summary>
        /// <param name="size">増やすサイズ</param>
        public void IncreasePoolSize(int size)
        {
            if (this.basePrefab != null)
            {
                // Adds up to size new entries, and zero or a negative size adds nothing. A failed
                // clone is skipped, so the pool can grow by less than size.
                for (int i = 0; i < size; ++i)
                {
                    var instance = this.CreateInstance();
                    if (instance != null)
                    {
                        this.pool.Add(instance);
                    }
                }
            }
        }

        /// <summary>
        /// プールから削除する
        /// </summary>
        /// <param name="size">減らすサイズ</param>
        public void DecreasePoolSize(int size)
        {
            // Walks from the end so that RemoveAt never shifts indices still to be visited.
            // Entries in use are skipped, so fewer than size may go. For example, 4 entries with
            // the last two in use and size 2 removes indices 1 and 0. Null entries count toward
            // size.
            for (int i = this.pool.Count - 1; i >= 0 && size > 0; --i)
            {
                // 念のためnullを削除する
                if (this.pool[i] == null)
                {
                    this.pool.RemoveAt(i);
                    --size;
                }
                // 未使用のインスタンスのみ削除する
                else if (!this.pool[i].IsInUse)
                {
                    GameObject.Destroy(this.pool[i].gameObject);
                    this.pool.RemoveAt(i);
                    --size;
                }
            }
        }
        #endregion

        #region PrivateMethod
        /// <summary>
        /// インスタンスを作る
        /// </summary>
        /// <returns>プール用に準備されたインスタンス</returns>
        private EffectParam CreateInstance()
        {
            if (this.basePrefab != null)
            {
                // Strips Unity's "(Clone)" suffix so each instance keeps the prefab's name.
                // SetLayerRecrusively puts the object on the Effect layer, and it is parented
                // under the pool root before its EffectParam is set up.
                var newParent = GameObject.Instantiate(this.basePrefab) as GameObject;
                if (newParent != null)
                {
                    // 名前を変えておく
                    newParent.name = newParent.name.Replace("(Clone)", string.Empty);
                    // レイヤを変えておく
                    newParent.SetLayerRecrusively(LayerMask.NameToLayer("Effect"));
                    // 親子関係を設定しておく（sortingorderの補正を行うため）
                    newParent.SetParent(this.parentTransform);
                    // パーティクル数カウント用にスクリプトアタッチ
                    var instance = newParent.AddComponentOnce<EffectParam>();
                    // Records on the component the prefab this instance was cloned from.
                    instance.SetBasePrefab(this.basePrefab);
                    return instance;
                }
            }
            return null;
        }
        #endregion
    }
}
