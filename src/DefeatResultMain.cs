/*
 * Opens the defeat event result window once the event data holds a reward. It wires the window's
 * close button to return to the previous scene and its detail button to open the detail dialog.
 * Destroying the singleton clears every panel of the event_defeat group.
 */
using UnityEngine;
using System.Collections;

public class DefeatResultMain : SingletonBase<DefeatResultMain>
{
	public const string Group = "event_defeat";
	public const string MenuPrefabPath = "Assets/Design/MenuUI/MenuFlow/RepulsionEvent/Prefab/panel_re_window_result.prefab";

	DefeatResultView view;

	protected override void OnSingletonAwake()
	{
		BgmManager.StartByType(BGMType.BGM_G01);
		StartCoroutine ("BuildScene");
	}

	void OnDestroy()
	{
		DefeatEventData.Instance.UpdateDetailUser();
	}

	IEnumerator BuildScene()
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_DEFEAT_RESULT);

		var data = DefeatEventData.Instance;

		// Polled once per frame; the window is not built until Reward is set.
		while (data.Reward == null) {
			yield return null;
		}
		this.view = UIManager.InstantiatePanel(MenuPrefabPath, Group).GetComponent<DefeatResultView>();
		this.view.m_OnWindowClose = delegate
		{
			SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
			SceneManager.BackScene();
		};
		this.view.SetData(data.Result, delegate(GameObject g)
		{
			DefeatResultDetailDialog.Open(data.Result.result_info_list);
		});
	}

	protected override void OnSingletonDestroy()
	{
		UIManager.ClearGroup(DefeatResultMain.Group);
	}
}
