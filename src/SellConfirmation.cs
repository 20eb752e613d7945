/*
 * Sell-confirmation dialog that shows the amounts received and lists the items being sold. Each
 * OpenSell…Win builder goes through ConfirmationWin, which picks the prefab, opens it through the
 * base Open and writes the gold, chip and special-chip amounts. The builder then sets
 * m_OpenedDelegate so the item list is built once the dialog has opened, and calls Open() on the
 * instance. The Create… methods share one grid and scroll view, laying them out differently for
 * each item type before adding one icon per entry.
 */
using UnityEngine;
using System;

public class SellConfirmation : ConfirmDialog
{
#pragma warning disable 649
	[SerializeField] private UILabel sellValue;

	[SerializeField] private UILabel chipValue;

	[SerializeField] private UILabel sschipValue;
		
	[SerializeField] private SSvCard[] sellCards;
		
	[SerializeField] private Transform trans;
		
	[SerializeField] private GameObject iconPrefab;

	[SerializeField] private GameObject partsPrefab;

	[SerializeField] private GameObject pilotChipPrefab;

	[SerializeField] private GameObject vpartsPrefab;

	[SerializeField] private GameObject presentPrefab;

	[SerializeField] private UIScrollView scrollView;

	[SerializeField] private UIGrid grid;

	[SerializeField] private UIScrollBar scrollBar;

	[SerializeField] private GameObject objFrameUnit;
#pragma warning restore 649

	public string SellValue
	{
		set { sellValue.text = value;}
	}

	public string ChipValue
	{
		set
		{
			chipValue.text = value;
		}
	}

	/// <summary>
	/// The label may be unassigned, in which case the value is dropped; the other two setters
	/// assume their label is set.
	/// </summary>
	public string SSChipValue
	{
		set
		{
			if (sschipValue)
			{
				sschipValue.text = value;
			}
		}
	}

	/// <summary>
	/// ssChipGetUnit holds card uniq_ids that CreateCards marks with a frame, and useSSChipPrefab
	/// selects the special-chip prefab even when ssChip is 0. Unlike the other builders, this one
	/// returns the dialog to the caller.
	/// </summary>
	public static SellConfirmation OpenSellCardWin(
		string message,
		SSvCard[] cards, 
		int gold,
		int getChip,
		int ssChip,
		long[] ssChipGetUnit,
		Action openedDel = null,
		Action closeDel = null,
		Action closeButtonDel = null,
		Action okButtonDel = null,
		Action cancelButtonDel = null,
		string okText = "",
		string cancelText = "",
		DialogBase.Option opt = DialogBase.Option.None,
		bool useSSChipPrefab = false)
	{
		SellConfirmation sellDialog = ConfirmationWin(
			message,
			gold, 
			getChip,
			ssChip,
			openedDel,
			closeDel, 
			closeButtonDel,
			okButtonDel,
			cancelButtonDel,
			okText,
			cancelText,
			opt,
			useSSChipPrefab);
			

		// Assigned after ConfirmationWin, so the cards are created only once the dialog reports it
		// has opened; the lambda captures cards and ssChipGetUnit.
		sellDialog.m_OpenedDelegate = () =>
		{
			sellDialog.CreateCards(cards, ssChipGetUnit);
		};

		
		sellDialog.Open();
		return sellDialog;
	}

	public static void OpenSellPartsWin(
		string message,
		SSvInventoryParts[] parts,
		int gold,
		int getChip,
		Action openedDel = null,
		Action closeDel = null,
		Action closeButtonDel = null,
		Action okButtonDel = null,
		Action cancelButtonDel = null,
		string okText = "",
		string cancelText = "",
		DialogBase.Option opt = DialogBase.Option.None
	)
	{
		// Parts, pilot chips and arena parts pass 0 special chips and leave useSSChipPrefab false,
		// so they always get the plain sell prefab.
		SellConfirmation sellDialog = ConfirmationWin(
			message,
			gold, 
			getChip,
			0,
			openedDel,
			closeDel, 
			closeButtonDel,
			okButtonDel,
			cancelButtonDel,
			okText,
			cancelText,
			opt);

		sellDialog.m_OpenedDelegate = () =>
		{
			sellDialog.CreateParts(parts);
		};


		sellDialog.Open();
	}

