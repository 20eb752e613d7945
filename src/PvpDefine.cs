/// <summary>
/// PVP編成の定義
/// </summary>
public class PvpDefine
{
	/// <summary>
	/// 編成画面のモード (PvpFormationPanel.SceneMode). SCENE_MODE (1～4) の次から採番
	/// </summary>
	public enum BATTLE_MODE
	{
		STORY = 5,
	}
}
