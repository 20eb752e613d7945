/*
 * Runs the wave information panel as a state machine stepped by Update. One path is an intro
 * followed by a 2 second hold (In, then Wait). After that come the exit animation (Out), an
 * optional captain cut-in that may open a tutorial operator, and a buff wait whose length grows
 * with the player's buff count. Play and PvpPlay enter at Out. The sequence ends in None, with the
 * battleship attack button shown and enabled again. SetWaveRule fills the mission and limit
 * labels, and a tap can cut the exit animation short.
 */
using System;
using System.Linq;
using UnityEngine;
using Battle;
using Tutorial;
using Battle.UI;

public class PanelWaveInfo : IDisposable
{
	private enum ActMode
	{
		None,
		In,
		Wait,
		Out,
		CapCatin,
		CapTutorial,
		Buff,
	}
	
	private static readonly string path = "Assets/Design/Prefabs/Battle/panel_wave_info.prefab";
	private static readonly string rootTextRule = "panel_wave_info/null_animation/txt_mission";
	private static readonly string rootTextLimit = "panel_wave_info/null_animation/txt_limit";
	private static readonly string animeNameIn = "WaveInfo_In_00";
	private static readonly string animeNameOut = "wave_info";
	private static readonly float waitTime = 2f;

	private SSvCaptain cap;
	private ActMode actMode;
	/// <summary>
	/// A countdown in seconds shared by the Wait and Buff states.
	/// </summary>
	private float watiTimer;
	
	private GameObject panelWaveInfo;
	private UILabel textRule;
	private UILabel textLimit;
	private Animation panelAnime;

	/// <summary>
	/// Selects the arena check or the normal check in CapCatin when deciding whether to show a
	/// battleship action tutorial.
	/// </summary>
	private bool tutorial_pvp = false;
	
	public PanelWaveInfo(string groupName = "battle")
	{
		this.cap = null;
		
		UIManager.BeginGroup(groupName);
		this.panelWaveInfo = UIManager.InstantiatePanel(path, string.Empty);
		this.panelAnime = this.panelWaveInfo.GetComponentInChildren<Animation>();
		this.textRule = UIManager.GetUIObject(rootTextRule).GetComponent<UILabel>();
		this.textLimit = UIManager.GetUIObject(rootTextLimit).GetComponent<UILabel>();
		UIManager.EndGroup();
		
		// The touch collider is optional. Without it, the exit animation cannot be skipped by
		// tapping.
		Transform obj = this.panelWaveInfo.transform.Find("touch_collider");
		if (obj != null)
		{
			obj.GetComponent<UIEventListener>().onClick = delegate(GameObject go)
			{
				this.OnScreenTouched();
			};
		}
		
		this.panelWaveInfo.SetActive(false);
		this.actMode = ActMode.None;
	}
	
	public bool IsPlaying
	{
		get
		{
			// True from Play or PvpPlay until the sequence returns to None. CapTutorial also
			// counts as playing.
			return (this.actMode != ActMode.None);
		}
	}
	
	public void Dispose()
	{
		this.textRule = null;
		this.panelAnime = null;
		if (this.panelWaveInfo != null)
		{
			UIManager.RemoveUIObject(this.panelWaveInfo);
		}
		this.panelWaveInfo = null;
		
		this.actMode = ActMode.None;
		this.watiTimer = 0f;
	}
	
	public void SetWaveRule(int winCond, int timeLimit)
	{
		this.textRule.text = WinCondition.Instance.GetWinCondName(winCond);
		string wave_limit = string.Empty;
		// A time limit of zero leaves the limit label empty.
		if (timeLimit != 0)
		{
			wave_limit = string.Format(Localization.Get("BATTLE_WAVE_INFO_LIMIT"), timeLimit);
		}
		this.textLimit.text = wave_limit;
		this.panelWaveInfo.SetActive(true);
	}
	
	//ウェーブ演出
	public void Play(SSvCaptain cap, bool isPvp)
	{
		tutorial_pvp = isPvp;

		if( DragMarker.Instance != null )
		{
			// The action button flag is switched off for the whole sequence. When the sequence
			// finishes, the attack button is shown and enabled again through PlayerManager.
			DragMarker.Instance.SetBattleShipActionBtnFlag( false );
		}

		this.cap = cap;
		
		animeStart(PanelWaveInfo.animeNameOut);
		this.actMode = ActMode.Out;
	}
	
	//アリーナ戦演出
	public void PvpPlay(SSvCaptain cap = null)
	{
		tutorial_pvp = true;
		this.cap = cap;
		// No animation starts here. The Out check in the next Update therefore finds nothing
		// playing and moves straight on to the cut-in or the end.
		this.actMode = ActMode.Out;
	}
	
