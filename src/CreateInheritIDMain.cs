/*
 * Drives the inheritance-ID creation screen as a per-frame step machine: Start points m_proc at
 * Init, Update runs whichever step m_proc holds, and each step swaps in the next one.
 * WaitAssetLoad builds the main panel inside the create_inherit_id UI group once asset bundles are
 * done. WaitFadeIn then slides the window in and hooks the set button, and WaitTouch opens a popup
 * on each set press. WaitFadeOut picks a return scene from m_btn_state and clears m_proc.Func,
 * which ends the sequence, while OnSingletonDestroy clears the UI group.
 */
using System;
using UnityEngine;

/// <summary>
/// 引き継ぎ作成
/// </summary>
public class CreateInheritIDMain : SingletonBase<CreateInheritIDMain>
{
    //! ボタンの状態（押されたら遷移先へ）
    private enum BTN_STATE
    {
    	/// <summary>
    	/// NULL means no pending press; WaitTouch resets m_btn_state to it after handling SET, and
    	/// WaitFadeOut treats it like the default case, with no scene change.
    	/// </summary>
    	NULL,
        BACK,
        MYPAGE,
		SET,

		MAX,
    }

	//! タッチしたかどうか
	private bool m_isButtonTouched = false;
	//! ボタンの状態
	BTN_STATE m_btn_state = BTN_STATE.NULL;

	/// <summary>
	/// Objects built by WaitAssetLoad and WaitTouch are registered under this group name, so
	/// OnSingletonDestroy can remove them with one ClearGroup call.
	/// </summary>
	private const string m_groupName = "create_inherit_id";
	private const string m_path = "Assets/Design/MenuUI/MenuFlow/Option/CreateInheritID/Prefab/";
    private const string m_prefabFile    = "panel_create_inherit_id.prefab";
    /// <summary>
    /// Prefix for UIManager.GetUIObject lookups inside the main panel; the trailing slash lets it
    /// be joined directly with relative paths such as m_ScrRootTransformer and m_BtnRootSet.
    /// </summary>
    private const string m_prefabRootName    = "panel_create_inherit_id/";

	//! スクリプトを使ったスクロールステージコンテナ
	private const string m_ScrRootTransformer = "script_group_transformer";
	//! グループオブジェクトを横移動するためのスクリプト
	private ObjectGroupTransformer m_trans_controller = null;

	// set ボタン
	private const string m_BtnRootSet = "script_group_transformer/null_postisions/anc_center/holder_p_center/btn_set";
  //! ポップアップのプレハブ
  private const string m_prefabAdditiveFile = "Assets/Design/MenuUI/MenuFlow/Option/CreateInheritID/Prefab/panel_pop_inherit_id.prefab";
	/// <summary>
	/// WaitTouch looks the popup up by this root name to avoid opening a second copy, and the
	/// popup's OK handler removes it by the same name.
	/// </summary>
	private const string m_prefabAdditiveName = "panel_pop_inherit_id";

	//! コルーチン用
	private Procedure m_proc = new Procedure();
	//! 通信レスポンス確認（押せる判定は false にするなど）
	private bool m_responseFlag = true;

	//-----------------------------------------------------

	void Start()
	{
		// Assigning the step instead of calling Init directly defers all setup to the first
		// Update.
		m_proc.Func = Init;
	}

	void Update()
	{
		// Runs the current step once per frame; a step that returns without changing m_proc.Func
		// is simply run again next frame.
		m_proc.Execute();
	}

	void OnGUI()
	{
	}

	//! 一つ前の処理に戻るメッセージ
	void SendMessageBack()
	{
    SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
    SceneManager.BackScene ();
	}

	protected override void OnSingletonAwake()
	{
	}

	//! シーン破棄時に必ず呼ぶように
	protected override void OnSingletonDestroy() 
	{
		// Removes everything created under m_groupName, including the popup if it is still open.
		UIManager.ClearGroup (m_groupName);
	}

	//--------------------------------------------------

	/// <summary>
	// フェード入場完了メッセージ
	/// </summary>
	void SendCompleteFadein()
	{
	}

	/// <summary>
	// 通信終了メッセージ
	/// </summary>
	void SendCompleteConnect()
	{
		// The field starts true and nothing shown sets it false, so WaitFadeIn does not have to
		// wait for this message.
		m_responseFlag = true;
	}

	/// <summary>
	// アセットバンドルロード完了メッセージ
	/// </summary>
	void SendCompleteAssetBundle()
	{
	}

	/// <summary>
	// フェードアウト完了メッセージ
	/// </summary>
	void SendCompleteFadeout()
	{
	}


	/// <summary>
	// 明示的なアンロード
	/// </summary>
	void Unload()
	{
	}

////////////////////////////////////////////////////////////////////////////////////////////

