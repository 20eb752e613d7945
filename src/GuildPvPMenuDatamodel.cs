/*
 * Sends the guild arena match-list and battle-log requests through the base class's Request and
 * keeps the latest successful reply of each in a public property. Each request method stores the
 * caller's callback only when Request accepts the call. The private callback first caches the
 * reply, then invokes the stored callback once and clears it, so a caller reading
 * ResponseMatchList or ResponseMatchListLog inside its callback already sees the new data.
 */
using System; 

public class GuildPvPMenuDatamodel : ConnectBase
{
	/// <summary>
	/// Replaced only by a successful reply of the right type; a failed request keeps the previous
	/// value, and the controller treats any non-null value as already loaded.
	/// </summary>
	public GameGuildArenaMatchListResponse	ResponseMatchList { get; private set; }
	public GameGuildArenaLogResponse		ResponseMatchListLog { get; private set; }
	public long BonusEndTime { get; private set; }
	public int UseCpReloadList { get; private set; }
	
	
	#region Request / Response
	
	private System.Action<bool, ServerWebResponse> dlgtCallbackMatchList = null;
	private System.Action<bool, ServerWebResponse> dlgtCallbackMatchListLog = null;
	
	public bool RequestGameGuildArenaMatchList(System.Action<bool, ServerWebResponse> dlgt, int guild_id, ServerWebAccessManager.ErrorMessageHandler errHdl)
	{
		bool	ret = this.Request(
			GameGuildArenaMatchListRequest.Create(guild_id), 
			this.callbackMatchList
			, true
			, errHdl
		);

		if(ret)	this.dlgtCallbackMatchList = dlgt;

		return ret;
	}
	private void callbackMatchList(bool success, ServerWebResponse response)
	{
		if(success){
			GameGuildArenaMatchListResponse	data = response as GameGuildArenaMatchListResponse;
			if(data != null){
				this.ResponseMatchList = data;
			}
		}

		if(this.dlgtCallbackMatchList != null)
		{
			this.dlgtCallbackMatchList(success, response);
			this.dlgtCallbackMatchList = null;
		}
	}

	public bool RequestGameGuildArenaMatchListLog(System.Action<bool, ServerWebResponse> dlgt)
	{
		bool	ret = this.Request(
			GameGuildArenaLogRequest.Create(2, 1, 10), 
			this.callbackMatchListLog
			, true
				);
		
		if(ret)	this.dlgtCallbackMatchListLog = dlgt;
		
		return ret;
	}
	private void callbackMatchListLog(bool success, ServerWebResponse response)
	{
		if(success){
			GameGuildArenaLogResponse	data = response as GameGuildArenaLogResponse;
			if(data != null){
				this.ResponseMatchListLog = data;
			}
		}
		
		if(this.dlgtCallbackMatchListLog != null)
		{
			this.dlgtCallbackMatchListLog(success, response);
			this.dlgtCallbackMatchListLog = null;
		}
	}
	
	#endregion // Request / Response
}
