/*
 * Runs a scripted battle tutorial as a list of BTSBase steps that are worked through one at a
 * time. Initialize opens a UI group for the tutorial panel, hands that panel to BTSBase, caches
 * the EnemyManager, builds the step list for the requested tutorial type and initializes
 * BTCollider. PlayTutorial prepares the first step and puts enemy waves into TutorialWait mode.
 * Each frame Update polls the current step and, once it reports done, NextSequence exits it,
 * prepares the next one and switches the wave mode to match it. Terminate reverses Initialize and
 * releases every character's stop state.
 */
using UnityEngine;
using Battle.Tutorial.Internal;
using Battle.Tutorial.UI;

namespace Battle.Tutorial {
    public class BattleTutorialController : MonoBehaviour
    {
        /// <summary>
        /// Guide text resources for tutorial 1, read in order by the counter in CreateTutorial01;
        /// its three entries match the three text steps there.
        /// </summary>
        public static readonly string[] TutorialGuideTextPaths1 = new  string[] { 
            "Assets/Resources/Tutorial/Battle/Episode/Battle01/battle_tutorial_episode_01_001",
            "Assets/Resources/Tutorial/Battle/Episode/Battle01/battle_tutorial_episode_01_009",
            "Assets/Resources/Tutorial/Battle/Episode/Battle01/battle_tutorial_episode_01_010",
        };
        
        /// <summary>
        /// Guide text resources for tutorial 2. CreateTutorial02 reads the array but none of its
        /// steps use these paths.
        /// </summary>
        public static readonly string[] TutorialGuideTextPaths2 = new  string[] { 
            "Assets/Resources/Tutorial/Battle/Episode/Battle02/battle_tutorial_episode_02_001",
            "Assets/Resources/Tutorial/Battle/Episode/Battle02/battle_tutorial_episode_02_002",
            "Assets/Resources/Tutorial/Battle/Episode/Battle02/battle_tutorial_episode_02_003",
            "Assets/Resources/Tutorial/Battle/Episode/Battle02/battle_tutorial_episode_02_004",
        };
        
        /// <summary>
        /// Guide text resources for tutorial 3. CreateTutorial03 reads all eight entries in order
        /// through its counter, so adding a text step there needs a matching entry here.
        /// </summary>
        public static readonly string[] TutorialGuideTextPaths3 = new  string[] { 
            "Assets/Resources/Tutorial/Battle/Episode/Battle03/battle_tutorial_episode_03_001",
            "Assets/Resources/Tutorial/Battle/Episode/Battle03/battle_tutorial_episode_03_002",
            "Assets/Resources/Tutorial/Battle/Episode/Battle03/battle_tutorial_episode_03_003",
            "Assets/Resources/Tutorial/Battle/Episode/Battle03/battle_tutorial_episode_03_004",
            "Assets/Resources/Tutorial/Battle/Episode/Battle03/battle_tutorial_episode_03_005",
            "Assets/Resources/Tutorial/Battle/Episode/Battle03/battle_tutorial_episode_03_006",
            "Assets/Resources/Tutorial/Battle/Episode/Battle03/battle_tutorial_episode_03_007",
            "Assets/Resources/Tutorial/Battle/Episode/Battle03/battle_tutorial_episode_03_008",
        };

        /// <summary>
        /// Prefab created inside the tutorial UI group when Initialize runs.
        /// </summary>
        public  const  string  PanelBattleTutorialPrefab  = "Assets/Design/Prefabs/Battle/panel_battle_tutorial.prefab";
        /// <summary>
        /// UI group opened in Initialize and cleared in Terminate, which destroys the tutorial
        /// panel created under it.
        /// </summary>
        public  const  string  BattleTutorialUIGroupName   = "battle_tutorial";
        /// <summary>
        /// Index into sequence of the step being played; NextSequence only increases it.
        /// </summary>
        private int            currentSequenceIndex        = 0;
        /// <summary>
        /// Steps of the selected tutorial; it stays null if Initialize gets a type other than the
        /// three handled.
        /// </summary>
        private BTSBase[]      sequence                    = null;
        /// <summary>
        /// Cached in Initialize so PlayTutorial and NextSequence can switch wave modes without
        /// looking the manager up again.
        /// </summary>
        private EnemyManager   enemyManagerCache           = null;
        /// <summary>
        /// Set by PlayTutorial and cleared when NextSequence runs past the last step; Update only
        /// drives steps while it is true.
        /// </summary>
        private bool           isPlaying                   = false;

