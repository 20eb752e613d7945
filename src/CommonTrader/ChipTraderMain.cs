/*
 * Builds the chip exchange scene. A coroutine opens the shared trader view and waits for a
 * scene-info connection to complete. It then creates the model from that response and loads four
 * more lineups one after another, each waiting on its own flag. Only after all of them does it
 * create the controller, set up tabs, title lists and badges, and hook the tab-switch handler,
 * which rebuilds the item list for the chosen type. The back and switch handlers use the model,
 * view and controller that BuildScene sets up.
 */
using System.Collections;

namespace CommonTrader
{
    public class ChipTraderMain : SingletonBase<ChipTraderMain>
    {
        public const string GroupName = "chip_trader";
        /// <summary>
        /// Set by SendCompleteConnect; BuildScene polls it every frame before it reads the
        /// connection response.
        /// </summary>
        private bool isCompleteConnect = false;
        /// <summary>
        /// Each of these four flags is set only inside the success branch of its request callback.
        /// BuildScene waits on them in this order: pilot chips, special unit lineup, awakening
        /// units, cross omega units.
        /// </summary>
        private bool isCompleteConnectPilotChip = false;
        private bool isCompleteConnectSSChip = false;
        private bool isCompleteConnectAwakeningUnit = false;
        private bool isCompleteConnectCrossOmegaUnit = false;
        private CommonTraderView view = null;
        private ChipTraderModel model = null;
        private CommonTraderController controller = null;

        /// <summary> データモデル </summary>
        public ChipTraderModel DataModel
        {
            get { return model; }
        }

        /// <summary> 生成された </summary>
        protected override void OnSingletonAwake()
        {
            // Cleared before the coroutine starts, so BuildScene always waits for a new scene-info
            // connection.
            isCompleteConnect = false;
            StartCoroutine(BuildScene());
        }

        /// <summary> 破棄された </summary>
        protected override void OnSingletonDestroy()
        {
            // BuildScene is stopped first, so it cannot reach the view after the group that holds
            // it is cleared.
            StopAllCoroutines();
            isCompleteConnect = false;
            UIManager.ClearGroup(GroupName);
            Launcher.Manager.Clear();
        }

        /// <summary> キャラ交換所の情報を取得した </summary>
        private void SendCompleteConnect()
        {
            isCompleteConnect = true;
        }

        /// <summary> ハード/ソフト 戻るボタン </summary>
        private void SendMessageBack()
        {
            // The view's back button calls BackAction directly, so the lock and quest gacha checks
            // are repeated there. Here they also stop the escape log from being written when going
            // back is refused.
            if ((controller != null) && (controller.BackKeyLock))
            { return; }

            //クエストガチャからの起動の場合戻れないようにする
            if (PickupGashaIntroduction.m_Instance != null)
            { return; }

            Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);

            BackAction();
        }

        private void BackAction()
        {
            if ((controller != null) && (controller.BackKeyLock))
            { return; }

            //クエストガチャからの起動の場合戻れないようにする
            if (PickupGashaIntroduction.m_Instance != null)
            { return; }

            SystemFunction.DisableEvents(view.gameObject);
            SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
            SceneManager.BackScene();
        }

        /// <summary> シーンを構築する </summary>
        private IEnumerator BuildScene()
        {
            // SceneManagerの生成を待つ
            while (SingletonBase<SceneManager>.Instance == null)
            {
                yield return null;
            }

            //BGMの再生
            BgmManager.StartByType(BGMType.BGM_M01);
            Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_CHIP_TRADER);

            // Starts as SChip so the view can open before any model exists; it is replaced once
            // the model can choose the first tab.
            var defaultChipTraderType = TraderType.SChip;
            // [ここから ビュー部分] --------
            view = CommonTraderView.Open(defaultChipTraderType, GroupName);
            view.BackAction = BackAction;
            view.TraderBadgeCtrl.AllOff();
            // The list button stays disabled while loading and is enabled only at the end of
            // BuildScene, after the launcher is set up.
            view.SetOpenListBtnEnable(false);
            // ----- ここまで ビュー部分]


            // 情報取得を待つ
            while (!isCompleteConnect)
            { yield return null; }

