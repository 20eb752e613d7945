/*
 * Keeps the PvP menu's server responses and sends the arena requests through ConnectBase.Request.
 * The constructor and each successful top request run setArenaTop, which sets server time, derives
 * BonusEndTime and UseCpReloadList and updates PVPResult.PlayerRank; a new top response also drops
 * the cached match, rival and log lists. Each list request stores the caller's delegate only when
 * Request returns true, and the matching private callback caches the typed response, adjusts it,
 * then calls that delegate once and clears it. There is a single stored delegate for each kind of
 * request.
 */
using System;

/// <summary>
/// ＰｖＰメニューのデータモデル
/// </summary>
public class PvPMenuDatamodel : ConnectBase
{
	/// <summary>
	/// gamearena/top  の応答
	/// </summary>
	public GameArenaTopResponse ResponseTop
	{
		get;
		private set;
	}
	/// <summary>
	/// gamearena/matchlist  の応答
	/// </summary>
	public GameArenaMatchListResponse ResponseMatchList
	{
		get;
		private set;
	}
	/// <summary>
	/// gamearena/matchlistrival  の応答
	/// </summary>
	public GameArenaMatchListRivalResponse ResponseMatchListRival
	{
		get;
		private set;
	}
	/// <summary>
	/// gamearena/log  の応答
	/// </summary>
	public GameArenaLogResponse ResponseMatchListLog
	{
		get;
		private set;
	}
	/// <summary>
	/// 勝利ボーナスの終了時刻
	/// </summary>
	public long BonusEndTime
	{
		get;
		private set;
	}
	/// <summary>
	/// 再ロードによる相手リスト更新のためのCP 最後に成功したとき合わない所持数
	/// </summary>
	public int UseCpReloadList
	{
		get;
		private set;
	}

	/// <summary>
	/// Each delegate is cleared once it has been called, so it fires at most once per request.
	/// </summary>
	private System.Action<bool, ServerWebResponse> dlgtCallbackMatchList = null;
	private System.Action<bool, ServerWebResponse> dlgtCallbackMatchListRival = null;
	private System.Action<bool, ServerWebResponse> dlgtCallbackMatchListLog = null;

	/// <summary>
	/// コンストラクタ　ArenaTop の応答引数にとる
	/// </summary>
	/// <param name="response"></param>
	public PvPMenuDatamodel(GameArenaTopResponse response):base()
	{
		//トップ応答を初期化
		setArenaTop(response);
	}

	/// <summary>
	/// マッチングリストを消去
	/// </summary>
	public void ClearResponseListRival()
	{
		ResponseMatchListRival = null;
	}

	/// <summary>
	/// Zeroes the streak data in the cached top response and the bonus end time; nothing happens
	/// when no top response is held.
	/// </summary>
	public void ResetStreakWin()
	{
		if( ResponseTop != null)
		{
			ResponseTop.wins = 0;
			ResponseTop.bonus = 0;
			BonusEndTime = 0;
		}
	}

	//トップ応答を初期化
	private void setArenaTop(GameArenaTopResponse response)
	{
		if (response == null)
		{
			return;
		}

		// Server time is set before BonusEndTime is computed from TimeManager.CurrentTime, and
		// bonus is treated as time remaining, e.g. current time 1000 and bonus 300 give an end
		// time of 1300.
		TimeManager.ServerTime = response.server_tm;

		//トップ応答
		this.ResponseTop = response;
		//勝利ボーナス期限
		this.BonusEndTime = TimeManager.CurrentTime + this.ResponseTop.bonus;
		//再ロードによる相手リスト更新のためのCP 最後に成功したとき合わない所持数
		this.UseCpReloadList = this.ResponseTop.list_cp;

		//結果画面からページを開いたときに使う数値を更新しておく
		PVPResult.PlayerRank = response.rank;
	}

	/// <summary>
	/// gamearena/top  を呼び出し
	/// </summary>
	public bool RequestGameArenaTop(System.Action<bool> dlgt)
	{
		bool result = this.Request(GameArenaTopRequest.Create(), (success, resp) =>
		{
			if (success)
			{
				// setArenaTop returns early when the cast yields null, so a wrong response type
				// leaves the old top data but still clears the lists below.
				setArenaTop(resp as GameArenaTopResponse);
				ResponseMatchList = null;
				ResponseMatchListLog = null;
				ResponseMatchListRival = null;

				GameArenaTopResponse topResp = resp as GameArenaTopResponse;
				if (topResp != null)
				{
					// Passes the full-recovery time from the top response to the local push entry
					// for energy recovery.
					LocalPushManager.UpdateTimeMax(LocalPushManager.PUSH_KEY.PUSH_EN_FULL_RECOVER, topResp.ep_time_max);
				}
			}
			if (dlgt != null)
			{
				dlgt(success);
			}
		}, true);

		return result;
	}

