/*
 * Plays the opening logo sequence, then moves to the FirstDownload scene. A Procedure holds the
 * current state method in Func, and Update runs it each frame. Each state either waits for
 * Fade.IsDone or counts m_WaitTime down, then sets Func to the next state. HandlerTap compares
 * Func against the state methods to skip ahead on a tap.
 */
using System;
using UnityEngine;

public class LogoMain : SingletonBase<LogoMain> {
	private const string LogoUIGroup = "logo";
	private const string LogoPrefabPath = "Assets/Resources/MenuUI/LoginFlow/Logo/Prefab/panel_logo.prefab";

	private const float FADE_WAIT = 0.5f;
	private const float DORBETOR_WAIT = 2.0f;
	private const float CRI_WAIT = 2.0f;
	private const float SPACE_TIME = 0.5f;
	private const float FADE_CUT_WAIT = 1.0f/60.0f;  // 1キーフレーム

	private float m_WaitTime;
	private Procedure m_Proc;
    protected override void OnSingletonAwake()
    {
		// Sets NetworkContext.rootURL as soon as the singleton wakes, ahead of Start and the first
		// state.
		NetworkContext.rootURL = "https://api.example/socialsv/";
    }

    protected override void OnSingletonDestroy()
    {
		m_Proc = null;
		UIManager.ClearGroup(LogoUIGroup);
    }

    // Use this for initialization
    void Start() {
		m_Proc = new Procedure(InitDorbetor);
	}
	
	// Update is called once per frame
	void Update() {
		m_Proc.Execute();
	}

	void OnEnable(){
		FingerGestures.OnTap += HandlerTap;
	}
	
	void OnDisable(){
		FingerGestures.OnTap -= HandlerTap;
	}

	void InitDorbetor(){
		UIManager.BeginGroup(LogoUIGroup);
		UIManager.InstantiatePanel(LogoPrefabPath);
		UIManager.GetUIObject("panel_logo/anc_center/tex_logo_dorbetor").SetActive(true);
		// Clicking the logo hides both logos and cuts to white in FADE_CUT_WAIT, about 0.017
		// seconds, then goes straight to the state that leaves for the next scene.
		UIManager.GetUIObject("panel_logo/anc_center/tex_logo_dorbetor").GetComponent<UIEventListener>().onClick = (GameObject go) => {
			UIManager.GetUIObject("panel_logo/anc_center/tex_logo_dorbetor").SetActive(false);
			UIManager.GetUIObject("panel_logo/anc_center/tex_logo_criware").SetActive(false);
			Fade.Start(Color.white, FADE_CUT_WAIT);
			m_Proc.Func = WaitFadeOutCri;
		};
		UIManager.GetUIObject("panel_logo/anc_center/tex_logo_criware").SetActive(false);
		UIManager.EndGroup();
		// Snapping to opaque white and then fading to transparent white over FADE_WAIT makes the
		// logo fade in from white.
		Fade.SetColor(Color.white);
		Fade.Start(new Color(1.0f, 1.0f, 1.0f, 0.0f), FADE_WAIT);
		m_Proc.Func = WaitFadeInDorbetor;
	}
	void WaitFadeInDorbetor(){
		if(Fade.IsDone){
			m_Proc.Func = WaitDorbetor;
			// The timer is set on entry, so WaitDorbetor counts down from DORBETOR_WAIT, about 120
			// frames at 60 fps.
			m_WaitTime = DORBETOR_WAIT;
		}
	}
	void WaitDorbetor(){
		m_WaitTime -= Time.deltaTime;
		if(m_WaitTime <= 0.0f){
			Fade.Start(Color.white, FADE_WAIT);
			m_Proc.Func = WaitFadeOutCri;
		}
	}
	void WaitFadeOutDorbetor(){
		if(Fade.IsDone){
			m_Proc.Func = WaitDorbetor_Cri;
			m_WaitTime = SPACE_TIME;
		}
	}
	void WaitDorbetor_Cri(){
		m_WaitTime -= Time.deltaTime;
		if(m_WaitTime <= 0.0f){
			UIManager.GetUIObject("panel_logo/anc_center/tex_logo_dorbetor").SetActive(false);
			m_Proc.Func = InitCri;
		}
	}
	void InitCri(){
		Fade.Start(Color.white, FADE_CUT_WAIT);
		m_Proc.Func = WaitFadeOutCri;
	}
	void WaitFadeInCri(){
		if(Fade.IsDone){
			m_Proc.Func = WaitCri;
			m_WaitTime = CRI_WAIT;
		}
	}
	void WaitCri(){
		m_WaitTime -= Time.deltaTime;
		if(m_WaitTime <= 0.0f){
			Fade.Start(Color.white, FADE_WAIT);
			m_Proc.Func = WaitFadeOutCri;
		}
	}
	void WaitFadeOutCri(){
		if(Fade.IsDone){
			GotoNextScene();
			// Clearing Func ends the sequence, and after that no HandlerTap branch matches.
			m_Proc.Func = null;
		}
	}

	void GotoNextScene(){
		Fade.Start(Color.clear, FADE_WAIT);
		SceneManager.ReturnToScene(SceneManager.SceneList.FirstDownload, SceneManager.Type.Object,false,0.1f,true,true,false,true);
	}

	void HandlerTap(Vector2 fingerPos){
		// A tap during the first logo snaps to white at once and then waits SPACE_TIME before the
		// Cri step. A tap during a Cri state snaps to white and leaves. During the gap between
		// them, zeroing the timer ends the wait on the next frame.
		if(m_Proc.Func == WaitFadeInDorbetor || m_Proc.Func == WaitDorbetor || m_Proc.Func == WaitFadeOutDorbetor) {
			Fade.Start(Color.white, 0.0f);
			m_Proc.Func = WaitFadeOutDorbetor;
		} else if(m_Proc.Func == WaitFadeInCri || m_Proc.Func == WaitCri || m_Proc.Func == WaitFadeOutCri) {
			Fade.Start(Color.white, 0.0f);
			m_Proc.Func = WaitFadeOutCri;
		} else if(m_Proc.Func == WaitDorbetor_Cri) {
			m_WaitTime = 0.0f;
		}
	}
};
