/// <summary>
/// ガシャシーンメイン: the gasha scene's root component. IsCurrentScene is true while the gasha
/// scene is up; the gasha panel clears it when its view exits, and callbacks that come back late
/// check it to stop acting after the scene was left.
/// </summary>
public class GashaMenuMain : SingletonBase<GashaMenuMain>
{
	public static bool IsCurrentScene = false;

	//初期化
	protected override void OnSingletonAwake()
	{
		IsCurrentScene = true;
	}

	//破棄
	protected override void OnSingletonDestroy()
	{
		IsCurrentScene = false;
	}
}
