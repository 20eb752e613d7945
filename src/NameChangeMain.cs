/*
 * Runs the player-name screen as a chain of per-frame steps: once asset bundles are ready it
 * instantiates the panel, finds its transformer, name label and buttons, takes the current name as
 * baseline and slides the window in. Edits re-check the change button against that baseline;
 * pressing it sends the name to UserInfo and parks the chain in an empty step until a callback's
 * dialog restores it. A confirmed rename slides the window out, then goes back a scene or, in the
 * tutorial, advances the tutorial. The tutorial blanks the name, shows a random-name button and
 * drops the close action.
 */
#define RECORD_ACTION_LOG

using System;
using UnityEngine;
using Tutorial;

/// <summary>
/// Of the SingletonBase hooks, only OnSingletonDestroy does work here: it clears the UI group the
/// panel was created in.
/// </summary>
public class NameChangeMain : SingletonBase<NameChangeMain>
{
	//===========================================================================
	// Private member fields.

	// UIマネージャーに格納されるパネルをグループで管理するためのグループ名です.
	private const string m_groupName = "name_change";

	// prefabへのパスです.
	private const string m_path = "Assets/Design/MenuUI/MenuFlow/Option/NameChange/Prefab/";
	// 読み込み対象のプレハブ.
	private const string m_prefabFile = "panel_name_change.prefab";
	// UIマネージャーに登録される際の、プレファブのルートノード名です.
	private const string m_prefabRootName = "panel_name_change/";
	// ルートを基準にした相対パス、名称変更ボタンです.
	private const string m_BtnRootChg = "script_group_transformer/null_postisions/anc_center/holder_p_center/btn_chg";
	// ルートを基準にした相対パス、ランダムボタンです.
	private const string m_BtnRandomName = "script_group_transformer/null_postisions/anc_center/holder_p_center/btn_random";
	// 変更ボタンのステート制御.
	private NGUIWidgetSwitch m_BtnChg = null;
	// 閉じる操作が確定したかどうか.
	private bool m_isButtonTouched = false;

	// ルートを基準にした相対パス、プレイヤーネーム割り当て先.
	private const string m_BtnRootNameLabel = "script_group_transformer/null_postisions/anc_center/holder_p_center/spr_id_title_bg/txt_id";
	// プレイヤーネームが表示されるラベル.
	private UILabel m_name = null;

	// プレファブのルートを基準にした相対パスです.
	private const string m_ScrRootTransformer = "script_group_transformer";
	// 座標位置制御用オブジェクト.
	private ObjectGroupTransformer m_trans_controller = null;

	// ニックネーム変更通知リクエストの応答確認フラグです.
	private bool m_responseFlag = true;

	// 変更前の名前.
	private string m_original_name = string.Empty;

	// プロセス管理リストです.
	Procedure m_proc = new Procedure();

	//===========================================================================
	// Unity Message Methods.

