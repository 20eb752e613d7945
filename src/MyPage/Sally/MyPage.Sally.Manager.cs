#define RECORD_ACTION_LOG

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
namespace MyPage.Sally
{
	public class Manager : MonoBehaviour
	{
		private const string path = "Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/panel_sally_type.prefab";
		private const string group = "MyPageSallyList";
		private const string layer = "ui_object";

		public const int QUESTMENU_NUM = 3;
		public const int FREETEXT_NUM = 4;

		[SerializeField]
		private UIEventListener m_btnQuest;
		[SerializeField]
		private UIEventListener m_btnPvP;
		[SerializeField]
		private UIEventListener m_btnConquest;
		[SerializeField]
		private UIEventListener m_btnMulti;
		[SerializeField]
		private UIEventListener bgCol;
		[SerializeField]
		private GameObject fade_bg;
		[SerializeField]
		private GameObject fade_btn;

		[SerializeField]
		private UIEventListener m_btnClose;

		[SerializeField]
		private Animation m_animation;
		[SerializeField]
		GameObject[] label_quest;
		[SerializeField]
		UIGrid quest_gird;
		[SerializeField]
		GameObject label_conquest;
		[SerializeField]
		GameObject label_multi;
		[SerializeField]
		GameObject conquest_seal;
		[SerializeField]
		GameObject arena_seal;
		[SerializeField]
		GameObject multi_seal;
		[SerializeField]
		GameObject quest_seal;

		[Serializable]
		public class FreeText
		{
			public GameObject frame;
			public UILabel free_text;
			public UISprite underline;
		}
		[SerializeField]
		FreeText[] freeText;

		List<AnimationState> animState = new List<AnimationState>();

		ResponseStruct responseStruct = new ResponseStruct();

		public enum AnimState
		{
			FADEIN = 0,
			FADEOUT,
			QUEST,
			MULTI,
			ARENA,
			CONQUEST,
		}
		public enum SceneDef
		{
			QUEST = 0,
			MULTI,
			ARENA,
			CONQUEST,
		}
		public static bool isConnecting;

		public static Manager Open()
		{
			isConnecting = true;
			return Connected();
		}

		static Manager m_instance;

		public static bool IsOpen
		{
			get { return m_instance != null; }
		}

		void Start()
		{

		}

		void Update()
		{
			if (responseStruct != null)
			{
				if (responseStruct.recive_response)
				{
					CalcMask();
					Invoke("SetLabel", 0.15f);
					responseStruct.recive_response = false;
				}
			}
		}

		sealed class ResponseStruct
		{
			public bool isOutofPeriod;
			public GameBattleMenuResponse gameBattleMenuResponse;
			public bool recive_response;
			public SealdBtn quest = new SealdBtn();
			public SealdBtn conquest = new SealdBtn();
			public SealdBtn arena = new SealdBtn();
			public SealdBtn multi = new SealdBtn();
		}

		public void PlayAnim(AnimState state)
		{
			m_animation.Play(animState[(int)state].name);
		}

		static Manager Connected()
		{
			isConnecting = false;
			var instance = UIManager
				.InstantiateDialog(path, group)
				.GetComponent<Manager>();
			instance.Init();

			m_instance = instance;

			return instance;
		}

		void Init()
		{
			responseStruct.quest.Init(quest_seal);
			responseStruct.conquest.Init(conquest_seal);
			responseStruct.arena.Init(arena_seal);
			responseStruct.multi.Init(multi_seal);

			responseStruct.recive_response = false;

			GameHomeResponse home_res = null;
			home_res = ConnectManager.Response<GameHomeResponse>();
			if (home_res != null)
			{
				responseStruct.isOutofPeriod = (home_res.arena == 0);
				LocalPushManager.Home(home_res.user);
			}

			InitSeiha();
			InitArena();
			InitQuest();
			InitMulti();

			animState.Clear();
			foreach (AnimationState animstate in m_animation)
			{
				animState.Add(animstate);
			}

			for (int i = 0; i < QUESTMENU_NUM; i++)
			{
				label_quest[i].SetActive(false);
			}
			for (int i = 0; i < FREETEXT_NUM; i++)
			{
				freeText[i].frame.SetActive(false);
			}

			label_conquest.SetActive(false);
			label_multi.SetActive(false);

			StopAllCoroutines();
			ClearLabel();

			PlayAnim(AnimState.FADEIN);

			var _Connection = new ConnectBase();

			GameBattleMenuResponse menu_res = null;

			m_btnClose.onClick = OnClickClose;
			bgCol.onClick = OnClickClose;

			_Connection.Request(GameBattleMenuRequest.Create(), (bool success, ServerWebResponse res) =>
			{
				if (success)
				{
					menu_res = res as GameBattleMenuResponse;
					responseStruct.gameBattleMenuResponse = menu_res;
				}

				responseStruct.recive_response = menu_res != null;
			}, true
			);
		}

