/*
 * Builds the data behind the scenario selection screen from a GameMenuAlbumSenarioResponse. The
 * constructor gathers quest base data (tutorial quests first, then the response's story IDs) and
 * splits it into chapter, episode and quest lists keyed by cat1, cat2 and cat3. It also groups
 * event scenarios by group, giving each one a position within its group. The public getters search
 * those lists by index or group ID. DownLoadDrama requests a quest's drama data, sorts it, parses
 * the assets its stories need and downloads them before calling back. UnloadDrama releases the
 * voices and assets of the last download.
 */
using System.Linq;
using System.Collections.Generic;
using Heaven;


/// <summary>
/// イベントシナリオ選択用500501(GMMGAL)のデータ構体
/// </summary>
public class ScenarioDatamodel : ConnectBase
{
    #region フィールド
    /// <summary>
    /// Created in DownloadDaramaStart and released in UnloadDrama. Each download replaces the
    /// reference.
    /// </summary>
    private CommonAssetManager assetManager;//ダウンロード管理クラス
    /// <summary>
    /// Collects the asset and voice-character lists parsed from the downloaded drama stories.
    /// UnloadDrama reads its VoiceCharaList.
    /// </summary>
    private EpisodeAssetInfo episodeInfo;

    //各イベントの全クエストのベースデータ
    //ストーリー用
    private List<SSvQuestBaseData> storyAllQuestBases = new List<SSvQuestBaseData>();
    //イベント用
    private List<SSvQuestScenarioBaseData> eventAllScenarioBases = new List<SSvQuestScenarioBaseData>();

    //ストーリー用情報クラス
    private List<ChapterInfo> storyChapterInfos = new List<ChapterInfo>();
    /// <summary>
    /// One entry per distinct (cat1, cat2) pair, added in order of first appearance within each
    /// chapter.
    /// </summary>
    private List<EpisodeInfo> storyEpisodeInfos = new List<EpisodeInfo>();
    /// <summary>
    /// One entry per element of storyAllQuestBases, grouped by chapter and then by episode.
    /// </summary>
    private List<QuestInfo> storyQuestInfos = new List<QuestInfo>();
    //イベント用情報クラス
    private List<EventGroupInfo> eventStoryInfos = new List<EventGroupInfo>();
    /// <summary>
    /// One entry per event scenario. QuestIndex is the scenario's 0-based position inside its
    /// group.
    /// </summary>
    private List<EventQuestInfo> eventQuestInfos = new List<EventQuestInfo>();

    //データディレクトリ辞書
    private Dictionary<int, string> eventDataDir = new Dictionary<int, string>();
    #endregion

