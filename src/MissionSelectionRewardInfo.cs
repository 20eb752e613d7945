/*
 * Shows the reward detail window for one quest. OpenRewardWin chooses the clear-rank prefab when
 * bonus data exists for the id, otherwise the plain one. It instantiates the prefab in its own
 * load group, calls Init, and clears that group when the window closes. Init fills the
 * first-clear, S-rank, clear-rank and drop panels from the quest tables, packs the applying
 * special rules into the specialRule slots, selects the first-clear tab and hooks the tab toggles,
 * which switch panels through WinTabType. The nested serializable classes hold the widgets
 * assigned in the inspector for each panel. ClearRankInfo also fills its own rank rows and its
 * scrolling lineup list.
 */
using System;
using UnityEngine;

/// <summary>
/// クエスト詳細画面処理
/// </summary>
public class MissionSelectionRewardInfo : SingletonBase<MissionSelectionRewardInfo>
{
	/// <summary>ロードグループ</summary>
	private const string groupName = "mission_reward_info";
	/// <summary>報酬情報プレハブパス</summary>
	private const string rewardInfoPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/panel_reward_info.prefab";
	/// <summary>クリアランク付き報酬情報プレハブパス</summary>
	private const string clearRankPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/panel_reward_info_clearrank.prefab";

	/// <summary>
	/// Window driven by OpenRewardWin: it gets the close callback that clears the load group, then
	/// is opened.
	/// </summary>
	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private UIToggle firstClearTab;
	[SerializeField]
	private UIToggle sRankTab;
	/// <summary>
	/// Can be null on the prefab without clear rank; Init checks it before subscribing.
	/// </summary>
	[SerializeField]
	private UIToggle clearRankTab;
	[SerializeField]
	private UIToggle dropCompTab;

	[SerializeField]
	private GameObject firstClearPanelObj;
	[SerializeField]
	private FirstClearInfo firstClearPanel;
	[SerializeField]
	private GameObject sRankPanelObj;
	[SerializeField]
	private SRankInfo sRankPanel;
	/// <summary>
	/// Null-checked in Init and ChangePanel, so the plain reward prefab can leave it unassigned.
	/// </summary>
	[SerializeField]
	private GameObject clearRankPanelObj;
	[SerializeField]
	private ClearRankInfo clearRankPanel;
	[SerializeField]
	private GameObject dropCompPanelObj;
	[SerializeField]
	private DropCompInfo dropCompPanel;

	/// <summary>
	/// Filled from index 0 by a running count in Init, so it needs a slot for each rule that can
	/// apply at the same time; unused slots are hidden.
	/// </summary>
	[SerializeField]
	private SpecialRule[] specialRule;

	[SerializeField]
	private StoryOnlyParts hide_parts;

	/// <summary>
	/// Each value shows exactly one of the four panels when assigned to WinTabType.
	/// </summary>
	public enum TabType
	{
		FIRSTCLEAR,
		SRANK,
		CLEARRANK,
		DROPCOMP,
	};

	[Serializable]
	public class FirstClearInfo
	{
		public UILabel			stageCategory;
		public UILabel			stageName;
		public GameObject		clearMark;
		public UILabel			titleName;
		public ContainerInfo	rewardItem;
		public UILabel			explainSpecialRule;
	}

	[Serializable]
	public class SRankInfo
	{
		public GameObject		clearMark;
		public ContainerInfo	rewardItem;
		public UILabel[]		conditions;
	}

	[Serializable]
	public class ClearRankInfo
	{
		//条件ジャンル
		public GameObject objCondition;
		//編成リストジャンル
		public GameObject objLineup;
		//テキスト類
		public UILabel txtTabTitle;
		public UILabel txtTitle;
		public UILabel txtDescription;
		//条件
		public UILabel txtConditions;
		//クエスト個別編成リスト名
		public UILabel txtLineupTitle;
		public UILabel txtLineup;
		public UILabel txtLineupNum;
		public UILabel txtLineupRate;
		public UILabel txtLineupAlert;
		//ランク表示とランクの値
		public UILabel[] lank;
		//各ランクの達成条件
		public UILabel[] conditions;
		//リスト
		public NGUIScrollPanel scrollList;

