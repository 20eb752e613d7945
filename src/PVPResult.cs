/*
 * Runs the post-battle result panel as a sequence of steps chosen by ResultType. ShowObject turns
 * on the matching entry of resultObj, whose first five entries line up with the first five enum
 * values, and then calls that type's handler. On the win and lose panels a tap stores
 * WaitResultRes in waitResponseAction. Update then calls it every frame until
 * PVPBattleManager.Inst.ArenaResult is non-null, and it picks the next step by vs_type. ShowObject
 * clears endResult, and each step sets it again when its panel, dialog or animation is finished;
 * outside code reads it through IsEndResult.
 */
using UnityEngine;
using System;

/// <summary>
/// PVP試合結果
/// </summary>
public class PVPResult : MonoBehaviour
{
	private const string PrefabPath = "Assets/Design/Prefabs/Battle/panel_pvp_result.prefab";
    private const string Group = "pvp_result";

    /// <summary>
    /// Order matters: ChangeObject and the click handlers index resultObj by the ordinal of WIN
    /// through RANK_UP (0 to 4), so these five must stay first and in this order. The other values
    /// have no resultObj panel.
    /// </summary>
    public enum ResultType
    {
        WIN,
        LOSE,
		ARENA_DETAIL,
        SEIHA_EXP_INFO,
        RANK_UP,
        ERROR,
        SEIHA_LOSE_HINT,
        MULTI_TIMEUP,
        NONE
    }

    [Serializable]
    public class BattleDetail
    {
        public UILabel label;
        public UILabel val;
        public UITexture tex;
    }

    [Serializable]
    public class RookieReward
    {
        public UITexture texIcon;
        public UILabel txtNum;
        public GameObject objIconBase;
    }

	/// <summary>
	/// Rank key set from outside. ShowArenaDetail puts a rank icon in the third detail row only
	/// when PvPMenuController.rankIconName has an entry for this key.
	/// </summary>
	public static int PlayerRank = -1;

    /// <summary>
    /// The first instance to run Awake is kept, and later instances do not replace it.
    /// </summary>
    private static PVPResult inst;
    public static PVPResult Inst { get { return inst; } }

    /// <summary>
    /// Polled in Update every frame while non-null. WaitResultRes clears it only once a server
    /// result is present, so the check repeats each frame until then.
    /// </summary>
    public System.Action waitResponseAction = null;
    
    // table
	[SerializeField]
	GameObject[] resultObj;
    [SerializeField]
    private BattleDetail[] battleDetail;
    [SerializeField]
    private PanelResultExp resultExp;
    [SerializeField]
    private PanelResultDetail resultRankup;

    [SerializeField]
    private GameObject resultNormal;
    [SerializeField]
    private GameObject resultRookieWin;
    [SerializeField]
    private GameObject resultRookieLose;
    [SerializeField]
    private RookieReward[] rookieReward;
    [SerializeField]
    private UILabel rookieMedal;

    /// <summary>
    /// Set by ShowWin, ShowLose or MultiTimeUp, and read later by WaitResultRes and the rookie
    /// layout, so one of those must run before the detail screens.
    /// </summary>
    private bool isWin;

    private bool endResult = false;
    public bool IsEndResult { get { return endResult; } }
    
    private void Awake()
    {
        if(inst == null)
        {
            inst = this;
        }

        endResult = false;

        // Hides both rookie panels and every reward slot up front, so ShowArenaDetail only has to
        // turn on the slots it fills.
        InitRookieResult();
        
    }

    private void Start ()
    {
      
    }

