/*
 * Runs the pilot main menu scene as a small per-frame state machine, moving m_proc's Func from
 * WaitAssetLoad to WaitFadeIn and then to null. WaitFadeIn builds the menu panel only once asset
 * bundles are loaded and the connection response has arrived. It fills the panel from that
 * response, enables its buttons after the card list refresh succeeds, and sets up the launcher.
 * Going back logs the exit and returns to the my-page scene. Destroying the singleton clears the
 * menu's UI group and the launcher.
 */
using Heaven;
using UnityEngine;

public class PilotMainMenuMain : SingletonBase<PilotMainMenuMain>
{
    public const string m_groupName = "pilot_main_menu";
    public const string m_MenuPrefabPath = "Assets/Design/MenuUI/MenuFlow/PilotMainMenu/Prefab/panel_pilot_change_top.prefab";

	private PilotMainMenuView       m_pilotMainMenuView = null;
	private bool                    m_responseFlag      = false;	
	private GamePilotChipMainResponse m_response          = null;

    private Procedure m_proc = new Procedure();
	
	
	protected override void OnSingletonAwake()
	{
        ToolLog.SetLogAction( ToolLog.ActionType.PilotMainMenu );

		//	アセットロード待ち開始.
		m_proc.Func = WaitAssetLoad;
	}
	
    protected override void OnSingletonDestroy()
	{
        UIManager.ClearGroup( m_groupName );
        Launcher.Manager.Clear();
    }
	
	// アップデート.
	private void Update()
	{
        m_proc.Execute();
	}

	//----------------- ゲームの処理 -----------------//

	//! フェード開始.
	private void SendCompleteFadein()
	{
	}

	//! 通信完了.
	private void SendCompleteConnect()
	{
		m_response = ConnectManager.Response<GamePilotChipMainResponse>();
		
		// Set even when the response is null; WaitFadeIn then creates the panel without filling
		// it.
		m_responseFlag = true;
	}
	
	//! アセットバンドル読み込み完了.
	private void SendCompleteAssetBundle()
	{
	}
	
	//! フェード完了.
	private void SendCompleteFadeout()
	{
	}

	//! Back処理.
	private void SendMessageBack()
	{
        ToolLog.SetLogAction( ToolLog.ActionType.PilotMainMenuEnd );
		
		BackAction();
	}
	
	//! 戻るアクション.
	private void BackAction()
	{
		SeManager.PlaySE( SECommonDef.BUTTON_OK, false );
		
		SceneManager.ReturnToScene(
			SceneManager.SceneList.MyPage,
			SceneManager.Type.Object,
			true,
			0.3f,
			true,
			true,
			false,
			true,
			null
		);
	}
	
	//----------------- リザルトの処理 -----------------//
		
	//! アセットロード待ち.
	private void WaitAssetLoad()
	{
		//	アセットロード完了待ち.
		if (AssetBundleManager.IsDone)
		{
			m_proc.Func = WaitFadeIn;
		}
	}
	
	//! フェードイン系待ち.
	private void WaitFadeIn()
	{
		if (m_responseFlag == false)
		{
			return;
		}
		
        m_pilotMainMenuView = UIManager
            .InstantiatePanel(m_MenuPrefabPath, m_groupName).GetComponent<PilotMainMenuView>();
            
        // Buttons stay disabled until the card list refresh reports success; on failure they
        // remain off.
        m_pilotMainMenuView.SetBtnActive(false);
        m_pilotMainMenuView.closeAction = BackAction;

		if(m_response != null){
			m_pilotMainMenuView.Init();
			m_pilotMainMenuView.SetView(m_response.list);
            m_pilotMainMenuView.SetTraderNewItem(m_response.tpc_fg == 1);
		}

        UserInfo.Inst.UpdateCardList((bool success) => {
            if(success){
                m_pilotMainMenuView.SetBtnActive(true);
            }
        });

        Tutorial.TutorialSealedManager.OpenPilotParts();

        Launcher.Manager.Setup(null);
        Launcher.Manager.SetDepth(23);
        Launcher.Manager.SetOpenBtnColliderSize(
            new Vector3(120f, 190f, 0f), Vector3.zero
        );

        // Clearing Func stops further steps, so the panel is built only once.
        m_proc.Func = null;
	}
}
