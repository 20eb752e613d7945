using UnityEngine;

/// <summary>
/// Layer of each UI panel kind: a panel's objects are put on it, and the cameras' culling and
/// event masks switch it.
/// </summary>
public static class PanelTypeExtensions
{
	public static int ToLayer(this PanelType self)
	{
		switch (self)
		{
		case PanelType.Dialog:
			return LayerMask.NameToLayer("ui_dialog");
		case PanelType.CHALLENGE:
			return LayerMask.NameToLayer("ui_challenge");
		}
		return LayerMask.NameToLayer("ui_main");
	}
}
