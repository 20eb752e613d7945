// --------------------------------------------------------------------
// Path.
// --------------------------------------------------------------------
using UnityEngine;
using System;


/// <summary>
/// 使用するデータのパスへの変換等を行うクラス
/// </summary>
public static class AssetPathUtil
{
    #region Const

    /// <summary>
    /// ガシャバナーの3Dのディレクトリ
    /// </summary>
	public const string GashaBannerDirectoryRoot            = "Assets/Design/GashaBanner/";
	/// <summary>
	/// GashaBannerPrefabRoot ends with a slash, so GashaBanner3DNameToFullPath and
	/// GashaBannerIDToPrefabPath append a bare file name to it; GashaBannerDirectoryRoot above is
	/// instead the parent of the per-banner folders built by GashaBannerIDToDirectoryPath.
	/// </summary>
	public const string GashaBannerPrefabRoot				= "Assets/Design/Prefabs/GashaBanner/";
	/// <summary>
	/// Shared by AbilityDispNameToFullPath and BattleStatusTextureNameToFullPath, which both append
	/// the given name and ".png", so an ability display name and a status texture name resolve into
	/// the same folder.
	/// </summary>
	public const string BattleStatusTextureDirectory		= "Assets/Design/Textures/Battle/StatusMessage/";
	public const string CaptainSkillTextureDirectory		= "Assets/Design/Textures/Battle/CaptainSkillPvp/";
	
	/// <summary>
	/// PilotToLive2dCommonPath expects one subfolder per Live2D model under this root, named the
	/// same as the model's files.
	/// </summary>
	public const string Live2dCutinResourceDirectory		= "Assets/Design/Live2D/BattleCutin/";
	public const string Live2dCutinPrefabPath				= "Assets/Design/Live2D/Prefabs/live2d_cutin_skill.prefab";

    #endregion

    #region Path Convert Functions

    /// <summary>
    /// カットインの動画名をフルパスに変換する
    /// </summary>
    public static string CutinMovieNameToFullPath( string cutinMovieName )
    {
        // The name is given without an extension and ".bcm" is appended, e.g. "abc" becomes
        // "Assets/Design/Movies/Cutin/abc.bcm".
        return "Assets/Design/Movies/Cutin/" + cutinMovieName + ".bcm";
    }
    public static string CutinMovieContinueNameToFullPath( string cutinMovieName, int num )
    {
        // Format "D2" pads num to at least two digits: name "abc" with num 3 gives
        // "Assets/Design/Movies/Cutin/abc_03.bcm", num 12 gives "abc_12.bcm" and num 123 keeps all
        // three digits as "abc_123.bcm".
        return "Assets/Design/Movies/Cutin/" + cutinMovieName + "_" + num.ToString( "D2" ) + ".bcm";
    }
    /// <summary>
    /// レイドボス戦専用ムービーをフルパスに変換する
    /// </summary>
    public static string RaidBossMovieNameToFullPath( string movieName )
    {
        return "Assets/Design/Movies/RaidBoss/" + movieName + ".bcm";
    }
    /// <summary>
    /// デバッグ用のストーリを取得する
    /// </summary>
    public static string DebugEpisodeIDToFullPath( int episodeID )
    {
        // The ID is not padded, so episode 7 maps to "Episode_7.txt" and episode 12 to
        // "Episode_12.txt".
        return "Assets/Resources/Debug/DebugStoryChapter/Episode_" + episodeID.ToString() + ".txt";
    }   

	public static string GashaBanner3DNameToFullPath(string bannerImageName)
	{
		// Joins the prefab root and the file name, e.g. "x" gives
		// "Assets/Design/Prefabs/GashaBanner/gasha_banner_x.prefab".
		return GashaBannerPrefabRoot + GashaBanner3DNameToFileName(bannerImageName);
	}
	
	public static string GashaBanner3DNameToFileName(string bannerImageName)
	{
	    return "gasha_banner_" + bannerImageName + ".prefab";
	}
	
    public static string GashaBannerIDToPrefabPath(int bannerID)
	{
	    // Uses the same folder and "gasha_banner_" prefix as the 3D name methods, so banner ID 12
	    // and 3D name "12" resolve to the same prefab path.
	    return GashaBannerPrefabRoot + GashaBannerIDToPrefabName(bannerID) + ".prefab";
	}
	
	/// <summary>
	/// Returns the name without ".prefab", unlike GashaBanner3DNameToFileName, which includes the
	/// extension.
	/// </summary>
	public static string GashaBannerIDToPrefabName(int bannerID)
	{
	    return "gasha_banner_" + bannerID.ToString();
	}
	
	public static string GashaBannerIDToDirectoryPath(int bannerID)
	{
	    // Banner ID 5 gives "Assets/Design/GashaBanner/GashaBanner5/"; the trailing slash lets
	    // callers append a file name directly.
	    return GashaBannerDirectoryRoot + GashaBannerIDToDirectoryName(bannerID) + "/";
	}
	
	public static string GashaBannerIDToDirectoryName(int bannerID)
	{
	    return "GashaBanner" + bannerID.ToString();
	}
	
	public static string AbilityDispNameToFullPath(string abilityDispName)
	{
		return BattleStatusTextureDirectory + abilityDispName + ".png";
	}
	
