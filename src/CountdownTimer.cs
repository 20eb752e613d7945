/*
 * Counts a span of seconds down each frame and passes the remaining whole seconds to a callback,
 * once per display interval and once more at zero. SetTimer or StartTimer must run first: Awake
 * keeps the component disabled until started is set, and StartTimer sets the span and the first
 * threshold, then reports the start value.
 */
using UnityEngine;
using System;

public class CountdownTimer : MonoBehaviour {

	[SerializeField] TIMETYPE dispInterval;

	[SerializeField] float remainingSec;

	public Action<long> setViewAction { get; set; }

	float nextViewSec;

	bool started;

	public enum TIMETYPE {
		DAY  = 1 * 24 * 60 * 60,
		HOUR = 1 * 60 * 60,
		MIN  = 1 * 60,
		SEC  = 1
	}

	void Awake()
	{
		if(!started)	enabled = false;

		// 初期化時にメソッドを登録
		if(setViewAction == null)	setViewAction = SetViewAction;
	}

	void Update () {
		if((remainingSec -= Time.deltaTime) < 0) {
			remainingSec = 0;
			SetView((int)remainingSec);
			enabled = false;
		}
		else
		{
			if(remainingSec < nextViewSec)
			{
				// Each report moves the threshold one interval below the current time. With MIN
				// and 130.4 s left, the next report comes once fewer than 70.4 s remain, and each
				// reported value is truncated to whole seconds.
				nextViewSec = remainingSec - (int)dispInterval;
				SetView((int)remainingSec);
			}
		}
	}

	public static void SetTimer(GameObject target, long startSec, long endSec, TIMETYPE interval, System.Action<long> setView){
		var countdownMono = target.GetComponent<CountdownTimer>();
		if( countdownMono == null ){
			countdownMono = target.AddComponent<CountdownTimer>();
		}
		countdownMono.setViewAction = setView;
		
		countdownMono.dispInterval = interval;
		countdownMono.StartTimer(startSec, endSec);
	}
	
	public void StartTimer(long startSec, long endSec)
	{
		remainingSec = endSec - startSec;

		if(remainingSec < 0)	remainingSec = 0;
		started = true;
		enabled = (remainingSec > 0);
		nextViewSec = remainingSec - (int)dispInterval;
		SetView((int)remainingSec);
	}

	protected void SetView(int remainingSec)
	{
		setViewAction((long)remainingSec);
	}

	/* ============ 表示の実処理 ============ */
	void SetViewAction(long remainingSec)
	{
		long sec = remainingSec;

		long hour = CalcTime(TIMETYPE.HOUR, ref sec);
		long minu = CalcTime(TIMETYPE.MIN , ref sec);
		long seco = CalcTime(TIMETYPE.SEC , ref sec);
	}
	
	//========================
	//	時間ごとの値算出
	//========================
	public static long CalcTime( TIMETYPE timeType, ref long sec )
	{
		// This takes whole units off sec and leaves the remainder. For 3725, HOUR gives 1 and
		// leaves 125, MIN then gives 2 and leaves 5, and SEC gives 5.
		long caluc = sec / (int)timeType;
		sec -= caluc * (int)timeType;
		return caluc;
	}

	public static long CalcTime( TIMETYPE timeType, long sec )
	{
		long caluc = sec / (int)timeType;
		return caluc;
	}
}
