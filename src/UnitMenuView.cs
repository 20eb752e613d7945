/*
 * The unit menu panel. Awake hides the three new marks. Start builds the menu bar with closeAction
 * and slides the window in. It also resets the card list memo state and gives each of the eight
 * buttons a handler. Each handler logs its own action ID and returns to its target scene; the
 * reinforcement and sell handlers also pass the matching campaign entry under the key "campaign".
 * SetCampaign stores the server's campaign list and shows a banner name for each of the synthesis,
 * reinforcement and sell groups. On destroy, the UnitCardList scene is removed if it exists.
 */
using System;
using UnityEngine;
using Heaven;

public class UnitMenuView : ObjectGroupTransformerBaseView
{
    /// <summary>
    /// Must be set before Start runs, because Start hands it to the menu bar as its close handler.
    /// </summary>
    public Action closeAction;

    [SerializeField]
    private Transform topMenuParent;

    [SerializeField]
    private Transform bottomMenuParent;

    [SerializeField]
    private GameObject rootCampaignEnforce;

    [SerializeField]
    private UILabel txtCampaignEnforce;

    [SerializeField]
    private GameObject rootCampaignSyn;

    [SerializeField]
    private UILabel txtCampaignSyn;

    [SerializeField]
    private GameObject rootCampaignSell;

    [SerializeField]
    private UILabel txtCampaignSell;

    [SerializeField]
    private GameObject chipNewMark;

    [SerializeField]
    private GameObject evolveNewMark;

    [SerializeField]
    private GameObject collectionNewMark;

    // ボタンたち
    public UIEventListener prepareBtn, synBtn, evolveBtn, enforceBtn, sellBtn, possessionListBtn, chipBtn, collection;
    /// <summary>
    /// Stored by SetCampaign and read only when the reinforcement or sell button is clicked. A
    /// click before SetCampaign has run passes a null campaign.
    /// </summary>
    private SSvCampaignList[] campaignList;

    private void Awake()
    {
        // Hidden at start so a mark appears only when the server flags turn it on through
        // ChipChanged, EvolveChanged or CollectionNew.
        chipNewMark.SetActive(false);
        evolveNewMark.SetActive(false);
        collectionNewMark.SetActive(false);
    }

