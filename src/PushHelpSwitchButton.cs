/*
 * Switch button that stores its state through SetBtnState and reruns the base Init. Its click
 * handler reports mission 106 to MissionDataManager, whatever the stored state is.
 */
using UnityEngine;
using NoahUnity;
public class PushHelpSwitchButton : SimpleSwitchButton {

	protected override void Awake()
	{
	}

	// Use this for initialization
	protected override void Start()
	{

	}

	// Update is called once per frame
	protected override void Update()
	{
		m_Proc.Execute();
	}

    protected override void OnDestroy()
    {
		m_Proc = null;
    }

    public void SetBtnState(int isEnable)
    {
		m_btn_pressing = isEnable;
		m_OnBtnClick = OnBtnClickSuccess;
		
		Init();
    }

    public int GetBtnState()
    {
		return m_btn_pressing;
    }

    protected void OnBtnClickSuccess()
    {
		MissionDataManager.Inst.VariousMission(106);
    }
}
