/*
 * Runs the first-launch data download. Start begins at once if the user confirmed on an earlier
 * launch. Otherwise it starts the prologue and asks for confirmation, and declining shows a notice
 * that leads straight back to the question. StartWait opens the URL, download (only when data must
 * be downloaded) and base-data scenes and picks up their components. It then points the Procedure
 * at Wait, or, when nothing is pending, calls LoadStart and moves to SetUpWait. Wait removes each
 * helper scene as it finishes and calls LoadStart once none is pending. SetUpWait waits for the
 * static IsLoadDone that loadCallback sets, and then ChangeScene returns to the title.
 */
using UnityEngine;
using MiniJSON;

/// <summary>
/// 初回のダウンロード終了まで待つシーンのメイン処理
/// </summary>
public class FirstDownloadWaitMain : SingletonBase<FirstDownloadWaitMain> {
	private GetUrlMain m_GetUrl;
	private DownloadMain m_Downloader;
	private BaseDataConnectMain m_BaseData;

	/// <summary>
	/// Update executes this every frame, but Func is unset until StartWait assigns it, so no
	/// waiting step runs while the confirmation dialogs are shown.
	/// </summary>
	private Procedure m_Proc = new Procedure();

	/// <summary>
	/// Static, so it is shared with every caller of LoadStart: it is reset there and set only at
	/// the end of a successful loadCallback.
	/// </summary>
	public static bool IsLoadDone {
		get;
		private set;
	}

	private CommonDialog confirmDialog;

	/// <summary>
	/// Guards against loading the prologue scene twice, because both Start and StartWait can call
	/// LoadTutorialPrologue.
	/// </summary>
	private bool isLoadTutorialPrologue;

	// Use this for initialization
	void Start () {

		isLoadTutorialPrologue = false;

		if(SaveContext.FirstDownLoadConfirm) {
			StartWait ();
		}
		else {
			LoadTutorialPrologue ();
			ShowStartWaitConfirmDialog ();
		}
	}

	void LoadTutorialPrologue() {
		if (isLoadTutorialPrologue) {
			return;
		}
		isLoadTutorialPrologue = true;

		SceneManager.LoadAdditive (SceneManager.SceneList.TutorialPrologue);
		Tutorial.TutorialPrologueMain.FirstDownload = true;

		Fade.SetColor (Color.black);
		Fade.Start (Color.clear, 0.5f);
	}

