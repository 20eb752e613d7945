/*
 * Drives the trader menu scene as a per-frame state machine: Start puts Init into m_proc and
 * Update runs whichever step m_proc currently holds. Steps go from logging, to waiting for asset
 * bundles and building the trade list panel inside the trader UI group, to waiting until both the
 * trader response flag and the card list refresh are set. It then hands the ship list and any
 * scene arguments to TraderView. The view later calls back to enable touch, and a touched button
 * leads to window slide-out and scene return, while destruction clears the UI group and the
 * launcher set up here.
 */
using System;
using UnityEngine;
using Heaven;

//Rename
using Trader_DataBaseManager = AssetBundleManager;            //データベースを取得する為のマネージャー

/**
 * トレーダーのアセットバンドル管理クラス
 */
public class TraderMain : SingletonBase<TraderMain>
{
    // グループ
    private const string m_groupName = "trader";

	// prefab格納ディレクトリ
	private const string m_path = "Assets/Design/MenuUI/MenuFlow/Unit/Trade/prefab/";
	
	// prefabファイル名
	private const string m_prefabFile = "panel_trade_list.prefab";
	// prefab内のルートパス
	private const string m_prefabRootName = "panel_trade_list/";

	// ********************

    private bool m_isButtonTouched = false;
    /// <summary>
    /// Selects the return scene in WaitFadeOut; NULL leaves the scene unchanged.
    /// </summary>
    private BTN_STATE m_btn_state = BTN_STATE.NULL;

    private TraderView m_view = null;
    /// <summary>
    /// Set by the card list refresh callback; WaitFadeIn needs it and m_responseFlag both true.
    /// </summary>
    private bool isUpdateCardList = false;
    /// <summary>
    /// Set on connection success and on failure, so WaitFadeIn is not held back by a failed
    /// request.
    /// </summary>
    private bool m_responseFlag = false;

    /// <summary>
    /// Source of the material counts and ship list; when null, UserInfo materials are left
    /// unchanged.
    /// </summary>
    private GameTraderForShipResponse m_response = null;
	private Procedure			m_proc = new Procedure();

	void Start () {

		m_proc.Func = Init;

	}
	
	void Update()
	{
		m_proc.Execute();
	}

	void OnGUI()
	{
		
	}

	//// ********************

	// 戻るメッセージ送信
	private void SendMessageBack() {
		
        Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);

