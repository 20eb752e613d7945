/*
 * Handles the return from a battle. Start cancels asset downloads, begins the first-download wait,
 * resets Time.timeScale to 1 and installs ChangeScene in a Procedure that Update runs every frame.
 * ChangeScene returns early until FirstDownloadWaitMain reports that loading is done. It then
 * picks one route: tutorial progress, a versus-result route keyed by vs_type, or the externally
 * set ReturnScene. Each route either packs result data into a dictionary for
 * SceneManager.BackScene or calls ReturnToScene. Every versus route clears
 * BattleDataManager.vs_data after reading from it. Finally, ChangeScene clears the action-log
 * queue and the procedure, so the scene change is requested only once.
 */
using System;
using System.Collections.Generic;
using Tutorial;
using UnityEngine;

/// <summary>
/// ホーム画面に返るには必須クラスです。
/// また、起動した時最初に必要なプロセスを行います。
/// このクラスは最初に起動されます。
/// </summary>
[DisallowMultipleComponent]
public class ReturnMenuMain : SingletonBase<ReturnMenuMain>
{
    /// <summary>
    /// 返るシーン(外部から設定)
    /// </summary>
    public enum ReturnSceneType
    {
        /// <summary>
        /// クエストクリア
        /// </summary>
        QuestClear = 0,

        /// <summary>
        /// ミッションセレクト
        /// </summary>
        MissionSelect,

        /// <summary>
        /// タイトル(フレンド申請などの為経由)
        /// </summary>
        Title,

        /// <summary>
        /// チュートリアルシーン (広場/戦士の休憩所)
        /// </summary>
        Tutorial,
    }

    /// <summary>
    /// 返るシーンのタイプ
    /// </summary>
    public static ReturnSceneType ReturnScene { get; set; }

    /// <summary>
    /// Holds ChangeScene until it finishes; Update polls it every frame.
    /// </summary>
    private Procedure m_Proc;

    private void Start()
    {
        // The constructor only stores the action, unlike FuncExec, so the first attempt happens on
        // the first Update.
        this.m_Proc = new Procedure(this.ChangeScene);

        // ダウンロードのキャンセル
        BattleData.AssetManager.Cancel();

        // Starts the load that ChangeScene waits on through IsLoadDone.
        FirstDownloadWaitMain.LoadStart();

        // 戦闘終了時にバトル速度が戻らないバグの対応
        Time.timeScale = 1.0f;
    }

    private void Update()
    {
        // After ChangeScene clears the action, this call does nothing.
        this.m_Proc.Execute();
    }

    #region 事前処理

    /// <summary>
    /// シングルトンクラス開始
    /// </summary>
    protected override void OnSingletonAwake()
    {
    }
    /// <summary>
    /// シングルトンクラス終了
    /// </summary>
    protected override void OnSingletonDestroy()
    {
    }

    private void SendCompleteFadein()
    {
    }

    private void SendCompleteConnect()
    {
    }

    private void SendCompleteAssetBundle()
    {
    }

    private void SendCompleteFadeout()
    {
    }

    /// <summary>
    /// SendMessage用にメニューシーンへ返る
    /// </summary>
    void SendMessageBack()
    {
    }

    #endregion
    #region シーン変更処理

