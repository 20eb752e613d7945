/// <summary>
/// Holds one flag, on by default, for showing the pilot image.
/// </summary>
public class CardDetailModelData
{
	private bool showPilotImage = true;

	public bool ShowPilotImage
	{
		get
		{
			return showPilotImage;
		}
	}

	public void SetShowPilotImage(bool show)
	{
		showPilotImage = show;
	}
}
