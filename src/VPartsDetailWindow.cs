/*
 * Opens a V-parts detail panel in one of two variants. Open instantiates the standard panel and
 * draws the part. It also wires an enforce button that launches the reinforce scene additively
 * and, from one of that scene's callbacks, redraws the part from the user's list and reports it to
 * update_caller. Open_GetPresentBox instantiates the present-box panel, relabels it and makes the
 * same button simply close the window, with onClose run from the close hook. Both variants
 * register the ui group first and undo that if the panel lacks its component or view.
 */
using System;
using UnityEngine;

public class VPartsDetailWindow : SimpleOKWindow
{
	private const string windowPath = "Assets/Design/MenuUI/MenuFlow/Vparts/Prefab/panel_vparts_detail_win.prefab";

	private const string pboxwindowPath = "Assets/Design/MenuUI/MenuFlow/Vparts/Prefab/panel_vparts_detail_pbox.prefab";

	private const string uiGroup = "vparts_detail_window";

	[SerializeField]
	protected VPartsDetailView view;

	[SerializeField]
	private UIEventListener btn_enforce;

	protected override void Start()
	{
		base.Start();
		this.isClosePermission = true;
	}

	public static void Open(SSvInventoryArenaParts vparts_data, Action<SSvInventoryArenaParts> update_caller = null)
	{
		// A null part opens nothing, and the method returns without creating a panel.
		if (vparts_data != null)
		{
			GameObject gameObject = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Vparts/Prefab/panel_vparts_detail_win.prefab", "vparts_detail_window");
			if (gameObject != null)
			{
				SceneManager.AddUiGroupCurrentManage("vparts_detail_window");
				VPartsDetailWindow win = gameObject.GetComponent<VPartsDetailWindow>();
				if (win != null && win.view != null)
				{
					win.m_OnWindowClose = delegate()
					{
						SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
					};
					win.view.DrawVPartsInfo(vparts_data);
					SeManager.PlaySE(SECommonDef.WINDOW_OPEN, false);
					win.m_BtnClose.GetComponent<BoxCollider>().enabled = true;
					if (win.btn_enforce != null && win.view.DrawingVpartsData != null)
					{
						// The enforce button is shown only while the drawn part's lv is below 15.
						// For example, lv 14 shows it, while lv 15 hides both the switch and the
						// object.
						win.btn_enforce.GetComponent<NGUIWidgetSwitch>().SetActive(win.view.DrawingVpartsData.lv < 15, false);
						win.btn_enforce.gameObject.SetActive(win.view.DrawingVpartsData.lv < 15);
						win.btn_enforce.onClick = delegate(GameObject btn)
						{
							// Clicks while a VPartsReinforceMain instance already exists do
							// nothing, so scenes cannot stack. Before the scene opens, the enforce
							// switch and the close button's collider are disabled so the window
							// cannot be closed underneath it.
							if (SingletonBase<VPartsReinforceMain>.Instance == null)
							{
								win.btn_enforce.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
								win.m_BtnClose.GetComponent<BoxCollider>().enabled = false;
								VPartsReinforceMain.CreateAdditiveScene(win.view.DrawingVpartsData, delegate(bool success, SSvUnit unit)
								{
								}, delegate()
								{
									// The window may have been destroyed while the reinforce scene
									// was up, so it is checked first. The part is looked up again
									// by uniq_id because the drawn copy may be stale, then redrawn
									// and passed to update_caller. If the lookup fails, the old
									// data stays drawn and the button state below is computed from
									// it.
									if (win != null)
									{
										if (UserInfo.Inst.VPartsList != null)
										{
											SSvInventoryArenaParts ssvInventoryArenaParts = UserInfo.Inst.VPartsList.Find((SSvInventoryArenaParts a) => a.uniq_id == vparts_data.uniq_id);
											if (ssvInventoryArenaParts != null)
											{
												win.view.DrawVPartsInfo(ssvInventoryArenaParts);
												if (update_caller != null)
												{
													update_caller(ssvInventoryArenaParts);
												}
											}
										}
										win.btn_enforce.GetComponent<NGUIWidgetSwitch>().SetActive(win.view.DrawingVpartsData.lv < 15, false);
										win.btn_enforce.gameObject.SetActive(win.view.DrawingVpartsData.lv < 15);
										win.m_BtnClose.GetComponent<BoxCollider>().enabled = true;
									}
								}, delegate()
								{
								});
							}
						};
					}
				}
				else
				{
					// Without the component or its view the panel is unusable, so the group
					// registration is undone and the object is destroyed at once.
					SceneManager.RemoveUiGroupCurrentManage("vparts_detail_window");
					UnityEngine.Object.DestroyImmediate(gameObject);
				}
			}
		}
	}

	public static void Open_GetPresentBox(SSvInventoryArenaParts vparts_data, string labelTitle, string labelBtn, string labelExplain, Action onClose)
	{
		if (vparts_data != null)
		{
			GameObject gameObject = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Vparts/Prefab/panel_vparts_detail_pbox.prefab", "vparts_detail_window");
			if (gameObject != null)
			{
				SceneManager.AddUiGroupCurrentManage("vparts_detail_window");
				VPartsDetailWindow win = gameObject.GetComponent<VPartsDetailWindow>();
				if (win != null && win.view != null)
				{
					win.m_OnWindowClose = delegate()
					{
						SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
						onClose();
					};
					win.view.DrawVPartsInfo(vparts_data);
					win.view.SetLabelChange(labelTitle, labelBtn, labelExplain);
					win.view.vpartsContainer.StateEquip = VPartsItemView.EQUIP_STATE.NONE;
					SeManager.PlaySE(SECommonDef.WINDOW_OPEN, false);
					win.m_BtnClose.GetComponent<BoxCollider>().enabled = true;
					if (win.btn_enforce != null && win.view.DrawingVpartsData != null)
					{
						// In this variant the button is shown regardless of level. A click hides
						// it and closes the window through OnClosePressed.
						win.btn_enforce.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
						win.btn_enforce.gameObject.SetActive(true);
						win.btn_enforce.onClick = delegate(GameObject btn)
						{
							win.btn_enforce.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
							win.btn_enforce.gameObject.SetActive(false);
							win.OnClosePressed(null);
						};
					}
				}
				else
				{
					SceneManager.RemoveUiGroupCurrentManage("vparts_detail_window");
					UnityEngine.Object.DestroyImmediate(gameObject);
				}
			}
		}
	}
}
