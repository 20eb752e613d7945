/*
 * A singleton that instantiates the download-wait panel, drives its progress bar from
 * AssetBundleDownload counts, and cycles localized tips with a character portrait.
 * OnSingletonAwake builds the panel and subscribes to AssetBundleManager's retry and error
 * delegates. Start reads the totals and uses the static Mode to decide whether the indicator and
 * panel appear. LateUpdate recomputes progress every frame until an error is flagged, and Complete
 * pins it at 100%. SetTipsSetting and SetTelopType must run before Start, because the tip list is
 * chosen only there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AssetBundleWaitMain : SingletonBase<AssetBundleWaitMain> {
	private const int ALL_DOWNLOAD_NUM = 58;

	/// <summary>
	/// Builds a new array 0..58 on each access, which is 59 entries because the bound is inclusive.
	/// </summary>
	private static int[] AllDownloadNum
	{
		get {
			List<int> list = new List<int>();
			for(int i = 0; i <= ALL_DOWNLOAD_NUM; ++i) {
				list.Add(i);
			}
			return list.ToArray();
		}
	}

	public enum DisplayMode : int {
		Default,
		IconOnly,
		NoDisplay,
	}

	public enum TelopType : int {
		/// <summary>
		/// NONE is -2, so ALL_DOWNLOAD is -1 and TUTORIAL through RAID take 0..8. The explicit
		/// values place RAID_BOSS at 9 despite its position, and from KOURIN = 12 onward the
		/// numbering continues implicitly.
		/// </summary>
		NONE	= -2,	//
		ALL_DOWNLOAD,	// 全ダウンロードTips
		TUTORIAL,		// チュートリアル Tips
		STORY,			// ストーリー中 Tips
		CHALLENGE,		// 予約戦 Tips
		CHARACTER,		// キャラのレベル上げWait
		YOUBI,			// 曜日クエストWait
		TOUHA,			// 東方WAIT
		TOUHA_PROLOGUE, // 東方WAIT_会話
		TOUHA_EPILOGUE, // 東方WAIT_会話
		RAID,			// レイドWAIT
		RAID_PROLOGUE	= 10,	// レイドWAIT_会話
		RAID_EPILOGUE	= 11,	// レイドWAIT_会話
		RAID_BOSS		= 9,	// レイドWAIT_ボス戦
		KOURIN			= 12,	// 光臨WAIT
		SEIHA,			// 聖杯戦争WAIT
		TOUHA_BONUS,	// 東方ボーナスWAIT
		RAID_BONUS,		// レイドボーナスWAIT
		KOURIN_BONUS,	// 光臨ボーナスWAIT
		ARENA_SEIHA,	// 聖杯アリーナ
		MULTI,			// マルチ
		ARENA,			// アリーナ
	}
	/// <summary>
	/// Maps a telop type to the tip numbers shown for it; when null, getTipsText returns nothing.
	/// </summary>
	public static Dictionary<TelopType, int[]> TelopDir = null;

	GameObject			m_Panel = null;
	UISlider			m_Slider = null;
	UIButtonScale		m_ButtonAbort = null;

	UILabel				m_LabelTips = null;

	UILabel				m_LabelProgress = null;
	UILabel				m_LabelProgressBg = null;

	UILabel				m_LabelCharacter = null;
	UITexture[]			m_TextureCharacter = new UITexture[8] { null, null, null, null, null, null, null, null };

	int					m_TipsIndex = 0;
	int[]				m_TipsNoList = new int[0];

	TelopType			currentTelopType = TelopType.NONE;

	bool			m_Error = false;

	int				m_DataNum;
	int				m_CurrentNum;
	int				m_PrevNum;
	bool			m_AllCountMode;
	int				m_AllDataNum;
	bool			m_Displaying = false;
	bool			m_Complete;
	float			m_DownloadPrecent;
	float			m_StartTime;

	Indicator.IndicatorType	m_IndicatorType;
	bool			showLoadingAfterComplete;
	
	/// <summary>
	/// Returns 0 when there is no instance or the relevant total is zero. Otherwise it returns the
	/// fraction LateUpdate stored last frame.
	/// </summary>
	public static float DownloadPercent
	{
		get	{
			if(Instance == null)	{
				return 0.0f;
			}

			int data_num = 0;
			if(Instance.m_AllCountMode)	{
				data_num = Instance.m_AllDataNum;
			} else {
				data_num = Instance.m_DataNum;
			}

			if(data_num == 0)	{
				return 0.0f;
			}

			return Instance.m_DownloadPrecent;
		}
	}

	public static void	SetTipsSetting(string text)
	{
		var parser = new TipsSettingParser(text);
		TelopDir = parser.TelopDir;
	}

	public bool IsPanelExist
	{
		get {
			return m_Panel != null;
		}
	}
	
	public bool CancelButtonEnable
	{
		get {
			return m_ButtonAbort.gameObject.activeInHierarchy;
		}
		set {
			m_ButtonAbort.gameObject.SetActive(value);
		}
	}
	
	public System.Action CancelButtonDelegate
	{
		get;
		set;
	}
	
	public bool AllCountMode
	{
		get {
			return m_AllCountMode;
		}
		set {
			m_AllCountMode = value;
		}
	}
	
	public bool Displaying
	{
		get {
			return m_Displaying;
		}
	}

	private bool m_IndicatorCollider = true;

	public bool IndicatorCollider
	{
		get {
			return m_IndicatorCollider;
		}
		set {
			m_IndicatorCollider = value;
		}
	}

	public static DisplayMode Mode = DisplayMode.Default;

	void Start()
	{
		m_StartTime = Time.realtimeSinceStartup;
		m_DataNum = this.getDownloadDataNum();

		// In all-count mode, progress is measured against every entry in ABD.Data rather than only
		// the files this download fetches.
		if(m_AllCountMode)
		{
			m_AllDataNum = ABD.Data.Count;
		}

		int current = AssetBundleDownload.Instance.GetCurrentCount();

		if((int) Mode == (int) DisplayMode.Default || Mode == DisplayMode.IconOnly) {
			Indicator.StartActivityIndicator(Indicator.IndicatorType.Connecting, m_IndicatorCollider);
			m_IndicatorType = Indicator.IndicatorType.Connecting;
		}

		// The panel is hidden first and shown again only in Default mode, so IconOnly displays
		// just the indicator.
		m_Panel.SetActive(false);

		if((int) Mode == (int) DisplayMode.Default)
		{
			m_Panel.SetActive(true);
		}

		m_TipsNoList = getTipsNoList( currentTelopType );
		// A random starting tip. An empty list gives index 0, which getTipsText treats as out of
		// range.
		m_TipsIndex = UnityEngine.Random.Range(0, m_TipsNoList.Length);
		SetTipsData();

		m_DownloadPrecent = 0.0f;
		m_LabelProgress.text = string.Empty;
		m_LabelProgressBg.text = Localization.Get("WAIT_DOWNLOAD_TXT_CHECKING_DOWNLOAD_DATA");
		// The slider starts full while the checking label shows, and LateUpdate lowers it once
		// progress becomes positive.
		m_Slider.value = 1.0f;

		// The delegate is read at click time, so it can be assigned after Start.
		m_ButtonAbort.GetComponent<UIEventListener>().onClick += delegate(GameObject go) {
			if(CancelButtonDelegate != null)
			{
				CancelButtonDelegate();
			}
		};
	}

	void Update()
	{
	}

	void LateUpdate()
	{
		m_Displaying = true;

		// After Error, progress is frozen until Retry clears the flag.
		if(m_Error)
		{
			return;
		}

		int current = AssetBundleDownload.Instance.GetCurrentCount();
		int skip = 0;
		int cur_progress = (current + skip);

		// m_PrevNum carries files finished before a retry. Example: 20 files in total, 12 still to
		// go after a retry, gives m_PrevNum 8, so counting resumes at 8.
		m_CurrentNum = m_PrevNum + cur_progress;

		float allow_load = AssetBundleDownload.Instance.GetProgress();

		// Adds the fractional progress of the file in flight, e.g. 5 finished plus 0.5 gives 5.5.
		float general_progress = (m_CurrentNum + allow_load);

		float progress = 0;
		if(m_Complete)
		{
			progress = 1.0f;
		}
		else if(m_AllCountMode)
		{
			if(m_AllDataNum > 0)
			{
				// Counts files outside this download as already done. Example: 100 total, 20 to
				// download, 5.5 done gives (100 - 14.5) / 100 = 0.855.
				progress = ((float)((m_AllDataNum) - (m_DataNum - general_progress)) / m_AllDataNum);
			}
		}
		else
		{
			if(m_DataNum > 0)
			{
				// Example: 5.5 of 20 files gives 0.275.
				progress = general_progress / m_DataNum;
			}
		}

		if(progress == 1.0f) {
			if (showLoadingAfterComplete) {
				m_LabelProgress.text = string.Empty;
				m_LabelProgressBg.text = Localization.Get("WAIT_DOWNLOAD_TXT_LOADING_DATA");
			} else {
				m_LabelProgress.text = "100";
				m_LabelProgressBg.text = Localization.Get("WAIT_DOWNLOAD_TXT_DOWNLOAD_BAR_LABEL");
			}
			m_Slider.value = progress;
		} else if(progress > 0.0f) {
			// The first positive frame swaps the "checking" text for the download bar label. Zero
			// progress leaves the labels untouched.
			if(m_LabelProgress.text == string.Empty) {
				m_LabelProgressBg.text = Localization.Get("WAIT_DOWNLOAD_TXT_DOWNLOAD_BAR_LABEL");
			}

			m_LabelProgress.text = (progress * 100.0f).ToString("F1");
			m_Slider.value = progress;
		}

		m_DownloadPrecent = progress;

		// The indicator switches once from Connecting to Loading, and only when Start began it in
		// Connecting (Default or IconOnly mode).
		if(m_IndicatorType == Indicator.IndicatorType.Connecting)
		{
			if(m_Complete)
			{
				Indicator.StopActivityIndicator(Indicator.IndicatorType.Connecting);
				Indicator.StartActivityIndicator(Indicator.IndicatorType.Loading, true);
				m_IndicatorType = Indicator.IndicatorType.Loading;
			}
		}
	}
	
	void OnEnable()
	{
		FingerGestures.OnTap += HandlerTap;
	}

	void OnDisable()
	{
		FingerGestures.OnTap -= HandlerTap;

		m_Displaying = false;
		
		Indicator.StopActivityIndicator(Indicator.IndicatorType.Loading);
		Indicator.StopActivityIndicator(Indicator.IndicatorType.Connecting);
		
		// Mode is reset here, so a non-default mode must be set again before each display.
		Mode = DisplayMode.Default;
		
		float duration = Time.realtimeSinceStartup - m_StartTime;
	}

	/// <summary>
	/// The skip term is always zero, so this equals AssetBundleDownload's TotalCount.
	/// </summary>
	public int getDownloadDataNum () {
		int current = AssetBundleDownload.Instance.TotalCount;
		int skip = 0;
		return (current + skip);
	}

	/// <summary>
	/// Setting m_Complete makes LateUpdate report exactly 1.0 from the next frame, and show_loading
	/// picks which labels it keeps.
	/// </summary>
	public void Complete(bool show_loading) {
		m_Complete = true;
		showLoadingAfterComplete = show_loading;

		if (show_loading) {
			m_LabelProgress.text = string.Empty;
			m_LabelProgressBg.text = Localization.Get("WAIT_DOWNLOAD_TXT_LOADING_DATA");
		} else {
			m_LabelProgress.text = "100";
			m_LabelProgressBg.text = Localization.Get("WAIT_DOWNLOAD_TXT_DOWNLOAD_BAR_LABEL");
		}
	}

	/// <summary>
	/// Refreshes only the total. m_PrevNum and the running count are unchanged.
	/// </summary>
	public void Reload() {
		m_DataNum = this.getDownloadDataNum();
	}

	public void SetTelopType(TelopType type)
	{
		currentTelopType = type;
	}

	/// <summary>
	/// Subscribing here is paired with unsubscribing in OnSingletonDestroy, so the delegates do not
	/// keep calling a destroyed instance.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		AssetBundleManager.RetryDelegate += this.Retry;
		AssetBundleManager.ErrorDelegate += this.Error;
		
		UIManager.BeginGroup("waiting");
		
		var obj = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Resources/MenuUI/LoginFlow/PackageDownload/Prefab/panel_data_download.prefab"));
		if(obj != null)
		{
			m_Panel = obj;

			m_Slider = m_Panel.transform.Find("anc_bottom/sld_dl").GetComponent<UISlider>();
			
			m_LabelTips = m_Panel.transform.Find("anc_center/null_contents/txt_message").GetComponent<UILabel>();
			
			m_LabelProgress	= m_Panel.transform.Find("anc_bottom/sld_dl/null_txt_dl/txt_dl").GetComponent<UILabel>();
			m_LabelProgressBg = m_Panel.transform.Find("anc_bottom/sld_dl/null_txt_dl/txt_dl_waku").GetComponent<UILabel>();
			
			m_Panel.transform.Find("anc_bottom").gameObject.SetActive(true);
			
			m_ButtonAbort = m_Panel.transform.Find("anc_bottom/btn_abort").GetComponent<UIButtonScale>();

			// The prefab must contain tex_chara_0 to tex_chara_7, one per slot of
			// m_TextureCharacter.
			for(int i = 0; i < m_TextureCharacter.Length; ++i)
			{
				m_TextureCharacter[i] = m_Panel.transform.Find(string.Format("anc_bottom/tex_chara_{0}", i)).GetComponent<UITexture>();
			}

			m_LabelCharacter = m_Panel.transform.Find("anc_center/null_contents/txt_name").GetComponent<UILabel>();

			// The abort button stays hidden until a caller enables it through CancelButtonEnable.
			CancelButtonEnable = false;
		}
		
		UIManager.EndGroup();
	}
	
	protected override void OnSingletonDestroy()
	{
		AssetBundleManager.RetryDelegate -= this.Retry;
		AssetBundleManager.ErrorDelegate -= this.Error;
		
		m_Slider = null;
		m_LabelTips = null;
		
		UIManager.ClearGroup("waiting");
	}

	void HandlerTap(Vector2 fingerPos)
	{
		SetTipsData();
	}

	void Retry()
	{
		m_Error = false;

		int data_num = this.getDownloadDataNum();
		// The number of finished files is inferred as the old total minus the new remaining total.
		m_PrevNum = m_DataNum - data_num;
	}
	
	void Error()
	{
		m_Error = true;
	}

	string getTipsKey(int index)
	{
		// Pads to two digits: 5 becomes "TIPS_TEXT_05", while 123 stays "TIPS_TEXT_123".
		return "TIPS_TEXT_" + string.Format("{0:D2}", index);
	}

	string getCharacterNameKey(int index)
	{
		return "TIPS_CHARACTER_NAME_" + string.Format("{0:D2}", index);
	}

	/// <summary>
	/// Unmapped types probe TIPS_TEXT_00 upward and stop at the first key whose localization
	/// returns the key itself, i.e. missing. If 00 to 04 exist, the result is {0,1,2,3,4}.
	/// </summary>
	int[] getTipsNoList (TelopType telopType) {
		if (TelopDir == null) {
			return new int[0];
		}
		else if (TelopDir.ContainsKey (telopType)) {
			return TelopDir [telopType];
		}
		var taldList = new List<int> ();
		for (int i = 0; i < 999; ++i) {
			string tipsKey = getTipsKey (i);
			if (tipsKey == Localization.Get (tipsKey)) {
				break;
			} else {
				taldList.Add (i);
			}
		}
		return taldList.ToArray ();
	}

	/// <summary>
	/// A leading "n:" selects portrait n-1. "3:Hello" shows texture 2, the name key
	/// TIPS_CHARACTER_NAME_03 and the text "Hello". Text with no numeric prefix keeps index 0,
	/// showing texture 0 and name 01. "0:" gives -1, which hides every texture and blanks the name.
	/// </summary>
	void SetTipsData()
	{
		string tipsData = getTipsText();
		int char_idx = 0;
		int cr_index = tipsData.IndexOf(":");
		// The check is > 0, so a colon at position 0 is not treated as a prefix.
		if(cr_index > 0) {
			string idx_string = tipsData.Substring(0, cr_index-0);
			if(int.TryParse(idx_string, out char_idx)) {
				char_idx--;
				tipsData = tipsData.Substring(cr_index+1);
			}
		}

		for(int i = 0; i < m_TextureCharacter.Length; ++i) {
			m_TextureCharacter[i].gameObject.SetActive(i == char_idx);
		}
		m_LabelCharacter.text = (char_idx >= 0 ? Localization.Get(getCharacterNameKey(char_idx+1)) : string.Empty);
		m_LabelTips.text = tipsData;
	}

	/// <summary>
	/// Returns the current tip and advances the index, wrapping to 0 after the last entry, so
	/// repeated taps cycle through the list.
	/// </summary>
	string getTipsText()
	{
		if (TelopDir == null) {
			return string.Empty;
		}

		if(m_TipsNoList == null) {
			return string.Empty;
		}

		if(m_TipsIndex < 0 || m_TipsIndex >= m_TipsNoList.Length) {
			return string.Empty;
		}

		int tipsIndex = m_TipsNoList[m_TipsIndex];

		string ret = Localization.Get(getTipsKey(tipsIndex));

		++m_TipsIndex;
		if(m_TipsIndex >= m_TipsNoList.Length) {
			m_TipsIndex = 0;
		}

		return ret;
	}
}
