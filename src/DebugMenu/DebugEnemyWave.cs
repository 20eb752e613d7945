/*
 * Builds debug enemy placements for a battle. Each DebugEnemyWave pairs its own copy of the
 * DefaultEnemy template with a UnitInfo for that enemy's unit. The placement is taken from the
 * defaultPos slot table by index. ToSSvEnemyWave gathers the enemies of all non-null entries into
 * a one-element wave array built from defaultWave. UnitInfo picks one of a unit's three finisher
 * and prefab slots. It then resolves the finisher and omega data from the dictionaries passed in,
 * and converts the result into an SSvUnit or a base-data request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace DebugMenu
{
    public class DebugEnemyWave
    {
        /// <summary>
        /// Equals the eight slots in defaultPos.
        /// </summary>
        public const int MaxEnemyNum = 8;
        public const int MaxPvpEnemyNum = 9;

        public SSvEnemy Enemy;     // 敵情報
        public UnitInfo Info;      // 敵ユニット情報

        /// <summary>
        /// Shared template for every wave. The constructors take a field-by-field copy, so each
        /// wave edits its own Enemy and not this instance.
        /// </summary>
        public static readonly SSvEnemy DefaultEnemy = new SSvEnemy
        {
            enemy_type = 0,
            enemy_id = 29990242,
            hp = 50000,
            atk = 0,
            def = 0,
            agi = 0,
            recover = 0,
            appear = 0,
            wait_time = 0,
            px = 12,
            py = 2,
            mana = 1,
            move_type = 18,
            skill_id = 0,
            skill_wait = 0,
            skill_time = -1,
            skill_notice = 5,
            seiryoku = 0,
            repeat = 0,
        };

        /// <summary>
        /// Template for the single wave that ToSSvEnemyWave returns. Its enemy list is filled on
        /// each call.
        /// </summary>
        private static SSvEnemyWave defaultWave = new SSvEnemyWave
        {
            wave_id = 0,
            wave_cnt = 0,
            win_cond = 0,
            time = 0,
            stage_id = 3002,
            mapset_id = 4004,
        };

        /// <summary>
        /// Slot table of (px, py) grid positions. Column 0 is filled first in row order 2, 1, 0, 3,
        /// then column 1 in the same order.
        /// </summary>
        private readonly Vector2[] defaultPos = {
            new Vector2(0, 2),
            new Vector2(0, 1),
            new Vector2(0, 0),
            new Vector2(0, 3),
            new Vector2(1, 2),
            new Vector2(1, 1),
            new Vector2(1, 0),
            new Vector2(1, 3),
        };

        /// <summary>
        /// Starts from the template, then looks up the unit for the template's enemy_id.
        /// </summary>
        public DebugEnemyWave(Dictionary<int, SSvSkillFinisherBaseData> finnisher_dictionary, Dictionary<int, SSvSkillFinisherBaseData> finnisher_omega_dictionary)
        {
            Enemy = CopySSvEnemy(DefaultEnemy);

            SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(Enemy.enemy_id);

            if (unitBase == null)
            {
                // With no base data, Info stays null and Enemy keeps the template values, so
                // callers must check Info.
                return;
            }

            // Slot 0 selects skl_f1 and pfb_id1.
            Info = new UnitInfo(unitBase, 0);

            if (Info.PrefabID != 0)
            {
                // Units without a prefab are skipped. CreateFinisherInfo would also return early
                // for them.
                Info.CreateFinisherInfo(finnisher_dictionary, finnisher_omega_dictionary);
            }
        }

        /// <summary>
        /// Runs the base constructor first, then moves the enemy to slot index. For example, index
        /// 5 gives (1, 1). An index of -1 or 8 falls back to slot 0, which is (0, 2).
        /// </summary>
        public DebugEnemyWave(Dictionary<int, SSvSkillFinisherBaseData> finnisher_dictionary, Dictionary<int, SSvSkillFinisherBaseData> finnisher_omega_dictionary, int index, UnitInfo unitInfo = null)
        : this(finnisher_dictionary, finnisher_omega_dictionary)
        {
            Vector2 pos = defaultPos[0];
            if (index >= 0 && index < defaultPos.Length)
            {
                pos = defaultPos[index];
            }

            // The table holds whole numbers, so the int casts lose nothing.
            Enemy.px = (int)pos.x;
            Enemy.py = (int)pos.y;

            //ユニットがあれば引き継ぎ
            if (unitInfo != null)
            {
                Info = unitInfo;
                Enemy.enemy_id = unitInfo.UnitID;
                Enemy.skill_id = unitInfo.FinishID;
            }
        }

        /// <summary>
        /// Copies every field by name. A field later added to SSvEnemy must also be added here, or
        /// copies will hold its default.
        /// </summary>
        public SSvEnemy CopySSvEnemy(SSvEnemy src)
        {
            return new SSvEnemy
            {
                enemy_type = src.enemy_type,
                enemy_id = src.enemy_id,
                hp = src.hp,
                atk = src.atk,
                def = src.def,
                agi = src.agi,
                recover = src.recover,
                appear = src.appear,
                wait_time = src.wait_time,
                px = src.px,
                py = src.py,
                mana = src.mana,
                move_type = src.move_type,
                skill_id = src.skill_id,
                skill_wait = src.skill_wait,
                skill_time = src.skill_time,
                skill_notice = src.skill_notice,
                seiryoku = src.seiryoku,
                repeat = src.repeat,
            };
        }

        /// <summary>
        /// Re-targets an existing entry. info must be non-null. Unlike the constructor, this resets
        /// skill_id to 0 rather than taking the unit's finisher.
        /// </summary>
        public void SetParam(UnitInfo info, int px, int py)
        {
            Info = info;
            Enemy.enemy_id = info.UnitID;
            Enemy.px = px;
            Enemy.py = py;
            Enemy.skill_id = 0;
        }

        /// <summary>
        /// Null entries are skipped. For example, [a, null, b] yields one wave whose enemies are
        /// a.Enemy and b.Enemy. A null array throws.
        /// </summary>
        static public SSvEnemyWave[] ToSSvEnemyWave(DebugEnemyWave[] debugEnemyWaves)
        {
            List<SSvEnemy> enemys = new List<SSvEnemy>();
            foreach (var wave in debugEnemyWaves)
            {
                if (wave == null)
                {
                    continue;
                }

                enemys.Add(wave.Enemy);
            }

            SSvEnemyWave[] waves = { defaultWave };
            waves[0].enemy = enemys.ToArray();

            return waves;
        }
    }

    /// <summary>
    /// ユニットまとめ情報
    /// </summary>
    public class UnitInfo
    {
        /// <summary>
        /// Finisher id from the slot chosen in the constructor. It is the lookup key for both
        /// CreateFinisherInfo overloads.
        /// </summary>
        private int _finish_id = 0;
        /// <summary>
        /// First id from the cross-omega list, or 0 when that list is empty.
        /// </summary>
        public int _finish_xomega_id = 0;

        public SSvUnitBaseData UnitBase { get; private set; }
        public SSvSkillFinisherBaseData Finish { get; private set; }

        /// <summary>ユニットＩＤ</summary>
        public int UnitID { get; private set; }
        /// <summary>プレハブＩＤ</summary>
        public int PrefabID { get; private set; }
        /// <summary>フィニッシュ演出タイプ</summary>
        public int FinishType { get; private set; }
        /// <summary>フィニッシュ演出名称</summary>
        public string FinishName { get; private set; }
        /// <summary>フィニッシュ演出ID</summary>
        public int FinishID
        {
            // Returns 0 until a CreateFinisherInfo call finds a matching entry.
            get
            {
                if(Finish == null) { return 0; }
                return Finish.id;
            }
        }
        /// <summary>オメガフィニッシュ演出の有無</summary>
        public bool HasOmega { get; private set; }
        public bool HasCrossOmega { get; private set; }

        /// <summary>
        /// Slot numbers other than 1 and 2 fall through to slot 0. For example, no = 5 selects
        /// skl_f1 and pfb_id1. unitBase must be non-null.
        /// </summary>
        public UnitInfo(SSvUnitBaseData unitBase, int no)
        {
            UnitBase = unitBase;
            UnitID = unitBase.id;
            PrefabID = 0;
            _finish_id = 0;
            var crossIds = unitBase.GetCrossOmegaFinisherSkillIdList();
            // Count is read directly, so the list must be non-null.
            if (crossIds.Count > 0)
            {
                _finish_xomega_id = crossIds[0];
            }
            HasCrossOmega = (_finish_xomega_id != 0);

            switch (no)
            {
                default:
                case 0: _finish_id = unitBase.skl_f1; PrefabID = unitBase.pfb_id1; break;
                case 1: _finish_id = unitBase.skl_f2; PrefabID = unitBase.pfb_id2; break;
                case 2: _finish_id = unitBase.skl_f3; PrefabID = unitBase.pfb_id3; break;
            }
        }

        /// <summary>
        /// On the early return, Finish stays null, FinishType stays 0, FinishName stays null rather
        /// than "なし", and HasOmega stays false.
        /// </summary>
        public void CreateFinisherInfo(Dictionary<int, SSvSkillFinisherBaseData> finnisher_dictionary, Dictionary<int, SSvSkillFinisherBaseData> finnisher_omega_dictionary)
        {
            if (PrefabID == 0 || _finish_id == 0)
            {
                return;
            }

            Finish = null;

            if (finnisher_dictionary.ContainsKey(_finish_id))
            {
                Finish = finnisher_dictionary[_finish_id];
            }

            FinishType = 0;
            // Placeholder name used when the finisher id has no dictionary entry.
            FinishName = "なし";
            if (Finish != null)
            {
                FinishType = Finish.type;
                FinishName = Finish.name;
            }

            SSvSkillFinisherBaseData finisher_omega = null;
            // The omega table is keyed by the same finisher id. Only whether an entry exists is
            // kept.
            if (finnisher_omega_dictionary.ContainsKey(_finish_id))
            {
                finisher_omega = finnisher_omega_dictionary[_finish_id];
            }

            HasOmega = (finisher_omega != null) ? true : false;
        }

        /// <summary>
        /// Arena variant: entries are converted with SkillConvet into the same finisher type, so
        /// the rest of the logic matches the other overload.
        /// </summary>
        public void CreateFinisherInfo(Dictionary<int, SSvSkillFinisherArenaBaseData> finnisher_arena_dictionary, Dictionary<int, SSvSkillFinisherArenaBaseData> finnisher_arene_omega_dictionary)
        {
            if (PrefabID == 0 || _finish_id == 0)
            {
                return;
            }

            Finish = null;

            if (finnisher_arena_dictionary.ContainsKey(_finish_id))
            {
                Finish = finnisher_arena_dictionary[_finish_id].SkillConvet();
            }

            FinishType = 0;
            FinishName = "なし";
            if (Finish != null)
            {
                FinishType = Finish.type;
                FinishName = Finish.name;
            }

            SSvSkillFinisherBaseData finisher_omega = null;
            if (finnisher_arene_omega_dictionary.ContainsKey(_finish_id))
            {
                finisher_omega = finnisher_arene_omega_dictionary[_finish_id].SkillConvet();
            }

            HasOmega = (finisher_omega != null) ? true : false;
        }

        /// <summary>
        /// Builds a level-1 unit whose base stats are truncated to int. skl_omega is 1 only when
        /// the unit has an omega and useOmega is true.
        /// </summary>
        public SSvUnit ToSSvUnit(bool useOmega)
        {
            var ret = new SSvUnit
            {
                bid = UnitID,
                lv = 1,
                p_hp = (int)UnitBase.hp_s,
                p_atk = (int)UnitBase.atk_s,
                p_def = (int)UnitBase.def_s,
                p_agi = (int)UnitBase.agi_s,
                f1_lv = 1,
                f2_lv = 1,
                f3_lv = 1,
                m1_lv = 1,
                m2_lv = 1,
                m3_lv = 1,
                btl_finish = FinishID,
                skl_omega = (HasOmega && useOmega) ? 1 : 0,
            };

            // Without a cross omega, skl_xomega keeps its initializer default.
            if (HasCrossOmega)
            {
                ret.skl_xomega = _finish_xomega_id;
            }

            return ret;
        }

        public BattleData.BaseDataInfo ToGetBaseData()
        {
            var getBaseData = new BattleData.GetBaseData();

            // Keys the request by unit id and the resolved finisher id, which is 0 when there is
            // none.
            BattleData.GetBaseData.UnitID unitId = new BattleData.GetBaseData.UnitID(this.UnitID, this.FinishID);
            return getBaseData.MakeInfo(unitId, true);
        }

    }
}
