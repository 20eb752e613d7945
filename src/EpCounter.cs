/*
 * Turns the server's energy snapshot into an ascending list of absolute times at which one more
 * point comes back. InitEpInfo builds that list and sets the labels; CurrentEp, NextEpRecoverTime
 * and RemainSecEpRecover compare it with TimeManager.CurrentTime on each read. Update runs every
 * frame, lighting one icon per current point and showing the full-recovery countdown while below
 * MaxEp. Awake hides the icons and the countdown until data arrives.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// クエストに出るのに必要なエナジー情報の表示
/// </summary>
public class EpCounter : MonoBehaviour
{
	public int CurrentEp
	{
		get
		{
			//現在時刻
			long timeNow = TimeManager.CurrentTime;

			//サーバーから受け取った時点でのエナジー量
			int returnEp = responseEp;
			//現在時刻と回復リストの時間を比べて、回復済みのエナジーを算出する
			for (int i = recoveryEpTimeList.Count - 1; i >= 0; i--)
			{
				// Scanning from the end, the first passed entry at index i means i+1 points are
				// back, e.g. list [t+60, t+120, t+180], server value 2 and now t+130 give 4; a
				// time exactly equal to now is not yet counted.
				if (timeNow > recoveryEpTimeList[i])
				{
					//リストのターン
					return (returnEp + (i + 1));
				}
			}
			//回復が済んでいなかったらサーバーから受け取っていたエナジーの量を示す
			return returnEp;

		}
	}
	public int MaxEp { get; private set; }

	//自然回復が始まっている場合、次のエナジー回復までの時間を返す
	public long NextEpRecoverTime
	{
		get
		{
			long returnRecoverTime = 0;
			if (recoveryEpTimeList != null)
			{
				//一番近い時間がリストの0になっている
				long timeNow = TimeManager.CurrentTime;
				if (recoveryEpTimeList.Count > 0)
				{
					// The default is the wait for the first entry; the loop below moves to the
					// entry after the latest passed one, e.g. with the list above at t+130 the
					// result is 50.
					returnRecoverTime = recoveryEpTimeList[0] - timeNow;
				}

				//リストを逆順に次の自然回復までの時間を求める
				for (int i = (recoveryEpTimeList.Count - 2); i >= 0; i--)
				{
					if (timeNow > recoveryEpTimeList[i])
					{
						returnRecoverTime = recoveryEpTimeList[i + 1] - timeNow;
						break;
					}
				}
			}

			return returnRecoverTime;
		}
	}
	
	//エナジーが完全回復するまでの時間
	public long RemainSecEpRecover
	{
		get
		{
			if (recoveryEpTimeList != null && recoveryEpTimeList.Count > 0)
			{
				//リストの最後が完全回復始まる時間
				long remainTime = recoveryEpTimeList[recoveryEpTimeList.Count - 1] - TimeManager.CurrentTime;
				// Once the last entry has passed, the remaining time is reported as 0, not as a
				// negative number.
				if (remainTime < 0)
				{
					remainTime = 0;
				}
				return remainTime;
			}

			return 0;
		}
	}



	[SerializeField]
	private UILabel textEpNum;
	[SerializeField]
	private UILabel textEpNumMax;
	[SerializeField]
	private UILabel textEpTime;
	[SerializeField]
	private UILabel textOverFlow;
	[SerializeField]
	private GameObject rootTimeTitle;
	
	[SerializeField]
	private UISprite[] epIcon;
	
	//サーバーから得たエナジー量
	private int responseEp;

	//回復リスト
	//自然回復が始まる時間の管理リストになるので完全回復以降は無視する
	private List<long> recoveryEpTimeList = new List<long>();

	/// <summary>
	/// サーバーからクエストの受注に必要な情報を受け取る
	/// </summary>
	/// <param name="ep">エナジーの現在値</param>
	/// <param name="ep_max">エナジー最大値</param>
	/// <param name="ep_time">自然回復が始まるまでの時間</param>
	/// <param name="ep_time_max">最大値に戻るまでに必要な時間</param>
	public void InitEpInfo(int ep, int ep_max, int ep_time, int ep_time_max)
	{
		recoveryEpTimeList.Clear();
		responseEp = ep;
		MaxEp = ep_max;

		//起動時間
		long dataTransTimeNow = TimeManager.CurrentTime;

		int epTimeMax = ep_time_max;

		//エナジーが回復している場合の自然回復した際の表示時間を計算
		int recoveryDelayCount = ep_max - ep;

		// ep_time is the wait for the next point and the rest of ep_time_max is split evenly,
		// truncated by integer division, e.g. ep 2, max 5, ep_time 30, ep_time_max 300 gives
		// now+30, now+165, now+300; with ep_time 0 and ep 2 it gives now+100, now+200, now+300.
		if (ep_time != 0)
		{
			recoveryEpTimeList.Add(dataTransTimeNow + ep_time);
			epTimeMax -= ep_time;
			recoveryDelayCount--;
		}

		// When ep is at or above max the count is zero or less, so the loop never runs and never
		// divides by zero.
		for (int i = 0; i < recoveryDelayCount; i++)
		{
			//次のエナジー回復までの時間
			recoveryEpTimeList.Add(dataTransTimeNow + ep_time + (epTimeMax / recoveryDelayCount * (i + 1)));
		}

		// Update replaces this text each frame with CurrentEp, but the color set here stays.
		textEpNum.text = ep.ToString();
		textEpNum.color = Color.white;
		textEpNumMax.text = ep_max.ToString();

		//オーバー制限
		textOverFlow.enabled = ep > ep_max;
		if (ep > ep_max)
		{
			textEpNum.color = Color.yellow;
			// The overflow label shows the amount above the cap, e.g. ep 12 with max 10 shows 2.
			textOverFlow.text = string.Format(Localization.Get("PVP_MAIN_EP_COUNTER_OVER"), ep - ep_max);
		}
	}


	// 最初に「Now Loading」表示する処理
	void Awake()
	{
		textEpNum.text = textEpNumMax.text = "--";
		for (int i = 0; i < epIcon.Length; i++)
		{
			epIcon[i].gameObject.SetActive(false);
		}

		rootTimeTitle.SetActive(false);
		textEpTime.gameObject.SetActive(false);
	}

	/// <summary>
	/// 毎フレーム更新
	/// </summary>
	void Update()
	{
		int currentEp = CurrentEp;
		
		for (int i = 0; i < epIcon.Length; i++)
		{
			// Icon i is lit when current energy exceeds i, e.g. 3 energy lights icons 0 to 2.
			epIcon[i].gameObject.SetActive(currentEp > i ? true : false);
		}
		
		textEpNum.text = currentEp.ToString();


		//MAXに回復していない場合は残り時間を表示
		if (currentEp < MaxEp)
		{
			rootTimeTitle.SetActive(true);
			textEpTime.gameObject.SetActive(true);
			textEpTime.text = TimeUtil.Time2String(RemainSecEpRecover, TimeUtil.TIME_TYPE.MMSS);
		}
		else
		{
			rootTimeTitle.SetActive(false);
			textEpTime.gameObject.SetActive(false);
		}
	}
}
