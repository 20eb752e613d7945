#define RECORD_ACTION_LOG

using System.Collections;

public class MyPageMain : SingletonBase<MyPageMain>
{
	public static readonly string Group = "my_page";
	public const string mypagePrefab = "Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/panel_my_page.prefab";
	private bool isCompleteConnect;
	private bool isLoginBonus;

	private bool isCompleteOpenContentsConnect;
	private bool isCompleteBeginnerMissionConnect;

	private bool backLock;
	private OpenContents.Manager m_openContents = new OpenContents.Manager();
	private System.Collections.Generic.List<SSvMissionList> m_beginnerMissionList;

	public System.Collections.Generic.List<SSvMissionList> BeginnerMissionList{ get{ return m_beginnerMissionList; } }
	private MyPageDataModel	myPageDatamodel;
	private MyPageController myPageController;
	private MyPageView myPageView;
	public MyPageView View{get{return myPageView;}}

	public bool isTest = false;

	protected override void OnSingletonAwake()
	{
		isCompleteConnect = false;

		SceneManager.LoadAdditive(SceneManager.SceneList.Waiting);

		AssetBundleWaitMain.Mode = AssetBundleWaitMain.DisplayMode.IconOnly;

		if (LoginContext.IsDateChangedFromLastLogin()) {
			isLoginBonus = true;
			var additionalLogin = new MenuAdditionalLogin();
			additionalLogin.RequestLogin(delegate() {
				SceneManager.ReturnToScene(
					SceneManager.SceneList.LoginBonus,
					SceneManager.Type.Object,
					false, 0.3f, true, true, false, true, null);
			}, false);
		}
		else {
			isLoginBonus = false;
			backLock = true;
			StaticManager.ClearBackStack();
			base.StartCoroutine("BuildScene");

#if RECORD_ACTION_LOG
			Heaven.ToolLog.SetLogAction(Heaven.ToolLog.ActionType.Other);
#endif
		}
	}

	protected override void OnSingletonDestroy()
	{

		if (SingletonBase<ChatManager>.Instance != null)
		{
			SingletonBase<ChatManager>.Instance.Enable = false;
		}

		base.StopCoroutine("BuildScene");

		isCompleteConnect = false;

		BattleData.AssetManager.Unload();

		SceneManager.RemoveScene(SceneManager.SceneList.Waiting);

		OpenContents.Manager.Clear();
	}

	public void OnEnable()
	{
		Tutorial.TutorialMyPageTeamMain.StartOperator();
		Tutorial.TutorialMissionMain.StartOperator();
	}
	
	#region MethodID
	private void SendCompleteFadein() {
	}
	private void SendCompleteConnect() {
		isCompleteConnect = ( isLoginBonus==false && ExecSpLoginBonus()==false );
	}
	private void SendCompleteAssetBundle() {
	}
	private void SendCompleteFadeout() {
		CommonDialog.CloseAllDialog(true);
		UIManager.ClearGroup(Group);
	}
	private void SendMessageBack() {
		if (backLock) return;
		if(PickupGashaIntroduction.m_Instance!=null) return;
		if(myPageController!=null) myPageController.SwipeLock = true;
		StaticManager.OpenQuitDialog(delegate () {
			if(myPageController!=null) myPageController.SwipeLock = false;
		});
	}
	#endregion

	private bool ExecSpLoginBonus()
	{
		GameHomeResponse res = null;
		res = ConnectManager.Response<GameHomeResponse>();
		if (res.is_sp_login_bonus > 0) {
			StopCoroutine("BuildScene");

			var additionalLogin = new MenuAdditionalLogin();
			additionalLogin.RequestLogin(delegate() {
				SceneManager.ReturnToScene(
					SceneManager.SceneList.LoginBonus,
					SceneManager.Type.Object,
					false, 0.3f, true, true, false, true, null);
			}, true);
			return true;
		}

		return false;
	}



