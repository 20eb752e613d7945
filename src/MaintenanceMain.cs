/*
 * Shows the maintenance panel and lets the player retry a status check until it succeeds. Update
 * drives a Procedure: one frame wires the check button, WaitPressButton then waits for a press and
 * loads the GetUrl scene additively, and WaitCheckStatus reads its isSuccess. Success leaves for
 * FirstDownload; failure removes the GetUrl scene and re-enables the button.
 */
using System;
using UnityEngine;

public class MaintenanceMain : SingletonBase<MaintenanceMain> {
	private GetUrlMain	m_GetUrl;
	private bool 		m_BtnPressed;

	private GameObject	m_btnCheck;

	private const string		m_groupName = "maintenance";
	private const string		m_path = "Assets/Resources/MenuUI/LoginFlow/Maintenance/Prefab/";

	private const string		m_prefabFileMaintain = "panel_maintenance.prefab";
	private const string		m_prefabNameMaintain = "panel_maintenance";
	private const string		m_prefabRootName = "panel_maintenance/";

	private Procedure m_Proc = new Procedure();

	void Start () {
		UIManager.BeginGroup (m_groupName);
		UIManager.Instantiate(PanelType.Main, ResourceLoader.Load (m_path + m_prefabFileMaintain));
		UIManager.EndGroup ();

		m_Proc.Func = WaitFadeIn;
	}

	/// <summary>
	/// This runs only once, on the first Update after Start, so the handler is added a single time
	/// even though it uses +=.
	/// </summary>
	void WaitFadeIn(){
		m_btnCheck = UIManager.GetUIObject (m_prefabRootName + "anc_center/btn_check");
		if (m_btnCheck != null) {
			m_btnCheck.GetComponent<UIEventListener> ().onClick += (GameObject go) => {
				onCheckStatusButtonPressed_cb();};
		}

		m_Proc.Func = WaitPressButton;
	}

	void WaitPressButton(){
		if (m_GetUrl == null && m_BtnPressed) {
			if (m_btnCheck != null) {
				m_btnCheck.GetComponent<UIButton> ().enabled = false;
			}
			GotoCheckMode ();
		}
		// The flag is cleared every frame while waiting, so a press counts only in the Update that
		// follows it.
		m_BtnPressed = false;
	}

	void GotoCheckMode(){
		SceneManager.LoadAdditive (SceneManager.SceneList.GetUrl);
		m_Proc.Func = WaitCheckStatus;
	}

	void WaitCheckStatus(){
		GameObject obj = SceneManager.GetSceneObject("get_url");
		// If get_url isn't found on this frame, the check ends without a result and the button is
		// re-enabled.
		if (obj != null) {
			GetUrlMain go = obj.GetComponent<GetUrlMain> ();
			CheckFinished (go.isSuccess);
		} else {
			EnableBtnInput ();
		}
	}

	void CheckFinished(bool is_success){
		if (is_success) {
			UIManager.RemoveUIObject (m_prefabNameMaintain);
			SceneManager.ReturnToScene(SceneManager.SceneList.FirstDownload, SceneManager.Type.Object,false,0.1f,true,true,false,true);
			m_Proc.Func = null;
		} else {
			m_GetUrl = null;
			SceneManager.RemoveScene(SceneManager.SceneList.GetUrl);
			EnableBtnInput ();
		}
	}

	void EnableBtnInput(){
		if (m_btnCheck != null) {
			m_btnCheck.GetComponent<UIButton> ().enabled = true;
		}
		m_Proc.Func = WaitPressButton;
	}

	void Update () {
		m_Proc.Execute ();
	}

	public void  onCheckStatusButtonPressed_cb() {
		m_BtnPressed = true;	
	}

    protected override void OnSingletonAwake()
    {
    }

    protected override void OnSingletonDestroy()
    {
        m_Proc = null;
    }
}
