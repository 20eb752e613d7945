//
// 期間限定アイテム付与一覧管理
//

using System.Collections;
using ServerDataDefine;
using UnityEngine;

/// @addtogroup Scene
/// @{
/// @addtogroup LimitItem
/// @{

/// <summary>
/// 期間限定アイテム付与一覧管理
/// </summary>
public class LimitItemMain : SingletonBase<LimitItemMain>
{
	//終了時のイベント
	public delegate void DelegateEndScene();
	/// <summary>
	/// Runs from ExitScene when the screen ends, whether by closing, asset failure or a network
	/// error.
	/// </summary>
	private DelegateEndScene OnEndScene;

	// UI prefa名.
	private const string uiPrefabNameDefault = "Assets/Design/MenuUI/MenuFlow/ItemLimit/Prefab/panel_window_item_limit.prefab";
	private const string uiPrefabNameMyPage = "Assets/Design/MenuUI/MenuFlow/ItemLimit/Prefab/panel_window_item_limit_info.prefab";
	
    // Controller.
    private LimitItemView view;
    // Model.
    private LimitItemData data;

    // シーン名.
    private static SceneManager.SceneList sceneName = SceneManager.SceneList.LimitItemList;

	// アセットパス
	private string[] AssetDirectoryPaths = new string[] { "Assets/Design/MenuUI/MenuFlow/ItemLimit" };
	
	// ウィンドウ表示用
	private enum AB_STATE
	{
		/// <summary>
		/// Still waiting on the asset bundle; WaitAssetBundle polls while in this state.
		/// </summary>
		NONE,
		SUCECSS,
		FAIL,
		/// <summary>
		/// Set when LoadAsset returns false. WaitAssetBundle carries on, and destroy skips
		/// unloading in this state.
		/// </summary>
		LOADED,
	}
	private AB_STATE assetBundleState = AB_STATE.NONE;
	
    /// <summary>
    /// UIグループ.
    /// </summary>
    private string m_groupName = "limit_item_list";
	
	/// <summary>
	/// シーン呼び出し時、UTに終了を返す
	/// </summary>
	public static LimitItemMain CreateAdditiveScene( int item_def, DelegateEndScene endScene )
	{
		// Loads the scene additively and keeps ItemDef for the server request made once assets are
		// ready.
		LimitItemMain resultScene = SceneManager.LoadAdditiveWithAttachCurrentScene( sceneName ).GetComponent<LimitItemMain>();
		resultScene.ItemDef = item_def;
		resultScene.OnEndScene = endScene;
		return resultScene;
	}

	//マイページからのギフト一覧の呼び出し
	public static LimitItemMain CreateAdditiveSceneMypage( LimitItemData.LimitItem[] itemTerms, DelegateEndScene endScene )
	{
		// With null or empty terms no scene is loaded: the callback runs at once and null is
		// returned.
		if( itemTerms != null && itemTerms.Length > 0 )
		{
			LimitItemMain resultScene = SceneManager.LoadAdditiveWithAttachCurrentScene( sceneName ).GetComponent<LimitItemMain>();
			// Supplying the list here replaces the empty data made in OnSingletonAwake, which
			// makes WaitAssetBundle skip the server request.
			resultScene.SetData( itemTerms );
			resultScene.ShowMypageWindow = true;
			resultScene.OnEndScene = endScene;
			return resultScene;
		}

		if( endScene != null )endScene();
		return null;
	}
	
	// アイテム定義.
	private int ItemDef { get; set; }
	/// <summary>
	/// マイページ表示判定フラグ.
	/// trueの場合はマイページ表示判定.
	/// </summary>
	private bool ShowMypageWindow { get; set; }

    void Start()
    {
        // StopAllCoroutines in OnSingletonDestroy ends this wait if the scene is torn down first.
        StartCoroutine("WaitAssetBundle");
    }

	/// <summary>
	/// Event on singleton awake.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		base.OnSingletonAwake();

		// Create Data.
		data = new LimitItemData();

		// A touch-reject panel kept in its own UI group, which is cleared separately on destroy.
		UIManager.BeginGroup(m_groupName + "touch");
		UIPanel goPanelTouch = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab")).GetComponent<UIPanel>();
		UIManager.EndGroup();
		
		// 画面スタックへ積み.
		StaticManager.Push(gameObject);
		