	//--------------------------------------------------------------------------
	/// <summary>
	/// This function is called when the behaviour becomes enabled or active.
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
		// Each step hands over by assigning the next one to m_proc.Func: Init, WaitAssetLoad,
		// WaitRequestNameResponse, WaitFadeIn, WaitTouch, then WaitFadeOut, which sets it to null.
		// WaitResponse branches off WaitTouch, and the dialog callbacks return the flow to
		// WaitTouch.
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
		// Reached only from WaitFadeOut outside the tutorial; the menu bar's close action calls
		// BackAction directly and so logs no back action.
		BackAction();
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// Backs the action.
	/// </summary>
	private void BackAction()
	{
		// 効果音.
		SeManager.PlaySE( SECommonDef.WINDOW_CLOSE );
		// Both exits end here: the window-close sound plays, then the scene manager goes back a
		// scene.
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
	/// 初期プロセス登録です.
	/// </summary>
	private void Init()
	{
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
			// Opening the group before Instantiate and closing it after wiring the view ties the
			// panel to m_groupName, the group OnSingletonDestroy clears.
			UIManager.BeginGroup( m_groupName );
			// The load path is folder plus file name; the lines below use the object and its
			// NameChangeView without null checks.
			GameObject pLayer = UIManager.Instantiate( PanelType.Main, ResourceLoader.Load( m_path + m_prefabFile ) );
			NameChangeView nameView = pLayer.GetComponent<NameChangeView>();
			
			// Assigning right after Instantiate is early enough: NameChangeView reads closeAction
			// in its Start, which Unity runs later, before that object's first frame.
			nameView.closeAction = () =>
			{
				BackAction();
			};

			// チュートリアル中.
			if ( TutorialManager.IsTutorial == true )
			{
				// With closeAction null, the view passes null to the menu bar, so in the tutorial
				// the bar gets no close handler from this screen.
				nameView.closeAction = null;
			}

			UIManager.EndGroup();

			// コントローラー.
			m_trans_controller = UIManager.GetUIObject( m_prefabRootName+m_ScrRootTransformer ).GetComponent<ObjectGroupTransformer>();

			// ネーム用ラベル取得.
			m_name = UIManager.GetUIObject( m_prefabRootName+m_BtnRootNameLabel ).GetComponent<UILabel>();

			// 変更ボタン無効に設定.
			SetChgBtnEnable (false);

			// ランダムボタンのイベント登録.
			UnityEngine.GameObject moveBtn = UIManager.GetUIObject( m_prefabRootName+m_BtnRandomName );

			// If the random button is missing from the panel, neither the tutorial handler nor the
			// hide step is applied.
			if ( moveBtn != null )
			{
				UIEventListener addMoveBtn = moveBtn.GetComponent<UIEventListener>();

				if ( TutorialManager.IsTutorial == true )
				{
					moveBtn.SetActive( true );
					// Each tap writes a tutorial random name to the label, copies it into the
					// input field and re-runs the button and colour check.
					addMoveBtn.onClick = ( GameObject go ) =>
					{
						// ネーム変更.
						if ( m_name != null )
						{
							// ネーム書き換え.
							m_name.text = TutorialManager.GetRandomName();

							// 表示を上書き.
							RefreshDefaultInputName();

							// テキスト色別.
							m_name.color = Color.white;

							// The baseline is empty in the tutorial, so a random name with no edge
							// spaces enables the change button; this call also sets the final text
							// colour.
							OnNameInputChange();
						}
					};
				}
				else
				{
					// Outside the tutorial the button is hidden and gets no handler.
					moveBtn.SetActive( false );
				}
			}


			// 次のプロセスをセットします.
			m_proc.Func = WaitRequestNameResponse;
		}
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// リクエストの答え待ち、終わったら次に進む
	/// </summary>
	private void WaitRequestNameResponse()
	{
		// m_responseFlag starts true and the code here only ever sets it true, so this step
		// finishes on its first run.
		if( m_responseFlag == true )
		{
			// チュートリアル中.
			if ( TutorialManager.IsTutorial == true )
			{
				// Blanking the stored name makes the empty string both the shown text and the
				// baseline saved in m_original_name.
				UserInfo.Inst.Name = string.Empty;
			}

			// 名称を書き換える.
			if( m_name != null )
			{
				// The name starts gray, the colour OnNameInputChange uses for an unchanged name.
				m_name.text = UserInfo.Inst.Name;

				// 表示を上書き.
				RefreshDefaultInputName();

				// 固定テキスト.
				m_name.color = Color.gray;
			}

			// 現在のネームを記憶する.
			m_original_name = UserInfo.Inst.Name;

			// 処理を更新.
			m_proc.Func = WaitFadeIn;
		}
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 入力項目を同時に更新してあげます.
	/// </summary>
	private void RefreshDefaultInputName()
	{
		// Copies the label text into its UIInput so the editable value matches what was just
		// written; a missing label or input leaves both as they are.
		if ( m_name != null )
		{
			UIInput iInput = m_name.GetComponent<UIInput>();

			if ( iInput != null )
			{
				// UIInput 初期表示.
				iInput.value = m_name.text;
			}
		}
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// フェードイン待ち、終わったら次に進む
	/// </summary>
	private void WaitFadeIn()
	{
		// ボタンを解放.
		SetChgBtnEnable( true );

		// 変更ボタン解禁確認.
		OnNameInputChange();

		// モジュールを画面内に移動.
		MoveWindowIn( true );

		// The change button is looked up only here; until m_BtnChg is set, SetChgBtnEnable does
		// nothing.
		UnityEngine.GameObject btn = UIManager.GetUIObject( m_prefabRootName+m_BtnRootChg );
		
		if( btn != null )
		{
			// 変更ボタンの取得.
			m_BtnChg = btn.GetComponent<NGUIWidgetSwitch>();

			UIEventListener eventHandler = btn.GetComponent<UIEventListener>();
			
			if( eventHandler != null )
			{
				// Tap path: ignore taps while a request is pending, reject overlong names,
				// otherwise send the name with both callbacks, disable the button and the input
				// field, and park the flow in WaitResponse until a callback's dialog restores
				// WaitTouch.
				eventHandler.onClick = ( GameObject go ) =>
				{
					// 通信中に無効にする.
					if( m_proc.Func == new System.Action( WaitResponse ) )
					{
						// Delegates compare equal when they wrap the same method on the same
						// instance, so this new WaitResponse delegate matches m_proc.Func while a
						// request is pending.
						return;
					}
					// アクションログ.
					Heaven.ToolLog.SetLogAction( LogActionDef.CHANGE_NAME_CHANGE_BUTTON );
					
					// 文字数を判定します.
					if ( m_name.text.Length > 10 )
					{
						// ネーム変更失敗ウィンドウ表示.
						CommonDialog.ShowOKDialog( String.Empty,
						                          Localization.Get( "OPTION_NAME_CHANGE_NG_LENGTH_OVER" ),
						                          Localization.Get( "OTHER_BUTTON_OK" ),
						                          () =>
						                          {
							// Names over 10 UTF-16 characters only get this dialog (11 fails, 10
							// passes): no request is sent and the flow stays in WaitTouch for
							// another try.
							CommonDialog.ClosePeekDialog( false );
						} );

						// 処理中終わり.
						return;
					}

					// 名前変更をリクエスト.
					UserInfo.Inst.UpdateUserName( m_name.text,
					                             callback_GameUserRename,
					                             errHandler_GameUserRename );

					// ボタンを無効にします.
					SetChgBtnEnable( false );

					// 入力欄取得.
					UIInput primingInput = UIManager.GetUIObject( m_prefabRootName+m_BtnRootNameLabel ).GetComponent<UIInput>();

					// 編集禁止.
					primingInput.enabled = false;

					// 次のプロセス.
					m_proc.Func = WaitResponse;
				};
			}
		}

		// 入力制御情報のコールバック.
		EventDelegate.Add( UIManager.GetUIObject( m_prefabRootName+m_BtnRootNameLabel ).GetComponent<UIInput>().onChange, OnNameInputChange );
		
		// 次のプロセス.
		m_proc.Func = WaitTouch;
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 通信中処理をスルーするプロセスです.
	/// </summary>
	private void WaitResponse()
	{
	}


	//--------------------------------------------------------------------------
	/// <summary>
	/// OKボタンが押されたので次へ
	/// </summary>
	private void WaitTouch()
	{
		// m_isButtonTouched becomes true only when OK is pressed on the success dialog; the error
		// dialog sets it false, so the window stays open.
		if( m_isButtonTouched == true )
		{
			// ウィンドウ.
			MoveWindowOut( false );

			// WaitFadeOut runs on the next frame without checking whether the slide-out has
			// finished.
			m_proc.Func = WaitFadeOut;
		}
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// フェードアウト待ち、終わったら結果を送って終了
	/// </summary>
	private void WaitFadeOut()
	{
		// チュートリアル中.
		if ( TutorialManager.IsTutorial == true )
		{
			// チュートリアルデータ更新.
			TutorialManager.NextTutorial();

			// 次のシーン立ち上げ.
			TutorialManager.ChangeScene( TutorialManager.SubStep, false );
		}
		else
		{
			// Outside the tutorial the screen leaves via SendMessageBack; in the tutorial the next
			// tutorial step's scene is opened instead.
			SendMessageBack();
		}
		// プロセスを終わります.
		m_proc.Func = null;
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

	//--------------------------------------------------------------------------
	/// <summary>
	/// ユーザネームの入力状態に変化があった際に変更ボタンの状態を確認し更新を行います.
	/// </summary>
	private void OnNameInputChange()
	{
		// ユーザネーム確認用.
		UIInput nName = m_name.GetComponent<UIInput>();

		// The change button needs a label that differs from m_original_name, is non-empty and has
		// no half-width or full-width (U+3000) space at either end: " abc" and "abc " disable it,
		// "a bc" is allowed. The text turns gray when the input value equals the baseline, else
		// white, and the input's active colour follows.
		if( nName != null )
		{
			// 一つでも修正されていればアクティブになります.
			bool enable_flag = (m_name.text != m_original_name) ? true : false;

			// 入力が空白などの場合は全て無効にします.
			if( m_name.text == string.Empty )
			{
				// 変更ボタンを無効.
				enable_flag = false;
			}
			else if ( m_name.text.Length > 0 )
			{
				// 先頭と末尾に空白が存在する場合は無効にする.
				if ( m_name.text[ 0 ].ToString() == " " ||
				     m_name.text[ 0 ].ToString() == "　" ||
				     m_name.text[ m_name.text.Length - 1 ].ToString() == " " ||
				     m_name.text[ m_name.text.Length - 1 ].ToString() == "　" )
				{
					// 変更ボタンを無効.
					enable_flag = false;
				}
			}
			else
			{
				// 修正を進める.
				string value = m_name.text;

				// 空白除去（全角・半角）を実施.
				value = value.Replace( " ", string.Empty );
				value = value.Replace( "　", string.Empty );

				// 空白のみの場合, 変更ボタンを無効にそてい.
				if( value == string.Empty )
				{
					// 変更ボタンを無効.
					enable_flag = false;
				}
			}
			
			// ボタンのアクティブ設定.
			SetChgBtnEnable( enable_flag );
			
			// テキスト色別.
			m_name.color = nName.value == m_original_name ? Color.gray : Color.white;

			// テキストの色を更新.
			nName.activeTextColor = m_name.color;
		}
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// インプットが上書きできちゃうので、その回避.
	/// </summary>
	private void PreprocessInputValue()
	{
		// 本文を確認する.
		UIInput iObj = m_name.GetComponent<UIInput>();

		// 有効な場合.
		if( iObj != null )
		{
			// 文字数がオーバーしている場合はここでも切る.
			if ( iObj.value.Length > 10 )
			{
				// 10文字以降は切る.
				m_name.text = iObj.value = iObj.value.Substring( 0, 10 );
			}
		}
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 変更ボタンのアクティブ状態の切り替えを行います.
	/// </summary>
	private void SetChgBtnEnable( bool is_enable )
	{
		// プレイヤーネーム表示欄 / 変更ボタンのコントローラが確定していた場合.
		if( m_name != null && m_BtnChg != null )
		{
			// 有功状態を切り替えます.
			m_BtnChg.SetActive( is_enable, false );
		}
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// ウィンドウを中央に移動.
	/// </summary>
	/// <param name="is_reset_pos">If set to <c>true</c> is reset position.</param>
	private void MoveWindowIn( bool is_reset_pos )
	{
		// With is_reset_pos true the group is first snapped to its default positions, so the slide
		// to the target starts from the same place each time; without a transformer nothing moves.
		if (m_trans_controller != null)
		{
			if (is_reset_pos == true)
			{
				m_trans_controller.SetAllPosToDefault_cb();
			}
			m_trans_controller.TransformAllToTarget_cb( false );
		}
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ウィンドウを退場.
	/// </summary>
	/// <param name="is_reset_pos">If set to <c>true</c> is reset position.</param>
	private void MoveWindowOut( bool is_reset_pos )
	{
		// Mirror of MoveWindowIn: optionally snaps to the target positions, then moves back to the
		// defaults; WaitTouch passes false, so the window leaves from where it is.
		if (m_trans_controller != null)
		{
			if (is_reset_pos == true)
			{
				m_trans_controller.SetAllPosToTarget_cb();
			}
			m_trans_controller.TransformAllToDefault_cb( false );
		}
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// 名前変更が成功した場合のコールバック.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	private void callback_GameUserRename( bool success )
	{
		// 成功した.
		if ( success == true )
		{
			// 更新前のネームをアップデートする.
			m_original_name = m_name.text;

			// 現在のユーザ情報を書き換える.
			UserInfo.Inst.Name = m_original_name;

			// ネーム変更成功ウィンドウ表示.
			CommonDialog.ShowOKDialog( String.Empty,
			                          TutorialManager.IsTutorial ? Localization.Get( "OPTION_NAME_INPUT_OK") : Localization.Get( "OPTION_NAME_CHANGE_OK" ),
			                          Localization.Get( "OTHER_BUTTON_OK" ),
			                          () =>
			{
				// ウィンドウを閉じる.
				CommonDialog.ClosePeekDialog( false );

				// オーナーウィンドウを閉じるフラグ.
				m_isButtonTouched = true;

				// 処理を作り直す.
				m_proc.Func = WaitTouch;
			} );

			// 変更ボタンの状態を更新.
			OnNameInputChange();
		}

		// 入力欄取得.
		UIInput primingInput = UIManager.GetUIObject( m_prefabRootName+m_BtnRootNameLabel ).GetComponent<UIInput>();
		
		// 編集復帰.
		primingInput.enabled = true;
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// 名前変更が失敗した場合のコールバック.
	/// </summary>
	/// <param name="response">通信情報.</param>
	private bool errHandler_GameUserRename( ServerWebResponse response )
	{
		// ネーム変更失敗ウィンドウ表示.
		CommonDialog.ShowOKDialog( String.Empty,
		                          Localization.Get( "OPTION_NAME_CHANGE_NG" ),
		                          Localization.Get( "OTHER_BUTTON_OK" ),
		                          () =>
		{
			// After OK the flow returns to WaitTouch, which lifts the WaitResponse guard on the
			// change button, and with m_isButtonTouched false the window stays open.
			CommonDialog.ClosePeekDialog( false );
			
			// オーナーウィンドウを閉じるフラグ.
			m_isButtonTouched = false;
			
			// 処理を作り直す.
			m_proc.Func = WaitTouch;
		} );

		// プロセスは継続.
		return true;
	}
}
