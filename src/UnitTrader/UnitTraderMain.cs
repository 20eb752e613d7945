/*
 * Singleton scene root for the unit trader. On awake it starts BuildScene, which waits until
 * SceneManager exists and SendCompleteConnect has set isCompleteConnect. It then reads the lineup
 * response matching the static Mode and builds a UnitTraderDataModel. Next it instantiates the
 * trader panel in the unit_trader UI group and attaches a UnitTraderController given the model and
 * view. Mode must be set before the singleton awakes, because it is read only inside BuildScene.
 */
using System.Collections;
using Heaven;
using UnityEngine;

namespace UnitTrader
{
    public class UnitTraderMain : SingletonBase<UnitTraderMain>
    {
        private const string uiGroup = "unit_trader";

        private const string panelPath = "Assets/Design/MenuUI/MenuFlow/UnitTrader/Prefab/panel_unit_trader.prefab";

        /// <summary>
        /// Static so it is set before the scene exists; UnitListContainerView also reads it to
        /// choose the log action for a tap.
        /// </summary>
        public static TraderMode Mode = TraderMode.Evolve;

        private UnitTraderController controller;

        private bool isCompleteConnect;

        public bool BackLock => false;

        /// <summary>
        /// Started by name so that OnSingletonDestroy can stop it by the same name.
        /// </summary>
        protected override void OnSingletonAwake()
        {
            StartCoroutine("BuildScene");
        }

        protected override void OnSingletonDestroy()
        {
            StopCoroutine("BuildScene");
            controller = null;
            UIManager.ClearGroup("unit_trader");
        }

        private void SendCompleteFadein()
        {
        }

        private void SendCompleteConnect()
        {
            isCompleteConnect = true;
        }

        private void SendCompleteAssetBundle()
        {
        }

        private void SendCompleteFadeout()
        {
        }

        /// <summary>
        /// Back is ignored while a controller exists and reports BackKeyLock; before the controller
        /// is added, back is always allowed.
        /// </summary>
        private void SendMessageBack()
        {
            if (!(controller != null) || !controller.BackKeyLock)
            {
                ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
                BackAction();
            }
        }

        private void BackAction()
        {
            if (!(controller != null) || !controller.BackKeyLock)
            {
                SeManager.PlaySE(SECommonDef.BUTTON_OK);
                SceneManager.BackScene();
            }
        }

        private void OnEnable()
        {
        }

        private IEnumerator BuildScene()
        {
            while (SceneManager.Instance == null)
            {
                yield return null;
            }
            // The response read below comes from ConnectManager, so the model must not be built
            // before the connect step reports completion.
            while (!isCompleteConnect)
            {
                yield return null;
            }
            UnitTraderDataModel dataModel;
            if (Mode == TraderMode.SP)
            {
                ToolLog.SetLogAction(LogActionDef.SCENE_SSCHIP_TRADER);
                GameChipChangeSpecialUnitLineupResponse response = ConnectManager.Response<GameChipChangeSpecialUnitLineupResponse>();
                // SP passes the chip count and 35, Evolve passes the ticket count and 33; these
                // match the item ids the view and cards use for the cost icon.
                dataModel = new UnitTraderDataModel(TraderMode.SP, response.now, response.chip_num, 35);
                dataModel.SetSpUnitData(response.card_list);
            }
            else
            {
                ToolLog.SetLogAction(LogActionDef.SCENE_EVOLVE_TRADER);
                GameTicketAwakeUnitLineupResponse response2 = ConnectManager.Response<GameTicketAwakeUnitLineupResponse>();
                dataModel = new UnitTraderDataModel(TraderMode.Evolve, response2.now, response2.ticket_num, 33);
                dataModel.SetEvolveUnitData(response2.card_list);
                // Only the Evolve path calls the tutorial hook.
                Tutorial.TutorialSealedManager.OpenEvolve();
            }
            UnitTraderView component = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/UnitTrader/Prefab/panel_unit_trader.prefab", "unit_trader").GetComponent<UnitTraderView>();
            controller = base.gameObject.AddComponent<UnitTraderController>();
            controller.Set(dataModel, component);
        }
    }
}
