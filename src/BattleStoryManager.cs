/*
 * Plays story episodes over the battle screen. The constructor builds the story panel and its
 * EpisodePlayer only when BattleDataManager.IsStoryPlay is set; otherwise both stay null. Start
 * looks up drama data for the quest and a timing, or takes story text directly, then shows the
 * panel, starts the episode and, for the timing overload, hides the battle GUI. endStory is passed
 * to the player as its finish callback and restores the battle GUI. multipleEpisodePlay chains
 * several episodes by recursing with the next index, and Dispose removes the panel.
 */
using System;
using UnityEngine;
using Heaven;

/// <summary>
/// ストーリーの管理マネージャー.
/// 使用例)
/// BattleStoryManager _storyManager = new BattleStoryManager(BattleDataManager.DataBattle.QuestId);
/// _storyManager.Start(4);
/// </summary>
/// <date>
/// 2015/10/19
/// </date>
public class BattleStoryManager : IDisposable
{
    private GameObject storyPanel = null;           // UIの格納先
    private EpisodePlayer player = null;            // UIのスクリプト先
    private int questID;                            // クエストID

    /// <summary>
    /// ストーリー再生中かどうかを調べる
    /// </summary>
    /// <returns>再生中か</returns>
    public bool IsPlaying
    {
        get; private set;
    }

    /// <summary>
    /// プレイヤーを取得
    /// ("player_battle_story_theater"プレイヤーの存在チェック用)
    /// </summary>
    /// <returns>プレイヤー情報</returns>
    public EpisodePlayer Player
    {
        get { return player; }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="questID">クエストID</param>
    public BattleStoryManager(int questID)
    {
        // ストーリー再生するかしないか
        if (BattleDataManager.IsStoryPlay)
        {
            // クエストIDセット
            this.questID = questID;

            // UIプレハブ作成
            UIManager.BeginGroup("battle");
            // Created inside the "battle" UI group and deactivated right after, so nothing shows
            // until a story is started.
            this.storyPanel = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/StorySystem/Prefab/panel_story.prefab"));
            UIManager.EndGroup();

            // 変数にストーリー表示情報UIを格納
            this.player = this.storyPanel.GetComponent<EpisodePlayer>();
            this.player.gameObject.SetActive(false);
        }
        this.IsPlaying = false;
    }

    /// <summary>
    /// デストラクタ:当解放.
    /// </summary>
    public void Dispose()
    {
        // 変数破棄
        this.player = null;

        // UIの削除
        if (this.storyPanel != null)
        {
            // Because of this check, Dispose works whether or not the constructor built the panel.
            UIManager.RemoveUIObject(this.storyPanel);
        }

        // UI情報の削除
        this.storyPanel = null;

        // UIの稼働判定フラグ
        this.IsPlaying = false;
    }

    /// <summary>
    /// ストーリースタート.
    /// </summary>
    /// <param name="timming">再生タイミング</param>
    /// <param name="isWave">ウェーブ開始時の再生かどうか</param>
    /// <param name="logButtonEnable">ログボタンを有効にするかどうか</param>
    public void Start(int timming, bool isWave = false, bool logButtonEnable = true)
    {
        // ストーリー実行判定
        if (!BattleDataManager.IsStoryPlay) { return; }
        // A wave-start call with timing 0 never plays a story.
        if (isWave && timming == 0)
            return;

        // ストーリー表示タイミング照合
        SSvDramaBaseData spvDramaData = DataContext.GetDramaBaseData(this.questID, timming);

        // ストーリーデータ設定
        if (spvDramaData != null)
        {
            // ストーリー表示用パネル表示.
            this.storyPanel.SetActive(true);

            // ストーリーデータ設定.
            this.player.LoadDramaData(spvDramaData.story, this.endStory);

            // ストーリー再生開始
            this.player.StartEpisode(logButtonEnable);
            // IsPlaying stays true until endStory runs from the player's finish callback.
            this.IsPlaying = true;

            // The battle GUI panel is hidden while the episode plays; endStory shows it again and
            // refreshes it.
            InterfaceManager _ifm = InterfaceManager.Get();
            if (_ifm != null)
                _ifm._panelBattleGUI.gameObject.SetActive(false);
            if (PVPInterfaceManager.Inst != null)
                PVPInterfaceManager.Inst.SetActive(false);
            // ログデータ追加
            ToolLog.SetLogAction(LogAction.event_24);
        }
    }

    /// <summary>
    /// ストーリー開始(JSON直接指定バージョン
    /// </summary>
    /// <param name="text">JSONテキスト</param>
    public void Start(string text, bool logButtonEnable = true)
    {
        // Unlike the timing overload, this one neither checks IsStoryPlay nor hides the battle
        // GUI, and an empty text does nothing.
        if(text != string.Empty)
        {
            // ストーリー表示用パネル表示.
            this.storyPanel.SetActive(true);

            // ストーリーデータ設定.
            this.player.LoadDramaData(text, this.endStory);

            // ストーリー再生開始
            this.player.StartEpisode(logButtonEnable);
            this.IsPlaying = true;
        }
    }


    /// <summary>
    /// ストーリーの破棄.
    /// Playerモードじゃない時に表示側の後始末.
    /// </summary>
    private void endStory()
    {
        // 稼働判定
        this.IsPlaying = false;

        //ビュー消す
        this.storyPanel.SetActive(false);

        //PlayerModeじゃない時表示側の後始末する
        player.Unload();

        InterfaceManager _ifm = InterfaceManager.Get();
        if (_ifm != null)
        {
            _ifm._panelBattleGUI.gameObject.SetActive(true);

            // タイムリミットの停止に合わせて、ターン数Barを再度表示
            _ifm.UpdatePanel();
        }
    }

    /// <summary>
    /// 複数エピソードを連続して再生する
    /// サーバーに依存しないため細かい復帰オプションが書き辛いので当クラス内で行う
    /// </summary>
    /// <param name="episodes"></param>
    /// <param name="start_num"></param>
    public void multipleEpisodePlay(string[] episodes, int start_num = 0)
    {
        // Each episode is loaded and downloaded; the first callback starts it and the second
        // continues with the next index. With three episodes, indexes 0, 1 and 2 play in turn, and
        // the call with index 3 reaches endStory.
        if(this.player != null && episodes != null)
        {
            if (start_num < episodes.Length && episodes.Length > 0)
            {
                player.LoadDramaAndDownload(episodes[start_num],
                    () =>
                    {
                        // These null checks cover a callback that fires after Dispose has cleared
                        // the player.
                        if (this.player != null && episodes != null)
                        {
                            player.StartEpisode();
                        }
                    },
                    () =>
                    {
                        if (this.player != null && episodes != null)
                        {
                            this.multipleEpisodePlay(episodes, start_num + 1);
                        }
                    }
                );
            }
            //end
            else
            {
                // Reached once the index passes the last episode, or at once for an empty array;
                // this hides the panel and restores the battle GUI.
                this.endStory();
            }
        }
    }
}
