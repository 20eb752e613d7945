using UnityEngine;
using System;
using Tutorial;

/// <summary>
/// Controller for the option list menu; it also sets up the Launcher button, which is cleared again
/// when the screen is destroyed.
/// </summary>
public class OptionListMain : SingletonBase<OptionListMain>
{
	//===========================================================================
	// Private member fields.
	
	// UIマネージャーに格納されるパネルをグループで管理するためのグループ名です.
	private const string m_groupName = "option_list";
	
	// prefabへのパスです.
	private const string m_path = "Assets/Design/MenuUI/MenuFlow/Option/OptionList/Prefab/";
	// 読み込み対象のプレハブ.
	private const string m_prefabFile = "panel_option_list.prefab";
	// UIマネージャーに登録される際の、プレファブのルートノード名です.
	private const string m_prefabRootName = "panel_option_list/";
	
	// 通信リクエストの応答確認フラグです.
	private bool m_responseFlag = true;
	
	// UIのクラスを保持してあげます.
	OptionListView m_view = null;
	
	// プロセス管理リストです.
	Procedure m_proc = new Procedure();
	
	//===========================================================================
	// Unity Message Methods.
	//--------------------------------------------------------------------------
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// プロセスの登録です.
		m_proc.Func = Init;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update()
	{
		// Func goes null after WaitFadeIn, so the per-frame flow stops once the menu is shown.
		m_proc.Execute();
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// OnGUI is called for rendering and handling GUI events.
	/// </summary>
	void OnGUI()
	{
	}
	
	//===========================================================================
	// Private controll methods.
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// Sends the message back.
	/// </summary>
	private void SendMessageBack()
	{
		// アクションログ.
		Heaven.ToolLog.SetLogAction( LogActionDef.COMMON_BACK_ESCAPE );
		// Action log 1003 marks the exit, the same as on the other option screens.
		BackAction();
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// Backs the action.
	/// </summary>
	private void BackAction()
	{
		// 効果音.
		SeManager.PlaySE( SECommonDef.BUTTON_OK );
		// The back action plays the OK sound, not the window close sound used by the name change
		// screen.
		SceneManager.BackScene();
	}
	
	//===========================================================================
	// UIManagerManagement methods.
	//--------------------------------------------------------------------------
	/// <summary>
	/// UIManagerのシングルトン初期化後に行いたい処理です.
	/// </summary>
	/// <returns></returns>
	protected override void OnSingletonAwake()
	{
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// シーン破棄のタイミングで呼ばれます.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		// UIのクローンを削除.
		UIManager.ClearGroup( m_groupName );

		// 引き継ぎ破棄.
		Launcher.Manager.Clear();
	}
	
	
	
	//===========================================================================
	// Singleton control methods.
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// UIの表示(フェードイン)が完了した時に通知します.
	/// </summary>
	private void SendCompleteFadein()
	{
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// シングルトンクラスの通信処理が完了した時に通知します.
	/// </summary>
	private void SendCompleteConnect()
	{
		// 通信完了確認フラグを立てます.
		m_responseFlag = true;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// シングルトンクラスのアセットバンドルの読み込みが完了した時に通知します.
	/// </summary>
	private void SendCompleteAssetBundle()
	{
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// UIの非表示(フェードアウト)が完了した時に通知します.
	/// </summary>
	private void SendCompleteFadeout()
	{
	}
	
	//===========================================================================
	// Private callback methods.
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// アンロード処理です.
	/// </summary>
	private void Unload()
	{
	}
	
	//===========================================================================
	// Private flow methods.
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// 初期プロセス登録です.
	/// </summary>
	private void Init()
	{
		// アクションログ.
		Heaven.ToolLog.SetLogAction( LogActionDef.SCENE_MENU );


		// 次のプロセス.
		m_proc.Func = WaitAssetLoad;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// アセットバンドルのダウンロードを待ちます.
	/// </summary>
	private void WaitAssetLoad()
	{
		// アセットバンドル.
		if( AssetBundleManager.IsDone == true )
		{
			// Panels made inside this group are removed by ClearGroup when the screen is
			// destroyed.
			UIManager.BeginGroup( m_groupName );
			GameObject pLayer = UIManager.Instantiate( PanelType.Main, ResourceLoader.Load( m_path + m_prefabFile ) );
			// m_view is null if the prefab has no OptionListView; then no close action is set and
			// the buttons are not managed.
			m_view = pLayer.GetComponent<OptionListView>();
			UIManager.EndGroup();

			if ( m_view != null )
			{
				// 展開が終わるまでボタンを無効にしておきます.
				m_view.SetBtnTouchableState( false );

				// closeAtion is the name as declared on OptionListView.
				m_view.closeAtion = () =>
				{
					// 前の画面に戻る.
					BackAction();
				};
			}


			// チュートリアル開放処理.
			TutorialOpenMain.StartOperator( TutorialOpenMain.OpenType.Menu, endFunc:null, checkLoadFlag: true);

			// The unlock popup starts here, before the fade-in step unlocks the buttons.
			m_proc.Func = WaitFadeIn;
		}
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// フェードイン待ち、終わったら次に進む
	/// </summary>
	private void WaitFadeIn()
	{
		// m_responseFlag starts true, so this normally runs on the next frame.
		if( m_responseFlag == true )
		{
			// MoveWindowIn with true resets the positions first so the slide starts from off
			// screen.
			if ( m_view != null )
			{
				// ボタンを解放する.
				m_view.SetBtnTouchableState( true );
				
				// ウィンドウを移動する.
				m_view.MoveWindowIn( true, null );
			}
			
			// 引き継ぎボタン.
			Launcher.Manager.Setup( null );
			
			// 深度を設定.
			Launcher.Manager.SetDepth( 14 );
			
			// The Launcher setup and depth above run only once, because this step clears Func.
			m_proc.Func = null;
		}
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// 処理中をスルーするプロセスです.
	/// </summary>
	private void Process()
	{
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// エラー処理.
	/// </summary>
	private void Error()
	{
	}
	
}
