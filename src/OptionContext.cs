/// <summary>
/// Exposes the user's sound, story, chat, frame-rate and cut-in options as static properties with
/// no cached state. Each get reads through SystemFunction.LoadInt and each set writes through
/// SystemFunction.SaveInt under a fixed key, passing a default for the read. Flags are stored as 1
/// or 0, volumes as plain ints, and per-skill cut-in marks under a key prefix plus the skill ID.
/// isTurnDownBattleSE alone uses the Local variants.
/// </summary>
public class OptionContext{

	// 保存キー
	private static readonly string keySoundEnableBGM = "sound_enable_bgm";
	/// <summary>
	/// Getters read only these exact strings, so renaming a key stops earlier saved values from
	/// being read under the new name.
	/// </summary>
	private static readonly string keySoundEnableSE = "sound_enable_se";
	private static readonly string keySoundEnableBTL_ATTACK = "sound_enable_btl_atk";
	private static readonly string keySoundEnableBTL_MOVE = "sound_enable_btl_mov";
	private static readonly string keySoundEnableBTL_SKILL = "sound_enable_btl_skl";
	private static readonly string keySoundEnableVoice = "sound_enable_voice";
	private static readonly string keySoundVolumeBGM = "sound_volume_bgm";
	private static readonly string keySoundVolumeSE = "sound_volume_se";
	private static readonly string keySoundVolumeBTL_ATTACK = "sound_volume_btl_atk";
	private static readonly string keySoundVolumeBTL_MOVE = "sound_volume_btl_mov";
	private static readonly string keySoundVolumeBTL_SKILL = "sound_volume_btl_skl";
	private static readonly string keySoundVolumeVoice = "sound_volume_voice";
	private static readonly string keyStoryPlayEnable = "story_play_enable";
	private static readonly string keyCaptainCutinEnable = "battle_captain_cutin_enable";
	private static readonly string keyChatEnable = "option_chat_enable";
	private static readonly string keyArenaStoryPlayEnable = "arena_story_play_enable";
	private static readonly string keyTurnDonwBattleSE = "turn_down_battle_se";
	private static readonly string keyFPSSetting = "game_fps_seting";
	private static readonly string keyOmegaSkillMovieCutinEnable = "battle_omegaskill_movie_cutin_enable";
	/// <summary>
	/// The skill ID is appended as is, so ID 12 uses "battle_omegaskill_movie_cutin_id_12".
	/// </summary>
	private static readonly string keyOmegaSkillMovieCutinIdPre = "battle_omegaskill_movie_cutin_id_";
	private static readonly string keyBatteShipSkillMovieCutinEnable = "battle_battleshipskill_movie_cutin_enable";
	private static readonly string keyBattleShipSkillMovieCutinIdPre = "battle_battleshipskill_movie_cutin_id_";

	// 音量
	public static readonly int VOLUME_MAX = 10;
	private static readonly int DEFAULT_VOLUME_BGM = 7;
	private static readonly int DEFAULT_VOLUME_SE = 8;
	private static readonly int DEFAULT_VOLUME_BTL_ATTACK = 8;
	private static readonly int DEFAULT_VOLUME_BTL_MOVE = 8;
	private static readonly int DEFAULT_VOLUME_BTL_SKILL = 8;
	private static readonly int DEFAULT_VOLUME_VOICE = 10;
	public static readonly int RIMIT_VOLUME_BGM = 6;
	public static readonly int RIMIT_VOLUME_SE = 7;
	public static readonly int RIMIT_VOLUME_BTL_ATTACK = 7;
	public static readonly int RIMIT_VOLUME_BTL_MOVE = 5;
	public static readonly int RIMIT_VOLUME_BTL_SKILL = 7;

