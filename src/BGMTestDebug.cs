/*
 * Runs a debug scene for choosing a BGM type from a list and playing it. Start stops the current
 * BGM and collects the name of every BGMType value. It then builds a DebugSimpleUI panel: a center
 * grid with one button per type, and a left grid with a play button and a button that returns to
 * the title. Pressing a type button stores it in bType, which the play button reads. A ● on the
 * label marks the last-chosen button. OnDestroy removes the UI objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// BGMのテストを行えるデバッグ
/// </summary>
public class BGMTestDebug : MonoBehaviour 
{
	/// <summary>
	/// BGMタイプ
	/// </summary>
	BGMType bType;
	
	/// <summary>
	/// BGMの名前一覧
	/// </summary>
	string[]  bgmTitles;

	DebugSimpleUI.View.DebugSimpleUIView debug_ui_view;
	/// <summary>
	/// シーン開始時
	/// </summary>
	void Awake()
	{
	}

	/// <summary>
	/// 開始時
	/// </summary>
	void Start () 
	{
		// BGM切る
		BgmManager.EndCurrentBGM();
		
		List<string> ary = new List<string>();
		// The names are stored as strings so that the button handler can turn them back into
		// BGMType values with Enum.Parse.
		foreach(BGMType t in Enum.GetValues(typeof(BGMType)))
		{
			ary.Add(t.ToString());
		}

		bgmTitles = ary.ToArray();

		debug_ui_view = DebugSimpleUI.View.DebugSimpleUIView.InstantiatePanel();
		debug_ui_view.SetCenterBgColor(Color.gray);
		debug_ui_view.SetLeftBgColor(Color.gray);

		// This variable is captured by every type button's handler, so it keeps the last pressed
		// button from one click to the next.
		DebugSimpleUI.View.DebugSimpleUIViewButton current_buttonView = null;
		debug_ui_view.AddCenterGrid(
			(DebugSimpleUI.View.DebugSimpleUIViewGrid grid_view) => {
				foreach(string key in bgmTitles)
				{
					var keyButtonView = grid_view.AddButton(key, (DebugSimpleUI.View.DebugSimpleUIViewButton buttonView, GameObject go) => 
					{
						// This removes the ● from the previously selected button when a different
						// button is pressed.
						if (current_buttonView != null && current_buttonView != buttonView)
						{
							current_buttonView.Label.text = current_buttonView.Label.text.Replace("●",string.Empty);
						}
						bType = (BGMType)Enum.Parse(typeof(BGMType), buttonView.Arg["type"].ToString());
						buttonView.Label.text = buttonView.Label.text + "●";
						current_buttonView = buttonView;
					});
					// The type name is stored in the button's Arg when the button is built, so it
					// is present before any click reads it.
					keyButtonView.Arg.Add("type", key);
				}
				debug_ui_view.SetCenterScale(new Vector3(0.75f,1,0));
			});

		debug_ui_view.AddLeftGrid(
			(DebugSimpleUI.View.DebugSimpleUIViewGrid grid_view) => {
				grid_view.AddButton("BGM再生", (DebugSimpleUI.View.DebugSimpleUIViewButton buttonView, GameObject go) => 
				{
					// When None is selected, pressing play stops the current BGM instead of
					// starting one.
					if (bType == BGMType.None )
					{
						BgmManager.EndCurrentBGM();
					}
					else
					{
						BgmManager.StartByType(bType);
					}
				});

				grid_view.AddButton("タイトルに戻る", (DebugSimpleUI.View.DebugSimpleUIViewButton buttonView, GameObject go) => 
				{
					// The red button leaves this scene for the title scene.
					SceneManager.ReturnToScene(SceneManager.SceneList.Title);
				}, DebugSimpleUI.View.DebugSimpleUIViewButton.BtnColor.Red);
			});
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update ()
	{
	}
	
	/// <summary>
	/// シーン破棄時
	/// </summary>
	void OnDestroy()
	{
		// This removes the UI objects made by InstantiatePanel in Start.
		DebugSimpleUI.View.DebugSimpleUIView.RemoveUIObject();
	}
	
}
