/*
 * Holds read-only data about mission chapters, episodes and quests, plus a plain event record.
 * Episode and quest info keep their IDs as fields and wrap everything else in a MissionEpisodeData
 * or MissionQuestData value, exposing each item through getters. The character-quest episode
 * reuses the episode's name and title slots for robot and pilot.
 */
using System;

namespace MissionDataInfo
{
	public class MissionEpisodeInfo{
		private int	chapterID;
		private int	episodeID;
		private int	questType;
		private MissionEpisodeData	data;

		public MissionEpisodeInfo(int c_id, int e_id, int quest_type, string name, string title, string story, string campaign, int bgID, bool unlock){
			this.chapterID = c_id;
			this.episodeID = e_id;
			this.questType = quest_type;
			// The properties below read name, title, story, campaign, background and unlock state
			// back from this struct.
			this.data = new MissionEpisodeData(name,title,story,campaign,bgID,unlock);
		}

		public int ChapterID{
			get{ return this.chapterID; }
		}
		public int EpisodeID{
			get{ return this.episodeID; }
		}
		public int QuestType{
			get{ return this.questType; }
		}
		public string Name{
			get{ return this.data.name; }
		}
		public string Title{
			get{ return this.data.title; }
		}
		public string Story{
			get{ return this.data.story; }
		}
		public string Campaign{
			get{ return this.data.campaign; }
		}
		public int QuestBG{
			get{ return this.data.bgID; }
		}
		public bool UnLock{
			get{ return this.data.unLock; }
		}
	}

	/// <summary>
	/// Character quests are always unlocked, and robot and character names are stored as the base
	/// episode's Name and Title.
	/// </summary>
	public class MissionEpisodeInfoCharaQuest : MissionEpisodeInfo{
		private string	weapon;
		private int		icon;

		public MissionEpisodeInfoCharaQuest(int c_idx, int e_idx, int quest_type, string robot, string character, string weapon, int icon, string story, string campaign, int bgID) : base(c_idx, e_idx, quest_type, robot, character, story, campaign, bgID, true){
			this.weapon = weapon;
			this.icon = icon;
		}

		/// <summary>
		/// Robot and Pilot return the base Name and Title, and B_ID returns the icon passed to the
		/// constructor.
		/// </summary>
		public string	Robot{ get{ return this.Name; } }
		public string Pilot{ get{ return this.Title; } }
		public string	Weapon{ get{ return this.weapon; } }
		public int		B_ID{ get{ return this.icon; } }
	}

	public class MissionQuestInfo{
		private int chapterID;
		private int episodeID;
		private int questIndex;
		private int questId;
		private MissionQuestData data;

		/// <summary>
		/// QuestID comes from baseData.id; the five server records are passed on to
		/// MissionQuestData and read back through the properties below.
		/// </summary>
		public MissionQuestInfo(int c_idx, int e_id, int q_idx, SSvQuestBaseData baseData, SSvQuestList data, SSvQuestUnitBaseData charaQuestBase, SSvCampaignList campaignInfo, SSvCampaignApList campaignAp){
			this.chapterID	= c_idx;
			this.episodeID	= e_id;
			this.questIndex	= q_idx;
			this.questId	= baseData.id;
			this.data = new MissionQuestData(baseData, data, charaQuestBase, campaignInfo, campaignAp);
		}

		public int ChapterID{
			get{ return this.chapterID; }
		}
		public int EpisodeID{
			get{ return this.episodeID; }
		}
		public int QuestIndex{
			get{ return this.questIndex; }
		}
		public int QuestID{
			get{ return this.questId; }
		}

		public SSvQuestBaseData		QuestBaseData{
			get{ return this.data.baseData; }
		}
		public SSvQuestList			QuestData{
			get{ return this.data.data; }
		}
		public SSvQuestUnitBaseData	CharaQuestBase{
			get{ return this.data.charaQuestBase; }
		}
		public SSvCampaignList		CampaignInfo{
			get{ return this.data.campaignInfo; }
		}
		public SSvCampaignApList	CampaignAp{
			get{ return this.data.campaignAp; }
		}
	}

	/// <summary>
	/// Pairs a chapter ID with its display name, as listed by the chapter selection window.
	/// </summary>
	public class MissionChapterInfo
	{
		private int id;
		private string name;
		public MissionChapterInfo(int id, string name)
		{
			this.id = id;
			this.name = name;
		}

		public int ID
		{
			get { return id; }
		}

		public string Name
		{
			get { return name; }
		}
	}

/// <summary>
/// Bundles one event's state: its type, banner, time window, rank and points, rewards, chip trading
/// and fever settings.
/// </summary>
public class EventData
{
    public enum TYPE
    {
        TOUHA,
        RAID
    }

    public EventData.TYPE type;
    public SSvBannerBaseData banner;
    public DateTime startTime;
    public DateTime endTime;
    public int rank;
    public long pt;
    public long nextpt;
    public int rewardType;
    public int rewardid;
    public int badge;
    public int chip;
	public bool enableChipTrader;
    public long feverTime;
    public int feverItem;
    public int feverEnergyAdd;
    public int feverType;
}

/// <summary>
/// Value type holding an episode's texts, background ID and unlock state.
/// </summary>
public struct MissionEpisodeData{
	public string name;
	public string title;
	public string story;
	public string campaign;
	public bool unLock;
	public int bgID;

	public MissionEpisodeData(string name, string title, string story, string campaign, int bgID, bool unlock){
		this.name = name;
		this.title = title;
		this.story = story;
		this.campaign = campaign;
		this.unLock = unlock;
		this.bgID = bgID;
	}
}
}
