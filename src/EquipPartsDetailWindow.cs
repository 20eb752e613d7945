/*
 * Opens an OK dialog from a prefab that shows a power-up part's detail text with an icon for that
 * part. Open looks up the data by bid, shows the dialog, and then builds the part view inside the
 * new dialog instance. CreatePartsInfo depends on that instance's serialized prefab and locator,
 * so it can run only after the dialog exists.
 */
using UnityEngine;

public class EquipPartsDetailWindow : CommonDialog
{
	private const string windowPath = "Assets/Resources/Prefabs/Common/panel_parts_detail.prefab";

	[SerializeField]
	private GameObject partsPrefab;

	[SerializeField]
	private Transform partsLocator;

	public static void Open(int bid)
	{
		var powerUpData = DataContext.GetPowerUpBaseData(bid);

		var dialogSE = new CommonDialogSE()
		{
			open = SECommonDef.WINDOW_OPEN,
			center = SECommonDef.BUTTON_OK,
			close = SECommonDef.WINDOW_CLOSE,
		};

		var dialog = ShowOKDialogBase(
			windowPath,
			null,
			powerUpData.detail,
			Localization.Get("PARTS_DETIAL_WIN_BUTTON"),
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			dialogSE,
			false,
			false)
						.GetComponent<EquipPartsDetailWindow>();
		dialog.CreatePartsInfo(bid);

	}

	private void CreatePartsInfo(int bid)
	{

		var partsView = SystemFunction.InstantiateRefTransform(partsPrefab, partsLocator).GetComponent<EquipPartsContainerView>();
		partsView.SetData(bid, 0, null, EquipPartsContainerView.PartsIconStatus.NONE, true);

	}
}
