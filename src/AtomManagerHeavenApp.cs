using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's ATOM manager: claims each stored link with the server's AtomReward call (the link,
/// this platform, no noah id) and keeps the message of every reward the server grants. Claims wait
/// until the game asks for them after login (CheckReward); OpenRewardDialog then shows the kept
/// messages.
/// </summary>
public class AtomManagerHeavenApp : AtomManager
{
	/// <summary>
	/// Messages of rewards granted and not shown yet, oldest first.
	/// </summary>
	private static List<string> rewardMessages = new List<string>();

	private ConnectBase connector = new ConnectBase();

	private bool isRewardProcessReady = false;

	public override bool AtomReward(string urlScheme, Action<bool> resultCallback)
	{
		// Answers false while a claim is still in flight, so AtomManager retries the link later.
		return connector.Request(AtomAtomRewardRequest.Create(urlScheme, LoginUtil.PLATFORM_ID, string.Empty), delegate(bool success, ServerWebResponse response)
		{
			AtomAtomRewardResponse res = response as AtomAtomRewardResponse;
			if (success && res != null && res.reward_id != 0 && !string.IsNullOrEmpty(res.info_msg))
			{
				rewardMessages.Add(res.info_msg);
			}
			resultCallback(success && res != null);
		}, false);
	}

	public override bool IsRequestBusy()
	{
		return connector.IsConnecting;
	}

	public override bool IsRewardProcessReady()
	{
		return isRewardProcessReady;
	}

	/// <summary>
	/// Lets the stored links be claimed from now on, and calls onEnd once no claim is in flight and
	/// no stored link is left for this manager to claim.
	/// </summary>
	public void CheckReward(Action onEnd)
	{
		isRewardProcessReady = true;
		StartCoroutine(WaitReward(onEnd));
	}

	private IEnumerator WaitReward(Action onEnd)
	{
		while (IsRequestBusy() || (ManagingUrlScheme && GetURLSchemeNum() > 0))
		{
			yield return null;
		}
		if (onEnd != null)
		{
			onEnd();
		}
	}

	/// <summary>
	/// Shows the kept reward messages one dialog after another, then calls onClosed; with none kept,
	/// calls onClosed at once.
	/// </summary>
	public static void OpenRewardDialog(Action onClosed)
	{
		if (rewardMessages.Count == 0)
		{
			if (onClosed != null)
			{
				onClosed();
			}
			return;
		}
		string message = rewardMessages[0];
		rewardMessages.RemoveAt(0);
		CommonDialog.ShowOKDialog(null, message, Localization.Get("OTHER_BUTTON_OK"), null, () => OpenRewardDialog(onClosed));
	}
}
