/*
 * Drives the card collection screen. Setup binds the title tab panel, shows the overall counts and
 * selects the first title. SelectTitleEvent rebuilds contList as a flat row list: each unit gets a
 * name row followed by icon rows of up to five card IDs, where uncollected cards are -1. It then
 * reloads the unit pool panel from that list. Reward popups wait until both the tutorial callback
 * and the title panel load have set their flags, and each popup's close callback shows the next
 * one.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CollectionController : MonoBehaviour {
    public enum ContainerType {
        UNIT_NAME,
        UNIT_ICON,
    }

    /// <summary>
    /// One row of the unit pool list. The name constructor serves UNIT_NAME rows and the ID
    /// constructor serves UNIT_ICON rows; the fields the chosen constructor does not set keep their
    /// default values.
    /// </summary>
    public class ContInfo {
        public ContainerType cType;
        public string unitName;
        public int[] bidList;
        public bool isComplete;

        public ContInfo(ContainerType cType, string unitName, bool isComplete) {
            this.cType = cType;
            this.unitName = unitName;
            this.isComplete = isComplete;
        }

        public ContInfo(ContainerType cType, int[] bidList) {
            this.cType = cType;
            this.bidList = bidList;
        }
    }

    /// <summary>
    /// Maximum number of card icons in one UNIT_ICON row.
    /// </summary>
    public const int UNIT_POOL_ITEM_MAX_INDEX = 5;

    private CollectionView view = null;
    private CollectionDatamodel datamodel = null;
    private int selectedTitleID = 0;
    private CollectionTitleContainer selectedTitleCon = null;
    private List<ContInfo> contList = new List<ContInfo>();
    private bool flgLoadItem = false;
    private bool flgTutorialEnd = false;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnDestroy()
    {

    }

    public void Setup(CollectionDatamodel datamodel, CollectionView view)
    {
        // This callback and the panel's onLoadedItem can arrive in either order; each sets its own
        // flag and calls ShowRewardItems, so popups start only after the second one arrives.
        Tutorial.TutorialSealedManager.OpenCardCollection(() => {
            this.flgTutorialEnd = true;
            ShowRewardItems();
        });

        this.view = view;
        this.datamodel = datamodel;

        view.MoveWindowIn(true);
		
		
        view.TitleScrollPanel.ReplaceDelegate = (int prev, int next, GameObject titleConObj) => {
            var tCon = titleConObj.GetComponent<CollectionTitleContainer>();
            // The first container bound becomes the current selection, so that a later click has a
            // previous container to un-highlight.
            if (this.selectedTitleCon == null) this.selectedTitleCon = tCon;
            var titleID = datamodel.GetTitleIDList[next];
            // A container is drawn highlighted when its ID equals selectedTitleID.
            // DisplayTitleName decides whether the real title name is shown.
            tCon.Setup(titleID, this.selectedTitleID == titleID, this.SelectTitleEvent, datamodel.DisplayTitleName(titleID));
        };
		view.TitleScrollPanel.onLoadedItem = () => {
			this.flgLoadItem = true;
			this.ShowRewardItems();
		};
        view.TitleScrollPanel.ClearItem();
        view.TitleScrollPanel.StartLoad(datamodel.GetTitleIDList.Count);

        view.SetupAllNumInfo(datamodel.allCollectedNum);

        // Throws if there are no titles. The ID is cleared first, so the first title is
        // always shown.
        this.selectedTitleID = int.MinValue;
        SelectTitleEvent(datamodel.GetTitleIDList[0]);
    }

    void SelectTitleEvent(int titleID, CollectionTitleContainer tCon = null)
    {
        // Selecting the title that is already shown does nothing.
        if (this.selectedTitleID == titleID) return;

        this.contList.Clear();

        view.Setup(datamodel.GetCollectedNum(titleID));
        
        this.selectedTitleID = titleID;

        // A non-null tCon comes from a tab click: the old tab is un-highlighted and the clicked
        // tab's flag picks the logo. On the first call from Setup the logo is picked from
        // DisplayTitleName instead.
        if (tCon != null)
        {
            this.selectedTitleCon.SelectBgOff();
            this.selectedTitleCon = tCon;
            if (tCon.ShowTitleLogo)
            {
                // The logo name is the zero-padded ID: title 7 gives "007", and an ID of zero or
                // less gives "all".
                view.SetLogo((titleID > 0) ? titleID.ToString("D3") : "all");
            }
            else
            {
                view.LogoClear();
            }
        }
        else
        {
            if(datamodel.DisplayTitleName(titleID))
            {
                view.SetLogo((titleID > 0) ? titleID.ToString("D3") : "all");
            }
            else
            {
                view.LogoClear();
            }
        }

		var unitNameList = datamodel.titleDir[titleID];
        foreach (var unitName in unitNameList) {
            var tmpName = unitName;
            if (!datamodel.DisplayUnitName(titleID, tmpName))
            {
                // A unit with no collected card shows the hidden label, but its completion is
                // still checked under its real name.
                tmpName = Localization.Get("CARD_COLLECTION_HIDE");
            }
            this.contList.Add(new ContInfo(ContainerType.UNIT_NAME, tmpName,  datamodel.IsCompleteUnit(titleID, unitName)));
            var customKey = datamodel.GetCustomKey(titleID, unitName);
            // Rows are rounded up: 12 cards give 12 / 5 = 2 plus a remainder of 2, so 3 rows
            // holding 5, 5 and 2 IDs.
            var indexMax = datamodel.unitDir[customKey].Count / UNIT_POOL_ITEM_MAX_INDEX;
            if (datamodel.unitDir[customKey].Count % UNIT_POOL_ITEM_MAX_INDEX > 0) indexMax++;
            var bidList = new List<int>[indexMax];
            var index = 0;
            foreach(var bid in datamodel.unitDir[customKey])
            {
                var listIndex = index++ / UNIT_POOL_ITEM_MAX_INDEX;
                if (bidList[listIndex] == null) bidList[listIndex] = new List<int>();
                if (datamodel.IsCollectedCard(bid)) {
                    bidList[listIndex].Add(bid);
                }
                else {
                    // -1 marks an uncollected card; CollectionUnitPoolContainer draws a hidden
                    // icon for it.
                    bidList[listIndex].Add(-1);
                }
            }

            foreach(var list in bidList)
            {
                this.contList.Add(new ContInfo(ContainerType.UNIT_ICON, list.ToArray()));
            }
        }
        // The delegate is reinstalled on each selection and reads contList when a row is bound, so
        // it always shows the current title's rows.
        view.UnitPoolScrollPanel.ReplaceDelegate = (int prev, int next, GameObject poolObj) => {
            var pCon = poolObj.GetComponent<CollectionUnitPoolContainer>();
            pCon.Setup(this.contList[next]);
        };
        view.UnitPoolScrollPanel.ClearItem();
        view.UnitPoolScrollPanel.StartLoad(contList.Count);
    }

    private void ShowRewardItems()
    {
        // Both flags must be set; otherwise the other event's call will start the popups later.
        if (!flgLoadItem || !flgTutorialEnd) return;
        if (datamodel.RewardsStack.Count == 0) return;

        var item1st = datamodel.RewardsStack.Dequeue();
		// Passing ShowRewardItems as the close callback shows the queued rewards one after another
		// until the queue is empty.
		GetRewardWin.OpenWin(item1st.Item2.p_type, item1st.Item2.p_id, item1st.Item2.p_num, Localization.Get("CARD_COLLECTION_REWARD_TITLE"), Localization.Get("CARD_COLLECTION_RWARD_MESSAGE"), Localization.Get("CARD_COLLECTION_REWARD_BUTTON"), ShowRewardItems, item1st.Item1);
	}
}
