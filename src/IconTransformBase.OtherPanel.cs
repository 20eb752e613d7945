using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The panels of the screen around an icon (set on the prefab) slide out of the way while its
/// detail window is open, and back when it closes.
/// </summary>
public partial class IconTransformBase
{
	[SerializeField]
	protected List<ObjectTransformer> m_other_panels = new List<ObjectTransformer>();

	protected void MoveOtherPanelOut()
	{
		foreach (ObjectTransformer panel in m_other_panels)
		{
			if (panel != null)
			{
				panel.TransformToTarget_cb(false);
			}
		}
	}

	protected void MoveOtherPanelIn()
	{
		foreach (ObjectTransformer panel in m_other_panels)
		{
			if (panel != null)
			{
				panel.TransformToDefault_cb(false);
			}
		}
	}
}
