/*
 * Counts down to endTime every frame and writes the remaining minutes and seconds into the message
 * of the ContinueSelectWin on the same object. Setup supplies the window and the step that Update
 * drives through the Procedure.
 */
using System;
using UnityEngine;

public class BattleSkipFeverTimeUpdate : MonoBehaviour
{
	private int extendMin;

	private long endTime;

	private ContinueSelectWin win;

	private Procedure proc = new Procedure();
	#region MonoBehaviour methods

	void Update()
	{
		if (proc != null)
		{
			proc.Execute();
		}

	}
	#endregion

	public void Setup(int extendTime, long endTime)
	{
		this.extendMin = extendTime / 60;

		this.endTime = endTime;

		this.win = this.gameObject.GetComponent<ContinueSelectWin>();

		proc.Func = UpdateAction;
	}

	private void UpdateAction()
	{
		long time = (this.endTime - TimeManager.CurrentTime);
		if (time < 0)
		{
			this.endTime = 0;
			this.win.MessageText = string.Format(Localization.Get("BATTLE_SKIP_FEVER_TIME"), this.extendMin, string.Format("{0,4}:{1:00}", 0, 0));
			proc.Func = null;
			return;
		}

		// For example, 125 seconds left shows as "   2:05". Once the remaining time goes negative,
		// the text shows 0:00 and the step is cleared.
		long minutes = time / 60;
		// 秒
		time = time % 60;

		this.win.MessageText = string.Format(Localization.Get("BATTLE_SKIP_FEVER_TIME"), this.extendMin, string.Format("{0,4}:{1:00}", minutes, time));
	}
}