	private void SetBtnState(bool state)
	{
		// The lookup result is used without a null check, so this may only run after WaitAssetLoad
		// has instantiated the main panel.
		GameObject btn_set = UIManager.GetUIObject(m_prefabRootName + m_BtnRootSet);
		btn_set.SetActive(state);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Init()
	{
		// Init does no work itself and hands over to WaitAssetLoad on the next Execute.
		m_proc.Func = WaitAssetLoad;
	}

	//! アセット読み込み待ち
	void WaitAssetLoad()
	{
		// Polled every frame; nothing is built until asset bundles finish loading.
		if (AssetBundleManager.IsDone)
		{

			UIManager.BeginGroup(m_groupName);
			
			// メインパネルを作る
			GameObject mainPrefab = (GameObject)ResourceLoader.Load(CreateInheritIDMain.m_path + CreateInheritIDMain.m_prefabFile);

			GameObject mainPanel = UIManager.Instantiate(PanelType.Main, mainPrefab);
			CreateInheritIDView view = mainPanel.GetComponentInChildren<CreateInheritIDView>();

			// 戻るボタンのアクションを設定
			view.closeAction = delegate {
				// The view's close callback comes here, which plays the close sound and goes back
				// one scene.
				SendMessageBack();
			};

			UIManager.EndGroup();


			// スクリプトを使ったスクロールステージコンテナと連結
			m_trans_controller = UIManager.GetUIObject(m_prefabRootName + m_ScrRootTransformer).GetComponent<ObjectGroupTransformer>();


			// セットボタン
			SetBtnState( false );

			// The set button stays hidden from here until WaitFadeIn shows it.
			m_proc.Func = WaitFadeIn;
		}
	}

	/// <summary>
	/// フェード待ち
	/// </summary>
	void WaitFadeIn()
	{
		if (m_responseFlag)
		{
			SetBtnState( true );

			// ウィンドウ移動
			MoveWindowIn(true);

			// セットボタンのタッチ
			GameObject btn_set = UIManager.GetUIObject(m_prefabRootName + m_BtnRootSet);
			// The handler is added with += only once, because this step moves to WaitTouch in the
			// same call; it just records the press for WaitTouch to consume.
			btn_set.GetComponent<UIEventListener>().onClick += delegate(GameObject go) {
				m_btn_state = BTN_STATE.SET;
				m_isButtonTouched = true;
			};

			m_proc.Func = WaitTouch;
		}
	}

	/// <summary>
	/// タッチ待ち
	/// </summary>
	void WaitTouch()
	{
		if (m_btn_state == BTN_STATE.SET)
		{
			// ポップアップ確認
			GameObject rocket = UIManager.GetUIObject(CreateInheritIDMain.m_prefabAdditiveName);
			// If the popup is already open the lookup is non-null, so a repeated press only resets
			// the state.
			if (rocket == null)
			{
				// ポップアップウィンドウを表示(デザイン確認)
				UIManager.BeginGroup(m_groupName);
				UIManager.Instantiate(PanelType.Dialog, (GameObject)ResourceLoader.Load(CreateInheritIDMain.m_prefabAdditiveFile));

				// The popup's OK removes the popup, clears the press state and leaves the step at
				// WaitTouch.
				UIManager.GetUIObject("panel_pop_inherit_id/anc_center/null_pop/btn_ok").GetComponent<UIEventListener>().onClick += delegate(GameObject go2) {
					UIManager.RemoveUIObject(CreateInheritIDMain.m_prefabAdditiveName);

					// 待機
					m_btn_state = BTN_STATE.NULL;
					m_isButtonTouched = false;
					m_proc.Func = WaitTouch;
				};

				UIManager.EndGroup();
			}

			// 待機
			m_btn_state = BTN_STATE.NULL;
			// Resetting both values right away means each press is handled once, whether or not a
			// popup was opened.
			m_isButtonTouched = false;
		}
		else if (m_isButtonTouched)
		{
			//-----------------------------------------------------
			// ウィンドウ移動
			//-----------------------------------------------------

			// 演出を表示
			MoveWindowOut(false);

			//-----------------------------------------------------

			m_proc.Func = WaitFadeOut;
		}
	}

	/// <summary>
	/// 最後にフェードするよ
	/// </summary>
	void WaitFadeOut()
	{
		// BACK goes to the option list and MYPAGE to my page, both with the same transition
		// arguments; SET and any other value change no scene.
		switch (m_btn_state)
		{
			case BTN_STATE.BACK:
				SceneManager.ReturnToScene (SceneManager.SceneList.OptionList, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
				break;

			case BTN_STATE.MYPAGE:
				SceneManager.ReturnToScene (SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
				break;

			case BTN_STATE.SET:
				break;

			default:
				break;
		}

		// With Func cleared, m_proc has no further step to run.
		m_proc.Func = null;
	}
    
	private void Process()
	{

	}

	private void Error()
	{

	}

	//! ウィンドウの移動（演出前）
	private void MoveWindowIn(bool is_reset_pos)
	{
		// Both window moves do nothing until WaitAssetLoad has found the transformer.
		if (m_trans_controller != null)
		{
			// 初期配置に戻す
			if (is_reset_pos)
			{
				// With is_reset_pos true the group first snaps to its default positions, so the
				// slide-in (WaitFadeIn passes true) always starts from the same place.
				m_trans_controller.SetAllPosToDefault_cb();
			}

			// ターゲットへアニメーション
			m_trans_controller.TransformAllToTarget_cb( false );
		}
	}

	//! ウィンドウの移動（演出後）
	private void MoveWindowOut(bool is_reset_pos)
	{
		if (m_trans_controller != null)
		{
			// ターゲットへ配置する
			if(is_reset_pos)
			{
				// The reverse of MoveWindowIn; WaitTouch passes false, so the group animates back
				// to default from wherever it currently is.
				m_trans_controller.SetAllPosToTarget_cb();
			}

			// 初期配置へアニメーション
			m_trans_controller.TransformAllToDefault_cb( false );
		}
	}
}
