/*
 * Drives a layered selection menu that leads from a top list through story volumes, chapters and
 * episodes, or through events and their episodes, and then plays the chosen episode's dramas.
 * Setup must run first because every other method uses the stored view and datamodel. Each screen
 * change goes through ChangeDispType, which can push the current screen and scroll position onto a
 * stack, fades the center out and then calls a Load method. Each Load method rewires the one
 * shared scroll panel's callbacks and item count. Click handlers write the chapter, episode and
 * quest selections that the next Load method reads, and BackAction pops the stack to go back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ScenarioController : MonoBehaviour
{
    private const string EpisodePlayerPrefabPath = "Assets/Design/MenuUI/MenuFlow/StorySystem/Prefab/panel_story.prefab";

	public enum TopMenuInfo : int
	{
		STORY,
		EVENT,
		MAX
	}

	private Scenario.DispType currentDispType;
	private Scenario.DispType beforeDispType;

	private ScenarioView view;

	private ScenarioDatamodel datamodel;

	private int selectedChapterIndex;
	private int selectedEpisodeIndex;
	private int selectedQuestID;

	/// <summary>
	/// Built when the instance is created, so Localization.Get runs at that point. The keys STORY
	/// (0) and EVENT (1) match the two items that LoadTop loads.
	/// </summary>
	private readonly Dictionary<TopMenuInfo, string> topListText = new Dictionary<TopMenuInfo, string>
	{
		{TopMenuInfo.STORY, Localization.Get("SCENARIO_SELECTION_TYPE_STORY")},
		{TopMenuInfo.EVENT, Localization.Get("SCENARIO_SELECTION_TYPE_EVENT")}
	};

	private EpisodePlayer episodePlayer;

	// どんな方法でも戻れないようにするロック
	private bool backKeyLock;
	/// <summary>
	/// Write-only. While true, BackAction refuses to go back and the view's touch events are off.
	/// It is set true when a drama starts and false after playback ends or the download fails.
	/// </summary>
	public bool AllEventLock{
		set{
			backKeyLock = value;
			view.TouchEvent = ! value;
		}
	}

	/// <summary>
	/// Passed to MoveRelative after each load and reset to zero in every onLoadedItem. A saved
	/// position is therefore applied only to the load that follows a pop or the end of a drama.
	/// </summary>
	private Vector3 scrollPos;
	/// <summary>
	/// Forward moves push the (screen, scroll position) that is being left. Moves into and out of a
	/// drama pass pushStack false, so they never add entries.
	/// </summary>
	private Stack<Tuple<Scenario.DispType, Vector3>> dispStack = new Stack<Tuple<Scenario.DispType, Vector3>>();

	public void Setup(ScenarioView view, ScenarioDatamodel datamodel)
	{
		this.view = view;
		this.datamodel = datamodel;
		backKeyLock = false;
		currentDispType = Scenario.DispType.TOP;
		LoadTop();
	}

	// Trueが帰ってきたらBackAction()から外に投げる
	public bool BackAction()
	{
		// While locked, false tells the caller to stay on this screen, and no sound plays.
		if (backKeyLock)
		{
			return false;
		}

		SeManager.PlaySE ( SECommonDef.BUTTON_OK, false );

		// The screen is re-entered without pushing, so the stack shrinks by one for each back
		// press. When the stack is empty, true lets the caller leave the menu.
		if (dispStack.Count > 0)
		{
			Tuple<Scenario.DispType, Vector3> temp = dispStack.Pop ();
			scrollPos = temp.Item2;
			ChangeDispType (temp.Item1, false);
			return false;
		}
		else
		{
			return true;
		}
	}

	private void ChangeDispType(Scenario.DispType type, bool pushStack = true)
	{
		if (pushStack)
		{
			// Records the live scroll position of the screen being left, so a later pop can
			// restore it.
			dispStack.Push (new Tuple<Scenario.DispType, Vector3> (currentDispType, view.ScrollPanel.GetScrollPosi ()));
		}
		// EpisodeEnd returns to beforeDispType. When entering SHOW_DRAMA this holds STORY_QUEST or
		// EVENT_QUEST.
		beforeDispType = currentDispType;
		currentDispType = type;
		
		// Each case fades the center OUT and runs the matching Load method as the completion
		// callback. SHOW_DRAMA also locks all input before the fade.
		switch(currentDispType)
		{
		case Scenario.DispType.TOP:
			view.CenterMove(ScenarioView.CenterMoveType.OUT, LoadTop);
			break;
		case Scenario.DispType.STORY_CHAPTER:
			view.CenterMove(ScenarioView.CenterMoveType.OUT, LoadStoryChapter);
			break;
		case Scenario.DispType.STORY_EPISODE:
			view.CenterMove(ScenarioView.CenterMoveType.OUT, LoadEpisode);
			break;
		case Scenario.DispType.STORY_QUEST:
			view.CenterMove(ScenarioView.CenterMoveType.OUT, LoadQuest);
			break;
		case Scenario.DispType.EVENT_CHAPTER:
			view.CenterMove(ScenarioView.CenterMoveType.OUT, LoadEventStory);
			break;
		case Scenario.DispType.EVENT_QUEST:
			view.CenterMove (ScenarioView.CenterMoveType.OUT, LoadEventQuest);
			break;
		case Scenario.DispType.SHOW_DRAMA:
			AllEventLock = true;
			view.CenterMove(ScenarioView.CenterMoveType.OUT, ShowDramaStart);
			break;
		}
	}

	//Option系
	private void LoadTop()
	{
		view.ScrollPanel.onLoadedItem = () => {
			view.CenterMove(ScenarioView.CenterMoveType.IN, null);
			view.Title = Localization.Get("SCENARIO_SELECTION_SUBTITLE_TYPE_SELECTION");
			view.ShowLongPressIcon = false;
			scrollPos = Vector3.zero;
		};

		view.ScrollPanel.ReplaceDelegate =
			(pref, next, go) => {

			ScenarioContainer sc = go.GetComponent<ScenarioContainer>();
			
			// next is the item index and is cast straight to TopMenuInfo, so item 0 is STORY and
			// item 1 is EVENT.
			sc.Setup(topListText[(TopMenuInfo)next], next);
			sc.onClicked = (universalNum) => {
				switch((TopMenuInfo)universalNum)
				{
				case TopMenuInfo.STORY:
					Heaven.ToolLog.SetLogAction(Heaven.ToolLog.EventId.SELECT_EPISODE_MAIN_STORY);
					ChangeDispType (Scenario.DispType.STORY_CHAPTER);
					break;
				case TopMenuInfo.EVENT:
					Heaven.ToolLog.SetLogAction(Heaven.ToolLog.EventId.SELECT_EPISODE_SIDE_STORY);
					ChangeDispType (Scenario.DispType.EVENT_CHAPTER);
					break;
				}
			};
		};
		view.ScrollPanel.ClearItem ();
		view.ScrollPanel.StartLoad (2);
		view.ScrollPanel.MoveRelative (scrollPos);
		
	}

	private void LoadStoryChapter()
	{
		selectedChapterIndex = 0;

		view.ScrollPanel.onLoadedItem = () => {
			view.CenterMove(ScenarioView.CenterMoveType.IN, null);
			view.Title = Localization.Get("SCENARIO_SELECTION_SUBTITLE_VOLUME_SELECTION");  
			view.ShowLongPressIcon = false;
			scrollPos = Vector3.zero;
		};
		
		view.ScrollPanel.ReplaceDelegate =
			(pref, next, go) => {

			ScenarioContainer sc = go.GetComponent<ScenarioContainer>();

			// Items are indexed from 0 but volumes are numbered from 1. For next=0 the label shows
			// volume 1, and 1 is passed as universalNum, which becomes selectedChapterIndex.
			sc.Setup(string.Format(Localization.Get("SCENARIO_SELECTION_TXT_VOLUME_FORMAT"), next + 1, datamodel.GetStoryChapterName(next + 1)), next + 1);

			sc.onClicked = (universalNum) => {
				Heaven.ToolLog.SetLogAction(Heaven.ToolLog.EventId.SELECT_EPISODE_MAIN_STORY_VOLUME);
				selectedChapterIndex = universalNum;
				ChangeDispType(Scenario.DispType.STORY_EPISODE);
			};
		};
		view.ScrollPanel.ClearItem ();
		view.ScrollPanel.StartLoad (datamodel.StoryChapterNum);
		view.ScrollPanel.MoveRelative (scrollPos);
		
	}

	private void LoadEpisode()
	{
		selectedEpisodeIndex = 0;
		
		view.ScrollPanel.onLoadedItem = () => {
			view.CenterMove(ScenarioView.CenterMoveType.IN, null);
			view.Title = Localization.Get("SCENARIO_SELECTION_SUBTITLE_CHAPTER_SELECTION");
			view.ShowLongPressIcon = false;
			scrollPos = Vector3.zero;
		};

		view.ScrollPanel.ReplaceDelegate = (pref, next, go) => {

			string title = string.Empty;
			int showIndex = next;

			// Volume 1 numbers its chapters from 0, so index and number are the same and item 0
			// uses the ZERO format with no number. Other volumes shift up by one: in volume 2,
			// next=0 gives showIndex 1.
			if(selectedChapterIndex == 1)
			{
				if(next > 0)
				{
					title = string.Format(Localization.Get("SCENARIO_SELECTION_TXT_CHAPTER_FORMAT"), showIndex, datamodel.GetStoryEpisodeName(selectedChapterIndex, showIndex));
				}
				else
				{
					title = string.Format(Localization.Get("SCENARIO_SELECTION_TXT_CHAPTER_ZERO"), datamodel.GetStoryEpisodeName(selectedChapterIndex, showIndex));
				}
			}
			else
			{
				showIndex ++ ;
				title = string.Format(Localization.Get("SCENARIO_SELECTION_TXT_CHAPTER_FORMAT"), showIndex, datamodel.GetStoryEpisodeName(selectedChapterIndex, showIndex));
			}
			
			ScenarioContainer sc = go.GetComponent<ScenarioContainer>();
			sc.Setup(title, showIndex);

			sc.onClicked = (universalNum) => {
				Heaven.ToolLog.SetLogAction(Heaven.ToolLog.EventId.SELECT_EPISODE_MAIN_STORY_CHAPTER);
				selectedEpisodeIndex = universalNum;
				ChangeDispType(Scenario.DispType.STORY_QUEST);
			};
		};
		view.ScrollPanel.ClearItem ();
		// Row count comes from the volume chosen on the previous screen.
		view.ScrollPanel.StartLoad (datamodel.GetStoryEpisodeNum(selectedChapterIndex));
		view.ScrollPanel.MoveRelative (scrollPos);
		
	}

	private void LoadQuest()
	{
		selectedQuestID = 0;
		
		view.ScrollPanel.onLoadedItem = () => {
			view.CenterMove(ScenarioView.CenterMoveType.IN, null);
			view.Title = Localization.Get("SCENARIO_SELECTION_SUBTITLE_EPISODE_SELECTION");
			view.ShowLongPressIcon = false;
			scrollPos = Vector3.zero;
		};

		view.ScrollPanel.ReplaceDelegate = (pref, next, go) => {
			
			ScenarioContainer sc = go.GetComponent<ScenarioContainer>();

			// Quest numbers start at 1. For next=2, quest 3 is named and 3 is later passed to
			// GetStoryQuestID.
			sc.Setup(datamodel.GetStoryQuestName(selectedChapterIndex, selectedEpisodeIndex, next + 1), next + 1, true);
			
			sc.onClicked = (universalNum) => {
				Heaven.ToolLog.SetLogAction(Heaven.ToolLog.EventId.SELECT_EPISODE_MAIN_STORY_EPISODE);
				selectedQuestID = datamodel.GetStoryQuestID(selectedChapterIndex, selectedEpisodeIndex, universalNum);
				// No push here; returning from the drama goes through beforeDispType instead.
				ChangeDispType(Scenario.DispType.SHOW_DRAMA, false);
			};
		};		
		view.ScrollPanel.ClearItem ();
		view.ScrollPanel.StartLoad (datamodel.GetStoryQuestNum(selectedChapterIndex, selectedEpisodeIndex));
		view.ScrollPanel.MoveRelative (scrollPos);
	}

	private void LoadEventStory()
	{
		selectedEpisodeIndex = 0;

		view.ScrollPanel.onLoadedItem = () => {
			view.CenterMove(ScenarioView.CenterMoveType.IN, null);
			view.Title = Localization.Get("SCENARIO_SELECTION_SUBTITLE_EVENT_SELECTION");   
			view.ShowLongPressIcon = true;
			scrollPos = Vector3.zero;
		};

		view.ScrollPanel.ReplaceDelegate = (pref, next, go) => {
			
			ScenarioContainer sc = go.GetComponent<ScenarioContainer>();

			// universalNum here is the event group ID, not the row index. That ID ends up in
			// selectedEpisodeIndex and is passed to the event-quest lookups.
			sc.Setup(datamodel.GetEventStoryName(next), datamodel.GetEventGroupID(next), false, datamodel.GetEventStorySubTitle(next) );
			
			sc.onClicked = (universalNum) => {
				Heaven.ToolLog.SetLogAction(Heaven.ToolLog.EventId.SELECT_EPISODE_SIDE_STORY_VOLUME);
				selectedEpisodeIndex = universalNum;
				ChangeDispType(Scenario.DispType.EVENT_QUEST);
			};
			
			// A long press opens the detail window for the captured row index next. This is the
			// only screen that shows the long-press icon.
			sc.onPressed = (universalNum) =>
			{
				ScenarioEventTitleWin.Open(datamodel.GetEventStorySubTitleDetail(next));
			};
		};
		view.ScrollPanel.ClearItem ();
		view.ScrollPanel.StartLoad (datamodel.EventStoryNum);
		view.ScrollPanel.MoveRelative (scrollPos);
	}
	
	private void LoadEventQuest()
	{
		selectedQuestID = 0;
		
		view.ScrollPanel.onLoadedItem = () => {
			view.CenterMove(ScenarioView.CenterMoveType.IN, null);
			view.Title = Localization.Get("SCENARIO_SELECTION_SUBTITLE_EPISODE_SELECTION");
			view.ShowLongPressIcon = false;
			scrollPos = Vector3.zero;
		};

		view.ScrollPanel.ReplaceDelegate = (pref, next, go) => {
			
			ScenarioContainer sc = go.GetComponent<ScenarioContainer>();
			
			// Unlike story quests, event quests are numbered from 0 and the row index is passed
			// unchanged.
			sc.Setup(datamodel.GetEventQuestName(selectedEpisodeIndex, next), next, true);
			
			sc.onClicked = (universalNum) => {
				Heaven.ToolLog.SetLogAction(Heaven.ToolLog.EventId.SELECT_EPISODE_SIDE_STORY_CHAPTER);
				selectedQuestID = datamodel.GetEventQuestID(selectedEpisodeIndex, universalNum);
				ChangeDispType(Scenario.DispType.SHOW_DRAMA, false);
			};
		};
		view.ScrollPanel.ClearItem ();
		view.ScrollPanel.StartLoad (datamodel.GetEventQuestNum(selectedEpisodeIndex));
		view.ScrollPanel.MoveRelative (scrollPos);
	}

	//Drama系
	private void ShowDramaStart()
	{
		// Downloads the dramas for selectedQuestID. DownLoadedDrama handles the result, and the
		// input lock set in ChangeDispType stays on until it finishes.
		Heaven.ToolLog.SetLogAction(Heaven.ToolLog.EventId.SELECT_EPISODE_VIEW_MESSAGE);
		//ドラマ用のスクリプトを取得してパラメータを渡して再生
		datamodel.DownLoadDrama (selectedQuestID, DownLoadedDrama);
	}

	private void DownLoadedDrama(bool success, SSvDramaBaseData[] dramas)
	{
		if (success)
		{
			// Saved so the quest list reopens at the same place after playback.
			scrollPos = view.ScrollPanel.GetScrollPosi ();
			
			GameObject obj = UIManager.InstantiatePanel(EpisodePlayerPrefabPath, "scenario_main");
			episodePlayer = obj.GetComponent<EpisodePlayer>();
			
			// Kept hidden until WaitEpisodeStart has faded the screen to black.
			obj.gameObject.SetActive(false);
			
			EpisodePlay(dramas, 0);
		}
		else
		{
			AllEventLock = false;
		}
	}

	private void EpisodePlay(SSvDramaBaseData[] dramas, int no)
	{
		// Dramas play one after another: the callback given to LoadDramaData calls back here with
		// the next index. With 2 dramas the calls go 0, 1, 2, and 2 ends playback. An empty array
		// or a missing player ends playback at once.
		if (episodePlayer != null && dramas.Length > 0)
		{
			if (no < dramas.Length)
			{
				StartCoroutine (WaitEpisodeStart (dramas, no));
			}
			else
			{
				EpisodeEnd ();
			}
		}
		else
		{
			EpisodeEnd();
		}
	}

	/// <summary>
	/// Fades in steps of 0.05 alpha per frame, about 20 frames to black. It then loads the drama,
	/// shows and starts the player, and fades back to clear.
	/// </summary>
	private IEnumerator WaitEpisodeStart(SSvDramaBaseData[] dramas, int no)
	{
		float fadeTime = 0f;
		Fade.SetColor (Color.clear);
		while (fadeTime < 1f)
		{
			fadeTime += 0.05f;
			Fade.SetColor (new Color(0.0f, 0.0f, 0.0f, fadeTime));
			yield return null;
		}
		
		Fade.SetColor (Color.black);
		
		// ++no runs when the callback fires and changes the captured no, so the callback asks for
		// the following drama.
		episodePlayer.LoadDramaData (dramas [no].story, () => EpisodePlay (dramas, ++ no));
		
		episodePlayer.gameObject.SetActive (true);
		episodePlayer.StartEpisode (true);

		while (fadeTime > 0f)
		{
			fadeTime -= 0.05f;
			Fade.SetColor (new Color(0.0f, 0.0f, 0.0f, fadeTime));
			yield return null;
		}

		Fade.SetColor (Color.clear);
	}

	/// <summary>
	/// Hides the player, unloads the drama data, destroys the player object and restarts the menu
	/// music. It then returns to the screen in beforeDispType and unlocks input.
	/// </summary>
	private void EpisodeEnd()
	{
		Heaven.ToolLog.SetLogAction(Heaven.ToolLog.EventId.FINISH_EPISODE_VIEW_MESSAGE);
		episodePlayer.gameObject.SetActive(false);
		
		datamodel.UnloadDrama ();

		Destroy (episodePlayer.gameObject);
		
		BgmManager.StartByType(BGMType.BGM_M01);

		// No push, so the back stack stays as it was before the drama. scrollPos, saved after the
		// download, places the quest list.
		ChangeDispType (beforeDispType, false);
		AllEventLock = false;
	}
}