		/// <summary>
		/// クリアランク情報の画面表示
		/// </summary>
		/// <param name="id">クエストID</param>
		public void Init(int id)
		{
			this.txtTabTitle.text		=Localization.Get("QUEST_SELECT_INFO_TAB_CLEAR_RANK"		);
			this.txtTitle.text			=Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK"			);
			this.txtDescription.text	=Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_DESCRIPTION");
			this.txtConditions.text		=Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS" );
			this.txtLineupTitle.text	=Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_LINEUP_TITLE");
			this.txtLineupAlert.text	=Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_LINEUP_ALERT");
			this.txtLineup.text			=Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_LINEUP"		);
			this.txtLineupNum.text		=Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_LINEUP_NUM"	);
			this.txtLineupRate.text		=Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_LINEUP_RATE");

			//リストの初期化
			scrollList.ClearItem();

			//条件表示
			SSvQuestBonusBaseData data = DataContext.GetQuestBonusBaseData(id);
			// With no bonus data for the id, only the fixed texts are set and the list stays
			// empty.
			if (data != null)
			{
				// A zero flag hides the whole condition section and leaves its rows untouched.
				if(data.is_bns_con_disp == 0)
				{
					objCondition.SetActive(false);
				}
				else
				{
					//ランクのテキストをリセット
					for (int index = 0; index < this.lank.Length; index++)
					{
						// lank and conditions are indexed together, so conditions must be at least
						// as long as lank; rows 0 to 3 are used for S, A, B and C.
						string empty = string.Empty;
						this.conditions[index].text = empty;
						this.lank[index].text       = empty;
					}

					// The rate flag chooses which localized text is used as the format;
					// string.Format ignores the value if that text has no placeholder.
					string format = (data.is_bns_rate_disp == 0) ? "QUEST_SELECT_INFO_CLEAR_RANK_LINEUP_RATE_NONE" : "QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_FMT";
					string str2  = Localization.Get(format);

					//ランク条件に値が入っていたら表示する
					if (data.rank_none == 0)
					{
						// Rows keep fixed positions. Example: rank_s = 0 and rank_a = 500 leave
						// row 0 blank and show the A label with 500 in row 1.
						if (data.rank_s > 0)
						{
							this.lank[0].text       = Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_S");
							this.conditions[0].text = string.Format(str2, data.rank_s);
						}
						if (data.rank_a > 0)
						{
							this.lank[1].text       = Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_A");
							this.conditions[1].text = string.Format(str2, data.rank_a);
						}
						if (data.rank_b > 0)
						{
							this.lank[2].text        = Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_B");
							this.conditions[2].text  = string.Format(str2, data.rank_b);
						}
						if (data.rank_c > 0)
						{
							this.lank[3].text        = Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_C");
							this.conditions[3].text  = string.Format(str2, data.rank_c);
						}
					}
					else
					{
						// A nonzero rank_none replaces the S to C rows, and only row 0 is used for
						// it.
						this.lank[0].text        = Localization.Get("QUEST_SELECT_INFO_CLEAR_RANK_CONDITIONS_NONE");
						this.conditions[0].text  = string.Format(str2, data.rank_none);
					}
				}
				//編成リストジャンル
				if(data.is_itm_lup_disp == 0)
				{
					objLineup.SetActive(false);
				}
				else
				{
					//獲得率表示の有無を此処で決める
					bool dispRate = true;

					// Without the rate, the header rate label is blanked and dispRate = false is
					// passed to every row drawn.
					if(data.is_itm_rate_disp == 0)
					{
						dispRate = false;
						txtLineupRate.text = string.Empty;
					}
					
					//編成リストから値を画面に表示する
					SSvQuestBonusLineupBaseData[] list = data.lineup;

					//スクロールに渡すために量を取る
					int count = list.Length;

					//リスト描画開始
					scrollList.StartLoad(count, 0);

					//行の置き換え時の関数を定義
					scrollList.ReplaceDelegate = (prev, next, obj) =>
					{
						// next is used as the index into the captured list, so it stays within the
						// count given to StartLoad; rows without a MissionSelectionRewardListItem
						// are skipped.
						MissionSelectionRewardListItem item = obj.GetComponent<MissionSelectionRewardListItem>();
						if (item != null)
						{
							item.Draw(list[next], dispRate);
						}
					};
				}
			}
		}
	}