		private void InitSeiha()
		{
			// 討伐戦のチュートリアル中だったら
			if (Tutorial.TutorialSealedManager.UserRank >= 12)
			{
				responseStruct.conquest.active = false;
				Tutorial.TutorialSealedManager.SealedSeihaOnlyDark();
			}
			else
			{
				responseStruct.conquest.active = true;
				Tutorial.TutorialSealedManager.SealedSeiha();
			}

			conquest_seal.SetActive(true);
		}
		private void InitArena()
		{
			// 決闘場のチュートリアル中だったら
			if (Tutorial.TutorialSealedManager.UserRank >= 11)
			{
				responseStruct.arena.active = false;
				Tutorial.TutorialSealedManager.SealedArenaOnlyDark();
			}
			else
			{
				responseStruct.arena.active = true;
				Tutorial.TutorialSealedManager.SealedArena(responseStruct.isOutofPeriod);
			}

			arena_seal.SetActive(true);
		}
		private void InitQuest()
		{
			responseStruct.quest.active = true;
			Tutorial.TutorialSealedManager.SealedQuestOnlyDark();

			quest_seal.SetActive(true);
		}
		private void InitMulti()
		{
			// マルチのランク制限中だったら
			if (Tutorial.TutorialSealedManager.UserRank >= 5)
			{
				responseStruct.multi.active = false;
			}
			else
			{
				responseStruct.multi.active = true;
				Tutorial.TutorialSealedManager.SealedMulti();
			}

			multi_seal.SetActive(true);
		}

		private void CalcMask()
		{
			var res = responseStruct.gameBattleMenuResponse;
			var quest_info = res.info[0];
			var seiha_info = res.info[2];
			var multi_info = res.info[3];
			var arena_info = res.info[1];

			// 冒険解放中
			if (quest_info.is_close == 0)
			{
				Tutorial.TutorialSealedManager.SealedCancelQuest();
				responseStruct.quest.ClearMask();
				m_btnQuest.onClick = OnClickBtnQuest;
			}

			// 討伐戦解放中
			if (seiha_info.is_close == 0 &&
				!responseStruct.conquest.active)
			{
				Tutorial.TutorialSealedManager.SealedCancelSeiha();
				responseStruct.conquest.ClearMask();
				m_btnConquest.onClick = OnClickBtnConquest;
			}

			// 決闘場解放中
			if (arena_info.is_close == 0 &&
				!responseStruct.arena.active)
			{
				Tutorial.TutorialSealedManager.SealedCancelArena();
				responseStruct.arena.ClearMask();
				m_btnPvP.onClick = OnClickBtnPvP;
			}

			// マルチランキング外
			if (multi_info.is_close != 0)
			{
				Tutorial.TutorialSealedManager.SealedMultiOnlyDark(responseStruct.multi.active);
				multi_seal.SetActive(true);
			}
			else
			{
				// ボタン活性化レベル到達済み
				if (!responseStruct.multi.active)
				{
					// 新参封印中であり、かつレベルも足りているなら
					Tutorial.TutorialSealedManager.SealedCancelMulti();
					responseStruct.multi.ClearMask();
					m_btnMulti.onClick = OnClickBtnMulti;
				}
			}
		}

		private void SetLabel()
		{
			var res = responseStruct.gameBattleMenuResponse;
			var quest_info = res.info[0];
			var seiha_info = res.info[2];
			var multi_info = res.info[3];
			var arena_info = res.info[1];

			// label
			if (quest_info != null)
			{
				for (int i = 0; i < quest_info.label_id.Length; i++)
				{
					switch (quest_info.label_id[i])
					{
						case 1: label_quest[0].SetActive(true); break;
						case 2: label_quest[1].SetActive(true); break;
						case 3: label_quest[2].SetActive(true); break;
					}
				}

				quest_gird.Reposition();
			}

			if (seiha_info != null)
			{
				foreach (var label_id in seiha_info.label_id)
				{
					if (label_id == 4)
					{
						label_conquest.SetActive(true);
						break;
					}
				}
			}

			if (multi_info != null)
			{
				foreach (var label_id in multi_info.label_id)
				{
					if (label_id == 5)
					{
						label_multi.SetActive(true);
						break;
					}
				}
			}

			// free text
			for (int i = 0; i < FREETEXT_NUM; ++i)
			{
				var is_empty = res.info[i].free_text.IsNullOrEmpty();
				if (!is_empty)
				{
					freeText[i].frame.SetActive(true);
					freeText[i].free_text.text = res.info[i].free_text;
				}

				freeText[i].free_text.AssumeNaturalSize();
				freeText[i].underline.width = freeText[i].free_text.width;
			}
		}

