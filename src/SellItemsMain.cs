/*
 * Builds the sell scene. A coroutine waits for the scene manager, reads optional campaign and
 * starting-tab arguments, then creates one BelongingsListManager with six sell tabs and four sell
 * handlers that share it and the campaign info. Each tab-change action on the manager is bound to
 * the handler for that item kind, and LoadStart opens the chosen tab. Back input destroys the list
 * and returns to the previous scene unless the manager reports BackLock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Heaven;
using UnityEngine;

public class SellItemsMain : SingletonBase<SellItemsMain>
{
	private BelongingsListManager belongingsListManager;

	private SellUnitCard sellUnit;

	private SellParts sellParts;

	private SellVParts sellVParts;

	private SellPilotChip sellPilotChip;

	/// <summary>
	/// Starting tab, used when the scene arguments carry no "tabType" entry.
	/// </summary>
	private BelongingsList.BelongingsTabType tabType = BelongingsList.BelongingsTabType.UNIT;

	protected override void OnSingletonAwake()
	{
		base.StartCoroutine("BuildScene");
	}

	protected override void OnSingletonDestroy()
	{
		base.StopCoroutine("BuildScene");
		ModalDialog.ClearAllDialog();
		Launcher.Manager.Clear();
	}

	private void SendMessageBack()
	{
		// BackLock is checked here and again in BackAction, because BackAction is also reached
		// through the back-stack delegate pushed in BuildScene.
		if (this.belongingsListManager != null && this.belongingsListManager.BackLock)
		{
			return;
		}
		ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
		this.BackAction();
	}

	private void BackAction()
	{
		if (this.belongingsListManager != null && this.belongingsListManager.BackLock)
		{
			return;
		}
		if (this.belongingsListManager != null)
		{
			// The list object is destroyed before BackScene runs; with a null manager this step is
			// skipped and the scene still goes back.
			UnityEngine.Object.Destroy(this.belongingsListManager.gameObject);
		}
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		SceneManager.BackScene();
	}

	private IEnumerator BuildScene()
	{
		while (SceneManager.Instance == null)
		{
			yield return null;
		}
		ToolLog.SetLogAction(LogActionDef.SCENE_SELL);
		SSvCampaignList campaignInfo = null;
		// Scene args may be absent and each key is optional; a value of another type makes its
		// cast throw.
		if (SceneManager.CurrentScene.args != null)
		{
			object value;
			if (SceneManager.CurrentScene.args.TryGetValue("campaign", out value))
			{
				campaignInfo = (SSvCampaignList)value;
			}
			object value2;
			if (SceneManager.CurrentScene.args.TryGetValue("tabType", out value2))
			{
				this.tabType = (BelongingsList.BelongingsTabType)value2;
			}
		}
		int maxSelection = 0;
		BelongingsList.DecisionNameType nameType = BelongingsList.DecisionNameType.SELL;
		BelongingsList.ResourceShowType[] showType = new BelongingsList.ResourceShowType[]
		{
			BelongingsList.ResourceShowType.SCHIP,
			BelongingsList.ResourceShowType.GOLD,
			BelongingsList.ResourceShowType.GOLD
		};
		// One selection option is shared by every tab, so all six tabs select and confirm items
		// the same way.
		BelongingsList.SelectOption sellSelectOption = BelongingsList.SelectOption.MultiOption(maxSelection, nameType, BelongingsList.DecisionStateType.MORE_THAN_ONE_ON, BelongingsList.SelectShowTop.OFF, showType, null, true, null);
		BelongingsList.DisplayUnitListType[] dispType = new BelongingsList.DisplayUnitListType[]
		{
			new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.UNIT, sellSelectOption),
			new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.SHIP, sellSelectOption),
			new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.SUPPORT, sellSelectOption),
			new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.PARTS, sellSelectOption),
			new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.PILOT_CHIP, sellSelectOption),
			new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.VPARTS, sellSelectOption)
		};
		this.belongingsListManager = BelongingsListManager.CreateInstance(Localization.Get("SELL_UNIT_TITLE"), Localization.Get("TOP_BAR_SUB_MESSAGE_SELL"), true, 37, dispType);
		// Registers BackAction with the manager, so its own back handling reaches the same locked
		// path.
		this.belongingsListManager.PushBackStack(delegate
		{
			this.BackAction();
		});
		// sellUnit serves three tabs: the unit, ship and support lists.
		this.sellUnit = new SellUnitCard(this.belongingsListManager, campaignInfo, SceneManager.SceneList.Sell);
		this.sellParts = new SellParts(this.belongingsListManager, campaignInfo);
		this.sellVParts = new SellVParts(this.belongingsListManager, campaignInfo);
		this.sellPilotChip = new SellPilotChip(this.belongingsListManager, campaignInfo);
		this.belongingsListManager.ChangeUnitListAction = new Action(this.sellUnit.LoadUnitList);
		this.belongingsListManager.ChangeShipListAction = new Action(this.sellUnit.LoadShipList);
		this.belongingsListManager.ChangeSupportListAtion = new Action(this.sellUnit.LoadSupportList);
		this.belongingsListManager.ChangePartsListAction = new Action(this.sellParts.LoadPartsList);
		this.belongingsListManager.ChangeVPartsListAction = new Action(this.sellVParts.LoadVPartsList);
		this.belongingsListManager.ChangePilotChipListAction = new Action(this.sellPilotChip.LoadPilotChipStart);
		// Every tab action is bound before this call, which receives the tab taken from the scene
		// arguments or UNIT by default.
		this.belongingsListManager.LoadStart(this.tabType);
		Tutorial.TutorialOpenMain.StartOperator(Tutorial.TutorialOpenMain.OpenType.Sell, null, true);
		Launcher.Manager.Setup(null);
		Launcher.Manager.SetDepth(23);
		Launcher.Manager.SetOpenBtnColliderSize(new Vector3(120f, 190f, 0f), Vector3.zero);
		yield break;
	}
}
