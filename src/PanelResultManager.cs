/*
 * Drives the post-battle result screen as a sequence of panels, one per ResultPanelType value,
 * shown one at a time in enum order. Show creates the panel prefab if needed and calls Init, which
 * hides everything, picks either the normal-battle connector or the PVP connector, and starts
 * ShowPanel or ShowPanelVS. Each step either skips straight to NextPanel when it doesn't apply, or
 * activates its panel and wires a callback that advances once the player is done; ITEMOBTAIN
 * always jumps to END. The WIN_LOGO step waits on the server result through a per-frame Procedure
 * that Update runs.
 */
using System;
using UnityEngine;
using Battle.UI;

public class PanelResultManager : SingletonBase<PanelResultManager>
{
    /// <summary>
    /// Indexed by the int value of ResultPanelType, so slots 0 to 6 must hold WIN_LOGO through
    /// GAMEOVER in enum order. PanelActive touches each of these seven slots on every call.
    /// </summary>
    [SerializeField]
    private GameObject[] resultPanelList;

    /// <summary>
    /// Shared by InstantiatePanel in Show and ClearGroup in Clear, so Clear acts on the group that
    /// Show created.
    /// </summary>
    static readonly string groupName = "panel_result";

    /// <summary>
    /// Set by Init from BattleManager for normal battles and read by ShowPanel. It stays unset in
    /// PVP, where connectorVS is used instead.
    /// </summary>
    private GameQuestResultConnector connector;
    private PVPResultConnector connectorVS;

    public StructDefExtentions.SpecificAbilityType specificAbilityType
    {
        get
        {
            // Seiha battles take precedence, so NONE is returned even if a PVP manager exists.
            // Otherwise the result is VS when a PVPBattleManager instance exists, else Normal.
            if (BattleDataManager.seiha_base != null)
            {
                return StructDefExtentions.SpecificAbilityType.NONE;
            }
            return PVPBattleManager.Inst != null ? StructDefExtentions.SpecificAbilityType.VS : StructDefExtentions.SpecificAbilityType.Normal;
        }
    }

    private ResultPanelType currentPanel = ResultPanelType.NONE; //現在のパネルタイプ

    /// <summary>
    /// The declared order is the display order, since NextPanel just adds one. WIN_LOGO through
    /// GAMEOVER double as indexes into resultPanelList. NONE at -1 matches no panel, so
    /// PanelActive(NONE) hides all of them.
    /// </summary>
    public enum ResultPanelType
    {
        NONE = -1,
        WIN_LOGO,
        BATTLE_RANK_RESULT,
        FRIEND_REQ,
        RESULT_EXP,
        PLAYER_RANKUP,
        ITEMOBTAIN,
        GAMEOVER,
        END,
        MAX
    }

    //次に表示されるパネル
    public ResultPanelType NextPanel
    {
        get
        {
            // From NONE (-1) the next panel is WIN_LOGO (0), and from GAMEOVER (6) it is END (7).
            // From END (7) the sum 8 reaches MAX, so NONE is returned and the sequence stops.
            int next = (int)currentPanel + 1;
            return next >= (int)ResultPanelType.MAX ? ResultPanelType.NONE : (ResultPanelType)next;
        }
    }

    //現在表示しているパネル
    public ResultPanelType CurrentType
    {
        get { return currentPanel; }
    }

    /// <summary>
    /// Update runs the Procedure every frame. The WIN_LOGO click stores a function in proc.Func, so
    /// that function is retried each frame until the server result is ready.
    /// </summary>
    Procedure proc = new Procedure();
    private void Update()
    {
        if (proc != null)
            proc.Execute();
    }

    /// <summary>
    /// 結果パネルを表示
    /// </summary>
    /// <param name="showPanel"></param>
    public static void Show(ResultPanelType showPanel)
    {
        // Only the first call instantiates the prefab. Later calls reuse the existing instance and
        // restart the sequence from showPanel.
        if (SingletonBase<PanelResultManager>.Instance == null)
        {
            GameObject obj = UIManager.InstantiatePanel(_PATH, groupName);
            PanelResultManager manager = obj.GetComponent<PanelResultManager>();
        }

        SingletonBase<PanelResultManager>.Instance.Init(showPanel);
    }

    /// <summary>
    /// 警告
    /// 基本的に使わないで下さい。
    /// 強制で削除したい所だけで使ってます
    /// </summary>
    public static void Clear()
    {
        // Hands the whole group to UIManager.ClearGroup, outside the normal sequence that ends at
        // END.
        UIManager.ClearGroup(groupName);
    }

