using UnityEngine;
using System.Collections;
#if RECORD_ACTION_LOG
using Heaven;
#endif

namespace UnitQuest
{
    public class UnitQuestMain : SingletonBase<UnitQuestMain>
    {
        public const string GroupName = "UnitQuest";

        bool isCompleteConnect = false;

        UnitQuestController controller;
        UnitQuestData datamodel;
        UnitQuestView view;

        protected override void OnSingletonAwake()
        {
            this.isCompleteConnect = false;
            this.StartCoroutine(this.BuildScene());
        }

        protected override void OnSingletonDestroy()
        {
            this.StopAllCoroutines();
            this.isCompleteConnect = false;

            UIManager.ClearGroup(GroupName);
            Launcher.Manager.Clear();
        }

        void SendCompleteConnect()
        {
            this.isCompleteConnect = true;
        }

        void SendMessageBack()
        {
            if (this.controller != null && this.controller.BackKeyLock) {
                return;
            }

        #if RECORD_ACTION_LOG
                ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
        #endif
                BackAction();
        }

        void BackAction()
        {
            if (this.controller != null && this.controller.BackKeyLock) {
                return;
            }

            if (this.view) {
                SystemFunction.DisableEvents(this.view.gameObject);
            }

            SeManager.PlaySE(SECommonDef.BUTTON_OK);
            SceneManager.BackScene();
        }

        IEnumerator BuildScene()
        {
            //インスタンス待ち.
            while( SceneManager.Instance == null ) {
                yield return null;
            }

        #if RECORD_ACTION_LOG
            ToolLog.SetLogAction(LogActionDef.SCENE_UNIT_QUEST);
        #endif

            BgmManager.StartByType(BGMType.BGM_M01);

            // view
            this.view = UnitQuestView.CreateView(GroupName);

            // 通信待ち
            while( !this.isCompleteConnect ) {
                yield return null;
            }

            GameQuestUnitAlbumResponse response = ConnectManager.Response<GameQuestUnitAlbumResponse>();  
            if( response != null ) {
                this.datamodel = new UnitQuestData(response);

                // controller
                this.controller = this.gameObject.AddComponent<UnitQuestController>();
                int unitBaseID = 0;
                Subsecne.RewardData[] rewards = null;
                if (SceneManager.CurrentScene.args != null)
                {
                    object tmp;
                    if (SceneManager.CurrentScene.args.TryGetValue("start_unit_base", out tmp))
                    {
                        unitBaseID = (int)tmp;
                        SceneManager.CurrentScene.args.Remove("start_unit_base");
                    }
                    if (SceneManager.CurrentScene.args.TryGetValue("get_rewards", out tmp))
                    {
                        rewards = (Subsecne.RewardData[])tmp;
                        SceneManager.CurrentScene.args.Remove("get_rewards");
                    }
                }
                this.controller.Setup( view, this.datamodel , BackAction, unitBaseID, rewards);

                #region チュートリアル中表示用
                // チュートリアル(メニューを封印)
                Tutorial.TutorialSealedManager.OpenUnitQuest();

                // ランチャー.
                Launcher.Manager.Setup(null);
                Launcher.Manager.SetDepth( 23 );
                #endregion
            }
        }
    }
}
