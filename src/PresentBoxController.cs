#define RECORD_ACTION_LOG
using UnityEngine;
using System.Collections.Generic;
using SMS.Define;
using Heaven;

public class PresentBoxController : MonoBehaviour
{
	private PresentBoxView view;
	private PresentBoxDatamodel datamodel;
	private SSvPresentList[] currentTabPresentList;
	private List<long> selectList = new List<long>();
	private List<SSvPresentList> getPresentList = new List<SSvPresentList>();
	private List<SSvInventoryArenaParts> getVPartsList = new List<SSvInventoryArenaParts>();
	private List<SSvPresentList> errorPresentList = new List<SSvPresentList>();
	private List<int> newIdList = new List<int>();
	private List<int> newPilotChipSkinIdList = new List<int>();
	private List<PresentBoxContainerView> selectedPresentList = new List<PresentBoxContainerView>();
	private bool lockBack = false;
	private List<SSvCard> unitList = new List<SSvCard>();
	private List<SSvInventoryParts> partsList = new List<SSvInventoryParts>();
	private List<SSvInventoryArenaParts> vpartsList = new List<SSvInventoryArenaParts>();

	private PresentBoxContainerView[] containerList;
	
	private enum GET_PRESENT_TYPE
	{
		SUCCESS = 0,
		ERROR_PART,
		ERROR_ALL
	}
	private const int SELECT_LIMIT = 50;

	public bool LockBack {
		get {
			return lockBack;
		}
	}
	
	public void Setup(PresentBoxView view, PresentBoxDatamodel datamodel) {
		this.view = view;
		this.datamodel = datamodel;

		this.view.PresentPossInfo.num.text = datamodel.AllPresentList.Length.ToString();
		this.view.PresentPossInfo.max.text = 200.ToString();
		view.PresentSelectInfo.num.text = "0";
		view.PresentSelectInfo.max.text = SELECT_LIMIT.ToString();

		view.PresentWarning = string.Format(Localization.Get ("PRESENTBOX_PRESENTBOX_WARNING"), 200);

		view.TouchMask = false;
		
		InitButton();
		InitTab();
	}

	private void SetPanelPos(UIPanel panel, Vector3 pos) {
		panel.transform.localPosition = pos;
		panel.clipOffset = panel.transform.localPosition * -1;
	}

	private void InitButton(){

		// 説明
		view.historyBtn.onClick = (GameObject go)=> {
			PresentBoxHistoryWin.Open();
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(ToolLog.ActionType.PRESENT_BOX_HISTORY);
#endif
		};
		
		//全て
		view.allBtn.onClick = (GameObject go)=> {
			RecvPresents((int)view.CurrentType, new long[1]);
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(ToolLog.ActionType.PRESENT_BOX_RECV_ALL);
#endif
		};
		
		//選択獲得
		view.selectBtn.onClick = (GameObject go)=> {
		    RecvPresents(0, selectList.ToArray());
#if RECORD_ACTION_LOG
			ToolLog.SetLogAction(ToolLog.ActionType.PRESENT_BOX_RECV_SELECT);
#endif
		};

		//抽出
		view.searchBtn.onClick = (GameObject go)=> {
			OpenExtractWin();
		};

		//選択解除
		view.clearBtn.onClick = (GameObject go)=> {
			ClearSelect();
		};
		
		// 売却
		view.sellBtn.onClick = (GameObject go)=> {
			SellSelected();
		};
	}

	private void UpdateButtonActive(int count) {
		view.UpdateSelectNum(count);

		if (currentTabPresentList != null && currentTabPresentList.Length > 0)
		{
			view.AllBtnEnbale(count);
		}
		else
		{
			view.allBtn.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
		}
		
		view.clearBtn.GetComponent<NGUIWidgetSwitch>().SetActive(count > 0, false);
		view.sellBtn.GetComponent<NGUIWidgetSwitch>().SetActive(count > 0 && view.CurrentType != PresentBoxView.Tabtype.ItemAndOther, false);
	}
	
	private void SelectedItemReset() {
		selectedPresentList.Clear();
		selectList.Clear();
		UpdateButtonActive(selectList.Count);
	}

	private void ClearSelect() {
		SelectedItemReset();

		containerList = view.transform.GetComponentsInChildren<PresentBoxContainerView>();
		foreach (var c in containerList)
		{
			c.SelectIndex = -1;
		}
	}

	private void InitTab(){
		view.tabAllAction = ()=> {
			LoadData(datamodel.AllPresentList);
		};
		view.tabUnitAction = ()=> {
			LoadData(datamodel.UnitPresentList);
		};
		view.tabPartsAction = ()=> {
			LoadData(datamodel.PartsPresentList);
		};
		view.tabVPartsAction = ()=> {
			LoadData(datamodel.VPartsPresentList);
		};
		view.tabPilotChipAction = ()=> {
			LoadData(datamodel.PilotChipPresentList);
		};
		view.tabItemAndOtherAction = ()=> {
			LoadData(datamodel.ItemAndOtherPresentList);
		};
		view.tabShipAction = ()=> {
			LoadData(datamodel.ShipPresentList);
		};
		view.tabSupportAction = ()=> {
			LoadData(datamodel.SupportPresentList);
		};
		
		UpdateBadge();
		view.CurrentType = PresentBoxView.Tabtype.All;
		LoadData(datamodel.AllPresentList);
		view.AddTabEvent();
	}

	private void UpdateBadge(){
		view.AllInfo = datamodel.AllPresentList.Length;
		view.UnitInfo = datamodel.UnitPresentList.Length;
		view.PartsInfo = datamodel.PartsPresentList.Length;
		view.VPartsInfo = datamodel.VPartsPresentList.Length;
		view.PilotChipInfo = datamodel.PilotChipPresentList.Length;
		view.ItemInfo = datamodel.ItemAndOtherPresentList.Length;
		view.ShipInfo = datamodel.ShipPresentList.Length;
		view.SupportInfo = datamodel.SupportPresentList.Length;
	}

