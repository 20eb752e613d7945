/*
 * Builds texture asset paths and file names from a fixed table keyed by the Path enum. Each
 * TextureInfo in the table supplies a folder under Assets/Design/Textures/, a file prefix, an
 * optional postfix, a digit width and an extension. The public helpers all read that table through
 * ContainsKey checks, so a Path without an entry yields empty strings instead of throwing. File
 * names take the form <prefix>_<middle>.<ext> or <prefix>_<middle>_<postfix>.<ext>, where the
 * middle part is either a given name or a zero-padded ID. Separately, it can create 1x1
 * solid-color textures.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class TextureUtil
{
	/// <summary>
	/// Returns only the folder, ending in a slash, e.g. UNIT_ICON gives
	/// "Assets/Design/Textures/IconTextures/UnitIcon/". NONE, MAX and any value outside the table
	/// give an empty string.
	/// </summary>
	public static string GetPath(TextureUtil.Path path)
	{
		if (!TextureUtil.pathTypeToTexInfo.ContainsKey(path))
		{
			return string.Empty;
		}
		return "Assets/Design/Textures/" + TextureUtil.pathTypeToTexInfo[path].Filepath;
	}

	/// <summary>
	/// Appends the entry's postfix and an underscore but not its file prefix, e.g. PILOT_S_AWAKE
	/// gives ".../PortraitTextures/PortraitPilotAwake/awake_". An entry with no postfix ends in
	/// "/_".
	/// </summary>
	public static string GetPathPrefix(TextureUtil.Path path)
	{
		if (!TextureUtil.pathTypeToTexInfo.ContainsKey(path))
		{
			return string.Empty;
		}
		TextureUtil.TextureInfo textureInfo = TextureUtil.pathTypeToTexInfo[path];
		return "Assets/Design/Textures/" + textureInfo.Filepath + textureInfo.FilePostfix + "_";
	}

	/// <summary>
	/// Passes an empty middle name so getFilename formats the ID instead.
	/// </summary>
	public static string GetFilename(TextureUtil.Path path, int id, string extPostfix = "")
	{
		return TextureUtil.getFilename(path, id, string.Empty, extPostfix);
	}

	/// <summary>
	/// Passes ID 0, so an empty name falls back to formatting 0, e.g. UNIT_ICON with "" gives
	/// "uniticon_m_0.png".
	/// </summary>
	public static string GetFilename(TextureUtil.Path path, string name, string extPostfix = "")
	{
		return TextureUtil.getFilename(path, 0, name, extPostfix);
	}

	/// <summary>
	/// Folder plus file name. For a Path without an entry, both parts are empty and so is the
	/// result. Example: PILOT_S with 100 gives
	/// "Assets/Design/Textures/PortraitTextures/PortraitPilot/pilot_s_100.png".
	/// </summary>
	public static string GetFileFullPath(TextureUtil.Path path, int id, string extPostfix = "")
	{
		return TextureUtil.GetPath(path) + TextureUtil.GetFilename(path, id, extPostfix);
	}

	public static string GetFileFullPath(TextureUtil.Path path, string name, string extPostfix = "")
	{
		return TextureUtil.GetPath(path) + TextureUtil.GetFilename(path, name, extPostfix);
	}

	/// <summary>
	/// Creates a new texture on each call, so the caller owns every instance it gets back.
	/// </summary>
	public static Texture2D CreateColorTexture(Color color)
	{
		Texture2D texture2D = new Texture2D(1, 1);
		texture2D.SetPixel(0, 0, color);
		// SetPixel only changes the CPU-side copy. Apply uploads it, and without it the texture
		// would not show the color when rendered.
		texture2D.Apply();
		return texture2D;
	}

	public static Texture2D CreateColorTexture(float r, float g, float b, float a = 1f)
	{
		return TextureUtil.CreateColorTexture(new Color(r, g, b, a));
	}

	/// <summary>
	/// A non-empty middlename is used as given; only an empty one triggers ID formatting. A
	/// non-empty extPostfix replaces the entry's own postfix.
	/// </summary>
	private static string getFilename(TextureUtil.Path path, int id, string middlename, string extPostfix = "")
	{
		if (!TextureUtil.pathTypeToTexInfo.ContainsKey(path))
		{
			return string.Empty;
		}
		TextureUtil.TextureInfo textureInfo = TextureUtil.pathTypeToTexInfo[path];
		if (middlename == string.Empty)
		{
			// Keta above zero pads the ID to that many digits. STORY_CHARA (5) with 42 gives
			// "00042", STORY_BG (3) with 7 gives "007", and KILLER_EMBLEM (2) with 5 gives "05".
			// Entries with -1 use the plain number.
			if (textureInfo.Keta > 0)
			{
				string format = "D" + textureInfo.Keta;
				middlename = id.ToString(format);
			}
			else
			{
				middlename = id.ToString();
			}
		}
		string result = string.Empty;
		string text = textureInfo.FilePostfix;
		if (extPostfix != string.Empty)
		{
			text = extPostfix;
		}
		// With no postfix the underscore before it is dropped. PILOT_S with 100 gives
		// "pilot_s_100.png", while PILOT_S_AWAKE gives "pilot_s_100_awake.png", or
		// "pilot_s_100_x.png" when extPostfix is "x".
		if (text == string.Empty)
		{
			// Entries with an empty prefix, such as OTHER, PVP_RANK_ICON and DOMINATION_BG,
			// produce names starting with an underscore, e.g. OTHER with "bg" gives "_bg.png".
			result = string.Format("{0}_{1}.{2}", textureInfo.FilePrefix, middlename, textureInfo.Ext);
		}
		else
		{
			result = string.Format("{0}_{1}_{2}.{3}", new object[]
			{
				textureInfo.FilePrefix,
				middlename,
				text,
				textureInfo.Ext
			});
		}
		return result;
	}

	private const string ASSETS_PATH = "Assets/Design/Textures/";

	/// <summary>
	/// Has one entry for every Path value except NONE and MAX. A new enum value needs an entry
	/// here, or all lookups for it return empty strings. The initializer adds through
	/// Dictionary.Add, so a repeated key throws when the class is first used.
	/// </summary>
	private static Dictionary<TextureUtil.Path, TextureUtil.TextureInfo> pathTypeToTexInfo = new Dictionary<TextureUtil.Path, TextureUtil.TextureInfo>
	{
		{
			TextureUtil.Path.UNIT_ICON,
			new TextureUtil.TextureInfo("IconTextures/UnitIcon/", "uniticon_m", DataStruct.IDType.Unit, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.PILOT_S,
			new TextureUtil.TextureInfo("PortraitTextures/PortraitPilot/", "pilot_s", DataStruct.IDType.Pilot, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.PILOT_S_AWAKE,
			new TextureUtil.TextureInfo("PortraitTextures/PortraitPilotAwake/", "pilot_s", DataStruct.IDType.Pilot, "awake", -1, "png")
		},
		{
			TextureUtil.Path.PILOT_M,
			new TextureUtil.TextureInfo("FigureTextures/PilotFigure/", "pilot_m", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.PILOT_V,
			new TextureUtil.TextureInfo("FigureTextures/PilotFigure/", "pilot_v", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.SUBPILOT_ICON,
			new TextureUtil.TextureInfo("IconTextures/SubPilotIcon/", "pilot_sub", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.AWAKE_CUTIN,
			new TextureUtil.TextureInfo("CutinTextures/AwakeCutin/", "awakecutin_", DataStruct.IDType.Unknown, "awake", -1, "png")
		},
		{
			TextureUtil.Path.PILOT_CUTIN_L,
			new TextureUtil.TextureInfo("CutinTextures/PilotCutin/", "pilotcutin", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.PILOT_CUTIN_L_AWAKE,
			new TextureUtil.TextureInfo("CutinTextures/PilotCutinAwake/", "pilotcutin", DataStruct.IDType.Unknown, "awake", -1, "png")
		},
		{
			TextureUtil.Path.SUPPORT_ICON,
			new TextureUtil.TextureInfo("IconTextures/SupportIcon/", "supporticon_m", DataStruct.IDType.Support, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.SUPPORT_V,
			new TextureUtil.TextureInfo("FigureTextures/SupportFigure/", "support_v", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.REINFORCE_ICON,
			new TextureUtil.TextureInfo("IconTextures/ReinforceIcon/", "reinforce", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.REINFORCE_V,
			new TextureUtil.TextureInfo("FigureTextures/ReinforceFigure/", "reinforce_v", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.CAPTAIN_ICON,
			new TextureUtil.TextureInfo("IconTextures/CaptainIcon/", "captainicon", DataStruct.IDType.Captain, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.CAPTAIN_M,
			new TextureUtil.TextureInfo("FigureTextures/CaptainFigure/", "captain_m", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.CAPTAIN_V,
			new TextureUtil.TextureInfo("FigureTextures/CaptainFigure/", "captain_v", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.CAPTAIN_CUTIN_CAPTAIN,
			new TextureUtil.TextureInfo("CutinTextures/CaptainCutin/", "captaincutin_captain", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.CAPTAIN_CUTIN_SHIP,
			new TextureUtil.TextureInfo("CutinTextures/ShipCutin/", "captaincutin_battleship", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.RARE_ICON,
			new TextureUtil.TextureInfo("RareIcon/", "rareicon", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.ABILITY_ICON,
			new TextureUtil.TextureInfo("AbilityIcon/", "ability", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.SKILL_RANGE,
			new TextureUtil.TextureInfo("SkillRange/", "skillrange", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.STORY_CHARA,
			new TextureUtil.TextureInfo("StoryChara/", "story_chara", DataStruct.IDType.Unknown, string.Empty, 5, "png")
		},
		{
			TextureUtil.Path.STORY_BG,
			new TextureUtil.TextureInfo("StoryBG/", "EpisodeBG", DataStruct.IDType.Unknown, string.Empty, 3, "png")
		},
		{
			TextureUtil.Path.STORY_ITEM,
			new TextureUtil.TextureInfo("StoryItem/", "story_item", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.ITEM_ICON,
			new TextureUtil.TextureInfo("ItemIcon/", "item", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.BANNER,
			new TextureUtil.TextureInfo("Banner/", "banner", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.GASHA_BANNER,
			new TextureUtil.TextureInfo("GashaTex/", "gasha_banner", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.GASHA_PICKUP_PILOT,
			new TextureUtil.TextureInfo("IconTextures/GashaPickupPilot/", "gasha_pickup_pilot", DataStruct.IDType.Unit, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.OTHER,
			new TextureUtil.TextureInfo("Other/", string.Empty, DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.SHIP_BACK,
			new TextureUtil.TextureInfo("ShipBack/", "ship_back", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.SHIP_V,
			new TextureUtil.TextureInfo("FigureTextures/ShipFigure/", "ship_detail", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.LOGIN_STAMP_TITLE,
			new TextureUtil.TextureInfo("LogInBonusTitle/", "loginbonus_tit", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.SHOP_ICON,
			new TextureUtil.TextureInfo("ShopIcon/", "shopitem", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.QUEST_BG,
			new TextureUtil.TextureInfo("QuestBg/", "questbg", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.PURCHSE_CP_ICON,
			new TextureUtil.TextureInfo("PurchaseCpIcon/", "purchase_cp", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.LIMITED_PURCHASE,
			new TextureUtil.TextureInfo("LimitedPurchase/", "limited_offer_img", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.PILOT_ELEMENT_ICON,
			new TextureUtil.TextureInfo("IconTextures/PilotElementIcon/", "pilot_e_icon", DataStruct.IDType.PilotElement, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.PILOT_ELEMENT_FACE,
			new TextureUtil.TextureInfo("IconTextures/PilotElementFace/", "pilot_e_face", DataStruct.IDType.PilotElement, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.PVP_RANK_ICON,
			new TextureUtil.TextureInfo("PvP/", string.Empty, DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.DOMINATION_BG,
			new TextureUtil.TextureInfo("DominationBG/", string.Empty, DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.KILLER_EMBLEM,
			new TextureUtil.TextureInfo("KillerEmblem/", "ace_emblem", DataStruct.IDType.Unknown, string.Empty, 2, "png")
		},
		{
			TextureUtil.Path.GEKITAI_ENEMY_ICON,
			new TextureUtil.TextureInfo("GekitaiEvent/", "gekitai_enemy", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.COLLECTION_LOGO,
			new TextureUtil.TextureInfo("TitleLogo/", "title_logo", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.MULTI_BOSS,
			new TextureUtil.TextureInfo("MultiBossIcon/", "multi_boss", DataStruct.IDType.MultiBoss, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.PILOT_SS,
			new TextureUtil.TextureInfo("PortraitTextures/PortraitPilotSS/", "pilot_ss", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.topBanner,
			new TextureUtil.TextureInfo("TopBanner/", "top_banner", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		},
		{
			TextureUtil.Path.mypoageBanner,
			new TextureUtil.TextureInfo("MyPageBanner/", "mypage_banner", DataStruct.IDType.Unknown, string.Empty, -1, "png")
		}
	};

	/// <summary>
	/// Immutable in practice: filled once by the constructor and only read by the lookups. Filepath
	/// is relative to Assets/Design/Textures/ and ends with a slash. Ext is stored without the dot,
	/// which getFilename adds.
	/// </summary>
	private class TextureInfo
	{
		public TextureInfo(string filepath, string filePrefix, DataStruct.IDType iDType = DataStruct.IDType.Unknown, string postfix = "", int keta = -1, string ext = "png")
		{
			this.Filepath = filepath;
			this.FilePrefix = filePrefix;
			this.IDType = iDType;
			this.FilePostfix = postfix;
			this.Keta = keta;
			this.Ext = ext;
		}

		public string Filepath;

		public string FilePrefix;

		public DataStruct.IDType IDType;

		public string FilePostfix;

		/// <summary>
		/// Number of digits to zero-pad a numeric ID to; zero or negative means no padding.
		/// </summary>
		public int Keta;

		public string Ext;
	}

	/// <summary>
	/// NONE is -1, so UNIT_ICON starts at 0. NONE and MAX have no table entry and resolve to empty
	/// strings.
	/// </summary>
	public enum Path
	{
		NONE = -1,
		UNIT_ICON,
		PILOT_S,
		PILOT_S_AWAKE,
		PILOT_M,
		PILOT_V,
		SUBPILOT_ICON,
		AWAKE_CUTIN,
		PILOT_CUTIN_L,
		PILOT_CUTIN_L_AWAKE,
		SUPPORT_ICON,
		SUPPORT_V,
		REINFORCE_ICON,
		REINFORCE_V,
		CAPTAIN_ICON,
		CAPTAIN_M,
		CAPTAIN_V,
		CAPTAIN_CUTIN_CAPTAIN,
		CAPTAIN_CUTIN_SHIP,
		RARE_ICON,
		ABILITY_ICON,
		SKILL_RANGE,
		STORY_CHARA,
		STORY_BG,
		STORY_ITEM,
		ITEM_ICON,
		BANNER,
		GASHA_BANNER,
		GASHA_PICKUP_PILOT,
		OTHER,
		SHIP_BACK,
		SHIP_V,
		LOGIN_STAMP_TITLE,
		SHOP_ICON,
		QUEST_BG,
		PURCHSE_CP_ICON,
		LIMITED_PURCHASE,
		PILOT_ELEMENT_ICON,
		PILOT_ELEMENT_FACE,
		PVP_RANK_ICON,
		DOMINATION_BG,
		KILLER_EMBLEM,
		GEKITAI_ENEMY_ICON,
		COLLECTION_LOGO,
		PILOT_SS,
		MULTI_BOSS,
		topBanner,
		mypoageBanner,
		MAX
	}
}
