/*
 * Shows one popup that lists abilities, one row per string array. Open destroys any window still
 * held in the static field and instantiates the detail prefab under the main panel. It then fills
 * the popup through Initialize, which ends by opening the WindowBase found in Awake. When that
 * window closes, the object is removed through UIManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefeatAbilityDialog : MonoBehaviour
{
	private const string Group = "event_defeat";
	private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/RepulsionEvent/Prefab/panel_re_window_ability_detail.prefab";

	[SerializeField] private UILabel title;
	[SerializeField] private UILabel message;
	[SerializeField] private GameObject container;
	[SerializeField] private Transform grid;
	/// <summary>
	/// Shared by every instance, so Open tracks at most one dialog at a time.
	/// </summary>
	static GameObject window = null;

	WindowBase win;

	public static DefeatAbilityDialog Open(List<string[]> data)
	{
		Close();
		window = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(WinPrefabPath));
		DefeatAbilityDialog ability = window.GetComponent<DefeatAbilityDialog>();
		ability.Initialize(data);
		return ability;
	}

	public static void Close()
	{
		if (window != null) Destroy(window);
		window = null;
	}

	void Awake()
	{
		win = GetComponentInChildren<WindowBase>();
		win.ClosedDelegate = delegate( WindowBase wb ) {
			UIManager.RemoveUIObject( gameObject );
        };
	}
	
    private GameObject AddItem(UIGrid grid)
    {
        GameObject item = (GameObject)Object.Instantiate(container);
        grid.AddChild(item.transform);
		item.transform.localScale = Vector3.one;
		return item;
    }

	private void Initialize(List<string[]> data)
	{
		title.text = Localization.Get("DEFEAT_ABILITY_TITLE");

		// An empty list shows the no-ability message and returns before win.Open, so no rows are
		// built.
		if(data.Count == 0){
			message.text = Localization.Get("DEFEAT_NO_ABILITY");
			message.gameObject.SetActive(true);
			return;
		}
		message.gameObject.SetActive(false);
		
		UIGrid g = grid.GetComponent<UIGrid>();
		for (int i = 0; i < data.Count; i++)
		{
            GameObject go = AddItem(g);
			DefeatAbilityItem item = go.GetComponent<DefeatAbilityItem>();
			item.SetData(data[i]);
		}
		// With exactly one row, a hidden extra item is added so the grid holds two entries.
		if(data.Count < 2){
            AddItem(g).SetActive(false);
		}
		// Refreshed after every row is added, so the scrollbars match the filled grid.
		grid.parent.GetComponent<UIScrollView>().UpdateScrollbars(true);

		win.Open(SECommonDef.NONE, true);
	}

}
