/*
 * One entry of a sort list that shows a localized label and keeps its SortInfo and index.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIDragScrollView))]
public class SortItem : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances: each label key is localized once, and that first result is reused
    /// for the life of the process.
    /// </summary>
    static Dictionary<string, string> localizeCache = new Dictionary<string, string>();

    [SerializeField]
    UILabel label;

    int index;
    UnitSortWin.SortInfo sortInfo;

    public string Label
    {
        get { return this.label.text; }
    }

    public int Index
    {
        get { return this.index; }
    }

    public UnitSortWin.SortInfo SortInfo
    {
        get { return this.sortInfo; }
    }

    public void SetUp(UnitSortWin.SortInfo target, int setIndex, UIScrollView parent)
    {
        if (!localizeCache.ContainsKey(target.labelKey))
        {
            localizeCache.Add(target.labelKey, Localization.Get(target.labelKey));
        }
        this.sortInfo = target;
        this.label.text = localizeCache[this.sortInfo.labelKey];
        this.index = setIndex;
        // Binds dragging to the parent list so that dragging the item scrolls it; RequireComponent
        // makes sure the component exists.
        this.GetComponent<UIDragScrollView>().scrollView = parent;
    }
}
