/// <summary>
/// Keeps four on/off display options for multiplayer in local integer storage: mini map, grid,
/// captain label and other info. Each property reads its own key with a fallback of 1, so an option
/// that was never saved reads as enabled. Writing stores 1 for true and 0 for false, and any stored
/// value other than 1 reads as false.
/// </summary>
public class MultiOptionContex
{
	/// <summary>
	/// Each option has its own key. Renaming a key makes the saved choice for that option read as
	/// enabled again.
	/// </summary>
	private const string keyMiniMapKey = "multi_mini_map_setting";

	private const string keyGridKey = "multi_grid_setting";

	private const string keyCaptainNameKey = "multi_captain_setting";

	private const string keyOtherInfoKey = "multi_other_info_setting";

	private const int DEFAULT_MINI_MAP_SETTING = 1;

	private const int DEFAULT_GRID_SETTING = 1;

	private const int DEFAULT_CAPTAIN_LABEL_KEY = 1;

	private const int DEFAULT_OTHER_INFO_KEY = 1;

    public static bool EnableMiniMap
    {
        get
        {
            return (SystemFunction.LoadLocalInt(MultiOptionContex.keyMiniMapKey, 1) == 1);
        }
        set
        {
			SystemFunction.SaveLocalInt(MultiOptionContex.keyMiniMapKey, value ? 1 : 0);
        }
    }

    public static bool EnabelGrid
    {
        get
        {
            return (SystemFunction.LoadLocalInt(MultiOptionContex.keyGridKey, 1) == 1);
        }
        set
        {
			SystemFunction.SaveLocalInt(MultiOptionContex.keyGridKey, value ? 1 : 0);
        }
    }

    public static bool EnabelCaptainLabel
    {
        get
        {
            return (SystemFunction.LoadLocalInt(MultiOptionContex.keyCaptainNameKey, 1) == 1);
        }
        set
        {
			SystemFunction.SaveLocalInt(MultiOptionContex.keyCaptainNameKey, value ? 1 : 0);
        }
    }

    public static bool EnabelOtherInfo
    {
        get
        {
            return (SystemFunction.LoadLocalInt(MultiOptionContex.keyOtherInfoKey, 1) == 1);
        }
        set
        {
			SystemFunction.SaveLocalInt(MultiOptionContex.keyOtherInfoKey, value ? 1 : 0);
        }
    }
}