        BackAction();

	}

    /// <summary>
    /// With a view present the view owns the back handling; without one the scene goes back
    /// directly with the OK sound.
    /// </summary>
    private void BackAction()
    {
        if (m_view != null) {
            m_view.OnClickBackBtn();
        } else {
            SeManager.PlaySE(SECommonDef.BUTTON_OK);
            SceneManager.BackScene();
        }
    }

    #region ERROR_HANDLER

    // エラーハンドラー
    public static bool ErrorHandler_RequestTraderForShip(ServerWebResponse response) {

        // Returns true for every response without inspecting it.
        return true;
	}

	#endregion

	//★ここから_____________________________________________________
	
	// シングルトンにアタッチされた時
	protected override void OnSingletonAwake()
	{
	}
	
	// シングルトンで破棄された時
	protected override void OnSingletonDestroy()
	{
		// 追加物破棄
		UIManager.ClearGroup(m_groupName);
        // Clears the launcher configured in WaitFadeIn.
        Launcher.Manager.Clear();
	}
	
	/// <summary>
	/// フェード・イン完了しました。
	/// </summary>
	private void SendCompleteFadein() {

	}

	private void SendCompleteConnect() {
        // Copies the four material totals into UserInfo, which the item and confirm views compare
        // against each cost to mark shortages.
        m_response = ConnectManager.Response<GameTraderForShipResponse>();

        if (m_response != null) {
            UserInfo.Inst.MaterialAlpha = m_response.ma;
            UserInfo.Inst.MaterialBeta = m_response.mb;
            UserInfo.Inst.MaterialGamma = m_response.mc;
            UserInfo.Inst.MaterialDelta = m_response.md; 
        }
        m_responseFlag = true;
	}

    private void SendFailedConnect() {
        m_responseFlag = true;
    }

	private void SendCompleteAssetBundle() {

	}
	
	/// <summary>
	/// フェード・アウト完了しました。
	/// </summary>
	private void SendCompleteFadeout() {
		
		
	}
	
	/// <summary>
	/// アセットバンドル解放。
	/// </summary>
	private void Unload() {
	}
	
	// ボタン操作可能をセットする
	private void SetBtnTouchableState(bool state) {
	}

	// アセットバンドルをロード。
	private void Init() {

		// Runs once; the next Update starts polling WaitAssetLoad.
		m_proc.Func = WaitAssetLoad;

        Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_MTRADER);
	}

	private void WaitAssetLoad() {

		// Polled each frame until the asset bundle manager reports done; nothing is built before
		// that.
		if(Trader_DataBaseManager.IsDone) {

            // Objects instantiated between BeginGroup and EndGroup join the trader group that
            // OnSingletonDestroy clears.
            UIManager.BeginGroup(m_groupName);

            {
                GameObject prefab = ResourceLoader.Load(m_path + m_prefabFile) as GameObject;
                GameObject panel_object = UIManager.Instantiate(PanelType.Main, prefab);
                m_view = panel_object.GetComponent<TraderView>();
                // The view's close action routes back through BackAction.
                m_view.m_closeAction = delegate() { BackAction(); };
            }

            UIManager.EndGroup();

			// ★キャラ間タッチ不可
            SetBtnTouchableState(false);

            Tutorial.TutorialSealedManager.OpenTreader();
			
			// ★カード一覧を更新
            UserInfo.Inst.UpdateCardList((bool bl) => { 
                // Set regardless of bl, so a failed card list refresh still lets WaitFadeIn
                // proceed.
                this.isUpdateCardList = true;
            });
			
			// ====================
			m_proc.Func = WaitFadeIn;
		}
	}

	// 通信結果待ち
	private void WaitFadeIn()
	{
		// Both flags must be set; a failed connection still counts through SendFailedConnect.
		if (this.m_responseFlag && this.isUpdateCardList) {
            // Run by the view once its start-up finishes; it enables touch and moves the state
            // machine to WaitTouch.
            System.Action viewStartUp = delegate() {
                SetBtnTouchableState(true);
                m_proc.Func = WaitTouch;
            };

            if (this.m_view != null)
            {
                m_view.UpdateMatrial();

                bool flg_start_client = true;

                var ships = (this.m_response != null) ? this.m_response.ships : null;

                // Scene arguments pick the start mode in fixed priority: vparts_start, then
                // parts_start, then ship_start. Only the first present key is used, its value must
                // be a bool, and the optional tab keys default to OBTAIN.
                if (SceneManager.CurrentScene.args != null)
                {
                    if (SceneManager.CurrentScene.args.ContainsKey("vparts_start")) {
                        flg_start_client = false;
                        bool obtain = (bool)SceneManager.CurrentScene.args["vparts_start"];
                        TraderVPartsPanelView.TAB_MODE tab = TraderVPartsPanelView.TAB_MODE.OBTAIN;
                        if (SceneManager.CurrentScene.args.ContainsKey("vparts_tab")) {
                            tab = (TraderVPartsPanelView.TAB_MODE)SceneManager.CurrentScene.args["vparts_tab"];
                        }
                        // m_response is null when the request failed, so ships is null in that case.
                        this.m_view.InitStartAtVparts(ships, viewStartUp, obtain, tab);

                    } else if (SceneManager.CurrentScene.args.ContainsKey("parts_start")) {
                        flg_start_client = false;
                        bool obtain = (bool)SceneManager.CurrentScene.args["parts_start"];
                        this.m_view.InitStartAtParts(ships, viewStartUp, obtain);

                    } else if (SceneManager.CurrentScene.args.ContainsKey("ship_start")) {
                        flg_start_client = false;
                        bool obtain = (bool)SceneManager.CurrentScene.args["ship_start"];
                        TraderShipPanelView.TAB_MODE tab = TraderShipPanelView.TAB_MODE.OBTAIN;
                        if (SceneManager.CurrentScene.args.ContainsKey("ship_tab")) {
                            tab = (TraderShipPanelView.TAB_MODE)SceneManager.CurrentScene.args["ship_tab"];
                        }
                        this.m_view.InitStartAtShip(ships, viewStartUp, obtain, tab);
                    }
                }

                // Without a matching argument the view starts in its default mode.
                if (flg_start_client)
                {
                    this.m_view.InitResponseFromMainScript_cb(ships, viewStartUp);
                }

                Launcher.Manager.Setup(null);

                Launcher.Manager.SetDepth(9);

                Launcher.Manager.SetCheckMoveSceneDelegate(OnSceneChangeDelegate);
            }

            // Set even when m_view is null; WaitPartsResponseCallback does nothing, so progress
            // from here depends on viewStartUp.
            m_proc.Func = WaitPartsResponseCallback;
    	}
	}

    private bool OnSceneChangeDelegate(string sceneName_)
    {
        // Only the belongings scene gets the view's return key-value; true is returned for every
        // scene name.
        if (sceneName_ == "belongings")
        {
            Launcher.Manager.SetKeyValuePair(m_view.GetReturnToSceneKeyValue());
        }

        return true;
    }

    /// <summary>
    /// 船、資材のレスポンス待ち終了
    /// </summary>
    private void WaitPartsResponseCallback()
    {
    }

	private void WaitTouch() 
	{
		// Waits for m_isButtonTouched, then slides every window out before the scene return step.
		if(m_isButtonTouched) {
	    	
	    	if(m_view != null) {
	    		
	    		m_view.MoveAllWindowOut(false);
	    		
	    	}
        
			m_proc.Func = WaitFadeOut;
            
		}
	}
	
	private void WaitFadeOut()
	{
		// BACK returns to the unit menu and MYPAGE to my page, both with 0.3 as the last argument;
		// any other state changes no scene, and m_proc is cleared either way, ending the state
		// machine.
		switch(m_btn_state) {
		case BTN_STATE.BACK:
			SceneManager.ReturnToScene(SceneManager.SceneList.UnitMenu,SceneManager.Type.Object,true,0.3f);
			
			break;
		case BTN_STATE.MYPAGE:
			SceneManager.ReturnToScene(SceneManager.SceneList.MyPage,SceneManager.Type.Object,true,0.3f);
			
			break;
		}
		
		m_proc.Func = null;
		
	}

    /// <summary>
    /// Which button ended the screen; MAX has no case in WaitFadeOut.
    /// </summary>
    private enum BTN_STATE
    {
        NULL,
        BACK,
        MYPAGE,
        MAX,
    }
}