		// アセットバンドル取得.
		if( !AssetBundleManager.LoadAsset( AssetDirectoryPaths, (success) => {
			// The callback records the outcome that WaitAssetBundle is polling for.
			assetBundleState = ( success ) ? AB_STATE.SUCECSS : AB_STATE.FAIL;
		}) )
		{
			// A false return moves the state off NONE right away, so the wait does not hang.
			assetBundleState = AB_STATE.LOADED;
		}
	}

	/// <summary>
	/// Event on singleton destroy.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		StopAllCoroutines();

		base.OnSingletonDestroy();
		
		// Assets are unloaded only when the loader reported back with success or failure. The NONE
		// and LOADED states skip unloading.
		if( assetBundleState == AB_STATE.SUCECSS || assetBundleState == AB_STATE.FAIL ) AssetBundleManager.UnloadAsset( AssetDirectoryPaths );

		UIManager.ClearGroup(m_groupName);
		UIManager.ClearGroup(m_groupName + "touch");
		SceneManager.RemoveScene( sceneName );
		
		// 画面スタックから削除.
		StaticManager.Pop(gameObject);
	}

	void ExitScene()
	{
		if( OnEndScene != null ){
			// The end callback runs before the scene is removed.
			OnEndScene();
		}

		SceneManager.RemoveScene( sceneName );
	}

    private void SendMassageBack()
    {
        Exit();
    }
	
	/// <summary>
	/// Waits the asset bundle.
	/// </summary>
	/// <returns>The asset bundle.</returns>
	private IEnumerator WaitAssetBundle()
	{
		// Checked once per frame until the asset callback or LoadAsset's false return changes the
		// state.
		while( assetBundleState == AB_STATE.NONE ){
			yield return null;
		}

		if( assetBundleState == AB_STATE.FAIL ){
			ExitScene();
			yield break;
		}
		
		// ItemList is null on the item-definition path, so the data comes from the server. The
		// mypage path already has it from SetData.
		if ( data.ItemList == null )
		{
			RequestData(ItemDef);
		}
		else
		{
			CreateView();
		}
	}
	
	/// <summary>
	/// マイページ期限間近アイテムのデータFix
	/// </summary>
	private void SetData( LimitItemData.LimitItem[] items )
	{
		data = new LimitItemData( items );
	}

	 
    /// <summary>
    /// サーバにデータリクエスト
    /// </summary>
    private void RequestData(int item_def)
    {
        // Success builds the view and failure exits. Transport errors go through
        // ErrorHandlerEventResponse.
        data.RequestGameItemDetailWithDeadline(item_def,
            (success, response) =>
			{
                if (success)
                {
                    CreateView();
                }
                else
                {
                    Exit();
                }
            }
			,ErrorHandlerEventResponse );
	}
	
	/// <summary>
	/// ビュー作成
	/// </summary>
	private void CreateView()
	{	
		UIManager.BeginGroup(m_groupName);
		
		if( ShowMypageWindow )
		{
			// 呼び出し元がマイページのときはマイページ用のプレハブ生成
			SeManager.PlaySE(SECommonDef.WINDOW_OPEN, false);
			// For example, three items fill the mypage message pattern with 3; a null list counts
			// as 0.
			int item_num = ( data.ItemList != null ) ? data.ItemList.Length : 0;
			view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(uiPrefabNameMyPage)).GetComponent<LimitItemView>();
			view.Title = Localization.Get( "LIMIT_ITEM_LIST_MYPAGE_TITLE" );	// タイトル表示
			view.Message = string.Format( Localization.Get( "LIMIT_ITEM_LIST_MYPAGE_MESSAGE" ), item_num );	// メッセージ表示
			view.BtnText = Localization.Get( "LIMIT_ITEM_LIST_MYPAGE_BUTTON" );	// ボタンラベル
			// Closing the view exits the scene, while OK only asks the view to close.
			view.OnViewClosed = () => { Exit(); };
			view.OnViewAction = ((LimitItemView.ACTION act) => {
				if (act == LimitItemView.ACTION.CLICK_OK) {
					view.CloseWindow();
				}
			});

		}
		else{
			// Every caller except mypage gets the default prefab with only a title set.
			SeManager.PlaySE(SECommonDef.WINDOW_OPEN, false);
			view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(uiPrefabNameDefault)).GetComponent<LimitItemView>();
			view.Title = Localization.Get( "LIMIT_ITEM_LIST_TITLE" );	//マイページ以外の一覧は全てこっち
			view.OnViewClosed = () => { Exit(); };
			view.OnViewAction = ((LimitItemView.ACTION act) => {
				if (act == LimitItemView.ACTION.CLICK_OK) {
					view.CloseWindow();
				}
			});
		}

		// データセット.
		view.SetScrollData(data.ItemList);
		
		UIManager.EndGroup();
	}

    /// <summary>
    /// Replaces OnViewAction with a handler that records the action, then waits frame by frame
    /// until one arrives. Only OK closes the view.
    /// </summary>
    private IEnumerator WaitTap()
    {
        LimitItemView.ACTION act = LimitItemView.ACTION.INVALID;
        view.OnViewAction = (viewAction) => { act = viewAction; };
        while(act == LimitItemView.ACTION.INVALID)
        {
            yield return null;
        }

        if(act == LimitItemView.ACTION.CLICK_OK)
        {
            view.CloseWindow();
        }
	}

	/// <summary>
	/// Exit this instance.
	/// </summary>
	private void Exit()
	{
        ExitScene();
	}
	
	/// <summary>
	/// サーバイベント受信ができなかった場合に呼ばれるイベントハンドラ.
	/// </summary>
	private bool ErrorHandlerEventResponse(ServerWebResponse resp)
	{
		// Shows the network error dialog and exits the scene from the dialog's callback.
		NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, resp.exception, () => {Exit();});
		return true;
	}
	/// <summary>
	/// サーバイベント受信のイベントハンドラ.
	/// </summary>
	private void DelegateEventResponse(bool success, ServerWebResponse resp)
	{}
}

/// @}
/// @}