		private void ClearLabel()
		{
			for (int i = 0; i < FREETEXT_NUM; ++i)
			{
				freeText[i].frame.SetActive(false);
			}
			for (int i = 0; i < QUESTMENU_NUM; i++)
			{
				label_quest[i].SetActive(false);
			}

			label_conquest.SetActive(false);
			label_multi.SetActive(false);
		}

		sealed class SealdBtn
		{
			public bool active;
			public AnimatedColor animatedColor;
			public TweenAlpha tweenAlpha;
			public GameObject seald;

			public void Init(GameObject seald_node)
			{
				seald = seald_node;
				animatedColor = seald_node.GetComponentInChildren<AnimatedColor>(true);
				tweenAlpha = seald_node.GetComponentInChildren<TweenAlpha>(true);
			}

			public void ClearMask()
			{
				animatedColor.enabled = false;
				EventDelegate.Add(tweenAlpha.onFinished, () =>
				{
					seald.SetActive(false);
				});
				tweenAlpha.ResetToBeginning();
				tweenAlpha.PlayForward();
			}
		}

		void OnClickBtnQuest(GameObject go_)
		{
#if RECORD_ACTION_LOG
			Heaven.ToolLog.SetLogAction(Heaven.ActionLog.ACTION_CODE.QUESTMENU_CLICK);
#endif

			ClearLabel();
			PlayAnim(AnimState.QUEST);
			StartCoroutine("ChangeScene", SceneDef.QUEST);
		}

		void OnClickBtnPvP(GameObject go_)
		{
#if RECORD_ACTION_LOG
			Heaven.ToolLog.SetLogAction(Heaven.ActionLog.ACTION_CODE.ARENAMENU_CLICK);
#endif

			ClearLabel();
			PlayAnim(AnimState.ARENA);
			StartCoroutine("ChangeScene", SceneDef.ARENA);
		}
		void OnClickBtnConquest(GameObject go_)
		{
#if RECORD_ACTION_LOG
			Heaven.ToolLog.SetLogAction(Heaven.ActionLog.ACTION_CODE.CONQUESTMENU_CLICK);
#endif

			ClearLabel();
			PlayAnim(AnimState.CONQUEST);
			StartCoroutine("ChangeScene", SceneDef.CONQUEST);
		}
		void OnClickBtnMulti(GameObject go_)
		{
			ClearLabel();
			PlayAnim(AnimState.MULTI);
			StartCoroutine("ChangeScene", SceneDef.MULTI);
		}

		void OnClickClose(GameObject go_)
		{
			ClearLabel();
			PlayAnim(AnimState.FADEOUT);
			TweenAlpha.Begin(fade_btn, 0.25f, 0);
			TweenAlpha.Begin(fade_bg, 0.25f, 0);
			Invoke("Destroy", 0.3f);
		}

		void Destroy()
		{
			StopAllCoroutines();
			UIManager.ClearGroup(group);
			m_instance = null;
		}

		IEnumerator ChangeScene(SceneDef sceneNum)
		{
			yield return new WaitForSeconds(0.3f);
			switch (sceneNum)
			{
				case SceneDef.QUEST:
					SceneManager.ReturnToScene(
						SceneManager.SceneList.MissionSelection,
						SceneManager.Type.Object,
						stack: true,
						fadeTime: 0.3f);

					Invoke("Destroy", 0.3f);
					break;
				case SceneDef.MULTI:
					SceneManager.ReturnToScene(
						SceneManager.SceneList.MultiLobby,
						SceneManager.Type.Object,
						stack: true,
						fadeTime: 0.3f);

					Invoke("Destroy", 0.3f);
					break;
				case SceneDef.ARENA:
					SceneManager.ReturnToScene(
						SceneManager.SceneList.PvPMainMenu,
						SceneManager.Type.Object,
						stack: true,
						fadeTime: 0.3f);

					Invoke("Destroy", 0.3f);
					break;
				case SceneDef.CONQUEST:
					SceneManager.ReturnToScene(
						SceneManager.SceneList.DominationQuest,
						SceneManager.Type.Object,
						stack: true,
						fadeTime: 0.3f);

					Invoke("Destroy", 0.3f);
					break;
			}
		}
	}
}
