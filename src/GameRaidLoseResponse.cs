/*
 * Response for the "GameRaidLose" call, carrying a raid boss list and a guild flag byte.
 * ParseResponse steps the parser coroutine and stops at its first exception, storing it through
 * SetException instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameRaidLoseResponse : ServerWebResponse
{
  public SSvRaidBossInfo[] raid_list;
  public byte is_guild;

  public GameRaidLoseResponse()
    : base()
  {
    this.raid_list = null;
    this.is_guild = 0;
    this.__type = "GameRaidLose";
  }

  public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
  {
    IEnumerator e = ServerResponseParseHelper.ParseClass_GameRaidLoseResponse(dictionary, this);
    while (true)
    {
      try
      {
        if (!e.MoveNext())
          break;
      }
      catch (Exception ex)
      {
        this.SetException(ex);
        break;
      }
      yield return e;
    }
  }
}
