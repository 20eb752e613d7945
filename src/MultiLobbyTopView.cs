/*
 * Top lobby panel with buttons for automatic matching, room selection and guild matching, plus
 * entry by a typed room ID. SetUp sends three of the buttons straight to the caller's handlers.
 * The input button goes through InputOnClick, so the caller gets the UIInput that holds the typed
 * ID.
 */
using UnityEngine;

public class MultiLobbyTopView : MonoBehaviour {
	public const string Group    = "multi_lobby_top";

	public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Multi/MultiMatching/Prefab/null_multi_match.prefab";
	
	[SerializeField]
	protected UIEventListener autoClickEvent;
	
	[SerializeField]
	protected UIEventListener selectClickEvent;

	[SerializeField]
	protected UIEventListener inputClickEvent;

	[SerializeField]
	protected UIEventListener guildClickEvent;

	[SerializeField]
	protected UIInput roomIDInput;

	[SerializeField]
	protected GameObject guildMask;

	void OnDestroy() {
		
		UIManager.ClearGroup(Group);
	}
	
	public static MultiLobbyTopView Initialize(MultiLobbyView view)
	{
		GameObject obj = UIManager.InstantiatePanel(PrefabPath, view.TopTransform, Group);

		MultiLobbyTopView new_view = obj.GetComponent<MultiLobbyTopView>();
		
		return new_view;
	}

	public void SetUp(UIEventListener.VoidDelegate autoClick, UIEventListener.VoidDelegate selectClick, UIEventListener.VoidDelegate guildClick,System.Action<UIInput> inputClick, UIInput.OnValidate validate, bool belongGuild)
	{
		guildClickEvent.onClick    = guildClick;
		this.inputClick = inputClick;
		autoClickEvent.onClick    = autoClick;
		selectClickEvent.onClick    = selectClick;
		inputClickEvent.onClick = InputOnClick;
		// The caller's validate filters what can be typed into the room ID field.
		roomIDInput.onValidate = validate;

		// The mask is shown only when the player belongs to no guild.
		guildMask.SetActive (!belongGuild);
	}

	private System.Action<UIInput> inputClick;

	private void InputOnClick(GameObject btn)
	{
		// With no handler set, clicking the input button does nothing.
		if (inputClick != null) {
			inputClick (roomIDInput);
		}
	}
}
