/*
 * Thin wrapper around a scroll panel. LoadItem installs the caller's replace and loaded delegates,
 * clears the panel and starts loading listCount rows focused at forcus, then calls Press(true) on
 * the panel's UIScrollView. If no panel is assigned, LoadItem does nothing.
 */
using UnityEngine;
using System;

public class PilotChipsView : MonoBehaviour
{
    [SerializeField]
    private NGUIScrollPanel panel = null;

    public NGUIScrollPanel Panel { get { return this.panel; } }

    public UIGrid GetGrid
    {
        get
        {
            return this.panel.Grid;
        }
    }

	/// <summary>
	/// ITEMの読み込み
	/// </summary>
    public void LoadItem(int listCount, int forcus, Action<int, int, GameObject> ReplaceDelegate, Action onLoaded = null)
    {
        if (this.panel != null)
        {
            // The delegates are set before StartLoad so rows bound during loading use them.
            this.panel.onLoadedItem = onLoaded;

            this.panel.ReplaceDelegate = ReplaceDelegate;

            panel.ClearItem();
            panel.StartLoad(listCount, forcus);

            // Called only after StartLoad.
            this.panel.ScrollPanel.GetComponent<UIScrollView>().Press(true);
        }
    }
    /// <summary>
    /// Itemのクリア
    /// </summary>
    public void ClearAllItem()
    {
        panel.ClearItem();
    }
}
