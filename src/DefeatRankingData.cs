/*
 * Holds one connector for ranking and friend-offer requests and keeps the last successful
 * point-ranking response. Its list, own rank and count read as null or 0 until a response arrives.
 * connectCount rises before each request and falls in its callback, so IsConnecting is true while
 * any reply is pending. The connector is aborted when the component is destroyed.
 */
using System;
using UnityEngine;
using Heaven;

/// <summary>
/// ランキングの取得処理などはすべてここで行う。
/// </summary>
public class DefeatRankingData : MonoBehaviour
{
	/// <summary>
	/// コネクタ
	/// </summary>
	ConnectBase connector = new ConnectBase();

	/// <summary>
	/// ランキング一覧取得結果(ギガンテス)
	/// </summary>
	GameGekitaiPointRankingListResponse responseGekitaiRanking;

	/// <summary>
	/// ランキング一覧(ギガンテス)
	/// </summary>
	public SSvGekitaiPointRanking[] RankingListGekitai
	{
		get { return responseGekitaiRanking == null ? null : responseGekitaiRanking.ranking_list; } 
	}

	/// <summary>
	/// 取得処理数
	/// </summary>
	private int connectCount = 0;
	/// <summary>
	/// 読み込み中か
	/// </summary>
	public bool IsConnecting { get { return connectCount > 0; } }

	/// <summary>
	/// ランク表示しているかどうか
	/// </summary>
	public bool isRanking
	{
		get;
		set;
	}

	/// <summary>
	/// 自分のランク(ギガンテス)
	/// </summary>
	public int MyRankGekitai
	{
		get { return responseGekitaiRanking == null ?	0 : responseGekitaiRanking.rank; }
	}

	/// <summary>
	/// 現在のページ
	/// </summary>
	public int NowPage
	{
		get { return nowPage; }
	}

	/// <summary>
	/// ランキングの件数(ギガンテス)
	/// </summary>
	public int RankingCountGekitai
	{
		get { return responseGekitaiRanking == null ? 0 : responseGekitaiRanking.ranking_cnt; }
	}

	private int nowPage = 0;

	/// <summary>
	/// ギガンテス戦ランキング一覧取得リクエスト
	/// </summary>
	public void RequestReadGekitaiRanking(int gekitai_id, int detail_id, int st, int ed, int link, Action<int> endReadRank, ServerWebAccessManager.ErrorMessageHandler errorHandler)
	{
		connectCount++;
		connector.Request(GameGekitaiPointRankingListRequest.Create( gekitai_id, detail_id, st, ed, link ),
		                  						  delegate(bool bl, ServerWebResponse resp) {
			// A non-zero result keeps the previous response, so the getters still show the last
			// good data. The callback gets the result code either way.
			if(resp.res == 0)
			{
				responseGekitaiRanking = resp as GameGekitaiPointRankingListResponse;
			}
			//終了処理があれば実行
			if (endReadRank != null)
			{
				endReadRank(resp.res);
			}

			// Decremented after the callback, so IsConnecting is still true inside endReadRank.
			connectCount--;
		}, true, errorHandler);
	}
	
	/// <summary>
	/// 指定ユーザーにフレンド申請
	/// </summary>
	public void RequestOfferFriend(int index, Action<int> endOffer, ServerWebAccessManager.ErrorMessageHandler errorHandler)
	{
		// uid stays 0 for a negative index, for no response or for an index past the list. Those
		// cases send nothing and report result 1 to endOffer.
		int uid = 0;
		if (index < 0)
		{
			// indexが無効値ならだめー
			
		}
		else if (responseGekitaiRanking != null && index < responseGekitaiRanking.ranking_list.Length)
		{
			uid = responseGekitaiRanking.ranking_list[index].uid;
		}
		
		if (uid > 0) {
			connectCount++;
			connector.Request(GameFriendOfferRequest.Create(new int[] {uid}),
			                  delegate(bool bl, ServerWebResponse resp) {
				if (endOffer != null)
				{
					endOffer(resp.res);
				}
				connectCount--;
			}, true, errorHandler);
		}
		else if (endOffer != null)
		{
			endOffer(1); // 強制エラー
		}
	}


	/// <summary>
	/// 破棄時に行う処理
	/// </summary>
	void OnDestroy()
	{
		connector.Abort();
	}
}
