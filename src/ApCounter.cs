/*
 * Shows the player's AP as current and max labels, a front and a back progress bar, and a
 * countdown, all read from UserInfo.Inst. Start calls UpdateStamina, which sets the front bar and
 * runs UpdateStaminaTime; that coroutine moves the bar linearly toward full once a second until
 * StaminaRecoverLastTime, then calls StaminaFull. StartApDecreasing replaces any running coroutine
 * with UpdateStaminaDecrease, which drops the front bar at once and steps the number and back bar
 * down while StaminaDecreasing is true. Coroutines are started and stopped by string name, so
 * those strings must match the method names.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// APカウンター
/// </summary>
public class ApCounter : MonoBehaviour
{
	[SerializeField]
	private UILabel textApNum;
	[SerializeField]
	private UILabel textApNumMax;
	[SerializeField]
	private UILabel textApTime;
	[SerializeField]
	private GameObject rootTimeTitle;
	[SerializeField]
	private UIProgressBar staminaBar;
	[SerializeField]
	private UIProgressBar staminaBarBack;
	
	/// <summary>
	/// True from the moment UpdateStaminaDecrease sets the reduced front bar until 0.15 seconds
	/// after its last step.
	/// </summary>
	public bool StaminaDecreasing{ get; private set; }
	
	/// <summary>
	/// APのパーセンテージと数字の減少を行うコルーチンを開始する
	/// </summary>
	public void StartApDecreasing(int cost_ap)
	{
        // Both coroutines are stopped first so the countdown cannot overwrite the labels
        // mid-animation and two decreases never run at once; nothing here restarts
        // UpdateStaminaTime, so the countdown resumes only when UpdateStamina is called again.
        StopCoroutine("UpdateStaminaTime");
        StopCoroutine("UpdateStaminaDecrease");
		StartCoroutine("UpdateStaminaDecrease", cost_ap);
	}
	
	void Awake()
	{
		// 最初に「Now Loading」表示する処理
		textApNum.text = "--";
		textApNumMax.text = "--";
	}

	/// <summary>
	/// 初期化
	/// MenuSceneの処理の中でスタミナ情報がセットされている必要があるので
	/// Updateではなく、Startで1回だけ行うようにした
	/// </summary>
	void Start()
	{
		// Until this runs, the labels keep the "--" set in Awake.
		UpdateStamina();
	}

	void OnDestroy()
	{
		StopCoroutine("UpdateStaminaTime");
	}

	/// <summary>
	/// スタミナが全回復している情報を表示する
	/// 表示上にのみ情報を更新し、UserInfoに渡す更新情報は保持しない為
	/// 再度スタミナ情報をセットしなおした場合、情報は初期化される
	/// </summary>
	public void StaminaFull()
	{
		StopCoroutine("UpdateStaminaTime");
		staminaBar.value = 1.0f;
		staminaBarBack.value = 1.0f;
		DrawStaminaNum();
		// Full stamina is shown as zero time remaining.
		textApTime.text = TimeUtil.Time2String(0, TimeUtil.TIME_TYPE.MMSS);
	}

	/// <summary>
	/// スタミナ情報を更新する
	/// </summary>
	public void UpdateStamina()
	{
		staminaBar.value = UserInfo.Inst.StaminaBarValue;
		StopCoroutine("UpdateStaminaTime");
		StartCoroutine("UpdateStaminaTime");
	}

	/// <summary>
	/// スタミナの値のテキストを描画
	/// </summary>
	private void DrawStaminaNum()
	{
		// Stamina above the cap is drawn in yellow using NGUI color markup, where [-] closes the
		// color.
		if(UserInfo.Inst.CurrentStamina > UserInfo.Inst.MaxStamina){
			textApNum.text = string.Format("[ffff00]{0}[-]", UserInfo.Inst.CurrentStamina);
		} else {
			textApNum.text = string.Format("{0}", UserInfo.Inst.CurrentStamina);
		}
		textApNumMax.text = UserInfo.Inst.MaxStamina.ToString();
	}

	/// <summary>
	/// スタミナの自然回復値に基づいて、スタミナの現在値と受取時間を更新する
	/// </summary>
	/// <returns></returns>
	private IEnumerator UpdateStaminaTime()
	{
		long startTime = TimeManager.CurrentTime;
		long endTime = UserInfo.Inst.StaminaRecoverLastTime;
		
		//開始と終了の時間から、全く回復していない場合は最大回復時間からレートを求める
		long maxStaminaTime = endTime - startTime;
		
		staminaBarBack.value = UserInfo.Inst.StaminaBarValue;
		// Equal times mean stamina is already full; an end time in the past also skips the loop
		// and reaches StaminaFull. The rate uses integer division before scaling, e.g. max 100,
		// current 40 and 600 time units left give 60*1000/600=100, times 0.001 = 0.1 stamina per
		// unit and 0.001 bar per unit, so a bar starting at 0.4 reaches 0.7 after 300 units.
		if ( startTime != endTime )
		{
			//スタミナの自然回復量
			float increase = (UserInfo.Inst.MaxStamina - UserInfo.Inst.CurrentStamina) * 1000 / maxStaminaTime * 0.001f;
			//プログレスバーの変化率
			float increaseBar = increase / UserInfo.Inst.MaxStamina;
			
			// Progress is added to the bar value captured here, not re-read each tick.
			float startBarValue = staminaBar.value;
			
			while( TimeManager.CurrentTime < endTime )
			{
				//開始時点からの経過時間分を自然回復評価する
				long lapseTime = TimeManager.CurrentTime - startTime;
				
				//現在のスタミナのテキスト描画
				DrawStaminaNum();
				//スタミナのメーター回復
				staminaBar.value = startBarValue + ( lapseTime * increaseBar );
				
				//受取時間（現在時刻からのカウントダウンで表示するため、残り時間を計算している）
				long remainTime = endTime - TimeManager.CurrentTime;
				// The label counts down the time left to the end time, not the elapsed time.
				textApTime.text = TimeUtil.Time2String(remainTime, TimeUtil.TIME_TYPE.MMSS);
				
				// One tick per second is enough for an MMSS display.
				yield return new WaitForSeconds(1.0f);
			}
			
			//回復しきった時点の表示処理
			StaminaFull();
		}
		else
		{
			//反映時にスタミナが回復しきっているとき向けの処理
			StaminaFull();
		}
	}

	/// <summary>
	/// スタミナの現在値をcost分減らす計算を行う
	/// </summary>
	/// <param name="cost_ap"></param>
	/// <returns></returns>
	private IEnumerator UpdateStaminaDecrease(int cost_ap)
	{
		// スタミナ情報のコピー
		SSvUserStamina m_userStamina = new SSvUserStamina();
		// A snapshot is taken so the later steps use the values from the start of the animation.
		m_userStamina.st = UserInfo.Inst.CurrentStamina;
		m_userStamina.st_max = UserInfo.Inst.MaxStamina;
		m_userStamina.st_time_max = UserInfo.Inst.MaxStaminaTime;
		
		// The back bar keeps the old level while the front bar drops at once to the post-cost
		// level; the post-cost AP is clamped between 0 and the larger of max and current, e.g.
		// current 120, max 100, cost 30 gives 90 and a bar of 0.9, and cost 150 gives 0.
		staminaBarBack.value = staminaBar.value;
		
		// 減少後のAPを求める
		int ap_after_decrease = Mathf.Clamp(UserInfo.Inst.CurrentStamina - cost_ap, 0, Mathf.Max(m_userStamina.st_max, UserInfo.Inst.CurrentStamina));
		// プログレスバーの減少量や回復時のデータを入れ替える
		staminaBar.value = Mathf.Clamp((float) ap_after_decrease / m_userStamina.st_max, 0.0f, 1.0f);
		StaminaDecreasing = true;
		
		// 消費量
		// 0.05秒ごとに1ずつ減少させるので消費量そのものを使う
		int ap_to_decrease = cost_ap;

		long startTime	= TimeManager.CurrentTime;
		// The countdown label is set once to the full recovery time st_time_max and is not updated
		// during the decrease.
		long endTime	= TimeManager.CurrentTime + m_userStamina.st_time_max;
		
		// スタミナが満タンでない場合のみ表示
		if (startTime != endTime && TimeManager.CurrentTime < endTime)
		{
			textApTime.text = TimeUtil.Time2String(endTime - TimeManager.CurrentTime, TimeUtil.TIME_TYPE.MMSS);
		}
		
		// 消費量が0になるか、破棄されたら終了
		while (staminaBarBack != null && staminaBar != null)
		{
			if (ap_to_decrease > 0)
			{
				ap_to_decrease--;
				
				// 消費後のスタミナを求めて、描画
				int dispStamina = ap_after_decrease + ap_to_decrease;
				textApNum.text = string.Format(dispStamina > UserInfo.Inst.MaxStamina ? "[ffff00]{0}[-]" : "{0}", dispStamina);
				textApNumMax.text = UserInfo.Inst.MaxStamina.ToString();
				
				// 回復位置を更新する。
				if ((ap_after_decrease + ap_to_decrease) < m_userStamina.st_max)
				{
					// The back bar only follows values below the cap, so while above max it stays
					// at the level copied before the drop.
					staminaBarBack.value = (float)(ap_after_decrease + ap_to_decrease) / m_userStamina.st_max;
				}
				
				yield return new WaitForSeconds(0.05f);
			}
			else
			{
				break;
			}
		}

		//点灯しきったら少し間を置く
		yield return new WaitForSeconds(0.15f);
		// Cleared only after the final pause, so callers waiting on this flag also wait out that
		// pause.
		StaminaDecreasing = false;
	}
}