	[Serializable]
	public class DropCompInfo
	{
		public GameObject		clearMark;
		public ContainerInfo	rewardItem;
		public ContainerInfo[]	conditionsItem;
	}

	[Serializable]
	public class SpecialRule
	{
		public GameObject   rootObj;
		public UISprite     sprIcon;
		public UILabel      textRuleInfo;
	}

	/// <summary>ストーリーモードの場合非表示にする要素まとめ</summary>
	[Serializable]
	public class StoryOnlyParts
	{
		public GameObject[] hide_parts;

		/// <summary>
		/// 配列分のオブジェクトの表示を切り替える
		/// </summary>
		/// <param name="active"></param>
		public void SetActive(bool active)
		{
			// A null array is skipped; otherwise every listed object is switched.
			if(null != hide_parts)
			{
				foreach(var parts in hide_parts)
				{
					parts.SetActive(active);
				}
			}
		}
	}

	[Serializable]
	public struct ContainerInfo
	{
		public UITexture	tex;
		public UILabel		name;
		public UILabel		num;
        public GameObject specificIcon;
	}

	//--------------------------------------------
	private TabType winTabType;

	public TabType WinTabType
	{
		get
		{
			return winTabType;
		}
		set
		{
			// A value outside the four cases changes no panel but is still stored.
			switch (value)
			{
				case TabType.FIRSTCLEAR:
					ChangePanel(true, false, false, false);
					break;
				case TabType.SRANK:
					ChangePanel(false, true, false, false);
					break;
				case TabType.CLEARRANK:
					ChangePanel(false, false, true, false);
					break;
				case TabType.DROPCOMP:
					ChangePanel(false, false, false, true);
					break;
				default:
					break;
			}
			winTabType = value;
		}
	}

    protected override void OnSingletonAwake()
    {
        // Only the three ContainerInfo panels have a specific icon to hide; the clear-rank panel
        // has none.
        firstClearPanel.rewardItem.specificIcon.SetActive(false);
        sRankPanel.rewardItem.specificIcon.SetActive(false);
        dropCompPanel.rewardItem.specificIcon.SetActive(false);
    }

	protected override void OnSingletonDestroy()
    {
		base.OnSingletonDestroy();
    }

	/// <summary>
	/// リワード情報ウィンドウを開く
	/// </summary>
	/// <param name="id">クエストID</param>
	/// <param name="clearStatus">初回クリア状態</param>
	/// <param name="rankStatus">ランク達成状態</param>
	/// <param name="dropStatus">ドロップ状態</param>
	/// <param name="stroy_mode">ストーリーモードならトゥルー</param>
	/// <returns>なし</returns>
	public static void OpenRewardWin(int id, int clearStatus, int rankStatus, bool dropStatus, bool stroy_mode)
	{
		// Example: an id with bonus data opens panel_reward_info_clearrank, and an id without it
		// opens panel_reward_info.
		string prefabPath = rewardInfoPrefabPath;
		var bonusData = DataContext.GetQuestBonusBaseData(id);
		if(null != bonusData)
		{
			//クリアランク情報がある場合、プレハブが変わる
			prefabPath = clearRankPrefabPath;
		}

		MissionSelectionRewardInfo panel = UIManager.InstantiatePanel(prefabPath, groupName).GetComponent<MissionSelectionRewardInfo>();
		panel.Init(id, clearStatus, rankStatus, dropStatus, stroy_mode);

		// Clearing the group on close means each open makes a fresh panel instance.
		panel.winBase.ClosedDelegate = (win) =>
		{
			//ウィンドウが閉じられた時に登録したロードグループを破棄する
			UIManager.ClearGroup(groupName);
		};

		// Init runs before Open, so the window is already filled when it appears.
		panel.winBase.Open(SECommonDef.NONE, true);
	}

