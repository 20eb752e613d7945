/*
 * Debug panel that lets a tester pick one of four common-dialog layouts, edit its texts, button
 * colours and labels, and then open it through CommonDialog. OnGUI rebuilds the form each frame
 * from the fields below and writes every edit back to them. The show button calls Show, which
 * turns those fields into a single CommonDialog call.
 */
using UnityEngine;

public class DialogTest : MonoBehaviour
{
	/// <summary>
	/// Index order matters: OnGUI and Show treat 0 and 2 as two-button layouts, and 2 and 3 as
	/// layouts with a sub-title.
	/// </summary>
	string[] DialogTypes = new string[]{"LeftRight", "Center", "LeftRightSub", "CenterSub"};
	int dialogTypeIndex = 0;
	
	/// <summary>
	/// The position in this array is what IntToColor maps, so the defaults below give a red left
	/// button, a blue right button and a green centre button.
	/// </summary>
	string[] ButtonTypes = new string[]{"Blue", "Green", "Purple", "Red"};
	
	bool showDetail = true;
	bool showTitle = true;
	string title = "title";
	string subTitle = "sub-title";
	string message = "message\nmessage\nmessage";
	string labelL = "left";
	string labelR = "right";
	string labelC = "center";
	int buttonL = 3;
	int buttonR = 0;
	int buttonC = 1;
	bool showCloseButton = true;
	
	void OnGUI()
	{
		GUILayout.BeginHorizontal();
		GUILayout.Space(20);
		
		GUILayout.BeginVertical();
		GUILayout.Space(20);
		
		showDetail = GUILayout.Toggle(showDetail, "詳細表示");
		GUILayout.Space(20);
		if(showDetail){
			GUILayout.Label("ダイアログの種類");
			// Four columns keep all layouts in one row, and the chosen index decides which fields
			// appear below.
			dialogTypeIndex = GUILayout.SelectionGrid(dialogTypeIndex, DialogTypes, 4, "toggle");
			showTitle = GUILayout.Toggle(showTitle, "タイトル表示");
			if(showTitle){
				GUILayout.BeginHorizontal();
				GUILayout.Label("タイトル", GUILayout.Width(100));
				title = GUILayout.TextField(title, GUILayout.Width(250));
				GUILayout.EndHorizontal();
			}
			// For example, index 3 shows the sub-title field here and, through the else branch,
			// only the centre button settings.
			if(dialogTypeIndex==2 || dialogTypeIndex==3){
				GUILayout.BeginHorizontal();
				GUILayout.Label("サブタイトル", GUILayout.Width(100));
				subTitle = GUILayout.TextField(subTitle, GUILayout.Width(250));
				GUILayout.EndHorizontal();
			}
			GUILayout.BeginHorizontal();
			GUILayout.Label ("メッセージ", GUILayout.Width(100));
			message = GUILayout.TextArea(message, GUILayout.Height(150), GUILayout.Width(250));
			GUILayout.EndHorizontal();
			// Fields that are hidden keep their values, so switching layouts back and forth does
			// not lose edits.
			if(dialogTypeIndex==0 || dialogTypeIndex==2){
				GUILayout.Label("左側ボタン設定");
				GUILayout.BeginHorizontal();
				GUILayout.Space(20);
				GUILayout.Label ("ボタンの色", GUILayout.Width(80));
				buttonL = GUILayout.SelectionGrid(buttonL, ButtonTypes, 4, "toggle");
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
				GUILayout.Space(20);
				GUILayout.Label ("ラベル", GUILayout.Width(80));
				labelL = GUILayout.TextField(labelL, GUILayout.Width(250));
				GUILayout.EndHorizontal();
				GUILayout.Space(20);
				GUILayout.Label("右側ボタン設定");
				GUILayout.BeginHorizontal();
				GUILayout.Space(20);
				GUILayout.Label ("ボタンの色", GUILayout.Width(80));
				buttonR = GUILayout.SelectionGrid(buttonR, ButtonTypes, 4, "toggle");
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
				GUILayout.Space(20);
				GUILayout.Label ("ラベル", GUILayout.Width(80));
				labelR = GUILayout.TextField(labelR, GUILayout.Width(250));
				GUILayout.EndHorizontal();
				
				GUILayout.Space(20);
			}else{
				GUILayout.Label("中央ボタン設定");
				GUILayout.BeginHorizontal();
				GUILayout.Space(20);
				GUILayout.Label ("ボタンの色", GUILayout.Width(80));
				buttonC = GUILayout.SelectionGrid(buttonC, ButtonTypes, 4, "toggle");
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
				GUILayout.Space(20);
				GUILayout.Label ("ラベル", GUILayout.Width(80));
				labelC = GUILayout.TextField(labelC, GUILayout.Width(250));
				GUILayout.EndHorizontal();
				GUILayout.Space(20);
			}
			
			showCloseButton = GUILayout.Toggle(showCloseButton, "閉じるボタン表示");
			
			GUILayout.Space(20);
			
			if(GUILayout.Button("ダイアログ表示", GUILayout.Width(350), GUILayout.Height(40))){
				Show ();
			}
		}
		
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
	}
	
	
	void Show()
	{
		CommonDialog.ClosePeekDialog(false);
		
		// When the title toggle is off an empty title is passed, but the text in the field is kept
		// for later.
		string _title = showTitle ? title : string.Empty;
		
		switch (dialogTypeIndex)
		{
		case 0:
			// The close-button toggle is negated before it is passed, so showCloseButton true
			// sends false.
			CommonDialog.ShowYesNo(_title, message, IntToColor(buttonL), labelL, null, IntToColor(buttonR), labelR, null, null, null, !showCloseButton, false);
			break;
		case 1:
			CommonDialog.ShowOK(_title, message, IntToColor(buttonC), labelC, null, null, null, !showCloseButton);
			break;
		case 2:
			CommonDialog.ShowYesNoSub(_title, subTitle, message, IntToColor(buttonL), labelL, null, IntToColor(buttonR), labelR, null, null, null, !showCloseButton, false);
			break;
		case 3:
			CommonDialog.ShowOKSub(_title, subTitle, message, IntToColor(buttonC), labelC, null, null, null, !showCloseButton);
			break;
		}
	}
	
	/// <summary>
	/// Maps a ButtonTypes index to a ButtonColor; any index outside 0 to 3 falls back to Blue, so 7
	/// gives Blue.
	/// </summary>
	ButtonColor IntToColor(int buttonTypeIndex)
	{
		switch(buttonTypeIndex){
		case 0:
			return ButtonColor.Blue;
		case 1:
			return ButtonColor.Green;
		case 2:
			return ButtonColor.Purple;
		case 3:
			return ButtonColor.Red;
		}
		return ButtonColor.Blue;
	}

}
