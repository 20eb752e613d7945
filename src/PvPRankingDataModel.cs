/*
 * Holds the PvP ranking, ranking-reward and rookie-reward responses fetched through ConnectBase,
 * plus paging state for the ranking list. Each Request method stores the caller's callback and
 * increments connectCount only when the request is accepted. The matching callback caches the
 * response on success, calls and clears the stored callback, then decrements the count, so
 * IsConnecting stays true while any accepted request is pending. The rookie request stores its
 * callback in the same field as the ranking-reward request.
 */
using UnityEngine;
using System;

public class PvPRankingDataModel : ConnectBase
{
    /// <summary>
    /// Number of ranking entries per page, used to derive MaxPage from the total count.
    /// </summary>
    public const int NUM_PER_PAGE = 100;

    private int connectCount;

    public GameArenaRankingListResponse ResponseRankingList
    {
        get;
        private set;
    }

    public GameArenaRankingRewardInfoResponse RespRankingReward
    {
        get;
        private set;
    }

    public GameArenaRookieRewardInfoResponse RespRookieReward
    {
        get;
        private set;
    }

    public bool IsConnecting
    {
        get
        {
            return connectCount > 0;
        }
    }

    public int NowPage
    {
        get;
        private set;
    }

    public int MaxPage
    {
        get;
        private set;
    }

    /// <summary>
    /// NowPage is zero-based and kept within 0 .. MaxPage-1. With MaxPage 0, neither method moves
    /// it.
    /// </summary>
    public void SetPrevPage()
    {
        if (NowPage > 0)
        {
            NowPage--;
        }
    }

    public void SetNextPage()
    {
        if (NowPage < MaxPage - 1)
        {
            NowPage++;
        }
    }

    //一覧取得通信
    public bool RequestGameRankingList(int st, int ed, Action<bool> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
    {
        var apiRequest = GameArenaRankingListRequest.Create(st,ed);

        var accepted = Request(apiRequest, callbackRankingList, errorMessageHandler: errorHandler);
        if (accepted)
        {
            this.dlgtCallbackRankingList = dlgt;
            connectCount++;
        }

        return accepted;
    }

    private Action<bool> dlgtCallbackRankingList;

    private void callbackRankingList(bool success, ServerWebResponse response)
    {
        if (success)
        {
            var resBody = response as GameArenaRankingListResponse;
            if (resBody != null)
            {
                this.ResponseRankingList = resBody;
                // Ceiling division: a ranking_cnt of 250 gives 250/100 = 2, plus 1 for the
                // remainder of 50, so MaxPage is 3. A count of 0 gives 0.
                this.MaxPage = resBody.ranking_cnt/NUM_PER_PAGE;
                if (resBody.ranking_cnt%NUM_PER_PAGE > 0)
                {
                    this.MaxPage++;
                }
            }
        }

        // Runs on failure too and passes success to the caller. On failure, the previous response
        // and MaxPage are kept.
        if (dlgtCallbackRankingList != null)
        {
            dlgtCallbackRankingList(success);
            dlgtCallbackRankingList = null;
        }
        connectCount--;
    }

    //報酬ランキング閲覧通信
    public bool RequestGameRankingRewardInfo(Action<bool> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
    {
        var apiRequest = GameArenaRankingRewardInfoRequest.Create();

        var accepted = Request(apiRequest, callbackRankingRewardInfo, errorMessageHandler: errorHandler);
        if (accepted)
        {
            this.dlgtCallbackRankingRewardInfo = dlgt;
            connectCount++;
        }

        return accepted;
    }

    /// <summary>
    /// Orders by arena_rank descending by returning the negated sign of the difference. For
    /// example, a=3 and b=1 gives -(2)/2 = -1, which puts a first; equal ranks give 0.
    /// </summary>
    private static System.Comparison<SSvArenaRewardList> rewardRankComparison = new System.Comparison<SSvArenaRewardList>((a, b) =>
    {
        return a.arena_rank - b.arena_rank == 0 ? 0 : -(a.arena_rank - b.arena_rank) / Mathf.Abs(a.arena_rank - b.arena_rank);
    });

    private Action<bool> dlgtCallbackRankingRewardInfo;

    private void callbackRankingRewardInfo(bool success, ServerWebResponse response)
    {
        if (success)
        {
            var resBody = response as GameArenaRankingRewardInfoResponse;

            if (resBody != null)
            {
                // order descending by arena_rank
                if (resBody.list != null)
                {
                    // Sorts the response's list in place before it is cached.
                    Array.Sort(resBody.list, rewardRankComparison);
                }
                this.RespRankingReward = resBody;
            }
        }

        if (dlgtCallbackRankingRewardInfo != null)
        {
            dlgtCallbackRankingRewardInfo(success);
            dlgtCallbackRankingRewardInfo = null;
        }
        connectCount--;
    }

    //ルーキー報酬ランキング閲覧通信
    public bool RequestGameRookieRewardInfo(Action<bool> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
    {
        var apiReqest = GameArenaRookieRewardInfoRequest.Create();

        var accepted = Request(apiReqest, callbackRookieRewardInfo, errorMessageHandler: errorHandler);
        if (accepted)
        {
            // Stores the callback in the ranking-reward callback field, and
            // callbackRookieRewardInfo reads and clears that same field.
            this.dlgtCallbackRankingRewardInfo = dlgt;
            connectCount++;
        }

        return accepted;
    }

    void callbackRookieRewardInfo(bool success, ServerWebResponse response)
    {
        if (success)
        {
            var resBody = response as GameArenaRookieRewardInfoResponse;
            if (resBody != null)
            {
                this.RespRookieReward = resBody;
            }
        }

        if (dlgtCallbackRankingRewardInfo != null)
        {
            dlgtCallbackRankingRewardInfo(success);
            dlgtCallbackRankingRewardInfo = null;
        }
        connectCount--;
    }
}