    public void Init(ResultPanelType showPanel)
    {
        // Hides all seven panels first, so no panel from an earlier run stays visible.
        PanelActive(ResultPanelType.NONE);
        if(SingletonBase<UIPartsManager>.Instance != null)
        {
            SingletonBase<UIPartsManager>.Instance.ReleaseTxtBuffer();
        }

        // A normal battle is checked first, and PVP is tried only when no BattleManager exists.
        // With neither, the sequence goes straight to END, which hides everything.
        BattleManager battleManager = BattleManager.Get();
        if (battleManager != null)
        {
            connector = battleManager.ResultConnecter;
            ShowPanel(showPanel);
        }
        else
        {
            PVPBattleManager vsBattleManager = PVPBattleManager.Inst;
            if (vsBattleManager == null)
            {
                ShowPanel(ResultPanelType.END);
                return;
            }

            //表示順のせいで見づらくなるので、順番入れ替え
            int exchange = (int)ResultPanelType.RESULT_EXP;
            // The RESULT_EXP slot trades places with the last slot, so in PVP, ShowPanelVS and
            // PanelActive act on the object that was last whenever they use the RESULT_EXP index,
            // and the other way round. With seven slots, that is the GAMEOVER slot. The swap runs
            // on every PVP Init, so a second call restores the original order.
            int changed = resultPanelList.Length - 1;
            GameObject exchanged = resultPanelList[exchange];
            resultPanelList[exchange] = resultPanelList[changed];
            resultPanelList[changed] = exchanged;

            connectorVS = vsBattleManager.Connector;
            ShowPanelVS(showPanel);
        }
    }

