/*
 * Drives the evolve menu, whose top menu branches to a unit list, an energy combining screen or a
 * trader scene; the evolve screen is reached from the unit list. Each Open method sets up one
 * view, wires its buttons to the next step, and replaces OnClickAndroidBackKey with the matching
 * back action. A confirmed evolve goes through EvolveMenuDataModel and then plays the evolve
 * animation. After that the menu returns to the unit list or, when the response carries a gasha
 * id, goes to the gasha scene. Setup must run before the other methods because it stores the views
 * and creates both data models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using Heaven_Script = global::Heaven;

namespace EvolveMenu {
	public class EvolveMenuController : MonoBehaviour
	{
		private EvolveMenuDataModel dataModel;

		private EvolveMenuViewTop viewTop;
		private EvolveMenuView viewEvolve;

		private EnergyMenuDataModel dataEnergy;
		private EnergyMenuView viewEnergy;

		private BelongingsListManager unitListManager;

		private const string evolveUnitSortKey = "evolve_unit_sort_key";


		/// <summary>
		/// Set when an evolve is confirmed and cleared on cancel, on a request that is not sent,
		/// and when the animation ends; while it is set, further exec clicks are ignored.
		/// </summary>
		private bool isExecRequested = false;

		public bool backsceneFlag = false;

		public System.Action OnClickAndroidBackKey;

		/// <summary>
		/// Gets or sets a value indicating whether the back lock.
		/// </summary>
		/// <value><c>true</c> if back lock; otherwise, <c>false</c>.</value>
		public bool BackLock {
			// Without a unit list, the lock reads false and writes are dropped.
			get {
				if (unitListManager == null) {
					return false;
				} else {
					return this.unitListManager.BackLock;
				}
			}
			set {
				if (unitListManager == null) {
					return;
				} else {
					this.unitListManager.BackLock = value;
				}
			}
		}

		void OnDestroy()
		{
			// The views are destroyed immediately; the unit list goes through destroyUnitList and
			// is kept when its BackLock is set.
			if(viewEnergy != null)
				DestroyImmediate(viewEnergy.gameObject);
			if(viewEvolve != null)
				DestroyImmediate(viewEvolve.gameObject);
			if(viewTop != null)
				DestroyImmediate(viewTop.gameObject);
			
			destroyUnitList();
		}

		public void BackToLastScene()
		{
			// backsceneFlag comes from the back_scene scene argument in Setup; when it is false,
			// the menu returns to MyPage instead of the previous scene.
			if(this.backsceneFlag){
				SceneManager.BackScene();
			} else {
				SceneManager.ReturnToScene(SceneManager.SceneList.MyPage,SceneManager.Type.Object,true,0.3f,true,true,false,true);
			}
		}

		public void BackMyPage()
		{
			destroyUnitList();
            SceneManager.ReturnToScene(SceneManager.SceneList.MyPage,SceneManager.Type.Object,true,0.3f,true,true,false,true);
		}

		public void BackTopMenu()
		{
			destroyUnitList();

			// Going back to the top re-arms the back key to leave the scene, replacing whatever a
			// sub-screen set.
			this.viewTop.MoveWindowIn(true, () => {
				Launcher.Manager.SetDisp(true);
			});
			
			this.OnClickAndroidBackKey = () => {
				BackToLastScene();
			};
		}

		private void destroyUnitList()
		{
			if (unitListManager != null)
			{
				// While the list is back-locked this does nothing, leaving both the list and the
				// field in place.
				if (unitListManager.BackLock)
				{
					return;
				}
				Destroy(unitListManager.gameObject);
				unitListManager = null;
			}
		}

		public void Setup(EvolveMenuViewTop viewTop, EvolveMenuView viewEvolve, EnergyMenuView viewEnergy)
		{
			this.viewEvolve = viewEvolve;
			this.viewTop = viewTop;
			this.viewEnergy = viewEnergy;

			this.dataModel = new EvolveMenuDataModel();
			this.dataEnergy = new EnergyMenuDataModel();

			this.dataModel.NewFlag = UserInfo.Inst.EvolveUnitNew;

			object sceneBack;
			// The back_scene argument must be a bool if present, because it is cast directly.
			if (SceneManager.CurrentScene.args != null && SceneManager.CurrentScene.args.TryGetValue ("back_scene", out sceneBack)) {
				this.backsceneFlag = (bool)sceneBack;
			}
			this.OnClickAndroidBackKey = () => {
				BackToLastScene();
			};

			this.viewTop.SetMenuBar (
				() => {
					destroyUnitList();
					BackToLastScene();
				},
				() => {
					this.viewTop.Hide (() => BackMyPage ());
				}
			);

			// The three buttons log the action and hide the top view before opening the unit list,
			// the energy menu, or the trader scene for awakening units.
			this.viewTop.SetButton (
				(GameObject go) => {
					Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_MENU_UNIT);
					this.viewTop.Hide ( () => OpenUnitList ());
				},
				(GameObject go) => {
					Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_MENU_CELL);
					this.viewTop.Hide ( () => OpenEnergyMenu ());
				},
                (GameObject go) => {
                    Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_MENU_TRADER);

                    this.viewTop.Hide(() =>
                        SceneManager.ReturnToScene(
                            SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
                            new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.awakeningUnit)));
                });
            
            this.viewTop.SetNew(this.dataModel.NewFlag);
			this.viewTop.MoveWindowIn(false, null);
			this.viewEvolve.SetMenuBar (
				() => {
					// Both bar actions pass false, so Hide also destroys the 3D model before
					// moving on.
					this.viewEvolve.Hide ( () => OpenUnitList (), false);
				},
				() => {
					this.viewEvolve.Hide ( () => BackMyPage (), false);
				}
			);
		}

		public void OpenUnitList()
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_EVOLVE_UNIT_LIST);
			// Any previous list is destroyed first, so each visit builds a fresh list that allows
			// a single unit selection.
			destroyUnitList();

			unitListManager = BelongingsListManager.CreateInstance (Localization.Get ("UNIT_EVOLVE_TITLE"),Localization.Get("TOP_BAR_SUB_MESSAGE_EVOLVE_UNIT_SELECT"),true,10, new BelongingsList.DisplayUnitListType[]{
				new BelongingsList.DisplayUnitListType(BelongingsList.BelongingsTabType.UNIT, BelongingsList.SelectOption.SingleOption())
			});

			unitListManager.stateFilterBtn = false;

			unitListManager.PushBackStack (() => {
				SeManager.PlaySE(SECommonDef.BUTTON_OK,false);
				BackTopMenu ();
			});

			// Sort changes are saved under evolveUnitSortKey and loaded again below, with GET_HIGH
			// passed as the fallback order.
			unitListManager.UnitSortChangedAction = (List<SortAndFilterDef.UnitSortType> changeSort) => {
				unitListManager.SaveUnitSortInfo (evolveUnitSortKey, changeSort);
			};
			
			unitListManager.ChangeUnitListAction = () => {
				
				unitListManager.UnitListController.LoadItemStart (new List<FilterGroup> {
					FilterGroup.Single( SortAndFilterDef.UnitFilterType.EVOLVE, true)
				}, unitListManager.LoadUnitSortInfo (evolveUnitSortKey, new SortAndFilterDef.UnitSortType[]{ SortAndFilterDef.UnitSortType.GET_HIGH }), DispInfo.ShowTarget.UNIT, DispInfo.ShowTarget.UNIT, () => {
					// Cards that EvolveUtility reports as not evolvable with the player's current
					// energy and gold get the NotEvolve icon; evolvable cards are left unmarked.
					List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> cards = new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> ();
					foreach (var card in UserInfo.Inst.CardList)
					{
						var enable = EvolveUtility.IsEvolveEnable(card.bid, card.lv,
							UserInfo.Inst.EnergyList, UserInfo.Inst.Gold);
						if (!enable)
						{
							cards.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.NotEvolve,false,-1,card));
						}
					}
					unitListManager.UnitListController.IconState (cards);
				}, () => {
					unitListManager.PossessionNum = UserInfo.Inst.CardNum;
					unitListManager.PossessionMax = UserInfo.Inst.CardMax;
					unitListManager.SetActivePossessionInfo (false);

					// BackLock is lifted only once the list has finished moving in.
					unitListManager.MoveIn (() => {
						BackLock = false;
						Launcher.Manager.SetDisp (true);
					});
				});
			};

			unitListManager.UnitListController.SelectedAction = (List<Tuple<SSvCard, int>> cardList) => {
				// An empty selection is ignored, and only the first selected card is used.
				if (0 >= cardList.Count)
				{
					return;
				}
				Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_UNIT_SELECT);
				
				// The back key is cleared while the list moves out; OpenEvolveMenu then assigns a
				// new one.
				OnClickAndroidBackKey = null;
				
				unitListManager.MoveOut (()=>{
                    destroyUnitList(); // 常にリストを作り直す
					OpenEvolveMenu (cardList[0].Item1);
				});
				Launcher.Manager.SetDisp(false);
			};

			unitListManager.SetBG (false);

			unitListManager.LoadStart (BelongingsList.BelongingsTabType.NONE);
			unitListManager.SetActivePossessionInfo(false);
		}

		public void OpenEvolveMenu(SSvCard card)
		{
			dataModel.SetBaseData (card, UserInfo.Inst.EnergyList, UserInfo.Inst.Gold);

			// SetMenu writes the final value through ref, so it must run before SetButton, which
			// receives it.
			bool grayOutExecBtn = true;
			this.viewEvolve.SetMenu (dataModel.BaseCard, dataModel.EvolveBaseData, dataModel.CostBaseData, dataModel.EnergyList, dataModel.Gold, ref grayOutExecBtn);
			this.viewEvolve.SetUnitParam (dataModel.BeforeUnitBase);

			this.viewEvolve.SetButton (
				(GameObject go) => { 
					
					this.viewEvolve.Hide ( () => OpenUnitList (), false);

				},
				(GameObject go) => {
					// Guards against repeated taps opening several confirm dialogs or sending the
					// request twice.
					if (isExecRequested)
					{
						return;
					}
					isExecRequested = true;
					
					string msg = string.Format (Localization.Get("UNIT_EVOLVE_CONFIRM_MESSAGE"), ItemContext.GetUnitCardName (dataModel.BeforeUnitBase.id),ItemContext.GetRarityName (dataModel.BeforeUnitBase.rarity));
					
					CommonDialog.ShowYesNoDialog(Localization.Get("TITLE_LABEL_CONFIRM_QUIT_TITLE"), msg, Localization.Get("UNIT_EVOLVE_STOP_BUTTON"), Localization.Get("UNIT_EVOLVE_EXEC_BUTTON"),
					                             null, 
					                             ()=> {
                        CommonDialog.ClosePeekDialog();
                        dataModel.RequestEvolveExec (
													(gold, afterUnitID, gg_id) => {
                                                        // next stays null unless the response carries a
                                                        // gg_id above zero; in that case OpenEvolveAnime
                                                        // falls back to reopening the unit list.
                                                        var next = default(System.Action);
                                                        if (gg_id > 0)
                                                        {
                                                            next = () => {
                                                                if (gg_id > 0)
                                                                {
                                                                    // If no intro instance is returned, the callback
                                                                    // does nothing, and neither the gasha scene nor the
                                                                    // unit list is opened.
                                                                    var intro = PickupGashaIntroduction.GetInstance(true);
                                                                    if (intro != null)
                                                                    {
                                                                        intro.StartAnim(PickupGashaIntroduction.PICK_GASHA_INTRO_TYPE.RARITY_UP, () => {
                                                                            Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_UNIT_TO_SP_GASHA);
                                                                            destroyUnitList();
                                                                            // The gasha scene opens on the pickup tab with gg_id
                                                                            // as its default group and the awake bonus flag set.
                                                                            SceneManager.ReturnToScene(SceneManager.SceneList.GashaMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
                                                                                 new KeyValuePair<string, object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.PICKUP),
                                                                                 new KeyValuePair<string, object>("gasha_default_group", gg_id),
                                                                                 new KeyValuePair<string, object>("awake_bonus", true));
                                                                        });
                                                                    }
                                                                }
                                                            };
                                                        }
                                                        OpenEvolveAnime(next);
					}, () => {
						isExecRequested = false;
					});
				}, () => {
					CommonDialog.ClosePeekDialog();
					isExecRequested = false;
				}, null, false);
				}
				
				,grayOutExecBtn);
			
			this.viewEvolve.MoveWindowIn(false, null);
			
			this.OnClickAndroidBackKey = () => {
				this.viewEvolve.Hide(() => OpenUnitList(), false);
			};
		}

		public void OpenEnergyMenu ()
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_EVOLVE_CELL);
			this.dataEnergy.SetEnergy (DataContext.combine_energy, UserInfo.Inst.EnergyList, UserInfo.Inst.Gold);

			
			this.viewEnergy.SetMenuBar (
				() => {
					this.viewEnergy.Hide ( () => BackTopMenu ());
				},
				() => {
					this.viewEnergy.Hide ( () => BackMyPage ());
				}
			);

			this.OnClickAndroidBackKey = () => {
				this.viewEnergy.Hide(() => BackTopMenu());
			};

			// Both list callbacks open the same confirm window for the tapped energy.
			this.viewEnergy.SetList(dataEnergy.CombineRoleList, 
			(energyBase) => {
				openConfirmWin(this.dataEnergy, energyBase);
			},
			(energyBase) => {
				openConfirmWin(this.dataEnergy, energyBase);
			});
			
			this.viewEnergy.MoveWindowIn(false,null);
			
			Launcher.Manager.SetDisp(false);
		}

		private void openConfirmWin(EnergyMenuDataModel data, SSvCombineEnergyBaseData energyBase)
		{
			data.SetSelectEnergy(energyBase);

			var confirmWin = EnergyConfirmWin.Open(energyBase, data.Gold, data.EnergyList);
			

			confirmWin.SetButton (
				(GameObject go) => { 
					// The data model keeps the selected count; each press updates it and redraws
					// the window with the new count, gold and energy list.
					data.SelectEnergyNumMinus();
					confirmWin.SetParam( data.SelectEnergyBase, data.Gold, data.EnergyList, data.SelectEnergyNum);
				},
				(GameObject go) => {
					data.SelectEnergyNumPlus();
					confirmWin.SetParam( data.SelectEnergyBase, data.Gold, data.EnergyList, data.SelectEnergyNum);
					},
				(GameObject go) => {
					Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_CELL_EXEC_SYNTHESIS);
					
					// The window closes in the request's completion callback, and the list counts
					// are then refreshed from CombineRoleList.
					data.RequestCombineExec( () => {
						
						confirmWin.Close(()=>{
							this.viewEnergy.CountUP(data.CombineRoleList);
						});

					});

				}

			);
		}

		public void OpenEvolveAnime(System.Action on_finish)
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_UNIT_EFFECT);
			// Before and after values come from the data model; AfterUnitBase was looked up in
			// SetBaseData, before the evolve changed the card.
			EvolveAnim.Open(dataModel.BeforeUnitBase.id, 
				dataModel.BeforeUnitBase.img_p,
				dataModel.AfterUnitBase.img_p,
				dataModel.BeforeUnitBase.rarity,
				dataModel.AfterUnitBase.rarity,
				dataModel.PilotChipSkinNewFlag,
				dataModel.CostBaseData, 
				() => {
					
					// The evolve view, the animation and the 3D model are torn down before
					// isExecRequested is cleared and the next screen opens.
					viewEvolve.Close();
					EvolveAnim.Close();
					viewEvolve.Destroy3DModel ();
					
					isExecRequested = false;

                    if (on_finish != null)
                    {
                        on_finish();
                    }
                    else
                    {
					    OpenUnitList();
                    }
			});
		}
	}
}
