/*
 * Plays the wave change banner as two animations in sequence. Play starts the In clip and the wave
 * change sound. Update calls the supplied delegate once In has finished, then starts the Out clip
 * and hides everything when Out ends. Between runs, the panel and its animation object stay hidden
 * and disabled, and animeStart turns them back on each time.
 */
using System;
using UnityEngine;

public class WaveScroll : IDisposable
{
	private enum ActMode
	{
		None,
		In,
		Out,
	}

	private static readonly string path = "Assets/Design/Prefabs/Battle/panel_wave_scroll.prefab";
	private static readonly string rootPanel = "panel_wave_scroll/anc_center/animation_null";
	private static readonly string animeNameIn = "Battle_Wave_In";
	private static readonly string animeNameOut = "Battle_Wave_Out";
	
	private ActMode waveMode;
	
	private GameObject waveScrollPanel;
	private GameObject animationNull;
	private Animation waveScrollAnimation;
	
	/// <summary>
	/// Invoked once per Play, between the In and Out clips.
	/// </summary>
	private Action changeDelegate;
	
	public WaveScroll(string groupName = "battle")
	{
		UIManager.BeginGroup(groupName);
		this.waveScrollPanel = UIManager.InstantiatePanel(path, string.Empty);
		this.waveScrollPanel.SetActive(false);
		UIManager.EndGroup();
		
		this.animationNull = UIManager.GetUIObject(rootPanel);
		this.waveScrollAnimation = this.animationNull.GetComponent<Animation>();
		this.animationNull.SetActive(false);
		// The Animation component is disabled along with the object, and animeStart re-enables
		// both.
		this.animationNull.GetComponent<Animation>().enabled = false;
		
		this.waveMode = ActMode.None;
		this.changeDelegate = null;
	}
	
	public bool IsPlaying
	{
		get
		{
			return (this.waveMode != ActMode.None);
		}
	}
	
	public void Dispose()
	{
		this.animationNull = null;
		this.waveScrollAnimation = null;
		if (this.waveScrollPanel != null)
		{
			UIManager.RemoveUIObject(this.waveScrollPanel);
		}
		this.waveScrollPanel = null;
		
		this.waveMode = ActMode.None;
		this.changeDelegate = null;
	}
	
	//ウェーブ演出
	public void Play(Action changeDelegate)
	{
		animeStart(WaveScroll.animeNameIn);
		this.changeDelegate = changeDelegate;
		this.waveMode = ActMode.In;
		SeManager.PlaySE(Battle.Sound.SEBattleDef.WAVE_CHANGE, false);
	}
	
	public void Update()
	{
		switch (this.waveMode)
		{
		case ActMode.None: return;
		case ActMode.In:
			if (!this.waveScrollAnimation.IsPlaying(animeNameIn))
			{
				// A null delegate is skipped, and the Out clip still plays.
				if (changeDelegate != null)
				{
					this.changeDelegate();
				}
				animeStart(WaveScroll.animeNameOut);
				this.waveMode = ActMode.Out;
			}
			break;
		case ActMode.Out:
			if (!this.waveScrollAnimation.IsPlaying(animeNameOut))
			{
				stopAnime();
				this.waveMode = ActMode.None;
			}
			break;
		}
	}
	
	private void animeStart(string animeName)
	{
		this.waveScrollPanel.SetActive(true);
		this.animationNull.SetActive(true);
		this.animationNull.GetComponent<Animation>().enabled = true;
		AnimationState anime = this.waveScrollAnimation[animeName];
		anime.time = 0f;
		anime.enabled = true;
		this.waveScrollAnimation.clip = anime.clip;
		this.waveScrollAnimation.Sample();
		// StopAll halts anything else this Animation is playing, so In and Out never overlap.
		var playAnime = this.waveScrollAnimation.Play(animeName, UnityEngine.PlayMode.StopAll);
	}
	
	private void stopAnime()
	{
		this.animationNull.SetActive(false);
		this.animationNull.GetComponent<Animation>().enabled = false;
		this.waveScrollPanel.SetActive(false);
	}
}
