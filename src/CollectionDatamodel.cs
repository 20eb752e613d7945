/*
 * Builds the collection indexes from the album response and the unit master data. titleDir maps a
 * title to its unit names in first-seen order, and unitDir maps a (title, unit name) pair to card
 * IDs. The constructor also queues the rewards and counts total and collected cards. The queries
 * test card IDs against the collected list, and per-title counts are cached after the first
 * request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollectionDatamodel {
    public class CustomKey {
        /// <summary>
        /// GetCustomKey returns a new instance each time, so unitDir needs this comparer to match
        /// keys by value. Equality checks both fields, while the hash uses only titleID, so units
        /// of one title share a hash but stay distinct keys.
        /// </summary>
        public class EqualityComparer: IEqualityComparer<CustomKey> {
            public bool Equals(CustomKey x, CustomKey y)
            {
                return x.unitName == y.unitName && x.titleID == y.titleID;
            }

            public int GetHashCode(CustomKey x)
            {
                return x.titleID;
            }
        }

        public int titleID;
        public string unitName;

        public CustomKey(int titleID, string unitName)
        {
            this.titleID = titleID;
            this.unitName = unitName;
        }
    }

    /// <summary>
    /// Card IDs at or above this value are left out of the collection.
    /// </summary>
    public const int DISP_MAX_ID = 20000000;

    public List<int> unitBidList = new List<int>();
    public Dictionary<int, List<string>> titleDir = new Dictionary<int, List<string>>();
    public Dictionary<CustomKey, List<int>> unitDir
        = new Dictionary<CustomKey, List<int>>(new CustomKey.EqualityComparer());
    public Tuple<int, int> allCollectedNum = null;


    private Dictionary<int, Tuple<int, int>> titleCollectedNum = new Dictionary<int, Tuple<int,int>>();
    private List<int> collectedCardIdList = null;
    private List<int> titleIDList = new List<int>();
	/// <summary>
	/// Rewards are kept in first-in, first-out order, following the response's reward and prize
	/// order.
	/// </summary>
	public Queue<Tuple<string, SSvPrize>> RewardsStack = new Queue<Tuple<string, SSvPrize>>();

	public CollectionDatamodel(GameUserCardAlbumResponse res)
    {
        this.collectedCardIdList = new List<int>(res.card_ids);

		//報酬処理
		foreach (var reward in res.rewards)
		{
			// A reward with no prize list adds nothing to the queue.
			if (reward.prize == null) continue;

			foreach (var prize in reward.prize)
				RewardsStack.Enqueue(new Tuple<string, SSvPrize>
				(reward.title, prize));
		}

        // Item1 counts collected cards and Item2 counts all listed cards.
        this.allCollectedNum = new Tuple<int, int>(0, 0);
        foreach (var bData in DataContext.unit) {
            // A card is left out when it is hidden from the album, its ID is at or above
            // DISP_MAX_ID, or its title is 0.
            if (bData.album_hidden == (int)OFF.ON) continue;
            if (bData.id >= CollectionDatamodel.DISP_MAX_ID) continue;
            var titleID = bData.title;
            if (titleID == 0) continue;

            if (this.titleDir.ContainsKey(titleID) == false)
            {
                this.titleDir.Add(titleID, new List<string>());
            }
            var unitName = bData.m_name;
            if (this.titleDir[titleID].Contains(unitName) == false)
            {
                this.titleDir[titleID].Add(unitName);
            }

            var key = this.GetCustomKey(titleID, unitName);
            if (this.unitDir.ContainsKey(key) == false)
            {
                this.unitDir.Add(key, new List<int>());
            }
            
            this.unitDir[key].Add(bData.id);
            ++this.allCollectedNum.Item2;
            if (this.IsCollectedCard(bData.id))
            {
                ++this.allCollectedNum.Item1;
            }
        }

        // The tab order is the order in which titleDir enumerates its keys.
        foreach(var kv in this.titleDir)
        {
            this.titleIDList.Add(kv.Key);
        }
    }

	public List<int> GetTitleIDList {
        get { return this.titleIDList; }
    }

    public bool IsCollectedCard(int bid)
    {
        // A linear search of the collected ID list.
        return this.collectedCardIdList.Contains(bid);
    }

    /// <summary>
    /// A unit that is not in unitDir counts as incomplete; otherwise every one of its cards must be
    /// collected.
    /// </summary>
    public bool IsCompleteUnit(int titleID, string unitName) {
        var key = this.GetCustomKey(titleID, unitName);
        if (this.unitDir.ContainsKey(key) == false) return false;
        foreach (var id in this.unitDir[key])
        {
            if (IsCollectedCard(id) == false) return false;
        }

        return true;
    }

    /// <summary>
    /// A title's name is shown once any of its units has at least one collected card.
    /// </summary>
    public bool DisplayTitleName(int titleID)
    {
        if (this.titleDir.ContainsKey(titleID) == false) return false;
        foreach(var unitName in this.titleDir[titleID])
        {
            if (this.DisplayUnitName(titleID, unitName)) return true;
        }
        return false;
    }

    public bool DisplayUnitName(int titleID, string unitName)
    {
        var key = this.GetCustomKey(titleID, unitName);
        if (this.unitDir.ContainsKey(key) == false) return false;
        foreach(var unitID in this.unitDir[key])
        {
            if (this.IsCollectedCard(unitID)) return true;
        }

        return false;
    }


    public CustomKey GetCustomKey(int titleID, string unitName) {
        return new CustomKey(titleID, unitName);
    }

    /// <summary>
    /// The result is cached per title. The titleID must exist in titleDir, or the dictionary
    /// indexer throws.
    /// </summary>
    public Tuple<int, int> GetCollectedNum(int titleID) {
        if (this.titleCollectedNum.ContainsKey(titleID)) {
            return this.titleCollectedNum[titleID];
        }

        var num = new Tuple<int, int>(0, 0);
        foreach (var unitName in titleDir[titleID]) {
            foreach (var bid in this.unitDir[GetCustomKey(titleID, unitName)]) {
                ++num.Item2;
                if (IsCollectedCard(bid)) ++num.Item1;
            }
        }
        this.titleCollectedNum.Add(titleID, num);

        return num;
    }
}
