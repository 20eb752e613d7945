/*
 * Keeps a registry of battle characters behind a singleton, along with the player's current
 * selection, and finds the party for combination skills. SearchTag bundles a side, movement and
 * status filter that Search passes through the library indexers, which hand back SearchResult
 * wrappers. Callers walk those wrappers with ReadonlyForEach, which asserts that hp is unchanged,
 * or with Copy and SafeForEach when the loop has to change characters. Static entry points check
 * for the singleton instance and do nothing, or return an empty result, when it is missing.
 * Selection changes go through SelectCharaInternal, which raises OnCharaSelectionChange and passes
 * over uncontrollable characters by rotating to the next eligible player character.
 */
using System.Collections.Generic;
using Battle.Extensions;
using UnityEngine;
using System;
using System.Linq;

namespace Battle
{
    /// <summary>
    /// 単純な探索用タグ
    /// </summary>
    public class SearchTag
    {
        /// <summary>
        /// Each filter defaults to All and is readonly, so it can only be set by the constructor.
        /// </summary>
        public readonly TagChara Chara = TagChara.All;
        public readonly TagMove Move = TagMove.All;
        public readonly TagStatus Status = TagStatus.All;

        public SearchTag(TagChara chara = TagChara.All, TagMove move = TagMove.All, TagStatus status = TagStatus.All)
        {
            this.Chara = chara;
            this.Move = move;
            this.Status = status;
        }

        /// <summary>
        /// Leaves all three filters at All; outside code gets the same defaults from the public
        /// constructor.
        /// </summary>
        private SearchTag()
        {
        }

        /// <summary>
        /// Shared preset instances; their fields are readonly, so no caller can change them.
        /// </summary>
        public static readonly SearchTag PlayerCharaAliveActive = new SearchTag(TagChara.Player, TagMove.Chara,
            TagStatus.AliveActive);

        public static readonly SearchTag PlayerCharaAll =
            new SearchTag(TagChara.Player, TagMove.Chara, TagStatus.All);
    }

    /// <summary>
    /// 探索結果
    /// </summary>
    public class SearchResult
    {
        private const int DefaultCapacity = 16;
        /// <summary>
        /// Starts with room for 16 entries and grows past that as needed.
        /// </summary>
        private List<CharaBehavior> list = new List<CharaBehavior>(DefaultCapacity);

        // アクセスレベルをprotectedにすると、Defaultで生成するところでエラーになる...
        public SearchResult()
        {
        }

        /// <summary>
        /// 探索結果をforeach内で変更途中の場合はtrue
        /// 再帰的に探索を呼ぶ場合の対処法として、foreachで他の探索をしないというのが挙げられるが、
        /// それができなかったので、デフォルトで簡易コピーすることにしました。
        /// </summary>
        private static bool isAnyInstanceLocked = false;

        /// <summary>
        /// The flag is static, so it is shared by every SearchResult; it is true only while a
        /// ReadonlyForEach loop runs, including the ones inside Copy and Where.
        /// </summary>
        public static bool IsAnyInstanceLocked { get { return isAnyInstanceLocked; } }

        /// <summary>
        /// Counts every stored entry, including null ones, whereas the predicate overload skips
        /// nulls.
        /// </summary>
        public int Count()
        {
            return this.list.Count;
        }

        /// <summary>
        /// リストを完全コピーする。
        /// SingletonBase&lt;CharaManager&gt;.Instance.library内のリストの要素を変更したい場合は必ずコピーする。
        /// </summary>
        public List<CharaBehavior> Copy()
        {
            // Goes through Where, so null entries are dropped and a new list comes back;
            // reordering or editing that list leaves this result untouched, but the characters in
            // it are the same objects.
            return Where((chara) => chara != null);
        }

        public void Add(CharaBehavior chara)
        {
            this.list.AddSafely(chara);
        }

        public void Remove(CharaBehavior chara)
        {
            // List.Remove takes out only the first matching entry and does nothing if the
            // character is absent.
            this.list.Remove(chara);
        }

        public bool Contains(CharaBehavior chara)
        {
            return list.Contains(chara);
        }

        public List<CharaBehavior> Where(Func<CharaBehavior, bool> predicate)
        {
            var result = new List<CharaBehavior>();
            // A null predicate yields an empty list, not every entry.
            if (predicate != null)
            {
                // Filtering runs inside ReadonlyForEach, so the predicate holds the static lock
                // and its effect on hp is asserted.
                this.ReadonlyForEach(chara =>
                {
                    if (chara != null && predicate(chara))
                    {
                        result.AddSafely(chara);
                    }
                });
            }

            return result;
        }

