using UnityEngine;
using System;

namespace UnitTrader
{
    public class UnitTitleContainerView : MonoBehaviour
    {
        #region プロパティ
        [SerializeField]
        public UILabel Title;
        [SerializeField]
        public UIEventListener Button;
        [SerializeField]
        public UISprite SprBG;
        [SerializeField]
        public UISprite SprBGActive;
        [SerializeField]
        public UILabel NewCount;
        #endregion

        public void Set(string titleName, bool selected, Action onPush)
        {
            Title.text = titleName;
            Button.onClick = (GameObject go) =>
            {
#if RECORD_ACTION_LOG
                Heaven.ToolLog.SetLogAction(UnitTraderMain.Mode == UnitTrader.TraderMode.Evolve ? (int)Heaven.ActionLogIDs.EVOLUTION_CHANGE_TRADE_TITLE : (int)Heaven.ActionLogIDs.RARE_SKILL_CHANGE_TRADE_TITLE);
#endif
                SeManager.PlaySE(SECommonDef.BUTTON_OK);

                if (onPush != null)
                {
                    onPush();
                }

                this.SetTitleActive(true);
            };
            this.SetTitleActive(selected);
        }


        public void SetTitleActive(bool selected)
        {
            this.SprBG.color = Color.white;
            this.SprBGActive.color = Color.clear;
            if (selected)
            {
                this.SprBG.color = Color.clear;
                this.SprBGActive.color = Color.white;
            }
        }


        public void SetNewCount(int count)
        {
            this.NewCount.text = string.Empty;
            this.NewCount.parent.gameObject.SetActive(false);
            if (0 < count)
            {
                this.NewCount.parent.gameObject.SetActive(true);
                this.NewCount.text = count.ToString();
            }
        }
    }
}