	private void Update ()
	{
        if(null != waitResponseAction)
        {
            waitResponseAction();
        }
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// リザルトオブジェクトの作成
    /// </summary>
    public static PVPResult CreateResult()
    {
        GameObject obj = UIManager.InstantiatePanel(PrefabPath, Group);
        PVPResult pvp = obj.GetComponent<PVPResult>();
        // NONE makes ChangeObject hide all five panels and sets endResult in the default branch,
        // so a new panel starts blank and reports done until a real type is shown.
        pvp.ShowObject(ResultType.NONE);

        return pvp;
    }

    public static  void Clear()
    {
        UIManager.ClearGroup(Group);
    }


    // 勝ち負け表示
    public void ShowObject(ResultType rType)
    {	
		// Cleared for every type. Each handler sets it back once its step is finished, and NONE
		// sets it straight away.
		endResult = false;

        // 全部消しておいて、それぞれやる
		ChangeObject(rType);
		
        switch(rType)
        {
		case ResultType.WIN:
			ShowWin();
			break;
		case ResultType.LOSE:
			ShowLose();
			break;
		case ResultType.ARENA_DETAIL:
			ShowArenaDetail();
			break;
		case ResultType.SEIHA_EXP_INFO:
			ShowSeihaExpInfo();
			break;
		case ResultType.RANK_UP:
			ShowRankupDetail();
			break;
        case ResultType.ERROR:
            ShowError();
            break;
        case ResultType.SEIHA_LOSE_HINT:
            ShowSeihaLoseHint();
            break;
        case ResultType.MULTI_TIMEUP:
            MultiTimeUp();
            break;
        default:
            endResult = true;
            break;

        }
    }
	
	// テーブルで切り替え
	void ChangeObject(ResultType rType)
	{
		// Only the matching panel stays active. ERROR, SEIHA_LOSE_HINT, MULTI_TIMEUP and NONE
		// leave all five hidden and use a dialog or nothing instead.
		resultObj[0].SetActive(rType == ResultType.WIN);
		resultObj[1].SetActive(rType == ResultType.LOSE);
		resultObj[2].SetActive(rType == ResultType.ARENA_DETAIL);
		resultObj[3].SetActive(rType == ResultType.SEIHA_EXP_INFO);
		resultObj[4].SetActive(rType == ResultType.RANK_UP);
    }
    

    void InitRookieResult()
    {
        resultRookieWin.SetActive(false);
        resultRookieLose.SetActive(false);

        for(int i = 0; i < rookieReward.Length; ++i)
        {
            rookieReward[i].objIconBase.SetActive(false);
        }
    }

    void ShowRookieResult()
    {
        // Hides the normal layout; HideRookieResult does not turn it back on.
        resultNormal.SetActive(false);
        resultRookieWin.SetActive(isWin);
        resultRookieLose.SetActive(!isWin);
    }

    void HideRookieResult()
    {
        resultRookieWin.SetActive(false);
        resultRookieLose.SetActive(false);
    }

    void ShowWin()
	{
        isWin = true;
		// Winの勝つ部分を押したらResponseがあったことにする
		resultObj[ (int)ResultType.WIN ].GetComponent<UIEventListener>().onClick = delegate {
			waitResponseAction = WaitResultRes;
		};
	}

	void ShowLose()
	{
        isWin = false;
		// 負けるの部分を押したらResponseがあったことにする
		resultObj[ (int)ResultType.LOSE ].GetComponent<UIEventListener>().onClick = delegate {
			waitResponseAction = WaitResultRes;
		};
	}

    /// <summary>
    /// Skips the tap: polling starts on the next Update, and the battle counts as a loss for the
    /// steps that follow.
    /// </summary>
    void MultiTimeUp()
    {
        isWin = false;
        endResult = false;
        // すぐにレスポンスを返す
        waitResponseAction = WaitResultRes;
    }

	void ShowArenaDetail()
	{
        // Each branch expects ArenaResult to be the response type that matches vs_type. QUEST
        // fills no rows but still gets the tap handler at the end.
        if (VsDataManager.VSType.ARENA == BattleDataManager.vs_data.vs_type)
        {
            GameArenaMatchResultResponse arenaResult = PVPBattleManager.Inst.ArenaResult as GameArenaMatchResultResponse;

            bool isRookieEnd = (0 != arenaResult.is_rookie);
            if (!isRookieEnd)
            {
                // Example: before_pt 1000 and after_pt 1050 give "1050(+50)". An after_pt of 980
                // gives "980(-20)" through the integer's own minus sign, and no change gives
                // "1000(0)".
                int addPoint = arenaResult.after_pt - arenaResult.before_pt;

                battleDetail[0].label.text = Localization.Get("PVP_RESULT_PT");
                battleDetail[0].val.text = string.Format("{0}({1}{2})", arenaResult.after_pt, addPoint > 0 ? "+" : string.Empty, addPoint);
                TextureLoader.Set(battleDetail[0].tex, TextureUtil.Path.OTHER, "winpoint_icon.png");

                battleDetail[1].label.text = Localization.Get("PVP_RESULT_MEDAL");
                // Row 1 shows the medals without the bonus, and row 2 shows the bonus alone: medal
                // 30 and add_medal 10 give "+20" and "+10".
                battleDetail[1].val.text = string.Format("+{0}", arenaResult.medal - arenaResult.add_medal);
                TextureLoader.Set(battleDetail[1].tex, TextureUtil.Path.ITEM_ICON, "item_5.png");

                battleDetail[2].val.text = string.Format("+{0}", arenaResult.add_medal);

                if (null != battleDetail[2].tex && PvPMenuController.rankIconName.ContainsKey(PlayerRank))
                {
                    TextureLoader.Set(battleDetail[2].tex, TextureUtil.Path.PVP_RANK_ICON, PvPMenuController.rankIconName[PlayerRank]);
                }
            }
            else
            {
                // The rookie layout replaces the normal one and picks the win or lose panel from
                // isWin.
                ShowRookieResult();

                if (isWin)
                {
                    // 新人限定特典が当たった
                    if (null != arenaResult.rookie_reward && 0 < arenaResult.rookie_reward.Length)
                    {
                        SSvRewardPrize[] sRookieReward = arenaResult.rookie_reward[0].pp_list;
                        if (null != sRookieReward)
                        {
                            // Shows no more prizes than there are slots: 5 prizes with 3 slots
                            // fill slots 0 to 2 and drop the rest. Unused slots stay hidden from
                            // InitRookieResult.
                            int len = sRookieReward.Length < rookieReward.Length ? sRookieReward.Length : rookieReward.Length;
                            for (int i = 0; i < len; ++i)
                            {
                                RookieReward rr = rookieReward[i];
                                rr.objIconBase.SetActive(true);
                                ItemContext.LoadTexture(rr.texIcon, sRookieReward[i].prize_type, sRookieReward[i].prize_id);
                                int num = sRookieReward[i].prize_num;
                                // A count of 0 or 1 shows no number, while 3 shows "×3".
                                rr.txtNum.text = (num <= 1) ? string.Empty : "×" + num.ToString();
                            }
                        }
                    }
                    // 特典がない場合はこれで終了
                    else
                    {
                        // With no prize to show, the rookie panels are hidden and the step ends at
                        // once rather than waiting for a tap.
                        HideRookieResult();
                        endResult = true;
                    }
                }
                else
                {
                    // A loss shows the total medal count, with the bonus added in an NGUI colour
                    // tag only when there is one. Medal 12 and add_medal 4 give "+12 [ffff00]+4",
                    // and add_medal 0 gives "+12".
                    string medalFormat = (0 < arenaResult.add_medal) ? "+{0} [ffff00]+{1}" : "+{0}";
                    rookieMedal.text = string.Format(medalFormat, arenaResult.medal, arenaResult.add_medal);
                }
            }
        }
        else if(BattleDataManager.vs_data.vs_type == VsDataManager.VSType.REVENGE)
        {
            GameArenaRevengeResultResponse response =  PVPBattleManager.Inst.ArenaResult as GameArenaRevengeResultResponse;

            int arenaAddPt = response.after_pt - response.before_pt;
            battleDetail[0].label.text = Localization.Get("PVP_RESULT_PT");
            battleDetail[0].val.text = string.Format("{0}({1}{2})", response.after_pt, arenaAddPt > 0 ? "+" : string.Empty, arenaAddPt);
            TextureLoader.Set(battleDetail[0].tex, TextureUtil.Path.OTHER, "winpoint_icon.png");

            battleDetail[1].label.text = Localization.Get("PVP_RESULT_MEDAL");
            battleDetail[1].val.text = string.Format("+{0}", response.medal - response.add_medal);
            TextureLoader.Set(battleDetail[1].tex, TextureUtil.Path.ITEM_ICON, "item_5.png");
            battleDetail[2].val.text = string.Format("+{0}", response.add_medal);

            if (null != battleDetail[2].tex && PvPMenuController.rankIconName.ContainsKey(PlayerRank))
            {
                TextureLoader.Set(battleDetail[2].tex, TextureUtil.Path.PVP_RANK_ICON, PvPMenuController.rankIconName[PlayerRank]);
            }
        }
        else if(BattleDataManager.vs_data.vs_type ==  VsDataManager.VSType.GUILD)
        {
            // Guild battles show fixed zeros in rows 0 and 1 ("0(0)" and "+0"), and row 2 keeps
            // whatever it already held.
            int giuldAddPt = 0;
            battleDetail[0].label.text = Localization.Get("PVP_RESULT_PT");
            battleDetail[0].val.text = string.Format("{0}({1}{2})", 0, giuldAddPt > 0 ? "+" : string.Empty, giuldAddPt);
            TextureLoader.Set(battleDetail[0].tex, TextureUtil.Path.OTHER, "winpoint_icon.png");

            battleDetail[1].label.text = Localization.Get("PVP_RESULT_MEDAL");
            battleDetail[1].val.text = string.Format("+{0}", 0);
            TextureLoader.Set(battleDetail[1].tex, TextureUtil.Path.ITEM_ICON, "item_5.png");
        }
        else if(BattleDataManager.vs_data.vs_type != VsDataManager.VSType.QUEST)
        {
            // Any other non-quest type is read as a rival result. Row 0 shows fragments, row 1
            // keeps only its label and icon, row 2 shows the medal count, and row 2's icon object
            // is hidden.
            GameArenaRivalResultResponse response = PVPBattleManager.Inst.ArenaResult as GameArenaRivalResultResponse;
            
            battleDetail[0].label.text = Localization.Get("PVP_RESULT_FRAGMENT");
            battleDetail[0].val.text = string.Format("+{0}", response.fragment);
            TextureLoader.Set(battleDetail[0].tex, TextureUtil.Path.OTHER, "stone_b.png");

            battleDetail[1].label.text = Localization.Get("PVP_RESULT_MEDAL");
            battleDetail[1].val.text = string.Empty;
            battleDetail[2].val.text = string.Format("+{0}", response.medal);
            TextureLoader.Set(battleDetail[1].tex, TextureUtil.Path.ITEM_ICON, "item_5.png");

            if (null != battleDetail[2].tex)
            {
                battleDetail[2].tex.gameObject.SetActive(false);
            }
        }

		// Tapping the detail panel ends the step. The only other path that ends it is the rookie
		// win with no prize above.
		resultObj[ (int)ResultType.ARENA_DETAIL ].GetComponent<UIEventListener>().onClick = delegate {
			endResult = true;
		};

	}

    public void ShowError()
    {
        // Null when ArenaResult is not a match response, and in that case the ranking message is
        // chosen.
        GameArenaMatchResultResponse arenaResult = PVPBattleManager.Inst.ArenaResult as GameArenaMatchResultResponse;

        string message = ((null != arenaResult) && (arenaResult.is_rookie == 1)) ? "PVP_BATTLE_ROOKIE_TIME_END_MESSAGE" : "PVP_BATTLE_RAKING_TIME_END_MESSAGE";

        // endResult is set only from the OK callback, so the step stays open until the dialog is
        // confirmed.
        CommonDialog.ShowOKDialog(null, Localization.Get(message), Localization.Get("PVP_BATTLE_RAKING_TIME_END_OK"), null, delegate() {
            endResult = true;
        }, null, false);
    }

    public void ShowSeihaLoseHint()
    {
        // Three cases. With no message and no scene index the step ends at once. A message with
        // index 0 shows a single OK dialog, and a non-zero index shows a two-button dialog.
        if (string.IsNullOrEmpty(BattleDataManager.vs_data.changeSceneMessage) && BattleDataManager.vs_data.changeSceneIndex == 0)
        {
            endResult = true;
        }
        // 負け遷移なし
        else if (BattleDataManager.vs_data.changeSceneIndex == 0)
        {
            CommonDialog.ShowOKDialog(null, BattleDataManager.vs_data.changeSceneMessage, Localization.Get("PVP_RESULT_SEIHA_BUTTON_RIGHT"), null, delegate()
            {
                endResult = true;
            }, null, true);
        }
        else
        {
            string title = null;
            string msg = BattleDataManager.vs_data.changeSceneMessage;

            ButtonColor black = ButtonColor.Green;
            string blackBtnName = Localization.Get("PVP_RESULT_SEIHA_BUTTON_RIGHT");

            ButtonColor blue = ButtonColor.Blue;
            string changeSceneName = MissionTypeChagneScene.GetChangeSceneButtonName(BattleDataManager.vs_data.changeSceneIndex);

            // どっちを押したら何をのか
            CommonDialog.ShowYesNo(title, msg, black, blackBtnName, delegate()
            {
                // The green button clears changeSceneIndex before closing, so later reads of the
                // index see no scene change. The blue button only closes the dialog, and endResult
                // is set only by the last callback passed to ShowYesNo.
                BattleDataManager.vs_data.changeSceneIndex = 0;
                CommonDialog.ClosePeekDialog();
            }, blue, changeSceneName, delegate()
            {
                // 進める部分が進めないので、シーンが進まない
                CommonDialog.ClosePeekDialog();
            }, delegate()
            {
                // 戻るが戦闘へ
                endResult = true;
            }, null, true, false);
        }
    }

	public void ShowSeihaExpInfo()
	{
		// Init registers the callback that runs when the experience display finishes, so it comes
		// before StartAnim.
		resultExp.Init(PVPBattleManager.Inst.ArenaResult, QuestResult.ResultDispType.QUEST_ARENA_SEIHA, delegate()
        {
            GameQuestArenaSeihaResultResponse response = PVPBattleManager.Inst.ArenaResult as GameQuestArenaSeihaResultResponse;
            // Compares the user levels worked out from experience before and after. If they
            // differ, the rank-up panel follows, and endResult, which ShowObject resets, stays
            // false until that panel's OK button.
            int startLv = UserInfo.Inst.GetUserLvFromExp(response.before_exp);
            int endLv = UserInfo.Inst.GetUserLvFromExp(response.after_exp);
            if (startLv != endLv)
            {
                ShowObject(ResultType.RANK_UP);
            }
            else
            {
                endResult = true;
            }
        });

		resultExp.StartAnim();
	}
	
	public void ShowRankupDetail()
	{
		resultRankup.Init(PVPBattleManager.Inst.ArenaResult, QuestResult.ResultDispType.QUEST_ARENA_SEIHA);
		// OK on the rank-up panel ends the result flow.
		resultRankup.okBtn.onClick = delegate (GameObject go)
		{
			endResult = true;
		};

	}

	void WaitResultRes()
	{
		// In the tutorial the flag ends the flow. If a result is already present, the routing
		// below still runs in the same call.
		if(Tutorial.TutorialManager.IsTutorial)
		{
			//チュートリアル中だったらいきなり次のシーン行きます
			endResult = true;
			waitResponseAction = null;
		}

		// Without a server result nothing happens and the action stays set, so Update calls this
		// again next frame.
		if(null != PVPBattleManager.Inst.ArenaResult)
		{
            // Seiha quests go to the experience step or the lose hint by isWin. Multi and guild
            // battles end directly, a finished aggregation window shows the error dialog, and
            // every other type shows the arena detail.
            if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST)
            {
                if(isWin)
                {
                    ShowObject(ResultType.SEIHA_EXP_INFO);
                }
                else
                {
                    ShowObject(ResultType.SEIHA_LOSE_HINT);
                }
            }
            else if(BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI)
            {
                endResult = true;
            }
            else if(BattleDataManager.vs_data.vs_type == VsDataManager.VSType.GUILD)
            {
                endResult = true;
            }
            else if (PVPBattleManager.Inst.AggregateTimeEnd)
            {
                ShowObject(ResultType.ERROR);
            }
            else
            {
                ShowObject(ResultType.ARENA_DETAIL);
			}
            
            // Cleared only after routing, so a received result is handled once.
            waitResponseAction = null;
        }
	}
}
