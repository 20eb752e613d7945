/*
 * Shows the player's consumable items that have a positive count in a list view and handles taps
 * and long presses on them. LoadItemStart refreshes the consume list from the server while list
 * touch input is blocked, filters it into itemList, and passes it to the view with a tap handler,
 * a loaded handler and a long-press handler. Tapping ids 1 or 300 while stamina is below its
 * maximum offers to use the item through RecoverAp. Other ids, or a full stamina, open a detail
 * window instead. Init must run before loading, because the view and the empty-hint object are
 * used without null checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChooseItemWin : SingletonBase<ChooseItemWin>
{
	
	private ChooseItemView view;
	private List<SSvInventory> itemList = new List<SSvInventory>();
	private GameObject emptyObj;
	
	public void Init(ChooseItemView view, UnityEngine.GameObject emptyObj)
	{
		this.view = view;
		this.emptyObj = emptyObj;
	}

	public void ClearAllItem()
	{
		view.ClearAllItem();
	}
	
	public void LoadItemStart(System.Action LoadStart = null, System.Action onLoaded = null)
	{
		// Touch on the list stays off until the update callback runs, and it is turned back on
		// whether or not the update succeeded.
		itemList.Clear();
		
		BelongingsListManager.Instance.TouchEvent = false;

		UserInfo.Inst.UpdateConsumeList((bool success) => 
		{
			BelongingsListManager.Instance.TouchEvent = true;
			
			if(success)
			{
				if(LoadStart != null)
					LoadStart();
				// The list is cleared again inside the callback, so two overlapping reloads each
				// rebuild itemList instead of both appending to it.
				itemList.Clear();
				foreach(var item in UserInfo.Inst.ConsumeList)
				{
					if(item.num > 0)
						itemList.Add(item);
				}
				
				view.LoadItem(itemList.ToArray(), delegate(UILabel numLabel, Tuple<string, int, int> data) 
				{
					// data.Item2 is matched against inventory ids, and data.Item3 is kept equal to
					// the count shown in numLabel.
					if(data.Item2 == 1 || data.Item2 == 300)
					{
						//AP回復ポーション
						if(UserInfo.Inst.CurrentStamina >= UserInfo.Inst.MaxStamina)
						{
							// Opening other windows is turned off while this window is up and is
							// turned back on only from its close callback.
							Launcher.Manager.SetOpenEnable(false);
							ChooseItemDetailWin.OpenItemWin(data.Item2, data.Item3, Localization.Get("ITEM_WIN_BUTTON"), null, delegate() 
							{
								Launcher.Manager.SetOpenEnable(true);
							}, false);
						}
						else
						{
							Launcher.Manager.SetOpenEnable(false);
							ChooseItemUseItemWin.OpenUseItemWin(data.Item2, data.Item3, null, delegate() 
							{
								
								CommonDialog.ClosePeekDialog();

								BelongingsListManager.Instance.TouchEvent = false;
								
								UserInfo.Inst.RecoverAp(1, data.Item2, delegate(bool usedItem) 
								{
									BelongingsListManager.Instance.TouchEvent = true;
									
									if(usedItem)
									{
										// After a use, a remaining count of zero reloads the whole
										// list, which drops the item through the num > 0 filter.
										// Otherwise the cached entry is decremented and the label
										// is set in place, so a count of 3 becomes 2. The reload
										// passes no callbacks, so LoadStart and onLoaded do not
										// run again.
										if(data.Item2 == 1)
										{
											if(UserInfo.Inst.PotStamina == 0)
											{
												LoadItemStart();
											}
											else
											{
												var newNum = itemList.Find(inventory => inventory.id == data.Item2);
												if(newNum != null)
												{
													newNum.num--;
												}
												data.Item3 = UserInfo.Inst.PotStamina;
												numLabel.text = UserInfo.Inst.PotStamina.ToString();
											}
											
										}
										else if(data.Item2 == 300)
										{
											if(UserInfo.Inst.ApRecover10 == 0)
											{
												LoadItemStart();
											}
											else
											{
												var newNum = itemList.Find(inventory => inventory.id == data.Item2);
												if(newNum != null)
												{
													newNum.num--;
												}
												
												data.Item3 = UserInfo.Inst.ApRecover10;
												numLabel.text = UserInfo.Inst.ApRecover10.ToString();
											}
										}
										
										CommonDialog.ShowOKDialog(null,
										                          Localization.Get("ITEM_USE_ITEM_SUCCESS"), 
										                          Localization.Get("ITEM_WIN_BUTTON"),
										                          null);
									}
								});
							}, delegate() 
							{
								Launcher.Manager.SetOpenEnable(true);
							});
						}
					}
					else
					{
						Launcher.Manager.SetOpenEnable(false);
						ChooseItemDetailWin.OpenItemWin(data.Item2, data.Item3, Localization.Get("ITEM_WIN_BUTTON"), null, delegate() 
						{
							Launcher.Manager.SetOpenEnable(true);
						}, false);
					}
					
				}, delegate(bool isEmpty) 
				{
					// The empty hint is shown only when the view reports no rows, and onLoaded
					// runs in both cases.
					if(isEmpty)
					{
						emptyObj.gameObject.SetActive(true);
						emptyObj.GetComponent<UILabel>().text = Localization.Get("ITEM_LIST_IS_EMPTY_HINT");
					}
					else
					{
						emptyObj.gameObject.SetActive(false);
					}

					if (onLoaded != null) {
						onLoaded();
					}
				}, delegate(int long_press_item_id) {
					LimitItemMain.CreateAdditiveScene(long_press_item_id, null);
				});
			}
		});
	}
}
