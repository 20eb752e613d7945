#define RECORD_ACTION_LOG

using System;
using UnityEngine;

#if RECORD_ACTION_LOG
using Heaven;
#endif

public class OptionListView : ObjectGroupTransformerBaseView
{
	private const string m_prefabNameChangeFile = "Assets/Design/MenuUI/MenuFlow/Option/OptionList/Prefab/panel_birth_info.prefab";
	private const string m_prefabNameChangeName = "panel_birth_info";
	
	public Action closeAtion;
	[SerializeField]
	private Transform			topMenuParent;
	[SerializeField]
	private Transform			bottomMenuParent;
	[SerializeField]
	private UIEventListener		StoryBtn;
	[SerializeField]
	private UIEventListener		WorkBtn;
	[SerializeField]
	private UIEventListener		InfoBtn;
	[SerializeField]
	private UIEventListener		HelpBtn;
	[SerializeField]
	private UIEventListener		QABtn;
	[SerializeField]
	private UIEventListener		SysBtn;
	[SerializeField]
	private UIEventListener		NameBtn;
	[SerializeField]
	private UIEventListener		BirthdayBtn;
	[SerializeField]
	private UIEventListener		ResourceBtn;
	[SerializeField]
	private UIEventListener		IdBtn;
	[SerializeField]
	private UIEventListener		DlBtn;
	private void Start ()
	{
		MenuBarManager.CreateMenuBar(
				topMenuParent
				,bottomMenuParent
				,Localization.Get("OPTION_TITLE")
				,Localization.Get("TOP_BAR_SUB_MESSAGE_OPTION")
				,closeAtion
				);

		StoryBtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_SCENARIO);
#endif
			MoveWindowOut(false, null);
			SceneManager.ReturnToScene(SceneManager.SceneList.ScenarioSelection,SceneManager.Type.Object,true,0.3f,true,true);
         	};

		WorkBtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_WORK);
#endif
			MoveWindowOut(false, null);
			OpenWebView(Localization.Get("OPTION_MENU_BTN_TXT_ORIGINAL_WORKS"),NetworkContext.worksURL);
		};

		InfoBtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_INFORMATION);
#endif
			MoveWindowOut(false, null);
			SceneManager.ReturnToScene(SceneManager.SceneList.Notifications,SceneManager.Type.Object,true,0.3f,true,true);
        };

		HelpBtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_HELP);
#endif
			MoveWindowOut(false, null);
			WebViewWin.Open(
                      Localization.Get("OPTION_MENU_BTN_TXT_HELP")
                      ,NetworkContext.helpURL
                      ,null
                      ,() =>
                      {
                           MoveWindowIn(true,null);
                      }
                      );
         };

		QABtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_CONTACT);
#endif
			MoveWindowOut(false, null);
			OpenWebView(Localization.Get("OPTION_MENU_BTN_TXT_QA"),NetworkContext.QAURL);
		};

		SysBtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_OPTION);
#endif
			MoveWindowOut(false, null);
			SceneManager.ReturnToScene(SceneManager.SceneList.SystemOptions,SceneManager.Type.Object,true,0.3f,true,true);
		};

		NameBtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_CHANGE_NAME);
#endif
			MoveWindowOut(false, null);
			SceneManager.ReturnToScene(SceneManager.SceneList.NameChange,SceneManager.Type.Object,true,0.3f,true,true);
		};

		BirthdayBtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_CHECK_BIRTHDAY);
#endif
			//誕生日未設定ならエラーダイアログを表示する
			if (SaveContext.StrBirthday == string.Empty)
			{
				CommonDialog.ShowOKDialog(
						null,
						Localization.Get("OPTION_BIRTHDAY_CONFIRM_ERROR_NO_DATA"),
						Localization.Get("OPTION_BIRTHDAY_CONFIRM_ERROR_NO_DATA_OK")
				);
			}
			else
			{
				GameObject go2 = UIManager.GetUIObject(m_prefabNameChangeName);
				if (go2 == null)
				{
					MoveWindowOut(false, null);

					UIManager.BeginGroup(m_prefabNameChangeName);
					{
						GameObject _win = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabNameChangeFile));
						OptionBirthConfirmWindow obtain_win = _win.GetComponent<OptionBirthConfirmWindow>();
						if (obtain_win != null)
						{
							obtain_win.SetInfo(Localization.Get("OPTION_BIRTHDAY_CONFIRMATION_TXT_01"), Localization.Get("OPTION_BIRTHDAY_CONFIRMATION_TXT_02"));
							obtain_win.SetCloseMethod(() =>
								{
									MoveWindowIn(false, null);
									obtain_win.MoveWindowOut(() =>
										{
											UIManager.RemoveUIObject(m_prefabNameChangeName);
										});
								});
							obtain_win.MoveWindowIn();
						}
					}
					UIManager.EndGroup();
				}
			}
		};

		ResourceBtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_RESOURCES);
#endif
			MoveWindowOut(false, null);
			UserInfoWin.OpenWin(() =>
			{
				MoveWindowIn(false, null);
			});
		};

		IdBtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_INHERIT_ID);
#endif
			MoveWindowOut(false, null);
			SceneManager.ReturnToScene(SceneManager.SceneList.CreateInheritID,SceneManager.Type.Object,true,0.3f,true,true);
		};

		DlBtn.onClick = (GameObject go) =>
		{
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(LogActionDef.MENU_TOP_DOWNLOAD);
#endif
			MoveWindowOut(false, null);
			SceneManager.ReturnToScene(SceneManager.SceneList.PackageDownload,SceneManager.Type.Object,false,0.3f,true,true);
		};

		MissionDataManager.Inst.VariousMission(
				(int)MissionDataDefine.VariousConditionType.OPTION_OPEN
				,null);

	}

	public void SetBtnTouchableState(bool state)
	{
		StoryBtn.GetComponent<BoxCollider>().enabled = state;
		WorkBtn.GetComponent<BoxCollider>().enabled = state;
		InfoBtn.GetComponent<BoxCollider>().enabled = state;
		HelpBtn.GetComponent<BoxCollider>().enabled = state;
		QABtn.GetComponent<BoxCollider>().enabled = state;
		SysBtn.GetComponent<BoxCollider>().enabled = state;
		NameBtn.GetComponent<BoxCollider>().enabled = state;
		BirthdayBtn.GetComponent<BoxCollider>().enabled = state;
		ResourceBtn.GetComponent<BoxCollider>().enabled = state;
		IdBtn.GetComponent<BoxCollider>().enabled = state;
		DlBtn.GetComponent<BoxCollider>().enabled = state;

		StoryBtn.GetComponent<UIButton>().state =
			WorkBtn.GetComponent<UIButton>().state =
			InfoBtn.GetComponent<UIButton>().state =
			HelpBtn.GetComponent<UIButton>().state =
			QABtn.GetComponent<UIButton>().state =
			SysBtn.GetComponent<UIButton>().state =
			NameBtn.GetComponent<UIButton>().state =
			BirthdayBtn.GetComponent<UIButton>().state =
			ResourceBtn.GetComponent<UIButton>().state =
			IdBtn.GetComponent<UIButton>().state =
			DlBtn.GetComponent<UIButton>().state =
			(state)?(UIButtonColor.State.Normal):(UIButtonColor.State.Disabled);
	}

	private void OpenWebView(string title, string web_url)
	{
		WebViewWin.Open(
				title
				,web_url
				,null
				,() =>
				{
					MoveWindowIn(true,null);
				}
			      );
	}
}
