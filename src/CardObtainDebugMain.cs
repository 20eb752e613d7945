/*
 * Debug screen drawn with IMGUI that plays the card-obtain animation for a typed unit base id.
 * Back either clears the animation panel or leaves the scene.
 */
using UnityEngine;

public class CardObtainDebugMain : MonoBehaviour {

	private GUIStyle guiStyle = null;

	private GUIStyleState guiStyleState = null;

	private string InputBaseId = string.Empty;

	private bool backFlag = false;

	private void Awake () {

	}

	private void Start () {

		guiStyle = new GUIStyle();
		guiStyle.fontSize = 15;
		guiStyle.fontStyle = FontStyle.Bold;
		guiStyleState = new GUIStyleState();
		guiStyleState.textColor = Color.white;
		guiStyle.normal = guiStyleState;


	}
	
	private void Update () {
	

	}

	private void OnDestroy()
	{
	}	

	private void OnGUI()
	{

		// Back works in two steps. While an animation panel is up it clears only the "card_obtain"
		// group, and otherwise it returns to the previous scene.
		if (GUI.Button(new Rect (Screen.width - 150,0,150,50), "Back")) {
			SendMessageBack();
		}
		GUI.Label (new Rect (0,50,200,25), "Please Input Unit Base ID \nDefault ID is 15500034", guiStyle);

		InputBaseId = GUI.TextField(new Rect(0, 100, 200, 25), InputBaseId, 50);

		if (GUI.Button(new Rect(0, 150, 200, 50), "Start")) {
			if (string.IsNullOrEmpty(InputBaseId)) {
				// An empty field falls back to the id shown in the label above.
				CardObtainView.CallCardObtainAnimationPanel(15500034, null,
                                                    delegate{ backFlag = false; });
			} else {
				CardObtainView.CallCardObtainAnimationPanel(int.Parse(InputBaseId), null,
				                                            delegate{ backFlag = false; });
			}
			// The flag is set after the call, and the completion delegate passed in above clears
			// it again.
			backFlag = true;
    	}
	}

	private void SendMessageBack()
	{
		if (backFlag) {
			backFlag = false;
			UIManager.ClearGroup("card_obtain");
		} else {
			SceneManager.BackScene();
		}
	}

}
