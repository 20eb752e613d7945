using UnityEngine;

/// <summary>
/// Shows one V part's details: DrawVPartsInfo draws it in the part's container row and keeps it
/// as DrawingVpartsData; SetLabelChange replaces the window's title, button and explanation texts.
/// </summary>
public class VPartsDetailView : MonoBehaviour
{
	/// <summary>
	/// Row that shows the part itself (icon, name, sub effects).
	/// </summary>
	public VPartsItemView vpartsContainer;

	[SerializeField]
	protected UILabel labelTitle;

	[SerializeField]
	protected UILabel labelButton;

	[SerializeField]
	protected UILabel labelExplain;

	private SSvInventoryArenaParts drawingVpartsData;

	/// <summary>
	/// The part drawn last, or null before the first draw.
	/// </summary>
	public SSvInventoryArenaParts DrawingVpartsData
	{
		get { return drawingVpartsData; }
	}

	public void DrawVPartsInfo(SSvInventoryArenaParts vparts_data)
	{
		drawingVpartsData = vparts_data;
		if (vpartsContainer != null && vparts_data != null)
		{
			InventoryVPartsItemData item = new InventoryVPartsItemData();
			item.vpartsInfo = vparts_data;
			vpartsContainer.Draw(item, null);
		}
	}

	/// <summary>
	/// Replaces the title, button and explanation texts; a null text keeps the prefab's.
	/// </summary>
	public void SetLabelChange(string title, string button, string explain)
	{
		if (labelTitle != null && title != null) labelTitle.text = title;
		if (labelButton != null && button != null) labelButton.text = button;
		if (labelExplain != null && explain != null) labelExplain.text = explain;
	}
}
