/*
 * Builds a BaseDataInfo bundle of master data for one unit, or a CapBaseDataInfo bundle for a
 * captain, by looking up IDs through DataContext. Each unit MakeInfo overload packs its input into
 * a UnitID and hands it to MakeInfo(UnitID). That method puts a fresh BaseDataInfo in the shared
 * baseInfo field, then runs the private lookup helpers in a fixed order, each one writing into
 * that object. The unit lookup must come first, because the finish, mind, skill and attribute
 * steps read baseInfo.unit and baseInfo.pilot_chip from it. A failed required lookup makes the
 * chain return null, while optional lookups only leave fields null or lists shorter; arena (PVP)
 * data is fetched only when checkArena is true.
 */
using System.Collections.Generic;
using PilotDesignated;

namespace BattleData
{
    /// <summary>
    /// Holds one BaseDataInfo under construction at a time; each call to MakeInfo(UnitID) replaces
    /// it, so an object returned by an earlier call is not written to by later calls.
    /// </summary>
    public class GetBaseData
    {
        /// <summary>
        /// Prefix for the error context strings passed to IDCheckBattle; each caller appends its
        /// own section tag, e.g. "GetUnitBase Error!:[MakeCapInfo]".
        /// </summary>
        private const string errorPrefixBase = "GetUnitBase Error!:";

        //取得したデータを格納
        private BaseDataInfo baseInfo;

        public GetBaseData()
        {
        }

        /// <summary>
        /// デッキ読み込み時やバトル時に使われる
        /// </summary>
        public BaseDataInfo MakeInfo(SSvUnit unit, bool checkArena = true)
        {
            //最終上限解放再生チェック
            int finishID = (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP) ? unit.arn_finish : unit.btl_finish;
            // Like the finish ID above, the arena value (arn_*) is taken only inside a PVP battle;
            // when BattleDataManager.battle is null or the rule is not PVP, the normal battle
            // value (btl_*) is used.
            int mindID = (BattleDataManager.battle != null && BattleDataManager.battle.rule.isPVP) ? unit.arn_mind : unit.btl_mind;
            int btl_combi  = unit.skl_xomega;

            // The chip counts as designated only when its personalize_id equals this unit's bid;
            // the flag matters only for arena builds, where it adds the designated bonus.
            var isDesignated = false;
            if(unit.chip != null  && unit.chip.personalize_id == unit.bid)
            {
                isDesignated = true;
            }

            // Four fixed slots for pilot chip skills; slots past the chip's skill count, or all
            // four when there is no chip or no skill array, stay null and are skipped by
            // getPVPPilotAbilityBase.
            var pilot_ability = new SSvUserPilotChipSkill[4];
            if( unit.chip != null && unit.chip.skill != null )
            {
                for( var i=0;i< unit.chip.skill.Length;i++ )
                {
                    pilot_ability[i] =  unit.chip.skill[ i];
                }
            }
            

            // The power-up array is passed empty, so on this path powerUpList always ends up
            // empty; the three remodel bonus IDs bns1 to bns3 are passed on, and any 0 among them
            // is skipped later.
            UnitID unitInfo = new UnitID(
                unit.bid,
                finishID,
                mindID,
                new int[] { unit.bns1, unit.bns2, unit.bns3 },
                new int[] { },
                unit.p_chip_bid,
                pilot_ability,
                isDesignated,
                btl_combi
            );

            // Runs the full lookup chain; checkArena decides whether the arena variants are also
            // fetched and required.
            var baseDataInfo = MakeInfo(unitInfo, checkArena);

            // The custom chip model is set only after the base lookup succeeds; if MakeInfo
            // returned null, that null is returned as is.
            if (unit.chip != null && baseDataInfo != null)
                baseDataInfo.pilot_chip_custom = new PilotChangePilotCustomModelData.SSvInventoryPilotChipModelData(unit.chip);

            return baseDataInfo;
        }

        /// <summary>
        /// 格納型パイロットのパイロットをバトルで使用することを想定していないケースで使用
        /// （例:バトルリザルト）
        /// </summary>
        public BaseDataInfo MakeInfo(int unitID, int finishID = -1, bool checkArena = true)
        {
            // Uses the short UnitID constructor, which sets mind -1, zero bonuses and power-ups,
            // no pilot chip, four blank pilot skills and not designated. With the default finishID
            // of -1 the unit's default finish is used, and the mind always falls back to the
            // unit's default.
            UnitID unitInfo = new UnitID(
                unitID,
                finishID
            );

            return MakeInfo(unitInfo, checkArena);
        }

