/*
 * Holds the in-game currency total returned after a pilot chip is set; it starts at 0 until the
 * parse helper writes it. PilotChangeConnector copies gold into UserInfo after a successful call.
 * ParseResponse hands any exception to SetException and ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameUnitSetPilotChipExecResponse : ServerWebResponse {
	/* ================ 変数 ================ */
	
	public int gold;  //*ゲーム内通貨数
	
	/* ================ メソッド ================ */
	
	public GameUnitSetPilotChipExecResponse()
	{
		this.gold = 0;
		this.__type = "GameUnitSetPilotChipExec";
	}
	
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator en = ServerResponseParseHelper.ParseClass_GameUnitSetPilotChipExecResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!en.MoveNext()) break;
			}
			catch (Exception e)
			{
				SetException(e);
				break;
			}
			yield return en;
		}
	}
}