    private void Start()
    {
        // メニューバーの構築
        MenuBarManager.CreateMenuBar(topMenuParent, bottomMenuParent, Localization.Get("UNIT_TITLE"), Localization.Get("TOP_BAR_SUB_MESSAGE_MENU"), closeAction, null, 28);
        MoveWindowIn();

        // Reset every time the menu opens, so the card list starts in the no-memo state.
        UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.NO_MEMO;

        // 編成
        prepareBtn.onClick = delegate(GameObject go)
        {
            Heaven.ToolLog.SetLogAction(ActionLog.ID.TOP_UNIT_MENU1);
            SceneManager.ReturnToScene(SceneManager.SceneList.UserPartyWindow, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        };

        // 合成
        synBtn.onClick = delegate(GameObject go)
        {
            Heaven.ToolLog.SetLogAction(ActionLog.ID.TOP_UNIT_MENU2);
            SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        };

        // 進化
        evolveBtn.onClick = delegate(GameObject go)
        {
            Heaven.ToolLog.SetLogAction(ActionLog.ID.TOP_UNIT_MENU3);
            SceneManager.ReturnToScene(SceneManager.SceneList.EvolveMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        };

        // 強化
        enforceBtn.onClick = delegate(GameObject go)
        {
            Heaven.ToolLog.SetLogAction(ActionLog.ID.TOP_UNIT_MENU4);
            // Array.Find returns the first entry of this type, or null if there is none. The
            // result is passed to the next scene as the "campaign" parameter, and it may be null.
            var campaign = campaignList == null
                ? null
                : Array.Find(campaignList, t => t.ctype == (int)Consts.CampaignType.郷田祭り); // 保留しておく
            SceneManager.ReturnToScene(SceneManager.SceneList.UnitReinforcement, SceneManager.Type.Object, true, 0.3f, 
                true, true, false, true, 
                new System.Collections.Generic.KeyValuePair<string, object>("campaign", campaign));
        };

        // 売却
        sellBtn.onClick = delegate(GameObject go)
        {
            Heaven.ToolLog.SetLogAction(ActionLog.ID.TOP_UNIT_MENU5);
            // Same lookup as the reinforcement button, but for the campaign type used by the sell
            // scene.
            var campaign = campaignList == null
                ? null
                : Array.Find(campaignList, t => t.ctype == (int)Consts.CampaignType.超祭り); // 保留しておく
            SceneManager.ReturnToScene(SceneManager.SceneList.Sell, SceneManager.Type.Object, true, 0.3f,
                true, true, false, true,
                new System.Collections.Generic.KeyValuePair<string, object>("campaign", campaign));
        };
                 
        // 所持リスト
        possessionListBtn.onClick = delegate(GameObject go){
            Heaven.ToolLog.SetLogAction(ActionLog.ID.TOP_UNIT_MENU6);
            SceneManager.ReturnToScene(SceneManager.SceneList.Belongings, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        };
                
        // チップ交換
        chipBtn.onClick = delegate(GameObject go){
            Heaven.ToolLog.SetLogAction(ActionLog.ID.TOP_UNIT_MENU7);
            SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        };

        // cardCollections
        collection.onClick = delegate(GameObject go){
            Heaven.ToolLog.SetLogAction(ActionLog.ID.TOP_UNIT_MENU8);
            SceneManager.ReturnToScene(SceneManager.SceneList.CardCollections, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        };
    }

    protected override void _Destroy()
    {
		// The check is needed so RemoveScene is only called for a scene that is present.
		if (SceneManager.IsExistScene(SceneManager.SceneList.UnitCardList))
		{
			SceneManager.RemoveScene(SceneManager.SceneList.UnitCardList);
		}        
    }

    public void SetCampaign(SSvCampaignList[] campaignList)
    {
        // Kept for the later button lookups. Note that the banners below take the last match of
        // each group, while those lookups take the first match.
        this.campaignList = campaignList;
        string campaignEnforce = null, campaignSyn = null, campaignSell = null;
        if (campaignList != null)
        {
            foreach (var campaign in campaignList)
            {
                // Two campaign types share the synthesis banner. If the list holds several entries
                // of one group, the later entry's name overwrites the earlier one.
                if (
                    campaign.ctype == (int)Consts.CampaignType.総選挙 ||
                    campaign.ctype == (int)Consts.CampaignType.アムロ祭り
                    )
                {
                    campaignSyn = campaign.name;
                }
                else if (campaign.ctype == (int)Consts.CampaignType.郷田祭り)
                {
                    campaignEnforce = campaign.name;
                }
                else if (campaign.ctype == (int)Consts.CampaignType.超祭り)
                {
                    campaignSell = campaign.name;
                }
            }
        }

        // A null list, or a list with no matching types, leaves all three names null, so all three
        // banners are hidden.
        SetCampaignEnforce(campaignEnforce);
        SetCampaignSyn(campaignSyn);
        SetCampaignSell(campaignSell);
    }

    public void ChipChanged(bool flag)
    {
        chipNewMark.SetActive(flag);
    }

    public void EvolveChanged(bool flag)
    {
        evolveNewMark.SetActive(flag);
    }

    public void CollectionNew(bool flag)
    {
        collectionNewMark.SetActive(flag);
    }

    private void SetCampaignEnforce(string str)
    {
        // The banner shows only for a non-empty name. The label is still set, to null or empty,
        // when it is hidden.
        rootCampaignEnforce.SetActive(!string.IsNullOrEmpty(str));
        txtCampaignEnforce.text = str;
    }

    private void SetCampaignSyn(string str)
    {
        rootCampaignSyn.SetActive(!string.IsNullOrEmpty(str));
        txtCampaignSyn.text = str;
    }

    private void SetCampaignSell(string str)
    {
        rootCampaignSell.SetActive(!string.IsNullOrEmpty(str));
        txtCampaignSell.text = str;
    }
}