	public static void OpenSellPilotChipWin(
		string message,
		SSvInventoryPilotChip[] pilotChip,
		int gold,
		int getChip,
		Action openedDel = null,
		Action closeDel = null,
		Action closeButtonDel = null,
		Action okButtonDel = null,
		Action cancelButtonDel = null,
		string okText = "",
		string cancelText = "",
		DialogBase.Option opt = DialogBase.Option.None
	)
	{
		SellConfirmation sellDialog = ConfirmationWin(
			message,
			gold, 
			getChip,
			0,
			openedDel,
			closeDel, 
			closeButtonDel,
			okButtonDel,
			cancelButtonDel,
			okText,
			cancelText,
			opt);

		sellDialog.m_OpenedDelegate = () =>
		{
			sellDialog.CreatePilotChip(pilotChip);
		};


		sellDialog.Open();
	}

	public static void OpenSellVPartsWin(
		string message,
		SSvInventoryArenaParts[] vparts,
		int gold,
		int getChip,
		Action openedDel = null,
		Action closeDel = null,
		Action closeButtonDel = null,
		Action okButtonDel = null,
		Action cancelButtonDel = null,
		string okText = "",
		string cancelText = "",
		DialogBase.Option opt = DialogBase.Option.None
	)
	{
		SellConfirmation sellDialog = ConfirmationWin(
			message,
			gold,
			getChip,
			0,
			openedDel,
			closeDel,
			closeButtonDel,
			okButtonDel,
			cancelButtonDel,
			okText,
			cancelText,
			opt);

		sellDialog.m_OpenedDelegate = () =>
		{
			sellDialog.CreateVParts(vparts);
		};
		
		
		sellDialog.Open();
	}

	public static void OpenSellPresentWin(
		string message,
		SSvPresentList[] present,
		int gold,
		int getChip,
		int ssChip,
		long[] ssChipGetUnit,
		Action openedDel = null,
		Action closeDel = null,
		Action closeButtonDel = null,
		Action okButtonDel = null,
		Action cancelButtonDel = null,
		string okText = "",
		string cancelText = "",
		DialogBase.Option opt = DialogBase.Option.None
	)
	{
		// Presents pass ssChip through, so a positive amount selects the special-chip prefab even
		// though useSSChipPrefab stays false.
		SellConfirmation sellDialog = ConfirmationWin(
			message,
			gold,
			getChip,
			ssChip,
			openedDel,
			closeDel,
			closeButtonDel,
			okButtonDel,
			cancelButtonDel,
			okText,
			cancelText,
			opt);

		sellDialog.m_OpenedDelegate = () =>
		{
			sellDialog.CreatePresent(present);
		};


		sellDialog.Open();
	}

	protected override void OnClose()
	{
		scrollView.gameObject.SetActive(false);
	}

    static SellConfirmation ConfirmationWin(
		string message,
		int gold,
		int getChip,
		int getSSChip,
		Action openedDel = null,
		Action closeDel = null,
		Action closeButtonDel = null,
		Action okButtonDel = null,
		Action cancelButtonDel = null,
		string okText = "",
		string cancelText = "",
		Option opt = Option.None,
		bool useSSChipPrefab = false
	)
    {
		// Example: getSSChip 3, or the flag set, picks the limit-relief prefab; 0 together with
		// false picks the sell prefab.
		string path = getSSChip > 0 || useSSChipPrefab ?
			@"Assets/Design/MenuUI/MenuFlow/Unit/UnitCardList/Prefab/panel_limit_relief.prefab" :
			@"Assets/Design/MenuUI/MenuFlow/Unit/SellItems/prefab/panel_sell_pop.prefab";

		GameObject go = Open(
			path,
			PanelType.Dialog,
			message,
			openedDel,
			closeDel,
			closeButtonDel,
			okButtonDel,
			cancelButtonDel,
			okText,
			cancelText,
			opt);
        

        // The component is read from the instantiated prefab root, whose serialized fields the
        // setters below depend on.
        SellConfirmation sellDialog = go.GetComponent<SellConfirmation>();
		// Positive amounts get a plus sign inside an NGUI colour tag, e.g. gold 500 becomes
		// "[00ff00]+500[-]"; zero or negative amounts stay plain, e.g. -20 becomes "-20".
		sellDialog.SellValue = string.Format(gold > 0 ? "[00ff00]+{0}[-]" : "{0}", gold);
		sellDialog.ChipValue = string.Format(getChip > 0 ? "[00ff00]+{0}[-]" : "{0}", getChip);
		sellDialog.SSChipValue = string.Format(getSSChip > 0 ? "[00ff00]+{0}[-]" : "{0}", getSSChip);

        return sellDialog;
    }


