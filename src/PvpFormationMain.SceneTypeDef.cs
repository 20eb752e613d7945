public partial class PvpFormationMain
{
	/// <summary>
	/// Values of SceneType, the "type" the formation scene is opened with: 2 is the arena
	/// defence and 4 the guild defence (see SendCompleteConnect).
	/// </summary>
	public enum SceneTypeDef
	{
		SCENE_TYPE_DEF = 2,
		SCENE_TYPE_GUILD_DEF = 4,
	}
}