        public BaseDataInfo MakeInfo(UnitID unitInfo, bool checkArena = true)
        {
            // A new object on every call; all helpers below write into this field, so they may
            // only run after this assignment.
            baseInfo = new BaseDataInfo();


            // Must succeed first: it stores baseInfo.unit and baseInfo.pilot_chip, which the
            // finish, mind, skill and attribute steps read. An unknown unit ID ends the build with
            // null.
            if (!getCheckUnitBase(unitInfo.uid, unitInfo.pilot_chip)) return null;
            // A finish ID of 0 or less falls back to the unit's default finish; a missing finish
            // record, or a missing arena record when checkArena is true, makes the build return
            // null.
            if (!getCheckFinishBase(unitInfo.btl_finish, checkArena, unitInfo.btl_combi_finish)) return null;
            // Passes the unit and chip records just stored, so the omega variant of the chosen
            // mind can be resolved from either of them.
            if (!getCheckMindBase(unitInfo.btl_mind, baseInfo.unit, baseInfo.pilot_chip, checkArena)) return null;

            // getCheckRemodelBase and getCheckPowerUpBase always return true, so these two checks
            // never end the build; unknown IDs are only left out of their lists.
            if (!getCheckRemodelBase(unitInfo.bns)) return null;
            if (!getCheckPowerUpBase(unitInfo.powerup)) return null;

            // The unit's four machine ability slots, where 0 marks an empty slot; getUnitSkillBase
            // also always returns true.
            int[] abilityIDs = new int[] { baseInfo.unit.skl_u1, baseInfo.unit.skl_u2, baseInfo.unit.skl_u3, baseInfo.unit.skl_u4 };
            if (!baseInfo.getUnitSkillBase(abilityIDs)) return null;

            if (checkArena)
            {
                // Same four IDs as above, looked up in the arena skill table instead.
                int[] pvpAbilityIDs = new int[] { baseInfo.unit.skl_u1, baseInfo.unit.skl_u2, baseInfo.unit.skl_u3, baseInfo.unit.skl_u4 };
                if (!getPVPUnitSkillBase(pvpAbilityIDs)) return null;
                if (unitInfo.isDesignated)
                {
                    // The results of this step and of the pilot ability step are ignored: if a
                    // lookup fails, the designated or pilot ability list stays empty and the build
                    // still succeeds.
                    getPVPPilotDesignatedBonusBase(unitInfo.uid);
                }

                getPVPPilotAbilityBase(unitInfo.pilot_ability);
            }

            // Attribute IDs with no record are dropped, so unitAttrIDList holds only resolvable
            // IDs, in slot order.
            int[] attrs = new int[] { baseInfo.unit.attr1, baseInfo.unit.attr2, baseInfo.unit.attr3, baseInfo.unit.attr4 };
            if (!getCheckUnitAttrBase(attrs)) return null;

            return baseInfo;
        }

