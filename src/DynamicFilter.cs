/*
 * A filter section filled at run time: AddItem creates each item under the grid, then SetUp labels
 * the section, repositions the grid once it settles and derives the height from the item count.
 */
using UnityEngine;
using System;
using System.Collections;

class DynamicFilter : Filter
{
    [SerializeField]
    UILabel categoryLabel;
    [SerializeField]
    UIGrid itemGrid;
    [SerializeField]
    GameObject itemPrefab;
    [SerializeField]
    int itemSize = 40;
    [SerializeField]
    int otherSize = 80;

    public void SetUp(string categoryLabelKey)
    {
        this.categoryLabel.text = categoryLabelKey;
        StartCoroutine(ResetGrid());
        // Decimal division lets Ceiling round up the pairs, so 5 items give 80 + 3 × 40 = 200 with
        // the default sizes; call SetUp only after every AddItem.
        this.height = (otherSize + (int)Math.Ceiling(this.itemList.Count / (decimal)2) * itemSize);
    }

    public void AddItem(string labelKey, string value)
    {
        GameObject b = Instantiate<GameObject>(this.itemPrefab, this.itemGrid.transform);
        this.itemList.Add(new Item(b, value, this.type, labelKey));
    }

    IEnumerator ResetGrid()
    {
        yield return new WaitWhile(() => RepositionNow());
        this.itemGrid.Reposition();
    }

    public bool RepositionNow()
    {
        return this.itemGrid.repositionNow;
    }
}