    #region コンストラクタ
    public ScenarioDatamodel(GameMenuAlbumSenarioResponse res)
    {
        #region ストーリー系の設定

        //総合クエストベースデータリストからthis.storyQuestBaseに格納
        //チュートリアルクエストを最初に格納
        foreach (var tutQuest in Tutorial.TutorialManager.GetSotryQuestIDList())
        {
            // Tutorial quests go in before the response's story quests, so their chapters come
            // first in storyChapterInfos.
            var qBaseData = DataContext.GetQuestBaseData(tutQuest, false);
            storyAllQuestBases.Add(qBaseData);
        }
        //ストーリー系クエストを格納
        foreach (var storyQuestID in res.st)
        {
            var qBaseData = DataContext.GetQuestBaseData(storyQuestID, false);
            storyAllQuestBases.Add(qBaseData);
        }
       
        //this.storyQuestBaseのcat1のみで重複しないように新リスト作成
        var _overLapCheck = new HashSet<int>();
        // HashSet.Add returns false for a cat1 it has already seen, so each chapter is handled
        // once, in order of first appearance. For example, cat1 values 2, 1, 2 give chapters 2
        // then 1.
        foreach (var qBaseData in storyAllQuestBases)//foreachのリストは重複起こってる
        {
            //　操作中にコレクションを変更することはできない
            if (_overLapCheck.Add(qBaseData.cat1))
            {
                //1章情報を入れる
                this.storyChapterInfos.Add(new ChapterInfo(qBaseData));

                //1章の話を格納
                var _overLapCheck_cat1 = new HashSet<int>();
                // Collects every entry of this chapter, including entries further down the list,
                // so a chapter's episodes and quests end up together even when its quests are
                // interleaved with other chapters.
                var cat1InStoryQuestBases = this.storyAllQuestBases.FindAll(t => t.cat1 == qBaseData.cat1);
                foreach (var cat1BaseData in cat1InStoryQuestBases)
                {
                    // Same first-seen filtering for cat2 within the chapter, so each episode is
                    // created once.
                    if (_overLapCheck_cat1.Add(cat1BaseData.cat2))
                    {
                        //ストーリー情報を入れる
                        this.storyEpisodeInfos.Add(new EpisodeInfo(cat1BaseData));

                        //ストーリーのクエスト格納
                        var cat2InStoryQuestBases = cat1InStoryQuestBases.FindAll(t => t.cat2 == cat1BaseData.cat2);
                        foreach (var cat2StoryQuestBase in cat2InStoryQuestBases)
                        {
                            // Each matching base entry becomes one QuestInfo, so a quest listed
                            // twice yields two identical entries. The getters' Find then returns
                            // the first.
                            this.storyQuestInfos.Add(new QuestInfo(cat2StoryQuestBase));
                        }
                    }
                }//this.storyEpisode&Quest格納
            }
        }//this.storyCapter格納
        #endregion


        #region イベント系の設定
        //総合クエストベースデータリストからthis.eventAllScenarioBasesに格納
        foreach (var evScenario in res.ev)//別スクリプトで格納したデータディレクトリを登録        
        {//                              ↓　　//イベントシナリオIDから呼び出し
            var sBaseData = DataContext.GetScenarioBaseData(evScenario.id, false);
            this.eventAllScenarioBases.Add(sBaseData);
            // Dictionary.Add throws if two ev entries share an id.
            this.eventDataDir.Add(evScenario.id, evScenario.name);
           
        }
        
        //this.eventQuestBasesのgroupで重複しないように新リスト作成
        var evCheck = new HashSet<int>();
        foreach (var sBaseData in this.eventAllScenarioBases)
        {
            // Only the first scenario seen for each group creates the group entry, and that
            // scenario's name becomes the group's display name.
            if (evCheck.Add(sBaseData.group))
            {
                //イベント情報
                this.eventStoryInfos.Add(new EventGroupInfo(sBaseData, this.eventDataDir[sBaseData.id]));
                
                //シナリオ格納
                var EvSeqNo = 0;
                // For each group, EvSeqNo counts up from 0 in list order: a group with three
                // scenarios gets QuestIndex 0, 1, 2.
                var eventScenarioInGroup = this.eventAllScenarioBases.FindAll(t => t.group == sBaseData.group);
                foreach (var evScenarioInGroup in eventScenarioInGroup)
                {
                    // The stored QuestIndex is the in-group position used by GetEventQuestName and
                    // GetEventQuestID, not the scenario's seq field.
                    this.eventQuestInfos.Add(new EventQuestInfo(evScenarioInGroup, this.eventDataDir[evScenarioInGroup.id], EvSeqNo));
                    EvSeqNo++;
                }
            }
        }//this.eventScenario&Quest格納
        #endregion
    }
    #endregion

    #region Publicメソッド

    //総数の確認
    public int StoryChapterNum { get { return this.storyChapterInfos.Count; } }
    public int EventStoryNum { get { return this.eventStoryInfos.Count; } }

    //ストーリーの要素確認メソッド
    public string GetStoryChapterName(int chapterIndex)
    {
        // Returns an empty string when no chapter has this index.
        var target = this.storyChapterInfos.Find(t => t.ChapterIndex == chapterIndex);
        if (target == null) { return string.Empty; }
        return target.ChapterName;
    }

    public string GetStoryEpisodeName(int chapterIndex, int episodeIndex)
    {
        // The non-short-circuit & gives the same result as && here, since both operands are plain
        // field comparisons.
        var target = this.storyEpisodeInfos.Find(t => t.ChapterIndex == chapterIndex & t.EpisodeIndex == episodeIndex);
        if (target == null) { return string.Empty; }
        return target.EpisodeName;
    }

    public int GetStoryEpisodeNum(int chapterIndex)
    {
        var targets = this.storyEpisodeInfos.FindAll(t => t.ChapterIndex == chapterIndex);
        if (targets == null) { return 0; }
        return targets.Count;
    }

    public string GetStoryQuestName(int chapterIndex, int episodeIndex, int questIndex)
    {
        var target = this.storyQuestInfos.Find(t => t.ChapterIndex == chapterIndex & t.EpisodeIndex == episodeIndex & t.QuestIndex == questIndex);
        if (target == null) { return string.Empty; }
        return target.QuestName;
    }

