using UnityEngine;

/// <summary>
/// Controller for the notices menu; it loads the panel, keeps its buttons disabled until the
/// slide-in, and then its flow ends.
/// </summary>
public class NotificationsMain : SingletonBase<NotificationsMain>
{
	//===========================================================================
	// Private member fields.
	
	// UIマネージャーに格納されるパネルをグループで管理するためのグループ名です.
	private const string m_groupName = "notifications";

	// prefabへのパスです.
	private const string m_path = "Assets/Design/MenuUI/MenuFlow/Option/Notifications/Prefab/";
	// 読み込み対象のプレハブ.
	private const string m_prefabFile = "panel_notifications.prefab";
	// UIマネージャーに登録される際の、プレファブのルートノード名です.
	private const string m_prefabRootName = "panel_notifications/";
	
	// 通信リクエストの応答確認フラグです.
	private bool m_responseFlag = true;

	/// <summary>
	/// m_view stays null if the prefab has no NotificationsView, and every later use checks for
	/// that.
	/// </summary>
	NotificationsView m_view = null;
	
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
		// Once WaitFadeIn sets Func to null, the screen has no further per-frame work; everything
		// after that is button driven in the view.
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
	/// お知らせ画面の初期化.
	/// </summary>
	private void Init()
	{
		// Nothing else happens here; the step exists so the first frame after Start only switches
		// to the asset wait.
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
			// Panels made inside this group are removed by ClearGroup in OnSingletonDestroy.
			UIManager.BeginGroup( m_groupName );
			// Instantiate happens before any asset check on the prefab itself; the step waits only
			// for AssetBundleManager.IsDone.
			GameObject view = UIManager.Instantiate( PanelType.Main, ResourceLoader.Load( m_path + m_prefabFile ) );
			m_view = view.GetComponent<NotificationsView>();
			// m_view is dereferenced here before the null check below, so that check does not
			// guard this line.
			m_view.closeAction = () =>
			{
				// Closing goes through SendMessageBack so the exit gets action log 1003.
				SendMessageBack();
			};
			// The buttons are disabled straight after creation so no tap can land during the
			// slide-in.
			UIManager.EndGroup();

			if ( m_view != null )
			{
				// 展開が終わるまでボタンを無効にしておきます.
				m_view.SetBtnTouchableState( false );
			}

			// m_responseFlag starts true, so WaitFadeIn normally acts on its very next frame.
			m_proc.Func = WaitFadeIn;
		}
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// フェードイン待ち、終わったら次に進む
	/// </summary>
	private void WaitFadeIn()
	{
		// The buttons are unlocked and the window slides in together, after which the flow stops.
		if( m_responseFlag == true )
		{
			// MoveWindowIn with true resets the positions first so the slide starts from off
			// screen.
			if ( m_view != null )
			{
				// ボタンを解放.
				m_view.SetBtnTouchableState( true );

				// ウィンドウ移動.
				m_view.MoveWindowIn( true, null );
			}
			// Ends the per-frame flow; any later work comes only from button handlers.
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
