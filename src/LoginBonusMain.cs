/*
 * Runs the login bonus scene as a chain of per-frame steps held in m_proc, where each step moves
 * on by reassigning m_proc.Func. Start picks the first step from the scene's is_menu_mode
 * argument. In menu mode the server reply is awaited and written into LoginContext first, while
 * login mode uses what LoginContext already holds. Init then either returns to MyPage or loads the
 * panel prefab into the login_bonus UI group and has its controller show the window for the
 * current mode.
 */
using System;
using UnityEngine;

// LoginBonusフロー
/*
 概要
 ログインボーナス画面のマネージャクラス
 ログボ画面のプレハブ読み込みとサーバーからの報酬情報の受け取りを行う
*/
public class LoginBonusMain : SingletonBase<LoginBonusMain>
{
	// ログボのグループ名(UIリソース読み込み管理用のUI仮想レイヤ)
	const string m_groupName = "login_bonus";
	
	const string m_path = "Assets/Design/MenuUI/LoginFlow/LoginBonus/Prefab/";
	const string m_prefabFile = "panel_login_bonus.prefab";
	
	
	const string m_prefabRootName = "panel_login_bonus/";
	const string m_btnScreen = m_prefabRootName + "anc_center/btn_screen";
	const string m_nullWindow = m_prefabRootName + "anc_center/null_window_";
	
	private LoginBonusController     m_ctrl;
	private bool m_is_menu_mode;
	
	private Procedure m_proc = new Procedure();
	
	/// <summary>
	/// Set by SendCompleteConnect in menu mode, or at once in Start in login mode; WaitConnect and
	/// WaitFadeIn both wait on it.
	/// </summary>
	private bool m_responseFlag = false;
	private GameLoginStampListResponse m_response = null;
	
	void Start()
	{
		Heaven.ToolLog.SetLogAction(Heaven.ToolLog.LogActionAPI.LOGINSTAMP);
		
		m_is_menu_mode = false;
		object val;
		// The argument is optional, and without it the scene runs in login mode. Its value must be
		// a bool or the unboxing cast throws.
		if(SceneManager.CurrentScene.args != null && SceneManager.CurrentScene.args.TryGetValue("is_menu_mode", out val))
		{
			m_is_menu_mode = (bool)val;
		}
		
		if(m_is_menu_mode)
		{
			//通信を待つ
			m_proc.Func = WaitConnect;
		} else
		{
			// 枠（フレームオブジェクト）を作成する
			MyPageController.IsCheckUnitmaxExtendWindow = true;
			//通信をスキップ
			m_responseFlag = true;
			m_proc.Func = Init;
		}
	}	
	/// <summary>
    /// 更新
    /// </summary>
	void Update ()
	{
		m_proc.Execute();
	}
	
	void OnGUI()
	{
	}
	
	protected override void OnSingletonAwake() {
	}

	protected override void OnSingletonDestroy() {
		if(m_proc != null)
		{
			m_proc.Func = null;
		}
		
		//通信の再試行ウィンドウなどは別途破棄されます
		UIManager.ClearGroup(m_groupName);
	}
	
	// 暗転終了
	void SendCompleteFadein()
	{
	}
	
	// 通信の終了
	void SendCompleteConnect()
	{
		m_responseFlag = true;
	}
	
	// アセットローディング完了
	void SendCompleteAssetBundle()
	{
	}
	// フェードアウト。
	void SendCompleteFadeout() {
	}
	
	// 戻るボタン
	void SendMessageBack()
	{
		// Only menu mode reacts to the back button; in login mode the call does nothing.
		if(m_is_menu_mode)
		{
			SeManager.PlaySE(SECommonDef.BUTTON_OK);
			SceneManager.BackScene();
			return;
		}
	}

	private void Unload()
	{
	}
	
	//サーバーから報酬情報を受け取る
	private void WaitConnect()
	{
		if(m_responseFlag)
		{
			m_response = ConnectManager.Response<GameLoginStampListResponse>();
			// A null response leaves the earlier LoginContext stamp data in place, and Init still
			// decides from that data.
			if(m_response != null)
			{
				LoginContext.OverwriteLoginStampData(m_response);
			}
			
			m_proc.Func = Init;
		}
	}
	
	private void Init()
	{
		// Nothing is shown when there is no stamp data, or when in login mode today's stamp is
		// already done; both cases return to MyPage.
		if(LoginContext.m_stamp == null || (!m_is_menu_mode && LoginContext.m_stampDone))
		{
			WaitFadeOut();
		}
		else
		{
            m_proc.Func = WaitAssetLoad;
		}
	}
	
    private void WaitAssetLoad()
	{
		if(AssetBundleManager.IsDone)
		{
			// Prefab呼び出し
			GameObject rootObject = null;
			
			// 安心と信頼のプレハブ挿し込みメソッド
			UIManager.BeginGroup(m_groupName);
			// Instantiating between BeginGroup and EndGroup ties the panel to m_groupName, the
			// group that OnSingletonDestroy clears.
			rootObject = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_path + m_prefabFile));
			if(rootObject != null)
			{
				m_ctrl = rootObject.GetComponent<LoginBonusController>();
			}
			UIManager.EndGroup();
			
			if(m_ctrl != null)
			{
				UIManager.GetUIObject(m_btnScreen).SetActive(false);
				
				m_proc.Func = WaitFadeIn;
			}
			//ロードに失敗している場合
			else
			{
				// Without a controller the step chain stops and the scene returns to MyPage
				// instead of showing the panel.
				m_proc.Func = null;
				
				if(rootObject != null) {
					//生成途中で失敗した場合は、きちんとObject自体を消す
					UnityEngine.Object.DestroyImmediate(rootObject);
				}
				Heaven.ToolLog.SetLogAction(Heaven.ToolLog.LogActionAPI.NONE);
				SceneManager.ReturnToScene(SceneManager.SceneList.MyPage);
			}
		}
	}
	
	private void WaitFadeIn()
	{		
		// Both entry paths set m_responseFlag before Init runs, so this shows the window on its
		// first call.
		if(m_responseFlag)
		{
			if(m_is_menu_mode) {
				m_ctrl.ShowWindowMenuMode();
			}
			else {
				m_ctrl.ShowWindowLoginMode();
			}
			
			m_proc.Func = null;
		}
	}
	
	private void WaitFadeOut()
	{
		Heaven.ToolLog.SetLogAction(Heaven.ToolLog.LogActionAPI.NONE);
		SceneManager.ReturnToScene(SceneManager.SceneList.MyPage);
		
		m_proc.Func = null;
	}
}
