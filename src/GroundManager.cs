using System.Collections.Generic;
using Stage;
using UnityEngine;

/// <summary>
/// The battle field: its grid of cells (groundWidth columns from groundStartX, groundDepth rows),
/// the conversion between cells and world positions, the areas of each side, and the stage that
/// lies under the grid (grid and background prefabs, background colour, map chips).
///
/// Cells are one world unit wide and deep: column x spans world x from x to x + 1 and row z
/// spans world z from z to z + 1, so GetPos gives the middle of a cell, or its corner when
/// isCenter is false. The player's side is the high x end (its battleship stands past the last
/// column), the enemy's the low x end.
/// </summary>
public class GroundManager : MonoBehaviour
{
	/// <summary>
	/// Layout of the battle grid (quest grid code), as the grid prefabs are named.
	/// </summary>
	public enum GridType
	{
		Grid4Line1Screen,
		Grid3Line1Screen,
		Grid4Line3ScreenBoth,
		Grid4Line2Screen,
		Grid4Line3Screen,
		Grid3Line2Screen,
		Grid3Line3Screen,
		Grid3Line3ScreenBoth,
	}

	/// <summary>
	/// How the background is coloured: normally, or darkened while a skill is shown.
	/// </summary>
	public enum eBgColorMode
	{
		None,
		SkillDisp,
	}

	/// <summary>
	/// Columns of one screen; each further screen adds ScreenWidth - 1 columns on the enemy side.
	/// </summary>
	private const int ScreenWidth = 7;

	/// <summary>
	/// Last column of the player's side; its battleship stands on the next one.
	/// </summary>
	private const int PlayerEndX = 6;

	/// <summary>
	/// First column of the player's half of one screen.
	/// </summary>
	private const int PlayerFrontX = 3;

	/// <summary>
	/// Columns the PvP field reaches past the enemy end of one screen.
	/// </summary>
	private const int PvPExtraWidth = 4;

	/// <summary>
	/// Background colour while the captain's skill is shown.
	/// </summary>
	private static readonly Color CaptainSkillColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	public static int groundWidth = ScreenWidth;
	public static int groundDepth = 4;
	public static int groundStartX = 0;
	public static int enemyShipLine = 0;
	public static int moveLine = PlayerFrontX;
	public static int frontLine = PlayerFrontX;

	private static GroundManager _instance = null;

	private StageDataManager _stageData = new StageDataManager();
	private MapchipsManager _mapchips = null;
	private Transform _chipsRoot = null;
	private int _mapsetID = 0;

	private Material[] _bgMaterials = new Material[0];
	private Color[] _bgBaseColors = new Color[0];
	private Color[] _bgFromColors = new Color[0];
	private Color _bgTargetColor = Color.white;
	private float _bgFadeTime = 0f;
	private float _bgFadeCounter = 0f;
	private bool _bgTargetIsBase = true;
	private eBgColorMode _bgColorMode = eBgColorMode.None;

	public static GroundManager Get()
	{
		return _instance;
	}

	public GameObject GetBgPrefab
	{
		get { return _stageData.BgPrefab; }
	}

	public Camera GetModelCamera
	{
		get { return StageDataManager.ModelCamera; }
	}