        /// <summary>
        /// Builds the captain bundle without touching baseInfo. The captain record and both of its
        /// skills are required, and a missing one is logged and null returned. The normal and arena
        /// finish records are optional and stay null when their table has no entry for f_skl_id.
        /// </summary>
        public CapBaseDataInfo MakeCapInfo(int capID)
        {
            string preErrorText = errorPrefixBase + "[MakeCapInfo]";
            //キャプテン
            DataStruct.IDTypeUtility.IDCheckBattle(capID, DataStruct.IDType.Captain, preErrorText, false);
            SSvCaptainBaseData captainBase = DataContext.GetCaptainBaseData(capID);
            if (captainBase == null)
            {
                BattleDataLog.LogError(string.Format("Error!:capID({0}) is not found.", capID));
                return null;
            }

            //使用スキルデータ
            //通常スキル
            SSvSkillCaptainBaseData captainSkillBase = DataContext.GetSkillCaptainBaseData(captainBase.skl_id);
            if (captainSkillBase == null)
            {
                BattleDataLog.LogError(string.Format("Error!:capSkillID({0}) is not found.", captainBase.skl_id));
                return null;
            }
            // 通常スキル
            SSvSkillCaptainBaseData captainSkillBase2 = DataContext.GetSkillCaptainBaseData(captainBase.skl_id2);
            if (captainSkillBase2 == null)
            {
                BattleDataLog.LogError(string.Format("Error!:capSkillID({0}) is not found.", captainBase.skl_id2));
                return null;
            }

            //キャプテンの上限解放リストに必要な情報を取得
            //通常用
            SSvSkillFinisherCaptainBaseData captainFinishSkill = null;
            // The ContainsKey guard means an unknown f_skl_id leaves the finish null instead of
            // throwing on the dictionary index.
            if (DataContext.skill_finisher_captain != null && DataContext.skill_finisher_captain.ContainsKey(captainBase.f_skl_id))
            {
                captainFinishSkill = DataContext.skill_finisher_captain[captainBase.f_skl_id];
            }

            //PVP用
            SSvSkillFinisherCaptainArenaBaseData captainArenaFinishSkill = null;
            // The arena finish is keyed by the same f_skl_id, in the arena table.
            if (DataContext.skill_finisher_captain != null && DataContext.skill_finisher_captain_arena.ContainsKey(captainBase.f_skl_id))
            {
                captainArenaFinishSkill = DataContext.skill_finisher_captain_arena[captainBase.f_skl_id];
            }

            //必要情報を格納
            CapBaseDataInfo cpBase = new CapBaseDataInfo();
            cpBase.cap = captainBase;
            cpBase.capSkill = captainSkillBase;
            cpBase.capSkill2 = captainSkillBase2;
            cpBase.finish = captainFinishSkill;
            cpBase.pvpFinish = captainArenaFinishSkill;

            return cpBase;
        }

