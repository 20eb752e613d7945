/*
 * Switch button tied to the chat option. SetBtnState stores the state, installs the click handler
 * and reruns the base Init. Update calls the base procedure every frame, and OnDestroy drops it.
 */
using UnityEngine;
using NoahUnity;
public class OptionChatSwitchButton : SimpleSwitchButton {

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
    	// Only a stored state of 1 enables chat; 0 or any other value, such as 2 or -1, disables
    	// it.
    	if (m_btn_pressing == 1)
    	{
    		OptionContext.enableChat = true;
    	}
    	else
    	{
    		OptionContext.enableChat = false;
    	}
    }
}
