/*
 * Holds the quest-selection state built from one quest-list server response, and answers chapter,
 * episode and quest lookups for it. The constructor copies user, stamina, count and list data,
 * then calls CreateAllData. CreateAllData joins the server quest list with master quest data and
 * campaigns. Its InitInfo step groups the result into per-type chapter, episode and quest lists,
 * which every Get method reads. Calls that change the quest list (AddQuestList,
 * QuestPop/QuestPush, SaveQuestPush/SaveQuestPop) rebuild everything by running CreateAllData
 * again. Raid boss and event fields are kept separately and refreshed by UpdateEventData and the
 * raid methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tutorial;
using UnityEngine;

public class MissionSelectionDatamodel
{
	/// <summary>
	/// Position of the newest reached quest in one category: chapter (cat1), episode (cat2), index
	/// within the episode (cat3) and quest id. A questID of -1 means no quest has been recorded
	/// yet.
	/// </summary>
	public class LatestQuest
	{
		public int chapterID = 1;

		public int episodeID = -1;

		public int questIndex = 1;

		public int questID = -1;
	}

	/// <summary>
	/// Static, so it is shared by every instance. SaveQuestPush merges its entries into the current
	/// quest list and then empties it.
	/// </summary>
	public static List<SSvQuestList> SaveQuestList = new List<SSvQuestList>();

	public MissionSelectionDatamodel.LatestQuest latestStoryInfo = new MissionSelectionDatamodel.LatestQuest();

	public MissionSelectionDatamodel.LatestQuest latestChallengeInfo = new MissionSelectionDatamodel.LatestQuest();

	private SSvUserStamina userStamina;

	private SSvQuestList[] questList;

	private SSvCampaignList[] campaignList;

	private SSvCampaignApList[] campaignApList;

	/// <summary>
	/// Flat list of every quest shown, from both server and master data. CreateAllData rebuilds it,
	/// and InitInfo sorts it and splits it into the three arrays below.
	/// </summary>
	private List<MissionDataInfo.MissionQuestData> _questInfo = new List<MissionDataInfo.MissionQuestData>();

	/// <summary>
	/// The three arrays below are indexed by quest type, so a type must be below 20. Each slot is
	/// allocated once in the constructor and only cleared and refilled after that.
	/// </summary>
	private List<MissionDataInfo.MissionChapterInfo>[] _chapterList = new List<MissionDataInfo.MissionChapterInfo>[20];

	private List<MissionDataInfo.MissionEpisodeInfo>[] _episodeInfo = new List<MissionDataInfo.MissionEpisodeInfo>[20];

	private List<MissionDataInfo.MissionQuestInfo>[] _regularQuestInfo = new List<MissionDataInfo.MissionQuestInfo>[20];

	/// <summary>
	/// Quests taken out of questList by QuestPop, kept so that QuestPush can put them back in
	/// reverse order.
	/// </summary>
	private Stack<SSvQuestList> questStack = new Stack<SSvQuestList>();

	/// <summary>
	/// Quests that SaveQuestPush added from SaveQuestList, so that SaveQuestPop can remove exactly
	/// those again.
	/// </summary>
	private Stack<SSvQuestList> saveQuestStack = new Stack<SSvQuestList>();

	private MissionDataInfo.EventData eventTouha = new MissionDataInfo.EventData();

	private MissionDataInfo.EventData eventRaid = new MissionDataInfo.EventData();

	private MissionDataInfo.EventData eventKourin = new MissionDataInfo.EventData();

	private MissionDataInfo.EventData eventDayOfWeek = new MissionDataInfo.EventData();

	/// <summary>
	/// Episodes of several quest types, joined in a fixed type order at the end of InitInfo. The
	/// event-tab methods index into this list.
	/// </summary>
	private List<MissionDataInfo.MissionEpisodeInfo> eventTabEpisodeList = new List<MissionDataInfo.MissionEpisodeInfo>();

	private List<SSvRaidBossInfo> raidBossList;

	private SSvRaidAttackInfo[] raidAttackInfo;

	/// <summary>
	/// Boss taken out by TmpRemoveRaidBoss, and removeIndex is where it stood. RestoreRaidBoss puts
	/// it back at that position.
	/// </summary>
	private SSvRaidBossInfo tmpRemove;

	/// <summary>
	/// Story quest ids that the server reported closed. CreateAllData never adds these as locked
	/// placeholder quests.
	/// </summary>
	private List<int> closeStoryQuestList = new List<int>();

	private int removeIndex = -1;

	private const int MAXIMUN_LOCKS_QUEST_NUM = 6;

	public long ServerTm
	{
		get;
		private set;
	}

	public int SaveQuestNum
	{
		get;
		set;
	}

	public bool StoryQuestAllClear
	{
		get;
		private set;
	}

	public bool ChallengeQuestAllClear
	{
		get;
		private set;
	}

	public int StoryNotificationNum
	{
		get;
		private set;
	}

	public int ChallengeNotificationNum
	{
		get;
		private set;
	}

	public int CharaNotificationNum
	{
		get;
		private set;
	}

	public int EventNotificationNum
	{
		get;
		private set;
	}

	public int YoubiNotificationNum
	{
		get;
		private set;
	}

	public int StoryQuestNum
	{
		get;
		set;
	}

	public int ChallengeQuestNum
	{
		get;
		set;
	}

	public int CharaQuestNum
	{
		get;
		set;
	}

	public int EventQuestNum
	{
		get;
		set;
	}

	public int YoubiQuestNum
	{
		get;
		set;
	}

	public MissionDataInfo.EventData EventTouha
	{
		get
		{
			return this.eventTouha;
		}
	}

	public MissionDataInfo.EventData EventRaid
	{
		get
		{
			return this.eventRaid;
		}
	}

	public MissionDataInfo.EventData EventKourin
	{
		get
		{
			return this.eventKourin;
		}
	}

	public MissionDataInfo.EventData EventDayOfWeek
	{
		get
		{
			return this.eventDayOfWeek;
		}
	}

	public int RaidCount
	{
		get
		{
			// Gives 0 rather than throwing when no boss list has been set.
			return (this.raidBossList != null) ? this.raidBossList.Count : 0;
		}
	}

	public SSvRaidBossInfo[] RaidBossList
	{
		get
		{
			// ToArray returns a new array, so callers cannot change the internal boss list through
			// this property.
			return (this.raidBossList != null) ? this.raidBossList.ToArray() : null;
		}
	}

	public bool IsRaidMainTerm
	{
		get;
		private set;
	}

	public bool IsShowReviewDialog
	{
		get;
		private set;
	}

	/// <summary>
	/// Call order matters here. UserInfo is set up before CreateAllData because InitInfo reads the
	/// user's rank from it. closeStoryQuestList is filled before CreateAllData because
	/// CreateAllData filters against it.
	/// </summary>
	public MissionSelectionDatamodel(GameQuestListResponse response)
	{
		// Allocates a list in every type slot, because CreateAllData and InitInfo clear these
		// lists and add to them without checking for null.
		for (int i = 0; i < 20; i++)
		{
			this._chapterList[i] = new List<MissionDataInfo.MissionChapterInfo>();
			this._episodeInfo[i] = new List<MissionDataInfo.MissionEpisodeInfo>();
			this._regularQuestInfo[i] = new List<MissionDataInfo.MissionQuestInfo>();
		}
		UserInfo.Inst.InitInfo(response.user, null);
		this.userStamina = new SSvUserStamina();
		this.userStamina.st = response.user.st;
		this.userStamina.st_max = response.user.st_max;
		this.userStamina.st_time = response.user.st_time;
		this.userStamina.st_time_max = response.user.st_time_max;
		this.StoryNotificationNum = response.s_cnt;
		this.ChallengeNotificationNum = response.clg_cnt;
		this.EventNotificationNum = response.e_cnt;
		this.YoubiNotificationNum = response.y_cnt;
		this.StoryQuestNum = response.s_num;
		this.ChallengeQuestNum = response.clg_num;
		this.CharaQuestNum = response.crc_num;
		this.EventQuestNum = response.e_num;
		this.YoubiQuestNum = response.y_num;
		this.questList = response.list;
		this.campaignList = response.c_list;
		this.campaignApList = response.ap_list;
		if (response.close_list != null)
		{
			this.closeStoryQuestList.AddRange(response.close_list);
		}
		this.CreateAllData();
		// The raid list starts empty rather than null, so the raid methods below can use it even
		// when the response has no raid_list.
		this.raidBossList = new List<SSvRaidBossInfo>();
		if (response.raid_list != null)
		{
			this.raidBossList.AddRange(response.raid_list);
		}
		this.UpdateEventData(response);
		this.IsShowReviewDialog = (response.review_flg != 0);
	}

	/// <summary>
	/// Refreshes the server time and the event structures. The day-of-week, touha and raid banners
	/// are chosen against that time. response.raid_info is dereferenced without a null check.
	/// </summary>
	public void UpdateEventData(GameQuestListResponse response)
	{
		this.ServerTm = response.server_tm;
		// The day-of-week banner is the one whose wk_start matches the Monday=0 to Sunday=6 index
		// that GetDayOfWeek gives for the server date. Its window covers that whole date, from
		// 00:00:00 to 23:59:59.
		DateTime today = TimeUtil.ServerTime2DateTime(this.ServerTm, true);
		this.eventDayOfWeek.banner = DataContext.GetBannerData(2, false).Find((SSvBannerBaseData a) => a.wk_start == this.GetDayOfWeek(today));
		this.eventDayOfWeek.startTime = new DateTime(today.Year, today.Month, today.Day, 0, 0, 0);
		this.eventDayOfWeek.endTime = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);
		this.eventTouha.type = MissionDataInfo.EventData.TYPE.TOUHA;
		this.eventTouha.rank = response.touha_rank;
		this.eventTouha.pt = response.touha_pt;
		this.eventTouha.nextpt = response.touha_pt_next;
		// The touha_st and touha_en values are multiplied by 1000 before conversion, in the same
		// way ServerTm is scaled for the banner comparisons below.
		this.eventTouha.startTime = TimeUtil.GetDateTime(response.touha_st * 1000L, true);
		this.eventTouha.endTime = TimeUtil.GetDateTime(response.touha_en * 1000L, true);
		this.eventTouha.feverItem = response.touha_item_cnt;
		this.eventTouha.feverEnergyAdd = response.touha_fever_add;
		this.eventTouha.feverTime = response.touha_fever_time;
		this.eventTouha.feverType = response.touha_fever_type;
		// Keeps the banners whose start to end window contains ServerTm * 1000. For example, with
		// ServerTm 1000 the value compared is 1000000. The first match is used. If none match, the
		// banner set by an earlier call stays in place.
		List<SSvBannerBaseData> list = DataContext.GetBannerData(3, false).FindAll((SSvBannerBaseData a) => a.start <= this.ServerTm * 1000L && this.ServerTm * 1000L <= a.end);
		if (list.Count > 0)
		{
			this.eventTouha.banner = list[0];
		}
		this.eventTouha.rewardType = response.touha_reward_type;
		this.eventTouha.rewardid = response.touha_reward_id;
		this.eventTouha.badge = response.touha_g_cnt;
		this.eventTouha.chip = response.touha_chip_cnt;
		this.eventTouha.enableChipTrader = (response.touha_chip_open > 0);
		this.eventRaid.type = MissionDataInfo.EventData.TYPE.RAID;
		this.eventRaid.rank = response.raid_info.raid_rank;
		this.eventRaid.pt = response.raid_info.raid_defeate_cnt;
		this.eventRaid.nextpt = response.raid_info.raid_defeate_next;
		this.eventRaid.startTime = TimeUtil.GetDateTime(response.raid_info.raid_st * 1000L, true);
		this.eventRaid.endTime = TimeUtil.GetDateTime(response.raid_info.raid_en * 1000L, true);
		// The raid event has no fever, so these fields are set to zero rather than kept from an
		// earlier call.
		this.eventRaid.feverItem = 0;
		this.eventRaid.feverEnergyAdd = 0;
		this.eventRaid.feverTime = 0L;
		List<SSvBannerBaseData> list2 = DataContext.GetBannerData(5, false).FindAll((SSvBannerBaseData a) => a.start <= this.ServerTm * 1000L && this.ServerTm * 1000L <= a.end);
		if (list2.Count > 0)
		{
			this.eventRaid.banner = list2[0];
		}
		this.eventRaid.rewardType = response.raid_info.raid_reward_type;
		this.eventRaid.rewardid = response.raid_info.raid_reward_id;
		this.eventRaid.badge = response.raid_info.raid_g_cnt;
		this.eventRaid.chip = response.raid_info.raid_chip_cnt;
		this.eventRaid.enableChipTrader = (response.raid_info.raid_chip_open > 0);
		this.raidAttackInfo = response.raid_info.atk_info;
		this.eventKourin.chip = response.kourin_chip_cnt;
		this.eventKourin.enableChipTrader = (response.kourin_chip_open > 0);
	}

	/// <summary>
	/// A smaller form of UpdateEventData that refreshes only the server time and the day-of-week
	/// event.
	/// </summary>
	public void UpdateYoubiData(GameQuestListResponse response)
	{
		this.ServerTm = response.server_tm;
		DateTime today = TimeUtil.ServerTime2DateTime(this.ServerTm, true);
		this.eventDayOfWeek.banner = DataContext.GetBannerData(2, false).Find((SSvBannerBaseData a) => a.wk_start == this.GetDayOfWeek(today));
		this.eventDayOfWeek.startTime = new DateTime(today.Year, today.Month, today.Day, 0, 0, 0);
		this.eventDayOfWeek.endTime = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);
	}

	/// <summary>
	/// Takes out the first boss with own &gt; 0 and smashed == 0, and remembers its index. Each
	/// call overwrites tmpRemove, and sets it to null when nothing matches, so each call should be
	/// paired with RestoreRaidBoss before calling again.
	/// </summary>
	public void TmpRemoveRaidBoss()
	{
		this.tmpRemove = this.raidBossList.Find((SSvRaidBossInfo a) => a.own > 0 && a.smashed == 0);
		if (this.tmpRemove != null)
		{
			this.removeIndex = this.raidBossList.IndexOf(this.tmpRemove);
			this.raidBossList.Remove(this.tmpRemove);
		}
	}

	/// <summary>
	/// First puts the temporarily removed boss back at its old index, then puts insert at the
	/// front. If both exist, the restored boss is returned. For example, with a removed boss at
	/// index 2 and an insert, the list gets the boss back at 2, then the insert at 0, which shifts
	/// the boss to 3.
	/// </summary>
	public SSvRaidBossInfo RestoreRaidBoss(SSvRaidBossInfo insert = null)
	{
		SSvRaidBossInfo result = null;
		if (this.tmpRemove != null)
		{
			result = this.tmpRemove;
			this.raidBossList.Insert(this.removeIndex, this.tmpRemove);
			this.tmpRemove = null;
		}
		if (insert != null)
		{
			if (result == null)
			{
				result = insert;
			}
			this.raidBossList.Insert(0, insert);
		}
		return result;
	}

	/// <summary>
	/// Merges extra quests and campaigns into the current data, then rebuilds everything through
	/// CreateAllData.
	/// </summary>
	public void AddQuestList(SSvQuestList[] questListAdd, SSvCampaignList[] addCampaign, SSvCampaignApList[] addCampaignAp)
	{
		List<SSvCampaignList> tmpCampaign = new List<SSvCampaignList>(this.campaignList);
		if (addCampaign != null && addCampaign.Length > 0)
		{
			Array.ForEach<SSvCampaignList>(addCampaign, delegate(SSvCampaignList item)
			{
				// A campaign counts as a duplicate only when cid, qtype, sid and ctype all match.
				// Any campaign that differs in one of these is appended.
				if (!tmpCampaign.Exists((SSvCampaignList tmp) => item.cid == tmp.cid && item.qtype == tmp.qtype && item.sid == tmp.sid && item.ctype == tmp.ctype))
				{
					tmpCampaign.Add(item);
				}
			});
		}
		List<SSvCampaignApList> tmpCampaignAp = new List<SSvCampaignApList>(this.campaignApList);
		if (addCampaignAp != null && addCampaignAp.Length > 0)
		{
			Array.ForEach<SSvCampaignApList>(addCampaignAp, delegate(SSvCampaignApList item)
			{
				// AP campaigns are deduplicated by quest id only, so an existing entry wins over a
				// new one with the same qid.
				if (!tmpCampaignAp.Exists((SSvCampaignApList tmp) => item.qid == tmp.qid))
				{
					tmpCampaignAp.Add(item);
				}
			});
		}
		this.campaignList = tmpCampaign.ToArray();
		this.campaignApList = tmpCampaignAp.ToArray();
		List<SSvQuestList> list = new List<SSvQuestList>(this.questList);
		// Added quests are not checked against the quests already in the list. After appending,
		// the list is sorted by ascending qid.
		List<SSvQuestList> collection = new List<SSvQuestList>(questListAdd);
		list.AddRange(collection);
		list.Sort((SSvQuestList x, SSvQuestList y) => x.qid - y.qid);
		this.questList = list.ToArray();
		this.CreateAllData();
	}

	/// <summary>
	/// Rebuilds all derived lists from questList, campaignList and master quest data. It also
	/// recomputes the all-clear flags, the raid term flag and the latest story and challenge
	/// positions. The latest-position objects are not reset here, so their values carry over from
	/// earlier calls.
	/// </summary>
	public void CreateAllData()
	{
		// Both flags start as true. Only the master-data pass below can set them to false, when it
		// adds a not-yet-reached quest.
		this.StoryQuestAllClear = (this.ChallengeQuestAllClear = true);
		this.IsRaidMainTerm = false;
		this._questInfo.Clear();
		for (int i = 0; i < 20; i++)
		{
			this._chapterList[i].Clear();
			this._episodeInfo[i].Clear();
			this._regularQuestInfo[i].Clear();
		}
		foreach (SSvQuestList data in this.questList)
		{
			// The AP campaign for a quest the server listed is matched by its exact qid.
			SSvCampaignApList campaignAp = (this.campaignApList != null) ? Array.Find<SSvCampaignApList>(this.campaignApList, (SSvCampaignApList a) => a.qid == data.qid) : null;
			SSvQuestBaseData questBaseData = DataContext.GetQuestBaseData(data.qid, false);
			// Unit quest data is loaded only for character-type quests, and stays null for all
			// other types.
			SSvQuestUnitBaseData unitQuestBasedataQID = (questBaseData.type != GameDef.QUEST_TYPE_CHARACTER) ? null : DataContext.GetUnitQuestBasedataQID(data.qid, false);
			this._questInfo.Add(new MissionDataInfo.MissionQuestData(questBaseData, data, unitQuestBasedataQID, this.GetCampaignInfo(questBaseData), campaignAp));
			// Statuses 0, -1 and 2 count as reached. Every reached story or challenge quest
			// overwrites the latest position, so the last one in questList order wins.
			if (data.status == 0 || data.status == -1 || data.status == 2)
			{
				if (questBaseData.type == GameDef.QUEST_TYPE_STORY)
				{
					this.latestStoryInfo.chapterID = questBaseData.cat1;
					this.latestStoryInfo.episodeID = questBaseData.cat2;
					this.latestStoryInfo.questIndex = questBaseData.cat3;
					this.latestStoryInfo.questID = data.qid;
				}
				else if (questBaseData.type == GameDef.QUEST_TYPE_CHALLENGE)
				{
					this.latestChallengeInfo.chapterID = questBaseData.cat1;
					this.latestChallengeInfo.episodeID = questBaseData.cat2;
					this.latestChallengeInfo.questIndex = questBaseData.cat3;
					this.latestChallengeInfo.questID = data.qid;
				}
			}
			if (questBaseData.type == GameDef.QUEST_TYPE_RAID)
			{
				this.IsRaidMainTerm = true;
			}
		}
		// Second pass: adds master-data quests the server did not list, as entries with null
		// server data, so they can be shown locked. Tutorial quests and quests already in
		// _questInfo are skipped.
		foreach (SSvQuestBaseData quest in DataContext.quest)
		{
			if (!TutorialManager.IsTutorialQuest(quest.id))
			{
				if (!this._questInfo.Exists((MissionDataInfo.MissionQuestData t) => t.baseData.id == quest.id))
				{
					// For these unlisted quests the AP campaign is matched by type, chapter and
					// episode instead of by qid, because they have no server entry of their own.
					SSvCampaignApList campaignAp2 = (this.campaignApList != null) ? Array.Find<SSvCampaignApList>(this.campaignApList, (SSvCampaignApList t) => DataContext.GetQuestBaseData(t.qid, false).type == quest.type && DataContext.GetQuestBaseData(t.qid, false).cat1 == quest.cat1 && DataContext.GetQuestBaseData(t.qid, false).cat2 == quest.cat2) : null;
					// Story quests are added only in the latest story chapter, up to 6 episodes
					// past the latest one. For example, if the latest episode is 3, episodes 1 to
					// 9 of that chapter qualify. Closed quests are left out.
					if (quest.type == GameDef.QUEST_TYPE_STORY && quest.cat1 == this.latestStoryInfo.chapterID && quest.cat2 <= this.latestStoryInfo.episodeID + 6)
					{
						if (!this.closeStoryQuestList.Contains(quest.id))
						{
							this._questInfo.Add(new MissionDataInfo.MissionQuestData(quest, null, null, this.GetCampaignInfo(quest), campaignAp2));
							this.StoryQuestAllClear = false;
						}
					}
					else if (GameDef.QUEST_TYPE_CHALLENGE == quest.type)
					{
						// When no challenge quest has been reached, chapter 1, episodes 1 to 6 are
						// offered. Otherwise the same 6-episode window after the latest challenge
						// position is used. The all-clear flag is cleared for any unlisted
						// challenge quest, whether or not it falls in the window.
						if (this.latestChallengeInfo.questID == -1)
						{
							if (quest.cat1 == 1 && quest.cat2 <= 6)
							{
								this._questInfo.Add(new MissionDataInfo.MissionQuestData(quest, null, null, this.GetCampaignInfo(quest), campaignAp2));
							}
						}
						else if (quest.cat1 == this.latestChallengeInfo.chapterID && quest.cat2 <= this.latestChallengeInfo.episodeID + 6)
						{
							this._questInfo.Add(new MissionDataInfo.MissionQuestData(quest, null, null, this.GetCampaignInfo(quest), campaignAp2));
						}
						this.ChallengeQuestAllClear = false;
					}
					else if (quest.type == GameDef.QUEST_TYPE_TOUHA || quest.type == GameDef.QUEST_TYPE_RAID)
					{
						// Touha and raid quests from master data appear only if the server listed
						// some quest with the same chapter and episode.
						if (Array.Exists<SSvQuestList>(this.questList, (SSvQuestList t) => DataContext.GetQuestBaseData(t.qid, false).cat1 == quest.cat1 && DataContext.GetQuestBaseData(t.qid, false).cat2 == quest.cat2))
						{
							this._questInfo.Add(new MissionDataInfo.MissionQuestData(quest, null, null, this.GetCampaignInfo(quest), campaignAp2));
						}
					}
				}
			}
		}
		// Once the lists are built and no story or challenge quest is left unreached, the latest
		// chapter points to the last chapter built for that type index.
		this.InitInfo();
		if (this.StoryQuestAllClear)
		{
			this.latestStoryInfo.chapterID = this.GetLastChapterID(1);
		}
		if (this.ChallengeQuestAllClear)
		{
			this.latestChallengeInfo.chapterID = this.GetLastChapterID(2);
		}
	}

	/// <summary>
	/// Removes the quest with this qid from questList and stacks it for QuestPush, then rebuilds.
	/// An unknown qid changes nothing in the list, but the rebuild still runs.
	/// </summary>
	public void QuestPop(int qid)
	{
		List<SSvQuestList> list = new List<SSvQuestList>(this.questList);
		SSvQuestList ssvQuestList = list.Find((SSvQuestList t) => t.qid == qid);
		if (ssvQuestList != null)
		{
			list.Remove(ssvQuestList);
			this.questStack.Push(ssvQuestList);
		}
		this.questList = list.ToArray();
		this.CreateAllData();
	}

	/// <summary>
	/// Puts back the most recently popped quest and returns true. It returns false when the stack
	/// is empty. The quest is appended at the end without sorting, and it is not added again if a
	/// quest with that qid is already present.
	/// </summary>
	public bool QuestPush()
	{
		if (this.questStack == null || this.questStack.Count == 0)
		{
			return false;
		}
		SSvQuestList ssvQuestList = this.questStack.Pop();
		if (ssvQuestList == null)
		{
			return false;
		}
		List<SSvQuestList> list = new List<SSvQuestList>(this.questList);
		SSvQuestList ssvQuestList2 = list.Find((SSvQuestList t) => t.qid == ssvQuestList.qid);
		if (ssvQuestList2 == null)
		{
			list.Add(ssvQuestList);
		}
		this.questList = list.ToArray();
		this.CreateAllData();
		return true;
	}

	/// <summary>
	/// Merges the shared SaveQuestList into questList. Only qids not already present are added and
	/// recorded on saveQuestStack, and the list is re-sorted after each addition. SaveQuestNum
	/// counts every saved entry, including skipped ones. For example, 3 saved with 1 already
	/// present gives SaveQuestNum 3 and 2 stacked entries.
	/// </summary>
	public void SaveQuestPush()
	{
		this.saveQuestStack.Clear();
		if (MissionSelectionDatamodel.SaveQuestList == null || MissionSelectionDatamodel.SaveQuestList.Count == 0)
		{
			return;
		}
		this.SaveQuestNum = MissionSelectionDatamodel.SaveQuestList.Count;
		List<SSvQuestList> list = new List<SSvQuestList>(this.questList);
		foreach (SSvQuestList data in MissionSelectionDatamodel.SaveQuestList)
		{
			SSvQuestList ssvQuestList = list.Find((SSvQuestList t) => t.qid == data.qid);
			if (ssvQuestList == null)
			{
				list.Add(data);
				list.Sort((SSvQuestList x, SSvQuestList y) => x.qid - y.qid);
				this.saveQuestStack.Push(data);
			}
		}
		MissionSelectionDatamodel.SaveQuestList.Clear();
		this.questList = list.ToArray();
		this.CreateAllData();
	}

	/// <summary>
	/// Removes every quest that SaveQuestPush added, and lowers SaveQuestNum by one for each.
	/// Continuing the example above, SaveQuestNum drops from 3 to 1. The stack is then empty, so a
	/// second call removes nothing.
	/// </summary>
	public void SaveQuestPop()
	{
		List<SSvQuestList> list = new List<SSvQuestList>(this.questList);
		int num = this.saveQuestStack.Count;
		for (int i = 0; i < num; i++)
		{
			SSvQuestList ssvQuestList = this.saveQuestStack.Pop();
			if (ssvQuestList != null)
			{
				list.Remove(ssvQuestList);
				this.SaveQuestNum--;
			}
		}
		this.questList = list.ToArray();
		this.CreateAllData();
	}

	/// <summary>
	/// Scans the type slots from 0 to 19 and returns the first type whose quest list holds questID.
	/// An unknown quest also gives 0, which cannot be told apart from a real type 0.
	/// </summary>
	public int GetQuestType(int questID)
	{
		for (int i = 0; i < 20; i++)
		{
			if (this._regularQuestInfo[i].Exists((MissionDataInfo.MissionQuestInfo t) => t.QuestID == questID))
			{
				return i;
			}
		}
		return 0;
	}

	public bool EnableSpecificLineup(int questID)
	{
		SSvQuestList[] array = this.questList;
		for (int i = 0; i < array.Length; i++)
		{
			SSvQuestList ssvQuestList = array[i];
			if (ssvQuestList.qid == questID)
			{
				return ssvQuestList.sp == 1;
			}
		}
		return false;
	}

	/// <summary>
	/// Gives the quest type of the episode at this position in the event-tab list, or 0 when the
	/// index is past the end.
	/// </summary>
	public int GetQuestTypeAtEventTab(int index)
	{
		if (index < this.eventTabEpisodeList.Count)
		{
			return this.eventTabEpisodeList[index].QuestType;
		}
		return 0;
	}

	/// <summary>
	/// Returns the live internal list, not a copy. Its contents are replaced on every
	/// CreateAllData.
	/// </summary>
	public List<MissionDataInfo.MissionChapterInfo> GetChapterInfo(int type)
	{
		return this._chapterList[type];
	}

	public int GetChapterID(int questID)
	{
		int type = this.GetQuestType(questID);
		return this.GetChapterID(type, questID);
	}

	public int GetChapterID(int type, int questID)
	{
		MissionDataInfo.MissionQuestInfo missionQuestInfo = this._regularQuestInfo[type].Find((MissionDataInfo.MissionQuestInfo t) => t.QuestID == questID);
		if (missionQuestInfo != null)
		{
			return missionQuestInfo.ChapterID;
		}
		return -1;
	}

	public bool HasChapter(int type, int chapterID)
	{
		return this.GetChapterInfo(type).Exists((MissionDataInfo.MissionChapterInfo t) => t.ID == chapterID);
	}

	/// <summary>
	/// Chapters are added in ascending cat1 order because InitInfo sorts _questInfo first, so the
	/// last entry is the highest chapter. An empty list gives -1.
	/// </summary>
	public int GetLastChapterID(int type)
	{
		if (this._chapterList[type] != null && this._chapterList[type].Count > 0)
		{
			return this._chapterList[type][this._chapterList[type].Count - 1].ID;
		}
		return -1;
	}

	/// <summary>
	/// Type 1 returns the latest story chapter, and any type other than 1 or 2 returns 1. For type
	/// 2, each chapter from 1 upward is checked through its lowest-numbered episode, and the first
	/// chapter where that episode is locked is returned. A chapter with no episodes gives 1. If
	/// every chapter starts unlocked, the result is the chapter count.
	/// </summary>
	public int GetProgressChapterID(int type)
	{
		if (type == 1)
		{
			return this.latestStoryInfo.chapterID;
		}
		if (type != 2)
		{
			return 1;
		}
		int chapterNum = this.GetChapterNum(2);
		int i = 1;
		while (i <= chapterNum)
		{
			List<MissionDataInfo.MissionEpisodeInfo> list = this._episodeInfo[2].FindAll((MissionDataInfo.MissionEpisodeInfo t) => t.ChapterID == i);
			if (list == null || list.Count == 0)
			{
				return 1;
			}
			list.Sort((MissionDataInfo.MissionEpisodeInfo a, MissionDataInfo.MissionEpisodeInfo b) => a.EpisodeID - b.EpisodeID);
			foreach (MissionDataInfo.MissionEpisodeInfo missionEpisodeInfo in list)
			{
				if (!missionEpisodeInfo.UnLock)
				{
					return i;
				}
				break;
			}
			i++;
			continue;
		}
		return chapterNum;
	}

	public int GetChapterNum(int type)
	{
		if (this._chapterList[type] != null)
		{
			return this._chapterList[type].Count;
		}
		return -1;
	}

	public bool IsOngoingStoryQuest(int chapterID)
	{
		return chapterID == this.latestStoryInfo.chapterID;
	}

	public bool IsOngoingChallengeQuest(int chapterID)
	{
		return chapterID == this.latestChallengeInfo.chapterID;
	}

	public int GetEpisodeNum(int type, int chapter)
	{
		return this._episodeInfo[type].FindAll((MissionDataInfo.MissionEpisodeInfo t) => t.ChapterID == chapter).Count;
	}

	public int GetEpisodeNumEventTab()
	{
		return this.eventTabEpisodeList.Count;
	}

	/// <summary>
	/// Counts quests in the episode whose server status is -1. Locked episodes and master-only
	/// quests, which have null data, add nothing.
	/// </summary>
	public int GetNoPlayQuestNum(int type, int chapterID, int episodeID)
	{
		if (!this.GetEpisodeInfo(type, chapterID, episodeID).unLock)
		{
			return 0;
		}
		List<MissionDataInfo.MissionQuestData> questInfos = this.GetQuestInfos(type, chapterID, episodeID);
		if (questInfos == null)
		{
			return 0;
		}
		return questInfos.FindAll((MissionDataInfo.MissionQuestData t) => t.data != null && t.data.status == -1).Count;
	}

	public int GetEpisodeID(int questID)
	{
		int type = this.GetQuestType(questID);
		return this.GetEpisodeID(type, questID);
	}

	public int GetEpisodeID(int type, int questID)
	{
		MissionDataInfo.MissionQuestInfo missionQuestInfo = this._regularQuestInfo[type].Find((MissionDataInfo.MissionQuestInfo t) => t.QuestID == questID);
		if (missionQuestInfo != null)
		{
			return missionQuestInfo.EpisodeID;
		}
		return -1;
	}

	/// <summary>
	/// Looks up type, chapter and episode from the quest id. For an unknown quest the chapter and
	/// episode are -1, so the result is an empty MissionEpisodeData.
	/// </summary>
	public MissionDataInfo.MissionEpisodeData GetEpisodeInfo(int questID)
	{
		int type = this.GetQuestType(questID);
		int chapterID = this.GetChapterID(questID);
		int episodeID = this.GetEpisodeID(questID);
		return this.GetEpisodeInfo(type, chapterID, episodeID);
	}

	public MissionDataInfo.MissionEpisodeData GetEpisodeInfo(int type, int chapterID, int episodeID)
	{
		MissionDataInfo.MissionEpisodeInfo missionEpisodeInfo = this._episodeInfo[type].Find((MissionDataInfo.MissionEpisodeInfo t) => t.ChapterID == chapterID && t.EpisodeID == episodeID);
		MissionDataInfo.MissionEpisodeData missionEpisodeData = new MissionDataInfo.MissionEpisodeData();
		if (missionEpisodeInfo != null)
		{
			missionEpisodeData.name = missionEpisodeInfo.Name;
			missionEpisodeData.title = missionEpisodeInfo.Title;
			missionEpisodeData.story = missionEpisodeInfo.Story;
			missionEpisodeData.unLock = missionEpisodeInfo.UnLock;
			missionEpisodeData.campaign = missionEpisodeInfo.Campaign;
			missionEpisodeData.bgID = missionEpisodeInfo.QuestBG;
		}
		return missionEpisodeData;
	}

	/// <summary>
	/// Fills four slots. Slots 0, 1 and 2 become 1 if any quest in the episode has open_s, open_p
	/// or open_g set to 1. Slot 3 takes the prize_id of the first quest with prize_type 9, with
	/// quests taken in ascending QuestID order.
	/// </summary>
	public int[] GetEpisodeNoticeInfo(int type, int chapterID, int episodeID)
	{
		int[] array = new int[4];
		List<MissionDataInfo.MissionQuestInfo> list = this._regularQuestInfo[type].FindAll((MissionDataInfo.MissionQuestInfo t) => t.ChapterID == chapterID && t.EpisodeID == episodeID);
		if (list != null)
		{
			if (list.Count > 1)
			{
				list.Sort((MissionDataInfo.MissionQuestInfo x, MissionDataInfo.MissionQuestInfo y) => x.QuestID - y.QuestID);
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].QuestBaseData.open_g == 1 && array[2] == 0)
				{
					array[2] = 1;
				}
				if (list[i].QuestBaseData.open_s == 1 && array[0] == 0)
				{
					array[0] = 1;
				}
				if (list[i].QuestBaseData.open_p == 1 && array[1] == 0)
				{
					array[1] = 1;
				}
				if (array[3] == 0 && list[i].QuestBaseData.prize_type == 9)
				{
					array[3] = list[i].QuestBaseData.prize_id;
				}
				if (array[0] == 1 && array[1] == 1 && array[3] == 1 && array[2] > 0)
				{
					return array;
				}
			}
		}
		return array;
	}

	public MissionDataInfo.MissionCharaQuestCategory GetCharaQuestCategory(int type, int chapterID, int episodeID)
	{
		// The as cast gives null for episodes that are not the character-quest subtype, so an
		// empty category object is returned for those.
		MissionDataInfo.MissionEpisodeInfoCharaQuest missionEpisodeInfoCharaQuest = this._episodeInfo[type].Find((MissionDataInfo.MissionEpisodeInfo t) => t.ChapterID == chapterID && t.EpisodeID == episodeID) as MissionDataInfo.MissionEpisodeInfoCharaQuest;
		MissionDataInfo.MissionCharaQuestCategory missionCharaQuestCategory = new MissionDataInfo.MissionCharaQuestCategory();
		if (missionEpisodeInfoCharaQuest != null)
		{
			missionCharaQuestCategory.robot = missionEpisodeInfoCharaQuest.Robot;
			missionCharaQuestCategory.pilot = missionEpisodeInfoCharaQuest.Pilot;
			missionCharaQuestCategory.weapon = missionEpisodeInfoCharaQuest.Weapon;
			missionCharaQuestCategory.icon = missionEpisodeInfoCharaQuest.B_ID;
			missionCharaQuestCategory.story = missionEpisodeInfoCharaQuest.Story;
		}
		return missionCharaQuestCategory;
	}

	/// <summary>
	/// The index counts only episodes of this chapter, in the order InitInfo added them (ascending
	/// cat2). An index past the end gives -1.
	/// </summary>
	public int GetEpisodeIdByArrayIndex(int type, int chapterID, int index)
	{
		List<MissionDataInfo.MissionEpisodeInfo> list = this._episodeInfo[type].FindAll((MissionDataInfo.MissionEpisodeInfo t) => t.ChapterID == chapterID);
		int result = -1;
		if (list != null && index < list.Count)
		{
			result = list[index].EpisodeID;
		}
		return result;
	}

	public int GetEpisodeIdAtEventTab(int index)
	{
		List<MissionDataInfo.MissionEpisodeInfo> list = this.eventTabEpisodeList;
		int result = -1;
		if (list != null && index < list.Count)
		{
			result = list[index].EpisodeID;
		}
		return result;
	}

	public int GetEpisodeIndexById(int type, int chapterID, int episodeID)
	{
		List<MissionDataInfo.MissionEpisodeInfo> list = this._episodeInfo[type].FindAll((MissionDataInfo.MissionEpisodeInfo t) => t.ChapterID == chapterID);
		int result = -1;
		if (list != null && list.Count > 0)
		{
			result = list.FindIndex((MissionDataInfo.MissionEpisodeInfo t) => t.EpisodeID == episodeID);
		}
		return result;
	}

	public int GetEpisodeIndexByIdAtEventTab(int episodeID)
	{
		List<MissionDataInfo.MissionEpisodeInfo> list = this.eventTabEpisodeList;
		int result = -1;
		if (list != null && list.Count > 0)
		{
			result = list.FindIndex((MissionDataInfo.MissionEpisodeInfo t) => t.EpisodeID == episodeID);
		}
		return result;
	}

	/// <summary>
	/// Finds the list position of the latest story quest's episode within its chapter. If that
	/// quest is not in the type 1 lists, the lookups give -1.
	/// </summary>
	public int GetLastStoryEpisodeIdx()
	{
		int episodeID = this.GetEpisodeID(1, this.latestStoryInfo.questID);
		return this.GetEpisodeIndexById(1, this.GetChapterID(this.latestStoryInfo.questID), episodeID);
	}

	public int GetLastChallengeEpisodeIndex()
	{
		int episodeID = this.GetEpisodeID(2, this.latestChallengeInfo.questID);
		return this.GetEpisodeIndexById(2, this.GetChapterID(this.latestChallengeInfo.questID), episodeID);
	}

	/// <summary>
	/// Walks the chapter's episodes in episode order while they are unlocked, and picks the first
	/// one whose first quest has a status other than 1. If none is picked, the last episode is
	/// used. For example, if episodes 1 and 2 have status 1 and episode 3 has status 0, episode 3's
	/// index is returned.
	/// </summary>
	public int GetLastClearChallengeEpisodeIndex(int chapterID)
	{
		List<MissionDataInfo.MissionEpisodeInfo> list = this._episodeInfo[2].FindAll((MissionDataInfo.MissionEpisodeInfo t) => t.ChapterID == chapterID);
		if (list == null || list.Count == 0)
		{
			return 0;
		}
		list.Sort((MissionDataInfo.MissionEpisodeInfo a, MissionDataInfo.MissionEpisodeInfo b) => a.EpisodeID - b.EpisodeID);
		MissionDataInfo.MissionEpisodeInfo missionEpisodeInfo = list[list.Count - 1];
		foreach (MissionDataInfo.MissionEpisodeInfo missionEpisodeInfo2 in list)
		{
			if (!missionEpisodeInfo2.UnLock)
			{
				break;
			}
			List<MissionDataInfo.MissionQuestData> questInfos = this.GetQuestInfos(2, chapterID, missionEpisodeInfo2.EpisodeID);
			if (questInfos[0].data.status != 1)
			{
				missionEpisodeInfo = missionEpisodeInfo2;
				break;
			}
		}
		return this.GetEpisodeIndexById(2, chapterID, missionEpisodeInfo.EpisodeID);
	}

	public int GetQuestNum(int type, int chapterID, int episodeID)
	{
		return this._regularQuestInfo[type].FindAll((MissionDataInfo.MissionQuestInfo t) => t.ChapterID == chapterID && t.EpisodeID == episodeID).Count;
	}

	public int GetUnreadCharaQuestNum(int type, int chapterID)
	{
		return this._regularQuestInfo[type].FindAll((MissionDataInfo.MissionQuestInfo t) => t.ChapterID == chapterID).FindAll((MissionDataInfo.MissionQuestInfo t) => t.QuestData != null && t.QuestData.status == -1).Count;
	}

	public bool GetQuestUnLockStatus(int questID)
	{
		int type = this.GetQuestType(questID);
		int episodeIdx = this.GetEpisodeID(type, questID);
		int chapterIdx = this.GetChapterID(type, questID);
		MissionDataInfo.MissionEpisodeInfo missionEpisodeInfo = this._episodeInfo[type].Find((MissionDataInfo.MissionEpisodeInfo t) => t.ChapterID == chapterIdx && t.EpisodeID == episodeIdx);
		if (missionEpisodeInfo == null)
		{
			return false;
		}
		return missionEpisodeInfo.UnLock;
	}

	/// <summary>
	/// Builds a fresh MissionQuestData for each matching quest on every call. Changing the returned
	/// objects does not touch the stored lists.
	/// </summary>
	public List<MissionDataInfo.MissionQuestData> GetQuestInfos(int type, int chapterID, int episodeID)
	{
		List<MissionDataInfo.MissionQuestInfo> list = this._regularQuestInfo[type].FindAll((MissionDataInfo.MissionQuestInfo t) => t.ChapterID == chapterID && t.EpisodeID == episodeID);
		if (list != null)
		{
			List<MissionDataInfo.MissionQuestData> list2 = new List<MissionDataInfo.MissionQuestData>();
			foreach (MissionDataInfo.MissionQuestInfo missionQuestInfo in list)
			{
				list2.Add(new MissionDataInfo.MissionQuestData(missionQuestInfo.QuestBaseData, missionQuestInfo.QuestData, missionQuestInfo.CharaQuestBase, missionQuestInfo.CampaignInfo, missionQuestInfo.CampaignAp));
			}
			return list2;
		}
		return null;
	}

	/// <summary>
	/// A chapterID of 0 or less returns every quest of the type. Otherwise the filter matches cat3,
	/// not cat1, against chapterID.
	/// </summary>
	public List<MissionDataInfo.MissionQuestData> FindSpecificLineupData(int type, int chapterID)
	{
		List<MissionDataInfo.MissionQuestData> list = null;
		if (chapterID <= 0)
		{
			list = this._questInfo.FindAll((MissionDataInfo.MissionQuestData t) => t.baseData.type == type);
		}
		else
		{
			list = this._questInfo.FindAll((MissionDataInfo.MissionQuestData t) => t.baseData.type == type && t.baseData.cat3 == chapterID);
		}
		if (list != null)
		{
			return list;
		}
		return null;
	}

	public List<int> GetQuestBaseDataID(int type, int chapterID, int episodeID)
	{
		List<int> list = new List<int>();
		foreach (MissionDataInfo.MissionQuestData missionQuestData in this.GetQuestInfos(type, chapterID, episodeID))
		{
			list.Add(missionQuestData.baseData.id);
		}
		return list;
	}

	/// <summary>
	/// Removes bosses whose validtime is before TimeManager.CurrentTime, unless smashed is 1.
	/// Returns true if at least one was removed.
	/// </summary>
	public bool RemoveExpireRaidBoss()
	{
		bool result = false;
		List<SSvRaidBossInfo> list = this.raidBossList.FindAll((SSvRaidBossInfo info) => info.validtime < TimeManager.CurrentTime && info.smashed != 1);
		if (list != null)
		{
			foreach (SSvRaidBossInfo item in list)
			{
				this.raidBossList.Remove(item);
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Removes only the first boss with this boss_id. An id that is not found is ignored.
	/// </summary>
	public void GotRewardData(long boss_id)
	{
		SSvRaidBossInfo ssvRaidBossInfo = this.raidBossList.Find((SSvRaidBossInfo a) => a.boss_id == boss_id);
		if (ssvRaidBossInfo != null)
		{
			this.raidBossList.Remove(ssvRaidBossInfo);
		}
	}

	/// <summary>
	/// Returns the first attack info of the given type, or null when there is none or no attack
	/// info was received.
	/// </summary>
	public SSvRaidAttackInfo GetRaidAttackInfo(int info_type)
	{
		if (this.raidAttackInfo == null)
		{
			return null;
		}
		SSvRaidAttackInfo[] array = this.raidAttackInfo;
		for (int i = 0; i < array.Length; i++)
		{
			SSvRaidAttackInfo ssvRaidAttackInfo = array[i];
			if (ssvRaidAttackInfo.type == info_type)
			{
				return ssvRaidAttackInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Without server attack info the fallback values are 0 for type 0, 2 for type 2 and 1 for
	/// every other type.
	/// </summary>
	public int GetRaidAttackBp(int info_type)
	{
		SSvRaidAttackInfo raidAttackInfo = this.GetRaidAttackInfo(info_type);
		if (raidAttackInfo != null)
		{
			return raidAttackInfo.bp;
		}
		if (info_type == 0)
		{
			return 0;
		}
		if (info_type == 2)
		{
			return 2;
		}
		if (info_type != 1)
		{
			return 1;
		}
		return 1;
	}

	/// <summary>
	/// True when any received attack info entry has type 0.
	/// </summary>
	public bool HelpFirstBonus()
	{
		if (this.raidAttackInfo == null)
		{
			return false;
		}
		SSvRaidAttackInfo[] array = this.raidAttackInfo;
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].type == 0)
			{
				return true;
			}
		}
		return false;
	}

	private SSvCampaignList GetCampaignInfo(SSvQuestBaseData baseData)
	{
		return this.GetCampaignInfo(baseData.type, baseData.story_id);
	}

	/// <summary>
	/// Returns the first campaign for the quest type whose sid is 0, which matches every story, or
	/// equals this story_id. Array order decides between several matches.
	/// </summary>
	private SSvCampaignList GetCampaignInfo(int quest_type, int story_id)
	{
		if (this.campaignList != null)
		{
			return Array.Find<SSvCampaignList>(this.campaignList, (SSvCampaignList d) => quest_type == d.qtype && (d.sid == 0 || d.sid == story_id));
		}
		return null;
	}

	/// <summary>
	/// Maps days to Monday=0 through Sunday=6, so it can be compared with the banner wk_start field
	/// in UpdateEventData.
	/// </summary>
	private int GetDayOfWeek(DateTime today)
	{
		switch (today.DayOfWeek)
		{
		case DayOfWeek.Monday:
			return 0;
		case DayOfWeek.Tuesday:
			return 1;
		case DayOfWeek.Wednesday:
			return 2;
		case DayOfWeek.Thursday:
			return 3;
		case DayOfWeek.Friday:
			return 4;
		case DayOfWeek.Saturday:
			return 5;
		case DayOfWeek.Sunday:
			return 6;
		default:
			return -1;
		}
	}

	/// <summary>
	/// Sorts _questInfo by chapter, episode and index. It then walks it by type, chapter and
	/// episode, taking the first quest of each group, to fill the three per-type arrays. Finally it
	/// rebuilds the event-tab episode list.
	/// </summary>
	private void InitInfo()
	{
		// Orders by cat1, then cat2, then cat3, all ascending. This order decides the chapter and
		// episode order of every list built below.
		this._questInfo.Sort((MissionDataInfo.MissionQuestData x, MissionDataInfo.MissionQuestData y) => (x.baseData.cat1 != y.baseData.cat1) ? ((x.baseData.cat1 >= y.baseData.cat1) ? 1 : -1) : ((x.baseData.cat2 != y.baseData.cat2) ? ((x.baseData.cat2 >= y.baseData.cat2) ? 1 : -1) : ((x.baseData.cat3 >= y.baseData.cat3) ? 1 : -1)));
		HashSet<int> hashSet = new HashSet<int>();
		using (List<MissionDataInfo.MissionQuestData>.Enumerator enumerator = this._questInfo.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				MissionDataInfo.MissionQuestData qInfo = enumerator.Current;
				if (hashSet.Add(qInfo.baseData.type))
				{
					// Character quest types need rank 1 and challenge types need rank 5. Below
					// that, the whole type is left out of the chapter, episode and quest lists.
					if (qInfo.baseData.type == GameDef.QUEST_TYPE_CHARACTER && UserInfo.Inst.Rank < 1)
					{
						continue;
					}
					if (qInfo.baseData.type == GameDef.QUEST_TYPE_CHALLENGE && UserInfo.Inst.Rank < 5)
					{
						continue;
					}
					List<MissionDataInfo.MissionQuestData> list = this._questInfo.FindAll((MissionDataInfo.MissionQuestData t) => t.baseData.type == qInfo.baseData.type);
					if (list != null)
					{
						HashSet<int> hashSet2 = new HashSet<int>();
						using (List<MissionDataInfo.MissionQuestData>.Enumerator enumerator2 = list.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								MissionDataInfo.MissionQuestData qInfo2 = enumerator2.Current;
								if (hashSet2.Add(qInfo2.baseData.cat1))
								{
									if (qInfo2.baseData.type == GameDef.QUEST_TYPE_CHARACTER)
									{
										// Character chapters take their title from the unit of the
										// chapter's first quest. Other chapters get a localized
										// label built from the chapter number and its category
										// name.
										SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(qInfo2.charaQuestBase.unit_id, false);
										this._chapterList[qInfo2.baseData.type].Add(new MissionDataInfo.MissionChapterInfo(qInfo2.baseData.cat1, DataContext.GetTitleBaseData(unitBaseData.title, false).title));
									}
									else
									{
										string text = string.Format(Localization.Get("QUEST_SELECT_CHAPTER_SELECT_CONTAINER"), qInfo2.baseData.cat1);
										text += Localization.Get("QUEST_SELECT_CHAPTER_SELECT_CONTAINER_AND_MARK");
										text += DataContext.GetQuestCatBaseData(qInfo2.baseData.cat1, true);
										this._chapterList[qInfo2.baseData.type].Add(new MissionDataInfo.MissionChapterInfo(qInfo2.baseData.cat1, text));
									}
									List<MissionDataInfo.MissionQuestData> list2 = list.FindAll((MissionDataInfo.MissionQuestData t) => t.baseData.cat1 == qInfo2.baseData.cat1);
									if (list2 != null)
									{
										HashSet<int> hashSet3 = new HashSet<int>();
										using (List<MissionDataInfo.MissionQuestData>.Enumerator enumerator3 = list2.GetEnumerator())
										{
											while (enumerator3.MoveNext())
											{
												MissionDataInfo.MissionQuestData qInfo3 = enumerator3.Current;
												if (hashSet3.Add(qInfo3.baseData.cat2))
												{
													string name = string.Empty;
													string title = string.Empty;
													string story = string.Empty;
													string newBg = string.Empty;
													int bg = 0;
													SSvQuestStoryBaseData questStoryBaseData = DataContext.GetQuestStoryBaseData(qInfo3.baseData.story_id, true);
													if (questStoryBaseData != null)
													{
														name = questStoryBaseData.name;
														title = questStoryBaseData.title;
														story = questStoryBaseData.story;
														bg = questStoryBaseData.bg;
													}
													// The campaign is looked up once per episode from
													// its first quest, and that same campaign is stored
													// on every quest of the episode below.
													SSvCampaignList campaignInfo = this.GetCampaignInfo(qInfo3.baseData);
													if (campaignInfo != null)
													{
														newBg = campaignInfo.name;
													}
													// Character episodes are added only when the first
													// quest has unit quest data. Other episodes are
													// marked unlocked when their first quest has server
													// data, which means master-only placeholder episodes
													// stay locked.
													if (qInfo3.baseData.type == GameDef.QUEST_TYPE_CHARACTER)
													{
														if (qInfo3.charaQuestBase != null)
														{
															SSvUnitBaseData unitBaseData2 = DataContext.GetUnitBaseData(qInfo3.charaQuestBase.unit_id, false);
															this._episodeInfo[qInfo3.baseData.type].Add(new MissionDataInfo.MissionEpisodeInfoCharaQuest(qInfo3.baseData.cat1, qInfo3.baseData.cat2, qInfo3.baseData.type, unitBaseData2.m_name, unitBaseData2.p_name, unitBaseData2.w_name, unitBaseData2.id, story, newBg, bg));
														}
													}
													else
													{
														this._episodeInfo[qInfo3.baseData.type].Add(new MissionDataInfo.MissionEpisodeInfo(qInfo3.baseData.cat1, qInfo3.baseData.cat2, qInfo3.baseData.type, name, title, story, newBg, bg, qInfo3.data != null));
													}
													List<MissionDataInfo.MissionQuestData> list3 = list2.FindAll((MissionDataInfo.MissionQuestData t) => t.baseData.cat2 == qInfo3.baseData.cat2);
													if (list3 != null)
													{
														foreach (MissionDataInfo.MissionQuestData missionQuestData in list3)
														{
															this._regularQuestInfo[missionQuestData.baseData.type].Add(new MissionDataInfo.MissionQuestInfo(missionQuestData.baseData.cat1, missionQuestData.baseData.cat2, missionQuestData.baseData.cat3, missionQuestData.baseData, missionQuestData.data, missionQuestData.charaQuestBase, campaignInfo, missionQuestData.campaignAp));
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Fixed order of quest-type slots whose episodes are joined into the event tab. Types with
		// no episodes are skipped, so tab positions depend on which types are present.
		int[] array = new int[]
		{
			6,
			5,
			14,
			7,
			10,
			8,
			15,
			9,
			11,
			16,
			12
		};
		this.eventTabEpisodeList.Clear();
		int[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			int index = array2[i];
			if (this._episodeInfo[index] != null && this._episodeInfo[index].Count > 0)
			{
				this._episodeInfo[index].ForEach(delegate(MissionDataInfo.MissionEpisodeInfo a)
				{
					this.eventTabEpisodeList.Add(a);
				});
			}
		}
	}
}