	// 有効・無効の初期値
	private static readonly bool DEFAULT_ENABLE_BGM = true;
	private static readonly bool DEFAULT_ENABLE_SE = true;
	private static readonly bool DEFAULT_ENABLE_BTL_ATTACK = true;
	private static readonly bool DEFAULT_ENABLE_BTL_MOVE = true;
	private static readonly bool DEFAULT_ENABLE_BTL_SKILL = true;
	private static readonly bool DEFAULT_ENABLE_VOICE = true;
	/// <summary>
	/// Kept as int because its getter compares the stored value with 1 directly instead of going
	/// through LoadFlag.
	/// </summary>
	private static readonly int DEFAULT_ENABLE_CAPTAIN_CUTIN = 1;
	private static readonly bool DEFAULT_ENABLE_CHAT = true;
	private static readonly bool DEFAULT_ARENA_STORY = true;
	private static readonly int DEFAULT_ENABLE_OMEGASKILL_MOVIE_CUTIN = 1;
	private static readonly int DEFAULT_ENABLE_BATTLESHIPSKILL_MOVIE_CUTIN = 1;
	/// <summary>
	/// Not readonly and false until assigned. It is read on every get of isTurnDownBattleSE, so
	/// changing it changes the fallback for devices with no saved value.
	/// </summary>
	public static bool DEFAULT_TURN_DOWN_BATTLE_SE;

	private static bool LoadFlag(string key, bool defaultValue){
		// Any non-zero stored value reads as true, so a stored 2 gives true, and the bool default
		// is passed as 1 or 0.
		return SystemFunction.LoadInt(key, defaultValue ? 1 : 0) != 0;
	}

	private static void SaveFlag(string key, bool value){
		SystemFunction.SaveInt(key, value ? 1 : 0);
	}

	public static bool enableBGM {
		get{return LoadFlag(keySoundEnableBGM, DEFAULT_ENABLE_BGM);}
		set{SaveFlag(keySoundEnableBGM, value);}
	}

	public static bool enableSE {
		get{return LoadFlag(keySoundEnableSE, DEFAULT_ENABLE_SE);}
		set{SaveFlag(keySoundEnableSE, value);}
	}

	public static bool enableBTL_ATTACK {
		get{return LoadFlag(keySoundEnableBTL_ATTACK, DEFAULT_ENABLE_BTL_ATTACK);}
		set{SaveFlag(keySoundEnableBTL_ATTACK, value);}
	}

	public static bool enableBTL_MOVE {
		get{return LoadFlag(keySoundEnableBTL_MOVE, DEFAULT_ENABLE_BTL_MOVE);}
		set{SaveFlag(keySoundEnableBTL_MOVE, value);}
	}

	public static bool enableBTL_SKILL {
		get{return LoadFlag(keySoundEnableBTL_SKILL, DEFAULT_ENABLE_BTL_SKILL);}
		set{SaveFlag(keySoundEnableBTL_SKILL, value);}
	}

	public static bool enableVoice {
		get{return LoadFlag(keySoundEnableVoice, DEFAULT_ENABLE_VOICE);}
		set{SaveFlag(keySoundEnableVoice, value);}
	}

	public static int volumeBGM {
		// With nothing saved, the getter returns the default, e.g. 7 for BGM.
		get{return SystemFunction.LoadInt(keySoundVolumeBGM, DEFAULT_VOLUME_BGM);}
		set{SystemFunction.SaveInt(keySoundVolumeBGM, value);}
	}

	public static int volumeSE {
		get{return SystemFunction.LoadInt(keySoundVolumeSE, DEFAULT_VOLUME_SE);}
		set{SystemFunction.SaveInt(keySoundVolumeSE, value);}
	}

	public static int volumeBTL_ATTACK {
		get{return SystemFunction.LoadInt(keySoundVolumeBTL_ATTACK, DEFAULT_VOLUME_BTL_ATTACK);}
		set{SystemFunction.SaveInt(keySoundVolumeBTL_ATTACK, value);}
	}

	public static int volumeBTL_MOVE {
		get{return SystemFunction.LoadInt(keySoundVolumeBTL_MOVE, DEFAULT_VOLUME_BTL_MOVE);}
		set{SystemFunction.SaveInt(keySoundVolumeBTL_MOVE, value);}
	}