	public void Init(int id, int clearStatus, int rankStatus, bool dropStatus, bool stroy_mode)
	{
		// With no quest data, every panel keeps its prefab contents; only the tab setup and story
		// mode below still run.
		SSvQuestBaseData dataQuest = DataContext.GetQuestBaseData(id, false);
		if (null != dataQuest)
		{
			SSvQuestStoryBaseData dataStory = DataContext.GetQuestStoryBaseData(dataQuest.story_id, false);
			string area_and_stage = string.Empty;
			if (null != dataStory)
			{
				// Three lines: story title, story name and quest name. The text stays empty when
				// the story row is missing.
				area_and_stage = string.Format("{0}\n{1}\n{2}", dataStory.title, dataStory.name, dataQuest.name);
			}
			firstClearPanel.titleName.text = area_and_stage;

			firstClearPanel.rewardItem.name.text = string.Format("{0}", ItemContext.GetPrizeName(dataQuest.prize_type, dataQuest.prize_id, false));
			firstClearPanel.rewardItem.num.text = string.Format("{0}", dataQuest.prize_num);
			// Only clearStatus 1 shows the first-clear mark; any other value hides it.
			firstClearPanel.clearMark.SetActive(clearStatus == 1);

			SSvStageBaseData dataStage = DataContext.GetStageBaseData(dataQuest.stage_id, false);
			if (null != dataStage)
			{
				firstClearPanel.stageCategory.text = DataContext.GetFieldTypeName(dataStage.type);
				firstClearPanel.stageName.text = dataStage.name;
			}

			//初回クリア報酬
			ItemContext.LoadTexture(firstClearPanel.rewardItem.tex, dataQuest.prize_type, dataQuest.prize_id);

			//S獲得報酬
			SSvQuestRankBaseData dataRank = DataContext.GetQuestRankBaseData(dataQuest.id);
			if (null != dataRank)
			{
				// The first three condition labels are always written, so sRankPanel.conditions
				// needs at least three entries.
				ReplaceStr(sRankPanel.conditions[0], dataRank.topic1, dataRank.c_val1);
				ReplaceStr(sRankPanel.conditions[1], dataRank.topic2, dataRank.c_val2);
				ReplaceStr(sRankPanel.conditions[2], dataRank.topic3, dataRank.c_val3);

				sRankPanel.rewardItem.name.text = string.Format("{0}", ItemContext.GetPrizeName(dataRank.p_type, dataRank.p_id, false));
				sRankPanel.rewardItem.num.text = string.Format("{0}", dataRank.p_num);

				//S獲得報酬
				ItemContext.LoadTexture(sRankPanel.rewardItem.tex, dataRank.p_type, dataRank.p_id);
			}
			// Set outside the rank-data check, so the mark follows rankStatus even when the quest
			// has no rank row; only 4 shows it.
			sRankPanel.clearMark.SetActive(rankStatus == 4);

            // クリアランク報酬
            if (clearRankPanelObj != null)
            {
                //編成リストの初期化
                clearRankPanel.Init(dataQuest.id);
            }

	
			//ドロップ報酬
			SSvQuestDropBaseData dataDrop = DataContext.GetQuestDropBaseData(dataQuest.id);
			if (null != dataDrop)
			{
				// For type_c 3 the name comes from the support table instead of the prize name
				// lookup.
				if (dataDrop.type_c == 3)
				{
					dropCompPanel.rewardItem.name.text = DataContext.GetSupportBaseData(dataDrop.id_c, false).name;
				}
				else
				{
					dropCompPanel.rewardItem.name.text = string.Format("{0}", ItemContext.GetPrizeName(dataDrop.type_c, dataDrop.id_c, false));
				}
				dropCompPanel.clearMark.SetActive(dropStatus);
				dropCompPanel.rewardItem.num.text = string.Format("{0}", dataDrop.num_c);

				//ドロップ報酬
				ItemContext.LoadTexture(dropCompPanel.rewardItem.tex, dataDrop.type_c, dataDrop.id_c);
			}

			//特殊ルール
			int rule_cnt = 0;

			// 戦闘人数制限
			if(UtilityQuestBase.BattleSpRule(ref dataQuest, UtilityQuestBase.SpRuleType.LIMIT_BATTLE_UNIT_NUM ) == true)
			{
				// Each applying rule takes the next free slot, so the order of these checks is the
				// display order. Example: if only friend-off and no-continue apply, they fill
				// slots 0 and 1.
				specialRule[rule_cnt].sprIcon.spriteName = UtilityQuestBase.GetSpRuleIcon(UtilityQuestBase.SpRuleType.LIMIT_BATTLE_UNIT_NUM, dataQuest.btl_cnt);
				specialRule[rule_cnt].textRuleInfo.text = UtilityQuestBase.GetSpRuleExplain(UtilityQuestBase.SpRuleType.LIMIT_BATTLE_UNIT_NUM, dataQuest.btl_cnt);
				rule_cnt++;
			}
			// フレンドサポート利用不可
			if(UtilityQuestBase.BattleSpRule(ref dataQuest, UtilityQuestBase.SpRuleType.FRIEND_OFF ) == true)
			{
				specialRule[rule_cnt].sprIcon.spriteName = UtilityQuestBase.GetSpRuleIcon(UtilityQuestBase.SpRuleType.FRIEND_OFF, 0);
				specialRule[rule_cnt].textRuleInfo.text = UtilityQuestBase.GetSpRuleExplain(UtilityQuestBase.SpRuleType.FRIEND_OFF, 0);
				rule_cnt++;
			}
			// 敗北特例
			if(UtilityQuestBase.BattleSpRule(ref dataQuest, UtilityQuestBase.SpRuleType.BATTLE_FAILED_RULE ) == true)
			{
				specialRule[rule_cnt].sprIcon.spriteName = UtilityQuestBase.GetSpRuleIcon(UtilityQuestBase.SpRuleType.BATTLE_FAILED_RULE, dataQuest.rule);
				specialRule[rule_cnt].textRuleInfo.text = UtilityQuestBase.GetSpRuleExplain(UtilityQuestBase.SpRuleType.BATTLE_FAILED_RULE, dataQuest.rule);
				rule_cnt++;
			}
			// 守護キャラ不採用
			if(UtilityQuestBase.BattleSpRule(ref dataQuest, UtilityQuestBase.SpRuleType.PVP_NONE_CORE ) == true)
			{
				specialRule[rule_cnt].sprIcon.spriteName = UtilityQuestBase.GetSpRuleIcon(UtilityQuestBase.SpRuleType.PVP_NONE_CORE, dataQuest.rule);
				specialRule[rule_cnt].textRuleInfo.text = UtilityQuestBase.GetSpRuleExplain(UtilityQuestBase.SpRuleType.PVP_NONE_CORE, dataQuest.rule);
				rule_cnt++;
			}
			// オート戦闘強制
			if(UtilityQuestBase.BattleSpRule(ref dataQuest, UtilityQuestBase.SpRuleType.PVP_FULL_AUTO ) == true)
			{
				specialRule[rule_cnt].sprIcon.spriteName = UtilityQuestBase.GetSpRuleIcon(UtilityQuestBase.SpRuleType.PVP_FULL_AUTO, dataQuest.rule);
				specialRule[rule_cnt].textRuleInfo.text = UtilityQuestBase.GetSpRuleExplain(UtilityQuestBase.SpRuleType.PVP_FULL_AUTO, dataQuest.rule);
				rule_cnt++;
			}

			// The no-continue rule uses a fixed sprite and localized text instead of the
			// UtilityQuestBase lookups.
			if(dataQuest.con == 1)
			{
				specialRule[rule_cnt].sprIcon.spriteName = "icon_sprule_no_continue";
				specialRule[rule_cnt].textRuleInfo.text = Localization.Get("QUEST_SELECT_QUEST_ITEM_SPRULE_EXPLAIN_NO_CONTINUE");
				rule_cnt++;
			}

			// Example: rule_cnt 2 with four slots shows slots 0 and 1 and hides slots 2 and 3.
			for(int lp = 0; lp < specialRule.Length; lp++)
			{
				if(lp < rule_cnt)
				{
					specialRule[lp].rootObj.SetActive(true);
				}
				else
				{
					specialRule[lp].rootObj.SetActive(false);
				}
			}	
		}

		// 初期タブ
		WinTabType = TabType.FIRSTCLEAR;
		// WinTabType was just set to FIRSTCLEAR, so this always selects the first-clear toggle.
		switch (winTabType)
		{
			case TabType.FIRSTCLEAR:
				firstClearTab.value = true;
				break;
			case TabType.SRANK:
				sRankTab.value = true;
				break;
			case TabType.CLEARRANK:
				clearRankTab.value = true;
				break;
			case TabType.DROPCOMP:
				dropCompTab.value = true;
				break;
			default:
				break;
		}

		EventDelegate.Add(firstClearTab.onChange, () =>
		{
			// Each handler ignores a toggle turning off and a click on the tab already shown, so
			// the select sound plays only on a real switch.
			if (firstClearTab.value == false)
			{
				return;
			}
			if (winTabType == TabType.FIRSTCLEAR)
			{
				return;
			}
			SeManager.PlaySE(SECommonDef.SELECT, false);
			WinTabType = TabType.FIRSTCLEAR;
		});

		EventDelegate.Add(sRankTab.onChange, () =>
		{
			if (sRankTab.value == false)
			{
				return;
			}
			if (winTabType == TabType.SRANK)
			{
				return;
			}
			SeManager.PlaySE(SECommonDef.SELECT, false);
			WinTabType = TabType.SRANK;
		});

        // クリアランク報酬
        if (clearRankTab != null)
        {
            // Subscribed only when the prefab has the clear-rank tab.
            EventDelegate.Add(clearRankTab.onChange, () =>
		    {
			    if (clearRankTab.value == false)
			    {
				    return;
			    }
			    if (winTabType == TabType.CLEARRANK)
			    {
				    return;
			    }
			    SeManager.PlaySE(SECommonDef.SELECT, false);
			    WinTabType = TabType.CLEARRANK;
		    });
        }

		EventDelegate.Add(dropCompTab.onChange, () =>
		{
			if (dropCompTab.value == false)
			{
				return;
			}
			if (winTabType == TabType.DROPCOMP)
			{
				return;
			}
			SeManager.PlaySE(SECommonDef.SELECT, false);
			WinTabType = TabType.DROPCOMP;
		});

		//ストーリーモードフラグを反映
		StoryMode(stroy_mode);
	}

