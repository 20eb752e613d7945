/*
 * Singleton (set by the last constructor call) that loads and caches field-map atlases and range
 * overlay objects. Each atlas type maps to a prefab path; a prefab is instantiated on first
 * request and reused after that. Range objects are cached per range value. ResourceDepth gives
 * each atlas type a depth, where a smaller value is nearer the camera. Destory destroys the cached
 * atlases and the move and search range objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class FieldMapResource {

    public enum ATLAS_TYPE
    {
        EFFECT = 0,             // エフェクト
        ITEM,                   // アイテム
        BOSS_APP,               // ボス出現
        CAPTAIN,                // キャプテンとボス
        CAPTAIN_OUTLINE,        // チップ選択時の船用のOutLine
        CAPTAIN_SHADOW,         // キャプテンの影
        CAPTAIN_RANGE,          // キャプテンの点滅範囲
        FACILITY,               // 施設(ギルド)
        MAP_CHIP,               // マップチップ
        BIG_BOSS,               // ビックボス
        CURSOR,                 // カーソル
        BG,                     //背景
		BGPARTS,				//背景用パーツ等
	};

	//OutLineやボスが他の表示物に邪魔されないようにするため、余裕を持たせていたもの。
	public readonly Dictionary<ATLAS_TYPE, int> ResourceDepth = new Dictionary<ATLAS_TYPE, int>() {
        {ATLAS_TYPE.EFFECT, 50},
        {ATLAS_TYPE.ITEM, 100},
        {ATLAS_TYPE.BOSS_APP, 500},
        {ATLAS_TYPE.BIG_BOSS, 300},
        {ATLAS_TYPE.CAPTAIN, 200},
        {ATLAS_TYPE.CAPTAIN_OUTLINE, 199},
        {ATLAS_TYPE.CAPTAIN_SHADOW, 202},
        {ATLAS_TYPE.FACILITY, 450},
        {ATLAS_TYPE.CURSOR, 500},
        {ATLAS_TYPE.CAPTAIN_RANGE, 600},
        {ATLAS_TYPE.MAP_CHIP, 700},
        {ATLAS_TYPE.BG, 800},
        {ATLAS_TYPE.BGPARTS, 799}, // 背景画像を「載せてた」ドロップシャドウが背景画像最大数より奥にあったので新設。
    };  //depthが小さいほど、カメラにうつりやすくなる

	/// <summary>
	/// Keyed by type only, so for BG, later calls with a different id return the atlas cached on
	/// the first call.
	/// </summary>
	private Dictionary<ATLAS_TYPE, UIAtlas> atlasDir = new Dictionary<ATLAS_TYPE, UIAtlas>();
    private Dictionary<int, FieldMapCaptainRange> captainMoveRangeDir = new Dictionary<int, FieldMapCaptainRange>();
    private Dictionary<int, FieldMapCaptainRange> captainAttackRangeDir = new Dictionary<int, FieldMapCaptainRange>();

    private Dictionary<int, FieldMapCaptainRange> captainSearchRangeDir = new Dictionary<int, FieldMapCaptainRange>();
    private Dictionary<int, FieldMapCaptainRange> captainBattleRangeDir = new Dictionary<int, FieldMapCaptainRange>();

    private static FieldMapResource inst;
    public static FieldMapResource Inst { get { return inst; } }

    public FieldMapResource()
    {
        inst = this;
    }

    private const string EFFECT_ATLAS = "Assets/Design/FieldMap/Map/Atlas/Effect/Sources/multi_effect.prefab";
    private const string ITEM_ATLAS = "Assets/Design/FieldMap/Map/Atlas/Item/Sources/multi_item.prefab";
    private const string CAPTAIN_ATLAS = "Assets/Design/FieldMap/Map/Atlas/BattleShip/Sources/multi_battleships_enemies.prefab";
    private const string CAPTAIN_OUTLINE_ATLAS = "Assets/Design/FieldMap/Map/Atlas/BattleShipOutLine/Sources/multi_outlines.prefab";
    private const string CAPTAIN_SHADOW_ATLAS = "Assets/Design/FieldMap/Map/Atlas/BattleShipShadow/Sources/multi_chip_shadow.prefab";
    private const string CAPTAIN_RANGE_ATLAS = "Assets/Design/FieldMap/Map/Atlas/BattleShipRange/Sources/multi_battle_ship_range.prefab";
    private const string FACILITY_ATLAS = "Assets/Design/FieldMap/Map/Atlas/Facility/Sources/multi_facility.prefab";
    private const string MAP_CHIP_ATLAS = "Assets/Design/FieldMap/Map/Atlas/MapChip/Sources/multi_miscellaneous.prefab";
    /// <summary>
    /// Both placeholders use the id padded to two digits. For example, id 3 gives
    /// Bg03/Sources/multi_bg03.prefab.
    /// </summary>
    private const string BG_ATLAS = "Assets/Design/FieldMap/Map/Atlas2/Bg/Bg{0:D2}/Sources/multi_bg{0:D2}.prefab";
    private const string CURSOR_ATLAS = "Assets/Design/FieldMap/Map/Atlas/Cursor/Sources/multi_cursor.prefab";

    /// <summary>
    /// Resolved once from the layer named "Field" and assigned to every chip object in InitBase and
    /// SetParametor.
    /// </summary>
    public static readonly int Layer = LayerMask.NameToLayer("Field");

    public static string GetBgPath(int id)
    {
        return string.Format(BG_ATLAS, id, id);
    }

    public UIAtlas GetAtlas(ATLAS_TYPE atlasType, int id = 0)
    {
        if (false == atlasDir.ContainsKey(atlasType)) {
            string path = GetPath(atlasType,id);
            // If the instance has no GameObject, null is returned and nothing is cached, so the
            // next call tries again.
            GameObject prefab = Object.Instantiate(ResourceLoader.Load(path)) as GameObject;
            if(prefab == null) {
                return null;
            }
            UIAtlas atlas = prefab.GetComponent<UIAtlas>();
            atlasDir.Add(atlasType, atlas);
        }

        return atlasDir[atlasType];
    }

    /// <summary>
    /// Types without a case, such as BOSS_APP, BIG_BOSS and BGPARTS, get string.Empty. Only BG uses
    /// id.
    /// </summary>
    public string GetPath(ATLAS_TYPE atlasType , int id = 0)
    {
        string path = string.Empty;
        switch(atlasType)
        {
        case ATLAS_TYPE.EFFECT:
        path = EFFECT_ATLAS;
        break;
        case ATLAS_TYPE.ITEM:
        path = ITEM_ATLAS;
        break;
        case ATLAS_TYPE.CAPTAIN:
        path = CAPTAIN_ATLAS;
        break;
        case ATLAS_TYPE.CAPTAIN_OUTLINE:
        path = CAPTAIN_OUTLINE_ATLAS;
        break;
        case ATLAS_TYPE.CAPTAIN_SHADOW:
        path = CAPTAIN_SHADOW_ATLAS;
        break;
        case ATLAS_TYPE.CAPTAIN_RANGE:
        path = CAPTAIN_RANGE_ATLAS;
        break;
        case ATLAS_TYPE.FACILITY:
        path = FACILITY_ATLAS;
        break;
        case ATLAS_TYPE.MAP_CHIP:
        path = MAP_CHIP_ATLAS;
        break;
        case ATLAS_TYPE.CURSOR:
        path = CURSOR_ATLAS;
        break;
        case ATLAS_TYPE.BG:
        path = GetBgPath(id);
        break;
        }
        return path;
    }

    /// <summary>
    /// Keyed by range alone, so atkRange only affects the first object created for each range.
    /// </summary>
    public FieldMapCaptainRange GetCaptainMoveRange(int range, int atkRange)
    {
        if(false == captainMoveRangeDir.ContainsKey(range)) {
            var info = FieldMapCaptainRange.Create(range,atkRange, "multi_mapgrid_zone_01");
            captainMoveRangeDir.Add(range, info);
        }

        return captainMoveRangeDir[range];
    }

    public FieldMapCaptainRange GetCaptainSearchRange(int range, int atkRange)
    {
        if(false == captainSearchRangeDir.ContainsKey(range)) {
            var info = FieldMapCaptainRange.Create(range,atkRange, "multi_mapgrid_zone_02");
            captainSearchRangeDir.Add(range, info);
        }

        return captainSearchRangeDir[range];
    }

    /// <summary>
    /// Attack-only overlay, keyed by atkRange and built with the same zone sprite as the move
    /// range.
    /// </summary>
    public FieldMapCaptainRange GetCaptainBattleRange(int atkRange)
    {
        if(false == captainBattleRangeDir.ContainsKey(atkRange)) {
            var info = FieldMapCaptainRange.CreateAttack(atkRange , "multi_mapgrid_zone_01");
            captainBattleRangeDir.Add(atkRange, info);
        }

        return captainBattleRangeDir[atkRange];
    }

    /// <summary>
    /// Destroys the GameObjects behind the cached atlases, move ranges and search ranges. The
    /// dictionaries themselves are not cleared.
    /// </summary>
    public void Destory()
    {
        foreach(var it in atlasDir)
        {
            GameObject.Destroy(it.Value.gameObject);
        }
        foreach(var it in captainMoveRangeDir)
        {
            GameObject.Destroy(it.Value.gameObject);
        }
        foreach(var it in captainSearchRangeDir)
        {
            GameObject.Destroy(it.Value.gameObject);
        }
    }
}
