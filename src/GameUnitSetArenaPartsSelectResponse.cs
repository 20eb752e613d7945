/*
 * Holds the bonus values returned for a parts prediction and fills them from the decoded reply
 * dictionary through a parse helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class GameUnitSetArenaPartsSelectResponse : ServerWebResponse
{
	public int v_hp;
	public int v_atk;
	public int v_def;
	public int v_agi;
	public float v_crt;
	public float v_crt_dmg;
	public float v_anm;
	public float v_anm_rst;
	public float v_hit;
	public float v_avoid;
	public float v_guard;

	public GameUnitSetArenaPartsSelectResponse()
	{
		this.v_hp = 0;
		this.v_atk = 0;
		this.v_def = 0;
		this.v_agi = 0;
		this.v_crt = 0;
		this.v_crt_dmg = 0;
		this.v_anm = 0;
		this.v_anm_rst = 0;
		this.v_hit = 0f;
		this.v_avoid = 0f;
		this.v_guard = 0f;
		__type = "GameUnitSetArenaPartsSelect";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_GameUnitSetArenaPartsSelectResponse(dictionary, this);
		for(;;)
		{
			try
			{
				// MoveNext runs inside try so a parse failure is stored with SetException and ends
				// the loop. C# forbids yield inside a try with catch, so the yield stays outside.
				if(!e.MoveNext())
				{
					break;
				}
			}
			catch(Exception err)
			{
				this.SetException(err);
				break;
			}
			yield return e;
		}
	}
}
