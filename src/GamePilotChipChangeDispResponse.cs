/*
 * Carries the result of changing a pilot chip's display: a display type, an image id held as text,
 * and a Live2D file name. The constructor starts the strings empty, so they are not null before
 * parsing. ParseResponse runs the parse helper, turning a thrown exception into a SetException
 * call that ends the iteration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GamePilotChipChangeDispResponse : ServerWebResponse {
	/* ================ 変数 ================ */
	
	public byte disp_type;  //*表示タイプ
	public string image;  //*画像ID（表示タイプが0の時に入力される想定で、IDをstringにキャストしてある）
	public string live2d;  //*Live2dのファイル名
	
	/* ================ メソッド ================ */
	
	public GamePilotChipChangeDispResponse()
	{
		this.disp_type = 0;
		this.image = string.Empty;
		this.live2d = string.Empty;
		this.__type = "GamePilotChipChangeDisp";
	}
	
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator en = ServerResponseParseHelper.ParseClass_GamePilotChipChangeDispResponse(dictionary, this);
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
			// Each step hands back the helper's enumerator object itself rather than its Current
			// value.
			yield return en;
		}
	}
}
