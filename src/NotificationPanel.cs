/*
 * Shows a message and plays the attached animation. Update checks each frame and, once the
 * animation has stopped after Setup, calls onFinished once with this panel. Message clears the
 * notification group before beginning it again.
 */
using System;
using UnityEngine;

/// <summary>
/// NotificationPanel.cs
/// 通知エリア
/// プレハブに添付して使ってください。
/// </summary>
[RequireComponent(typeof(Animation))]
public class NotificationPanel : MonoBehaviour {

	[SerializeField]
	private UILabel dispMessage;

	public System.Action<NotificationPanel> onFinished {get; set;}

	private Animation anim;

	void Awake()
	{
		this.anim = GetComponent<Animation>();
	}

	private bool isStarted = false;

	void Update()
	{
		if(isStarted && !anim.isPlaying)
		{
			isStarted = false;
			if(onFinished != null)
			{
				onFinished(this);
			}
		}
	}

	public void Setup(string message)
	{
		dispMessage.text = message;

		// isStarted is set only after Play, so Update cannot report the animation as finished
		// before it has begun.
		anim.Play();

		//重複対策
		isStarted = true;
	}

	#region static function

	static readonly string groupName = "notification_panel";

	/// <summary>
	/// 画面にメッセージを表示する
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="layer">レイヤ名</param>
	public static void Message(string message, string layer = "overlay")
	{
		UIManager.ClearGroup(groupName);
		UIManager.BeginGroup(groupName);
        UIManager.EndGroup();
	}
	#endregion
	

	void OnStop()
	{

	}

	void OnRestart()
	{

	}

	void OnFinished()
	{

	}
}