    public void ShowPanel(ResultPanelType type)
    {
        // currentPanel is set before the switch, so NextPanel, both inside the callbacks and in
        // the immediate skips below, steps from this panel.
        currentPanel = type;

        switch (type)
        {
            //ゲームクリア
            case ResultPanelType.WIN_LOGO:
                // Clicking doesn't advance by itself; it installs a poll in proc.Func that Update
                // repeats each frame. While the request hasn't succeeded or has no response, the
                // poll returns and tries again on the next frame. A missing connector ends the
                // sequence. On success the poll plays the sound, moves on and clears proc.Func so
                // it stops. Extra clicks only replace the pending poll.
                resultPanelList[(int)type].GetComponent<UIEventListener>().onClick = delegate(GameObject clickObj)
                {
                    //for safety
                    proc.Func = delegate()
                    {
                        //通信に失敗してたら先へ進まない
                        //リトライをかける API を叩く可能性がある
                        if (connector == null)
                        {
                            ShowPanel(ResultPanelType.END);
                            return;
                        }
                        if (!connector.IsSuccess)
                            return;

                        if (connector.Response == null)
                            return;

                        SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                        ShowPanel(NextPanel);
                        proc.Func = null;
                    };
                };
                PanelActive(type);
                break;

            //ランク変動有無
            case ResultPanelType.BATTLE_RANK_RESULT:
                { 
                    // The rank panel is skipped for character quests, the tutorial, raid bosses
                    // and seiha battles. The open sound still plays before moving on.
                    if ((BattleDataManager.quest_base != null && BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_CHARACTER) || Tutorial.TutorialManager.IsTutorial || BattleDataManager.is_raid_boss || BattleDataManager.seiha_base != null)
                    {
                        SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                        ShowPanel(NextPanel);
                        return;
                    }
                    else
                    {
                        PanelResultRank rankPanel = resultPanelList[(int)type].GetComponent<PanelResultRank>();
                        // The rank panel gets the callback that advances the sequence. Its
                        // StartAnim runs only after the panel's own open animation finishes.
                        rankPanel.Init(connector.Response, connector.ResponseType, () =>
                        {
                            SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                            ShowPanel(NextPanel);
                        });
                        PanelActive(type, (panelObj =>
                        {
                            if (rankPanel.StartAnim != null)
                                rankPanel.StartAnim();
                        }));
                    }
                }
                break;

            //フレンドリクエスト　有料スタミナを使った時だけ、表示する
            case ResultPanelType.FRIEND_REQ:
                // Skipped unless BattleDataManager.IsUseFriendRequest is set. The second Init
                // argument is false here and true in the PVP sequence.
                if(!BattleDataManager.IsUseFriendRequest)
                {
                    SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                    ShowPanel(NextPanel);
                    return;
                }
                else
                {
                    var friendPanel = resultPanelList[(int)type].GetComponent<PanelResultFriend>();
                    friendPanel.Init(() =>
                    {
                        ShowPanel(NextPanel);
                    }, false);
                    PanelActive(type, (panelObj =>
                    {
                        if (friendPanel.windowOpened != null)
                            friendPanel.windowOpened();
                    }));
                }
                break;

            //エキスパート経験値達成
            case ResultPanelType.RESULT_EXP:
                // Raid boss results skip the experience panel, matching the rank panel's raid
                // skip.
                if(BattleDataManager.is_raid_boss)
                {
                    SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                    ShowPanel(NextPanel);
                    return;
                }
                else
                {
                    PanelResultExp expPanel = resultPanelList[(int)type].GetComponent<PanelResultExp>();
                    // connector.ResponseType is passed along with the response; ShowPanelVS passes
                    // QUEST_VS instead.
                    expPanel.Init(connector.Response, connector.ResponseType, delegate ()
                    {
                        SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                        ShowPanel(NextPanel);
                    });
                    PanelActive(type, (panelObj =>
                    {
                        expPanel.StartAnim();
                    }));
                }
                break;

            //ランク達成
            case ResultPanelType.PLAYER_RANKUP:
                // With no rank-up, the sequence moves on without the open sound, unlike the other
                // skips.
                if (!connector.IsPlayerRankUp)
                {
                    ShowPanel(NextPanel);
                    return;
                }
                else
                {
                    PanelResultDetail detailPanel = resultPanelList[(int)type].GetComponent<PanelResultDetail>();
                    detailPanel.Init(connector.Response, connector.ResponseType);

                    // The OK button's handler is assigned only once the open animation has
                    // finished.
                    PanelActive(type, panelObj =>
                    {
                        detailPanel.okBtn.onClick =
                        delegate (GameObject click)
                        {
                            SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                            ShowPanel(NextPanel);
                        };
                    });
                }
                break;

            //アイテム獲得
            case ResultPanelType.ITEMOBTAIN:
                {
                    // Fever and ability flags start at zero and are filled only for a normal
                    // quest. A raid result supplies just its drop list, and any other ResponseType
                    // leaves dropList null.
                    SSvQuestResultPrize[] dropList = null;
                    int toha_fever_now = 0;
                    int toha_ability_up_flg = 0;
                    int raid_ability_up_flg = 0;
                    int kourin_ability_up_flg = 0;
                    switch (connector.ResponseType)
                    {
                        case QuestResult.ResultDispType.QUEST:
                            GameQuestResultResponse questResult = connector.Response as GameQuestResultResponse;
                            dropList = questResult.drop;
                            toha_fever_now = questResult.touha_fever_now;
                            toha_ability_up_flg = questResult.touha_ability_up_flg;
                            raid_ability_up_flg = questResult.raid_ability_up_flg;
                            kourin_ability_up_flg = questResult.kourin_ability_up_flg;
                            break;

                        case QuestResult.ResultDispType.QUEST_RAID:
                            GameRaidResultResponse raidResult = connector.Response as GameRaidResultResponse;
                            dropList = raidResult.drop;
                            break;
                    }
                    //ドロップが0の場合はスキップ
                    if (dropList == null || dropList.Length <= 0)
                    {
                        // Both a null and an empty drop list jump to END rather than NextPanel, so
                        // GAMEOVER is never reached from here.
                        ShowPanel(ResultPanelType.END);
                        return;
                    }

                    PanelResultItemList itemListPanel = resultPanelList[(int)type].GetComponent<PanelResultItemList>();
                    // Closing the item list also goes to END, skipping GAMEOVER, which follows
                    // ITEMOBTAIN in the enum.
                    itemListPanel.Init(dropList, toha_fever_now, toha_ability_up_flg, raid_ability_up_flg, kourin_ability_up_flg, () =>
                    {
                        SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                        ShowPanel(ResultPanelType.END);
                    });
                    PanelActive(type, (panelObj =>
                    {
                        if (itemListPanel.StartAnim != null)
                            itemListPanel.StartAnim();
                    }));
                }
                break;

            //ゲームオーバー
            case ResultPanelType.GAMEOVER:
                // GAMEOVER is shown only when it is passed in directly, since ITEMOBTAIN always
                // jumps to END. A click then advances to END.
                resultPanelList[(int)type].GetComponent<UIEventListener>().onClick = delegate (GameObject clickObj)
                {
                    ShowPanel(NextPanel);
                };
                PanelActive(type);
                break;

            case ResultPanelType.END:
            default:
                // PanelActive(END) matches none of the seven panels, so all of them are hidden.
                // Values outside the enum also land here.
                PanelActive(type);
                break;
        }
    }

