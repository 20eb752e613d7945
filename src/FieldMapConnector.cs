/*
 * Wraps the multiplayer field requests in ConnectBase.Request and turns each reply into arguments
 * for a callback. SearchFieldStart turns a search reply into a SearchFieldResult holding MP data,
 * converted enemy captains and treasures. SortieStart passes the cast reply on together with the
 * success flag. UpdateFieldStart, GetSituation and GetMember pass on the reply or parts of it, and
 * only when the request succeeds. Every callback is invoked only if the caller supplied one.
 */
using System.Collections.Generic;

using UnityEngine;

public class FieldMapConnector : ConnectBase
{
	#region connection

	/// <summary>
	/// When SearchFieldStart fills this result, the lists are never null but may be empty. mp falls
	/// back to the caller's MP when no usable reply arrives.
	/// </summary>
	public class SearchFieldResult
	{
		public int mp;
		public int mp_max;
		public int mp_time;
		public int mp_time_max;
		public long server_tm;
		public SSvMultiPointResult point_result;
		public List<SSvMultiTresure> itemList;
		public List<FieldCapData.FieldMapCaptainData> enemyList;
	}

	public void SearchFieldStart(int x, int y, int now_mp, System.Action<bool, SearchFieldResult> finishAction, ServerWebAccessManager.ErrorMessageHandler errmsgHandler)
	{
		Request(
			GameMultiSearchRequest.Create(x, y),
			(bool success, ServerWebResponse res) =>
			{
				SearchFieldResult result = new SearchFieldResult();
				List<FieldCapData.FieldMapCaptainData> enemyList = new List<FieldCapData.FieldMapCaptainData>();
				List<SSvMultiTresure> itemList = new List<SSvMultiTresure>();
				SSvMultiPointResult debug = null;
				// Keeps the caller's MP, so a failed or mistyped reply still reports a value. In
				// that case the other MP fields stay 0 and point_result stays null.
				result.mp = now_mp;
				
				if (success)
				{
					GameMultiSearchResponse searchresres = res as GameMultiSearchResponse;
					if (searchresres != null)
					{
						result.mp = searchresres.mp;
						result.mp_max = searchresres.mp_max;
						result.mp_time = searchresres.mp_time;
						result.mp_time_max = searchresres.mp_time_max;
						result.server_tm = searchresres.server_tm;
						
						debug = searchresres.point_result;
						
						if(searchresres.enemy != null && searchresres.enemy.Length > 0)
						{
							for(var i = 0; i < searchresres.enemy.Length; ++i)
							{
								// Each raw enemy entry is converted to field captain data, in the
								// order of the reply.
								enemyList.Add(FieldCapData.ConvertMultiCapData.ConvertCaptainData(searchresres.enemy[i]));
							}
						}
						
						if(searchresres.tresure != null && searchresres.tresure.Length > 0)
						{
							itemList.AddRange(searchresres.tresure);
						}

						// Passes the full-recovery time from the reply to LocalPushManager under
						// the MP-full key.
						LocalPushManager.UpdateTimeMax (LocalPushManager.PUSH_KEY.PUSH_MP_FULL_RECOVER, searchresres.mp_time_max);
					}
				}

				result.point_result = debug;
				result.enemyList = enemyList;
				result.itemList = itemList;

				if (finishAction != null)
				{
					// Called even when success is false, with empty lists and the fallback MP.
					finishAction(success, result);
				}
			},
			true, errmsgHandler
			);
	}

	public void UpdateFieldStart(System.Action<GameMultiFieldResponse> finishAction, ServerWebAccessManager.ErrorMessageHandler errmsgHandler)
	{
		Request(
			GameMultiFieldRequest.Create(),
			(bool success, ServerWebResponse res) =>
			{
				if (success)
				{
					var fieldres = res as GameMultiFieldResponse;
					if (finishAction != null)
					{
						// fieldres is null if the reply is of another type, and the callback still
						// receives it.
						finishAction(fieldres);
					}
				}
			},
			true, errmsgHandler
			);
	}

	public void SortieStart(int enemyType, long uniqId, int x, int y, int partyId, System.Action<bool, GameMultiBattlePlayResponse> finishAction, ServerWebAccessManager.ErrorMessageHandler errmsgHandler)
	{
		Request(
			GameMultiBattlePlayRequest.Create(enemyType, uniqId, x, y, partyId),
			(bool success, ServerWebResponse res) =>
			{
				GameMultiBattlePlayResponse response = null;
				
				// response is null whenever res is not a battle-play reply, so the callback gets
				// both the flag and a possibly null response.
				response = res as GameMultiBattlePlayResponse;

				if (finishAction != null)
				{
					finishAction(success, response);
				}
			},
			true, errmsgHandler
			);
	}

	public void GetSituation(int type, long uniqId, int posX, int posY, System.Action<SSvMultiBattleSituation> finishAction)
	{
		Request(
			GameMultiBattleInfoRequest.Create(type, uniqId, posX, posY),
			(bool success, ServerWebResponse res) =>
			{
				if (success)
				{
					var response = res as GameMultiBattleInfoResponse;
					if (finishAction != null)
					{
						// Only the situation part of the reply is handed on. A failed request
						// produces no callback at all.
						finishAction(response.situation);
					}
				}
			},
			true
			);
	}


	public void GetMember(int user_id, System.Action<bool, SSvFriendList[], SSvMultiSimpleParty[]> finishAction)
	{
		Request(
			GameMultiMemberRequest.Create(user_id),
			(bool success, ServerWebResponse res) =>
			{
				if (success)
				{
					var response = res as GameMultiMemberResponse;
					
					if (finishAction != null)
					{
						// success is always true at this point. The friend list and party list are
						// passed on as the arrays from the reply.
						finishAction(success, response.list, response.party_list);
					}
				}
			},
			true);
	}

	#endregion
}
