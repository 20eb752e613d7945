using System;
using UnityEngine;

/// <summary>
/// Pop-up of a VS unit's status beside the formation: a details tab and a parts tab (the parts tab
/// can be hidden), a close button (onClickClose), and a window that Open and Close animate.
/// </summary>
public class UnitDetailPvpStatus : MonoBehaviour
{
	public enum TAB
	{
		DETAILS,
		PARTS
	}

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private IconUnitViewPvpPanel pvpStatus;

	[SerializeField]
	private UIToggle tabDetails;

	[SerializeField]
	private UIToggle tabParts;

	[SerializeField]
	private GameObject rootDetails;

	[SerializeField]
	private GameObject rootParts;

	[SerializeField]
	private UIEventListener btnClose;

	/// <summary>
	/// Called when the close button is tapped.
	/// </summary>
	public Action onClickClose;

	private TAB currentTab = TAB.DETAILS;

	public IconUnitViewPvpPanel PvpStatus
	{
		get { return pvpStatus; }
	}

	/// <summary>
	/// The tab shown; setting it shows that tab.
	/// </summary>
	public TAB CurrentTab
	{
		get { return currentTab; }
		set
		{
			currentTab = value;
			if (tabDetails != null) tabDetails.value = value == TAB.DETAILS;
			if (tabParts != null) tabParts.value = value == TAB.PARTS;
			if (rootDetails != null) rootDetails.SetActive(value == TAB.DETAILS);
			if (rootParts != null) rootParts.SetActive(value == TAB.PARTS);
		}
	}

	private void Awake()
	{
		if (btnClose != null)
		{
			btnClose.onClick = (GameObject go) => {
				if (onClickClose != null)
				{
					onClickClose();
				}
			};
		}
		if (tabDetails != null)
		{
			UIEventListener.Get(tabDetails.gameObject).onClick += (GameObject go) => CurrentTab = TAB.DETAILS;
		}
		if (tabParts != null)
		{
			UIEventListener.Get(tabParts.gameObject).onClick += (GameObject go) => CurrentTab = TAB.PARTS;
		}
	}

	/// <summary>
	/// Shows or hides the parts tab; hiding it while it is shown goes back to the details tab.
	/// </summary>
	public void ShowTabParts(bool show)
	{
		if (tabParts != null)
		{
			tabParts.gameObject.SetActive(show);
		}
		if (!show && currentTab == TAB.PARTS)
		{
			CurrentTab = TAB.DETAILS;
		}
	}

	public void Open()
	{
		gameObject.SetActive(true);
		CurrentTab = currentTab;
		if (winBase != null && !winBase.IsOpening)
		{
			winBase.Open(SECommonDef.NONE, true);
		}
	}

	/// <summary>
	/// Closes the window; onFinish runs once it has closed.
	/// </summary>
	public void Close(Action onFinish)
	{
		if (winBase == null)
		{
			if (onFinish != null) onFinish();
			return;
		}
		winBase.ClosedDelegate = (WindowBase wb) => {
			if (onFinish != null) onFinish();
		};
		winBase.Close(SECommonDef.NONE, true);
	}
}