    public int GetStoryQuestID(int chapterIndex, int episodeIndex, int questIndex)
    {
        // 0 is returned when no quest matches, so callers can treat 0 as "no quest".
        var target = this.storyQuestInfos.Find(t => t.ChapterIndex == chapterIndex & t.EpisodeIndex == episodeIndex & t.QuestIndex == questIndex);
        if (target == null) { return 0; }
        return target.QuestID;
    }

    public int GetStoryQuestNum(int chapterIndex, int episodeIndex)
    {
        var targets = this.storyQuestInfos.FindAll(t => t.ChapterIndex == chapterIndex & t.EpisodeIndex == episodeIndex);
        if (targets == null) { return 0; }
        return targets.Count;
    }

    //イベントの要素確認メソッド

    public string GetEventStoryName(int index)
    {
        // The index is a position in eventStoryInfos, from 0 to EventStoryNum - 1. An out-of-range
        // index throws ArgumentOutOfRangeException.
        return this.eventStoryInfos[index].EventStoryName;
    }

    public string GetEventStorySubTitle(int index)
    {
        return this.eventStoryInfos[index].EventTitleName;
    }
    public string GetEventStorySubTitleDetail(int index)
    {
        return this.eventStoryInfos[index].EventDetail;
    }
    /// <summary>
    /// Turns a list position into the group ID that the event quest getters expect.
    /// </summary>
    public int GetEventGroupID(int index)
    {
        return this.eventStoryInfos[index].GroupID;
    }

    public int GetEventQuestNum(int groupID)
    {
        var targets = this.eventQuestInfos.FindAll(t => t.GroupID == groupID);
        if (targets == null) { return 0; }
        return targets.Count;
    }

    public string GetEventQuestName(int groupID, int index)
    {
        // The index is the in-group position assigned in the constructor.
        var target = this.eventQuestInfos.Find(t => t.GroupID == groupID & t.QuestIndex == index);
        if (target == null) { return string.Empty; }
        return target.QuestName;
    }
    public int GetEventQuestID(int groupID, int index)
    {
        var target = this.eventQuestInfos.Find(t => t.GroupID == groupID & t.QuestIndex == index);
        if (target == null) { return 0; }
        return target.QuestID;
    }


    //ダウンロードを開始
    public void DownLoadDrama(int questID, System.Action<bool, SSvDramaBaseData[]> onFinished)
    {
        //ドラマデータをリクエスト
        GetDramaData(questID, (bool success, SSvDramaBaseData[] dramas) =>
        {
            //データの取得に成功したら
            if (success)
            {
                // On success, the caller is notified only after the asset download finishes.
                DownloadDaramaStart(dramas, () =>
                {
                    if (onFinished != null)
                    {
                        onFinished(success, dramas);
                    }
                });
            }
            else
            {
                if (onFinished != null)
                {
                    // On failure the caller is notified at once. The array is empty, because
                    // GetDramaData fills it only on success.
                    onFinished(success, dramas);
                }
            }
        });
    }

    //アンロードを実行
    public void UnloadDrama()
    {
        if (this.episodeInfo != null)
        {
            // Unloads story voices for each character listed by the last parsed episode.
            foreach (var charaID in this.episodeInfo.VoiceCharaList)
			{
				VoiceManager.UnloadStoryVoice(charaID);
			}
        }
        
        
        if (this.assetManager != null)
        {
            this.assetManager.Unload();
        }
        
        // Runs after the asset manager releases its assets, so those assets count as unused and
        // can be freed.
        UnityEngine.Resources.UnloadUnusedAssets();
    }
	#endregion

	#region Private実体メソッド
    //ダウンロード開始＆待機処理クラス
    private void DownloadDaramaStart(SSvDramaBaseData[] dramas, System.Action onFinish)
    {
        //エピソードのアセットをダウンロード
		this.episodeInfo = new EpisodeAssetInfo();
		// Stories are parsed in the order GetDramaData produced: timing 0 first, then timing 1,
		// each by descending id.
		foreach (var drama in dramas)
		{
			this.episodeInfo.IncrimentalParse(drama.story);
		}
		this.assetManager = new CommonAssetManager(this.episodeInfo.AssetList, true);
		

		//ダウンロード開始
		SystemFunction.ShowIndicator(true);
		// The indicator stays visible from before the download until after onFinish has run in the
		// completion callback.
		this.assetManager.DownloadStart(() =>
		{
            if (onFinish != null) { onFinish(); }
			SystemFunction.ShowIndicator(false);
		});
    }

