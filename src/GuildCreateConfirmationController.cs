/*
 * Runs the confirmation step of guild creation. Setup stores the shared parameters and views and
 * hooks the decision button, which sends the create request. An accepted request raises BackLock
 * and slides the window out. A failed creation lowers the lock and brings the window back. A
 * successful one slides the background in, then clears the scene stack and opens the guild menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildCreateConfirmationController : MonoBehaviour {

	public bool				BackLock							{ get; private set; }

	private GuildIntroBGView viewBG;

	private GuildCreateConfirmationView createView;

	private GuildCreateMain.GuildCreateParam createParam;

	void Update () {
	}
	void OnDestroy() {

	}

	public void Setup(GuildCreateMain.GuildCreateParam _createParam, GuildIntroBGView _viewBG, GuildCreateConfirmationView _createView) {
		createParam = _createParam;
		viewBG = _viewBG;
		createView = _createView;
		// Setup must run before the button can be pressed, and it replaces any earlier click
		// handler.
		createView.decisionActionBtn.onClick = OnDecisiontBtn;
	}

	void OnDecisiontBtn(GameObject go) {
		Dictionary<string, object> requestChainArg = new Dictionary<string, object>();
		requestChainArg["guild_create_param"] = createParam;
		if (ConnectManager.RequestGuildCreate(ResultGuildCreate, requestChainArg)) {
			Debug.Log("RequestGuildCreate : リクエスト成功");
			BackLock = true; // ボタン連打を回避する
			createView.WindowAllOut();
		}
	}

	void ResultGuildCreate(bool _created) {
		if (_created) {
			Debug.Log("RequestGuildCreate : 部隊作成成功");
			viewBG.MoveWindowIn(false, OnWindowInFinished);
		}
		else {
			BackLock = false;
			createView.WindowAllIn();
			Debug.Log("RequestGuildCreate : 部隊作成失敗");
		}
	}

	void OnWindowInFinished() {
		SceneManager.ClearStackScene();
		SceneManager.SceneList scene = SceneManager.SceneList.GuildMenu;
		KeyValuePair<string, object>[] args = new KeyValuePair<string, object>[] {
			new KeyValuePair<string, object>("guild_id", 0)
		};

		SceneManager.ReturnToScene(
			scene,
			SceneManager.Type.Object,
			true,
			0.3f,
			true,
			true,
			false,
			true,
			args);
	}
}