	/// <summary>
	/// Lays the cards out five per row in 100-unit cells from a fixed position, and turns scrolling
	/// on only past two full rows, e.g. 10 cards stay fixed while 11 scroll.
	/// </summary>
	private void CreateCards(SSvCard[] cards, long[] frameUnits)
	{
		grid.arrangement = UIGrid.Arrangement.Horizontal;
		grid.sorting = UIGrid.Sorting.Horizontal;
		grid.maxPerLine = 5;		
		grid.cellHeight = 100;
		grid.transform.localPosition = new Vector3(-200, 65, 0);
		scrollView.enabled = cards.Length > grid.maxPerLine * 2;

		// objFrameUnit is a template. It is activated while copies are made so each copy starts
		// active, then deactivated again afterwards so the template itself stays hidden.
		if (objFrameUnit)
		{
			objFrameUnit.SetActive(true);
		}

		foreach (SSvCard card in cards)
		{
			GameObject obj = UIManager.InstantiateObj(iconPrefab, trans, string.Empty, PanelType.Main);
			NGUITools.SetLayer(obj, trans.gameObject.layer);
			obj.transform.localScale = Vector3.one * 0.75f;

			// UIDragScrollView lets a drag that starts on an icon scroll the list.
			obj.AddComponent<UIDragScrollView>();
			IconBaseManager iconBase = obj.GetComponent<IconBaseManager>();			
			iconBase.Setup(card, null, false, null, false, true);
			iconBase.DisableTxtSort();
                        

			// Searches linearly for each card; a card is framed only when its uniq_id appears in
			// frameUnits, and a null array frames none.
			if (frameUnits != null && Array.FindIndex(frameUnits, a => a == card.uniq_id) >= 0)
			{
				UIManager.InstantiateObj(objFrameUnit, obj.transform, string.Empty, PanelType.Main);
			}

		}

		if (objFrameUnit)
		{
			objFrameUnit.SetActive(false);
		}

		// Repositioning after all children exist lets the grid arrange them; the scrollbars are
		// then refreshed for the new content size.
		grid.Reposition();
		scrollView.UpdateScrollbars();
	}

	/// <summary>
	/// Unlike the card layout, the item lists use a single vertical column (maxPerLine 0 means no
	/// wrapping in UIGrid) and always enable scrolling. Only the cell height and start offset
	/// differ between the part, pilot chip, arena part and present lists.
	/// </summary>
	public void CreateParts(SSvInventoryParts[] partsList)
	{
		this.grid.arrangement = UIGrid.Arrangement.Vertical;
		this.grid.sorting = UIGrid.Sorting.Vertical;
		this.grid.maxPerLine = 0;
		this.grid.cellHeight = 100;
		this.grid.transform.localPosition = Vector3.up * 75.0f;

		int num = SystemFunction.GetDraggablePanelInItems(this.scrollView.GetComponent<UIPanel>(), this.grid);

		this.scrollView.enabled = true;

		// These lists mark nothing, so the frame template stays hidden.
		if (objFrameUnit)
		{
			objFrameUnit.SetActive(false);
		}

		foreach (var p in partsList)
		{
			GameObject obj = UIManager.InstantiateObj(this.partsPrefab, this.trans, string.Empty, PanelType.Main);
			NGUITools.SetLayer(obj, this.trans.gameObject.layer);
			obj.AddComponent<UIDragScrollView>();
			var itemView = obj.GetComponent<EquipPartsContainerView>();
			itemView.SetData(p.id, 0, null, EquipPartsContainerView.PartsIconStatus.NONE, true);
		}

		this.grid.Reposition();
		this.scrollView.UpdateScrollbars();
	}