	void StartWait()
	{
		// Any open confirmation dialog is closed before the helper scenes are loaded.
		CloseDialogAction (() => { 
			SceneManager.LoadAdditive (SceneManager.SceneList.GetUrl);
			if(ResourceLoader.NeedDownloadData) {
				SceneManager.LoadAdditive (SceneManager.SceneList.DownLoad);
			}
			SceneManager.LoadAdditive (SceneManager.SceneList.BaseData).GetComponent<BaseDataConnectMain>();

			GameObject obj = SceneManager.GetSceneObject("get_url");
			if(obj != null) {
				m_GetUrl = obj.GetComponent<GetUrlMain>();
			}
			obj = SceneManager.GetSceneObject("download");
			if(obj != null) {
				m_Downloader = obj.GetComponent<DownloadMain>();
			}
			obj = SceneManager.GetSceneObject("basedata");
			if(obj != null) {
				m_BaseData = obj.GetComponent<BaseDataConnectMain>();
			}
			// A component that was not found (null) counts as finished. Loading starts immediately
			// only when neither download nor base data is pending; otherwise the prologue is shown
			// while Wait polls.
			if(m_Downloader == null || m_Downloader.isDone) {
				if(m_BaseData == null || m_BaseData.IsCompleted) {
					LoadStart();
					m_Proc.Func = SetUpWait;
				}
				else {
					LoadTutorialPrologue();
					m_Proc.Func = Wait;
				}
			} else {
				LoadTutorialPrologue();
				m_Proc.Func = Wait;
			}
		} );
	}
	void ShowStartWaitConfirmDialog()
	{
		CloseDialogAction (() => {

			// The first callback shows the looping notice and the second records the confirmation
			// and starts; the button labels are passed in NO then YES order.
			confirmDialog = CommonDialog.ShowYesNoDialog (
				Localization.Get ("FIRST_DOWNLOAD_CONFIRM_TITLE"),
				Localization.Get ("FIRST_DOWNLOAD_CONFIRM_MESSAGE"),
				Localization.Get ("FIRST_DOWNLOAD_NO"),
				Localization.Get ("FIRST_DOWNLOAD_YES"),
				() => {
					ShowStartWaitLoopDialog ();
				},
	            () => {
					// The flag is saved before starting, so the next launch takes the direct
					// StartWait path in Start.
					SaveContext.FirstDownLoadConfirm = true;
					StartWait();
				}
			).GetComponent<CommonDialog>();
		});
	}
	/// <summary>
	/// The notice's only action reopens the confirmation, so these two dialogs keep alternating
	/// until the user accepts.
	/// </summary>
	void ShowStartWaitLoopDialog()
	{
		CloseDialogAction (() => {
			confirmDialog = CommonDialog.ShowOKDialog (
				Localization.Get ("FIRST_DOWNLOAD_DIALOG_TITLE"),
				Localization.Get ("FIRST_DOWNLOAD_DIALOG_MESSAGE"),
				Localization.Get ("FIRST_DOWNLOAD_YES"),
				() => {
					ShowStartWaitConfirmDialog();
				}
			).GetComponent<CommonDialog>();
		});
	}
	/// <summary>
	/// Closing and nulling the current dialog first means each new dialog replaces the previous one
	/// instead of stacking on it.
	/// </summary>
	void CloseDialogAction(System.Action closeAction = null)
	{
		if(confirmDialog != null) {
			confirmDialog.Close (false);
			confirmDialog = null;
		}

		if (closeAction != null) {
			closeAction ();
		}
	}

	// Update is called once per frame
	void Update () {
		m_Proc.Execute ();
	}

	public static void LoadStart()
	{
		IsLoadDone = false;

		// Without a download, the callback runs synchronously with success. Otherwise every bundle
		// is unloaded, the shader and tips tags plus three SE definition files are queued, and the
		// callback fires when loading ends.
		if (!ResourceLoader.NeedDownloadData) {
			loadCallback (true);
		}
		else {
			AssetBundleData.UnloadAll ();

			AssetBundleLoad.Instance.AddLoadTag ("shader");
			AssetBundleLoad.Instance.AddLoadTag ("tips");
			// SE制御のため追加
			AssetBundleLoad.Instance.AddLoad ("Assets/Design/Texts/SeDefine/Common_se_define.json", null);
			AssetBundleLoad.Instance.AddLoad ("Assets/Design/Texts/SeDefine/Battle_se_define.json", null);
			AssetBundleLoad.Instance.AddLoad ("Assets/Design/Texts/SeDefine/Story_se_define.json", null);
			AssetBundleLoad.Instance.LoadStart (loadCallback);
		}
	}
	static void loadCallback(bool success)
	{
		// On failure IsLoadDone stays false, so SetUpWait never calls ChangeScene.
		if (!success)
		{
			return;
		}

		//全アセットロード完了後に色々バックグラウンドで読み込ませる
		Shader.WarmupAllShaders();

		// Tips周りの読み込み
		UnityEngine.TextAsset textAsset = ResourceLoader.Load("Assets/Design/Texts/Tips/TipsLocalization.txt") as UnityEngine.TextAsset;
		// Missing text assets are skipped rather than treated as errors.
		if (textAsset != null) {
			Localization.LoadCSV (textAsset, true);
		}
		UnityEngine.TextAsset sensAsset = ResourceLoader.Load("Assets/Design/Texts/Tips/TipsSetting.txt") as UnityEngine.TextAsset;
		if (sensAsset != null) {
			AssetBundleWaitMain.SetTipsSetting(sensAsset.text);
		}

		// 追加テキストの読み込み
		string filePath = "Assets/Design/Texts/AddText/AddLocalization.txt";
		UnityEngine.TextAsset t2 = ResourceLoader.Load(filePath) as UnityEngine.TextAsset;
		if (t2 != null) {
			Localization.LoadCSV (t2, true);
		}

		CriAtomWrapper.SetCurrentVolume ();

		// SE制御
		SeManager.Initialize ();

		// Voice制御
		VoiceManager.Initialize ();

		// Set last so SetUpWait only proceeds after the localization, volume, SE and voice setup
		// above have all run.
		IsLoadDone = true;
	}

