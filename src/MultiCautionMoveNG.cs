/*
 * Shows a can't-move caution with the MP needed, optionally followed by an MP recovery window.
 * Play allows one panel at a time; Init starts its animation, formats the text and by default
 * blocks closing by a backdrop tap. PlaySelfClose re-enables that tap and stores a callback. Close
 * and backdrop taps set the state to Close. Once the animation stops, Update runs the callback,
 * clears the UI group and releases the static instance, so a new panel can be played.
 */
using UnityEngine;
using System;

public class MultiCautionMoveNG : MonoBehaviour
{
	public const string Group = "MultiCautionMoveNG";

	public const string prefabPath = "Assets/Design/FieldMap/UI/Prefab/panel_multi_mes_cantmove.prefab";

	/// <summary>
	/// モーダル表示/非表示を制御するAnimation制御用
	/// </summary>
	[SerializeField]
	Animation anim;
	
	[SerializeField]
	UILabel labelCaution;

	[SerializeField]
	BoxCollider backCollision;
	
	[SerializeField]
	UIEventListener backUIEventListener;

	public enum DispState
	{
		None,
		Open,
		Dialog,
		Close
	}

	static MultiCautionMoveNG inst;

	DispState dispState;

	int needMp;
	
	private System.Action closeAction;

	/// <summary>
	/// False while the recovery window is up or a close is already pending. IsCloseEnable reports
	/// true when no panel exists.
	/// </summary>
	bool CanCloseStatus{
		get{
			bool res = true;
			switch(dispState){
			case DispState.Close :
			case DispState.Dialog :
				res = false;
				break;
			}
			return res;
		}
	}

	void Awake ()
	{
	}

	void Start ()
	{
	}

	void Update ()
	{
		// Nothing completes while the animation plays, so a pending close waits until anim stops
		// or is stopped.
		if(anim.isPlaying)
			return;
			
		switch(dispState){
		case DispState.Close :
			dispState = DispState.None;

			if(closeAction != null){
				closeAction();
			}
			closeAction = null;
			UIManager.ClearGroup(Group);
			inst = null;

			break;
		}
	}

	void OnDestroy(){
	}

	public static void Play(bool use_dialog, int needMp){
		if(inst != null)
			return;
		
		var ins = UIManager.InstantiatePanel(prefabPath, MultiController.Inst.View.ProductionTrans, Group);

		if(ins == null)
			return;

		inst = ins.GetComponent<MultiCautionMoveNG>();
		inst.Init(use_dialog, needMp);	
	}	
	
	public static void PlaySelfClose(bool use_dialog, int needMp, System.Action _close_function){
		Play(use_dialog, needMp);
		// inst stays null if Play failed, and then the callback is dropped. If a panel already
		// existed, its callback is replaced and one more backdrop handler is added.
		if(inst != null){
			inst.SetSelfDelegate(_close_function);
		}
	}	

	public static void Close(){
		if(inst == null)
			return;
		inst.CloseCall();	
	}

	public static bool IsCloseEnable(){
		if(inst == null)
			return true;
		return inst.CanCloseStatus;
	}

	void Init (bool use_dialog, int _needMp){
		needMp = _needMp;
		
		dispState = DispState.Open;
		labelCaution.text = string.Format (Localization.Get("MULTI_UI_DONT_MOVE_CAUTION"), needMp);
		
		anim.Play();
		
		//半透明バックの上のコリジョンを解除
		if(backCollision != null)
			backCollision.enabled = false;
		
		//半透明バックの上をタップしても閉じないように
		if(backUIEventListener != null)
			backUIEventListener.onClick = null;
		
		if(use_dialog){
			// Opens the recovery window half a second after the panel, using Unity's Invoke by
			// method name.
			Invoke ("ShowDialog", 0.5f);
		}
		
	}

	void SetSelfDelegate(System.Action _close_function){
		
		//半透明バックの上のコリジョンを有効化
		if(backCollision != null)
			backCollision.enabled = true;
		
		//半透明バックの上をタップしたら閉じるように
		if(backUIEventListener != null)
			backUIEventListener.onClick += ((GameObject go) =>
            {
                CloseCall();
            });
		
		closeAction = _close_function;
	}


	void ShowDialog(){
		
		dispState = DispState.Dialog;

		MultiMpRecoverWin win = new MultiMpRecoverWin();
		win.Initialize(FieldMapManager.Inst.DataModel, needMp, new System.Action(()=>{
			// The state returns to Open first so that CloseCall is not blocked. The panel closes
			// only if the current MP now covers the cost; for example, needing 10 with 12 current
			// leaves the field and closes.
			bool enable = (needMp <= FieldMapManager.Inst.DataModel.CurrentMp);

			dispState = DispState.Open;

			if(enable){
				FieldMapManager.Inst.OnSelectOutField();
				CloseCall();
			}
		}));
	
	}
	
	void CloseCall(){
		// Close requests are ignored while the recovery window is open.
		if( dispState == DispState.Dialog )
            return;

		// Stopping the animation lets Update finish the close on the next frame.
		if(dispState != DispState.None)
			anim.Stop();
		
		dispState = DispState.Close;
	}

}