	public void Update()
	{
		if (this.panelWaveInfo == null) return;
		
		switch (this.actMode)
		{
		case ActMode.None:
		{
			// While idle, the panel is hidden on every frame. This undoes SetWaveRule's activation
			// if no play follows.
			this.panelWaveInfo.SetActive(false);
			break;
		}
		case ActMode.In:
		{
			if (!this.panelAnime.IsPlaying(PanelWaveInfo.animeNameIn))
			{
				this.watiTimer = PanelWaveInfo.waitTime;
				this.actMode = ActMode.Wait;
			}
			break;
		}
		case ActMode.Wait:
		{
			this.watiTimer -= Time.deltaTime;
			if (this.watiTimer < 0f)
			{
				animeStart(PanelWaveInfo.animeNameOut);
				this.actMode = ActMode.Out;
			}
			break;
		}
		case ActMode.Out:
		{
			if (!this.panelAnime.IsPlaying(PanelWaveInfo.animeNameOut))
			{
				// With a captain, the cut-in is requested and CapCatin waits for it to end.
				// Without one, the sequence ends here and skips the buff wait.
				if (this.cap != null)
				{
					CutinManager.CaptainCutinRequest(this.cap);
					this.actMode = ActMode.CapCatin;

					// 海賊船スキルのカラー表示を切り替える
					GroundManager.Get().SetCaptaiSkillColor();
				}
				else
				{
					this.panelWaveInfo.SetActive(false);
					this.actMode = ActMode.None;
					if (PlayerManager.Get() != null)
					{
						PlayerManager.Get().ShowBattleShipAttackBtn(true);
						PlayerManager.Get().BattleShipAttackBtnEnable(true, false);
					}
				}
			}
			break;
		}
		case ActMode.CapCatin:
		{
			if (CutinManager.IsStopping(Battle.UI.CutinType.Captain))
			{
				bool is_exist = false;
				TutorialOpenMain.OpenType type = TutorialOpenMain.OpenType.BattleShipNormalAction;
				
				if (tutorial_pvp==false)
				{
					// The battleship action check runs only outside both the main tutorial and the
					// battle tutorial.
					if( cap != null && !TutorialManager.IsTutorial && !TutorialManager.IsBattleTutorial )
					{
						is_exist = DataContext.IsExistBattleShipAction(this.cap);
						type = TutorialOpenMain.OpenType.BattleShipNormalAction;
					}
				}
				else
				{
					if (BattleDataManager.vs_data!=null && BattleDataManager.vs_data.MyParty!=null && !TutorialManager.IsTutorial && !TutorialManager.IsBattleTutorial)
					{
						is_exist = DataContext.IsExistArenaBattleShipAction(BattleDataManager.vs_data.MyParty.cap);
						type = TutorialOpenMain.OpenType.BattleShipArenaAction;
					}
				}
				
				// When a tutorial applies, the state parks in CapTutorial, which Update does
				// nothing for, until the operator's callback calls setBuffStart. Otherwise the
				// buff wait starts at once.
				if( is_exist )
				{
					this.actMode = ActMode.CapTutorial;
					TutorialOpenMain.StartOperator(type, delegate() {
						setBuffStart();	
					}, true);
				}
				else
				{
					setBuffStart();
				}
			}
			break;
		}
		case ActMode.Buff:
		{
			this.watiTimer -= Time.deltaTime;
			if (this.watiTimer < 0f)
			{
				this.panelWaveInfo.SetActive(false);
				this.actMode = ActMode.None;
				if (PlayerManager.Get() != null)
				{
					PlayerManager.Get().ShowBattleShipAttackBtn(true);
					PlayerManager.Get().BattleShipAttackBtnEnable(true, false);
				}
			}
			break;
		}
		}
	}

	private void setBuffStart()
	{
		this.actMode = ActMode.Buff;
		int buffCount = 0;
		if (PlayerManager.Get() != null)
		{
			buffCount = PlayerManager.Get()._shipBuffCount;
		}
		// One extra slot is counted if any player character has an event-specific ability. For
		// example, 2 ship buffs plus such a character give 3 × 1.1 = 3.3 seconds. With no buffs
		// the timer is 0, and the next Update ends the wait.
		if (CharaManager.Search(SearchTag.PlayerCharaAll).Any((CharaBehavior chara) => { return chara._battleParamInfo.HasEventSpecificAbility(); }))
		{
			buffCount++;
		}
		this.watiTimer = buffCount * 1.1f; //表示時間はボタンの色が切り替わるまでの時間(1.1秒)と同様とする
	}
	
	private void animeStart(string animeName)
	{
		// The state is rewound and made the default clip, and Sample applies its first frame
		// before Play. This way the panel never shows a stale pose for a frame.
		AnimationState anime = this.panelAnime[animeName];
		anime.time = 0f;
		anime.enabled = true;
		this.panelAnime.clip = anime.clip;
		this.panelAnime.Sample();
		var playAnime = this.panelAnime.Play(animeName);
	}
	
	public bool IsBuffWait()
	{
		return this.actMode == ActMode.Buff;
	}
	
	private void OnScreenTouched()
	{
		if (this.panelAnime.IsPlaying(PanelWaveInfo.animeNameOut))
		{
			// Taps count only after the first second of the exit animation. Stopping the animation
			// lets the Out branch find nothing playing on the next Update, so it proceeds as if
			// the animation had ended.
			if (this.panelAnime[PanelWaveInfo.animeNameOut].time > 1f)
			{
				this.actMode = ActMode.Out;
				this.panelAnime.Stop();
				this.panelWaveInfo.SetActive(false);
			}
		}
	}
}
