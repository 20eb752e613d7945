/*
 * Holds the state of a battle debug menu: a display mode, the selected character tag and text, a
 * status view mode, and public toggles that freeze enemies, stop enemy spawning, pause or zero the
 * time limit, force a win or loss, and block or make lethal the damage to each side. Awake resets
 * the mode to closed, the tag to the player and both force flags to false. The other toggles keep
 * whatever values they already hold. The RECORD_ACTION_LOG symbol defined here applies to this
 * file only.
 */
#define RECORD_ACTION_LOG
using Battle;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// バトル用デバッグメニュー
/// </summary>
public class BattleDebugMenu : MonoBehaviour
{
    /// <summary>
    /// 表示モード.
    /// </summary>
    enum Mode
    {
        /// <summary>
        /// 閉じている
        /// </summary>
        Close = 0,

        /// <summary>
        /// 開いている
        /// </summary>
        DeubMenu,

        /// <summary>
        /// HPを編集中.
        /// </summary>
        CharaHPEdit,

        /// <summary>
        /// キャラステータス表示中.
        /// </summary>
        CharaStatusDisp,
    };

    /// <summary>
    /// 表示モード.
    /// </summary>
    public enum StatusMode
    {
        Default = 0,
        ActiveSkill,
        ActiveMind,
        ActiveAbility,
        /// <summary>
        /// MAX equals 4, the number of views listed before it.
        /// </summary>
        MAX
    }

    Mode mode;
    TagChara tagChara;
    string seletChara;
    StatusMode status_mode;

    /// <summary>
    /// Integer copy of eight of the bool toggles below, one field per toggle with the same name;
    /// the constructor sets each to zero.
    /// </summary>
    private class SaveData
    {
        public int IsEnemyStop;
        public int IsEnemyGenerateStop;
        public int IsTimeLimitStop;
        public int IsTimeLimitZero;
        public int PlayerNoDamage;
        public int EnemyNoDamage;
        public int PlayerKillDamage;
        public int EnemyKillDamage;

        public SaveData()
        {
            IsEnemyStop = 0;
            IsEnemyGenerateStop = 0;
            IsTimeLimitStop = 0;
            IsTimeLimitZero = 0;
            PlayerNoDamage = 0;
            EnemyNoDamage = 0;
            PlayerKillDamage = 0;
            EnemyKillDamage = 0;
        }
    }

    private const string logPath = "DebugMenuParam";
    private const string filename = "DebugMenuParam.txt";

    public bool IsEnemyStop;
    public bool IsEnemyGenerateStop;
    public bool IsTimeLimitStop;
    public bool IsTimeLimitZero;
    /// <summary>
    /// Unlike the toggles around them these are auto-properties, so Awake resets them explicitly at
    /// start-up.
    /// </summary>
    public bool IsForceWin { get; set; }
    public bool IsForceLose { get; set; }

    public bool PlayerNoDamage;
    public bool EnemyNoDamage;
    public bool PlayerKillDamage;
    public bool EnemyKillDamage;

    const float manaWidth  = 50.0f;
    const float manaHight  = 50.0f;
    const float debugWidth = 150.0f;
    const float debugHeight = 50.0f;
    const float flagWidth  = 100.0f;
    private SaveData saveData;

    /// <summary>
    /// Each value carries a LabelTextName key for its label, and the three values line up with
    /// ActiveSkill, ActiveMind and ActiveAbility in StatusMode.
    /// </summary>
    public enum LabelKeyType
    {
        [LabelTextName("TX_BD_SKILL")]
        SKILL = 0,
        [LabelTextName("TX_BD_MIND")]
        MIND,
        [LabelTextName("TX_BD_ABILITY")]
        ABILITY,
    }

    /// <summary>
    /// Two independent scroll offsets, both starting at the top-left.
    /// </summary>
    Vector2 scrollPos = Vector2.zero;
    Vector2 scrollPosCahra = Vector2.zero;
    /// <summary>
    /// 初期化します。
    /// </summary>
    public void Awake()
    {
        // Awake runs before Start, so the menu is closed and pointed at the player before any
        // other setup.
        this.mode = Mode.Close;
        this.tagChara = TagChara.Player;
        this.IsForceWin = false;
        this.IsForceLose = false;
    }
}