	private void LoadData(SSvPresentList[] presentList, System.Action onLoaded = null) {
		currentTabPresentList = presentList;
		SelectedItemReset();
		unitList.Clear();
		partsList.Clear();
		vpartsList.Clear();

		if (presentList == null) 
		{
			return;
		}

		if (presentList.Length == 0)
		{
			switch(view.CurrentType)
			{
			case PresentBoxView.Tabtype.All:
				view.NoPresentHint = Localization.Get("PRESENTBOX_NO_ALL_LIST");
				break;
			case PresentBoxView.Tabtype.Unit:
				view.NoPresentHint = Localization.Get("PRESENTBOX_NO_UNIT_LIST");
				break;
			case PresentBoxView.Tabtype.Parts:
				view.NoPresentHint = Localization.Get("PRESENTBOX_NO_PARTS_LIST");
				break;
			case PresentBoxView.Tabtype.VParts:
				view.NoPresentHint = Localization.Get("PRESENTBOX_NO_VPARTS_LIST");
				break;
			case PresentBoxView.Tabtype.PilotChip:
				view.NoPresentHint = Localization.Get("PRESENTBOX_NO_PILOT_CHIP_LIST");
				break;
			case PresentBoxView.Tabtype.ItemAndOther:
				view.NoPresentHint = Localization.Get("PRESENTBOX_NO_ITEM_LIST");
				break;
			case PresentBoxView.Tabtype.Ship:
				view.NoPresentHint = Localization.Get("PRESENTBOX_NO_SHIP");
				break;
			case PresentBoxView.Tabtype.Support:
				view.NoPresentHint = Localization.Get("PRESENTBOX_NO_SUPPORT");
				break;
			}
		}
		else
		{
			view.NoPresentHint = string.Empty;
		}

		view.Panel.onLoadedItem = onLoaded;
		view.Panel.ReplaceDelegate = (prev, next, go)=> {
			var container = go.GetComponent<PresentBoxContainerView>();
			SetContainerParam(container, presentList[next]);
		};
		view.Panel.ClearItem();
		view.Panel.StartLoad(presentList.Length, 0);

		view.searchBtn.GetComponent<NGUIWidgetSwitch>().SetActive(presentList.Length > 0 && view.CurrentType != PresentBoxView.Tabtype.All && view.CurrentType != PresentBoxView.Tabtype.ItemAndOther && view.CurrentType != PresentBoxView.Tabtype.PilotChip, false);
	}

	private void SetContainerParam(PresentBoxContainerView container, SSvPresentList present) {
		//コンテナに必要な情報を流す
		container.SetInfo(present, (PresentBoxContainerView contView) => {
			int index = contView.SelectIndex;

			if(index <= 0) {
				if (selectList.Count >= SELECT_LIMIT) {
					return;
				}
				SeManager.PlaySE(SECommonDef.SELECT, false);
				selectList.Add(contView.GetUID);
				selectedPresentList.Add(contView);
				contView.SelectIndex = selectList.Count;
			}
			else {
				SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
				selectList.RemoveAll(t => t == contView.GetUID);
				contView.SelectIndex = 0;

                List<GameObject> UpdatedGameObjs = new List<GameObject>();
                
				for(int i = 0; i < selectedPresentList.Count; i++)
				{
					PresentBoxContainerView cont = selectedPresentList[i];
					if(cont.SelectIndex > index)
					{
                        if (UpdatedGameObjs.Contains(cont.gameObject))
                        {
                            continue;
                        }
                        UpdatedGameObjs.Add(cont.gameObject);
                        
						cont.SelectIndex--;
					}
				}
				
				selectedPresentList.RemoveAll(t => t.GetUID == contView.GetUID);
			}
			
			UpdateButtonActive(selectList.Count);
		}, false);
        
		if (selectList != null && selectList.Count > 0)
		{
			int selectedIndex = System.Array.FindIndex(selectList.ToArray(), t => t == present.uid);
			
			if (selectedIndex > -1)
			{
				container.ChangeDisplayType(PresentBoxContainerView.DisplayType.SELECTED);
			}
			else
			{
				container.ChangeDisplayType(PresentBoxContainerView.DisplayType.NORMAL);
			}
			
			container.SelectIndex = selectedIndex + 1;
		}
	}
	
