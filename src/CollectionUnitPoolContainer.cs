/*
 * Draws one ContInfo row. A name row shows the label and the complete marker. An icon row rebuilds
 * its grid on each bind, adding a hidden icon for -1 and a unit icon for any other ID, and
 * clicking a unit icon opens its detail.
 */
using UnityEngine;

public class CollectionUnitPoolContainer : MonoBehaviour {
    public const string IconGroup = "collection_unit";

    [SerializeField]
    private UILabel unitName = null;
    [SerializeField]
    private GameObject unitIcon = null;
    [SerializeField]
    private GameObject hiddenIcon = null;
    [SerializeField]
    private UIGrid grid = null;
    [SerializeField]
    private GameObject completeObj = null;

    private void Awake()
    {
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnDestroy() {
    }

    public void Setup(CollectionController.ContInfo info) {
        this.grid.gameObject.SetActive(info.cType == CollectionController.ContainerType.UNIT_ICON);
        this.unitName.gameObject.SetActive(info.cType == CollectionController.ContainerType.UNIT_NAME);
        // The marker is reset on every bind because rows are reused; only name rows turn it back
        // on.
        this.completeObj.SetActive(false);

        if (info.cType == CollectionController.ContainerType.UNIT_NAME) {
            this.unitName.text = info.unitName;
            this.completeObj.SetActive(info.isComplete);
        }
        else if (info.cType == CollectionController.ContainerType.UNIT_ICON) {
            var childList = this.grid.GetChildList();
            foreach(var child in childList)
            {
                // The old icons are destroyed immediately so they are gone before the new ones are
                // added and Reposition lays out the grid.
                GameObject.DestroyImmediate(child.gameObject);
            }

            foreach (var bid in info.bidList) {
                if(bid == -1)
                {
                    UIManager.InstantiateObj(this.hiddenIcon, this.grid.transform, IconGroup, PanelType.Main);
                }
                else
                {
                    var data = DataContext.GetUnitBaseData(bid);
                    // If there is no unit data, the omega flag is false.
                    var existOmegaSkl = data != null && data.skl_f_omega != 0;
                    var iconCtr = UIManager.InstantiateObj(this.unitIcon, this.grid.transform, IconGroup, PanelType.Main).GetComponent<IconBaseManager>();
                    bool isCross = StructDefExtentions.HasCrossOmegaFinisher(data);
                    // ShowDetail is passed as the icon's click callback.
                    iconCtr.Setup(0, bid, -1, 0, -1, -1, ShowDetail, 0, true, false, null, false, true, true, true, existOmegaSkl, isCross, false);
                    iconCtr.DisableTxtSort();
                }
            }

            // Lays out the icons just created.
            this.grid.Reposition();
        }
    }

    void ShowDetail(SSvCard card, IconBaseManager icon) {
        Heaven.ToolLog.SetLogAction((int)Heaven.ToolLog.ACTION_ID.CARD_COLLECTION_UNIT_CLICK);
        icon.OpenMaxDetail();
    }
}
