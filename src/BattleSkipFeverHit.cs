/*
 * Shows a normal or great fever animation, then an OK dialog with the fever rate. Setup picks the
 * animation, plays a sound and arms Update. Update waits until neither animation is playing,
 * disarms itself and opens the dialog; closing that dialog runs onFinish.
 */
using System;
using UnityEngine;

public class BattleSkipFeverHit : MonoBehaviour
{
	public enum FEVER_TYPE
	{
		NORMAL,
		GREAT
	}

	#region UI Parts

	[SerializeField] private Animation feverAnim;
	[SerializeField] private Animation greatFeverAnim;
	#endregion

	private Action onFinish;

	private bool initialized;

	private FEVER_TYPE feverType;

	private float feverRate;

	#region MonoBehaviour methods

	void Update()
	{
		if (!this.initialized)
			return;

		if (feverAnim.isPlaying)
			return;

		if (greatFeverAnim.isPlaying)
			return;

		// Cleared before the dialog is shown, so the dialog opens only once per Setup.
		initialized = false;
		string desc = string.Format(Localization.Get("BATTLE_EVENT_DIRECTION_FEVER"), this.feverRate);
		if (feverType == FEVER_TYPE.GREAT)
		{
			desc = string.Format(Localization.Get("BATTLE_EVENT_DIRECTION_GREAT_FEVER"), this.feverRate);
		}
		CommonDialog.ShowOKDialog(
			Localization.Get("BATTLE_EVENT_DIRECTION_FEVER_TITLE")
			, desc
			, Localization.Get("BATTLE_EVENT_DIRECTION_DIALOG_OK")
			, onClosed: this.onFinish
		);
	}
		
	#endregion

	#region Public methods
	
	public void Setup(float rate, FEVER_TYPE feverType, Action onFinish)
	{
		this.onFinish = onFinish;
		this.feverType = feverType;
		this.feverRate = rate;
		// Exactly one of the two animation objects is left active, the one that matches feverType.
		this.feverAnim.gameObject.SetActive(feverType == FEVER_TYPE.NORMAL);
		this.greatFeverAnim.gameObject.SetActive(feverType == FEVER_TYPE.GREAT);
		SeManager.PlaySE(SECommonDef.COMPOSITION_SUCCESS_GREATER_1, false);
		this.initialized = true;
	}
	#endregion
}
