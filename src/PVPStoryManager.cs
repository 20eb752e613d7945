/*
 * Plays a story episode from drama data during rival battles. The constructor creates a hidden
 * EpisodePlayer panel, and StartEpisode loads the drama for a timing and shows it. End hides and
 * unloads the player, then calls the stored callback. Clear unloads the registered instance's
 * player and clears the UI group.
 */
using UnityEngine;
using System;

/// <summary>
/// PVPストーリー管理クラス
/// </summary>
public class PVPStoryManager
{
    private const string prefabPath = "Assets/Design/MenuUI/MenuFlow/StorySystem/Prefab/panel_story.prefab";
    private const string Group = "pvp_episode_player";
    
    public static PVPStoryManager inst;

    EpisodePlayer epPlayer;

    public bool IsPlaying { private set; get; }
    
    public System.Action EndAction;

    public PVPStoryManager()
    {
        // Outside rival battles the constructor leaves epPlayer unset, so StartEpisode must not be
        // called on such an instance.
        if (!PVPContext.isRivalBattle)
        {
            return;
        }
        if (inst == null)
        {
            inst = this;
        }

        GameObject obj = UIManager.InstantiatePanel(prefabPath, Group);

        epPlayer = obj.GetComponent<EpisodePlayer>();
        epPlayer.gameObject.SetActive(false);
        IsPlaying = false;
    }

    /// <summary>
    /// エピソードの開始
    /// </summary>
    /// <param name="timing">発生タイミング</param>
    /// <param name="EndAction">終了イベント</param>
    public void StartEpisode(int timing, System.Action EndAction)
    {
        // The parameter shares the field's name, so the field is reached through this.
        this.EndAction = EndAction;
        SSvArenaDramaBaseData dramaData = PVPContext.GetDramaData(timing);
        // データが取得できない時はしない
        if (dramaData != null)
        {
            epPlayer.LoadDramaData(dramaData.story, End);
            epPlayer.gameObject.SetActive(true);
            epPlayer.StartEpisode(true);
            IsPlaying = true;
        }
        else
        {
            // With no drama for this timing, the callback still runs, synchronously inside
            // StartEpisode.
            End();
        }
    }

    public static void Clear()
    {
		if (inst != null)
		{
			inst.epPlayer.Unload();
			inst = null;
		}
        UIManager.ClearGroup(Group);
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    void End()
    {
		epPlayer.gameObject.SetActive(false);
		epPlayer.Unload();
		IsPlaying = false;

        if (EndAction != null)
        {
            EndAction();
        }
    }
}
