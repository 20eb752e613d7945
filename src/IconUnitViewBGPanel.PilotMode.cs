using UnityEngine;

/// <summary>
/// Unit card detail, background: the pilot shown alone at full size.
/// </summary>
public partial class IconUnitViewBGPanel
{
	/// <summary>
	/// The loaded pilot image is taller than the frame it is shown in (a large sub pilot image).
	/// </summary>
	public bool IsSubPilotImgLarge()
	{
		return TexPilot != null && TexPilot.mainTexture != null && TexPilot.mainTexture.height > TexPilot.height;
	}

	/// <summary>
	/// The robot and the text window go away and the pilot moves to its centred, full place.
	/// </summary>
	public void FadePilotToFullMode()
	{
		TexPilot.gameObject.SetActive(true);
		TexRobot.gameObject.SetActive(false);
		pilotTrans.TransformToTarget2_cb(false);
		txtTrans.TransformToDefault_cb(false);
	}
}