            // 必要なデータを初期化する
            var response = ConnectManager.Response<GameRingResponse>();
            // With no response, the model, controller, tab and badge setup is skipped. Only the
            // footer and launcher steps below run, with the view still on the type it opened with.
            if (response != null)
            {
                // Must come before GetTraderType, which reads sell start times and list counts
                // from the model.
                model = new ChipTraderModel(response, defaultChipTraderType);

                // The requested or newest type goes through SwitchViewChipType. The result decides
                // the tabs, multi exchange and the title branch inside the switch handler.
                defaultChipTraderType = model.SwitchViewChipType(GetTraderType());

                // Requests run one at a time: the next one is sent only after this flag turns
                // true.
                model.RequestGamePilotChip((bool isSuccess, ServerWebResponse res) =>
                {
                    if (isSuccess)
                    {
                        model.SetGamePilotChipResponse(res);

                        isCompleteConnectPilotChip = true;
                    }
                });

                while (!isCompleteConnectPilotChip)
                {
                    yield return null;
                }


                model.RequestGameChipChangeSpecialUnitLineup((bool isSuccess, ServerWebResponse res) =>
                {
                    if (isSuccess)
                    {
                        model.SetGameChipChangeSpecialUnitLineupResponse(res);

                        isCompleteConnectSSChip = true;
                    }
                });

                while (!isCompleteConnectSSChip)
                {
                    yield return null;
                }


                model.RequestGameTicketAwakeUnitLineup((bool isSuccess, ServerWebResponse res) =>
                {
                    if (isSuccess)
                    {
                        model.SetGameTicketAwakeUnitLineupResponse(res);

                        isCompleteConnectAwakeningUnit = true;
                    }
                });

                while (!isCompleteConnectAwakeningUnit)
                {
                    yield return null;
                }

                model.RequestGameCrossOmegaUnitLineup((bool isSuccess, ServerWebResponse res) =>
                {
                    if (isSuccess)
                    {
                        model.SetGameCrossOmegaUnitLineupResponse(res);

                        isCompleteConnectCrossOmegaUnit = true;
                    }
                });

                while (!isCompleteConnectCrossOmegaUnit)
                {
                    yield return null;
                }

                // PilotParts is the only type that turns multi exchange off; every other type
                // passes true.
                bool isMultiChange = !(defaultChipTraderType == TraderType.PilotParts);

                view.UpdateResourceCount();

                // 交換所の操作ロジックを作る
                controller = new CommonTraderController();
                // The text key is the empty-list message. RenewTraderItemList sets the controller
                // up again with a different key on every tab switch.
                controller.Setup(view, model, "COMMON_TRADER_TXT_SCHIP_TRADE_LIST_IS_NULL", isMultiChange);

                //スペシャルチケット交換所への入場制限
                view.SetSwitchSpecialTraderButton(response.sp_fg == 1);

                // 交換所を構築する
                view.ToggleSetup(
                    defaultChipTraderType,
                    model.SChipListNum,
                    model.RaidChipListNum,
                    model.TouhaChipListNum,
                    model.KourinChipListNum,
                    model.SSChipListNum,
                    model.pilotPartsListNum,
                    model.awakeningUnitListNum,
                    model.SpecialChipListNum,
                    model.crossOmegaUnitListNum > 0
                );
                // 切り替わり
                bool isFirst = true;
                // The handler captures isFirst. The first switch plays no sound and may apply a
                // title_id from the scene arguments. Later switches play the OK sound, clear the
                // filter and reset the series label.
                view.OnSwitchChipTraderButton = (currentType) =>
                {
                    // Picking the tab already shown does nothing, so no request is sent and no
                    // list is rebuilt.
                    if (currentType == view.CurrentType)
                    { return; }

                    if (isFirst == false) { SeManager.PlaySE(SECommonDef.BUTTON_OK, false); }

                    view.SwitchSelectOpenBtn(true);

                    // Tests the type chosen at startup, captured by the handler, not currentType.
                    if (defaultChipTraderType == TraderType.PilotParts)
                    {
                        if (isFirst && SceneManager.CurrentScene.args != null
                                    && SceneManager.CurrentScene.args.ContainsKey("title_id"))
                        {
                            model.FillterOff();
                            object title_id_obj = null;
                            if (SceneManager.CurrentScene.args.TryGetValue("title_id", out title_id_obj))
                            {
                                // The argument must hold a boxed int, or this unboxing cast
                                // throws.
                                int title_id = (int)title_id_obj;
                                model.titleNo = model.ConvTitleIdToTitleNo(title_id);
                                model.unitTraderDataModel.SelectTitleNo = model.titleNo;
                            }

                            // A negative title number from ConvTitleIdToTitleNo gets the series
                            // list label instead of an index into pilotChipTitleList.
                            if (model.titleNo >= 0) 
                            {
                                view.RenewTitleSelectOpenTitle(model.pilotChipTitleList[model.titleNo].TitleName);
                            }
                            else
                            {
                                view.RenewTitleSelectOpenTitle(Localization.Get("UNIT_TRADER_OPEN_SERIES_LIST"));
                            }
                        }
                        else
                        {
                            model.FillterOff();
                            view.RenewTitleSelectOpenTitle(Localization.Get("UNIT_TRADER_OPEN_SERIES_LIST"));
                        }
                    }
                    else
                    {
                        model.FillterOff();
                        view.RenewTitleSelectOpenTitle(Localization.Get("UNIT_TRADER_OPEN_SERIES_LIST"));
                    }

                    // 通信を行う
                    model.RequestGameChipChangeView(currentType, (isSuccess_, res_) =>
                    {
                        view.TraderBadgeCtrl.SetActive(currentType, false);
                    });

                    setupTitleList(currentType);

                    RenewTraderItemList(currentType);

                    //スペシャルチケット交換所への入場制限
                    view.SetSwitchSpecialTraderButton(response.sp_fg == 1);

                    isFirst = false;
                };
                setupTitleList(view.CurrentType);

                // バッヂをセット
                view.TraderBadgeCtrl.RenewAllBadgeActive(model.badgeList);
            }