        /// <summary>
        /// Loads the unit record and stores it together with the pilot chip record. Only a missing
        /// unit record returns false; the ID category checks on the finish, mind, ability and
        /// prefab slots and the duplicate check on the attributes do not change the return value.
        /// </summary>
        private bool getCheckUnitBase(int uid, int pilot_chip)
        {
            string preErrorText = errorPrefixBase + "[SSvUnitBaseData]";

            BattleDataLog.Log("unit ID:" + uid);
            SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(uid);
            if (unitBase == null)
            {
                return false;
            }
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.skl_f1, DataStruct.IDType.Finish, preErrorText + "skl_f1");
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.skl_f2, DataStruct.IDType.Finish, preErrorText + "skl_f2");
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.skl_f3, DataStruct.IDType.Finish, preErrorText + "skl_f3");

            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.skl_m1, DataStruct.IDType.PilotMind, preErrorText + "skl_m1");
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.skl_m2, DataStruct.IDType.PilotMind, preErrorText + "skl_m2");
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.skl_m3, DataStruct.IDType.PilotMind, preErrorText + "skl_m3");

            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.skl_u1, DataStruct.IDType.MachineAbility, preErrorText + "skl_u1");
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.skl_u2, DataStruct.IDType.MachineAbility, preErrorText + "skl_u2");
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.skl_u3, DataStruct.IDType.MachineAbility, preErrorText + "skl_u3");
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.skl_u4, DataStruct.IDType.MachineAbility, preErrorText + "skl_u4");

            //映像
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.pfb_id1, DataStruct.IDType.Prefab, preErrorText + "pfb_id1");
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.pfb_id2, DataStruct.IDType.Prefab, preErrorText + "pfb_id2");
            DataStruct.IDTypeUtility.IDCheckBattle(unitBase.pfb_id3, DataStruct.IDType.Prefab, preErrorText + "pfb_id3");

            //ID指定
            BattleDataCheck.SameIDCheck(new int[] { unitBase.attr1, unitBase.attr2, unitBase.attr3, unitBase.attr4 }, preErrorText);

            baseInfo.unit = unitBase;
            // Stored before the mind step runs, because that step compares this chip's m_skill_id
            // slots with the chosen mind.
            baseInfo.pilot_chip = DataContext.GetPilotChipBaseData(pilot_chip, true);
            
            return true;
        }
        /// <summary>
        /// Resolves the finish and its omega and combi variants, plus arena versions when
        /// checkArena is true. Example: finish_id -1 on a unit whose default finish is 0 logs "not
        /// have finish" and returns true with every finish field left null, the combi finish
        /// included.
        /// </summary>
        private bool getCheckFinishBase(int finish_id, bool checkArena, int combi_finish_id=0)
        {
            if( finish_id <= 0)
            {
                finish_id = baseInfo.unit.GetDefaultFinishID();
                if (finish_id <= 0)
                {
                    BattleDataLog.Log("finish ID: not have finish.");
                    return true;
                }
            }

            BattleDataLog.Log("finish ID:" + finish_id);

            SSvSkillFinisherBaseData finishBase = DataContext.GetSkillFinisherBaseData(finish_id);
            if (finishBase == null)
            {
                return false;
            }

            baseInfo.finish = finishBase;
            // The omega and combi lookups pass true as an extra argument, and their results are
            // stored without a null check, so a missing variant does not fail the build.
            SSvSkillFinisherBaseData finishOmegaBase = DataContext.GetSkillFinisherOmegaBaseData(finish_id,true);
            baseInfo.finishOmega = finishOmegaBase;

            // The combi finish comes from the caller's combi ID, not from finish_id; UnitID
            // defaults it to 0.
            SSvSkillFinisherBaseData finishCombiBase = DataContext.GetSkillFinisherCombiBaseData(combi_finish_id,true);
            baseInfo.finishCombi = finishCombiBase;

            if (checkArena)
            {
                // Only the main arena finish is required here; its omega and combi arena variants
                // are stored as returned.
                SSvSkillFinisherArenaBaseData finishBaseArena = DataContext.GetSkillFinisherArenaBaseData(finish_id);
                if (finishBaseArena == null)
                {
                    return false;
                }
                baseInfo.pvpFinish = finishBaseArena;

                SSvSkillFinisherArenaBaseData finishOmegaBaseArena = DataContext.GetSkillFinisherOmegaArenaBaseData(finish_id,true,true);
                baseInfo.pvpFinishOmega = finishOmegaBaseArena;


                SSvSkillFinisherArenaBaseData finishCombiBaseArena = DataContext.GetSkillFinisherCombiArenaBaseData(combi_finish_id,true,true);
                baseInfo.pvpFinishCombi = finishCombiBaseArena;
                
                
            }
            return true;
        }
        /// <summary>
        /// Resolves the mind and its omega mind. A mind_id of 0 or less falls back to the unit's
        /// default; if that is also 0 or less, true is returned with the mind fields left null. As
        /// called from MakeInfo, unitBase is the same record as baseInfo.unit.
        /// </summary>
        private bool getCheckMindBase(int mind_id,SSvUnitBaseData unitBase, SSvPilotChipBaseData pilotChipBase, bool checkArena = true)
        {
            //意思
            if( mind_id <= 0)
            {
                mind_id = baseInfo.unit.GetDefaultMindID();
                if (mind_id <= 0)
                {
                    BattleDataLog.Log("mind ID: not have mind.");
                    return true;
                }
            }

            BattleDataLog.Log("mind ID:" + mind_id);
            SSvSkillMindBaseData mindBase = DataContext.GetSkillMindBaseData(mind_id);
            if (mindBase == null)
            {
                return false;
            }

            // Stays -1 when no slot holds mind_id. Chip slots are checked before unit slots and
            // each later match overwrites, so the last matching slot wins: a unit slot beats a
            // chip slot, and skl_m3 beats skl_m1. Example: mind 50 in chip slot 2 and unit slot 1
            // gives skl_m1_omega.
            int omegaMindID = -1;
            // チップの方
            if (pilotChipBase != null)
            {
                if (pilotChipBase.m_skill_id1 == mind_id)
                {
                    omegaMindID = pilotChipBase.m_skill_id1_omega;
                }
                if (pilotChipBase.m_skill_id2 == mind_id)
                {
                    omegaMindID = pilotChipBase.m_skill_id2_omega;
                }
                if (pilotChipBase.m_skill_id3 == mind_id)
                {
                    omegaMindID = pilotChipBase.m_skill_id3_omega;
                }
            }

            // ユニットの方
            if (unitBase.skl_m1 == mind_id)
            {
                omegaMindID = unitBase.skl_m1_omega;
            }

            if (unitBase.skl_m2 == mind_id)
            {
                omegaMindID = unitBase.skl_m2_omega;
            }

            if (unitBase.skl_m3 == mind_id)
            {
                omegaMindID = unitBase.skl_m3_omega;
            }

            // Both omega lookups, normal and arena, use the resolved omegaMindID and are stored
            // without a null check.
            SSvSkillMindBaseData mindOmegaBase = DataContext.GetSkillMindBaseData(omegaMindID,true);

            baseInfo.mind = mindBase;
            baseInfo.mindOmega = mindOmegaBase;

            if (checkArena)
            {
                // With checkArena, a missing arena mind record fails the whole build.
                SSvSkillMindArenaBaseData mindBaseArena = DataContext.GetSkillMindArenaBaseData(mind_id);
                if (mindBaseArena == null)
                {
                    return false;
                }
                baseInfo.pvpMind = mindBaseArena;

                SSvSkillMindArenaBaseData mindOmegaBaseArena = DataContext.GetSkillMindArenaBaseData(omegaMindID,true);
                baseInfo.pvpMindOmega = mindOmegaBaseArena;
            }
            return true;
        }
        /// <summary>
        /// Rebuilds pvpUnitSkillList from the arena table; zero and unknown IDs are dropped, and
        /// the method always returns true.
        /// </summary>
        private bool getPVPUnitSkillBase(int[] abilityIDs)
        {
            //アビリティ
            baseInfo.pvpUnitSkillList.Clear();

            foreach (int abilityID in abilityIDs)
            {
                //0もあるのでスキップ
                if (abilityID == 0) continue;

                BattleDataLog.Log("pvp ability ID:" + abilityID);

                SSvSkillUnitBaseData unitSkillBase = DataContext.GetSkillUnitArenaBaseData(abilityID);
                if (unitSkillBase != null)
                {
                    baseInfo.pvpUnitSkillList.Add(unitSkillBase);
                }
            }
            return true;
        }

        /// <summary>
        /// Fills pvpUnitDesignatedList with at most one entry. The arena unit param for the unit
        /// gives personalize_bonus_id, whose arena skill record
        /// DataUtil.GetSkillWorkDesignatedAbility turns into the stored skill. If either lookup is
        /// null the list stays empty after the Clear.
        /// </summary>
        private bool getPVPPilotDesignatedBonusBase(int unitBaseId_)
        {
            //アビリティ
            baseInfo.pvpUnitDesignatedList.Clear();

            var armUnitParams = DataContext.GetArenaUnitParam(unitBaseId_);

            if (armUnitParams == null)
            {
                return false;
            }

            BattleDataLog.Log("personalize bonus ID:" + armUnitParams.personalize_bonus_id);

            var parsonalityBonus  = DataContext.GetSkillUnitArenaBaseData(armUnitParams.personalize_bonus_id, true);

            if (parsonalityBonus == null)
            {
                return false;
            }

            SSvSkillUnitBaseData unitSkillBase = DataUtil.GetSkillWorkDesignatedAbility(parsonalityBonus);
            baseInfo.pvpUnitDesignatedList.Add(unitSkillBase);
            return true;
        }

        /// <summary>
        /// Turns each pilot chip skill with a nonzero id and rank into a unit skill record through
        /// DataContext, keeping slot order and dropping null slots and failed conversions. A null
        /// array returns false, but only after the list has been cleared.
        /// </summary>
        private bool getPVPPilotAbilityBase(SSvUserPilotChipSkill[] pAbility_)
        {
            baseInfo.pvpUnitPAbilityList.Clear();

            if (pAbility_ == null)
            {
                return false;
            }

            for (var i = 0; i < pAbility_.Length; i++)
            {
                if (pAbility_[i] == null)
                {
                    continue;
                }
                // An id or rank of 0 marks an unused slot.
                if (pAbility_[i].id == 0 || pAbility_[i].rank == 0)
                {
                    continue;
                }

                var abilityBaseData = pAbility_[i];

                BattleDataLog.Log("pilot ability ID:" + abilityBaseData.id);
                var unitSkillBase = DataContext.ConvertGetPilotChipSkillBaseDataToSkillUnitBaseData(abilityBaseData.id, abilityBaseData.rank, true);
                if (unitSkillBase != null)
                {
                    baseInfo.pvpUnitPAbilityList.Add(unitSkillBase);
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds remodelList from the bonus IDs, skipping zeros and unknown IDs, so the list can
        /// be shorter than the input. Example: bns {12, 0, 7} with 7 unknown gives one record.
        /// </summary>
        private bool getCheckRemodelBase(int[] bns_ids)
        {
            //リモ
            baseInfo.remodelList.Clear();
            foreach (int bns_id in bns_ids)
            {
                //0もあるのでスキップ
                if (bns_id == 0) continue;

                BattleDataLog.Log("remodel ID:" + bns_id);
                SSvRemodelBonusBaseData remodelBase = DataContext.GetRemodelBonusBaseData(bns_id);
                if (remodelBase != null)
                {
                    baseInfo.remodelList.Add(remodelBase);
                }
            }
            return true;
        }
        /// <summary>
        /// Same pattern for power-up parts; with the empty array from MakeInfo(SSvUnit), only the
        /// Clear happens.
        /// </summary>
        private bool getCheckPowerUpBase(int[] powerup_ids)
        {
            //パワーアップ
            baseInfo.powerUpList.Clear();
            foreach (int powerup_id in powerup_ids)
            {
                //0もあるのでスキップ
                if (powerup_id == 0) continue;

                BattleDataLog.Log("powerup ID:" + powerup_id);
                SSvPartsBaseData powerUpBase = DataContext.GetPowerUpBaseData(powerup_id);
                if (powerUpBase != null)
                {
                    baseInfo.powerUpList.Add(powerUpBase);
                }
            }
            return true;
        }

        /// <summary>
        /// Stores the attribute IDs themselves, not their records; the lookup only filters out IDs
        /// that have no record.
        /// </summary>
        private bool getCheckUnitAttrBase(int[] attr_ids)
        {
            //ユニット属性
            baseInfo.unitAttrIDList.Clear();
            foreach (int attr_id in attr_ids)
            {
                //0もあるのでスキップ
                if (attr_id == 0) continue;

                BattleDataLog.Log("unit_attr ID:" + attr_id);
                SSvUnitAttributeBaseData unitAttrBase = DataContext.GetUnitAttributeBaseData(attr_id, false);
                if (unitAttrBase != null)
                {
                    baseInfo.unitAttrIDList.Add(attr_id);
                }
            }
            return true;
        }


        /// <summary>
        /// 取得ユニットステータス
        /// </summary>
        public class UnitID
        {
            /// <summary>
            /// Unit master ID; MakeInfo(SSvUnit) fills it from bid.
            /// </summary>
            public int uid;
            /// <summary>
            /// Finish and mind IDs, where 0 or less means the unit's default is used.
            /// </summary>
            public int btl_finish;
            public int btl_mind;
            /// <summary>
            /// Remodel bonus IDs and power-up IDs; 0 entries are skipped by the lookups.
            /// </summary>
            public int[] bns;
            public int[] powerup;

            public int pilot_chip;
            /// <summary>
            /// Read only when checkArena is true; null slots and slots with id or rank 0 are
            /// ignored.
            /// </summary>
            public SSvUserPilotChipSkill[] pilot_ability;
            public bool isDesignated;

            /// <summary>
            /// Combi finish ID for the combi lookups; 0 unless the caller passes one.
            /// </summary>
            public int btl_combi_finish;

            public UnitID(int uid, int btl_finish, int btl_mind, int[] bns, int[] powerup,
                int pilot_chip, SSvUserPilotChipSkill[] pilot_ability, bool isDesignated, int btl_combi_finish=0)
            {
                this.uid = uid;
                this.btl_finish = btl_finish;
                this.btl_mind = btl_mind;
                this.bns = bns;
                this.powerup = powerup;
                this.pilot_chip = pilot_chip;
                this.pilot_ability = pilot_ability;
                this.isDesignated = isDesignated;
                    
                this.btl_combi_finish  =btl_combi_finish;
            }

            /// <summary>
            /// Fills in mind -1 (unit default), three 0 bonuses and power-ups, pilot chip 0, four
            /// new pilot skill objects, not designated and combi 0.
            /// </summary>
            public UnitID(int uid, int finishId = -1)
                : this(uid, finishId, -1, new int[3] {0, 0, 0}, new int[3] {0, 0, 0}, 0,
                    new SSvUserPilotChipSkill[] {new SSvUserPilotChipSkill(), new SSvUserPilotChipSkill(), new SSvUserPilotChipSkill(), new SSvUserPilotChipSkill()}, false)
            {
            }
        }
    }


    /// <summary>
    /// 取得した各データを格納
    /// </summary>
    public class BaseDataInfo
    {
        /// <summary>
        /// Filled by GetBaseData.MakeInfo; the finish and mind fields stay null when the unit has
        /// none, and the omega and combi fields hold whatever their lookups returned.
        /// </summary>
        public SSvUnitBaseData unit;
        public SSvSkillFinisherBaseData finish;
        public SSvSkillFinisherBaseData finishOmega;
        public SSvSkillFinisherBaseData finishCombi;
        public SSvSkillMindBaseData mind;
        public SSvSkillMindBaseData mindOmega;
        public SSvPilotChipBaseData pilot_chip;
        /// <summary>
        /// Set by MakeInfo(SSvUnit) only when the unit carries a chip; other paths leave it null.
        /// </summary>
        public PilotChangePilotCustomModelData.SSvInventoryPilotChipModelData pilot_chip_custom;
        /// <summary>
        /// The lists start empty rather than null, so the helpers can Clear and Add without null
        /// checks.
        /// </summary>
        public List<SSvSkillUnitBaseData> unitSkillList = new List<SSvSkillUnitBaseData>();
        public List<SSvRemodelBonusBaseData> remodelList = new List<SSvRemodelBonusBaseData>();
        public List<SSvPartsBaseData> powerUpList = new List<SSvPartsBaseData>();
        public List<int> unitAttrIDList = new List<int>();

        //PVP用
        public SSvSkillFinisherArenaBaseData pvpFinish;
        /// <summary>
        /// This and the other pvp fields stay null, and the pvp lists empty, unless MakeInfo ran
        /// with checkArena true.
        /// </summary>
        public SSvSkillFinisherArenaBaseData pvpFinishOmega;
        public SSvSkillFinisherArenaBaseData pvpFinishCombi;
        public SSvSkillMindArenaBaseData pvpMind;
        public SSvSkillMindArenaBaseData pvpMindOmega;
        public List<SSvSkillUnitBaseData> pvpUnitSkillList = new List<SSvSkillUnitBaseData>();
        public List<SSvSkillUnitBaseData> pvpUnitPAbilityList = new List<SSvSkillUnitBaseData>();
        public List<SSvSkillUnitBaseData> pvpUnitDesignatedList = new List<SSvSkillUnitBaseData>();

        public BaseDataInfo()
        {
        }

        /// <summary>
        /// Rebuilds unitSkillList from the nonzero IDs that resolve in the normal skill table;
        /// always returns true.
        /// </summary>
        public bool getUnitSkillBase(int[] abitlyIDs)
        {
            //アビリティ
            unitSkillList.Clear();

            foreach(int abilityID in abitlyIDs)
            {
                //0もあるのでスキップ
                if (abilityID == 0) continue;

                BattleDataLog.Log("ability ID:" + abilityID);

                SSvSkillUnitBaseData unitSkillBase = DataContext.GetSkillUnitBaseData(abilityID);
                if (unitSkillBase != null)
                {
                    unitSkillList.Add(unitSkillBase);
                }
            }
            return true;
        }

        /// <summary>
        /// Same filtering as GetBaseData.getCheckUnitAttrBase: rebuilds unitAttrIDList with the
        /// nonzero IDs that have a record, and always returns true.
        /// </summary>
        public bool getUnitAttrBase(int[] attr_ids)
        {
            //ユニットステータスアップのユニット属性
            unitAttrIDList.Clear();
            foreach (int attr_id in attr_ids)
            {
                //0もあるのでスキップ
                if (attr_id == 0) continue;

                BattleDataLog.Log("unit_attr ID:" + attr_id);
                SSvUnitAttributeBaseData unitAttrBase = DataContext.GetUnitAttributeBaseData(attr_id,false);
                if (unitAttrBase != null)
                {
                    unitAttrIDList.Add(attr_id);
                }
            }
            return true;
        }
    }
}