	public static int volumeBTL_SKILL {
		get{return SystemFunction.LoadInt(keySoundVolumeBTL_SKILL, DEFAULT_VOLUME_BTL_SKILL);}
		set{SystemFunction.SaveInt(keySoundVolumeBTL_SKILL, value);}
	}

	public static int volumeVoice {
		get{return SystemFunction.LoadInt(keySoundVolumeVoice, DEFAULT_VOLUME_VOICE);}
		set{SystemFunction.SaveInt(keySoundVolumeVoice, value);}
	}

	public static bool isStoryPlay {
		// Unlike LoadFlag, only an exact 1 reads as true, so a stored 2 gives false. SaveFlag only
		// writes 1 or 0, which keeps the two ways of reading consistent.
		get{return SystemFunction.LoadInt(keyStoryPlayEnable, 1) == 1;}
		set{SaveFlag(keyStoryPlayEnable, value);}
	}

	public static bool enableCaptainCutin {
		get{return SystemFunction.LoadInt(keyCaptainCutinEnable, DEFAULT_ENABLE_CAPTAIN_CUTIN) == 1;}
		set{SaveFlag(keyCaptainCutinEnable, value);}
	}

	public static bool enableChat {
		get{return LoadFlag(keyChatEnable, DEFAULT_ENABLE_CHAT);}
		set{SaveFlag(keyChatEnable, value);}
	}

	// 端末ローカルに保存
	public static bool isTurnDownBattleSE {
		// The fallback is the mutable DEFAULT_TURN_DOWN_BATTLE_SE field, mapped to 1 or 0.
		get{return SystemFunction.LoadLocalInt(keyTurnDonwBattleSE, DEFAULT_TURN_DOWN_BATTLE_SE ? 1 : 0) != 0;}
		set{SystemFunction.SaveLocalInt(keyTurnDonwBattleSE, value ? 1 : 0);}
	}

	public static bool HighFps {
		// Off by default, because the fallback is 0 and only an exact 1 reads as true.
		get{return SystemFunction.LoadInt(keyFPSSetting, 0) == 1;}
		set{SaveFlag(keyFPSSetting, value);}
	}

	public static bool enableOmegaSkillMovieCutin {
		get{return SystemFunction.LoadInt(keyOmegaSkillMovieCutinEnable, DEFAULT_ENABLE_OMEGASKILL_MOVIE_CUTIN) == 1;}
		set{SaveFlag(keyOmegaSkillMovieCutinEnable, value);}
	}

	public static void SetOmegaSkillMovieCutinById(int fo_skill_id){
		// Only ever writes 1, and nothing in this class clears the mark again.
		SystemFunction.SaveInt(keyOmegaSkillMovieCutinIdPre + fo_skill_id.ToString(), 1);
	}

	public static bool GetOmegaSkillMovieCutinById(int fo_skill_id){
		// False for any skill ID that was never marked.
		return SystemFunction.LoadInt(keyOmegaSkillMovieCutinIdPre + fo_skill_id.ToString(), 0) == 1;
	}

	public static bool enableBattleShipSkillMovieCutin {
		get{return SystemFunction.LoadInt(keyBatteShipSkillMovieCutinEnable, DEFAULT_ENABLE_BATTLESHIPSKILL_MOVIE_CUTIN) == 1;}
		set{SaveFlag(keyBatteShipSkillMovieCutinEnable, value);}
	}

	public static void SetBattleShipSkillMovieCutinById(int fo_skill_id){
		// Same per-ID marking as the omega skill pair, under its own key prefix.
		SystemFunction.SaveInt(keyBattleShipSkillMovieCutinIdPre + fo_skill_id.ToString(), 1);
	}

	public static bool GetBattleShipSkillMovieCutinById(int fo_skill_id){
		return SystemFunction.LoadInt(keyBattleShipSkillMovieCutinIdPre + fo_skill_id.ToString(), 0) == 1;
	}
}