            // フッダーをセットする
            MenuBarManager.SetTitle(view.CurrentType.ToSceneTitle());
            // Title and sub message come from the view's current type, so they are set even when
            // the response was missing.
            MenuBarManager.SetSubMessage(view.CurrentType.ToSceneSubTitle());

            //アイテム検索画面セットアップ
            Launcher.Manager.Setup(null);
            Launcher.Manager.SetDepth(23);
            Launcher.Manager.SetOpenBtnColliderSize(new UnityEngine.Vector3(120.0f, 190.0f, 0.0f), UnityEngine.Vector3.zero);
            view.SetOpenListBtnEnable(true);
        }

        /// <summary> リストを再表示する </summary>
        private void RenewTraderItemList(TraderType currentType)
        {
            // The view, toggles and controller are rebuilt for the converted type, and PilotParts
            // again turns multi exchange off.
            TraderType convertedType = model.SwitchViewChipType(currentType);
            bool isMultiChange = !(convertedType == TraderType.PilotParts);

            // アイテムのリストを初期化する
            view.Init(convertedType);
            view.ActiveToggle(
                model.SChipListNum,
                model.RaidChipListNum,
                model.TouhaChipListNum,
                model.KourinChipListNum,
                model.SSChipListNum,
                model.pilotPartsListNum,
                model.awakeningUnitListNum,
                model.SpecialChipListNum,
                model.crossOmegaUnitListNum > 0
            );

            controller.Setup(view, model, "COMMON_TRADER_TXT_ECHIP_TRADE_LIST_IS_NULL", isMultiChange);
        }

        /// <summary>
        /// Only awakening units, cross omega units and pilot parts have title lists; for any other
        /// type the view's title list is left as it was. Pilot parts use the unit trader data
        /// model's SelectTitleNo as the selected entry.
        /// </summary>
        private void setupTitleList(TraderType currentType, int defaultTitleNo_ = -1)
        {
            if (currentType == TraderType.awakeningUnit)
            {
                view.SetTilteList(model.unitTraderDataModel.TitleData, model.unitTraderDataModel.SelectTitleNo, OnSelectTitle);
            }
            else if (currentType == TraderType.crossOmegaUnit)
            {
                view.SetTilteList(model.crossOmegaUnitTraderDataModel.TitleData, model.crossOmegaUnitTraderDataModel.SelectTitleNo, OnSelectTitle);
            }
            else if (currentType == TraderType.PilotParts)
            {
                view.SetTilteList(model.pilotChipTitleList.ToArray(), model.unitTraderDataModel.SelectTitleNo, OnSelectTitle);
            }
        }

        /// <summary>
        /// Stores the picked index in titleNo, updates the title button label, then rebuilds the
        /// item list for the current tab so the choice takes effect.
        /// </summary>
        private void OnSelectTitle(int titleNo)
        {
            model.titleNo = titleNo;
            view.SwitchTitleSelectOpenBtn(true);
            if (view.CurrentType == TraderType.awakeningUnit)
            {
                // An entry whose TitelID is 0 resets the label to the series-list text and stores
                // -1 in titleNo. The switch handler also treats a negative titleNo as no title
                // chosen.
                if (model.unitTraderDataModel.TitleData[titleNo].TitelID == 0)
                {
                    view.RenewTitleSelectOpenTitle(Localization.Get("UNIT_TRADER_OPEN_SERIES_LIST"));
                    model.titleNo = -1;
                }
                else
                {
                    view.RenewTitleSelectOpenTitle(model.unitTraderDataModel.TitleData[titleNo].TitleName);
                    model.unitTraderDataModel.TitleData[model.unitTraderDataModel.SelectTitleNo].SaveTitleShowFlag();
                }
            }
            else if (view.CurrentType == TraderType.crossOmegaUnit)
            {
                if (model.crossOmegaUnitTraderDataModel.TitleData[titleNo].TitelID == 0)
                {
                    view.RenewTitleSelectOpenTitle(Localization.Get("UNIT_TRADER_OPEN_SERIES_LIST"));
                    model.titleNo = -1;
                }
                else
                {
                    view.RenewTitleSelectOpenTitle(model.crossOmegaUnitTraderDataModel.TitleData[titleNo].TitleName);
                    model.crossOmegaUnitTraderDataModel.TitleData[model.crossOmegaUnitTraderDataModel.SelectTitleNo].SaveTitleShowFlag();
                }
            }
            else if (view.CurrentType == TraderType.PilotParts)
            {
                if (model.pilotChipTitleList[titleNo].TitelID == 0)
                {
                    view.RenewTitleSelectOpenTitle(Localization.Get("UNIT_TRADER_OPEN_SERIES_LIST"));
                    model.titleNo = -1;
                }
                else
                {
                    view.RenewTitleSelectOpenTitle(model.pilotChipTitleList[titleNo].TitleName);
                }
            }
            RenewTraderItemList(view.CurrentType);
        }
        /// <summary>　最初に表示する交換所のタイプの判断 </summary>

        private TraderType GetTraderType()
        {
            // When scene arguments exist, the trader_type argument decides the type, and it stays
            // SChip if that key is missing. Without arguments, the newest sell start time decides.
            // Either way, a raid, touha or kourin choice whose list is empty falls back to SChip.
            TraderType currentType = TraderType.SChip;

            if (SceneManager.CurrentScene.args != null)
            {
                object traderTypeObj = null;
                if (SceneManager.CurrentScene.args.TryGetValue("trader_type", out traderTypeObj))
                {
                    // The stored object is unboxed straight to TraderType, so it must hold that
                    // enum or its underlying integer type, or the cast throws.
                    currentType = (TraderType)traderTypeObj;
                }
            }
            else
            {
                //販売開始が最も新しいタイプの交換所を表示する
                long lastBuyTime = 0;

                // The checks use >=, so on equal times the later check wins: raid over touha over
                // kourin. Example: kourin 100, touha 200, raid 150. Kourin is picked (100 ≥ 0),
                // then touha (200 ≥ 100), and raid fails (150 < 200), so touha is chosen. If all
                // three are 0, raid is chosen.
                if (model.SellStartKourinTime >= lastBuyTime)
                {
                    lastBuyTime = model.SellStartKourinTime;
                    currentType = TraderType.KourinChip;
                }

                if (model.SellStartTouhaTime >= lastBuyTime)
                {
                    lastBuyTime = model.SellStartTouhaTime;
                    currentType = TraderType.TouhaChip;
                }

                if (model.SellStartRaidTime >= lastBuyTime)
                {
                    lastBuyTime = model.SellStartRaidTime;
                    currentType = TraderType.RaidChip;
                }
            }

            //表示させるトレード内容が無かったら最初の交換所はSチップ交換所にする
            if ((currentType == TraderType.RaidChip) && (model.RaidChipListNum <= 0))
            {
                currentType = TraderType.SChip;
            }
            else if ((currentType == TraderType.TouhaChip) && (model.TouhaChipListNum <= 0))
            {
                currentType = TraderType.SChip;
            }
            else if ((currentType == TraderType.KourinChip) && (model.KourinChipListNum <= 0))
            {
                currentType = TraderType.SChip;
            }

            return currentType;
        }
    }
}
