/*
 * View for the card collection screen. It exposes the title and unit pool scroll panels, shows
 * collected/total counts for the selected title and for all titles, and loads or clears the title
 * logo. Start builds the menu bar with closeAction as its back action.
 */
using UnityEngine;
using System;


/// <summary>
/// カード図鑑
/// </summary>
public class CollectionView : ObjectGroupTransformerBaseView {
    public Action closeAction = null;

    [SerializeField]
    private Transform topMenuParent = null;
    [SerializeField]
    private Transform bottomMenuParent = null;
    [SerializeField]
    private UILabel numInfo = null;
    [SerializeField]
    private UILabel numInfoAll = null;
    [SerializeField]
    private UITexture logo = null;

    [SerializeField]
    private NGUIScrollPanel titleScrollPanel = null;
    [SerializeField]
    private NGUIScrollPanel unitPoolScrollPanel = null;

    public NGUIScrollPanel TitleScrollPanel { get { return this.titleScrollPanel; } }
    public NGUIScrollPanel UnitPoolScrollPanel { get { return this.unitPoolScrollPanel; } }

    private void Awake()
    {

    }

    // Use this for initialization
    void Start () {
        MenuBarManager.CreateMenuBar(this.topMenuParent, this.bottomMenuParent,
                                     Localization.Get("CARD_COLLECTION_TITLE"),
                                     Localization.Get("CARD_COLLECTION_TITLE_MESSAGE"),
                                     backDlg: this.closeAction,
                                     helpType: 60);
    }
	

	// Update is called once per frame
	void Update () {
	
	}

    override protected void _Destroy() {
		// "collection_unit" matches CollectionUnitPoolContainer.IconGroup, so destroying the view
		// clears the icons the rows created.
		UIManager.ClearGroup("collection_unit");
    }

    public void Setup(Tuple<int, int> num) {
        // The format receives the collected count first and the total second.
        this.numInfo.text = string.Format(Localization.Get("CARD_COLLECTION_NUM_INFO"), num.Item1, num.Item2);
    }
    public void SetupAllNumInfo(Tuple<int, int> num) {
        this.numInfoAll.text = string.Format(Localization.Get("CARD_COLLECTION_NUM_INFO_ALL"), num.Item1, num.Item2);
    }

    public void SetLogo(string logoName) {
        TextureLoader.SetBasename(this.logo, TextureUtil.Path.COLLECTION_LOGO, logoName);
    }

    public void LogoClear() {
        // Setting the texture to null leaves the logo empty.
        this.logo.mainTexture = null;
    }
}
