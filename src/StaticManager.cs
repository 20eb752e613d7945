/*
 * Holds app-wide state for one persistent singleton: screen and DPI scale factors recomputed each
 * frame, a copy of the server-corrected time, a one-shot key/value buffer, a stack of objects that
 * receive the back key, and the quit and reboot dialogs. Update polls Escape and routes it through
 * Back to the top of the stack. OnApplicationPause records when the app left the foreground, and
 * OnApplicationFocus uses that record to offer a reboot and to check clock drift. Start also
 * begins an advertising-ID request that resolves within about 30 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StaticManager : SingletonBase<StaticManager> {
	public enum AppReviewResult
	{
		CANCEL,	/// キャンセルした
		OK,
	}

	public const float BASE_SCREEN_WIDTH  = 1136.0f;
	public const float BASE_SCREEN_HEIGHT = 640.0f;
	public const float BASE_DPI           = 320.0f;
	
	public const int TARGET_FRAME_RATE_HIGH = 60;
	public const int TARGET_FRAME_RATE = 30;

	public delegate void OnAppReviewCompleteDelete( AppReviewResult result );

	public OnAppReviewCompleteDelete onAppReviewCompleteCallBack;

	private static float    s_ScreenScaleH  = 0.0f;
	private static float    s_ScreenScaleV  = 0.0f;
	private static float    s_DpiScale      = 0.0f;
	private static bool     s_LowMemoryWarning = false;

	/// <summary>
	/// Device real time at the moment of pausing, compared against elapsed server time when focus
	/// returns.
	/// </summary>
	private float	pause_time_pased;
	private static long 	s_PauseTime = 0;
	private static bool 	s_Pause = false;

	private static Dictionary<string, string> s_TemporaryBuffer = new Dictionary<string, string>();

	private static GameObject s_DialogObject = null;

	private static List<GameObject> m_BackStack = new List<GameObject>();

	private static GameObject s_QuitDialogObject = null;

	/// <summary>
	/// 拡大率を計算するのに基準にする画面の幅
	/// </summary>
	public static float ScreenScaleH
	{
		get
		{
			return s_ScreenScaleH;
		}
	}
	
	
	/// <summary>
	/// 拡大率を計算するのに基準にする画面の高さ
	/// </summary>
	public static float ScreenScaleV
	{
		get
		{
			return s_ScreenScaleV;
		}
	}
	
	
	/// <summary>
	/// 異なるdpiの端末でも同じ表示になるように計算した縮小率
	/// </summary>
	public static float DpiScale
	{
		get
		{
			return s_DpiScale;
		}
	}
	
	
	/// <summary>
	/// MemoryWarningを検知したらtrueになる。テクスチャのアンロード処理を行ったら、
	/// falseにする。falseでもtrueが返ることがあるかもしれないので、テクスチャの
	/// アンロードを1回行ったら必ずfalseにしてください。
	/// </summary>
	public static bool LowMemoryWarning
	{
		get
		{
			return s_LowMemoryWarning;
		}
		set
		{
			s_LowMemoryWarning = value;
		}
	}
	
	/// <summary>
	/// サーバーから補正された現在時刻を取得。アプリがサーバーと接続して取得した直後
	/// の時間をCurrentTimeに代入します。
	/// Update()で毎フレーム呼び出し、次のフレームで必ず代入しなおしてください。代入
	/// しなおさないとdeltaTime分の誤差が発生して破綻します。
	/// </summary>
	public static long CurrentTime { get; set; }

	/// <summary>
	/// Back hard key disabled flag.
	/// </summary>
	public static bool BackKeyLock { get; set; }

	public static string AdvertisingID { get; private set; }
	public static bool TrackingEnable { get; private set; }

	public static long DateStartup { get; private set; }

	void Start() {
		Application.targetFrameRate = OptionContext.HighFps ? TARGET_FRAME_RATE_HIGH : TARGET_FRAME_RATE;
		Localization.language = "Japanese";
		Time.timeScale = 1.0f;
		
		// UIManager 
		GameObject manager = new GameObject("ui_manager");
		manager.SetParent(gameObject);
		manager.AddComponentOnce<UIManager>();
		manager.SetLayer("ui_main");

		// Once the coroutine has finished, AdvertisingID is non-null, so later Start calls do not
		// request it again.
		if (AdvertisingID == null) {
			StartCoroutine("SetAdvertisingID");
		}

		if (string.IsNullOrEmpty(SaveContext.loginAccount)) {
			OptionContext.DEFAULT_TURN_DOWN_BATTLE_SE = true;
		}
	}
	
	void Update() {
		// On a 2272-pixel-wide screen, ScreenScaleH is 1136 / 2272 = 0.5; both scales read 0 until
		// the first Update.
		s_ScreenScaleH = BASE_SCREEN_WIDTH  / Screen.width;
		s_ScreenScaleV = BASE_SCREEN_HEIGHT / Screen.height;
		// Screen.dpi reports 0 when unknown, and DpiScale then keeps its last value, initially 0;
		// at 480 dpi it is 320 / 480, about 0.67.
		if ( Screen.dpi != 0.0f ) {
			s_DpiScale = BASE_DPI / Screen.dpi;
		}
		
		if ( Input.GetKeyUp( KeyCode.Escape ) && BackKeyLock == false )
		{
			Back();
		}
		
		CurrentTime = TimeManager.CurrentTime;
	}
	void OnApplicationPause(bool pauseStatus)
	{
		if( pauseStatus )
		{
			s_Pause = true;
			s_PauseTime = TimeManager.CurrentTime;
			pause_time_pased = Time.realtimeSinceStartup;
		}
	}
	
	void OnApplicationFocus(bool focusStatus) {
		if (focusStatus)
		{
			// s_Pause is cleared only inside the rebootTime branch, so with rebootTime at 0 the
			// drift check below repeats on later focus gains.
			if( s_Pause )
			{	
				if( NetworkContext.rebootTime > 0 )
				{
					s_Pause = false;
					
					long backgroundTimed = TimeManager.CurrentTime - s_PauseTime;
					
					if( backgroundTimed > NetworkContext.rebootTime )
					{
						OpenRebootDialog();
					}
				}
				
				float deltaCT = Time.realtimeSinceStartup - pause_time_pased;
				float deltaST = TimeManager.CurrentTime - s_PauseTime;
				// Compares elapsed device real time with elapsed server time; deltas of 100 and
				// 300, for example, differ by 200, which is above 60, so the client clock is
				// flagged.
				if( Mathf.Abs(deltaCT - deltaST) > 60.0f ) {
					TimeManager.InDoubtClientTime();
				}
			}
		}
	}
	
	private void OnLowMemoryWarning() {
		s_LowMemoryWarning = true;
	}
	
	/// <summary>
	/// 一時バッファに取得したデータを保存します
	/// </summary>
	/// <param name="key"></param>
	/// <param name="value"></param>
	public static void SetTemporaryBuffer(string key, string value) {
		// Duplicate keys are ignored, so the first stored value is kept until it is read or
		// removed.
		if (s_TemporaryBuffer.ContainsKey(key)) {
			return;
		}
		
		s_TemporaryBuffer.Add(key, value);
	}
	
	/// <summary>
	/// 一時バッファからデータを取得します
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static string GetTemporaryBuffer(string key, string defaultValue) {
		if (!s_TemporaryBuffer.ContainsKey(key)) {
			return defaultValue;
		}
		
		// Reading is one-shot: the entry is removed, so a second call returns defaultValue.
		string value = s_TemporaryBuffer[key];
		s_TemporaryBuffer.Remove(key);
		return value;
	}
	
	/// <summary>
	/// 一時バッファの取得データを削除します
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static void RemoveTemporaryBuffer(string key) {
		if (!s_TemporaryBuffer.ContainsKey(key)) {
			return;
		}
		
		s_TemporaryBuffer.Remove(key);
	}
	
	/// <summary>
	/// 一時バッファのデータを全て削除します
	/// </summary>
	public static void ClearTemporaryBuffer() {
		s_TemporaryBuffer.Clear();
	}
	
	public static void Push(GameObject go)
	{
		if (m_BackStack == null) {
			return;
		}

		if (go == null) {
			return;
		}

		if (m_BackStack.Contains(go)) {
			return;
		}

		// Index 0 is the stack top; null and already present objects are ignored.
		m_BackStack.Insert(0, go);
	}
	
	public static void Pop(GameObject go)
	{
		if (m_BackStack == null) {
			return;
		}

		if (go == null) {
			return;
		}

		if (m_BackStack.Count <= 0) {
			return;
		}

		if (!m_BackStack.Contains(go)) {
			return;
		}

		// Removes the object wherever it sits, not only from the top.
		m_BackStack.Remove(go);
	}
	
	public static void Back()
	{
		if (m_BackStack.Count > 0)
		{
			GameObject topObj = m_BackStack[0];

			// A destroyed top object compares equal to null in Unity, so the back key does nothing
			// until it is popped.
			if (topObj == null) {
				return;
			}

			// During the tutorial, the back key opens the quit dialog instead of reaching the top
			// object.
			if (Tutorial.TutorialManager.IsTutorial) {
				OpenQuitDialog();
				return;
			}

			// DontRequireReceiver lets objects without a SendMessageBack method ignore the key.
			topObj.SendMessage("SendMessageBack",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public static void ClearBackStack()
	{
		m_BackStack.Clear();
	}

	public static GameObject GetStackTop()
	{
		if (m_BackStack.Count > 0) {
			return m_BackStack[0];
		}

		return null;
	}
	
	public static void Initialize() {
		BackKeyLock = false;
		
		ClearTemporaryBuffer();
		
		NetworkContext.rebootTime = 0;
	}
	
	/// <summary>
	/// アプリ終了時ダイアログを出す.
	/// </summary>
	public static void OpenQuitDialog(System.Action onClose = null) {
		// A second call while the dialog is open closes it, giving toggle behaviour.
		if (s_QuitDialogObject != null) {

			CloseQuitDialog();
			return;
		}
		
		string title   = Localization.Get("TITLE_LABEL_CONFIRM_QUIT_TITLE");
		string message = Localization.Get("TITLE_LABEL_CONFIRM_QUIT");
		string yesText = Localization.Get("TITLE_LABEL_CONFIRM_YES");
		
		
		/// 共通ダイアログを開く
		s_QuitDialogObject = CommonDialog.ShowYesNo(title,message,ButtonColor.Green,yesText,() =>{
			CloseQuitDialog();
			
			Application.Quit();
			
		},ButtonColor.Red,Localization.Get("TITLE_LABEL_CONFIRM_NO"),() =>{
			CloseQuitDialog();
		},() =>{
			if( onClose != null ) {
				onClose();
			}
			
			s_QuitDialogObject = null;
		});
		
		CommonDialog commonDialogComponent = s_QuitDialogObject.GetComponent<CommonDialog>();
		commonDialogComponent.PanelDepth = 8034;
	}

	public static void CloseQuitDialog() {
		if (s_QuitDialogObject == null) {
			return;
		}

		CommonDialog peekDialog = UIManager.GetPeekDialog();
		CommonDialog quitDialog = s_QuitDialogObject.GetComponent<CommonDialog>();
		// The topmost dialog is closed through ClosePeekDialog, any other directly.
		if (peekDialog == quitDialog) {
			CommonDialog.ClosePeekDialog();
		}
		else {
			quitDialog.Close();
		}
	}
	
	
	public void OnAppReviewComplete( string button_status )
	{
		Debug.Log("callback review:" + button_status );
		
		AppReviewResult result = AppReviewResult.CANCEL;
		// Only the status "1" means OK; any other value, null included, is treated as CANCEL.
		if( button_status == "1" )
		{
			result = AppReviewResult.OK;
		}

		if ( onAppReviewCompleteCallBack != null )
		{
			onAppReviewCompleteCallBack( result );
		}
	}

	protected override void OnSingletonAwake()
	{
		if (DateStartup == 0) {
			DateStartup = TimeUtil.GetUnixTime(System.DateTime.Now);
		}
	}

	protected override void OnSingletonDestroy()
	{
		m_BackStack.Clear();
		m_BackStack = null;
	}

	void OpenRebootDialog()
	{
		// Allows one reboot dialog at a time; the yes action clears the reference before
		// re-downloading.
		if( s_DialogObject != null ) {
			return;
		}
		System.Action yesDelegate = delegate(){
			s_DialogObject = null;
			
			SceneManager.ReDownload();
		};
		s_DialogObject = CommonDialog.ShowOK(Localization.Get("TITLE_LABEL_CONFIRM_REBOOT_TITLE"), Localization.Get("TITLE_LABEL_CONFIRM_REBOOT"), ButtonColor.Green, Localization.Get("TITLE_LABEL_CONFIRM_YES"), yesDelegate);
	}
	IEnumerator SetAdvertisingID() {
		AdvertisingID = null;
		TrackingEnable = false;

		Application.RequestAdvertisingIdentifierAsync(
		(string advertisingId, bool trackingEnabled, string error) => {
				// A null identifier becomes an empty string, so the wait loop below still ends.
				AdvertisingID = string.Empty;
				if (advertisingId != null) {
					AdvertisingID = advertisingId;
				}
				TrackingEnable = trackingEnabled;
		});

		float startTime = Time.time;
		// After 30 seconds of Time.time without a callback, AdvertisingID becomes empty, so it is
		// never null once the coroutine ends.
		while (AdvertisingID == null) {
			if (startTime + 30.0f < Time.time) {
				AdvertisingID = string.Empty;
				break;
			}
			yield return null;
		}
	}
}
