using System;

/// <summary>
/// Names the localization key of the label text shown for an enum member (as on
/// BattleDebugMenu.LabelKeyType).
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class LabelTextNameAttribute : Attribute
{
	public string Key { get; private set; }

	public LabelTextNameAttribute(string key)
	{
		Key = key;
	}
}
