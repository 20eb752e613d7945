/*
 * Final entry panel that shows the chosen room and ship and wires the OK button to the caller's
 * handler. Initialize instantiates the prefab under the lobby view's entry transform in Group.
 * SetUp fills both cards and the warning text. OnDestroy clears the group.
 */
using UnityEngine;

public class MultiLobbyEntryView : MonoBehaviour {
	
	public const string Group    = "multi_lobby_entry";
	public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Multi/MultiMatching/Prefab/null_multi_match_entry.prefab";
	
	[SerializeField]
	protected MultiRoomContainer selectRoomContainer;
	
	[SerializeField]
	protected MultiShipContainer selectShipContainer;
	
	[SerializeField]
	protected UIEventListener okEventListener;
	
	[SerializeField]
	protected UILabel escape_wraning;
	
	public MultiRoomContainer SelectedRoomContainer {
		get { return selectRoomContainer; }
	}
	
	public MultiShipContainer SelectedShipContainer {
		get { return selectShipContainer; }
	}
	
	void OnDestroy() {
		
		UIManager.ClearGroup(Group);
	}
	
	public static MultiLobbyEntryView Initialize(MultiLobbyView view)
	{
		GameObject obj = UIManager.InstantiatePanel(PrefabPath, view.SelectEntryTransform, Group);
		
		MultiLobbyEntryView new_view = obj.GetComponent< MultiLobbyEntryView>();
		
		return new_view;
	}

	public void SetUp( SSvMultiSeniki seniki, SSvMultiCaptain ship, UIEventListener.VoidDelegate onClickDelegate )
	{
		// Passing no click action makes the room card non-clickable, and true hides its
		// player-list button, so the card is display only.
		selectRoomContainer.SetUp( seniki, null, true );
		selectShipContainer.SetUp( ship );

		okEventListener.onClick = onClickDelegate;

		// The localized message gets the room's r_cnt as its only format value.
		escape_wraning.text = string.Format(Localization.Get ("MULTI_LOBBY_ESCAPE_MESSAGE"), seniki.r_cnt.ToString());
	}


	
}