    /// <summary>
    /// Mirrors ShowPanel for PVP battles: it reads connectorVS, passes QUEST_VS as the display type
    /// to each panel, and recurses into itself. Once Init picks this path, the whole sequence stays
    /// on it.
    /// </summary>
    public void ShowPanelVS(ResultPanelType type)
    {
        currentPanel = type;

        switch (type)
        {
            //ゲームクリア
            case ResultPanelType.WIN_LOGO:
                // Uses the same per-frame polling as the normal WIN_LOGO step, but on connectorVS.
                resultPanelList[(int)type].GetComponent<UIEventListener>().onClick = delegate (GameObject clickObj)
                {
                    //for safety
                    proc.Func = delegate ()
                    {
                        //通信に失敗してたら先へ進まない
                        //リトライをかける API を叩く可能性がある
                        if (connectorVS == null)
                        {
                            ShowPanelVS(ResultPanelType.END);
                            return;
                        }
                        if (!connectorVS.IsSuccess)
                            return;

                        if (connectorVS.Response == null)
                            return;

                        SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                        ShowPanelVS(NextPanel);
                        proc.Func = null;
                    };
                };
                PanelActive(type);
                break;

            //ランク変動有無
            case ResultPanelType.BATTLE_RANK_RESULT:
                {
                    // Uses the same skip conditions as the normal sequence, read from
                    // BattleDataManager rather than from the PVP connector.
                    if ((BattleDataManager.quest_base != null && BattleDataManager.quest_base.type == GameDef.QUEST_TYPE_CHARACTER) || Tutorial.TutorialManager.IsTutorial || BattleDataManager.is_raid_boss || BattleDataManager.seiha_base != null)
                    {
                        SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                        ShowPanelVS(NextPanel);
                        return;
                    }
                    else
                    {
                        PanelResultRank rankPanel = resultPanelList[(int)type].GetComponent<PanelResultRank>();
                        rankPanel.Init(connectorVS.Response, QuestResult.ResultDispType.QUEST_VS, () =>
                        {
                            SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                            ShowPanelVS(NextPanel);
                        });
                        PanelActive(type, (panelObj =>
                        {
                            if (rankPanel.StartAnim != null)
                                rankPanel.StartAnim();
                        }));
                    }
                }
                break;

            //フレンドリクエスト　有料スタミナを使った時だけ、表示する
            case ResultPanelType.FRIEND_REQ:
                if (!BattleDataManager.IsUseFriendRequest)
                {
                    SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                    ShowPanelVS(NextPanel);
                    return;
                }
                else
                {
                    var friendPanel = resultPanelList[(int)type].GetComponent<PanelResultFriend>();
                    friendPanel.Init(()=> 
                    {
                        ShowPanelVS(NextPanel);
                    }, true);
                    PanelActive(type, (panelObj => 
                    {
                        if (friendPanel.windowOpened != null)
                            friendPanel.windowOpened();
                    }));
                }
                break;

            //エキスパート経験値達成
            case ResultPanelType.RESULT_EXP:
                if (BattleDataManager.is_raid_boss)
                {
                    SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                    ShowPanelVS(NextPanel);
                    return;
                }
                else
                {
                    // After Init's swap, this index refers to the object that was originally in
                    // the last slot of resultPanelList.
                    PanelResultExp expPanel = resultPanelList[(int)type].GetComponent<PanelResultExp>();
                    expPanel.Init(connectorVS.Response, QuestResult.ResultDispType.QUEST_VS, delegate ()
                    {
                        SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                        ShowPanelVS(NextPanel);
                    });
                    PanelActive(type, (panelObj =>
                    {
                        expPanel.StartAnim();
                    }));
                }
                break;

            //ランク達成
            case ResultPanelType.PLAYER_RANKUP:
                if (!connectorVS.IsPlayerRankUp)
                {
                    ShowPanelVS(NextPanel);
                    return;
                }
                else
                {
                    PanelResultDetail detailPanel = resultPanelList[(int)type].GetComponent<PanelResultDetail>();
                    detailPanel.Init(connectorVS.Response, QuestResult.ResultDispType.QUEST_VS);

                    PanelActive(type, panelObj =>
                    {
                        detailPanel.okBtn.onClick =
                        delegate (GameObject click)
                        {
                            SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                            ShowPanelVS(NextPanel);
                        };
                    });
                }
                break;

            //アイテム獲得
            case ResultPanelType.ITEMOBTAIN:
                {
                    SSvQuestResultPrize[] dropList = null;
                    int toha_fever_now = 0;
                    int toha_ability_up_flg = 0;   //固有スキル解放
                    int raid_ability_up_flg = 0;
                    int kourin_ability_up_flg = 0;

                    // The response is cast to GameQuestVsResultResponse, and only its drop list
                    // and kourin flag are read. The fever, touha and raid values passed on stay
                    // zero.
                    GameQuestVsResultResponse questResult = connectorVS.Response as GameQuestVsResultResponse;
                    dropList = questResult.drop;
                    kourin_ability_up_flg = questResult.kourin_ability_up_flg;

                    //ドロップが0の場合はスキップ
                    if (dropList == null || dropList.Length <= 0)
                    {
                        ShowPanelVS(ResultPanelType.END);
                        return;
                    }

                    PanelResultItemList itemListPanel = resultPanelList[(int)type].GetComponent<PanelResultItemList>();
                    // InitVS is used in place of Init. Closing the list goes straight to END, as
                    // in the normal sequence.
                    itemListPanel.InitVS(dropList, toha_fever_now, toha_ability_up_flg, raid_ability_up_flg, kourin_ability_up_flg, () =>
                    {
                        SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                        ShowPanelVS(ResultPanelType.END);
                    });
                    PanelActive(type, (panelObj =>
                    {
                        if (itemListPanel.StartAnim != null)
                            itemListPanel.StartAnim();
                    }));
                }
                break;

            //ゲームオーバー
            case ResultPanelType.GAMEOVER:
                resultPanelList[(int)type].GetComponent<UIEventListener>().onClick = delegate (GameObject clickObj)
                {
                    ShowPanelVS(NextPanel);
                };
                PanelActive(type);
                break;

            case ResultPanelType.END:
            default:
                PanelActive(type);
                break;
        }
    }

