/*
 * Runs the serial code screen as a state machine on Procedure. Update calls m_proc.Execute every
 * frame, and each state moves on by assigning m_proc.Func. Init leads to WaitAssetLoad, which
 * waits for asset bundles, builds the main panel in the serial_code group and hides the input
 * button. WaitFadeIn then shows the button, plays the window-in animation and hooks the click.
 * WaitTouch opens one popup per input press, and WaitFadeOut picks the target scene from the
 * button state. OnSingletonDestroy clears the group.
 */
using UnityEngine;
using System;

public class SerialCodeMain : SingletonBase<SerialCodeMain>
{
	/// <summary>
	/// Every panel this screen creates is put in this group, so clearing it on destroy removes them
	/// all.
	/// </summary>
	const string m_groupName = "serial_code";

	const string m_path = "Assets/Design/MenuUI/MenuFlow/Option/SerialCode/Prefab/";
	const string m_prefabFile = "panel_serial_code.prefab";
	const string m_prefabRootName = "panel_serial_code/";
	/// <summary>
	/// Path below m_prefabRootName; SetBtnState joins the two to find the input button.
	/// </summary>
	const string m_BtnRootInput = "script_group_transformer/null_postisions/anc_center/holder_p_center/btn_input";

	const string m_prefabAdditiveFile = m_path + "panel_pop_serial_code.prefab";
	const string m_prefabAdditiveName = "panel_pop_serial_code";

	private enum BTN_STATE
	{
		NULL = 0,
		BACK,
		MYPAGE,
		INPUT,
		MAX,
	}

	/// <summary>
	/// Set together with m_btn_state by the click handler and read by WaitTouch.
	/// </summary>
	private bool m_isButtonTouched = false;
	private BTN_STATE m_btn_state = BTN_STATE.NULL;
	const string m_ScrRootTransformer = "script_group_transformer";
	private ObjectGroupTransformer m_trans_controller;

	//----------------------------------------------------------------
	// 処理
	//----------------------------------------------------------------
	Procedure m_proc = new Procedure();
	/// <summary>
	/// Starts true, and SendCompleteConnect also sets it true.
	/// </summary>
	bool m_responseFlag = true;

	void Start()
	{
		m_proc.Func = Init;
	}

	//----------------------------------------------------------------
	void Update()
	{
		m_proc.Execute();
	}

	//----------------------------------------------------------------
	void OnGUI()
	{
	}
	//----------------------------------------------------------------
	void SendMessageBack()
	{
		SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
		SceneManager.BackScene();
	}

	protected override void OnSingletonAwake()
	{
	}

	protected override void OnSingletonDestroy()
	{
		UIManager.ClearGroup(m_groupName);
	}

	void SendCompleteFadein()
	{
	}
	//コールバック 通信系
	void SendCompleteConnect()
	{
		m_responseFlag = true;
	}

	void SendCompleteAssetBundle()
	{
	}

	void SendCompleteFadeout()
	{
	}

	void Unload()
	{
	}

	private void SetBtnState(bool state)
	{
		// The button is looked up by hierarchy path each time.
		UIManager.GetUIObject(m_prefabRootName + m_BtnRootInput).SetActive(state);
	}
	//----------------------------------------------------------------
	private void Init()
	{
		m_proc.Func = WaitAssetLoad;
	}

	//------------------------------------------------------------
	private void WaitAssetLoad()
	{
		// Polled every frame until asset bundles have finished loading.
		if (AssetBundleManager.IsDone)
		{
			UIManager.BeginGroup(m_groupName);
			//画面下のメニュー
			SerialCodeView view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_path + m_prefabFile)).GetComponent<SerialCodeView>();
			// Assigned in the same frame as Instantiate, before SerialCodeView.Start reads it for
			// the menu bar.
			view.closeAction = delegate
			{
				SendMessageBack();
			};
			UIManager.EndGroup();
			//Transformer
			m_trans_controller = UIManager.GetUIObject(m_prefabRootName + m_ScrRootTransformer).GetComponent<ObjectGroupTransformer>();
			// The input button stays hidden until WaitFadeIn sees the response flag.
			SetBtnState(false);

