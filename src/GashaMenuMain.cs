using System.Collections;

/// <summary>
/// ガシャシーンメイン: the gasha scene's root component. IsCurrentScene is true while the gasha
/// scene is up; the gasha panel clears it when its view exits, and callbacks that come back late
/// check it to stop acting after the scene was left. Builds the gasha panel once the scene's
/// request (the consumable list) is done, hands it the scene's initial tab and sends the first
/// top request.
/// </summary>
public class GashaMenuMain : SingletonBase<GashaMenuMain>
{
	public static bool IsCurrentScene = false;

	public static readonly string Group = "gasha_menu";
	private const string PanelPath = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaMenu/Prefab/panel_gasha_menu.prefab";
	private bool isCompleteConnect;
	private GashaMenuPanel panel;

	//初期化
	protected override void OnSingletonAwake()
	{
		IsCurrentScene = true;
		isCompleteConnect = false;
		base.StartCoroutine("BuildScene");
	}

	//破棄
	protected override void OnSingletonDestroy()
	{
		base.StopCoroutine("BuildScene");
		IsCurrentScene = false;
		UIManager.ClearGroup(Group);
		Launcher.Manager.Clear();
	}

	private void SendCompleteConnect()
	{
		isCompleteConnect = true;
	}

	private IEnumerator BuildScene()
	{
		while (SingletonBase<SceneManager>.Instance == null)
		{
			yield return null;
		}
		while (!isCompleteConnect)
		{
			yield return null;
		}
		panel = UIManager.InstantiatePanel(PanelPath, Group).GetComponent<GashaMenuPanel>();
		panel.ExecInitCommandIfExist();
		panel.RequestTopData();
		Launcher.Manager.Setup(null);
		yield break;
	}
}