	void CreatePilotChip(SSvInventoryPilotChip[] pilotChipList)
	{
		this.grid.arrangement = UIGrid.Arrangement.Vertical;
		this.grid.sorting = UIGrid.Sorting.Vertical;
		this.grid.maxPerLine = 0;
		this.grid.cellHeight = 168;
		this.grid.transform.localPosition = Vector3.up * 30.0f;

		int num = SystemFunction.GetDraggablePanelInItems(this.scrollView.GetComponent<UIPanel>(), this.grid);

		this.scrollView.enabled = true;

		if (objFrameUnit)
		{
			objFrameUnit.SetActive(false);
		}

		foreach (var each_p_chip in pilotChipList)
		{
			GameObject obj = UIManager.InstantiateObj(this.pilotChipPrefab, this.trans, string.Empty, PanelType.Main);
			NGUITools.SetLayer(obj, this.trans.gameObject.layer);
			obj.AddComponent<UIDragScrollView>();

			var itemView = obj.GetComponent<PilotChipContainerView>();
			// Matches the chip's unit_uid against uniq_id in the player's card list, one search
			// per chip.
			var pilotAttachedCard = UserInfo.Inst.CardList.Find(t => t.uniq_id == each_p_chip.unit_uid);
			itemView.SetData(each_p_chip, pilotAttachedCard, false, PilotChipContainerView.PilotChipIconStatus.NONE, true, true, false);
		}

		this.grid.Reposition();
		this.scrollView.UpdateScrollbars();
	}

	private void CreateVParts(SSvInventoryArenaParts[] vpartsList)
	{
		this.grid.arrangement = UIGrid.Arrangement.Vertical;
		this.grid.sorting = UIGrid.Sorting.Vertical;
		this.grid.maxPerLine = 0;
		this.grid.cellHeight = 100;
		this.grid.transform.localPosition = Vector3.up * 75.0f;

		int num = SystemFunction.GetDraggablePanelInItems(this.scrollView.GetComponent<UIPanel>(), this.grid);

		this.scrollView.enabled = true;

		if (objFrameUnit)
		{
			objFrameUnit.SetActive(false);
		}

		foreach (var p in vpartsList)
		{
			GameObject obj = UIManager.InstantiateObj(this.vpartsPrefab, this.trans, string.Empty, PanelType.Main);
			NGUITools.SetLayer(obj, this.trans.gameObject.layer);
			obj.AddComponent<UIDragScrollView>();
			VPartsItemView itemView = obj.GetComponent<VPartsItemView>();
			// A row whose prefab lacks VPartsItemView is still added, just left undrawn.
			if(itemView != null)
			{
				itemView.Draw(new InventoryVPartsItemData { vpartsInfo = p, isNew = false, isDispNew = false }, null);
				itemView.Dimmed = true;
			}

			UIButtonScale itemButton = obj.GetComponent<UIButtonScale>();
			if(itemButton != null)
			{
				itemButton.enabled = false;
			}
		}

		this.grid.Reposition();
		this.scrollView.UpdateScrollbars();
	}

	private void CreatePresent(SSvPresentList[] presentList)
	{
		this.grid.arrangement = UIGrid.Arrangement.Vertical;
		this.grid.sorting = UIGrid.Sorting.Vertical;
		this.grid.maxPerLine = 0;
		this.grid.cellHeight = 145;
		this.grid.transform.localPosition = Vector3.up * 75.0f;

		int num = SystemFunction.GetDraggablePanelInItems(this.scrollView.GetComponent<UIPanel>(), this.grid);

		this.scrollView.enabled = true;

		if (objFrameUnit)
		{
			objFrameUnit.SetActive(false);
		}

		foreach (var p in presentList)
		{
			GameObject obj = UIManager.InstantiateObj(this.presentPrefab, this.trans, string.Empty, PanelType.Main);
			NGUITools.SetLayer(obj, this.trans.gameObject.layer);
			obj.AddComponent<UIDragScrollView>();
			PresentBoxContainerView itemView = obj.GetComponent<PresentBoxContainerView>();
			if (itemView != null)
			{
				itemView.SetInfo(p, null, false);
			}

			UIButtonScale itemButton = obj.GetComponent<UIButtonScale>();
			if (itemButton != null)
			{
				itemButton.enabled = false;
			}
		}

		this.grid.Reposition();
		// Only the present list resets the scroll position before refreshing the scrollbars, so it
		// opens at its start.
		this.scrollView.ResetPosition();
		this.scrollView.UpdateScrollbars();
	}
}
