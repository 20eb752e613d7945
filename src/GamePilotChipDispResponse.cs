/*
 * Describes the pilot chip display list the server returns. SSvPilotChipDisp is one entry: the
 * target image id and display type, the applied image name, equip and open flags, and an
 * open-condition kind with its parameter. GamePilotChipDispResponse holds an array of these
 * entries. The array stays null until ServerResponseParseHelper fills it, and ParseResponse stops
 * at the first exception after passing it to SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SSvPilotChipDisp {
	/* ================ 変数 ================ */
	
	public int image_id;  //*変更先ID
	public byte disp_type;  //*変更先の表示タイプ（0:pilot 1:illust）

	public string image;  //*適用中の画像ファイル名（適用中が存在する場合）
	public byte is_set; //* 1:装備中 0:未装備
	public byte is_open;  //*開放状態（0:非開放 1:開放）

	public int open_type; //*開放条件種別（1：無条件 2：エリア開放 3：ロボ開放
	public int param;  //*開放条件パラメータ（区画ID等）
	
	/* ================ メソッド ================ */
	
	public SSvPilotChipDisp()
	{
	}
}
	
public class GamePilotChipDispResponse : ServerWebResponse {
	/* ================ 変数 ================ */
	
	public SSvPilotChipDisp[] disp; //*ユニット情報一覧
	
	/* ================ メソッド ================ */
	
	public GamePilotChipDispResponse()
	{
		// Callers must check disp for null, because it starts as null here and only the parse
		// helper sets it.
		this.disp = null;
		this.__type = "GamePilotChipDisp";
	}
	
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator en = ServerResponseParseHelper.ParseClass_GamePilotChipDispResponse(dictionary, this);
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
