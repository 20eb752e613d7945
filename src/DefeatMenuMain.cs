/*
 * Drives the defeat-event top screen. On singleton wake it starts background music and a coroutine
 * that waits for the scene manager and the event data, builds the menu panel in a UI group and
 * wires its buttons. That group is cleared when the singleton is destroyed. Going back, from the
 * close action or the escape message, plays a sound, disables the panel's input and returns to the
 * my-page scene.
 */
using System.Collections;
using Heaven;


public class DefeatMenuMain : SingletonBase<DefeatMenuMain>
{

	/// <summary>
	/// オブジェクトグループ
	/// </summary>
	public const string Group = "event_defeat";

	/// <summary>
	/// メニュープレハブ
	/// </summary>
	public const string MenuPrefabPath = "Assets/Design/MenuUI/MenuFlow/RepulsionEvent/Prefab/panel_repulsion_event.prefab";


	
	DefeatMenuView view;
	
	
	/// <summary>
	/// 起動時
	/// </summary>
	protected override void OnSingletonAwake()
	{
		BgmManager.StartByType(BGMType.BGM_G01);
		// Started by name as a string, so renaming BuildScene breaks this call without a compile
		// error.
		StartCoroutine("BuildScene");
	}	
	
	
	
	/// <summary>
	/// 終了時
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		UIManager.ClearGroup(Group);
	}	
	
	
	private void SendCompleteFadein() {}
	private void SendCompleteConnect() {}
	private void SendCompleteAssetBundle() {}
	private void SendCompleteFadeout() {}
	void SendMessageBack()
	{
		ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
		BackAction();
	}
	
	
	/// <summary>
	/// 戻る
	/// </summary>
	void BackAction()
	{
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		// Input on the panel is disabled before the scene change starts, so later taps reach no
		// button during the transition.
		SystemFunction.DisableEvents(view.gameObject);
		SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
	}
	
	
	/// <summary>
	/// アセットバンドルからシーンを生成
	/// </summary>
	IEnumerator BuildScene()
	{
		ToolLog.SetLogAction(LogActionDef.SCENE_DEFEAT_TOP);
		
		//シーンマネージャー
		while(SceneManager.Instance==null)
			yield return null;
		
		
		//★データ取得
		DefeatEventData data = DefeatEventData.Instance;
		// Without an instance, the data scene is loaded additively and Instance is read again. An
		// existing instance is instead asked to fetch its event data.
		if(data==null)
		{
			SceneManager.LoadAdditive("defeat_event_data");
			data = DefeatEventData.Instance;
		}
		else
		{
			data.GetEvent();	//データをありったけ取得
		}
		
		
		
		//★通信待ち
		while(data.EventResponse==null)
			yield return null;
		
		
		
		//★生成
		view = UIManager.InstantiatePanel(MenuPrefabPath, Group).GetComponent<DefeatMenuView>();
		
		
		//★ボタン動作
		view.closeAction = BackAction;							//もどる
		
		view.reward_btn.onClick = delegate(UnityEngine.GameObject go) {	//ミッション
			ToolLog.SetLogAction(LogActionDef.DEFEAT_TOP_CHECK_REWORD);
			data.OpenMissionWindow( go );
		};
		
		view.information_btn.onClick = delegate(UnityEngine.GameObject go) {	//お知らせ
			WebViewWin.Open( Localization.Get("DEFEAT_NOTIFICATION"), data.Event.web_url, null, null );
		};
		
		Tutorial.TutorialSealedManager.OpenDefeatEvent(Tutorial.TutorialOpenMain.OpenType.DefeatMenu);
		
		// Runs only after the wait on EventResponse, because detail_list is read here. Each enemy
		// button's click logs and opens that button's detail data.
		view.SetData( data.Event, data.EventResponse.detail_list, delegate(UnityEngine.GameObject go){
			ToolLog.SetLogAction(LogActionDef.DEFEAT_TOP_SELECT_ENEMY);
			data.OpenDetail( go.GetComponent<DefeatEnemyButton>().Data );
		});
	}

}