			// 入場演出
			m_proc.Func = WaitFadeIn;
		}
	}

	//------------------------------------------------------------
	private void WaitFadeIn()
	{
		//通信完了
		if (m_responseFlag)
		{
			SetBtnState(true);
			MoveWindowIn();

			//GMMGCL
			UIManager.GetUIObject(m_prefabRootName + m_BtnRootInput).GetComponent<UIEventListener>().onClick += delegate(GameObject go)
			{
				m_btn_state = BTN_STATE.INPUT;
				m_isButtonTouched = true;
			};
			m_proc.Func = WaitTouch;
		}
	}

	//------------------------------------------------------------
	private void WaitTouch()
	{
		//入力
		if (m_btn_state == BTN_STATE.INPUT)
		{
			//ウィンドウが開けないように
			GameObject window = UIManager.GetUIObject(m_prefabAdditiveName);
			// The popup is created only when none exists, so repeated taps do not stack windows.
			if (window == null)
			{
				UIManager.BeginGroup(m_groupName);
				UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabAdditiveFile));

				// The OK button removes the popup and resets both button fields, so the next tap
				// can open it again.
				UIManager.GetUIObject(m_prefabAdditiveName + "/anc_center/null_pop/btn_ok").GetComponent<UIEventListener>().onClick += delegate(GameObject go2)
				{
					// ポップアップウィンドウを消す
					UIManager.RemoveUIObject(m_prefabAdditiveName);

					// ユニット一覧に復帰したときに 便利帳を参照していないように見せる
					UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.NO_MEMO;

					m_btn_state = BTN_STATE.NULL;
					m_isButtonTouched = false;
					m_proc.Func = WaitTouch;
				};
				UIManager.EndGroup();
			}
			// Reset even when a popup already existed, so each tap is handled once.
			m_btn_state = BTN_STATE.NULL;
			m_isButtonTouched = false;
		}
		//何かボタンが押された
		else if (m_isButtonTouched)
		{
			// Any other touched state plays the window-out animation from the current position,
			// without resetting it.
			MoveWindowOut(false);
			m_proc.Func = WaitFadeOut;
		}
	}

	//------------------------------------------------------------
	private void WaitFadeOut()
	{
		//遷移先の決定
		switch (m_btn_state)
		{
			case BTN_STATE.BACK:
				SceneManager.ReturnToScene(SceneManager.SceneList.OptionList, SceneManager.Type.Object);
				break;

			case BTN_STATE.MYPAGE:
				SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object);
				break;
			// INPUT and NULL leave the scene unchanged.
			case BTN_STATE.INPUT:
				break;

			default:
				break;
		}
	}

	//------------------------------------------------------------
	private void Process()
	{
	}

	//------------------------------------------------------------
	private void Error()
	{
	}

	//------------------------------------------------------------
	// ウィンドウを 開く演出をする
	void MoveWindowIn(bool is_reset_pos = true)
	{
		if (m_trans_controller != null)
		{
			if (is_reset_pos)
			{
				// Resetting first makes the animation start from the default position.
				m_trans_controller.SetAllPosToDefault_cb();
			}

			m_trans_controller.TransformAllToTarget_cb(false);
		}
	}

	//------------------------------------------------------------
	// ウィンドウを 閉じる演出をする
	void MoveWindowOut(bool is_reset_pos = true)
	{
		if (m_trans_controller != null)
		{
			if (is_reset_pos)
			{
				// Resetting first makes the closing animation start from the target position.
				m_trans_controller.SetAllPosToTarget_cb();
			}

			m_trans_controller.TransformAllToDefault_cb(false);
		}
	}

}
