/*
 * Plays a timed slideshow of story text and images, read from a JSON scene list, while assets
 * download, with a progress bar below it. FirstDownload selects the first-download info file and
 * prologue textures, or the prologue info file and epilogue textures. A Procedure moves through
 * seqInit (build the UI), seqWaitDownloadStart (wait for progress to appear), seqPrologue (cycle
 * scenes with fades and update the bar) and seqWaitNext (advance the tutorial only when
 * FirstDownload is false). Start queues the epilogue download when FirstDownload is false;
 * downloadStart queues nothing for the first download. Progress is read from
 * AssetBundleWaitMain.DownloadPercent until the finished flag forces it to 1.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

namespace Tutorial {
	public class TutorialPrologueMain : SingletonBase<TutorialPrologueMain> {

		/// <summary>
		/// Static, so FirstDownloadWaitMain can set it; OnSingletonDestroy resets it to false.
		/// </summary>
		public static bool FirstDownload { set; get; }

		/// <summary>
		/// Indexes storyTexts and storyImages, with Max as their length; SceneInfo stores positions
		/// as plain ints used directly as indexes, so they must lie between 0 and 3.
		/// </summary>
		public enum PosType {
			Center = 0,
			Left,
			Right,
			Bottom,
			Max
		}

		UITexture backImage;

		/// <summary>
		/// The background UV offset advances by this much per second; after 10 seconds, y has moved
		/// by 0.1.
		/// </summary>
		float scrollRatio = 0.01f;

		UILabel[] storyTexts = new UILabel[(int)PosType.Max];
		UITexture[] storyImages = new UITexture[(int)PosType.Max];

		UIButton okButton;

		// ダウンロードスライダー
		UISlider downloadSlider;
		UILabel downloadPef;
		UILabel downloadPefBg;

		// スキップボタンを押したか
		bool isSkipButtonPressed;

		// OKボタンを押したか
		bool isOkButtomPressed;

		// ダウンロード終了
		bool isDownloadFinished;

		// ダウンロードの時間の注意喚起
		UILabel downloadTimeNotice;

		/// <summary>
		/// Filled by JSON deserialization of the info file; Wait is the scene's total display time
		/// in seconds, including both fades.
		/// </summary>
		public class SceneInfo {
			public string ImageName;
			public int ImagePosType;
			public string StoryText;
			public int StoryPosType;
			public float Wait;
		}
		SceneInfo[] sceneList;
		int sceneNo;
		float sceneTimer;
		/// <summary>
		/// Length in seconds of each fade-in and fade-out in calcFadeAlpha.
		/// </summary>
		const float fadeTime = 1.0f;

		// 画像のキャッシュ
		Dictionary<string, Texture2D> sceneImageDic;

		const string infoPath = "Assets/Resources/Tutorial/Prologue/";
		const string firstFilename		    = "first_info.txt";
		const string prologueFilename		= "prologue_info.txt";

		const string imagePath = "Assets/Resources/Tutorial/Prologue/Texture/";

		/// <summary>
		/// These values fill the two format slots of DOWNLOAD_TUTORIAL_TIME; the prologue and
		/// epilogue pairs are currently equal, so the choice does not change the text.
		/// </summary>
		const int prologueDownTimeWiFi			= 2;
		const int prologueDownTime4G			= 5;
		const int epilogueDownTimeWiFi			= 2;
		const int epilogueDownTime4G			= 5;

		// UI出力用
		const string groupName = "prologue";
		const string prefabPath = "Assets/Resources/Tutorial/Prologue/Prefab/";
		const string prefabRoot = "panel_tutorial_prologue";
		const string prefabFile = "panel_tutorial_prologue.prefab";

		Procedure proc = new Procedure();

		protected override void OnSingletonAwake(){
			// Setting the first step here means the first Update runs seqInit.
			proc.Func = seqInit;
		}
	
		protected override void OnSingletonDestroy() {
			FirstDownload = false;
			UIManager.ClearGroup(groupName);

			SceneManager.RemoveScene(SceneManager.SceneList.Waiting);
		}

		// Use this for initialization
		void Start () {
			// With no download needed, the finished flag is set immediately, so the bar reads 1.0
			// and seqWaitDownloadStart passes on its first frame.
			if(ResourceLoader.NeedDownloadData)
			{
				SceneManager.LoadAdditive (SceneManager.SceneList.Waiting);

				AssetBundleWaitMain.Mode = AssetBundleWaitMain.DisplayMode.NoDisplay;

				downloadStart(FirstDownload);
			} else {
				isDownloadFinished = true;
			}
		}
	
		// Update is called once per frame
		void Update () {
			proc.Execute();

			if (backImage != null) {
				// Only y accumulates; the rect width and height stay fixed at 2.
				float scroll = backImage.uvRect.y + Time.deltaTime * scrollRatio;

				backImage.uvRect = new Rect(0.0f, scroll, 2.0f, 2.0f);
			}
		}

		void seqInit() {
			// The scene list must be loaded first, because cacheImage iterates over it.
			sceneList = loadSceneInfo(FirstDownload);
			cacheImage();

			UIManager.BeginGroup(groupName);
			UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(prefabPath + prefabFile));
			UIManager.EndGroup();

			backImage = UIManager.GetUIObject(prefabRoot + "/anc_center/tex_bg").GetComponent<UITexture>();
			// A tap on the background only sets a flag, which seqPrologue consumes on the next
			// frame.
			backImage.gameObject.GetComponent<UIEventListener> ().onClick = delegate(GameObject go) {
				isSkipButtonPressed = true;
			};
			storyTexts[(int)PosType.Center] = UIManager.GetUIObject(prefabRoot + "/anc_center/txt_story").GetComponent<UILabel>();
			storyTexts[(int)PosType.Left] = UIManager.GetUIObject(prefabRoot + "/anc_left/txt_story").GetComponent<UILabel>();
			storyTexts[(int)PosType.Right] = UIManager.GetUIObject(prefabRoot + "/anc_right/txt_story").GetComponent<UILabel>();
			storyTexts[(int)PosType.Bottom] = UIManager.GetUIObject(prefabRoot + "/anc_bottom/txt_story").GetComponent<UILabel>();

			storyImages[(int)PosType.Center] = UIManager.GetUIObject(prefabRoot + "/anc_center/tex_img").GetComponent<UITexture>();
			storyImages[(int)PosType.Left] = UIManager.GetUIObject(prefabRoot + "/anc_left/tex_img").GetComponent<UITexture>();
			storyImages[(int)PosType.Right] = UIManager.GetUIObject(prefabRoot + "/anc_right/tex_img").GetComponent<UITexture>();
			storyImages[(int)PosType.Bottom] = UIManager.GetUIObject(prefabRoot + "/anc_bottom/tex_img").GetComponent<UITexture>();

			downloadSlider = UIManager.GetUIObject(prefabRoot + "/anc_bottom_left/sld_dl").GetComponent<UISlider>();
			downloadPef = downloadSlider.gameObject.transform.Find("null_txt_dl/txt_dl").GetComponent<UILabel>();
			downloadPefBg = downloadSlider.gameObject.transform.Find("null_txt_dl/txt_dl_waku").GetComponent<UILabel>();
			downloadSlider.value = 0.0f;

			okButton = UIManager.GetUIObject(prefabRoot + "/anc_bottom_right/btn_ok").GetComponent<UIButton>();
			okButton.GetComponent<UIEventListener> ().onClick = delegate(GameObject go) {
				isOkButtomPressed = true;
			};

			// Everything starts hidden; the OK button is shown later, and only for a download that
			// is not the first.
			allOff();
			okButton.gameObject.SetActive(false);
			okButton.gameObject.transform.Find("txt_draw10").GetComponent<UILabel>().text = Localization.Get("OTHER_BUTTON_OK");

			downloadTimeNotice = downloadSlider.gameObject.transform.Find("txt_notice").GetComponent<UILabel>();
			downloadTimeNotice.text = getDownloadNotice(FirstDownload);



			// プロローグはログインIDとバージョンの表示
			if(FirstDownload) {
				string infoPath = prefabRoot + "/anc_bottom_right/null_takeover_infomation";
				GameObject infoParent = UIManager.GetUIObject(infoPath);
				infoParent.SetActive(true);

				UIManager.GetUIObject(infoPath+"/null_id/txt_num").GetComponent<UILabel>().text = SaveContext.loginAccount;
				UIManager.GetUIObject(infoPath+"/null_version/txt_num").GetComponent<UILabel>().text = BundleVersion.GetBuildVersion();
			}

			//プロローグ画面開始
			startSceen(0);

			// The full bar with the checking label stays up until the download reports progress
			// above zero.
			downloadSlider.value = 1.0f;
			downloadPef.text = string.Empty;
			downloadPefBg.text = Localization.Get("FIRST_DOWNLOAD_TXT_CHECKING_DOWNLOAD_DATA");

			proc.Func = seqWaitDownloadStart;
		}

		void seqWaitDownloadStart() {

			if(calcDownloadRatio() > 0.0f) {
				downloadPef.text = (calcDownloadRatio() * 100.0f).ToString("F1");
				downloadPefBg.text = Localization.Get("FIRST_DOWNLOAD_TXT_DOWNLOAD_BAR_LABEL");
				downloadSlider.value = 0.0f;
				proc.Func = seqPrologue;
			}
		}

		void seqPrologue() {
			float ratio = calcDownloadRatio();
			downloadSlider.value = ratio;
			downloadPef.text = (ratio * 100.0f).ToString("F1");

			// A skip is honoured only while more than fadeTime remains, and jumps to a half-second
			// fade-out. For example, with 3.2 s left, the timer becomes 0.5 and alpha becomes 0.5.
			// The flag is cleared every frame, so presses outside that window are dropped.
			sceneTimer -= Time.deltaTime;

			// スキップ
			if (sceneTimer> fadeTime && isSkipButtonPressed) {
				sceneTimer = fadeTime * 0.5f;
			}
			isSkipButtonPressed = false;

			float a = calcFadeAlpha(sceneNo, sceneTimer);
			changeAlpha(a);

			// Past the last scene, startSceen returns true and the show wraps back to scene 0.
			if(sceneTimer < 0.0f)
			{
				sceneNo++;
				if(startSceen(sceneNo)) {
					sceneNo = 0;
					startSceen(sceneNo);
				}
			}

			// No exit is taken while scene 0 is showing, so the first scene always plays out in
			// full and, after a wrap, must be passed again.
			if (sceneNo == 0) {
				return;
			}

			// ダウンロード終了でスキップ
			if (FirstDownload) {
				// The first download leaves automatically once finished; otherwise the OK button
				// appears and a press is required, and the button can only be pressed after it is
				// shown.
				if (isDownloadFinished) {
					proc.Func = seqWaitNext;
				}
			}
			else {
				if (isDownloadFinished) {
					okButton.gameObject.SetActive(true);
				}
				if (isOkButtomPressed) {
					proc.Func = seqWaitNext;
				}
			}

		}

		void seqWaitNext() {
			// ストーリー戻ってきたらチュートリアル開始
			if (!FirstDownload) {
				TutorialManager.NextTutorial();
				TutorialManager.ChangeScene(TutorialManager.SubStep, false);
			}
			proc.Func = null;
		}

		/// <summary>
		/// Returns true without touching the display when no is past the end. Otherwise it resets
		/// the timer to the scene's Wait, shows the text and, only if cached, the image at their
		/// positions.
		/// </summary>
		bool startSceen(int no) {
			if( no >= sceneList.Length ) {
				return true;
			}

			allOff();

			SceneInfo info = sceneList[no];

			sceneTimer = info.Wait;

			storyTexts[info.StoryPosType].text = info.StoryText;
			storyTexts[info.StoryPosType].gameObject.SetActive(true);

			if (sceneImageDic.ContainsKey(info.ImageName)) {
				storyImages[info.ImagePosType].mainTexture = sceneImageDic[info.ImageName];
				storyImages[info.ImagePosType].gameObject.SetActive(true);
			}

			return false;
		}

		void allOff() {
			foreach (UILabel label in storyTexts) {
				label.gameObject.SetActive(false);
			}
			foreach (UITexture tex in storyImages) {
				tex.gameObject.SetActive(false);
			}
		}

		void changeAlpha(float alpha) {
			foreach (UILabel label in storyTexts) {
				label.alpha = alpha;
			}
			foreach (UITexture tex in storyImages) {
				tex.alpha = alpha;
			}
		}

		/// <summary>
		/// Alpha rises during the first fadeTime and falls during the last one. With Wait 4, a
		/// timer of 3.5 gives 0.5, 2 gives 1 and 0.25 gives 0.25. If Wait is under 2 s, the fade-in
		/// branch is tested first, and negative timers clamp to 0.
		/// </summary>
		float calcFadeAlpha(int no, float timer) {
			if (no >= sceneList.Length) {
				return 1.0f;
			}
			float maxWait = sceneList [no].Wait;
			float t = maxWait - timer;

			if (t < fadeTime) {
				return Mathf.Lerp (0.0f, 1.0f, t / fadeTime);
			}
			else if (timer < fadeTime) {
				return Mathf.Lerp(0.0f, 1.0f, timer / fadeTime);
			}

			return 1.0f;
		}


		/// <summary>
		/// Receives FirstDownload, so a value of true selects the epilogue constants.
		/// </summary>
		string getDownloadNotice(bool isEpilogue) {
			int wi = prologueDownTimeWiFi;
			int _4g = prologueDownTime4G;

			if (isEpilogue) {
				wi = epilogueDownTimeWiFi;
				_4g = epilogueDownTime4G;
			}

			string txt = Localization.Get("DOWNLOAD_TUTORIAL_TIME");
			return string.Format(txt, wi, _4g);
		}

		SceneInfo[] loadSceneInfo(bool isFirst) {
			string path = infoPath;
			if (isFirst) {
				path += firstFilename;
			} else {
				path += prologueFilename;
			}
			TextAsset asset = ResourceLoader.Instantiate(path) as TextAsset;

			// The info file must hold a JSON array of objects whose keys match the SceneInfo
			// fields.
			object list = Json.Deserialize(asset.text);


			return Json.ToObjectArray<SceneInfo[]>(list);
		}

		/// <summary>
		/// Each distinct non-empty image name is loaded once and stored under that name; the folder
		/// depends on FirstDownload.
		/// </summary>
		void cacheImage() {
			sceneImageDic = new Dictionary<string, Texture2D>();

			string path = imagePath;
			if (!FirstDownload) {
				path = "Assets/Design/Textures/TutorialEpilogue/";
			}

			foreach (SceneInfo info in sceneList) {
				if (info.ImageName == string.Empty) {
					continue;
				}
				if (sceneImageDic.ContainsKey(info.ImageName)) {
					continue;
				}
				Texture2D tex = ResourceLoader.Load(path + info.ImageName + ".png") as Texture2D;
				sceneImageDic.Add(info.ImageName, tex);
			}
		}

		/// <summary>
		/// For the first download nothing is queued here. Otherwise the epilogue list is queued,
		/// and if it has nothing to fetch, the download counts as finished at once.
		/// </summary>
		void downloadStart(bool isFirst) {
			if (isFirst) {
			}
			else {
				// プロローグで受け取ったリストを使ってエピローグ用のリストを作成する
				AssetBundleDownload.Instance.AddDownload(BattleData.AssetManager.MakeEpilogueDownList(), false);
				if(AssetBundleDownload.Instance.IsDownloadData)
				{
					AssetBundleDownload.Instance.DownloadStart(downloadCallback, false, false);
				} else {
					isDownloadFinished = true;
				}
			}
		}


		/// <summary>
		/// A null exception means success. On error the download exception is marked retry and a
		/// network dialog is shown, whose action aborts download and load and then re-runs
		/// downloadStart to queue the list again.
		/// </summary>
		void downloadCallback(System.Exception exception)
		{
			if(exception == null)
			{
				isDownloadFinished = true;
			}else{
				AssetBundleDownloadException exc2 = exception as AssetBundleDownloadException;
				if(exc2 != null){
					exc2.retry = true;
				}
				NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.ABMGR_DL,
				                               exception,
					() =>
					{
						AssetBundleDownload.Instance.Abort();
						AssetBundleLoad.Instance.Abort();
						downloadStart(FirstDownload);
					});
			}
		}

		/// <summary>
		/// Once finished this always returns 1; before that, DownloadPercent is read as a 0-1
		/// fraction, since the display multiplies it by 100.
		/// </summary>
		float calcDownloadRatio() {
			// ダウンロード終わっていたら 1.0
			if (isDownloadFinished) {
				return 1.0f;
			}

			return AssetBundleWaitMain.DownloadPercent;
		}
	}
}
