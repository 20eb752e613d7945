/*
 * Holds the state of a PvP debug window. Serialized fields link the scene's buttons, toggles and
 * inputs. The per-side DebugDamageClass toggles line up with the DamageMode values. charaEditTog
 * and editDir are used with CharaEditIndex slots. Private fields track the current display mode,
 * selected edit slot and status mode, along with a reusable StringBuilder and a slot-to-character
 * dictionary.
 */
using UnityEngine;

public class PVPDebugWin : MonoBehaviour
{
	/// <summary>
	/// Five modes, one per toggle in DebugDamageClass: normal, noDamage, kill, hp, avoid.
	/// </summary>
	public enum DamageMode
	{
		NORMAL,
		NO_DAMAGE,
		KILL,
		HP,
		AVOID
	}

	public enum CutinMode
	{
		NORMAL,
		MOVIE
	}

	public enum CharaDispMode
	{
		DETAIL,
		EDIT
	}

	/// <summary>
	/// Slots 0 to 4 are player characters, 5 to 9 enemies, 10 and 11 the two ships; MAX is 12, the
	/// slot count.
	/// </summary>
	public enum CharaEditIndex
	{
		PLAYER_1,
		PLAYER_2,
		PLAYER_3,
		PLAYER_4,
		PLAYER_5,
		ENEMY_1,
		ENEMY_2,
		ENEMY_3,
		ENEMY_4,
		ENEMY_5,
		PLAYER_SHIP,
		ENEMY_SHIP,
		MAX
	}

	/// <summary>
	/// MAX equals 5, the number of real modes before it.
	/// </summary>
	public enum StatusMode
	{
		Default,
		ActiveSkill,
		ActiveMind,
		ActiveAbility,
		ActiveFormation,
		MAX
	}

	/// <summary>
	/// Serializable so Unity exposes the nested toggles of player and enemy in the inspector.
	/// </summary>
	[System.Serializable]
	public class DebugDamageClass
	{
		public UIToggle normal;

		public UIToggle noDamage;

		public UIToggle kill;

		public UIToggle hp;

		public UIToggle avoid;
	}

	private const string Group = "pvp_debug_win";

	private static PVPDebugWin inst;

	[SerializeField]
	private UIEventListener closeBtn;

	[SerializeField]
	private UIEventListener win;

	[SerializeField]
	private UIEventListener lose;

	[SerializeField]
	private UIEventListener addPlayerCore;

	[SerializeField]
	private UIEventListener addEnemyCore;

	[SerializeField]
	private UIEventListener debugToolBtn;

	[SerializeField]
	private UIEventListener charaInfoBtn;

	[SerializeField]
	private UIEventListener charaChangeDispModeBtn;

	[SerializeField]
	private DebugDamageClass player;

	[SerializeField]
	private DebugDamageClass enemy;

	[SerializeField]
	private UIToggle playerCriticalDmgTog;

	[SerializeField]
	private UIToggle enemyCriticalDmgTog;

	[SerializeField]
	private UIToggle playerDmgGuardTog;

	[SerializeField]
	private UIToggle enemyDmgGuardTog;

	[SerializeField]
	private UIToggle enemyMoveStop;

	[SerializeField]
	private UIToggle cutinMovie;

	[SerializeField]
	private UIToggle moveValue;

	[SerializeField]
	private GameObject debugObj;

	[SerializeField]
	private GameObject charaDatasObj;

	[SerializeField]
	private GameObject detailObj;

	[SerializeField]
	private GameObject editObj;

	[SerializeField]
	private UILabel dataListTxt;

	[SerializeField]
	private UIScrollView detailScrollView;

	[SerializeField]
	private UIToggle[] charaEditTog;

	[SerializeField]
	private UILabel charaName;

	[SerializeField]
	private UIInput hpInput;

	[SerializeField]
	private UIInput hpMaxInput;

	[SerializeField]
	private UIInput hitInput;

	[SerializeField]
	private UIInput avoidInput;

	[SerializeField]
	private UIInput shadowInput;

	[SerializeField]
	private UIToggle shadowDebug;

	[SerializeField]
	private UIToggle guardDebug;

	[SerializeField]
	private UIToggle barrierDebug;

	[SerializeField]
	private UIToggle barrier2Debug;

	[SerializeField]
	private UIToggle forceDamage;

	[SerializeField]
	private GameObject filterRoot;

	[SerializeField]
	private UIPopupList filterPopupList;

	[SerializeField]
	private UIEventListener playerBattleShipBtn;

	[SerializeField]
	private UIEventListener enemyBattleShipBtn;

	[SerializeField]
	private UIEventListener statusModeBtn;

	/// <summary>
	/// Enum fields start at their first member: DETAIL, PLAYER_1 and Default.
	/// </summary>
	private CharaDispMode charaDispMode;

	private CharaEditIndex charaEditIndex;

	private StatusMode mode_status;

	/// <summary>
	/// One builder kept per window so text can be rebuilt without new allocations each time.
	/// </summary>
	private System.Text.StringBuilder sb = new System.Text.StringBuilder();

	/// <summary>
	/// Dictionary keys are unique, so each edit slot maps to at most one character.
	/// </summary>
	private System.Collections.Generic.Dictionary<CharaEditIndex, CharaBehavior> editDir = new System.Collections.Generic.Dictionary<CharaEditIndex, CharaBehavior>();
}
