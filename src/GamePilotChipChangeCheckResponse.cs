/*
 * Holds the result of the pilot chip change check: a flag byte and a title id, both 0 until
 * ServerResponseParseHelper fills them. ParseResponse steps the helper's enumerator, passes any
 * exception to SetException and stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GamePilotChipChangeCheckResponse : ServerWebResponse {
	/* ================ 変数 ================ */
	
	public byte is_pc_btn;  //*PCボタン必要フラグ
	public int title_id;  //*対象のタイトルID
	
	/* ================ メソッド ================ */
	
	public GamePilotChipChangeCheckResponse()
	{
		this.is_pc_btn = 0;
		this.title_id = 0;
		this.__type = "GamePilotChipChangeCheck";
	}
	
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator en = ServerResponseParseHelper.ParseClass_GamePilotChipChangeCheckResponse(dictionary, this);
		while (true)
		{
			try
			{
				// MoveNext is wrapped on its own because C# forbids yield return inside a try
				// block that has a catch clause.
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
