/*
 * Scene controller for the party edit screen. Start reads an optional partyId scene argument, logs
 * the scene action and sets a Procedure step that Update runs each frame. The steps move from Init
 * to WaitAssetLoad to WaitFadeIn and then to null. WaitFadeIn opens the party window in edit mode
 * with a close action that destroys the 3D model base and returns to the previous scene, then sets
 * up the launcher. SendMessageBack is the back route panels call, and OnSingletonDestroy clears
 * the scene's UI group and the launcher.
 */
using UnityEngine;
using System;

/// <summary>
/// <para>編成</para>
/// <para>編成画面Main処理</para>
/// </summary>
public class UserPartyWindowMain : SingletonBase<UserPartyWindowMain>
{
#region Static

#region Member

/// <summary>[CONST] グループ名.</summary>
	private const string m_groupName = "user_party_window";

	/// <summary>Screen用コールバック</summary>
	static Action screenCallback;

#endregion // Member

#endregion // Static

#region Member

	/// <summary>プロセス</summary>
	Procedure m_proc = new Procedure ();

	/// <summary>レスポンスフラグ.</summary>
	bool m_responseFlag = true;

    /// <summary> タッチした際に開く編成数値IDを保存する変数 </summary>
    int partyId = -1;
    
#endregion // Member

#region Functions

#region Unity
	/// <summary>Initialize.</summary>
	void Start()
	{
        if( SceneManager.CurrentScene.args != null ){
            object obj = null;
            if( SceneManager.CurrentScene.args.TryGetValue( "partyId", out obj ) ){
                // A missing argument leaves partyId at -1; a stored value that is not a boxed int
                // makes this cast throw InvalidCastException.
                partyId = (int)obj;
            }
        }

        Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_TEAMEDIT);

		// NOTE: AssetBundle等の読み込みがあるので初期化処理に移動する
		m_proc.Func = Init;
	}

	/// <summary>Update this instance.</summary>
	void Update()
	{
		// Runs the current step; each step moves the sequence on by replacing m_proc.Func.
		m_proc.Execute();
	}


	/// <summary>Raises the G user interface event.</summary>
	void OnGUI()
	{

	}
#endregion // Unity

#region Other Function

	//---------------------------------------------------
	/// <summary>パネルから呼ばれる、完了を伝えるメッセージ</summary>
	//---------------------------------------------------
	void SendMessageBack()
	{
        Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);

		// ウィンドウが閉まっていなくてもキャッシュが残っていたらキャラクタが破棄されていなかったりするので閉まり始めたタイミングでシーン遷移する。
		if( SceneManager.CurrentScene.name == m_groupName ) {
			if( UserPartyWindowModelController.Inst != null ) {
				UserPartyWindowModelController.Inst.Destory3DBase();
			}
			SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);
			SceneManager.BackScene();
		}
	}

	/// <summary>シングルトンオブジェクトが生成された時に呼ばれるコールバック.</summary>
	protected override void OnSingletonAwake() {}

	/// <summary>シングルトンオブジェクトが破棄される際に呼ばれるコールバック.</summary>
	protected override void OnSingletonDestroy() {
		UIManager.ClearGroup(m_groupName);
		Launcher.Manager.Clear();
	}

	//---------------------------------------------------
	/// <summary>パネルから呼ばれる、開ききったことを伝えるメッセージ</summary>
	//---------------------------------------------------
	void SendCompleteFadein()
	{
	}

	//---------------------------------------------------
	/// <summary>パネルから呼ばれる通信完了コールバック</summary>
	//---------------------------------------------------
	void SendCompleteConnect() {
		// m_responseFlag starts true and is only ever set to true in this class, so WaitFadeIn
		// proceeds on the first frame after assets finish loading.
		m_responseFlag = true;
	}

	//---------------------------------------------------
	/// <summary>パネルから呼ばれるアセットバンドルダウンロード完了コールバック</summary>
	//---------------------------------------------------
	void SendCompleteAssetBundle()
	{
	}

	//---------------------------------------------------
	/// <summary>パネルから呼ばれる、閉じきったことを伝えるメッセージ</summary>
	//---------------------------------------------------
	void SendCompleteFadeout()
	{
	}

	//////////////////////////////////////
	// 内部処理

	//------------------------
	/// <summary>開放.</summary>
	//------------------------
	void Unload(){}


	//------------------------
	/// <summary>頭の初期化処理.</summary>
	//------------------------
	void Init()
	{
		// Init does no work itself; it hands over to the asset wait, which starts on the next
		// frame.
		m_proc.Func = WaitAssetLoad;
	}

	//------------------------
	/// <summary>ダウンロード終わるの待ち.</summary>
	//------------------------
	void WaitAssetLoad()
	{
		// Polled every frame until AssetBundleManager reports completion.
		if( AssetBundleManager.IsDone ) {
			m_proc.Func = WaitFadeIn;
		}
	}

	//------------------------
	/// <summary>Fade.</summary>
	//------------------------
	void WaitFadeIn()
	{	
		if( m_responseFlag )
		{
            // partyId is -1 when the scene gave no argument.
            UserPartyWindowPanel partyWindow = UserPartyWindowCaller.GetInstance(true, partyId);
			partyWindow.GotoEditMode();
			partyWindow.SetCloseAction(()=>{ // 閉じる時のアクション
				if( UserPartyWindowModelController.Inst != null ) {
					UserPartyWindowModelController.Inst.Destory3DBase();
				}
				SceneManager.BackScene();
			});
			Launcher.Manager.Setup(null);
			Launcher.Manager.SetDepth(23);
			Launcher.Manager.SetOpenBtnColliderSize(new Vector3(120,190,0), Vector3.zero);
			// Clearing Func ends the step chain, so the window setup runs only once.
			m_proc.Func = null;
		}
	}


	//------------------------
	/// <summary>続けて行う処理.</summary>
	//------------------------
	void Process(){}

	//------------------------
	/// <summary>エラー処理.</summary>
	//------------------------
	void Error()
	{

	}
#endregion // Other Function

#endregion // Functions
}