	/// <summary>
	/// シングルトンでAwake時に通るルート.継承必須
	/// </summary>
	protected override void OnSingletonAwake(){
	}
	
	/// <summary>
	/// シングルトンでOnDestroy時に通るルート.継承必須
	/// </summary>
	protected override void OnSingletonDestroy(){
		// Removes all four scenes unconditionally, whether or not Wait or ChangeScene already
		// removed some of them.
		SceneManager.RemoveScene (SceneManager.SceneList.GetUrl);
		SceneManager.RemoveScene (SceneManager.SceneList.DownLoad);
		SceneManager.RemoveScene (SceneManager.SceneList.BaseData);
		SceneManager.RemoveScene (SceneManager.SceneList.TutorialPrologue);

		m_GetUrl = null;
		m_Downloader = null;
		m_BaseData = null;
		m_Proc = null;
	}

	private void ChangeScene()
	{
		if(m_GetUrl != null) {
			SceneManager.RemoveScene (SceneManager.SceneList.GetUrl);
			m_GetUrl = null;
		}
		if(m_Downloader != null) {
			SceneManager.RemoveScene (SceneManager.SceneList.DownLoad);
			m_Downloader = null;
		}
		if(m_BaseData != null) {
			SceneManager.RemoveScene (SceneManager.SceneList.BaseData);
			m_BaseData = null;
		}

		// Saves the first-download marker after requesting the title, then clears Func so this
		// transition runs only once.
		SceneManager.ReturnToScene (SceneManager.SceneList.Title, SceneManager.Type.Object,true,0.3f,true,true,false,true,null);
		SystemFunction.SaveInt("first-download",1);
		m_Proc.Func = null;
	}
	private void Wait()
	{
		// A helper scene is removed as soon as it reports success, and its reference is nulled so
		// the checks below treat it as done.
		if(m_GetUrl != null) {
			if(m_GetUrl.isSuccess) {
				SceneManager.RemoveScene (SceneManager.SceneList.GetUrl);
				m_GetUrl = null;
			}
		}
		if(m_Downloader != null) {
			if(m_Downloader.isDone) {
				SceneManager.RemoveScene (SceneManager.SceneList.DownLoad);
				m_Downloader = null;
			}
		}
		if(m_BaseData != null) {
			if(m_BaseData.IsCompleted) {
				SceneManager.RemoveScene (SceneManager.SceneList.BaseData);
				m_BaseData = null;
			}
		}
		// Any helper still pending ends this frame's poll; the checks run again next frame.
		if(m_GetUrl != null && !m_GetUrl.isSuccess) {
			return;
		}
		if(m_BaseData != null && !m_BaseData.IsCompleted) {
			return;
		}
		if(m_Downloader != null && !m_Downloader.isDone) {
			return;
		}

		LoadStart ();

		m_Proc.Func = SetUpWait;
	}
	private void SetUpWait()
	{
		// When no download is needed, URL retrieval must also succeed before leaving. This matters
		// on the direct path from StartWait, where m_GetUrl was never cleared by Wait.
		if (!ResourceLoader.NeedDownloadData) {
			if(m_GetUrl != null && !m_GetUrl.isSuccess) {
				return;
			}
		}

		if(IsLoadDone) {
			ChangeScene();
		}
	}
}
