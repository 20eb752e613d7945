/*
 * Plays the rare-boss reward appearance animation in its own panel and calls back when it ends.
 * Update runs the step held in proc on each frame: PlayAnim plays the sound and starts the
 * animation, then WaitAnim polls until the animation stops and closes the window. The window's
 * ClosedDelegate then calls onAnimEnd.
 */
using System;
using UnityEngine;

/// <summary>
/// レアボス討伐報酬獲得演出
/// </summary>
public class EventRaidRareBossRewardGetAppearView : MonoBehaviour
{
	public const string Group = "event_raidrareboss_appear";
	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_superboss_itemget.prefab";

	[SerializeField]
	WindowBase winBase;
	[SerializeField]
	protected Animation animationComponent;

	// 処理制御
	private Action proc;

	void Awake()
	{
		if (animationComponent != null)
		{
			// Automatic playback is turned off so the animation starts only when PlayAnim runs.
			animationComponent.playAutomatically = false;
		}
	}
	void Start()
	{
	}
	void Update()
	{
		if (proc != null)
		{
			proc();
		}
	}
	void OnDestroy()
	{
		UIManager.ClearGroup(Group);
	}

	/// <summary>
	/// ゲーム内にインスタンスを作る
	/// </summary>
	public static void Show(Action onAnimEnd)
	{
		EventRaidRareBossRewardGetAppearView view = UIManager.InstantiatePanel(PrefabPath).GetComponent<EventRaidRareBossRewardGetAppearView>();
		view.Init(onAnimEnd);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Init(Action onAnimEnd)
	{
		winBase.ClosedDelegate = delegate(WindowBase winbase)
		{
			if (onAnimEnd != null)
			{
				onAnimEnd();
			}
		};

		// Setting proc here makes the next Update start the animation.
		proc = this.PlayAnim;
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	private void PlayAnim()
	{
		// 高揚感が出る音も流しておく
		SeManager.PlaySE(SECommonDef.GET_FULL_REMODELING_BONUS, false);
		// 再生
		if (animationComponent != null)
		{
			animationComponent.Play();
		}

		proc = this.WaitAnim;
	}

	/// <summary>
	/// 待つだけ
	/// </summary>
	private void WaitAnim()
	{
		// Without an Animation component the window closes on the first WaitAnim frame.
		if (animationComponent != null && animationComponent.isPlaying)
		{
			return;
		}

		// あとは抜けるだけ
		proc = null;
		winBase.Close();
	}
}
