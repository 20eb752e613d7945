/*
 * Decides each check whether the current battle wave is won, lost or still going, using the wave's
 * win_cond code, the battle rule and the live character lists. GetWaveStatus runs its checks in a
 * fixed order: defeat of the target enemies wins first, then time up, player or ship loss, enemies
 * crossing the line and raid time up can each lose. Raid results also work out and store the raid
 * boss damage in BattleDataManager. WinCondition is kept as a static Instance. WaveStatus reuses
 * one shared object for None results and returns fresh copies for Clear or Lose, so a stored
 * outcome is not overwritten later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Battle;
using Battle.UI;
using Stage;

public partial class WinCondition
{
    /// <summary>
    /// Display names keyed by win_cond code 0 to 4; GetWinCondName falls back to code 0 for any
    /// other key.
    /// </summary>
    private Dictionary<int, string> battleWinCondName = new Dictionary<int, string>()
                        {
                            { 0, "敵をすべて撃破しろ" },
                            { 1, "敵戦艦を撃破しろ" },
                            { 2, "ボスを撃破しろ" },
                            { 3, "ターゲットを破壊しろ" },
                            { 4, "ターゲットを防衛しろ" }
                        };

    /// <summary>
    /// Set only by Create and cleared by Destroy.
    /// </summary>
    public static WinCondition Instance { get; private set; }
    /// <summary>
    /// Party size at battle start; under BattleShipUnitDeath the player loses as soon as fewer
    /// characters than this are alive.
    /// </summary>
    public int FirstPartyNum { get; set; }

    /// <summary>
    /// Repeat calls keep the existing instance.
    /// </summary>
    public static void Create()
    {
        if (Instance == null)
        {
            Instance = new WinCondition();
        }
    }

    public static void Destroy()
    {
        Instance = null;
        // Also drops the shared WaveStatus, so the next Set starts from a new object.
        WaveStatus.Destroy();
    }

    public int GetBattleWinCond(SSvEnemyWave[] waves)
    {
        // Uses the last wave's condition. An empty array gives index -1, which GetWinCond turns
        // into 0.
        return GetWinCond(waves, waves.Length - 1);
    }

    public int GetWinCond(SSvEnemyWave[] waves, int waveNo)
    {
        if (waves == null)
        {
            return 0;
        }

        // Any index outside the array, and an empty array, falls back to condition 0.
        if (waves.Length == 0 || waveNo < 0 || waveNo >= waves.Length)
        {
            return 0;
        }

        return waves[waveNo].win_cond;
    }

    public string GetWinCondName(int winCond)
    {
        if (battleWinCondName.ContainsKey(winCond))
        {
            return battleWinCondName[winCond];
        }
        // Unknown codes show the "defeat all enemies" name of code 0.
        return battleWinCondName[0];
    }

#region Status

    public enum ClearStatus
    {
        None,
        Clear,
        Lose
    }

    /// <summary>
    /// Result of GetWaveStatus: outcome, whether a loss came from time up or from crossing the
    /// line, and any raid boss damage.
    /// </summary>
    public class WaveStatus
    {
        public ClearStatus Status;
        public bool IsTimeUpLose;
        public bool IsOverLine;
        public int RaidBossDamage;

        /// <summary>
        /// Shared object that every Set call overwrites and that is returned for None results.
        /// </summary>
        private static WaveStatus _instatnce = null;

        public WaveStatus() {}

        public static WaveStatus Set(ClearStatus status,
                                    bool timeup = false,
                                    bool overline = false,
                                    int raidBossDamage = 0)
        {
            if (_instatnce == null)
            {
                _instatnce = new WaveStatus();
            }

            _instatnce.Status = status;
            _instatnce.IsTimeUpLose = timeup;
            _instatnce.IsOverLine = overline;
            _instatnce.RaidBossDamage = raidBossDamage;

            // For Clear or Lose a new copy is returned, so a caller keeping it is not affected by
            // later calls that overwrite the shared object.
            if (_instatnce.Status != ClearStatus.None)
            {
                return new WaveStatus() { Status = status, IsTimeUpLose = timeup, IsOverLine = overline, RaidBossDamage = raidBossDamage };
            }

            return _instatnce;
        }

        public static void Destroy()
        {
            _instatnce = null;
        }
    }

    /// <summary>
    /// Checks run in priority order. If the target is defeated in the same check as time runs out,
    /// the result is Clear.
    /// </summary>
    public WaveStatus GetWaveStatus(daBattleRule.HeavenRule rule, int waveNo, float limitTime, bool isRaid, float raidLimitTime)
    {
        // A wave number out of range, or a stage change in progress, reports no outcome.
        if (waveNo < 0 || waveNo >= BattleDataManager.MaxWaveNo)
        {
            return WaveStatus.Set(ClearStatus.None);
        }

        if (SpStageManager.IsChanging)
        {
            return WaveStatus.Set(ClearStatus.None);
        }

        // Read only after the range check so the index is valid.
        var bd = BattleDataManager.enemy_wave[waveNo];

        //　指定の敵を倒したか
        if(isDefeat(bd, isRaid))
        {
            // Raid damage is computed and stored whenever a raid wave ends, including on a win.
            int damage = 0;
            if (isRaid)
                damage = calcRaidBossDamage();
            return WaveStatus.Set(ClearStatus.Clear, raidBossDamage: damage);
        }

        // 時間切れか
        if(isTimeUp(limitTime, bd, isRaid))
        {
            int damage = 0;
            if (isRaid)
                damage = calcRaidBossDamage();
            // For win_cond 4 (defense), surviving until the timer runs out counts as a win; for
            // other conditions it is a time-up loss.
            if (bd.win_cond == 4)
            {
                return WaveStatus.Set(ClearStatus.Clear, raidBossDamage: damage);
            }
            else
            {
                return WaveStatus.Set(ClearStatus.Lose, timeup: true, raidBossDamage: damage);
            }
        }

        // プレイヤキャラ or 戦艦が消滅したか
        if(isPlayerDead(rule, bd.win_cond))
        {
            // A loss with no time-up or line flag also covers the ship or defended map chip being
            // gone.
            int damage = 0;
            if (isRaid)
                damage = calcRaidBossDamage();
            return WaveStatus.Set(ClearStatus.Lose, raidBossDamage: damage);
        }

        //　プレイヤキャラがライン超えした
        if(isOverLine(rule))
        {
            // A line crossing is reported without raid damage, unlike the other outcomes.
            return WaveStatus.Set(ClearStatus.Lose, overline: true);
        }

        // Raidの場合はRaidの時間切れ
        if(isRaidtimeUp(isRaid, raidLimitTime))
        {
            // isRaidtimeUp is only true for raids, so this branch always computes damage.
            int damage = 0;
            if (isRaid)
                damage = calcRaidBossDamage();
            return WaveStatus.Set(ClearStatus.Lose, timeup: true, raidBossDamage: damage);
        }

        // No condition met; the shared object is returned with status None.
        return WaveStatus.Set(ClearStatus.None);
    }

    /// <summary>
    /// Raids use their own timer in isRaidtimeUp, so this check never ends a raid.
    /// </summary>
    private bool isTimeUp(float limitTime, SSvEnemyWave wave, bool isRaid)
    {
        if (isRaid)
        {
            return false;
        }

        // A wave time of 0 or less means the wave has no time limit.
        if (wave.time <= 0)
        {
            return false;
        }

        return (limitTime <= 0f) ? true :  false;
    }

    /// <summary>
    /// Returns true when the party, the ship or the defended map chip is lost, depending on the
    /// rule and win condition.
    /// </summary>
    private bool isPlayerDead(daBattleRule.HeavenRule rule, int winCond)
    {
        // チュートリアルの時は負けない
        if (Tutorial.TutorialManager.IsTutorial) return false;

        // Counts alive player characters that move as characters, which leaves ships and map chips
        // out of the count.
        var chList = CharaManager.Search(TagChara.Player, TagMove.Chara, TagStatus.Alive);
        int charaNum = chList.Count();

        // キャラ 0 or (戦艦部隊消滅 )
        if (rule == daBattleRule.HeavenRule.BattleShipUnitDeath)
        {
            // For example, FirstPartyNum 4 with 3 alive loses at once, while other rules lose only
            // when 0 are left.
            if (charaNum < FirstPartyNum)
            {
                return true;
            }
        }
        else
        {
            if (charaNum == 0)
            {
                return true;
            }
        }

        //戦艦消滅
        bool shipDead = true;
        // Ship loss is assumed unless the rule has no ship (Original, no-ship tutorial battles,
        // PvP); any qualifying living ship below then clears the flag.
        if (   rule == daBattleRule.HeavenRule.Original 
            || Tutorial.TutorialManager.IsNoShipBattle
            || BattleDataManager.battle.rule.isPVP) 
        {
            shipDead = false;
        }  

        //マップチップ消滅(ダメージタイプの防衛戦の場合)
        bool mapchipDead = true;
        // Only defense waves (win_cond 4) can be lost by losing the map chip.
        if(winCond != 4)
        {
            mapchipDead = false;
        }

        // Only alive and active player units are checked, so an inactive ship or map chip does not
        // clear its flag.
        CharaManager.Search(TagChara.Player, TagMove.All, TagStatus.AliveActive)
            .ReadonlyForEach(chr =>
                {
                    if (chr._battleParamInfo.moveType == MOVE_TYPE.SHIP)
                    {
                        // Under BattleShipNoDamage only a ship at full hp counts as alive, so any
                        // damage to it loses the battle.
                        if (rule == daBattleRule.HeavenRule.BattleShipNoDamage)
                        {
                            if (chr._battleParamInfo.hp >= chr._battleParamInfo.hpMax)
                            {
                                shipDead = false;
                            }
                        }
                        else
                        {
                            shipDead = false;
                        }
                    }

                    // Any single living map chip is enough to keep the defense going.
                    if (chr._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
                    {
                        mapchipDead = false;
                    }
                });

        // Either loss is enough to lose.
        return (shipDead || mapchipDead);
    }

    /// <summary>
    /// Only the Original rule ends the battle when an alive, active enemy is out of bounds.
    /// </summary>
    private bool isOverLine(daBattleRule.HeavenRule rule)
    {
        if (rule == daBattleRule.HeavenRule.Original)
        {
            return CharaManager.Search(TagChara.Enemy, TagMove.All, TagStatus.AliveActive)
                .Any(chara => GroundManager.isEnemyOutbound(chara._transform.position));
        }
        return false;
    }

    /// <summary>
    /// Counts the enemies with hp above 0 that the win condition targets; the wave counts as
    /// defeated when that count is 0.
    /// </summary>
    private bool isDefeat(SSvEnemyWave wave, bool isRaid)
    {
        // -1 means no type filter, so every enemy counts toward the total.
        int enemyType = -1;
        int raidTarget = -1;

        switch (wave.win_cond)
        {
            case 0:
            default:
                break;
            // Codes 1 to 3 restrict the count to one enemy type; 0, 4 and any unknown code count
            // every enemy.
            case 1:
                enemyType = (int)EnemyInfo.TYPE.BATTLESHIP;
                break;
            case 2:
                enemyType = (int)EnemyInfo.TYPE.BOSS;
                // In a raid the boss condition also counts the raid boss, so it must be beaten
                // too.
                if (isRaid)
                    raidTarget = (int)EnemyInfo.TYPE.RAID;
                break;
            case 3:
                enemyType = (int)EnemyInfo.TYPE.TARGET;
                break;
            case 4: //防衛戦の場合は敵の全滅で勝利
                break;
        }

        // TagStatus.All includes inactive enemies, so an enemy counts as long as its hp is above
        // 0.
        int alive = CharaManager.Search(TagChara.Enemy, TagMove.All, TagStatus.All)
            .Count(chara =>
                {
                    if(chara._battleParamInfo.hp > 0)
                    {
						if( enemyType == -1 || enemyType == chara._enemyInfo.type )
                        {
                            // In PvPDefault with no type filter, enemy battleships are left out of
                            // the count, so clearing every other enemy wins.
                            if( BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.PvPDefault && enemyType == -1)
                            {
                                if( chara._enemyInfo.type != (int)EnemyInfo.TYPE.BATTLESHIP)
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return true;
                            }
                        }
                        
                        // Counts the raid boss even when it does not match enemyType.
                        if ( raidTarget == chara._enemyInfo.type)
                            return true;
                    }

                    return false;
                });

        // For example, win_cond 1 with every battleship at 0 hp gives 0 here even if other enemy
        // types are still alive.
        if (alive == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only raids can run out of raid time; a limit of 0 or below means it has expired.
    /// </summary>
    private bool isRaidtimeUp(bool isRaid, float raidLimitTime)
    {
        if (isRaid && raidLimitTime <= 0f)
        {
            return true;
        }

        return false;
    }
#endregion

    /// <summary>
    /// Damage dealt to the raid boss in this battle, also written to BattleDataManager; 0 when no
    /// raid boss is present.
    /// </summary>
    private int calcRaidBossDamage()
    {
        int damage = 0;

        // raidボスの存在チェック
        var boss = CharaManager.Search(TagChara.Enemy, TagMove.All, TagStatus.All)
            .FirstOrNull(chara => chara._enemyInfo.type == (int)EnemyInfo.TYPE.RAID);

        // The boss is searched among all enemies, so a defeated or inactive raid boss is still
        // found.
        if (boss != null)
        {
            // ダメージをBattleDataManagerに保存しておく
            int return_hp = boss._battleParamInfo.hp;

            // After a continue, damage is measured from the hp at the end of the previous attempt.
            // For example, 7500 then and 6000 now gives 1500, and 7500 is kept as the previous
            // value.
            if ( BattleDataManager.raid_boss_continue_count > 0 )
            {
                // コンティニューした場合の処理
                BattleDataManager.raid_boss_one_battle_hp_prev = BattleDataManager.raid_boss_one_battle_hp;
                // Measured from the stored one-battle hp, not the boss's full raid hp.
                damage = ( BattleDataManager.raid_boss_one_battle_hp - return_hp );
                
                BattleDataManager.raid_boss_one_battle_hp = return_hp;
                BattleDataManager.raid_boss_one_battle_damage = damage;
                return BattleDataManager.raid_boss_one_battle_damage;
            }
            
            //　通常の処理
            damage = ( BattleDataManager.raid_boss_hp - return_hp );
            
            // 最後のバトルで与えたダメージを保存
            BattleDataManager.raid_boss_one_battle_hp = return_hp;
            // First attempt: damage is measured from raid_boss_hp. For example, 10000 at the start
            // and 7500 now gives 2500, and 7500 becomes the base for a later continue.
            BattleDataManager.raid_boss_one_battle_damage = damage;
            return BattleDataManager.raid_boss_one_battle_damage;
        }
        return damage;
    }

    /// <summary>
    /// True when any enemy entry in the wave has repeat set to 1; an empty enemy list gives false.
    /// </summary>
    private bool isInfiniteEnemy(SSvEnemyWave wave)
    {
        foreach (var e in wave.enemy)
        {
            if (e.repeat == 1)
            {
                return true;
            }
        }
        return false;
    }
}
