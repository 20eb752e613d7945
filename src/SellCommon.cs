/*
 * Shared base for sell-list handlers built around one BelongingsListManager. It keeps the manager
 * and campaign info, resets the manager's counters to the user's gold, and routes the manager's
 * extract button to a virtual OpenExtractWin for whichever window type was set last.
 */
using UnityEngine;

public class SellCommon : ConnectBase
{
	public enum ExtractWindowType
	{
		UNIT_REINFORCE,
		SHIP_SUPPORT,
		VPARTS,
		PARTS,
		NONE
	}

	protected BelongingsListManager manager;

	protected SSvCampaignList campaignInfo;

	protected SellCommon.ExtractWindowType currentExtractType = SellCommon.ExtractWindowType.NONE;

	public SellCommon(BelongingsListManager manager, SSvCampaignList campaign)
	{
		this.manager = manager;
		this.campaignInfo = campaign;
		this.manager.extractBtn.gameObject.SetActive(true);
	}

	protected void Init()
	{
		this.manager.GetTypeNum = 0;
		this.manager.GetTypeNum2 = 0;
		this.manager.NowTypeNum = UserInfo.Inst.Gold;
	}

	protected virtual void LoadStartInit()
	{
	}

	protected virtual void OpenExtractWin(SellCommon.ExtractWindowType extractType)
	{
	}

	protected void SetupExtractBtnEvent(SellCommon.ExtractWindowType exType)
	{
		// Stored so the click handler opens the type that is current at click time; NONE hides the
		// button instead.
		this.currentExtractType = exType;
		if (exType == SellCommon.ExtractWindowType.NONE)
		{
			this.manager.extractBtn.gameObject.SetActive(false);
		}
		else
		{
			this.manager.extractBtn.gameObject.SetActive(true);
			// Binds the private GameObject overload, which forwards currentExtractType to the
			// virtual overload that subclasses override.
			this.manager.extractBtn.onClick = new UIEventListener.VoidDelegate(this.OpenExtractWin);
		}
	}

	private void OpenExtractWin(GameObject btnSelf)
	{
		this.OpenExtractWin(this.currentExtractType);
	}
}
