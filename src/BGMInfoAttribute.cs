using System;

/// <summary>
/// Names the cue sheet of a BGMType member, as in [BGMInfo("bgm_b01_cue_sheet")].
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class BGMInfoAttribute : Attribute
{
	public string CueSheetName;

	public BGMInfoAttribute(string cueSheetName)
	{
		CueSheetName = cueSheetName;
	}
}
