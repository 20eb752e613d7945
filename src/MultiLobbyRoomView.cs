/*
 * Scrollable list of rooms for the player to pick from. SetUp installs a ReplaceDelegate that
 * binds an item object to list[next] when the panel asks for it. It then clears the panel and
 * loads one item per room.
 */
using UnityEngine;

public class MultiLobbyRoomView : MonoBehaviour {
	
	public const string Group    = "multi_lobby_room";
	public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Multi/MultiMatching/Prefab/null_multi_match_area.prefab";
	 
	[SerializeField]
	protected NGUIScrollPanel scrollPanel;

	void OnDestroy() {
		
		UIManager.ClearGroup(Group);
	}

	public static MultiLobbyRoomView Initialize(MultiLobbyView view)
	{
		GameObject obj = UIManager.InstantiatePanel(PrefabPath, view.SelectRoomTransform, Group);

		MultiLobbyRoomView new_view = obj.GetComponent< MultiLobbyRoomView >();

		return new_view;
	}

	public void SetUp( SSvMultiSeniki[] list, System.Action<MultiRoomContainer> onClickDelegate )
	{
		scrollPanel.ReplaceDelegate = (prev, next, go) =>
		{
			MultiRoomContainer controller = go.GetComponent< MultiRoomContainer >();

			// While a player-list window opened from an item is up, this whole view is hidden; it
			// is shown again when that window closes.
			controller.SetUp( list[next], onClickDelegate, false, 
			                 () => { gameObject.SetActive( false );},
			                 () => { gameObject.SetActive( true );}
			                 );
		};

		scrollPanel.ClearItem();
		// A null list leaves the panel empty instead of loading items.
		if (list != null) {
			scrollPanel.StartLoad( list.Length );
		}
	}

	public void RefreshScrollPanel()
	{
		scrollPanel.ScrollPanel.Refresh();
	}
}