    /// <summary>
    /// Shows at most one of the seven panels, the one equal to showPanel, and hides the rest; NONE
    /// and END hide all of them. When animFinished is given, an AnimationController is attached to
    /// the shown panel if absent, and the callback fires when its animation ends. This is how each
    /// step defers StartAnim or button wiring. A callback should be passed only with one of the
    /// seven panel types, because showPanel then indexes resultPanelList.
    /// </summary>
    private void PanelActive(ResultPanelType showPanel, Action<GameObject> animFinished = null)
    {
        resultPanelList[(int)ResultPanelType.WIN_LOGO].SetActive(showPanel == ResultPanelType.WIN_LOGO);
        resultPanelList[(int)ResultPanelType.BATTLE_RANK_RESULT].SetActive(showPanel == ResultPanelType.BATTLE_RANK_RESULT);
        resultPanelList[(int)ResultPanelType.FRIEND_REQ].SetActive(showPanel == ResultPanelType.FRIEND_REQ);
        resultPanelList[(int)ResultPanelType.RESULT_EXP].SetActive(showPanel == ResultPanelType.RESULT_EXP);
        resultPanelList[(int)ResultPanelType.PLAYER_RANKUP].SetActive(showPanel == ResultPanelType.PLAYER_RANKUP);
        resultPanelList[(int)ResultPanelType.ITEMOBTAIN].SetActive(showPanel == ResultPanelType.ITEMOBTAIN);
        resultPanelList[(int)ResultPanelType.GAMEOVER].SetActive(showPanel == ResultPanelType.GAMEOVER);

        if(animFinished != null)
        {
            //パネルのアニメーションをしているなら、終わるまで
            AnimationController anim = resultPanelList[(int)showPanel].AddComponentOnce<AnimationController>();
            anim.PlayAnim(0, -1, null, self =>
            {
                animFinished(self);
            });
        }
    }

    #region Mock
    /// <summary>
    /// Prefab path that Show instantiates when no manager exists yet.
    /// </summary>
    private const string _PATH = "Assets/Design/Prefabs/Battle/panel_result.prefab";
    #endregion
}