    //DramaBaseDataを取得する処理
    private void GetDramaData(int questID, System.Action<bool, SSvDramaBaseData[]> onFinished)
    {
        Request(GameMenuAlbumSenarioPlayRequest.Create(questID), (success, response) =>
            {
                // Stays empty when the request fails, so the callback then gets an empty array.
                var dramas = new List<SSvDramaBaseData>();
                if (success)
                {
                    var res = response as GameMenuAlbumSenarioPlayResponse;

                    var drama0List = new List<SSvDramaBaseData>();
                    var drama1List = new List<SSvDramaBaseData>();
                    foreach (var d in res.drama)
                    {
                        // Dramas whose timing is neither 0 nor 1 are dropped.
                        if (d.timing == 0)
                        {
                            drama0List.Add(d);
                        }
                        else if (d.timing == 1)
                        {
                            drama1List.Add(d);
                        }
                    }

                    
                    // b.id - a.id sorts by descending id: ids 3, 7, 5 become 7, 5, 3.
                    drama0List.Sort((a, b) => {
						return b.id - a.id;
					});
					drama1List.Sort((a, b) => {
						return b.id - a.id;
					});
					dramas.AddRange(drama0List);
					dramas.AddRange(drama1List);
                    
                }

                if (onFinished != null)
                {
                    onFinished(success, dramas.ToArray());
                }
            }, true);//もう一段階必要かもしれないので有効化させる
    }
	#endregion

    #region Privateクラス
    public class ChapterInfo
    {
        public ChapterInfo(SSvQuestBaseData qBaseData)
        {
            this.ChapterIndex = qBaseData.cat1;
            // The chapter name comes from the category data for cat1.
            this.ChapterName = DataContext.GetQuestCatBaseData(qBaseData.cat1);
        }
        public int ChapterIndex { get; private set; }
        public string ChapterName { get; private set; }
    }
    public class EpisodeInfo : ChapterInfo
    {
        public EpisodeInfo(SSvQuestBaseData qBaseData) : base(qBaseData)
        {
            this.EpisodeIndex = qBaseData.cat2;
            // The episode name comes from the story data referenced by story_id.
            this.EpisodeName = DataContext.GetQuestStoryBaseData(qBaseData.story_id).name;
        }
        public int EpisodeIndex { get; private set; }
        public string EpisodeName { get; private set; }
    }

    public class QuestInfo : EpisodeInfo
    {
        public QuestInfo(SSvQuestBaseData qBaseData) : base(qBaseData)
        {
            this.QuestIndex = qBaseData.cat3;
            // The display name is the localized format filled with cat3.
            this.QuestName = string.Format(Localization.Get("SCENARIO_SELECTION_TXT_QUEST_FORMAT"), this.QuestIndex);
            this.QuestID = qBaseData.id;
        }
        public int QuestIndex { get; private set; }
        public string QuestName { get; private set; }
        public int QuestID { get; private set; }
    }

    public class EventGroupInfo
    {
        public EventGroupInfo(SSvQuestScenarioBaseData sBaseData, string groupName)
        {
            this.GroupID = sBaseData.group;
            this.EventDetail = sBaseData.product;
            // The title shows commas as slashes. EventDetail keeps the raw text, which
            // ScenarioEventTitleWin splits into paragraphs at the commas.
            this.EventTitleName = sBaseData.product.Replace(",", "/");
            this.EventStoryName = groupName;
        }
        public int GroupID { get; private set; }
        public int EventIndex { get; private set; }
        public string EventStoryName { get; private set; }
        public string EventTitleName { get; private set; }
        public string EventDetail { get; private set; }
    }

    public class EventQuestInfo : EventGroupInfo
    {
        public EventQuestInfo(SSvQuestScenarioBaseData sBaseData, string groupName, int index) : base(sBaseData, groupName)
        {
            this.QuestIndex = index;
			// The displayed number comes from seq, while QuestIndex holds the in-group position
			// used for lookups.
			this.QuestName = string.Format(Localization.Get("SCENARIO_SELECTION_TXT_QUEST_FORMAT"), sBaseData.seq);
			this.QuestID = sBaseData.id;
        }
        public int QuestIndex { get; private set; }
        public int QuestID { get; private set; }
        public string QuestName{ get; private set; }
    }
	#endregion
}