	public Collider GridColider
	{
		get { return _stageData.GridColider; }
	}

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
		if (_mapchips != null)
		{
			_mapchips.Dispose();
			_mapchips = null;
		}
		_stageData.Dispose();
		// the next battle's level is made on the one-screen four-line field, as the first one is:
		// EnemyManager sizes its warning arrays from groundDepth and groundWidth when the level is
		// made, before that battle's Initialize sets its own field
		groundWidth = ScreenWidth;
		groundDepth = 4;
		groundStartX = 0;
		enemyShipLine = 0;
		moveLine = PlayerFrontX;
		frontLine = PlayerFrontX;
	}

	private void Update()
	{
		UpdateBgColor(Time.deltaTime);
	}

	#region layout

	/// <summary>
	/// First column of the field for the rule and screen count.
	/// </summary>
	public static int GetStartX(daBattleRule.HeavenRule rule, daBattleRule.GridScreen screen)
	{
		int screens = 1;
		switch (screen)
		{
		case daBattleRule.GridScreen.Screen2: screens = 2; break;
		case daBattleRule.GridScreen.Screen3: screens = 3; break;
		}
		int startX = -(ScreenWidth - 1) * (screens - 1);
		if (rule == daBattleRule.HeavenRule.PvPDefault && screens == 1)
		{
			startX -= PvPExtraWidth;
		}
		return startX;
	}

	/// <summary>
	/// Layout of a quest grid code; codes with no layout of their own are one screen wide.
	/// </summary>
	public static GridType GetGridType(int battleGrid)
	{
		switch (battleGrid)
		{
		case 1: return GridType.Grid3Line1Screen;
		case 2: return GridType.Grid4Line3ScreenBoth;
		case 3: return GridType.Grid4Line2Screen;
		case 4: return GridType.Grid4Line3Screen;
		case 5: return GridType.Grid3Line2Screen;
		case 6: return GridType.Grid3Line3Screen;
		case 8: return GridType.Grid3Line1Screen;
		}
		return GridType.Grid4Line1Screen;
	}

	/// <summary>
	/// Sets the field's size and lines for the battle rule.
	/// </summary>
	private static void SetLayout(daBattleRule rule)
	{
		if (rule == null)
		{
			return;
		}
		groundDepth = rule.line == daBattleRule.GridLine.Line3 ? 3 : 4;
		groundStartX = GetStartX(rule.rule, rule.screen);
		groundWidth = PlayerEndX - groundStartX + 1;
		enemyShipLine = groundStartX;
		moveLine = PlayerFrontX;
		frontLine = PlayerFrontX;
	}

	#endregion

	#region cells and positions

	/// <summary>
	/// World position of the cell: its middle, or its corner when isCenter is false.
	/// </summary>
	public static Vector3 GetPos(int x, int z, bool isCenter = true)
	{
		return GetPosFloatGrid(x, z, isCenter);
	}

	/// <summary>
	/// World position of a grid position that may lie between cells.
	/// </summary>
	public static Vector3 GetPosFloatGrid(float x, float z, bool isCenter)
	{
		float offset = isCenter ? 0.5f : 0f;
		return new Vector3(x + offset, 0f, z + offset);
	}

	/// <summary>
	/// Column of the world position.
	/// </summary>
	public static int GetGroundX(Vector3 pos)
	{
		return Mathf.FloorToInt(pos.x);
	}

	/// <summary>
	/// Column of the world x (and z).
	/// </summary>
	public static int GetGroundX(float x, float z)
	{
		return Mathf.FloorToInt(x);
	}

	/// <summary>
	/// Grid x of the world position, between cells too.
	/// </summary>
	public static float GetGroundFloatX(float x, float z)
	{
		return x - 0.5f;
	}

	public static float GetGroundFloatX(Vector3 pos)
	{
		return GetGroundFloatX(pos.x, pos.z);
	}

	/// <summary>
	/// Row of the world z, kept on the field.
	/// </summary>
	public static int GetGroundZ(float z)
	{
		return Mathf.Clamp(Mathf.FloorToInt(z), 0, groundDepth - 1);
	}

	/// <summary>
	/// Grid z of the world z, between cells too.
	/// </summary>
	public static float GetGroundFloatZ(float z)
	{
		return z - 0.5f;
	}

	/// <summary>
	/// Grid position (x, 0, z) of the world position, between cells too.
	/// </summary>
	public static Vector3 GetGroundPos(Vector3 pos)
	{
		return new Vector3(GetGroundFloatX(pos.x, pos.z), 0f, GetGroundFloatZ(pos.z));
	}

	/// <summary>
	/// Cell of the world position as (column, 0, row).
	/// </summary>
	public static Vector3 GetGroundXZ(Vector3 pos)
	{
		return new Vector3(GetGroundX(pos), 0f, GetGroundZ(pos.z));
	}

	/// <summary>
	/// Middle of the cell the world position lies in.
	/// </summary>
	public static Vector3 GetPosFromCharaPos(Vector3 pos)
	{
		return GetPos(GetGroundX(pos), GetGroundZ(pos.z), true);
	}

	/// <summary>
	/// Offset of a unit's body from its cell position.
	/// </summary>
	public static Vector3 GetOffsetChara()
	{
		return Vector3.zero;
	}

	/// <summary>
	/// Offset of an effect from the position it is played at.
	/// </summary>
	public static Vector3 GetOffsetEffect()
	{
		return Vector3.zero;
	}

	/// <summary>
	/// Index of the cell's enemy warning circle: row by row, index = z × groundWidth + x.
	/// </summary>
	public static int EnemyGroundSignPos(int x, int z)
	{
		int index = z * groundWidth + x;
		return Mathf.Clamp(index, 0, groundDepth * groundWidth - 1);
	}

	#endregion

	#region areas

	/// <summary>
	/// Where units may stand, in world x and z: from the middle of the first cell to the middle of
	/// the last.
	/// </summary>
	public static Rect GetInboundRect()
	{
		Vector3 min = GetPos(groundStartX, 0, true);
		Vector3 max = GetPos(groundStartX + groundWidth - 1, groundDepth - 1, true);
		return new Rect(min.x, min.z, max.x - min.x, max.z - min.z);
	}

	/// <summary>
	/// True when the world x lies on the field, widened by the margin (narrowed when negative).
	/// </summary>
	public static bool isInboundX(Vector3 pos, float margin = 0f)
	{
		Rect rect = GetInboundRect();
		return pos.x >= rect.xMin - margin && pos.x <= rect.xMax + margin;
	}

	public static bool isInbound(Vector3 pos)
	{
		Rect rect = GetInboundRect();
		return isInboundX(pos) && pos.z >= rect.yMin && pos.z <= rect.yMax;
	}

	/// <summary>
	/// True when an enemy has gone past the player's end of the field.
	/// </summary>
	public static bool isEnemyOutbound(Vector3 pos)
	{
		return pos.x > GetInboundRect().xMax;
	}

	/// <summary>
	/// True when a unit of the side stands on the column next to the other side's battleship.
	/// </summary>
	public static bool IsInboundShipX(Vector3 pos, eCharaType type)
	{
		int x = GetGroundX(pos);
		if (type == eCharaType.ENEMY)
		{
			return x >= groundStartX + groundWidth - 1;
		}
		return x <= enemyShipLine;
	}

	/// <summary>
	/// True when the position lies on the player's half (from frontLine).
	/// </summary>
	public static bool IsFrontLineArea(Vector3 pos)
	{
		return GetGroundX(pos) >= frontLine;
	}

	/// <summary>
	/// The position kept on the field; isInBound tells whether it had to be moved.
	/// </summary>
	public static Vector3 InboundArea(Vector3 pos, eCharaType type, ref bool isInBound, eDirectionType dir, bool isSkill = false)
	{
		Rect rect = GetInboundRect();
		Vector3 result = pos;
		result.x = Mathf.Clamp(pos.x, rect.xMin, rect.xMax);
		result.z = Mathf.Clamp(pos.z, rect.yMin, rect.yMax);
		isInBound = result.x != pos.x || result.z != pos.z;
		return result;
	}

	/// <summary>
	/// Column an enemy that appears on its battleship's line first moves to.
	/// </summary>
	public static int GetEnemyDefaultMoveX()
	{
		return enemyShipLine + 1;
	}

	/// <summary>
	/// Column a shooting enemy stops at: short-range shooters come up to the column before the
	/// player's half, middle-range shooters one column further back, others stay by their ship.
	/// </summary>
	public static int GetEnemyShooterMoveX(MOVE_TYPE moveType)
	{
		switch (moveType)
		{
		case MOVE_TYPE.SHORT_SHOOTER:
		case MOVE_TYPE.SHORT_SHOOTER_SHIP:
			return frontLine - 1;
		case MOVE_TYPE.MIDDLE_SHOOTER:
		case MOVE_TYPE.MIDDLE_SHOOTER_SHIP:
			return frontLine - 2;
		}
		return GetEnemyDefaultMoveX();
	}

	/// <summary>
	/// Where the side's battleship blows up: past the side's end of the field, on the middle row.
	/// </summary>
	public static Vector3 GetShipExplosionPos(eCharaType type)
	{
		float z = (groundDepth - 1) * 0.5f;
		if (type == eCharaType.ENEMY)
		{
			return GetPosFloatGrid(enemyShipLine - 1, z, true);
		}
		return GetPosFloatGrid(groundStartX + groundWidth, z, true);
	}

	/// <summary>
	/// A random point of a boss's blast box.
	/// </summary>
	public static Vector3 GetBossExplosionPos(Vector3 center, Vector3 size)
	{
		return center + new Vector3(Random.Range(-size.x, size.x), Random.Range(-size.y, size.y), Random.Range(-size.z, size.z));
	}

	#endregion

	#region stage

	/// <summary>
	/// Sets the field up for the battle rule and loads the grid, the first wave's background and,
	/// outside PvP, its map chips.
	/// </summary>
	public void Initialize(bool isPVP)
	{
		daBattleRule rule = BattleDataManager.battle != null ? BattleDataManager.battle.rule : null;
		SetLayout(rule);

		_stageData.ClearGrid();
		if (rule != null)
		{
			_stageData.LoadGrid(rule.BattleGrid, transform);
		}

		SSvEnemyWave wave = BattleDataManager.enemy_wave != null && BattleDataManager.enemy_wave.Length > 0 ? BattleDataManager.enemy_wave[0] : null;
		int stageID = wave != null ? wave.stage_id : 0;
		if (stageID == 0 && BattleDataManager.quest_base != null)
		{
			stageID = BattleDataManager.quest_base.stage_id;
		}
		LoadStage(stageID);

		if (!isPVP)
		{
			LoadMapchips(wave);
		}
	}

	/// <summary>
	/// True when the wave is fought on another stage than the one loaded.
	/// </summary>
	public bool IsChangeStage(SSvEnemyWave wave)
	{
		return wave != null && wave.stage_id != 0 && wave.stage_id != StageDataManager.StageID;
	}

	/// <summary>
	/// True when the wave has other map chips than the ones loaded.
	/// </summary>
	public bool IsChangeMapchip(SSvEnemyWave wave)
	{
		return wave != null && wave.mapset_id != _mapsetID;
	}

	/// <summary>
	/// Moves the field to the wave's stage and map chips.
	/// </summary>
	public void ChangeStage(SSvEnemyWave wave, int delay)
	{
		if (wave == null)
		{
			return;
		}
		if (IsChangeStage(wave))
		{
			LoadStage(wave.stage_id);
		}
		if (IsChangeMapchip(wave))
		{
			LoadMapchips(wave);
		}
	}

	/// <summary>
	/// A wave begins: its map chips start to act.
	/// </summary>
	public void SetWaveStart(int winCond)
	{
		if (_mapchips != null)
		{
			_mapchips.Start(StageDataManager.FieldType);
		}
	}

	/// <summary>
	/// Removes what stands on the battleships' lines (the map chips of the stage) before the
	/// parties are placed.
	/// </summary>
	public void ClearShipArea()
	{
		if (_mapchips != null)
		{
			_mapchips.Clear();
		}
	}

	public bool MapchipsActionMove(CharaBehavior chara, Vector3 vec, ref Vector3 pos, bool isSkill)
	{
		if (_mapchips == null)
		{
			return false;
		}
		return _mapchips.ActionMove(chara, vec, ref pos, isSkill);
	}

	public bool MapchipsActionUpdate(List<CharaBehavior> allChara, float delta)
	{
		if (_mapchips == null)
		{
			return false;
		}
		return _mapchips.ActionUpdate(allChara, delta);
	}

	/// <summary>
	/// Cells units cannot pass, [row, column from groundStartX]: the map chips' blocks, none
	/// without map chips.
	/// </summary>
	public bool[,] NoThroughGrids()
	{
		if (_mapchips == null)
		{
			return new bool[groundDepth, groundWidth];
		}
		return _mapchips.NoThroughGrids();
	}

	public bool MapchipsIsHit(Vector3 pos)
	{
		if (_mapchips == null)
		{
			return false;
		}
		return _mapchips.IsHit(pos);
	}

	private void LoadStage(int stageID)
	{
		if (stageID == 0)
		{
			return;
		}
		_stageData.ClearBg();
		_stageData.LoadBg(stageID, transform);
		_bgMaterials = _stageData.BgMaterials;
		_bgBaseColors = new Color[_bgMaterials.Length];
		_bgFromColors = new Color[_bgMaterials.Length];
		for (int i = 0; i < _bgMaterials.Length; i++)
		{
			_bgBaseColors[i] = _bgMaterials[i].color;
			_bgFromColors[i] = _bgMaterials[i].color;
		}
		_bgColorMode = eBgColorMode.None;
		_bgFadeCounter = _bgFadeTime = 0f;
	}

	private void LoadMapchips(SSvEnemyWave wave)
	{
		if (_mapchips != null)
		{
			_mapchips.Dispose();
			_mapchips = null;
		}
		_mapsetID = wave != null ? wave.mapset_id : 0;
		SSvBattleMapsetBaseData mapset = FindMapset(_mapsetID);
		if (mapset == null)
		{
			return;
		}
		if (_chipsRoot == null)
		{
			_chipsRoot = new GameObject("mapchips").transform;
			_chipsRoot.SetParent(transform, false);
		}
		_mapchips = new MapchipsManager(groundStartX, groundWidth, groundDepth);
		_mapchips.SetParam(mapset);
		_mapchips.Load(_chipsRoot, wave.enemy);
	}

	private static SSvBattleMapsetBaseData FindMapset(int mapsetID)
	{
		if (mapsetID == 0 || DataContext.mapset == null)
		{
			return null;
		}
		foreach (SSvBattleMapsetBaseData mapset in DataContext.mapset)
		{
			if (mapset != null && mapset.id == mapsetID)
			{
				return mapset;
			}
		}
		return null;
	}

	#endregion

	#region background colour

	/// <summary>
	/// Colour units are tinted with to match the ground; the stage gives none, so no tint.
	/// </summary>
	public Color GetCharaColor()
	{
		return Color.white;
	}

	/// <summary>
	/// Colours the background: from baseColor to targetColor over time seconds (at once for 0).
	/// </summary>
	public void SetColorMode(eBgColorMode mode, Color baseColor, Color targetColor, float time, CharaBehavior chara)
	{
		_bgColorMode = mode;
		for (int i = 0; i < _bgMaterials.Length; i++)
		{
			_bgFromColors[i] = baseColor;
		}
		StartBgFade(targetColor, false, time);
	}

	/// <summary>
	/// Dims the background while the captain's skill is shown.
	/// </summary>
	public void SetCaptaiSkillColor()
	{
		_bgColorMode = eBgColorMode.SkillDisp;
		KeepNowColors();
		StartBgFade(CaptainSkillColor, false, StageFader.FadeSec);
	}

	/// <summary>
	/// Back to the background's own colours, fading unless isFade is false.
	/// </summary>
	public void ResetBGColor(bool isFade = true)
	{
		_bgColorMode = eBgColorMode.None;
		KeepNowColors();
		StartBgFade(Color.white, true, isFade ? StageFader.FadeSec : 0f);
	}

	/// <summary>
	/// Back to the background's own colours at once.
	/// </summary>
	public void ResetImmidiate()
	{
		ResetBGColor(false);
	}

	private void KeepNowColors()
	{
		for (int i = 0; i < _bgMaterials.Length; i++)
		{
			if (_bgMaterials[i] != null)
			{
				_bgFromColors[i] = _bgMaterials[i].color;
			}
		}
	}

	private void StartBgFade(Color target, bool toBase, float time)
	{
		_bgTargetColor = target;
		_bgTargetIsBase = toBase;
		_bgFadeTime = time;
		_bgFadeCounter = 0f;
		UpdateBgColor(0f);
	}

	private void UpdateBgColor(float deltaTime)
	{
		if (_bgMaterials.Length == 0 || _bgFadeCounter > _bgFadeTime)
		{
			return;
		}
		_bgFadeCounter += deltaTime;
		float rate = _bgFadeTime > 0f ? Mathf.Clamp01(_bgFadeCounter / _bgFadeTime) : 1f;
		for (int i = 0; i < _bgMaterials.Length; i++)
		{
			if (_bgMaterials[i] == null)
			{
				continue;
			}
			Color target = _bgTargetIsBase ? _bgBaseColors[i] : _bgTargetColor;
			_bgMaterials[i].color = Color.Lerp(_bgFromColors[i], target, rate);
		}
		if (rate >= 1f)
		{
			_bgFadeCounter = _bgFadeTime + 1f;
		}
	}

	#endregion
}