    /// <summary>
    /// 接続もアセットダウンロードも終わった時にシーンを変更します。
    /// </summary>
    private void ChangeScene()
    {
        // While loading continues, the method exits and the procedure stays installed, so it is
        // retried on the next frame.
        if (!FirstDownloadWaitMain.IsLoadDone)
        {
            return;
        }
        
        // Option-tutorial mode is left before any of the routing below runs.
        if (TutorialManager.IsOptionTutorial)
        {
            //バトル終了時モードの解除
            TutorialManager.BackOption();
        }

        // Only a running tutorial that skips neither the area nor the area battle advances here.
        // SubStep is read after NextTutorial, so the scene comes from the advanced step.
        if (TutorialManager.IsTutorial && !TutorialManager.IsSkipArea() && !TutorialManager.IsSkipAreaBattle())
        {
            //バトルデータが先
            TutorialManager.NextTutorial();
            TutorialManager.ChangeScene(TutorialManager.SubStep, false);
        }
        else if( !TutorialManager.IsTutorial && BattleDataManager.IsVsPlay )
        {
            // Versus results are routed only outside tutorials, and vs_data is read here without a
            // null check.
            VsDataManager.VSType vsType = BattleDataManager.vs_data.vs_type;
            //戻る先の必要データコレクション
            Dictionary<string,object> backSceneData = new Dictionary<string, object>();

            // A resultType of 1 counts as a pass in the SEIHA and QUEST routes.
            int resultType = BattleDataManager.vs_data.resultType;
            //戻るシーンが変わる

            if( vsType == VsDataManager.VSType.SEIHA_QUEST ) //勢力戦
            {
                // This route always sends pass_result true and ARENA mode, whatever the result
                // type.
                backSceneData[ "pass_result" ] = true;

                backSceneData[ "battle_mode" ] = DominationDatamodel.BATTLE_MODE.ARENA;

                backSceneData[ "quest_id" ] = BattleDataManager.quest_id.ToString();

                backSceneData[ "result_type" ] = resultType;

                //response以外はパスしてるのでこれだけ
                GameQuestArenaSeihaResultResponse response = BattleDataManager.vs_data.resultResponse as GameQuestArenaSeihaResultResponse;
                // The cast gives null for any other response type, in which case the unlock and
                // raid keys are left out of the dictionary entirely.
                if (response != null)
                {
                    MissionSelectionDataInfo.UnlockQuest unlockInfo = new MissionSelectionDataInfo.UnlockQuest();
                    // The single next_id is wrapped in a one-element array, to match the list form
                    // used by the other routes.
                    unlockInfo.unlockIds = new int[] { response.next_id };
                    unlockInfo.unlockUnitQuest = response.quest_unit;
                    backSceneData[ "unlock_quest_id" ] = unlockInfo;
                    
                    // 勢力戦のレイドイベント報酬情報を設定
                    backSceneData[ "raid_unit_id" ] = response.raid_unit_id;
                    backSceneData[ "raid_level" ] = response.raid_lv;
                }


                // first_clear is true unless quest_status equals 1. For example, a quest_status of
                // 0 gives true and a quest_status of 1 gives false.
                if( resultType == 1 )
                {
                    // 初回報酬用
                    backSceneData[ "first_clear" ] = !( BattleDataManager.quest_status == 1 );
                    
                    //バトルデータ破棄
                    BattleDataManager.vs_data = null;

                    //シーンを変更
                    SceneManager.BackScene( backSceneData );
                }
                else
                {
                    // The index has to be read before vs_data is cleared on the next line, because
                    // it lives inside vs_data.
                    int changeSceneIndex = BattleDataManager.vs_data.changeSceneIndex;
                    //バトルデータ破棄
                    BattleDataManager.vs_data = null;

                    // When MissionTypeChagneScene.ChangeScene returns false, the route falls back
                    // to BackScene with the result and battle type. result_type is written again
                    // with the same value.
                    if( !MissionTypeChagneScene.ChangeScene( changeSceneIndex ) )
                    {
                        backSceneData[ "result_type" ] = resultType;
                        backSceneData[ "battle_type" ] = vsType;
                        //シーンを変更
                        SceneManager.BackScene( backSceneData );
                    }
                }
            }
            else if( vsType == VsDataManager.VSType.MULTI ) //マルチ
            {
                // An error end goes straight to MyPage with no result data. Here vs_data is
                // cleared after the scene call, whereas the other routes clear it first.
                if( BattleDataManager.vs_data.multiErrorEnd )
                {
                    SceneManager.ReturnToScene( SceneManager.SceneList.MyPage,
                                               SceneManager.Type.Object,
                                               true ,
                                               0.3f );
                    // バトルデータ破棄
                    BattleDataManager.vs_data = null;
                }
                else
                {
                    // The cast gives null when the response is missing or of another type.
                    GameMultiBattleResultResponse multiResultResponse = BattleDataManager.vs_data.resultResponse as GameMultiBattleResultResponse;
                    //強制終了だった場合に拠点に返すために情報を渡す
                    if ( multiResultResponse != null
                        && 1 == multiResultResponse.is_destroy )
                    {
                        // The battle data is passed only when is_destroy equals 1.
                        backSceneData[ "multiData" ] = BattleDataManager.vs_data.multiBattleData;
                    }

                    backSceneData[ "enemy_type" ] = BattleDataManager.vs_data.multiBattleData.enemyType;

                    // In both arms battle_res ends up as the same resultResponse object; only the
                    // static type of the reference differs.
                    if ( multiResultResponse == null )
                    {
                        backSceneData[ "battle_res" ] = BattleDataManager.vs_data.resultResponse;
                    }
                    else
                    {
                        backSceneData[ "battle_res" ] =  multiResultResponse;
                    }

                    //バトルデータ破棄
                    BattleDataManager.vs_data = null;

                    //シーンを変更
                    SceneManager.BackScene( backSceneData );
                }
            }
            else if( vsType == VsDataManager.VSType.QUEST )
            {
                // Both objects start empty, so unlock_quest_id and drop_list are present even when
                // there is no response.
                MissionSelectionDataInfo.DropData dropInfo = new MissionSelectionDataInfo.DropData();
                MissionSelectionDataInfo.UnlockQuest unlockInfo = new MissionSelectionDataInfo.UnlockQuest();
                if (BattleDataManager.vs_data.resultResponse != null)
                {
                    GameQuestVsResultResponse response = BattleDataManager.vs_data.resultResponse as GameQuestVsResultResponse;

                    dropInfo.clear = response.clear;
                    dropInfo.comp = response.comp;
                    dropInfo.drop = response.drop;

                    unlockInfo.unlockIds = response.next_id_list;
                    unlockInfo.unlockUnitQuest = response.quest_unit;
                }

                //バトルデータ破棄
                BattleDataManager.vs_data = null;

                // With resultType 1 and quest_status 0, both pass_result and first_clear are true.
                // With resultType 2, both are false whatever the status.
                bool pass_result = resultType == 1;

                //シーンを変更
                SceneManager.BackScene(new Dictionary<string, object>()
                { 
                    { "pass_result", pass_result },
                    { "quest_id", BattleDataManager.quest_id.ToString() },
                    { "first_clear", pass_result && !( BattleDataManager.quest_status == 1 ) },
                    { "unlock_quest_id", unlockInfo },
                    { "drop_list", dropInfo },
                });
            }
            else //vsQuest,dominaion,self
            {
                //戻るシーン
                backSceneData[ "result_type" ] = resultType;
                // The remaining versus types pass only the result type and battle type.
                backSceneData[ "battle_type" ] = vsType;

                //バトルデータ破棄
                BattleDataManager.vs_data = null;
                
                //シーンを変更
                SceneManager.BackScene( backSceneData );
            }
        }
        else
        {
            // The dummy-data flag is cleared before any non-versus route runs.
            DataContext.IsDummy = false;

            // ReturnScene is a static property that must be set before this scene runs;
            // ChangeScene does not reset it.
            switch( ReturnScene )
            {
                case ReturnSceneType.QuestClear:
                    // Debug and aging runs go straight to mission selection and carry no result
                    // data.
                    if (BattleDataManager.IsDebug
                        || DebugMenu.QuestAging.IsAging)
                    {
                        SceneManager.ReturnToScene(SceneManager.SceneList.MissionSelection,
                                 SceneManager.Type.Object,
                                 false,
                                 0.3f);
                    }
                    else if (BattleDataManager.seiha_base != null)
                    {
                        // This route reports NORMAL battle mode. unitId and raidLevel stay 0 when
                        // there is no result response.
                        MissionSelectionDataInfo.UnlockQuest unlockInfo = new MissionSelectionDataInfo.UnlockQuest();

                        int unitId = 0;
                        int raidLevel = 0;
                        if (BattleManager.Get().ResultConnecter.Response != null)
                        {
                            GameQuestSeihaResultResponse response = BattleManager.Get().ResultConnecter.Response as GameQuestSeihaResultResponse;
                            // As in the arena route, the single next_id becomes a one-element
                            // array.
                            unlockInfo.unlockIds = new int[] { response.next_id };

                            unitId = response.raid_unit_id;
                            raidLevel = response.raid_lv;

                            unlockInfo.unlockUnitQuest = response.quest_unit;
                        }

                        //シーンを変更
                        SceneManager.BackScene(new Dictionary<string, object>()
				        {
					        { "pass_result", true },
					        { "battle_mode", DominationDatamodel.BATTLE_MODE.NORMAL },
					        { "quest_id", BattleDataManager.quest_id.ToString() },
					        { "first_clear", !( BattleDataManager.quest_status == 1 ) },
					        { "unlock_quest_id", unlockInfo },
					        { "raid_unit_id", unitId },
					        { "raid_level", raidLevel },
				        });
                    }
                    // a raid boss's battle (its quest of type QUEST_TYPE_RAID_BOSS) also got its result as GameRaidResultResponse
                    else if (DataContext.GetQuestBaseData(BattleDataManager.quest_id).type == GameDef.QUEST_TYPE_RAID || BattleDataManager.is_raid_boss)
                    {
                        // Raid results carry only unlock ids; neither first_clear nor drop_list is
                        // sent.
                        MissionSelectionDataInfo.UnlockQuest unlockInfo = new MissionSelectionDataInfo.UnlockQuest();
                        if (BattleManager.Get().ResultConnecter.Response != null)
                        {
                            GameRaidResultResponse response = BattleManager.Get().ResultConnecter.Response as GameRaidResultResponse;
                            unlockInfo.unlockIds = response.next_id_list;
                        }

                        //シーンを変更
                        SceneManager.BackScene( new Dictionary<string, object>()
                        {
                            { "pass_result", true },
                            { "quest_id", BattleDataManager.quest_id.ToString() },
                            { "unlock_quest_id", unlockInfo }
                        } );
                    }
                    else
                    {
                        // This is the plain-quest route; its dictionary has the same keys as the
                        // versus QUEST route, but pass_result is fixed at true.
                        MissionSelectionDataInfo.DropData dropInfo = new MissionSelectionDataInfo.DropData();
                        MissionSelectionDataInfo.UnlockQuest unlockInfo = new MissionSelectionDataInfo.UnlockQuest();
                        if (BattleManager.Get().ResultConnecter.Response != null)
                        {
                            GameQuestResultResponse response = BattleManager.Get().ResultConnecter.Response as GameQuestResultResponse;

                            dropInfo.clear = response.clear;
                            dropInfo.comp = response.comp;
                            dropInfo.drop = response.drop;

                            unlockInfo.unlockIds = response.next_id_list;
                            unlockInfo.unlockUnitQuest = response.quest_unit;
                        }

                        //シーンを変更
                        SceneManager.BackScene(new Dictionary<string, object>()
				        { 
					        { "pass_result", true },
					        { "quest_id", BattleDataManager.quest_id.ToString() },
					        { "first_clear", !( BattleDataManager.quest_status == 1 ) },
					        { "unlock_quest_id", unlockInfo },
					        { "drop_list", dropInfo },
				        });
                    }
                    break;
                // Returning to mission select passes only the quest id.
                case ReturnSceneType.MissionSelect:
                    //シーンを変更
                    SceneManager.BackScene(new Dictionary<string, object>()
                    { 
                        { "quest_id", BattleDataManager.quest_id.ToString() }, 
                    });
                    break;
                case ReturnSceneType.Title:
                    // Goes to the title scene with no result data.
                    SceneManager.ReturnToScene( SceneManager.SceneList.Title,
                                               SceneManager.Type.Object,
                                               false ,
                                               0.3f );
                    break;
                case ReturnSceneType.Tutorial:
                    // Unlike the tutorial route above, this one changes to the current SubStep
                    // without advancing it first.
                    TutorialManager.ChangeScene(TutorialManager.SubStep, false);
                    break;
            }
        }

        // Runs after every route, including the tutorial and all versus routes.
        Heaven.ToolLog.SetLogAction(EventDefine.queue_clear);
        
        // Clearing the action stops Update from calling ChangeScene again.
        this.m_Proc.Func = null;
    }
    #endregion
}
