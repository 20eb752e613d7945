/*
 * Ship selection step: the chosen room appears at the top and a scrolling list of ships sits below
 * it. SetUp binds each item object to shiplist[next] through ReplaceDelegate and loads one item
 * per ship. A null list leaves the panel empty.
 */
using UnityEngine;

public class MultiLobbyShipView : MonoBehaviour {
	
	public const string Group    = "multi_lobby_ship";
	public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Multi/MultiMatching/Prefab/null_multi_match_ship.prefab";
	 
	[SerializeField]
	protected MultiRoomContainer selectRoomContainer;

	[SerializeField]
	protected NGUIScrollPanel scrollPanel;

	public MultiRoomContainer SelectedRoomContainer {
		get { return selectRoomContainer; }
	}

	void OnDestroy() {
		
		UIManager.ClearGroup(Group);
	}

	public static MultiLobbyShipView Initialize(MultiLobbyView view)
	{
		GameObject obj = UIManager.InstantiatePanel(PrefabPath, view.SelectShipTransform, Group);

		MultiLobbyShipView new_view = obj.GetComponent< MultiLobbyShipView >();

		return new_view;
	}

	public void SetUp( SSvMultiSeniki select_seniki, SSvMultiCaptain[] shiplist, System.Action<MultiShipContainer> onClickDelegate )
	{
		// No click action and a hidden player-list button make this room card display only.
		selectRoomContainer.SetUp( select_seniki, null, true );

		scrollPanel.ReplaceDelegate = (prev, next, go) =>
		{
			MultiShipContainer controller = go.GetComponent< MultiShipContainer >();
			
			// Each ship card forwards its click to onClickDelegate with itself as the argument.
			controller.SetUp( shiplist[next], onClickDelegate );
		};
		
		scrollPanel.ClearItem();
		if (shiplist != null) {
			scrollPanel.StartLoad( shiplist.Length );
		}
	}

	public void RefreshScrollPanel()
	{
		scrollPanel.ScrollPanel.Refresh();
	}
}