	private IEnumerator BuildScene()
	{
		while (SingletonBase<SceneManager>.Instance == null)
			yield return null;

		while (isCompleteConnect == false)
			yield return null;

		UIManager.BeginGroup(Group);

		myPageView = UIManager.Instantiate(
			PanelType.Main,
			ResourceLoader.Load(mypagePrefab)).GetComponent<MyPageView>();

		myPageView.CreateModelAndBgInstance();

		myPageView.HideStart();
			
		myPageView.AllButtonGuard = true;
		myPageView.chatTopView.gameObject.SetActive(false);

		myPageView.battleDefeat.gameObject.SetActive(false);
		//闇市V3.8用一時的に無効
		myPageView.advertisingBtn.gameObject.SetActive(false);

		UIManager.EndGroup();

		GameHomeResponse response = null;

		response = ConnectManager.Response<GameHomeResponse>();

		//チュートリアルカットの場合
		if(!Tutorial.TutorialManager.IsTutorial)
		{
			//拡張コンテンツの取得処理
			m_openContents.Setup();
			OpenContents.Manager.Connector.RequestGameContentsReleaseList(
				(isSuccess_)=>
				{
					if(isSuccess_)
					{
						isCompleteOpenContentsConnect = true;
					}
				}
			);

			//初心者ミッション用のミッション情報を取得
			m_beginnerMissionList = new System.Collections.Generic.List<SSvMissionList>();
			if(response.mission_list != null)
			{
				m_beginnerMissionList.AddRange(response.mission_list);
				isCompleteBeginnerMissionConnect = true;
			}
			else
			{
				MissionDataManager.Inst.GetMissionList(
				(success, list, timeList, limit) => 
				{
					if(success)
					{
						for(int i = 0;i < list.Length; ++i)
						{
							if(list[i].mtype == 4)
							{
								m_beginnerMissionList.Add(list[i]);
							}
						}
						isCompleteBeginnerMissionConnect = true;
					}
				});
			}
		}
		else
		{
			isCompleteOpenContentsConnect = true;
			isCompleteBeginnerMissionConnect = true;
		}

		while(false == isCompleteOpenContentsConnect)
		{
			yield return null;
		}

		while(false == isCompleteBeginnerMissionConnect)
		{
			yield return null;
		}

		ChatViewControllMain chatScene = SingletonBase<ChatManager>.Instance.CreateChatView(Group, myPageView.chatTopView);

		View.SetChatBtn = chatScene;


		if (response != null) {
			response.p_time += TimeManager.CurrentTime;

			System.Collections.Generic.List< int > bidList = new System.Collections.Generic.List< int >();
			foreach( SSvUnit unit in response.party[response.main].unit ) {
				bidList.Add( unit.bid );
			}
			{
				SSvCaptain cap = response.party[response.main].cap;
				bidList.Add( cap.bid );
			}
			BattleData.AssetManager.DownLoadMini( bidList.ToArray() );
			while( BattleData.AssetManager.IsComplete == false )
			{
				yield return null;
			}

			SceneManager.RemoveScene(SceneManager.SceneList.Waiting);

			{
				// 初心者ミッションの設定
				myPageView.BeginnerMissionCtrl.Setup(m_beginnerMissionList);
			}

			myPageDatamodel = new MyPageDataModel(response);

			// チュートリアル下ならチャットはアクティブにしない
			chatScene.SetVisible(ChatViewControllMain.FlagChatEnable && ( ! Tutorial.TutorialManager.IsTutorial ) );
			myPageDatamodel.IsPremiumPackEnd = response.p_end == 1;

			myPageController = gameObject.AddComponent<MyPageController>();

			// 表示用の情報を設定する
			myPageController.Setup(myPageDatamodel, myPageView, response);

			myPageView.AllButtonGuard = false;

			backLock = false;

			// Unlock系のチュートリアル情報をロック解除する
			Tutorial.TutorialSealedManager.SealedSeiha();
			bool isOutofPeriod = response.arena == 0;
			Tutorial.TutorialSealedManager.SealedArena(isOutofPeriod);
			Tutorial.TutorialSealedManager.SealedTrader();


			if(response.c_list != null)
			{
				VPartsChangeConfirmWindow.SetCampaignGold(response.c_list);
				VPartsReinforceView.SetCampaignGold(response.c_list);
				VPartsReinforceView.SetCampaignSuccessGold(response.c_list);
				VPartsReinforceView.SetCampaignSuccessCP(response.c_list);
			}
			
			DebugMenu.QuestAging.SetUp();
		}
	}
}
