/*
 * Switch button whose click does nothing. SetBtnState records the value and reinitialises the
 * base, GetBtnState reads it back, and Update drives the base procedure each frame.
 */
using UnityEngine;
using NoahUnity;
public class PushPVPSwitchButton : SimpleSwitchButton {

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
    }
}
