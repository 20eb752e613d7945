using System;

/// <summary>
/// Spends the points a PvP battle costs before it starts (PVPBattleManager): AP for seiha and
/// normal quests (as BattleManager does), EP for arena matches, MP for multi battles. The given
/// action runs once the server has accepted; a failure shows the network error dialog, and for MP
/// hands the server's result code to onError.
/// </summary>
public class PVPConsumeConnector : ConnectBase
{
	/// <summary>
	/// Seiha quest: the quest id goes in the second slot, as BattleManager sends it.
	/// </summary>
	public bool RequestConsumeAp(Action onSuccess)
	{
		return Request(GameUserConsumeApRequest.Create(0, BattleDataManager.quest_id), (success, response) => Finish(success, response, onSuccess, null));
	}

	/// <summary>
	/// Normal quest: the quest id goes in the first slot.
	/// </summary>
	public bool RequestConsumeQuestAp(Action onSuccess)
	{
		return Request(GameUserConsumeApRequest.Create(BattleDataManager.quest_id, 0), (success, response) => Finish(success, response, onSuccess, null));
	}

	public bool RequestConsumeEp(Action onSuccess)
	{
		return Request(GameUserConsumeEpRequest.Create(), (success, response) => Finish(success, response, onSuccess, null));
	}

	public bool RequestConsumeMp(Action onSuccess, Action<int> onError)
	{
		MultiBattleInfo.MultiBattleData data = BattleDataManager.vs_data.multiBattleData;
		GameUserConsumeMpRequest req = data != null
			? GameUserConsumeMpRequest.Create(data.enemyType, data.uniqId, data.posX, data.posY, data.partyId)
			: GameUserConsumeMpRequest.Create(0, 0L, 0, 0, 0);
		return Request(req, (success, response) => Finish(success, response, onSuccess, onError), true, errmsgHandler, errmsgHandler);
	}

	private void Finish(bool success, ServerWebResponse response, Action onSuccess, Action<int> onError)
	{
		if (success)
		{
			if (onSuccess != null)
			{
				onSuccess();
			}
			return;
		}
		if (onError != null)
		{
			onError(response != null ? response.res : -1);
			return;
		}
		if (response != null)
		{
			CommonDialog.ClosePeekDialog();
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_FATAL, response.exception, null);
		}
	}

	/// <summary>
	/// Result errors of MP go to onError rather than to the common dialog.
	/// </summary>
	private bool errmsgHandler(ServerWebResponse response)
	{
		return true;
	}
}
