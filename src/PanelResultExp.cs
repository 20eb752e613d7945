/*
 * Shows the experience result. Init reads the before and after exp from whichever of four result
 * response types it gets, and hides the OK button. StartAnim then writes the gained exp and both
 * ranks, and reveals the button. A click runs moveNext once. Call Init before StartAnim.
 */
using System;
using UnityEngine;

/// <summary>
/// Result panel of the experience got: the experience gained and the player rank before and
/// after. StartAnim shows the values; the OK button then moves on (moveNext).
/// </summary>
public class PanelResultExp : MonoBehaviour
{
	public UIEventListener okBtn;

	[SerializeField]
	private UILabel txtGetExp;

	[SerializeField]
	private UILabel txtRankBefore;

	[SerializeField]
	private UILabel txtRankAfter;

	[SerializeField]
	private GameObject rankUpObj;

	private int beforeExp;

	private int afterExp;

	private Action moveNext;

	public void Init(ServerWebResponse response, QuestResult.ResultDispType dispType, Action moveNext)
	{
		this.moveNext = moveNext;
		beforeExp = 0;
		afterExp = 0;
		GameQuestResultResponse quest = response as GameQuestResultResponse;
		GameQuestSeihaResultResponse seiha = response as GameQuestSeihaResultResponse;
		GameQuestArenaSeihaResultResponse arenaSeiha = response as GameQuestArenaSeihaResultResponse;
		GameQuestVsResultResponse vs = response as GameQuestVsResultResponse;
		// The first matching type wins; a null or other response leaves both at 0, so zero exp is
		// shown.
		if (quest != null) { beforeExp = quest.before_exp; afterExp = quest.after_exp; }
		else if (seiha != null) { beforeExp = seiha.before_exp; afterExp = seiha.after_exp; }
		else if (arenaSeiha != null) { beforeExp = arenaSeiha.before_exp; afterExp = arenaSeiha.after_exp; }
		else if (vs != null) { beforeExp = vs.before_exp; afterExp = vs.after_exp; }
		if (okBtn != null)
		{
			okBtn.gameObject.SetActive(false);
			// The button stays hidden until StartAnim has filled the labels, so the player cannot
			// move on early.
			okBtn.onClick = OnClickOk;
		}
	}

	public void StartAnim()
	{
		int beforeLv = UserInfo.Inst.GetUserLvFromExp(beforeExp);
		int afterLv = UserInfo.Inst.GetUserLvFromExp(afterExp);
		if (txtGetExp != null) txtGetExp.text = (afterExp - beforeExp).ToString();
		if (txtRankBefore != null) txtRankBefore.text = beforeLv.ToString();
		if (txtRankAfter != null) txtRankAfter.text = afterLv.ToString();
		if (rankUpObj != null) rankUpObj.SetActive(afterLv > beforeLv);
		if (okBtn != null) okBtn.gameObject.SetActive(true);
	}

	private void OnClickOk(GameObject go)
	{
		SeManager.PlaySE(SECommonDef.BUTTON_OK);
		Action next = moveNext;
		// Cleared before the call, so a second click does nothing and moveNext runs at most once
		// per Init.
		moveNext = null;
		if (next != null)
		{
			next();
		}
	}
}