	private void RecvPresents(int revType, long[] uniqIds) {
		view.TouchMask = true;
		lockBack = true;

		// 土星V兵器獲得時の（攻撃 or スキル）の選択画面要求
		SSvPresentList selectPresentvparts = CheckEffectSelectVParts(revType, uniqIds);
		if (selectPresentvparts != null) {

			// 土星V兵器選択ウィンドウを開く
			OpenVpartsEffectSelect(selectPresentvparts);

		} else {

			datamodel.RecvPresent(revType, uniqIds, (success, ids, newIds, newIds_pilotchip, newPilotChipSkinIds, gg_id, vparts, err, err_vparts)=> {
				view.TouchMask = false;
				lockBack = false;
				
				if (newIds != null) {
					newIdList.AddRange(newIds);
				}
				if (newIds_pilotchip != null) {
					newIdList.AddRange(newIds_pilotchip);
				}
				if (newPilotChipSkinIds != null) {
					newPilotChipSkinIdList.AddRange(newPilotChipSkinIds);
				}

				if (success) {
					List<long> recvUniqIds = new List<long>();
				
					if (revType != 0) {
						foreach (var data in currentTabPresentList) {
							recvUniqIds.Add(data.uid);
						}
					} else {
						recvUniqIds.AddRange(uniqIds);
					}

					foreach (var sVal in ids)
					{
						long cntId = sVal;
						
						if(recvUniqIds.Exists(t => t == cntId))
						{
							long removeId = recvUniqIds.Find(t => t == cntId);
							recvUniqIds.Remove(removeId);
						}
					}

					getPresentList.Clear();

					foreach (var uniqId in recvUniqIds) {
						SSvPresentList present = System.Array.Find(datamodel.AllPresentList, t => t.uid == uniqId);
						
						if (present != null) {
							getPresentList.Add(present);
						}
					}

					getVPartsList.Clear();

					if (vparts != null)
					{
						for(int i = 0; i < vparts.Length; i++)
						{
							getVPartsList.Add(new SSvInventoryArenaParts{
								uniq_id = 0,
								id = vparts[i].id,
								name = vparts[i].name,
								lv = 1,
								unit_id = 0,
								unit_bid = 0,
								is_lock = 0,
								equip = vparts[i].equip,
								rarity = vparts[i].rarity,
								attr = vparts[i].attr,
								a_num = vparts[i].a_num,
								a_type = vparts[i].a_type,
								a_val = vparts[i].a_val,
								m_type = vparts[i].m_type,
								m_val = vparts[i].m_val,
								s_gold = 0,
								e_gold = 0,
								sub = vparts[i].sub
								});
						}
					}
					
					errorPresentList.Clear();
                    
                    foreach (var sVal in ids)
					{
						long uniqId = sVal;
                        
                        SSvPresentList present = System.Array.Find (datamodel.AllPresentList, t => t.uid == uniqId);
						
						if (present != null) {
							errorPresentList.Add(present);
						}
					}
					
					foreach (long t in recvUniqIds) {
						datamodel.RemovePresent(t);
					}

					selectList.Clear();

					// ガシャ演出（天井機能でピックアップガシャへ遷移する場合）
					System.Action ShowPickupGashaIntro = ()=> {
						if(gg_id > 0) {
							PickupGashaIntroduction introInstance = PickupGashaIntroduction.GetInstance (true);
							if(introInstance != null) {
								introInstance.StartAnim(PickupGashaIntroduction.PICK_GASHA_INTRO_TYPE.PILOT_PARTS, ()=> {
									SceneManager.ReturnToScene(
										SceneManager.SceneList.GashaMenu,
										SceneManager.Type.Object,
										true,
										0.3f, true, true, false, true,
										new KeyValuePair<string, object>[2] {
											new KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.PICKUP),
											new KeyValuePair<string, object>("gasha_default_group", gg_id) });
								} );
							}
						}
					};
					
					if (getPresentList.Count > 0) {
						lockBack = true;
						view.TouchMask = true;

						ShowCardObtain(0,()=> {
							lockBack = false;
							view.TouchMask = false;
							UpdateView();
							UpdateItemInfo();
							// エラーがあればエラーを表示し、なければresultを表示
							if(errorPresentList == null || errorPresentList.Count == 0) {
								string message = Localization.Get("PRESENTBOX_RESULT_MESSAGE");
								if(err == 1) {
									message += "\n" + Localization.Get("PRESENTBOX_RESULT_LIMIT_OVER");
								}
								
								CommonDialog.ShowOKDialog(null, message, Localization.Get("PRESENTBOX_RESULT_BUTTON_TEXT"),
									null, ShowPickupGashaIntro);
								
							} else {
								
								string message = Localization.Get("PRESENTBOX_RESULT_MESSAGE_ANY_SUCCESS");
								if(err == 1) {
									message += "\n" + Localization.Get("PRESENTBOX_RESULT_LIMIT_OVER");
								}
								
								CommonDialog.ShowOKDialog(null, message, Localization.Get("PRESENTBOX_RESULT_BUTTON_TEXT"),
									null, ()=> {
										CheckGetUnitError(()=> {
											CheckGetPartsError(()=> {
												CheckGetVPartsError(err_vparts, ()=> {
													ShowPickupGashaIntro();
												});
											});
										});
									});
							}
							
						});

					} else {
						CheckGetUnitError(()=> {
							CheckGetPartsError(()=> {
								CheckGetVPartsError(err_vparts, ()=> {
									LoadData(currentTabPresentList);
									ShowPickupGashaIntro();
								});
							});
						});
					}
				}
			});
		}
	}

	private void OpenVpartsEffectSelect(SSvPresentList selectPresent) {

		UIGroup uiGroup = view.GetComponent<UIGroup>();
		string groupName = uiGroup != null ? uiGroup.Group : null;

		System.Action activePresentBox = new System.Action(()=> {
			view.TouchMask = false;
			lockBack = false;
		} );

		SSvArenaPartsBaseData vpartsBase = DataContext.GetVPartsBaseData(selectPresent.pid);
		SSvArenaPartsMainBaseData[] effectList = System.Array.FindAll(DataContext.arena_parts_main, (a)=>{ return a.rarity == vpartsBase.rarity && a.equip == vpartsBase.equip; });

		VPartsSelectWin selectWin = null;
		selectWin = VPartsSelectWin.CreateWin(groupName, (act)=>{

			if (act == VPartsSelectWin.Action.CLICK_BUTTON_LEFT) {
				selectWin.Close(activePresentBox);
			}
			else if (act == VPartsSelectWin.Action.CLICK_BUTTON_RIGHT) {
				RequstRecvPresentArenaParts(selectPresent, VPartsSelectWin.Conv.ArenaDefAttr(selectWin.CurrentAttr), VPartsSelectWin.Conv.ArenaDefParamType(selectWin.CurrentEffect));
				selectWin.Close(null);
			}
			else if (act == VPartsSelectWin.Action.CHANGED_TOGGLE_EFFECT || act == VPartsSelectWin.Action.CHANGED_TOGGLE_ATTRIBUTE) {
				// 攻撃か技が選択されていればボタンを活性化
				selectWin.EnableButtonRight = (selectWin.CurrentAttr != VPartsSelectWin.VPARTS_ATTR.NONE && selectWin.CurrentEffect != VPartsSelectWin.VPARTS_EFFECT.NONE);
			}

		}, ()=>{
			activePresentBox();
		}, vpartsBase.equip, vpartsBase.set_lv);
		
		
		// 選択できる攻撃型・技型の設定
		foreach (VPartsSelectWin.VPARTS_EFFECT effect in System.Enum.GetValues(typeof(VPartsSelectWin.VPARTS_EFFECT))) {
			bool isActive = false;

			if (effectList != null) {
				isActive = System.Array.Exists (effectList, (a)=>{ return a.main_type == VPartsSelectWin.Conv.ArenaDefParamType(effect); });
			}

			selectWin.SetEffectActive(effect, isActive);
		}
	}

	private void RequstRecvPresentArenaParts(SSvPresentList selectPresent, int attr, int paramType) {

		System.Action activePresentBox = new System.Action(()=> {
			view.TouchMask = false;
			lockBack = false;
		} );

		bool requestResult = datamodel.RequestPresentRecvArenaParts(selectPresent.uid, attr, paramType, (success, serverResponse)=> {
			if (success) {

				datamodel.RemovePresent(selectPresent.uid);

				getPresentList.Clear();
				getPresentList.Add(selectPresent);

				getVPartsList.Clear();
				GamePresentRecvArenaPartsResponse response = serverResponse as GamePresentRecvArenaPartsResponse;
				if (response != null) {
					getVPartsList.Add(new SSvInventoryArenaParts{
						uniq_id = 0,
						id = response.vparts.id,
						name = response.vparts.name,
						lv = 1,
						unit_id = 0,
						unit_bid = 0,
						is_lock = 0,
						equip = response.vparts.equip,
						rarity = response.vparts.rarity,
						attr = response.vparts.attr,
						a_num = response.vparts.a_num,
						a_type = response.vparts.a_type,
						a_val = response.vparts.a_val,
						m_type = response.vparts.m_type,
						m_val = response.vparts.m_val,
						s_gold = 0,
						e_gold = 0,
						sub = response.vparts.sub
					});
				}

				ShowCardObtain(0,()=> {
					UpdateView();
					UpdateItemInfo();
					CommonDialog.ShowOKDialog(null, Localization.Get("PRESENTBOX_RESULT_MESSAGE"), Localization.Get("PRESENTBOX_RESULT_BUTTON_TEXT"),
						                          null, activePresentBox);
				});

			} else {
				activePresentBox();
			}
		});

		if (!requestResult) {
			activePresentBox();
		}
	}

	private SSvPresentList CheckEffectSelectVParts(int revType, long[] uniqIds) {
		// プレゼントボックスから選択された土星Vのみを選択
		SSvPresentList selectPresenutArenaParts = null;

		if (revType == 0) {
			if (uniqIds != null && uniqIds.Length == 1) {
				// １つだけ選択されていたら対象が土星Ｖかを確認
				selectPresenutArenaParts = System.Array.Find(datamodel.VPartsPresentList, (a)=>{ return a.uid == uniqIds[0]; });
			}

		} else if (revType == 1 || revType == 7) {
			if (uniqIds != null && uniqIds.Length == 1) {
				// １つだけ選択されていたら、土星Ｖだけの配列が１つだけかを確認
				SSvPresentList[] checkPresentList = revType == 7 ? datamodel.VPartsPresentList : datamodel.AllPresentList;

				if (checkPresentList != null && checkPresentList.Length == 1) {
					selectPresenutArenaParts = checkPresentList[0];
				}
			}
		}
		
		if (selectPresenutArenaParts != null && selectPresenutArenaParts.type == GameDef.PRIZE_TYPE_ARENA_PARTS) {
			var vpartsBase = DataContext.GetVPartsBaseData(selectPresenutArenaParts.pid);

			if (vpartsBase != null && vpartsBase.attr == ARENA_PARTS_ATTR.NONE) {
				return selectPresenutArenaParts;
			}
		}

		return null;
	}

	private void CheckGetUnitError(System.Action onClose = null) {
		GET_PRESENT_TYPE errorType = GET_PRESENT_TYPE.SUCCESS;
		
		if (errorPresentList.Exists(t => t.type == GameDef.PRIZE_TYPE_CARD_UNIT || t.type == GameDef.PRIZE_TYPE_CARD_CAPTAIN || t.type == GameDef.PRIZE_TYPE_CARD_SUPPORT || t.type == GameDef.PRIZE_TYPE_CARD_REINFORCE || t.type == GameDef.PRIZE_TYPE_PILOT_CHIP)) {
			List<SSvPresentList> successList = getPresentList.FindAll(t => t.type == GameDef.PRIZE_TYPE_CARD_UNIT || t.type == GameDef.PRIZE_TYPE_CARD_CAPTAIN  || t.type == GameDef.PRIZE_TYPE_CARD_SUPPORT || t.type == GameDef.PRIZE_TYPE_CARD_REINFORCE || t.type == GameDef.PRIZE_TYPE_PILOT_CHIP);
			if (successList != null && successList.Count > 0) {
				errorType = GET_PRESENT_TYPE.ERROR_PART;
			}
			else {
				errorType = GET_PRESENT_TYPE.ERROR_ALL;
			}
		}
		
		if (errorType == GET_PRESENT_TYPE.SUCCESS) {
			if (onClose != null) {
				onClose();
			}
			return;
		}
		
		string message = string.Empty;

		if (errorType == GET_PRESENT_TYPE.ERROR_ALL) {
			message = Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_UNIT_ALL");
			CommonDialog.ShowOKDialog(null, message, Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_BUTTON"), null, onClose);
		}
		else if (errorType == GET_PRESENT_TYPE.ERROR_PART) {
			message = Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_UNIT_PART");
			CommonDialog.ShowOKDialog(null, message, Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_BUTTON"), null, onClose);
		}
	}

	private void CheckGetPartsError(System.Action onClose = null) {
		GET_PRESENT_TYPE errorType = GET_PRESENT_TYPE.SUCCESS;
		
		if (errorPresentList.Exists(t => t.type == GameDef.PRIZE_TYPE_PARTS)) {
			List<SSvPresentList> successList = getPresentList.FindAll(t => t.type == GameDef.PRIZE_TYPE_PARTS);
			if (successList != null && successList.Count > 0) {
				errorType = GET_PRESENT_TYPE.ERROR_PART;
			}
			else {
				errorType = GET_PRESENT_TYPE.ERROR_ALL;
			}
		}
		
		if (errorType == GET_PRESENT_TYPE.SUCCESS) {
			if (onClose != null) {
				onClose();
			}
			return;
		}
		
		string message = string.Empty;

		if (errorType == GET_PRESENT_TYPE.ERROR_ALL) {
			message = Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_PARTS_ALL");
            CommonDialog.ShowOKDialog(null, message, Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_BUTTON"), null, onClose);
		}
		else if (errorType == GET_PRESENT_TYPE.ERROR_PART) {
			message = Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_PARTS_PART");
			CommonDialog.ShowOKDialog(null, message, Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_BUTTON"), null, onClose);
		}
	}

	private void CheckGetVPartsError(int err_vparts, System.Action onClose = null) {
		GET_PRESENT_TYPE errorType = GET_PRESENT_TYPE.SUCCESS;
		
		if (errorPresentList.Exists(t => t.type == GameDef.PRIZE_TYPE_ARENA_PARTS)) {
			List<SSvPresentList> successList = getPresentList.FindAll(t => t.type == GameDef.PRIZE_TYPE_ARENA_PARTS);
			if (successList != null && successList.Count > 0) {
				errorType = GET_PRESENT_TYPE.ERROR_PART;
			}
			else {
				errorType = GET_PRESENT_TYPE.ERROR_ALL;
			}
		}
		
		if (errorType == GET_PRESENT_TYPE.SUCCESS) {
			if (onClose != null) {
				onClose();
			}
			return;
		}
		
		string message = string.Empty;

		if (err_vparts == 1) {
			message = Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_VPARTS_EFFECT_SELECT");
			CommonDialog.ShowOKDialog(null, message, Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_BUTTON"), null, onClose);
		}
		else if (errorType == GET_PRESENT_TYPE.ERROR_ALL) {
			message = Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_VPARTS_ALL");
			CommonDialog.ShowOKDialog(null, message, Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_BUTTON"), null, onClose);
		}
		else if (errorType == GET_PRESENT_TYPE.ERROR_PART) {
			message = Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_VPARTS_PART");
			CommonDialog.ShowOKDialog(null, message, Localization.Get("PRESENTBOX_GET_PRESENT_ERROR_BUTTON"), null, onClose);
		}
	}
	private void UpdateView(){

		switch (view.CurrentType){
		case PresentBoxView.Tabtype.All:
			UpdateBadge();
			LoadData(datamodel.AllPresentList);
			break;
		case PresentBoxView.Tabtype.Unit:
			view.AllInfo = datamodel.AllPresentList.Length;
			view.UnitInfo = datamodel.UnitPresentList.Length;
			LoadData(datamodel.UnitPresentList);
			break;
		case PresentBoxView.Tabtype.Ship:
			view.AllInfo = datamodel.AllPresentList.Length;
			view.ShipInfo = datamodel.ShipPresentList.Length;
			LoadData(datamodel.ShipPresentList);
			break;
		case PresentBoxView.Tabtype.Support:
			view.AllInfo = datamodel.AllPresentList.Length;
			view.SupportInfo = datamodel.SupportPresentList.Length;
			LoadData(datamodel.SupportPresentList);
			break;
		case PresentBoxView.Tabtype.Parts:
			view.AllInfo = datamodel.AllPresentList.Length;
			view.PartsInfo = datamodel.PartsPresentList.Length;
			LoadData(datamodel.PartsPresentList);
			break;
		case PresentBoxView.Tabtype.VParts:
			view.AllInfo = datamodel.AllPresentList.Length;
			view.VPartsInfo = datamodel.VPartsPresentList.Length;
			LoadData(datamodel.VPartsPresentList);
			break;
		case PresentBoxView.Tabtype.PilotChip:
			view.AllInfo = datamodel.AllPresentList.Length;
			view.PilotChipInfo = datamodel.PilotChipPresentList.Length;
			LoadData(datamodel.PilotChipPresentList);
			break;				
		case PresentBoxView.Tabtype.ItemAndOther:
			view.AllInfo = datamodel.AllPresentList.Length;
			view.ItemInfo = datamodel.ItemAndOtherPresentList.Length;
			LoadData(datamodel.ItemAndOtherPresentList);
			break;
		}
		view.PresentPossInfo.num.text = datamodel.AllPresentList.Length.ToString();
	}

	private void UpdateItemInfo()
	{
		foreach (var present in getPresentList)
		{
			UserInfo.Inst.AddPrizeCount(present.type, present.pid, present.num);
		}
	}

	private void ShowCardObtain(int index, System.Action endAction){
		// カード獲得演出スキップフラグが来ていれば終了
		if(view.effectSkip.value) {
			if (endAction != null) {
				endAction();
			}
			return;
		}

		if(index > getPresentList.Count - 1) {
			if (endAction != null) {
				endAction();
			}
			return;
		}
		var present = getPresentList.Find(t => t.pid == getPresentList[index].pid);

		if (present.type == GameDef.PRIZE_TYPE_ARENA_PARTS)
		{
			if (newIdList.Exists(t => t == present.pid))
			{
				newIdList.Remove(present.pid); 
			}

			SSvInventoryArenaParts vparts = null;
			if(getVPartsList.Count > 0) {
				vparts = getVPartsList[0];
				getVPartsList.RemoveAt(0);
			}
			
			if (vparts != null)
			{
				VPartsDetailWindow.Open_GetPresentBox(
					vparts,
					Localization.Get("PRESENTBOX_GET_ARENA_PARTS_TITLE"),
					Localization.Get("PRESENTBOX_GET_ARENA_PARTS_BUTTON"),
					Localization.Get("PRESENTBOX_GET_ARENA_PARTS_EXPLAIN"),
					() => { ShowCardObtain(++index, endAction); } );
			}
			else
			{
				ShowCardObtain(++index, endAction);
			}
		}
		else if (newIdList.Count > 0 && newIdList.Exists(t =>  t == present.pid || newPilotChipSkinIdList.Exists(v => v == present.pid))) {
				
			if (present.type == GameDef.PRIZE_TYPE_PILOT_CHIP) {
				SSvPilotChipBaseData baseData = DataContext.GetPilotChipBaseData(getPresentList[index].pid);
				if (baseData != null) {
					PilotChipObtain.ShowPilotChipObtain(baseData,()=> {
						ShowCardObtain(++index, endAction);
					});
				}	
			} else {
				int unitBid = -1;
				bool isNewPilotChipSkinFlag = false;

				switch (present.type) {
				case GameDef.PRIZE_TYPE_CARD_UNIT:
					unitBid = DataContext.GetUnitBaseData(getPresentList[index].pid).id;
					isNewPilotChipSkinFlag = newPilotChipSkinIdList.Exists( v => v == getPresentList[index].pid); 
					break;
				case GameDef.PRIZE_TYPE_CARD_CAPTAIN:
					unitBid = DataContext.GetCaptainBaseData(getPresentList[index].pid).id;
					break;
				case GameDef.PRIZE_TYPE_CARD_SUPPORT:
					unitBid = DataContext.GetSupportBaseData(getPresentList[index].pid).id; 
					break;
				case GameDef.PRIZE_TYPE_CARD_REINFORCE:
					unitBid = DataContext.GetReinforceCardBaseData(getPresentList[index].pid).id;
					break;

				default:
					break;
				}

				CardObtainView.CallCardObtainAnimationPanel(unitBid, ()=> {
					CardObtainView.ActivePilotChipSkinNewMark(isNewPilotChipSkinFlag);
				}, () => {
					ShowCardObtain(++index, endAction);
				}, false, -1, false);
				CardObtainView.CharaQuestOpen();
			}

			newIdList.Remove(present.pid);
		}
		else {
			ShowCardObtain(++index, endAction);
		}
	}
	
	private int SortObtainLatest(long x, long y) {
		if (x == y) {
			return 0;
		}
		
		if (x > y) {
			return -1;
		}
		
		return 1;
	}
	
	private bool OpenExtractWin() {
		if (PresentBoxView.Tabtype.Unit == view.CurrentType || PresentBoxView.Tabtype.Ship == view.CurrentType || PresentBoxView.Tabtype.Support == view.CurrentType)
		{
			// ユニット（カード）情報を作成
			if (unitList.Count == 0) {

				SSvPresentList[] presentList = (PresentBoxView.Tabtype.Unit == view.CurrentType) ? datamodel.UnitPresentList :
											(PresentBoxView.Tabtype.Ship == view.CurrentType) ? datamodel.ShipPresentList : datamodel.SupportPresentList;

				foreach (var present in presentList)
				{
					SSvCard card = CreateCard(present);
					if (card != null) {
						unitList.Add(card);
					}
				}
			}

			BelongingsList.BelongingsTabType belongsTabType;
			if (view.CurrentType == PresentBoxView.Tabtype.Unit) {
				SellUnitCardExtractWin.Open( (list)=> { SelectFilter(list); }, unitList);
			}
			else if (view.CurrentType == PresentBoxView.Tabtype.Ship) {
				belongsTabType = BelongingsList.BelongingsTabType.BELONGINGS_TAB_TYPE_SHIP;
				SellShipCardExtractWin.Open(belongsTabType, (list)=> { SelectFilter(list); }, unitList);
			}
			else {
				belongsTabType = BelongingsList.BelongingsTabType.BELONGINGS_TAB_TYPE_SUPPORT;
				SellShipCardExtractWin.Open(belongsTabType, (list)=> { SelectFilter(list); }, unitList);
			}

			return true;
		}

		if (PresentBoxView.Tabtype.Parts == view.CurrentType) {

			if (partsList.Count == 0) {
				foreach (var part in datamodel.PartsPresentList) {
					SSvInventoryParts inventoryPart = CreateInventoryParts(part);

					if (inventoryPart != null) {
						partsList.Add(inventoryPart);
					}
				}
			}

			SellPartsExtractWin.Open( (list)=> { SelectFilter(list); }, partsList);
			return true;
		}

		if (PresentBoxView.Tabtype.VParts == view.CurrentType) {
			
			if (vpartsList.Count == 0) {
				foreach (var part in datamodel.VPartsPresentList) {
					SSvInventoryArenaParts inventoryPart = CreateInventoryArenaParts(part);

					if (inventoryPart != null) {
						vpartsList.Add(inventoryPart);
					}
				}
			}
			
			SellVPartsExtractWin.Open( (list)=> { SelectFilter(list); }, vpartsList);
			return true;
		}


		return false;
	}

	private SSvCard CreateCard(SSvPresentList present) {
		SSvCard card = null;

		// カード
		if (present.type == GameDef.PRIZE_TYPE_CARD_UNIT || present.type == GameDef.PRIZE_TYPE_CARD_CAPTAIN || present.type == GameDef.PRIZE_TYPE_CARD_SUPPORT || present.type == GameDef.PRIZE_TYPE_CARD_REINFORCE || present.type == GameDef.PRIZE_TYPE_PILOT_CHIP) {
			card = new SSvCard();
			card.uniq_id = present.uid;
			card.bid = present.pid;
			card.type = present.type == GameDef.PRIZE_TYPE_CARD_UNIT ? GameDef.CARD_TYPE_UNIT
				: present.type == GameDef.PRIZE_TYPE_CARD_CAPTAIN ? GameDef.CARD_TYPE_CAPTAIN
					: present.type == GameDef.PRIZE_TYPE_CARD_SUPPORT ? GameDef.CARD_TYPE_SUPPORT
						: present.type == GameDef.PRIZE_TYPE_CARD_REINFORCE ? GameDef.CARD_TYPE_REINFORCE
						: present.type == GameDef.PRIZE_TYPE_PILOT_CHIP ? GameDef.CARD_TYPE_PILOT_CHIP : GameDef.CARD_TYPE_UNIT;
			card.team = 0;
			card.is_lock = 0;
			card.lv = 1;
		}

		return card;
	}

	private SSvInventoryParts CreateInventoryParts(SSvPresentList present) {
		SSvInventoryParts part = new SSvInventoryParts();
		part.uniq_id = present.uid;
		part.id = present.pid;
		part.is_lock = 0;

		return part;
	}

	private SSvInventoryArenaParts CreateInventoryArenaParts(SSvPresentList present) {
		SSvArenaPartsBaseData arenaPartsBase = DataContext.GetVPartsBaseData(present.pid);
		if (arenaPartsBase == null) {
			return null;
		}

		SSvInventoryArenaParts arenaParts = new SSvInventoryArenaParts();
		arenaParts.uniq_id = present.uid;
		arenaParts.id = arenaPartsBase.id;
		arenaParts.rarity = arenaPartsBase.rarity;
		arenaParts.is_lock = 0;
		arenaParts.unit_id = 0;
		arenaParts.unit_bid = 0;

		return arenaParts;
	}

	private void AddSelectList(long uid) {

		if (selectList.Count >= SELECT_LIMIT) {
			return;
		}

		selectList.Add(uid);
		PresentBoxContainerView target = System.Array.Find(containerList, t => t.GetUID == uid);
		if (target != null) {
			selectedPresentList.Add(target);
			target.SelectIndex = selectedPresentList.Count;
		}

	}

	private void SelectFilter(List<SSvCard> list) {
		ClearSelect();

		if (list == null || list.Count == 0) {
			CommonDialog.ShowOKDialog(null, Localization.Get("SELL_EXTRACT_UNIT_WARNING_MESSAGE"), Localization.Get("SELL_EXTRACT_WARNING_BUTTON"));
		}
		else {
			foreach (var item in list) {
				AddSelectList(item.uniq_id);
			}
			UpdateButtonActive(selectList.Count);
		}
	}

	private void SelectFilter(List<SSvInventoryParts> list) {
		ClearSelect();

		if (list == null || list.Count == 0) {
			CommonDialog.ShowOKDialog(null, Localization.Get("SELL_EXTRACT_PARTS_WARNING_MESSAGE"), Localization.Get("SELL_EXTRACT_WARNING_BUTTON"));
		}
		else {
			foreach (var item in list) {
				AddSelectList(item.uniq_id);
			}
			UpdateButtonActive(selectList.Count);
		}
	}

	private void SelectFilter(List<SSvInventoryArenaParts> list) {
		ClearSelect();

		if (list == null || list.Count == 0) {
			CommonDialog.ShowOKDialog(null, Localization.Get("SELL_EXTRACT_PARTS_WARNING_MESSAGE"), Localization.Get("SELL_EXTRACT_WARNING_BUTTON"));
		}
		else {
			foreach (var item in list) {
				AddSelectList(item.uniq_id);
			}
			UpdateButtonActive(selectList.Count);
		}
	}

	private bool CanSell(SSvPresentList present) {
		if (present.type == GameDef.PRIZE_TYPE_CARD_UNIT) {
			SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(present.pid);
			return (unitBase != null && 0 < unitBase.rarity && unitBase.rarity <= 6);
		}
		
		return (present.type == GameDef.PRIZE_TYPE_CARD_CAPTAIN || present.type == GameDef.PRIZE_TYPE_CARD_SUPPORT || present.type == GameDef.PRIZE_TYPE_CARD_REINFORCE || present.type == GameDef.PRIZE_TYPE_PARTS || present.type == GameDef.PRIZE_TYPE_PILOT_CHIP || present.type == GameDef.PRIZE_TYPE_ARENA_PARTS);
	}
	
	private bool isCard(SSvPresentList present) {
		return (present.type == GameDef.PRIZE_TYPE_CARD_UNIT || present.type == GameDef.PRIZE_TYPE_CARD_CAPTAIN || present.type == GameDef.PRIZE_TYPE_CARD_SUPPORT || present.type == GameDef.PRIZE_TYPE_CARD_REINFORCE);
	}

	private Tuple<int, int> GetSellCardAddNum(List<SSvCard> cardList) {
		float rate = 1f;
		int gold = 0;
		int ring = 0;
		
		foreach (var item in cardList) {
			if (item.type == GameDef.CARD_TYPE_UNIT) {
				SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(item.bid);
				gold += unitBase.gold * (item.lv + 9);
				ring += unitBase.ring;
			} else if (item.type == GameDef.CARD_TYPE_CAPTAIN) {
				SSvCaptainBaseData captainBase = DataContext.GetCaptainBaseData(item.bid);
				gold += captainBase.gold * (item.lv + 9);
				ring += captainBase.ring;
			} else if (item.type == GameDef.CARD_TYPE_SUPPORT) {
				SSvSupportBaseData support = DataContext.GetSupportBaseData(item.bid);
				gold += support.gold;
				ring += support.ring;
			} else if (item.type == GameDef.CARD_TYPE_REINFORCE) {
				SSvReinforceCardBaseData reinforceCard = DataContext.GetReinforceCardBaseData(item.bid);
				gold += reinforceCard.gold;
				ring += reinforceCard.ring;
			}
		}
		
		ring = Mathf.RoundToInt(ring * rate);

		return new Tuple<int, int>(ring, gold);
	}
	
	private Tuple<int, int> GetSellPartsAddNum(List<SSvPresentList> presentList) {
		float rate = 1f;
		int gold = 0;
		int ring = 0;
		
		foreach (var item in presentList) {
			if (item.type == GameDef.PRIZE_TYPE_PARTS) {
				
				SSvPartsBaseData powerUpBase = DataContext.GetPowerUpBaseData(item.pid);
				
				if (powerUpBase != null) {
					gold += powerUpBase.sell_gold;
					ring += powerUpBase.sell_ring;
				}
			}
		}
		
		ring = Mathf.RoundToInt(ring * rate);

		return new Tuple<int, int>(ring, gold);
	}

	private Tuple<int, int> GetSellVPartsAddNum(List<SSvPresentList> presentList) {
		int gold = 0;
		int ring = 0;

		foreach (var item in presentList) {
			if (item.type == GameDef.PRIZE_TYPE_ARENA_PARTS) {

				SSvArenaPartsBaseData vpartsBase = DataContext.GetVPartsBaseData(item.pid);

				if (vpartsBase != null) {
					gold += vpartsBase.sell_gold;
				}
			}
		}

		return new Tuple<int, int>(ring, gold);
	}

	private Tuple<int, int> GetSellPilotChipAddNum(List<SSvPresentList> presentList) {
		int gold = 0;
		int ring = 0;
		
		foreach (var item in presentList) {
			if (item.type == GameDef.PRIZE_TYPE_PILOT_CHIP) {

				SSvPilotChipBaseData pilotChipBase = DataContext.GetPilotChipBaseData(item.pid);

				if (pilotChipBase != null) {
					gold += pilotChipBase.sale_gold;
				}
			}
		}
		
		return new Tuple<int, int>(ring, gold);
	}
	
	private void SellSelected() {
		if (selectList.Count > 0) {
			List<SSvPresentList> sellList = new List<SSvPresentList>();	
			List<SSvCard> sellCardList = new List<SSvCard>();
			List<long> dellList = new List<long>();
			bool attention = false;
			
			foreach (var sel in selectList) {
				long uid = sel;
				SSvPresentList present = System.Array.Find(datamodel.AllPresentList, p => p.uid == uid);
				
				if (present != null) {
					if (CanSell(present)) {
						sellList.Add(present);
						
						if (isCard(present)) {
							SSvCard card = CreateCard(present);
							if (card != null) {
								for(int i = 0; i < present.num; i++) 
								{
									sellCardList.Add(card);
								}
								
								if (UnitCardListDataModel.Instance.GetRarity(card) > 2) {
									attention = true;
								}
							}
						}
					}
					else {
						dellList.Add(uid);
					}
				}
			}
			
			System.Action AttentionDialog = () => {
				CommonDialog.ShowYesNoDialog(
					null,
					Localization.Get("SELL_RARITY_COMFIRMATION_TITLE"),
					Localization.Get("SELL_RARITY_COMFIRMATION_NO"),
					Localization.Get("SELL_RARITY_COMFIRMATION_YES"),
					null,
					()=> {
						CommonDialog.ClosePeekDialog(false);
						foreach (long uid in dellList) {
							if (selectList.Contains(uid)) {
								selectList.Remove(uid);
							}
						}
						SellRequest();
					},
					null, null, false, null, false);
			};
			
			System.Action SellConfirm = () => {
				Tuple<int, int> cardRes = GetSellCardAddNum(sellCardList);
				Tuple<int, int> partsRes = GetSellPartsAddNum(sellList);
				
				Tuple<int, int> vpartsRes = GetSellVPartsAddNum(sellList);

				Tuple<int, int> pilotChipRes = GetSellPilotChipAddNum(sellList);
				
				int gold = cardRes.Item2 + partsRes.Item2 + vpartsRes.Item2 + pilotChipRes.Item2;
				int ring = cardRes.Item1 + partsRes.Item1 + vpartsRes.Item1 + pilotChipRes.Item1;
				
				Tuple<int, long[]> checkSSChipCountAtSell = SellUnitMain.CheckSSChipCountAtSell(sellCardList.ToArray());
				string title = checkSSChipCountAtSell.Item1 > 0 ? Localization.Get("FULL_LIMIT_SELL_SELLITEM_MESSAGE") : string.Format(Localization.Get("SELL_CONFIRMATION_TITLE"), sellList.Count);
				
				SellConfirmation.OpenSellPresentWin(
					title,
					sellList.ToArray(),
					gold,
					ring,
					checkSSChipCountAtSell.Item1,
					checkSSChipCountAtSell.Item2,
					null, null, ()=> {
						SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
					}, ()=>{
						if (attention) {
							AttentionDialog();
						} else {
							foreach (long uid in dellList) {
								if (selectList.Contains(uid)) {
									selectList.Remove(uid);
								}
							}
							SellRequest();
						}
					}, null,
					Localization.Get("SELL_CONFIRMATION_OK"), Localization.Get("SELL_CONFIRMATION_NO"));
			};
			
			if (dellList.Count > 0) {
				string message = (sellList.Count == 0) ? "PRESENTBOX_CAN_NOT_SELL_ITEM_MESAGE" : "PRESENTBOX_SELL_EXCEPT_ITEM_MESAGE";
				CommonDialog.ShowOKDialog(null, Localization.Get(message), Localization.Get("PRESENTBOX_SELL_CONFIRM_OK"),
					()=> {CommonDialog.ClosePeekDialog(false);
						if (sellList.Count == 0) {
							ClearSelect();
						} else {
							SellConfirm();
						}
					});
				
			} else {
				SellConfirm();
			}
		}
	}
	
	private void SellRequest() {
		datamodel.SellRequest(selectList.ToArray(),(success)=>{
			if (success) {
				foreach(var sel in selectList) {
					datamodel.RemovePresent(sel);
				}
				selectList.Clear();
				getPresentList.Clear();
				UpdateView();
				UpdateItemInfo();
			}
		});
	}
	
	
}
