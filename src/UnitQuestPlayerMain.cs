/*
 * Plays a list of drama stories in sequence, either as its own scene with a "drama_list" argument
 * or on top of another scene through CreateAdditiveScene. Assets for all stories are downloaded
 * first. One EpisodePlayer panel then plays each story in turn behind a fade to black, and each
 * story's finish callback starts the next. After the last story, the player is removed, voices and
 * assets are unloaded, the previous BGM restarts, the end callback runs, and the scene is left or
 * removed. A touch-blocking panel stays active whenever no story is playing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UnitQuestPlayerMain : SingletonBase<UnitQuestPlayerMain> {

    public delegate void DelegateEndScene();
    public DelegateEndScene OnEndScene;

	private const string EpisodePlayerPrefabPath = "Assets/Design/MenuUI/MenuFlow/StorySystem/Prefab/panel_story.prefab";
	
	/// <summary>
	/// Group name for the UI this class creates; the touch-blocking panel uses this name plus
	/// "touch", so each group can be cleared on destroy.
	/// </summary>
	private const string m_groupName = "UnitQuestPlayer";

	private EpisodePlayer episodePlayer;
	private EpisodeAssetInfo episodeInfo;
	private CommonAssetManager assetManager;

	//プレイヤの拒否
	private UIPanel panelReject;
	
	private ConnectBase connector = new ConnectBase();

	//再生し終えたら再生再開する
	private BGMType currentBgm = BGMType.None;
    //パラメータでもらったドラマ
    private SSvDramaUnitBaseData[] dramalist = null;

    /// <summary>
    /// 加算でシーン自動生成 
    /// </summary>
    public static UnitQuestPlayerMain CreateAdditiveScene(SSvDramaUnitBaseData[] dramalist, DelegateEndScene dlgtEndScene)
    {
        UnitQuestPlayerMain _unitDramaPlay = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.UnitQuestPlayer).GetComponent<UnitQuestPlayerMain>();
        _unitDramaPlay.OnEndScene = dlgtEndScene;
        _unitDramaPlay.Init(dramalist);
        
        return _unitDramaPlay;
    }

    /// <summary>
    /// いちいちメッセージ送るの面倒くさいので作りました
    /// </summary>
    void SendMassageBack()
    {
        // Ends playback at once through the same Exit path used after the last story.
        Exit();
    }

    /// <summary>
    /// 起動時処理
    /// </summary>
    protected override void OnSingletonAwake()
    {
        UIManager.BeginGroup(m_groupName + "touch");
		panelReject	= UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab")).GetComponent<UIPanel>();
		UIManager.EndGroup();

        // Paired with StaticManager.Pop in OnSingletonDestroy.
        StaticManager.Push(this.gameObject);

        base.OnSingletonAwake();
    }
    /// <summary>
    /// 消滅時処理
    /// </summary>
    protected override void OnSingletonDestroy()
    {
		StopAllCoroutines();
        
        base.OnSingletonDestroy();
        UIManager.ClearGroup(m_groupName);
		UIManager.ClearGroup(m_groupName + "touch");
		SceneManager.RemoveScene(SceneManager.SceneList.UnitQuestPlayer);
        
        StaticManager.Pop(this.gameObject);
    }

	// Use this for initialization
	void Start()
	{
        Heaven.ToolLog.SetLogAction(Heaven.LogKey.SSPlayerAction.UnitQuestPlayer);

        // Acts only when this object's name matches the current scene; otherwise nothing happens
        // here, and playback depends on the Init call in CreateAdditiveScene.
        if (SceneManager.CurrentScene.name == this.gameObject.name)
        {
            if (SceneManager.CurrentScene.args != null)
            {
                var obj = new object();
                if (SceneManager.CurrentScene.args.ContainsKey("drama_list") && SceneManager.CurrentScene.args.TryGetValue("drama_list", out obj))
                {
                    dramalist = (SSvDramaUnitBaseData[])obj;
                }
            }

            if (dramalist != null && dramalist.Length > 0)
            {
                Init(dramalist);
            }
            else
            {
                // With no stories to play, the scene is left at once.
                SceneManager.BackScene();
            }
        }

        
    }

    private void Init(SSvDramaUnitBaseData[] drama_list)
    {
		//音声と画像の準備
		DownloadDaramaStart(drama_list);
		
    }

    private void DownloadDaramaStart(SSvDramaUnitBaseData[] dramas)
    {
		episodeInfo	= new EpisodeAssetInfo();
		foreach(SSvDramaUnitBaseData asset in dramas)
		{
			// All stories are parsed into one asset info, so their assets are downloaded in a
			// single pass before any playback starts.
			episodeInfo.IncrimentalParse(asset.story);
		}
		assetManager = new CommonAssetManager( episodeInfo.AssetList, true );
		SystemFunction.ShowIndicator(true);
		assetManager.DownloadStart( () => {
			StartDrama(dramas);	// ロード完了でドラマ開始
			SystemFunction.ShowIndicator(false);
		});
    }

	private void StartDrama(SSvDramaUnitBaseData[] dramas)
	{
		// The BGM playing now is remembered so Exit can restart it.
		currentBgm	= BgmManager.CurrentBGM;
		
		UIManager.BeginGroup(m_groupName);
        episodePlayer = UIManager.InstantiatePanel(EpisodePlayerPrefabPath, "scenario_main").GetComponent<EpisodePlayer>();
        // Kept inactive until WaitEpisodeStart has faded the screen to black.
        episodePlayer.gameObject.SetActive(false);
        UIManager.EndGroup();

        EpisodePlay(dramas, 0);
    }

    private void EpisodePlay(SSvDramaUnitBaseData[] dramas, int no)
    {
        panelReject.gameObject.SetActive(false);

        // Playback also ends when the player was not created, the list is empty, or no is past the
        // last story. For example, with three stories the call with no = 3 ends playback.
        if (episodePlayer != null && dramas.Length > 0)
        {
            if (no < dramas.Length)
            {
                StartCoroutine(WaitEpisodeStart(dramas, no));
            }
            else
            {
                EpisodeEnd();
            }
        }
        else
        {
            EpisodeEnd();
        }
    }

	IEnumerator WaitEpisodeStart(SSvDramaUnitBaseData[] dramas, int no)
	{
		var elapsedTime	= 0f;
		
		Fade.SetColor( Color.clear );
		// Alpha rises by 0.05 each frame, so this fade-in and the fade-out below each take roughly
		// 20 frames.
		while( elapsedTime < 1f )
		{
			elapsedTime += 0.05f;
			Fade.SetColor( new Color(0, 0, 0, elapsedTime) );
			yield return null;
		}
		Fade.SetColor( Color.black );
        
		// 待機ループに入ってしまうので一旦抜けさせる
		episodePlayer.LoadDramaData(dramas[no].story, () => {
            // The pre-increment passes the next index to EpisodePlay, which plays that story or
            // ends after the last one.
            EpisodePlay(dramas, ++no);
        });

        episodePlayer.gameObject.SetActive(true);
		episodePlayer.StartEpisode(true);

		while( elapsedTime > 0f )
		{
			elapsedTime -= 0.05f;
			Fade.SetColor( new Color(0, 0, 0, elapsedTime) );
			yield return null;
		}
		Fade.SetColor( Color.clear );
	}

	void EpisodeEnd()
	{
		// Touch is blocked again from here until the scene is left.
		panelReject.gameObject.SetActive(true);
        episodePlayer.gameObject.SetActive(false);
        UIManager.RemoveUIObject(episodePlayer.gameObject);
        StartCoroutine("UnloadDrama");
	}

	IEnumerator UnloadDrama()
	{
		if( episodeInfo != null )
		{
			foreach( string info in episodeInfo.VoiceCharaList )
			{
				VoiceManager.UnloadStoryVoice(info);
			}
		}

		if( assetManager != null )
		{
			assetManager.Unload();
		}

        // Exit runs only after Unity has finished unloading unused assets.
        yield return Resources.UnloadUnusedAssets();
        
		Exit();
	}

	void Exit()
	{
		//BGMを再生する前に止めてたBGMを再生させる
		if( currentBgm != BGMType.None )
		{
			BgmManager.StartByType(currentBgm);
		}

        if (OnEndScene != null)
        {
            OnEndScene.Invoke();
        }

        if (SceneManager.CurrentScene.name == this.gameObject.name)
        {
            // When this is its own scene, a "drama_scene" argument sends the player to the drama
            // end scene with the current arguments; without it, the game goes back to the previous
            // scene.
            if (SceneManager.CurrentScene.args.ContainsKey("drama_scene"))
            {
                SceneManager.ReturnToScene(SceneManager.SceneList.DramaEnd, SceneManager.Type.Object, true, 0.3f, true, true, false, true, SceneManager.CurrentScene.args.ToArray());
            }
            else
            {
                SceneManager.BackScene();
            }
        }
        else
        {
            // When added on top of another scene, only this scene is removed.
            SceneManager.RemoveScene(SceneManager.SceneList.UnitQuestPlayer);
        }
	}
}
