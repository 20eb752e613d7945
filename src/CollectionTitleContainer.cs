/*
 * One tab in the title scroll list. Setup stores the ID and the callback, then sets the label and
 * the highlight sprite. A click highlights the tab and hands its ID and itself to the callback, so
 * the controller can un-highlight the previous tab.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


/// <summary>
/// タブとなるシリーズ単位の情報表示コンテナ
/// </summary>
public class CollectionTitleContainer : MonoBehaviour {
    public Action<int, CollectionTitleContainer> selectEventAction = null;

    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UIEventListener selectEvent;
    [SerializeField]
    private UISprite bgSpr;

    private bool showTitleLogo = false;
    public bool ShowTitleLogo { get { return this.showTitleLogo; } }

    /// <summary>
    /// Maps the selected state to a sprite name: true for highlighted, false for normal.
    /// </summary>
    public readonly Dictionary<bool, string> selectSprInfo = new Dictionary<bool, string>() { { true, "collection_btn_02"}, { false, "collection_btn_01"} };

    private int titleID = 0;

    public void Setup(int titleID, bool isSelected, Action<int, CollectionTitleContainer> selectEventAction, bool showTitleID) {
        this.titleID = titleID;
        this.selectEventAction = selectEventAction;
        this.showTitleLogo = showTitleID;

        // Positive IDs show the real name or the hidden label, and -1 shows the "all" label. Any
        // other ID leaves the label text unchanged.
        if (this.titleID > 0) {
            if (showTitleID)
            {
				SSvMessageTitleBaseData metb = DataContext.GetTitleBaseData(titleID);
                title.text = metb.title;
            }
            else
            {
                title.text = Localization.Get("CARD_COLLECTION_HIDE");
            }
        }
        else if (this.titleID == -1) {
            this.title.text = Localization.Get("CARD_COLLECTION_TITLE_ALL");
        }

        bgSpr.spriteName = selectSprInfo[isSelected];

        // Reassigned on every Setup, since the container is reused for other titles.
        selectEvent.onClick = this.OnClick;
    }

    public void SelectBgOff() {
        bgSpr.spriteName = selectSprInfo[false];
    }

    private void OnClick(GameObject obj) {
        if (selectEventAction != null) {
            Heaven.ToolLog.SetLogAction((int)Heaven.ToolLog.ACTION_ID.CARD_COLLECTION_TITLE_CLICK);
            // The tab is highlighted even when the controller ignores a click on the title already
            // shown.
            bgSpr.spriteName = selectSprInfo[true];
            this.selectEventAction.Invoke(this.titleID, this);
        }
    }
}