	/// <summary>
	/// The clear-rank panel object is optional, so it is the only one checked for null.
	/// </summary>
	private void ChangePanel(bool firstClear, bool sRank, bool clearRank, bool dropComp)
	{
		firstClearPanelObj.SetActive(firstClear);
		sRankPanelObj.SetActive(sRank);
		if (clearRankPanelObj != null)
		{
			clearRankPanelObj.SetActive(clearRank);
		}
		dropCompPanelObj.SetActive(dropComp);
	}

	// 文字列の値置換処理（<num>となっている部分を置換する）
	private void ReplaceStr(UILabel sprite, string topic, int num)
	{
		// Example: topic "Clear in <num> turns" with num 5 becomes "Clear in 5 turns". A topic
		// without <num> is shown as is.
		if (topic.Contains("<num>"))
		{
			string str = string.Empty;
			str = topic.Replace("<num>", "{0}");
			str = string.Format(str, num);
			sprite.text = str;
		}
		else
		{
			sprite.text = string.Format("{0}", topic);
		}
	}

	/// <summary>ストーリーモードフラグを反映</summary>
	/// <returns>なし</returns>
	public void StoryMode(bool stroy_mode)
	{
		if(null != hide_parts)
		{
			// hide_parts is shown outside story mode and hidden in it.
			hide_parts.SetActive(!stroy_mode);
		}
	}
}
