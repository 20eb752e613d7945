/*
 * Fetches event ranking pages, a reward list and friend offers through one ConnectBase, and keeps
 * the last successful ranking and reward responses for the properties to read. Each request raises
 * connectCount before it is sent and lowers it at the end of its callback, so IsConnecting is true
 * while any request is pending. RequestOfferFriend resolves a row index against whichever ranking
 * response is present. Destroying the component aborts the connector.
 */
using System;

public class EventRankingData : UnityEngine.MonoBehaviour
{
  /// <summary>
  /// Replaced only by a response with res 0, so a failed reload keeps the previous list. It is null
  /// until the first success, and until then the properties below return null or 0.
  /// </summary>
  private GameTouhaRankingListResponse responseTouhaRanking;
  private GameRaidRankingListResponse responseRaidRanking;
  private SSvEventRankingReward[] reward_data;
  /// <summary>
  /// Count of pending requests. It drops after the caller's callback runs, so IsConnecting still
  /// reads true inside that callback.
  /// </summary>
  private int connectCount;
  private int nowPage;
  private ConnectBase connector = new ConnectBase();

  public SSvTouhaRankingList[] RankingListTouha => this.responseTouhaRanking != null ? this.responseTouhaRanking.list : (SSvTouhaRankingList[]) null;

  public SSvRaidRankingList[] RankingListRaid => this.responseRaidRanking != null ? this.responseRaidRanking.list : (SSvRaidRankingList[]) null;

  public SSvEventRankingReward[] RewardList => this.reward_data;

  public bool IsConnecting => this.connectCount > 0;

  public bool isRanking { get; set; }

  public int MyRankTouha => this.responseTouhaRanking != null ? this.responseTouhaRanking.rank : 0;

  public int MyRankRaid => this.responseRaidRanking != null ? this.responseRaidRanking.rank : 0;

  public int NowPage => this.nowPage;

  public int RankingCountTouha => this.responseTouhaRanking != null ? this.responseTouhaRanking.ranking_cnt : 0;

  public int RankingCountRaid => this.responseRaidRanking != null ? this.responseRaidRanking.ranking_cnt : 0;

  public void RequestReadTouhaRanking(
    int st,
    int ed,
    int link,
    Action<int> endReadRank,
    ServerWebAccessManager.ErrorMessageHandler errorHandler)
  {
    ++this.connectCount;
    this.connector.Request((ServerWebRequestFunctions) GameTouhaRankingListRequest.Create(st, ed, link), (Action<bool, ServerWebResponse>) ((bl, resp) =>
    {
      if (resp.res == 0)
        this.responseTouhaRanking = resp as GameTouhaRankingListResponse;
      if (endReadRank != null)
        endReadRank(resp.res);
      --this.connectCount;
    }), true, errorHandler);
  }

  public void RequestReadRaidRanking(
    int st,
    int ed,
    int link,
    Action<int> endReadRank,
    ServerWebAccessManager.ErrorMessageHandler errorHandler)
  {
    ++this.connectCount;
    this.connector.Request((ServerWebRequestFunctions) GameRaidRankingListRequest.Create(st, ed, link), (Action<bool, ServerWebResponse>) ((bl, resp) =>
    {
      if (resp.res == 0)
        this.responseRaidRanking = resp as GameRaidRankingListResponse;
      if (endReadRank != null)
        endReadRank(resp.res);
      --this.connectCount;
    }), true, errorHandler);
  }

  public void RequestOfferFriend(
    int index,
    Action<int> endOffer,
    ServerWebAccessManager.ErrorMessageHandler errorHandler)
  {
    int num = 0;
    if (index >= 0)
    {
      // The Touha list is used whenever its response exists and the index is in range; otherwise
      // the raid list is tried. For example, with 10 Touha rows and 20 raid rows, index 12 takes
      // the uid of raid row 12.
      if (this.responseTouhaRanking != null && index < this.responseTouhaRanking.list.Length)
        num = this.responseTouhaRanking.list[index].uid;
      else if (this.responseRaidRanking != null && index < this.responseRaidRanking.list.Length)
        num = this.responseRaidRanking.list[index].uid;
    }
    // An index found in neither list, or a uid of 0 or less, reports 1 at once without sending a
    // request. endOffer is called directly on this path, so it must be non-null here.
    if (num <= 0)
    {
      endOffer(1);
    }
    else
    {
      ++this.connectCount;
      this.connector.Request((ServerWebRequestFunctions) GameFriendOfferRequest.Create(new int[1]
      {
        num
      }), (Action<bool, ServerWebResponse>) ((bl, resp) =>
      {
        if (endOffer != null)
          endOffer(resp.res);
        --this.connectCount;
      }), true, errorHandler);
    }
  }

  public void RequestRewardList(
    int event_type,
    Action<int> endRead,
    ServerWebAccessManager.ErrorMessageHandler errorHandler)
  {
    ++this.connectCount;
    this.connector.Request((ServerWebRequestFunctions) GameEventRankingRewardInfoRequest.Create(event_type), (Action<bool, ServerWebResponse>) ((bl, resp) =>
    {
      if (resp.res == 0)
      {
        GameEventRankingRewardInfoResponse rankingRewardInfoResponse = resp as GameEventRankingRewardInfoResponse;
        // The reward list is replaced only on success, so a failed call keeps the previous one.
        this.reward_data = rankingRewardInfoResponse.reward_list;
      }
      if (endRead != null)
        endRead(resp.res);
      --this.connectCount;
    }), true, errorHandler);
  }

  /// <summary>
  /// Aborts any request still in flight when the component is destroyed.
  /// </summary>
  private void OnDestroy() => this.connector.Abort();
}
