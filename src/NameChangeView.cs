/*
 * Builds the name screen's top and bottom menu bars when the panel starts, picking title, subtitle
 * and decide-button text by whether the tutorial is running, and hands closeAction to the bar.
 */
using System;
using UnityEngine;
using Tutorial;

public class NameChangeView : MonoBehaviour
{
	/// <summary>
	/// Read once in Start, so it must be set before then; NameChangeMain sets it right after
	/// instantiating the panel and clears it in the tutorial.
	/// </summary>
	public System.Action closeAction = null;

	[SerializeField]
	private Transform topMenuParent = null;
	[SerializeField]
	private Transform bottomMenuParent = null;

	public UILabel m_txt_btn_decide; 
	//--------------------------------------------------------------------------
	/// <summary>
	/// This function is called when the behaviour becomes enabled or active.
	/// </summary>
	void Start()
	{
		// チュートリアル中.
		if ( TutorialManager.IsTutorial == true )
		{
			MenuBarManager.CreateMenuBar( topMenuParent, bottomMenuParent, Localization.Get( "NAME_INPUT_TITLE" ), Localization.Get( "TOP_BAR_SUB_MESSAGE_NAME_INPUT" ), closeAction, null, 42 );
			m_txt_btn_decide.text = Localization.Get("OPTION_NAME_INPUT_BTN_OK");
		}
		else
		{
			MenuBarManager.CreateMenuBar( topMenuParent, bottomMenuParent, Localization.Get( "NAME_CHANGE_TITLE" ), Localization.Get( "TOP_BAR_SUB_MESSAGE_NAME_CHANGE" ), closeAction, null, 42 );
			m_txt_btn_decide.text = Localization.Get("OPTION_NAME_CHANGE_BTN_OK");
		}
	}

}
