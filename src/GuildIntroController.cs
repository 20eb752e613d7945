using UnityEngine;

/// <summary>
/// Wires the guild intro buttons to the guild create and guild search scenes.
/// </summary>
public class GuildIntroController : MonoBehaviour
{
	/// <summary>
	/// Gets a value indicating whether this <see cref="GuildIntroController"/> is back lock.
	/// </summary>
	/// <value><c>true</c> if back lock; otherwise, <c>false</c>.</value>
	public bool BackLock{get; private set;}

	#region Scene
	private GuildIntroView introView = null;
	#endregion

	void Update()
	{
	}
	
	void OnDestroy ()
	{
	}
	public void Setup(GameGuildGetResponse _gameGuildGetResponse, GuildIntroView _introView)
	{
		introView = _introView;

		// TryGetValue overwrites this default; the cast needs an int stored under guild_id.
		object id_temp = 0;
		if(SceneManager.CurrentScene.args != null )
		{
			if(SceneManager.CurrentScene.args.TryGetValue("guild_id", out id_temp))
			{
				introView.GuildID = (int)id_temp;
			}
		}
		
		introView.createActionBtn.onClick  = OnCreateButton;
		introView.searchActionBtn.onClick  = OnSearchButton;
	}
	
	#region Button Action
	private void OnCreateButton(GameObject _go)
	{
		// [ActionLog] 47 Guild 작성 페이지 조회
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_CREATE);
		SceneManager.ReturnToScene(SceneManager.SceneList.GuildCreate, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
	}
	private void OnSearchButton(GameObject _go)
	{
		// [ActionLog] 49 Guild 검색 페이지 조회
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_GUILD_SEARCH);
		SceneManager.ReturnToScene(SceneManager.SceneList.GuildSearch, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
	}
	#endregion // Button Action

}