	/// <summary>
	/// gamearena/matchlist  を呼び出し
	/// </summary>
	public bool RequestGameArenaMatchList(System.Action<bool,ServerWebResponse> dlgt, bool isReload, bool isUseCP, ServerWebAccessManager.ErrorMessageHandler errHdl )
	{
		// The two flags are sent to the server as 1 or 0.
		bool result = this.Request( GameArenaMatchListRequest.Create(isReload?1:0, isUseCP?1:0), callbackMatchList, true, errHdl );

		if( result )
		{
			// The delegate is stored only after Request succeeds, so a failed request leaves any
			// earlier delegate in place and never calls this one.
			dlgtCallbackMatchList = dlgt;
		}

		return result;
	}

	/// <summary>
	/// gamearena/matchlist 応答取得時に行う処理
	/// </summary>
	private void callbackMatchList( bool success, ServerWebResponse response)
	{
		if ( success )
		{
			GameArenaMatchListResponse resp = response as GameArenaMatchListResponse;
			if( resp != null )
			{
				//マッチングリストを保持
				this.ResponseMatchList = resp;

				//勝ち点順でソート
				Array.Sort(this.ResponseMatchList.list, (a, b) =>
				{
					// Sorts ascending by win_pt, e.g. 30, 10, 20 becomes 10, 20, 30; Array.Sort is
					// not stable, so entries with equal points may swap.
					if (a.win_pt < b.win_pt) return -1;
					if (a.win_pt > b.win_pt) return 1;
					return 0;
				});
			}
		}

		if ( dlgtCallbackMatchList != null )
		{
			// The caller gets the raw response and the success flag even when the request failed.
			dlgtCallbackMatchList(success, response);
			dlgtCallbackMatchList = null;
		}
	}

	/// <summary>
	/// gamearena/matchlistrival  を呼び出し
	/// </summary>
	public bool RequestGameArenaMatchListRival(System.Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errHdl )
	{
		bool result = this.Request( GameArenaMatchListRivalRequest.Create(), callbackMatchListRival, true, errHdl );

		if( result )
		{
			dlgtCallbackMatchListRival = dlgt;
		}

		return result;
	}

	/// <summary>
	/// gamearena/matchlistrival 応答取得時に行う処理
	/// </summary>
	private void callbackMatchListRival( bool success, ServerWebResponse response)
	{
		// matchlist Responseの設定
		if ( success )
		{
			GameArenaMatchListRivalResponse resp = response as GameArenaMatchListRivalResponse;
			if( resp != null )
			{
				//マッチングリストを保持
				this.ResponseMatchListRival = resp;
			}

			// 取得した時間をclientに直して使う
			// 時間は相対時間で送られてくるのでにサーバー時間を足して計算する
			long clientTime = TimeManager.CurrentTime;
			// Rival times arrive relative to now and are made absolute, e.g. 600 at client time
			// 1000 becomes 1600; 0 means no time and is left as 0.
			for( int cnt = 0 ; cnt < this.ResponseMatchListRival.list.Length ; ++ cnt )
			{
				// 時間は0のときは無視
				if( this.ResponseMatchListRival.list[cnt].time > 0 )
				{
					this.ResponseMatchListRival.list[cnt].time += clientTime;
				}
			}
		}

		if ( dlgtCallbackMatchListRival != null )
		{
			dlgtCallbackMatchListRival(success, response);
			dlgtCallbackMatchListRival = null;
		}
	}

	/// <summary>
	/// gamearena/matchlistlog  を呼び出し
	/// 	純粋に次画面（2ではバトル以降の画面と予期）でPVPComplete.Set() に渡すために呼び出す
	/// </summary>
	public bool RequestGameArenaMatchListLog(System.Action<bool, ServerWebResponse> dlgt)
	{
		bool result = this.Request(GameArenaLogRequest.Create(2, 1, 10), callbackMatchListLog, true);


		if( result )
		{
			dlgtCallbackMatchListLog = dlgt;
		}

		return result;
	}

	/// <summary>
	/// gamearena/log 応答取得時に行う処理
	/// </summary>
	private void callbackMatchListLog( bool success, ServerWebResponse response)
	{
		// matchlist Responseの設定
		if ( success )
		{
			GameArenaLogResponse resp = response as GameArenaLogResponse;
			if( resp != null )
			{
				// Unlike the other callbacks, nothing is adjusted here; the response is cached as
				// it arrives.
				this.ResponseMatchListLog = resp;
			}
		}

		if ( dlgtCallbackMatchListLog != null )
		{
			dlgtCallbackMatchListLog(success, response);
			dlgtCallbackMatchListLog = null;
		}
	}
}