	public static string BattleStatusTextureNameToFullPath(string statusTextureName)
	{
		return BattleStatusTextureDirectory + statusTextureName + ".png";
	}
	
	#endregion
	
	
	
    #region Path Functions

    public static string PilotChipIDToCueSheetPath( int pilotChipID )
    {
        // Pilot, unit, captain and story voice cue sheets all live in the same Sounds/Voice
        // folder; each Path method wraps its Name method with that folder and ".acb", e.g. pilot
        // chip 3 gives "Assets/Design/Sounds/Voice/voice_pilot_3_cue_sheet.acb".
        return "Assets/Design/Sounds/Voice/" + PilotChipIDToCueSheetName( pilotChipID ) + ".acb";
    }

    public static string PilotChipIDToCueSheetName( int pilotChipID )
    {
        return "voice_pilot_" + pilotChipID.ToString() + "_cue_sheet";
    }
	
	/// <summary>
	/// ユニットIDからキューシート名を取得する
	/// </summary>
	public static string UnitIDToCueSheetName(int unitBid)
	{
		// Concatenating the int directly yields the same decimal text as ToString(), so unit 7
		// gives "voice_unit_7_cue_sheet".
		return "voice_unit_" + unitBid + "_cue_sheet";
	}
	
	public static string UnitIDToCueSheetPath(int unitBid)
	{
		return "Assets/Design/Sounds/Voice/" + UnitIDToCueSheetName(unitBid) + ".acb";
	}
	
	public static string CaptainIDToCueSheetName(int capBid)
	{
		return "voice_cap_" + capBid + "_cue_sheet";
	}
	
	public static string CaptainIDToCueSheetPath(int capBid)
	{
		return "Assets/Design/Sounds/Voice/" + CaptainIDToCueSheetName(capBid) + ".acb";
	}
	
	public static string TitleVoiceCueSheetPath()
	{
		return "Assets/Design/Sounds/Voice/voice_title_omega_cue_sheet.acb";
	}
	
	public static string StoryVoiceToCueSheetPath(string charaName)
	{
		return "Assets/Design/Sounds/Voice/" + StoryVoiceCueSheetName(charaName) + ".acb";
	}
	
	public static string StoryVoiceCueSheetName(string charaName)
	{
		// The character name is inserted as given, e.g. "foo" gives "voice_story_foo_cue_sheet".
		return "voice_story_" + charaName + "_cue_sheet";
	}

	public static string PilotToLive2dModelPath(string live2dName)
	{
		return PilotToLive2dCommonPath(live2dName) + ".moc.bytes";
	}

	public static string PilotToLive2dMotionPath(string live2dName)
	{
		return PilotToLive2dCommonPath(live2dName) + ".mtn.bytes";
	}

	public static string PilotToLive2dTexturePath(string live2dName)
	{
		return PilotToLive2dCommonPath(live2dName) + ".png";
	}

	public static string PilotToLive2dCommonPath(string live2dName)
	{
		// The model name is used twice, as folder and as file stem: "abc" gives
		// "Assets/Design/Live2D/BattleCutin/abc/abc", to which the model, motion and texture
		// methods append ".moc.bytes", ".mtn.bytes" or ".png".
		return Live2dCutinResourceDirectory + live2dName + "/" + live2dName;
	}

    /// <summary>
    /// SEのデータへのパスを保持する
    /// </summary>
    public class SE
    {
        /// <summary>
        /// Each sound effect category pairs an .acb cue sheet with a JSON define file carrying the
        /// same category name.
        /// </summary>
        public const string CommonCueSheet  = "Assets/Design/Sounds/Se/se_Common_cue_sheet.acb";
        public const string CommonSeDefine  = "Assets/Design/Texts/SeDefine/Common_se_define.json";
        public const string BattleCueSheet  = "Assets/Design/Sounds/Se/se_Battle_cue_sheet.acb";
        public const string BattleSeDefine  = "Assets/Design/Texts/SeDefine/Battle_se_define.json";
        public const string MindCueSheet    = "Assets/Design/Sounds/Se/se_Mind_cue_sheet.acb";
        public const string MindSeDefine    = "Assets/Design/Texts/SeDefine/Mind_se_define.json";
        public const string StoryCueSheet   = "Assets/Design/Sounds/Se/se_Story_cue_sheet.acb";
        public const string StorySeDefine   = "Assets/Design/Texts/SeDefine/Story_se_define.json";

        /// <summary>
        /// マルチでつかうSE
        /// </summary>
        public const string MultiCueSheet   = "Assets/Design/Sounds/Se/se_Multi_cue_sheet.acb";
        public const string MultiSeDefine   = "Assets/Design/Texts/SeDefine/Multi_se_define.json";

        /// <summary>
        /// These arrays group categories into load sets, each listing a cue sheet followed by its
        /// define file: the Story pair travels with Common, and the Mind pair with Battle.
        /// </summary>
        public static readonly string[] CommonSEFiles = 
        {
            CommonCueSheet,
            CommonSeDefine,
			StoryCueSheet,
			StorySeDefine,
        };
        public static readonly string[] BattleSEFiles = 
        {
            BattleCueSheet,
            BattleSeDefine,
			MindCueSheet,
			MindSeDefine,
        };
        public static readonly string[] MultiSEFiles =
        {
            MultiCueSheet,
            MultiSeDefine,
        };
    }
    #endregion

}
