/*
 * Debug screen that encrypts a typed parameter string with a typed account id through
 * ServerParamsUtil.Encrypt_Core and shows the result. OnGUI keeps both inputs in fields that
 * persist between frames, and only the Convert button recomputes the output. The Procedure created
 * in Start is driven from Update, and Init, its first function, only clears that function again.
 */
using UnityEngine;
using System;

public class DebugParamCryptMain : SingletonBase<DebugParamCryptMain>
{
    private Procedure				m_Proc;
	private string					m_InputString = String.Empty;
	private string					m_Account = String.Empty;
	private string					m_OutputString = String.Empty;

	private const float				FADE_WAIT = 0.5f;
	private const int				WINDOW_WIDTH = 300;
	private const int				WINDOW_HEIGHT = 300;

	//===============================================
    //関数：MonoBehaviourコールバック
    //===============================================

    private void Start()
    {
        m_Proc = new Procedure(Init);
    }

    private void Update()
    {
        m_Proc.Execute();
    }

	private void OnGUI()
	{
		// The 300x300 area is centred with integer division, so on a 1920x1080 screen it starts at
		// x 810, y 390.
		GUILayout.BeginArea(new Rect((Screen.width-WINDOW_WIDTH)/2, (Screen.height-WINDOW_HEIGHT)/2, WINDOW_WIDTH, WINDOW_HEIGHT) );  
		GUILayout.BeginVertical();

		GUILayout.Label("Input:");

		m_InputString = GUILayout.TextField(m_InputString);

		GUILayout.Label("Account:");

		m_Account = GUILayout.TextField(m_Account);

		GUILayout.FlexibleSpace();

		if( GUILayout.Button("Convert", GUILayout.Height(80) ) )
		{
			// The output changes only on a click, so editing the inputs afterwards leaves the
			// shown result stale until Convert is pressed again.
			m_OutputString = CryptString(m_InputString, m_Account);
		}

		GUILayout.FlexibleSpace();

		GUILayout.Label("Output:");

		GUILayout.Label(m_OutputString);

		GUILayout.EndVertical();  
		GUILayout.EndArea();  
	}

	//===============================================
    //関数：SingletonBase
    //===============================================

    override protected void OnSingletonAwake()
    {
    }

    override protected void OnSingletonDestroy()
    {
    }

	//===============================================
    //サブルーチン
    //===============================================

	private void Init()
	{ 
        m_Proc.Func = null;
	}

	private string CryptString( string input, string account )
	{
		return ServerParamsUtil.Encrypt_Core( input, account );
	}
}