        /// <summary>
        /// 再生中か
        /// </summary>
        public bool IsPlaying { get { return this.isPlaying; } }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize(BattleTutorialType useTutorial = BattleTutorialType.Tutorial1)
        {
            //======================================================================
            // UIコントローラーの初期化

            UIManager.BeginGroup(BattleTutorialUIGroupName);
            // The panel is created between BeginGroup and EndGroup so it belongs to the tutorial
            // group and is removed by ClearGroup in Terminate.
            PanelBattleTutorial ui_controller = UIManager.InstantiatePanel(PanelBattleTutorialPrefab).GetComponent<PanelBattleTutorial>();
            
            // BTSBase keeps the panel statically, so every step built afterwards can reach the
            // same UI controller.
            BTSBase.Initialize(ui_controller);
            
            UIManager.EndGroup();
            
            // Requires an EnemyManager to exist already, because later wave-mode calls use this
            // cached reference.
            this.enemyManagerCache = EnemyManager.Get();

            //======================================================================
            // シーケンスの構築
            
            if(useTutorial == BattleTutorialType.Tutorial1)
            {
                // Only Tutorial1, Tutorial2 and Tutorial3 build a list; any other value leaves
                // sequence as it was.
                this.sequence = this.CreateTutorial01();
            }else if(useTutorial == BattleTutorialType.Tutorial2)
            {
                this.sequence = this.CreateTutorial02();
            }else if(useTutorial == BattleTutorialType.Tutorial3)
            {
                this.sequence = this.CreateTutorial03();
            }
            
            // Set up after the step list exists and torn down first in Terminate.
            BTCollider.Initialize();
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void    Terminate()
        {
            // Teardown runs in reverse order to Initialize: collider, then the steps' shared panel
            // reference, then the UI group.
            BTCollider.Terminate();
            
            BTSBase.Terminate();
            UIManager.ClearGroup(BattleTutorialUIGroupName);
            
            // 各キャラクターの停止状態を解除
            CharaManager.AllChara().ReadonlyForEach((chara) =>
                                                    {
                                                        // Steps can freeze characters during the tutorial,
                                                        // so every character is unfrozen here whatever step
                                                        // the tutorial stopped on.
                                                        chara._animInfo.ChangeStopState(false);
                                                    });
        }

        /// <summary>
        /// チュートリアルの再生開始
        /// </summary>
        public void PlayTutorial()
        {
            // The step at the current index is prepared before the index is set to 0. On a fresh
            // component the index is already 0, so the first step is the one prepared.
            this.sequence[this.currentSequenceIndex].Prepare();
            this.currentSequenceIndex = 0;
            
            // The first step starts in wait mode. Later steps choose between play and wait mode in
            // NextSequence based on IsPlayable.
            this.enemyManagerCache.ChangeWaveMode(WaveMode.TutorialWait);
            this.isPlaying = true;
        }

        /// <summary>
        /// チュートリアル1の生成
        /// </summary>
        private BTSBase[]    CreateTutorial01()   
        {
            // Each text_paths[counter++] below reads the next guide text, so the order of those
            // steps must match the order of TutorialGuideTextPaths1.
            int      counter     = 0;
            string[] text_paths  = BattleTutorialController.TutorialGuideTextPaths1;

            // Steps run strictly in array order. Each one stays current until its Update returns
            // true, and BTSEnd closes the list.
            return new BTSBase[]
            {
                new BTSBattleStartWait(BattleTutorialType.Tutorial1),
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSTimerWait(0.5f),
                new BTSSwitchUIVisible(Localization.Get("TUTORIAL_BATTLE_TITLE_MAIN_01"), BTSUIObjectType.MissionTitle, true),
                new BTSTimerWait(2.0f),
                new BTSSwitchUIVisible(string.Empty, BTSUIObjectType.MissionTitle, false),
                new BTSSwitchUIVisible(Localization.Get("TUTORIAL_BATTLE_TITLE_SUB_01"), BTSUIObjectType.MissionCount, true),
                new BTSSwitchUIVisible(Localization.Get("TUTORIAL_BATTLE_TITLE_SUB_02"), BTSUIObjectType.MissionCount2, true),
                new BTSEnemyAppearWait(1),
                new BTSCharaMoveAndEnemyDestroy(1, true, true),
                new BTSTimerWait(1.0f),
                new BTSSwitchUIVisible(string.Empty, BTSUIObjectType.MissionCount, false),
                new BTSSwitchUIVisible(string.Empty, BTSUIObjectType.MissionCount2, false),
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSParameterChange(ParameterChangeType.AddManaForAll),
                new BTSParameterChange(ParameterChangeType.ChargeMind),
                new BTSSwitchUIVisible(Localization.Get("TUTORIAL_BATTLE_TITLE_MAIN_03"), BTSUIObjectType.MissionTitle, true),
                new BTSTimerWait(2.0f),
                new BTSEnemyAppearWait(3),
                new BTSSwitchUIVisible(string.Empty, BTSUIObjectType.MissionTitle, false),
                new BTSSwitchUIVisible(Localization.Get("TUTORIAL_BATTLE_TITLE_SUB_03"), BTSUIObjectType.MissionCount, true),
                new BTSSwitchUIVisible(Localization.Get("TUTORIAL_BATTLE_TITLE_SUB_04"), BTSUIObjectType.MissionCount2, true),
                new BTSSwitchUIVisible(Localization.Get("TUTORIAL_BATTLE_TITLE_SUB_02"), BTSUIObjectType.MissionCount3, true),
                new BTSUseMindAndSkillAndDestroyEnemy(1, 1, true, true),
                new BTSTimerWait(1.0f),
                new BTSSwitchUIVisible(string.Empty, BTSUIObjectType.MissionCount, false),
                new BTSSwitchUIVisible(string.Empty, BTSUIObjectType.MissionCount2, false),
                new BTSSwitchUIVisible(string.Empty, BTSUIObjectType.MissionCount3, false),
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSEnd(),
            };
        }
        
        /// <summary>
        /// チュートリアル2の生成
        /// </summary>
        private BTSBase[]    CreateTutorial02()   
        {            
            // The list holds only BTSEnd, so this tutorial finishes on the first step switch after
            // it starts.
            string[] text_paths  = BattleTutorialController.TutorialGuideTextPaths2;

            return new BTSBase[]
            {
                new BTSEnd(),
            };
        }
        
        /// <summary>
        /// チュートリアル3の生成
        /// </summary>
        private BTSBase[]    CreateTutorial03()   
        {
            // The eight counter++ reads below use up TutorialGuideTextPaths3 in order; one more
            // text step would index past the array.
            int      counter     = 0;
            string[] text_paths  = BattleTutorialController.TutorialGuideTextPaths3;

            // Tutorial 3 mixes waits on timers, enemies and UI effects with guide texts. Each step
            // must report done before the next one is prepared.
            return new BTSBase[]
            {
                new BTSBattleStartWait(BattleTutorialType.Tutorial3),
                new BTSEpisodePlay(15100003,151005),
                new BTSTimerWait(1.0f),
                new BTSSwitchUIVisible(BTSUIObjectType.BattleshipGuide, true),
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSSwitchUIVisible(BTSUIObjectType.BattleshipGuide, false),
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSUIDirectionWait(UIDirectionType.CaptainCutin, true),
                new BTSTimerWait(1.0f, true),
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSTimerWait(0.5f),
                new BTSEnemyAppearWait(1),
                new BTSDestoryEnemyWait(true, false),
                new BTSUIDirectionWait(UIDirectionType.WaveScrollWithPositioning1, true), 
                new BTSCharaChangeSelectd(1),
                
                new BTSEnemyAppearWait(1),
                new BTSEnemySkillWait(1),
                
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSCharaMove(1, 6, 1, MoveTargetType.Battleship),
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSCharaHealWait(1),
                new BTSTimerWait(0.5f),
                new BTSSwitchUIVisible(BTSUIObjectType.HealEndApper, true),
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSSwitchUIVisible(BTSUIObjectType.HealEndApper, false),
                new BTSTimerWait(0.5f),
                new BTSDestoryEnemyWait(true, false),
                new BTSUIDirectionWait(UIDirectionType.WaveScrollWithPositioning1, true),
                new BTSUIDirectionWait(UIDirectionType.BossWarning, true),
                new BTSTimerWait(0.5f),
                new BTSEnemyAppearWait(1),
                
                new BTSTimerWait(1.0f),
                new BTSUIDirectionWait(UIDirectionType.ManaChargeCutin, true),
                new BTSTimerWait(0.5f, false),
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSTimerWait(0.5f),
                new BTSDestoryEnemyWait(true, false),
                new BTSEpisodePlay(text_paths[counter++]),
                new BTSEnd(),
            };
        }

        /// <summary>
        /// 毎フレームの処理
        /// </summary>
        void Update()
        {
            // While a tutorial skip area is active, no step advances and the current step keeps
            // waiting.
            if (global::Tutorial.TutorialManager.IsSkipArea() ||
                global::Tutorial.TutorialManager.IsSkipAreaBattle())
            {
                // The early return also skips polling the step, so its Update is not called on
                // these frames.
                return;
            }
            else
            {
                // 再生中なら、シーケンスを進行
                if (isPlaying == true && sequence[currentSequenceIndex].Update() == true)
                {
                    // If the last step has just finished, NextSequence returns false and playback
                    // stops; otherwise it keeps playing from the newly prepared step.
                    this.isPlaying = this.NextSequence();
                }
            }
        }
        
        /// <summary>
        /// シーケンスを進める
        /// </summary>
        private bool     NextSequence()
        {
            // With no sequence this returns false, which stops playback in Update.
            if (sequence != null)
            {
                // 終了処理
                sequence[currentSequenceIndex].Exit();

                // 次のシーケンスが存在する場合は初期化してから次のシーケンスへ
                if (currentSequenceIndex < sequence.Length - 1)
                {
                    // Only reached when a next step exists. For example, with 3 steps at index 2,
                    // the check 2 < 2 fails and the method returns false after exiting the final
                    // step.
                    ++currentSequenceIndex;

                    // 初期化
                    sequence[currentSequenceIndex].Prepare();

                    // 再生可能かどうかでモードの変更
                    if (sequence[currentSequenceIndex].IsPlayable == true)
                    {
                        // A playable step lets enemy waves run.
                        this.enemyManagerCache.ChangeWaveMode(WaveMode.TutorialPlay);
                    }
                    else
                    {
                        // A non-playable step holds the waves in TutorialWait. The extra true
                        // argument is passed only on this path, not in PlayTutorial.
                        this.enemyManagerCache.ChangeWaveMode(WaveMode.TutorialWait, true);
                    }
                    
                    // The drag marker may not exist; when it does, any markers left by the
                    // previous step are cleared.
                    if (DragMarker.Instance != null)
                    {
                        DragMarker.Instance.ResetAll();
                    }

                    // Returning true keeps isPlaying set so Update polls the new step next frame.
                    return true;
                }
            }

            // Returned both when there is no sequence and after the last step has exited.
            return false;
        }
    }
}
