/*
 * Each public method plays one common sound effect: success, failure or start.
 */
using UnityEngine;

public class VPartsReinforceSeEvent : MonoBehaviour {
	
	public void PlaySeSuccess()
	{
		SeManager.PlaySE(SECommonDef.MISSION_CLEAR);
	}

	public void PlaySeFail()

	{
		SeManager.PlaySE(SECommonDef.BUTTON_NG);
	}

	public void PlaySeStart()
	{
		SeManager.PlaySE(SECommonDef.REMODELING);
	}
}