        /// <summary>
        /// Any, Count and FirstOrNull loop over the list directly, without setting the lock or
        /// checking hp; each skips null entries, and a null predicate gives false, 0 or null.
        /// </summary>
        public bool Any(Func<CharaBehavior, bool> predicate)
        {
            if (predicate != null)
            {
                for (int i = 0; i < this.list.Count; i++)
                {
                    if (this.list[i] == null)
                        continue;
                    if (predicate(this.list[i]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public int Count(Func<CharaBehavior, bool> predicate)
        {
            int result = 0;
            if (predicate != null)
            {
                for (int i = 0; i < this.list.Count; i++)
                {
                    if (this.list[i] == null)
                        continue;
                    if (predicate(this.list[i]))
                    {
                        ++result;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the first match in stored order, or null when nothing matches.
        /// </summary>
        public CharaBehavior FirstOrNull(Func<CharaBehavior, bool> predicate)
        {
            if (predicate != null)
            {
                for (int i = 0; i < this.list.Count; i++)
                {
                    if (this.list[i] == null)
                        continue;
                    if (predicate(this.list[i]))
                    {
                        return this.list[i];
                    }
                }
            }

            return null;
        }

        public void ReadonlyForEach(Action<CharaBehavior> action)
        {
            if (action != null)
            {
                // Nothing is locked when the action is null, because the flag is only set inside
                // this branch.
                isAnyInstanceLocked = true;
                for (int i = 0; i < this.list.Count; i++)
                {
                    if (this.list[i] == null)
                        continue;

                    // The hp snapshot is taken per character, so only the character handed to the
                    // action is checked; a change to another character's hp goes undetected.
                    int prevHp = this.list[i]._battleParamInfo.hp;
                    action(this.list[i]);
                    // The assertion runs after each action, so the change is reported against the
                    // character that was just visited.
                    BattleData.BattleDataLog.Assert(prevHp == this.list[i]._battleParamInfo.hp,
                        "ReadonlyForEach中にhpに変更が掛かりました。\nSafeForEachを代わりに使用してください。");
                }

                isAnyInstanceLocked = false;
            }
        }

        public void SafeForEach(Action<CharaBehavior> action)
        {
            if (action != null)
            {
                // The loop walks a copy, so the action may add or remove entries in this result
                // without disturbing the iteration; characters removed during the loop are still
                // visited.
                var charaList = this.Copy();
                for (int i = 0; i < charaList.Count; i++)
                {
                    if (charaList[i] == null)
                        continue;

                    action(charaList[i]);
                }
            }
        }

        public static SearchResult Default()
        {
            // A fresh empty instance on each call, so a fallback result is never shared with the
            // library.
            return new SearchResult();
        }
    }

    /// <summary>
    /// DI/SL用クラス
    /// </summary>
    public class CharaManager : SingletonBase<CharaManager>
    {
        #region 通知

        public delegate void CharaSelectionChangeEvent(CharaBehavior previous, CharaBehavior current);

        /// <summary>
        /// Static, so subscribers outlive any one manager instance until OnSingletonDestroy clears
        /// them.
        /// </summary>
        public static CharaSelectionChangeEvent OnCharaSelectionChange = null;

        public delegate void CurrentCharaStatusChangeEvent(CharaBehavior current, StatusChangeType changeType);

        /// <summary>
        /// Raised only through CharaStatusChangeInternal, and only for the currently selected
        /// character.
        /// </summary>
        public static CurrentCharaStatusChangeEvent OnCurrentCharaStatusChanged = null;

        #endregion

        #region ショートカット系

        #region コンビスキル

        /// <summary>
        /// コンビスキル実行キャラクターリスト
        /// </summary>
        private static List<CharaBehavior> m_combiSkillCharaList = new List<CharaBehavior>();

        public static List<CharaBehavior> CombiSkillCharaList
        {
            // The setter replaces the whole static list; OnSingletonAwake also replaces it with an
            // empty one.
            set { m_combiSkillCharaList = value; }
            get { return m_combiSkillCharaList; }
        }

        //! コンビ終了状態取得
        public static bool IsFinishCombiSkill
        {
            // True exactly when no character is queued for a combination skill.
            get { return ( CombiSkillCharaList.Count > 0 ) ? false : true; }
        }

        #endregion

        #region blade caching...

        private Transform cachedTransform = null;

        /// <summary>
        /// Reads transform once on first access and keeps the reference afterwards.
        /// </summary>
        private Transform myTransform
        {
            get
            {
                if (cachedTransform == null)
                {
                    cachedTransform = this.transform;
                }

                return cachedTransform;
            }
        }

        private GameObject cachedGameObject = null;

        private GameObject myGameObject
        {
            get
            {
                if (cachedGameObject == null)
                {
                    cachedGameObject = this.gameObject;
                }

                return cachedGameObject;
            }
        }

        #endregion
        
        /// <summary>
        /// 選択されているキャラがいるか否か
        /// </summary>
        public static bool IsCharaSelected
        {
            get
            {
                // False when the singleton is missing, so the Current, CurrentParam and mana
                // getters below all fall back to null.
                return SingletonBase<CharaManager>.Instance != null &&
                       SingletonBase<CharaManager>.Instance.currentSelectedChara != null;
            }
        }

        /// <summary>
        /// 選択中のキャラクター取得
        /// </summary>
        public static CharaBehavior Current
        {
            get
            {
                return IsCharaSelected ? SingletonBase<CharaManager>.Instance.currentSelectedChara : null;
            }
        }

        /// <summary>
        /// 選択中のキャラクター取得
        /// </summary>
        public static BattleParam CurrentParam
        {
            get
            {
                return IsCharaSelected ? Current._battleParamInfo : null;
            }
        }


        public static int[] CurrentManaCost
        {
            get
            {
                // Hands back the selected character's skill cost array itself, or null when
                // nothing is selected.
                return IsCharaSelected ? CurrentParam.skill.cost : null;
            }
        }

        public static int[] CurrentManaMaxCost
        {
            get
            {
                return IsCharaSelected ? CurrentParam.skill.maxCost : null;
            }
        }

        #endregion

        #region メンバ

        /// <summary>
        /// Written only by SelectCharaInternal.
        /// </summary>
        private CharaBehavior currentSelectedChara = null;
        /// <summary>
        /// Each manager owns its own library; every static add, remove, update and search reaches
        /// it through Instance.
        /// </summary>
        private CharaLibrary library = new CharaLibrary();

        #endregion

        #region public

        /// <summary>
        /// 追加
        /// </summary>
        public static void AddChara(CharaBehavior chara)
        {
            // Calls made while no manager instance exists are silently dropped.
            if (SingletonBase<CharaManager>.Instance != null)
            {
                SingletonBase<CharaManager>.Instance.library.Add(chara);
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        public static void RemoveChara(CharaBehavior chara)
        {
            if (SingletonBase<CharaManager>.Instance != null)
            {
                SingletonBase<CharaManager>.Instance.library.Remove(chara);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static void UpdateChara(CharaBehavior chara)
        {
            if (SingletonBase<CharaManager>.Instance != null)
            {
                SingletonBase<CharaManager>.Instance.library.Update(chara);
            }
        }

        /// <summary>
        /// 探索。
        /// SearchResultは参照型なので、ライブラリ内の結果を変更したい場合は、必ずコピーすること。
        /// </summary>
        public static SearchResult Search(SearchTag tag)
        {
            if (tag != null)
            {
                // A null tag skips the search and gets a new empty result.
                return Search(tag.Chara, tag.Move, tag.Status);
            }

            return SearchResult.Default();
        }

        /// <summary>
        /// 探索。
        /// SearchResultは参照型なので、ライブラリ内の結果を変更したい場合は、必ずコピーすること。
        /// </summary>
        public static SearchResult Search(eCharaType charaType, TagMove move = TagMove.All,
            TagStatus status = TagStatus.All)
        {
            if (SingletonBase<CharaManager>.Instance != null)
            {
                // ToCharaTag converts the character type to a TagChara, and the result is then
                // indexed exactly like the TagChara overload.
                return SingletonBase<CharaManager>.Instance.library
                    [charaType.ToCharaTag()]
                    [move]
                    [status];
            }
            else
            {
                return SearchResult.Default();
            }
        }

        /// <summary>
        /// 検索
        /// SearchResultは参照型なので、ライブラリ内の結果を変更したい場合は、必ずコピーすること。
        /// </summary>
        public static SearchResult Search(TagChara chara = TagChara.All, TagMove move = TagMove.All,
            TagStatus status = TagStatus.All)
        {
            if (SingletonBase<CharaManager>.Instance != null)
            {
                // The library is indexed in a fixed order: side first, then movement, then status.
                return SingletonBase<CharaManager>.Instance.library
                    [chara]
                    [move]
                    [status];
            }
            else
            {
                return SearchResult.Default();
            }
        }

        /// <summary>
        /// 探索
        /// </summary>
        public static List<CharaBehavior> Search(Func<CharaBehavior, bool> predicate)
        {
            if (SingletonBase<CharaManager>.Instance != null)
            {
                // Where builds a new list, so the caller may change it freely; a null predicate
                // gives an empty list.
                return SingletonBase<CharaManager>.Instance.library.AllChara.Where(predicate);
            }
            else
            {
                return new List<CharaBehavior>();
            }
        }


        /// <summary>
        /// ライブラリ内の全キャラを取得することもできるが、探索とかが重いので呼び出し頻度は明示的に減らすように。
        /// </summary>
        public static SearchResult AllChara()
        {
            if (SingletonBase<CharaManager>.Instance != null)
            {
                // Returns the library's AllChara object itself, not a copy.
                return SingletonBase<CharaManager>.Instance.library.AllChara;
            }
            else
            {
                return SearchResult.Default();
            }
        }

        /// <summary>
        /// コンビスキルリスト
        /// </summary>
        public static List<CharaBehavior> CombiCharaListByCurrent()
        {
            // Current is null when nothing is selected, which GetCombiCharaList turns into an
            // empty list.
            return GetCombiCharaList(Current);
        }

        /// <summary>
        /// コンビスキルリスト
        /// </summary>
        public static List<CharaBehavior> CombiCharaListByTarget(CharaBehavior target_)
        {
            return GetCombiCharaList(target_);
        }

        /// <summary>
        /// コンビスキルリスト取得
        /// </summary>
        public static List<CharaBehavior> GetCombiCharaList(CharaBehavior target_)
        {
            // コンビスキルリスト生成
            List<CharaBehavior> combi = new List<CharaBehavior>();


            if (SingletonBase<CharaManager>.Instance != null)
            {
                // 選択中のキャラ取得
                if (target_ == null)
                {
                    // Every early exit below returns the same empty list, so callers can always
                    // test Count rather than checking for null.
                    return combi;
                }

                // コンビNPC
                if (target_._battleParamInfo.helperType != HelperType.None ||
                    target_._battleParamInfo.moveType == MOVE_TYPE.SHIP)
                {
                    return combi;
                }

                // コンビスキルおらん
                if (target_._battleParamInfo.skill_combi.id == 0)
                {
                    return combi;
                }

                // コンビ用の法力足りているか
                bool isManaEnough = false;
                // A player target asks PlayerManager about mana, while an enemy target is checked
                // only in PVP; enemies outside PVP, and targets on neither side, keep false and
                // get an empty list.
                if (target_._charaParamInfo.IsPlayerChara)
                {
                    isManaEnough = PlayerManager.Get().HasEnoughMana(target_._battleParamInfo.skill_combi.cost);
                }
                else if (target_._charaParamInfo.IsEnemyChara)
                {
                    if (BattleDataManager.battle.rule.isPVP)
                    {
                        isManaEnough = PVPEnemyManager.Inst.HasEnoughMana(target_._battleParamInfo.skill_combi.cost);
                    }
                }

                if (!isManaEnough)
                {
                    return combi;
                }

                // The party lookup uses combi_skill_id, a separate field from the skill_combi id
                // and cost checked above.
                int combiSkill_id = target_._battleParamInfo.combi_skill_id;

                if (!DataContext.crossomega_combi.ContainsKey(combiSkill_id))
                {
                    return combi;
                }

                // Each inner list is one candidate party given as cids, and its first cid is the
                // leader.
                List<List<int>> combiList = DataContext.crossomega_combi[combiSkill_id];

                // 合流キャラ
                SearchResult searchCombiChara = new SearchResult();

                // 味方
                if (target_._charaParamInfo.IsPlayerChara)
                {
                    // The pool is drawn from the target's own side, with every movement and status
                    // included, and is then filtered in the loop below.
                    searchCombiChara = CharaManager.Search(TagChara.Player, TagMove.All, TagStatus.All);

                    // 敵
                }
                else if (target_._charaParamInfo.IsEnemyChara)
                {
                    searchCombiChara = CharaManager.Search(TagChara.Enemy, TagMove.All, TagStatus.All);
                }

                // 探索したキャラ
                List<CharaBehavior> AllCombiCharaBehaviorList = new List<CharaBehavior>();
                // Kept parallel to AllCombiCharaBehaviorList, so the cid at each index belongs to
                // the character at the same index.
                List<int> AllcidCombiCharaBehaviorList = new List<int>();

                foreach (var chara in searchCombiChara.Copy())
                {
                    // コンビNPC
                    if (chara._battleParamInfo.helperType != HelperType.None)
                    {
                        continue;
                    }

                    // 降臨でないなら
                    if (chara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
                    {
                        continue;
                    }

                    // 生きていないなら
                    if (!chara.IsAlive())
                    {
                        continue;
                    }

                    // コンビ可能でないなら外す
                    if (!chara._charaParamInfo.CanExecSkillCombiNoCost || chara._charaStatus._skillBanTime > 0f)
                    {
                        continue;
                    }

                    // ロック中は何もしない
                    if (PlayerManager.Get().IsDock(chara))
                    {
                        continue;
                    }

                    AllCombiCharaBehaviorList.Add(chara);
                    AllcidCombiCharaBehaviorList.Add(chara._battleParamInfo.cid);
                }


                // コンビスキルリストにあてはまるかチェックする
                CharaBehavior _Leader = null;
                List<CharaBehavior> _OtherList = new List<CharaBehavior>();
                int Count = 0;

                // Parties are tried in stored order, and the first one whose members are all
                // present is returned.
                foreach (var _combiList in combiList)
                {
                    // 条件
                    if (_combiList.Count > AllCombiCharaBehaviorList.Count)
                    {
                        continue;
                    }

                    for (int i = 0; i < _combiList.Count; ++i)
                    {
                        // A missing cid does not end the loop; it just leaves Count short, so the
                        // check after the loop fails.
                        if (AllcidCombiCharaBehaviorList.Contains(_combiList[i]) == false)
                        {
                            continue;
                        }

                        if (i == 0)
                        {
                            // Find returns the first pool member with that cid, so when two
                            // characters share a cid the earlier one is used.
                            _Leader = AllCombiCharaBehaviorList.Find(a => a._battleParamInfo.cid == _combiList[i]);
                        }
                        else
                        {
                            _OtherList.Add(AllCombiCharaBehaviorList.Find(a => a._battleParamInfo.cid == _combiList[i]));
                        }

                        ++Count;
                    }

                    // Example: party [101, 205, 310] with pool cids {205, 101, 310} gives Count 3
                    // and returns [c101, c205, c310]; if 310 were absent, Count would be 2 and the
                    // next party would be tried.
                    if (Count == _combiList.Count)
                    {
                        combi.Add(_Leader);
                        combi.AddRange(_OtherList);

                        return combi;
                    }
                    else
                    {
                        // Clears the partial match so the next party starts with no leader, no
                        // members and a count of zero.
                        _Leader = null;
                        _OtherList.Clear();
                        Count = 0;
                    }
                }
            }

            // Reached when no manager exists or no party fully matched.
            combi.Clear();
            return combi;
        }

        /// <summary>
        /// コンビリーダー取得
        /// </summary>
        public static CharaBehavior GetCombiSkillLeader()
        {
            // Returns the first flagged character in list order, or null when none is flagged.
            return m_combiSkillCharaList.Find(a => a._battleParamInfo.IsCombiSkillLeader);
        }
        
        /// <summary>
        /// コンビ実行中キャラクター取得
        /// </summary>
        public static CharaBehavior GetCombiSkillCurrent()
        {
            // Returns the first flagged character in list order, or null when none is flagged.
            return m_combiSkillCharaList.Find(a => a._battleParamInfo.IsCombiSkillCurrent);
        }
        
        /// <summary>
        /// キャラクターの選択
        /// </summary>
        public static void SelectChara(CharaBehavior selectedChara)
        {
            if (SingletonBase<CharaManager>.Instance != null)
            {
                SingletonBase<CharaManager>.Instance.SelectCharaInternal(selectedChara);
            }
        }

        public static void SelectNextChara()
        {
            if (SingletonBase<CharaManager>.Instance != null)
            {
                // Does nothing when no character is selected, because SelectNextCharaInternal
                // returns straight away.
                SingletonBase<CharaManager>.Instance.SelectNextCharaInternal();
            }
        }

        /// <summary>
        /// キャラクターの選択解除
        /// </summary>
        public static void CancelSelection()
        {
            // Passing null through SelectCharaInternal raises OnCharaSelectionChange with a null
            // current, unless nothing was selected to begin with.
            SelectChara(null);
        }

        public static void CharaStatusChange(CharaBehavior changedChara, StatusChangeType changeType)
        {
            if (SingletonBase<CharaManager>.Instance != null)
            {
                // Status changes to any character other than the selected one are ignored.
                SingletonBase<CharaManager>.Instance.CharaStatusChangeInternal(changedChara, changeType);
            }
        }

        /// <summary>
        /// 現在選択中のキャラならこれはtrueに。
        /// </summary>
        public static bool IsCurrent(CharaBehavior checkChara)
        {
            // Also true for null while nothing is selected.
            return Current == checkChara;
        }

        #endregion

        #region Singleton

        protected override void OnSingletonAwake()
        {
            // The static list outlives any one instance, so each new manager starts from an empty
            // queue.
            m_combiSkillCharaList = new List<CharaBehavior>();
        }

        protected override void OnSingletonDestroy()
        {
            // Static handlers are cleared so they are neither invoked nor kept alive after this
            // manager is destroyed.
            OnCharaSelectionChange = null;
            OnCurrentCharaStatusChanged = null;
        }

        #endregion

        #region private

        /// <summary>
        /// キャラクターの選択
        /// </summary>
        private void SelectCharaInternal(CharaBehavior selectedChara)
        {
            // Reselecting the same character, or null when nothing is selected, raises no event.
            if (this.currentSelectedChara == selectedChara)
            {
                // 変更なし
                return;
            }

            // An uncontrollable pick is stored as current without an event, and the rotation then
            // starts from it; the event that follows therefore names it as previous, as either
            // (it, next) or (it, null) when no one else is eligible.
            if (selectedChara != null && selectedChara._charaStatus.unControl)
            {
                // 選択されたキャラは操作できない状態
                this.currentSelectedChara = selectedChara;
                this.SelectNextCharaInternal();
            }
            else
            {
                var previous = this.currentSelectedChara;
                this.currentSelectedChara = selectedChara;

                // The field is updated before handlers run, so Current inside a handler already
                // returns the new selection.
                if (OnCharaSelectionChange != null)
                {
                    OnCharaSelectionChange(previous, selectedChara);
                }
            }
        }

        private void CharaStatusChangeInternal(CharaBehavior changedChara, StatusChangeType changeType)
        {
            if (this.currentSelectedChara == changedChara)
            {
                if (OnCurrentCharaStatusChanged != null)
                {
                    OnCurrentCharaStatusChanged(currentSelectedChara, changeType);
                }
            }
        }

        /// <summary>
        /// キャラクターの選択
        /// </summary>
        private void SelectNextCharaInternal()
        {
            if (this.currentSelectedChara == null)
            {
                return;
            }

            var current = Current;
            // Takes every player character regardless of status, copied so that sorting does not
            // reorder the library's own list.
            var result = Search(SearchTag.PlayerCharaAll).Copy();
            int maxIndex = result.Select(chara => chara._charaParamInfo.index).Max();
            // Indexes below the current fighter's are pushed past the end by adding maxIndex + 1, so
            // the search starts after the current fighter and wraps. Example: indexes 0..3,
            // current 2, gives keys 2,3,4(0),5(1), order 2,3,0,1.
            result.Sort((a, b) =>
            {
                int ai = a._charaParamInfo.index < current._charaParamInfo.index
                    ? a._charaParamInfo.index + maxIndex + 1
                    : a._charaParamInfo.index;
                int bi = b._charaParamInfo.index < current._charaParamInfo.index
                    ? b._charaParamInfo.index + maxIndex + 1
                    : b._charaParamInfo.index;
                return ai.CompareTo(bi);
            });

            // Skipping the current index keeps the same character from being picked again; a
            // candidate must be active, alive and controllable.
            var nextChara = result.FirstOrDefault(chara =>
            {
                if (current._charaParamInfo.index != chara._charaParamInfo.index)
                {
                    return chara._charaParamInfo.isActive && chara.IsAlive() && !chara._charaStatus.unControl;
                }
                else
                {
                    return false;
                }
            });

            if (nextChara != null)
            {
                // The chosen character is controllable, so this call takes the plain branch and
                // does not recurse any further.
                SelectCharaInternal(nextChara);
            }
            else
            {
                // When no one else qualifies, the current character stays selected if it is still
                // usable; otherwise the selection is cancelled.
                if (!current.IsAlive() || !current._charaParamInfo.isActive || current._charaStatus.unControl)
                {
                    // 死亡、撤退状態かつ、もう操作できるキャラがいない
                    CancelSelection();
                }
            }
        }

        #endregion
    }
}
