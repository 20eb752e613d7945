using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace CommonTrader
{
    /// <summary>
    /// 勲章交換所メイン
    /// </summary>
    public class MedalTraderMain : SingletonBase<MedalTraderMain>
    {
        public const string GroupName = "medal_trader";

        private bool isCompleteConnect = false;

        private CommonTraderView view;
        private MedalTraderModel model;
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

#if RECORD_ACTION_LOG
            Heaven.ToolLog.SetLogAction((int)Heaven.ActionLogIDs.MEDAL_TRADE_CLOSE);
#endif
            this.BackAction();
        }


        private void BackAction()
        {
            if ((this.controller != null) && this.controller.BackKeyLock)
            {
                return;
            }

            SystemFunction.DisableEvents(this.view.gameObject);
            SeManager.PlaySE(SECommonDef.BUTTON_OK);
            SceneManager.ReturnToScene(
                SceneManager.SceneList.PvPMainMenu,
                SceneManager.Type.Object,
                true,
                0.3f,
                true,
                true,
                false,
                true
            );
        }


        private IEnumerator BuildScene()
        {
            while (SceneManager.Instance == null)
            {
                yield return null;
            }

#if RECORD_ACTION_LOG
            Heaven.ToolLog.SetLogAction((int)Heaven.ActionLogIDs.MEDAL_TRADE_OPEN);
#endif

            this.view = CommonTraderView.Open(TraderType.Medal, GroupName);
            this.view.BackAction = this.BackAction;

            while (!this.isCompleteConnect)
            {
                yield return null;
            }

            GameArenaMedalResponse response = ConnectManager.Response<GameArenaMedalResponse>();
            if (response != null)
            {
                this.model = new MedalTraderModel(response);
                this.view.UpdateResourceCount();
                this.view.SetResourceActive = true;
                this.controller = new CommonTraderController();
                this.controller.Setup(view, model, "COMMON_TRADER_TXT_MEDAL_TRADE_LIST_IS_NULL");

                MenuBarManager.SetTitle(CommonTrader.TraderType.Medal.ToSceneTitle());
                MenuBarManager.SetSubMessage(CommonTrader.TraderType.Medal.ToSceneSubTitle());
            }
        }
    }
}
