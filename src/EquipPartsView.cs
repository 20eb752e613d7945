/*
 * Thin wrapper over an NGUIScrollPanel. LoadItem sets the loaded callback and the row delegate
 * before clearing and starting the load, so rows built by StartLoad already use the new delegate.
 * forcus is passed to StartLoad unchanged.
 */
using UnityEngine;

public class EquipPartsView : MonoBehaviour
{
    [SerializeField]
    private NGUIScrollPanel panel;

    public NGUIScrollPanel Panel
    {
        get
        {
            return panel;
        }
    }
    public UIGrid GetGrid
    {
        get
        {
            return panel.Grid;
        }
    }

    public void LoadItem(int listCount, int forcus, System.Action<int, int, GameObject> ReplaceDelegate, System.Action onLoaded = null)
    {
        panel.onLoadedItem = onLoaded;
        panel.ReplaceDelegate = ReplaceDelegate;
        panel.ClearItem();
        panel.StartLoad(listCount, forcus);
    }
	
	/// <summary>
	/// ビューのアイテムを停止させたい時に呼ぶ
	/// </summary>
	public void ClearAllItem()
	{
		panel.ClearItem();
	}
}
