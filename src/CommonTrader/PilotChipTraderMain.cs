using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace CommonTrader
{
    /// <summary>
    /// パイロットチップ交換所メイン
    /// </summary>
    public class PilotChipTraderMain : SingletonBase<PilotChipTraderMain>
    {
        public const string GroupName = "pilot_chip_trader";

        private bool isCompleteConnect = false;

        private CommonTraderView view;
        private PilotChipTraderModel model;
        private CommonTraderController controller;


        protected override void OnSingletonAwake()
        {
            this.isCompleteConnect = false;
            base.StartCoroutine(this.BuildScene());
        }


        protected override void OnSingletonDestroy()
        {
            this.StopAllCoroutines();
            this.isCompleteConnect = false;
            UIManager.ClearGroup(GroupName);
        }


        private void SendCompleteConnect()
        {
            this.isCompleteConnect = true;
        }


        private void SendMessageBack()
        {
            if ((this.controller != null) && this.controller.BackKeyLock)
            {
                return;
            }

            if (PickupGashaIntroduction.m_Instance != null)
            {
                return;
            }

#if RECORD_ACTION_LOG
            Heaven.ToolLog.SetLogAction((int)Heaven.ActionLogIDs.PILOT_CHIP_TRADE_CLOSE);
#endif
            this.BackAction();
        }


        private void BackAction()
        {
            if ((this.controller != null) && this.controller.BackKeyLock)
            {
                return;
            }

            if (PickupGashaIntroduction.m_Instance != null)
            {
                return;
            }

            SystemFunction.DisableEvents(this.view.gameObject);
            SeManager.PlaySE(SECommonDef.BUTTON_OK);
            SceneManager.BackScene();
        }


        private IEnumerator BuildScene()
        {
#if RECORD_ACTION_LOG
            Heaven.ToolLog.SetLogAction((int)Heaven.ActionLogIDs.PILOT_CHIP_TRADE_OPEN);
#endif

            while (SceneManager.Instance == null)
            {
                yield return null;
            }

            this.view = CommonTraderView.Open(TraderType.PilotParts, GroupName);
            this.view.BackAction = this.BackAction;

            while (!this.isCompleteConnect)
            {
                yield return null;
            }

            GamePilotChipResponse response = ConnectManager.Response<GamePilotChipResponse>();
            if (response != null)
            {
                this.model = new PilotChipTraderModel(response);
                this.view.UpdateResourceCount();
                this.view.SetResourceActive = true;
                this.controller = new CommonTraderController();
                this.controller.Setup(view, model, "COMMON_TRADER_TXT_PILOT_TRADE_LIST_IS_NULL", false);

                MenuBarManager.SetTitle(CommonTrader.TraderType.PilotParts.ToSceneTitle());
                MenuBarManager.SetSubMessage(CommonTrader.TraderType.PilotParts.ToSceneSubTitle());
            }
        }
    }
}
