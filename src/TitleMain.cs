/*
 * Drives the title screen through proc.Func, which Update steps once per frame. It loads the title
 * voice cue sheet, then builds the title panels with their buttons hidden. Next it shows and wires
 * the buttons, then waits for the terms-of-use callback before waiting for a tap. A tap registers
 * a new account when no login account is saved, and logs in otherwise; registration retries under
 * another UUID after a response of 207. Network callbacks only set registStatus and loginStatus,
 * and the Wait steps read them once the connector is no longer connecting. WaitFadeOut then
 * chooses the next scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TitleMain : SingletonBase<TitleMain>
{
	private class DebugMenu
	{
		public string path;

		public UIEventListener.VoidDelegate delegate_func;

		public DebugMenu(string _path, UIEventListener.VoidDelegate _delegate_func)
		{
			path = _path;
			delegate_func = _delegate_func;
		}
	}

	private enum TouchToNext
	{
		None,
		Regist,
		Login,
		BattleStart
	}

	private enum RequestStatus
	{
		None,
		Requested,
		Success,
		Fail
	}

	private const string m_groupName = "title";

	private const string path = "Assets/Design/MenuUI/LoginFlow/Title/Prefab/";

	private const string prefabFile = "panel_title_frame.prefab";

	private const string prefabRootName = "panel_title_frame/";

	public const string openingPrefabRootName = "panel_title_opening_2_2.prefab";

	/// <summary>
	/// TitleAnimVoiceEvent indexes this array with a value taken mod 3, so it needs at least three
	/// entries.
	/// </summary>
	public static readonly string[] VOICE_LIST = new string[3]
	{
		"honoka_060",
		"asahi_072",
		"syatte_075"
	};

	private Procedure proc = new Procedure();

	private LoginConnector loginConnector = new LoginConnector();

	private TouchToNext touchToNext;

	private RequestStatus registStatus;

	private bool isRegistFatalError;

	private RequestStatus loginStatus;

	public const string TITLE_VOICE_SHEET = "voice_title_omega_cue_sheet";

	private bool buttonBattleStartPressed;

	private bool buttonTestBattleStartPressed;

	private bool buttonTutorialPressed;

	private UISprite googlePlayButtonSprite;

	private UISprite achievementsButtonSprite;

	/// <summary>
	/// Stays true until WaitTouch first runs, so SendMessageBack ignores the back key while the
	/// screen is loading.
	/// </summary>
	private bool backKeyLock = true;

	private CommonDialog dialog;

	private GameObject m_guardMask;

	private static Action mts;

	private void Start()
	{
		proc.Func = Init;
		global::Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_TITLE);
		LocalPushManager.ResetStatus();
	}

	private void Update()
	{
		proc.Execute();
	}

	protected override void OnSingletonAwake()
	{
		// Loaded additively only when it is missing, so re-entering the title does not add a
		// second copy.
		if (!SceneManager.IsExistScene("social_achievement"))
		{
			SceneManager.LoadAdditive("social_achievement");
		}
		if (SingletonBase<ChatManager>.Instance != null)
		{
			SingletonBase<ChatManager>.Instance.FlagOnceInitialized = false;
		}
	}

	protected override void OnSingletonDestroy()
	{
		// Aborts a login or registration still in flight when the title is destroyed.
		if (loginConnector != null && loginConnector.IsConnecting)
		{
			loginConnector.Abort();
		}
		if (dialog != null)
		{
			dialog.Close();
		}
		UIManager.ClearGroup("title");
		if (DataContext.IsShowNoahBanner)
		{
		}
	}

	private void SendCompleteFadein()
	{
	}

	private void SendCompleteConnect()
	{
	}

	private void SendCompleteAssetBundle()
	{
	}

	private void SendCompleteFadeout()
	{
	}

	private void SendMessageBack()
	{
		if (!backKeyLock)
		{
			StaticManager.OpenQuitDialog();
		}
	}

	private void Init()
	{
		Time.timeScale = 1f;
		UserInfo.Inst.Name = string.Empty;
		// proc.Func is cleared while the download runs, so Update does nothing until
		// DownloadStart's callback sets WaitAssetLoad.
		proc.Func = null;
		CommonAssetManager commonAssetManager = new CommonAssetManager(new List<string>
		{
			AssetPathUtil.TitleVoiceCueSheetPath()
		}, true);
		commonAssetManager.DownloadStart(delegate
		{
			proc.Func = WaitAssetLoad;
		});
	}

	private void WaitAssetLoad()
	{
		// Polls each frame until AssetBundleManager reports done.
		if (AssetBundleManager.IsDone)
		{
			UIManager.BeginGroup("title");
			UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/LoginFlow/Title/Prefab/panel_title_frame.prefab"));
			UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/LoginFlow/Title/Prefab/panel_title_opening_2_2.prefab"));
			UIManager.EndGroup();
			// These buttons stay hidden until WaitFadeIn wires their handlers, so they cannot be
			// pressed before then.
			SetNodeActive("panel_title_frame/", "anc_center/btn_screen", active: false);
			SetNodeActive("panel_title_frame/", "anc_bottom_right/null_btn_id/btn_id_copy", active: false);
			SetNodeActive("panel_title_frame/", "anc_bottom_right/null_btn_cache_clear/btn_cache_clear", active: false);
			SetNodeActive("panel_title_frame/", "anc_bottom_left/null_btn_google_play/btn_google_play_service", active: false);
			SetNodeActive("panel_title_frame/", "anc_bottom_left/null_btn_achievements/btn_achievements", active: false);
			m_guardMask = UIManager.GetUIObject("panel_title_frame/anc_center/spr_guard_mask");
			if (m_guardMask != null)
			{
				// Hidden here and shown again only after a successful login.
				m_guardMask.SetActive(value: false);
			}
			Cover.Manager.CheckCreateCover();
			proc.Func = WaitFadeIn;
		}
	}

	/// <summary>
	/// Does nothing when the node is missing. The callback receives the node before its active
	/// state changes.
	/// </summary>
	private void SetNodeActive(string root, string path, bool active, Action<GameObject> object_callback = null)
	{
		GameObject nodeObj = UIManager.GetUIObject(root + path);
		if (nodeObj != null)
		{
			if (object_callback != null)
			{
				object_callback(nodeObj);
			}
			nodeObj.SetActive(active);
		}
	}

	/// <summary>
	/// Does all its work in the frame it first runs, then clears proc.Func until the terms-of-use
	/// dialog calls back.
	/// </summary>
	private void WaitFadeIn()
	{
		UIManager.GetUIObject("panel_title_frame/anc_center/btn_screen").SetActive(value: true);
		UIManager.GetUIObject("panel_title_frame/anc_center/btn_screen").GetComponent<UIEventListener>().onClick += delegate
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.TITLE_TAP);
			// Records Login when a login account is saved and Regist otherwise; WaitTouch acts on
			// the choice.
			touchToNext = ((!string.IsNullOrEmpty(SaveContext.loginAccount)) ? TouchToNext.Login : TouchToNext.Regist);
		};
		string idCopyBtnPath = "panel_title_frame/anc_bottom_right/null_btn_id/btn_id_copy";
		UIManager.GetUIObject(idCopyBtnPath).SetActive(value: true);
		UIManager.GetUIObject(idCopyBtnPath).GetComponent<UIEventListener>().onClick += onClickIDCopy;
		string cacheClearBtnPath = "panel_title_frame/anc_bottom_right/null_btn_cache_clear/btn_cache_clear";
		UIManager.GetUIObject(cacheClearBtnPath).SetActive(value: true);
		UIManager.GetUIObject(cacheClearBtnPath).GetComponent<UIEventListener>().onClick += onClickCacheClear;
		string idLabelPath = "panel_title_frame/anc_bottom_left/null_id/txt_id";
		string verLabelPath = "panel_title_frame/anc_bottom_left/null_ver/txt_ver";
		UIManager.GetUIObject(idLabelPath).GetComponent<UILabel>().text = SaveContext.loginAccount;
		UIManager.GetUIObject(verLabelPath).GetComponent<UILabel>().text = BundleVersion.GetBuildVersion();
		string googlePlayBtnPath = "panel_title_frame/anc_bottom_left/null_btn_google_play/btn_google_play_service";
		googlePlayButtonSprite = UIManager.GetUIObject(googlePlayBtnPath).GetComponent<UISprite>();
		UIManager.GetUIObject(googlePlayBtnPath).SetActive(value: true);
		UIManager.GetUIObject(googlePlayBtnPath).GetComponent<UIEventListener>().onClick += onClickGooglePlay;
		string achievementsBtnPath = "panel_title_frame/anc_bottom_left/null_btn_achievements/btn_achievements";
		achievementsButtonSprite = UIManager.GetUIObject(achievementsBtnPath).GetComponent<UISprite>();
		UIManager.GetUIObject(achievementsBtnPath).SetActive(value: true);
		UIManager.GetUIObject(achievementsBtnPath).GetComponent<UIEventListener>().onClick += onClickAchievements;
		UpdateGooglePlayButtonLabel(SingletonBase<SocialPlatformManager>.Instance.IsAuthenticated);
		if (DataContext.IsShowNoahBanner)
		{
		}
		proc.Func = null;
		TermsForUseFirst.Open(delegate
		{
			proc.Func = WaitTouch;
		});
	}

	private void DebugBtnClick(string path, UIEventListener.VoidDelegate onClick)
	{
	}

	private void WaitTouch()
	{
		if (backKeyLock)
		{
			backKeyLock = false;
		}
		// A Regist tap stays recorded while StaticManager.AdvertisingID is null, and registration
		// starts on the first frame it becomes non-null.
		if (touchToNext == TouchToNext.Regist && StaticManager.AdvertisingID == null)
		{
			return;
		}
		if (touchToNext != TouchToNext.None)
		{
			SeManager.PlaySE(SECommonDef.TAP_START);
			switch (touchToNext)
			{
			case TouchToNext.Regist:
				requestRegist(BundleInfo.GetUUID());
				proc.Func = WaitRegist;
				break;
			case TouchToNext.Login:
				requestLogin();
				proc.Func = WaitLogin;
				break;
			// Reached by BattleStart, the only other value besides None.
			default:
				proc.Func = WaitFadeOut;
				break;
			}
		}
	}

	private void WaitRegist()
	{
		// While the request is Requested, neither case matches and this step runs again next
		// frame.
		if (loginConnector.IsConnecting)
		{
			return;
		}
		switch (registStatus)
		{
		case RequestStatus.Success:
			requestLogin();
			proc.Func = WaitLogin;
			break;
		case RequestStatus.Fail:
			if (isRegistFatalError)
			{
				// Any response other than 207 marks the error fatal and reloads the Title scene.
				SceneManager.ReturnToScene(SceneManager.SceneList.Title, SceneManager.Type.Object, true, 0.3f, true, true);
				proc.Func = null;
			}
			else
			{
				// A response of 207 retries registration with another UUID.
				requestRegist(BundleInfo.GetAnotherUUID());
				proc.Func = WaitRegist;
			}
			break;
		}
	}

	private void WaitLogin()
	{
		if (loginConnector.IsConnecting)
		{
			return;
		}
		switch (loginStatus)
		{
		case RequestStatus.Success:
			if (m_guardMask != null)
			{
				m_guardMask.SetActive(value: true);
			}
			proc.Func = WaitFadeOut;
			break;
		case RequestStatus.Fail:
			// Clears the recorded tap so the player must tap again, and Fade.Start(Color.clear,
			// 0f) clears the fade.
			touchToNext = TouchToNext.None;
			Fade.Start(Color.clear, 0f);
			proc.Func = WaitTouch;
			break;
		}
	}

	private void WaitFadeOut()
	{
		// The voice is stopped and its cue sheet unloaded before the scene changes.
		VoiceManager.Stop();
		VoiceManager.Unload("voice_title_omega_cue_sheet");
		// The branches are checked in order and the first true one decides. With no flags set and
		// the tutorial cleared, achievement 10001 is reported and the WebView scene opens.
		if (buttonBattleStartPressed)
		{
			SceneManager.ReturnToScene(SceneManager.SceneList.TitleDebugBattle, SceneManager.Type.Object, false, 0.3f, true, true);
		}
		else if (buttonTutorialPressed)
		{
			SceneManager.ReturnToScene(SceneManager.SceneList.TutorialDebug, SceneManager.Type.Object, false, 0.3f, true, true);
		}
		else if (buttonTestBattleStartPressed)
		{
			SceneManager.ReturnToScene(SceneManager.SceneList.TestBattleSelecet, SceneManager.Type.Object, true, 0.3f, true, true);
		}
		else if (!SaveContext.IsTutorialClear)
		{
			Tutorial.TutorialManager.StartTutorial();
		}
		else
		{
			SocialAchievement.ReportAchievement(10001);
			SceneManager.ReturnToScene(SceneManager.SceneList.WebView, SceneManager.Type.Object, false, 0.3f, true, true);
		}
		proc.Func = null;
	}

	private void onClickIDCopy(GameObject go)
	{
		// On success the panel is destroyed and a login starts with the account the transfer
		// saved. On failure the panel stays open.
		AccountTransferView.Open(delegate(bool success, GameObject panel)
		{
			if (success)
			{
				UnityEngine.Object.Destroy(panel);
				requestLogin();
				proc.Func = WaitLogin;
			}
		});
	}

	private void onClickGooglePlay(GameObject go)
	{
		// Toggles sign-in: signing out greys the icons at once, while signing in updates them from
		// the Auth result.
		if (SingletonBase<SocialPlatformManager>.Instance.IsAuthenticated)
		{
			SingletonBase<SocialPlatformManager>.Instance.SignOut();
			UpdateGooglePlayButtonLabel(isAuthenticated: false);
		}
		else
		{
			SingletonBase<SocialPlatformManager>.Instance.Auth(delegate(bool success)
			{
				UpdateGooglePlayButtonLabel(success);
			});
		}
	}

	private void onClickAchievements(GameObject go)
	{
		if (SingletonBase<SocialPlatformManager>.Instance.IsAuthenticated)
		{
			SingletonBase<SocialPlatformManager>.Instance.ShowAchievementUI();
		}
	}

	private void onClickCacheClear(GameObject go)
	{
		string title = Localization.Get("CACHE_CLEAR_CONFIRM_TITLE");
		string message = Localization.Get("CACHE_CLEAR_CONFIRM_MESSAGE");
		ButtonColor color_ok = ButtonColor.Green;
		string label_ok = Localization.Get("CACHE_CLEAR_CONFIRM_YES");
		Action cb_ok = delegate
		{
			// IsCacheClear is set before ReDownload so the download scene sees it.
			DownloadMain.IsCacheClear = true;
			SceneManager.ReDownload();
			CommonDialog.ClosePeekDialog();
		};
		ButtonColor color_ng = ButtonColor.Red;
		string label_ng = Localization.Get("CACHE_CLEAR_CONFIRM_NO");
		Action cb_ng = null;
		CommonDialogSE se = new CommonDialogSE
		{
			left = SECommonDef.BUTTON_OK,
			right = SECommonDef.QUEST_MENU_CLOSE,
			close = SECommonDef.WINDOW_CLOSE
		};
		CommonDialog.ShowYesNo(title, message, color_ok, label_ok, cb_ok, color_ng, label_ng, cb_ng, null, se);
	}

	private void requestLogin()
	{
		loginConnector.RequestLogin(SaveContext.loginAccount, SaveContext.language, callback_WaitRequestLogin);
		// Requested keeps WaitLogin waiting until the callback sets Success or Fail.
		loginStatus = RequestStatus.Requested;
	}

	private void callback_WaitRequestLogin(bool success)
	{
		if (success)
		{
			loginStatus = RequestStatus.Success;
		}
		else
		{
			loginStatus = RequestStatus.Fail;
		}
	}

	private void requestRegist(string uuid)
	{
		loginConnector.RequestRegisterAccount(uuid, callback_RequestRegisterAccount, errHandler_RequestRegisterAccount);
		registStatus = RequestStatus.Requested;
	}

	private void callback_RequestRegisterAccount(bool success)
	{
		if (success)
		{
			// Saves the UUID and account ID the connector now holds. Failures are reported through
			// errHandler_RequestRegisterAccount, not through this callback.
			SaveContext.UUID = loginConnector.UUID;
			SaveContext.loginAccount = loginConnector.AccountID;
			registStatus = RequestStatus.Success;
		}
	}

	private bool errHandler_RequestRegisterAccount(ServerWebResponse response)
	{
		registStatus = RequestStatus.Fail;
		// Returns true for a response of 207 and false for any other response. Every error sets
		// the status to Fail, and only a non-207 error is marked fatal.
		if (response.res == 207)
		{
			return true;
		}
		isRegistFatalError = true;
		return false;
	}

	private void UpdateGooglePlayButtonLabel(bool isAuthenticated)
	{
		if (googlePlayButtonSprite != null)
		{
			// Authenticated shows the normal sprites, and unauthenticated shows the "_grey" ones.
			googlePlayButtonSprite.spriteName = (isAuthenticated ? "games_controller" : "games_controller_grey");
		}
		if (achievementsButtonSprite != null)
		{
			achievementsButtonSprite.spriteName = (isAuthenticated ? "games_achievements" : "games_achievements_grey");
		}
	}
}
