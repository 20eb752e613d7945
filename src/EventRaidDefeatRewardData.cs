/*
 * Fetches a raid battle record for a battle ID and caches the reply, and sends friend offers for a
 * set of user IDs. Both requests go through the one connector this component owns. AnyHelpAttacker
 * reads the cached record's not_friend entries, and any pending request is aborted when the
 * component is destroyed.
 */
using System;
using UnityEngine;

public class EventRaidDefeatRewardData : MonoBehaviour {

	private ConnectBase connector = new ConnectBase();
	public GameRaidRecordResponse response;

	public SSvRaidNotFriend[] AnyHelpAttacker {
		get {
			return response != null ? response.not_friend : null;
		}
	}
	
	/// <summary>
	/// 「防衛戦戦闘記録詳細」情報を取得する
	/// </summary>
	public void RequestRecorad(long battleID, System.Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
	{
		connector.Request(GameRaidRecordRequest.Create(battleID), (bool success, ServerWebResponse resp) =>
		{
			// A failed or differently typed reply leaves response null, so AnyHelpAttacker then
			// returns null.
			response = resp as GameRaidRecordResponse;

			if (dlgt != null)
			{
				dlgt( success, resp );
			}
		}, true, errorHandler);
	}

	/// <summary>
	/// フレンド、フォロー処理
	/// </summary>
	public void RequestFriendOffer(int[] uid, Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
	{
		connector.Request(GameFriendOfferRequest.Create(uid), (bool success, ServerWebResponse resp) =>
		{
			if (dlgt != null)
			{
				dlgt( success, resp );
			}
		}, true, errorHandler);
	}

	void OnDestroy()
	{
		connector.Abort();
	}
}
