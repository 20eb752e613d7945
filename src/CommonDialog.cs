using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 共通ダイアログ.
/// </summary>
public class CommonDialog : MonoBehaviour {


	/// <summary>
	/// 共通ダイアログ(通常)のPrefabのアセット名.
	/// </summary>
	private const string CommonDialogNormal = "Assets/Resources/Prefabs/System/common_dialog_normal.prefab";

	/// <summary>
	/// 共通ダイアログ(サブタイトル付き)のPrefabのアセット名.
	/// </summary>
	private const string CommonDialogSub = "Assets/Resources/Prefabs/System/common_dialog_sub.prefab";

	[SerializeField]
	protected UIPanel m_windowPanel = null;

	[SerializeField]
	protected UILabel m_caption = null;

	[SerializeField]
	protected UILabel m_message = null;

	[SerializeField]
	protected UILabel m_labelLeft = null;

	[SerializeField]
	protected UILabel m_labelRight = null;

	[SerializeField]
	protected UILabel m_labelCenter = null;

	[SerializeField]
	protected UIEventListener m_buttonLeftEvent = null;

	[SerializeField]
	protected UIEventListener m_buttonRightEvent = null;

	[SerializeField]
	protected UIEventListener m_buttonCenterEvent = null;

	[SerializeField]
	protected UIEventListener m_buttonCloseButtonEvent = null;
    
	[SerializeField]
	protected TweenScale m_tweenScale = null;
    
	[SerializeField]
	protected UISprite m_windowTopSprite = null;

	/// <summary>
	/// 共通ダイアログTypeB(サブタイトルあり)のサブタイトルラベル.
	/// </summary>
	[SerializeField]
	private UILabel subTitleLabel;

	/// <summary>
	/// ロケータ - 左ボタン.
	/// </summary>
	[SerializeField]
	private Transform buttonLeftLocator;

	/// <summary>
	/// ロケータ - 右ボタン.
	/// </summary>
	[SerializeField]
	private Transform buttonRightLocator;

	/// <summary>
	/// ロケータ - 中央ボタン.
	/// </summary>
	[SerializeField]
	private Transform buttonCenterLocator;
    
	Collider[] m_colliders = null;
	System.Action m_onRight = null;
	System.Action m_onLeft = null;
	System.Action m_onCenter = null;
	System.Action m_onClosed = null;
	System.Action m_onCloseButton = null;
	System.Action m_onCloseStart = null;
	bool m_ignoreBackKey = false;
	bool m_isTweenPlaying = false;


	#region menuOpened and switch
	/// <summary>
	/// Lets outside objects be hidden while any common dialog is open and shown again when it
	/// closes.
	/// </summary>
	[Serializable]
	public class OpenSwitchInfo {
		public enum OPEN_SWITCH_TYPE{
			OPEN_DISABLE, //!< 無効にする
		}
		public OPEN_SWITCH_TYPE switchType;
		public GameObject target;
		public static void SwtichExec( List<OpenSwitchInfo> targetList, bool isClose) {
			if (targetList == null || targetList.Count < 1) {
				return;
			}
			foreach (OpenSwitchInfo targetObj in targetList) {
				if (targetObj == null) {
					continue;
				}
				try {
					switch(targetObj.switchType){
						case OPEN_SWITCH_TYPE.OPEN_DISABLE:
							// Closing activates the target and opening deactivates it, which is
							// why the argument is isClose.
							targetObj.target.SetActive(isClose );
							break;
						default:
							targetObj.target.SetActive(isClose );
							break;
					}
				}catch(MissingReferenceException) {
					//これが送出されるとき、targetがDestroyされている
				}
			}
		}
	}
	public static List<OpenSwitchInfo> SwitchObjectList { get; set; }
	private static bool isSwitchLock = false;

	/// <summary>
	/// A call with isLock set and isClose false holds the targets hidden; until another isLock call
	/// is made, later unlocked calls are ignored. A locked call with isClose true both shows the
	/// targets and releases the lock.
	/// </summary>
	public static void SwitchExec(bool isClose, bool isLock = false) {
		if (isSwitchLock && ! isLock) {
			//ロックされているのでアンロックするまでスキップ
			return;
		}
		isSwitchLock = isLock && ! isClose;//isCloseで強制的にアンロック
		OpenSwitchInfo.SwtichExec ( SwitchObjectList, isClose);
	}
	public static void ClearSwitchObjectList() {
		if (SwitchObjectList != null) {
			SwitchObjectList.Clear();
		}
		// Only drops the list; objects already hidden stay inactive until another call shows them.
		SwitchObjectList = null;
	}
	#endregion //menuOpened and switch


	/// <summary>
	/// Default sounds, used when no CommonDialogSE is given: the close button and left button use
	/// the close sound, and the right and center buttons use the OK sound.
	/// </summary>
	SECommonDef m_closeSE = SECommonDef.WINDOW_CLOSE;
	SECommonDef m_leftSE = SECommonDef.WINDOW_CLOSE;
	SECommonDef m_rightSE = SECommonDef.BUTTON_OK;
	SECommonDef m_centerSE = SECommonDef.BUTTON_OK;

	/// <summary>
	/// Gets the depth of the panel.
	/// </summary>
	/// <value>The depth of the panel.</value>
	public int PanelDepth { get { return m_windowPanel != null ? m_windowPanel.depth : 0; } set { if(m_windowPanel != null) { m_windowPanel.depth = value; } } }

	/// <summary>
	/// Gets or sets the message text.
	/// </summary>
	/// <value>The message text.</value>
	public string MessageText { get { return m_message != null ? m_message.text : string.Empty; } set { if(m_message != null) { m_message.text = value; } } }

	/// <summary>
	/// Gets a value indicating whether this <see cref="CommonDialog"/> is tween playing.
	/// </summary>
	/// <value><c>true</c> if this instance is tween playing; otherwise, <c>false</c>.</value>
	public bool IsTweenPlaying { get { return m_isTweenPlaying; } }

	/// <summary>
	/// Runs only after a back-key close, and only when that close was not blocked.
	/// </summary>
	public System.Action OnAction_OnEscape = null;


	/// <summary>
	/// Shows the ok dialog.
	/// </summary>
	/// <param name="path">Path.</param>
	/// <param name="caption">Caption.</param>
	/// <param name="message">Message.</param>
	/// <param name="labelCenter">Label center.</param>
	/// <param name="onCenter">On center.</param>
	/// <param name="labelRight">Label right.</param>
	/// <param name="onRight">On right.</param>
	/// <param name="labelLeft">Label left.</param>
	/// <param name="onLeft">On left.</param>
	/// <param name="onClosed">On closed.</param>
	/// <param name="onClosedButton">On closed button.</param>
	/// <param name="dialogSE">Dialog SE.</param>
	public static GameObject ShowOKDialogBase( string path, string caption, string message, string labelCenter = null, Action onCenter = null, string labelRight = null, Action onRight = null, string labelLeft = null, Action onLeft = null, Action onClosed = null, Action onClosedButton = null, CommonDialogSE dialogSE = null, bool ignoreBackKey = false, bool showCloseBtn = false) {

		// Awake on the new instance has already pushed it onto the dialog stack. Unlike
		// CreateBaseDialog, this path never hides the switch objects, but closing still shows them
		// again.
		GameObject obj = UIManager.InstantiateDialog( path );
		CommonDialog dialog = obj.GetComponent<CommonDialog>();

		if(dialog != null) {

			dialog.m_ignoreBackKey = ignoreBackKey;

			if( dialog.m_windowTopSprite != null && dialog.m_caption != null ) {
				dialog.m_windowTopSprite.gameObject.SetActive( true );
				dialog.m_caption.gameObject.SetActive( true );
				// An empty caption falls back to the localized default title.
				dialog.m_caption.text = caption.IsNullOrEmpty () ? Localization.Get ("COMMON_DIALOG_DEFAULT_TITLE") : caption;
			}
			
			if( dialog.m_message != null ) {
				dialog.m_message.text = message;
			}

			dialog.m_onClosed = onClosed;

			dialog.m_onCenter = onCenter;
			if(dialog.m_labelCenter != null) {
				dialog.m_labelCenter.text = labelCenter;	
			}

			dialog.m_onLeft = onLeft;
			if(dialog.m_labelLeft != null) {
				dialog.m_labelLeft.text = labelLeft;
			}

			dialog.m_onRight = onRight;
			if(dialog.m_labelRight != null) {
				dialog.m_labelRight.text = labelRight;
			}

			// Uses += rather than = so any handler already on the instance is kept; the other
			// factories replace it.
			dialog.m_onCloseButton += onClosedButton;

			if(dialogSE != null) {
				// SE設定
				dialog.m_closeSE = dialogSE.close;
				dialog.m_leftSE = dialogSE.left;
				dialog.m_rightSE = dialogSE.right;
				dialog.m_centerSE = dialogSE.center;
				// OPEN SE
				SeManager.PlaySE (dialogSE.open, false);
			}

			// A dialog that ignores the back key also loses its close button, unless showCloseBtn
			// turns it back on below.
			if( ignoreBackKey && dialog.m_buttonCloseButtonEvent != null ) {
				dialog.m_buttonCloseButtonEvent.gameObject.SetActive(false);
			}

			if( dialog.m_tweenScale != null ) {
				// Button clicks are ignored until the open tween finishes and clears this flag.
				dialog.m_tweenScale.SetOnFinished( ()=> { dialog.m_isTweenPlaying = false; } );
				dialog.m_isTweenPlaying = true;
				dialog.m_tweenScale.enabled = true;
			}

			if( showCloseBtn ) {
				dialog.m_buttonCloseButtonEvent.gameObject.SetActive(true);
			}
		}

		return obj;	
	}

	/// <summary>
	/// Create CommonDialog SubComponent.　継承クラス内でコンポーネント追加を行うため、ここでは作成のみ.
	/// </summary>
	/// <param name="path">Path.</param>
	/// <param name="caption">Caption.</param>
	/// <param name="message">Message.</param>
	/// <param name="onClosed">On closed.</param>
	/// <param name="onCloseButton">On close button.</param>
	/// <param name="dialogSE">Dialog SE.</param>
	public static CommonDialog CreateBaseDialog( string path, string caption, string message, Action onClosed, Action onCloseButton = null, CommonDialogSE dialogSE = null, bool ignoreBackKey = false, Action onCloseStart= null ) {
		
		GameObject obj = UIManager.InstantiateDialog( path );
		CommonDialog dialog = obj.GetComponent<CommonDialog>();

		if ( dialog != null ) {

			if( dialog.m_windowTopSprite != null && dialog.m_caption != null ) {
				dialog.m_windowTopSprite.gameObject.SetActive( true );
				dialog.m_caption.gameObject.SetActive( true );
				dialog.m_caption.text = caption.IsNullOrEmpty () ? Localization.Get ("COMMON_DIALOG_DEFAULT_TITLE") : caption;
			}

			// Unlike the other labels, the message label is not null-checked here, so every prefab
			// loaded through this path needs one.
			dialog.m_message.text = message;

			dialog.m_ignoreBackKey = ignoreBackKey;

			if(dialogSE != null) {
				// SE設定
				dialog.m_closeSE = dialogSE.close;
				dialog.m_leftSE = dialogSE.left;
				dialog.m_rightSE = dialogSE.right;
				dialog.m_centerSE = dialogSE.center;
				// OPEN SE
				SeManager.PlaySE(dialogSE.open, false);
			}

			dialog.m_onClosed = onClosed;

			dialog.m_onCloseButton = onCloseButton;

            dialog.m_onCloseStart = onCloseStart;

			if( ignoreBackKey && dialog.m_buttonCloseButtonEvent != null ) {
				dialog.m_buttonCloseButtonEvent.gameObject.SetActive(false);
			}

			if( dialog.m_tweenScale != null ) {
				dialog.m_tweenScale.SetOnFinished( ()=> { dialog.m_isTweenPlaying = false; } );
				dialog.m_isTweenPlaying = true;
				dialog.m_tweenScale.enabled = true;
			}
		}
		// Runs even when the prefab has no CommonDialog, hiding the switch objects on open.
		SwitchExec (false, false);
		return dialog;
	}

	/// <summary>
	/// Shows the yes no dialog.
	/// </summary>
	/// <param name="caption">Caption.</param>
	/// <param name="message">Message.</param>
	/// <param name="labelLeft">Label left.</param>
	/// <param name="labelRight">Label right.</param>
	/// <param name="onLeft">On left.</param>
	/// <param name="onRight">On right.</param>
	/// <param name="onClosed">On closed.</param>
	/// <param name="dialogSE">Dialog SE.</param>
	public static GameObject ShowYesNoDialog(string caption, string message, string labelLeft, string labelRight, System.Action onLeft = null, System.Action onRight = null,System.Action onClosed = null, CommonDialogSE dialogSE = null, bool ignoreBackKey = false, System.Action onCloseStart= null, bool showCloseBtn = false ) {

		CommonDialog dialog = CreateBaseDialog( CommonDialogNormal, caption, message, onClosed, null, dialogSE, ignoreBackKey, onCloseStart );
		if(dialog != null) {

			dialog.m_onLeft = onLeft;
			dialog.m_onRight = onRight;
			var Btn = CommonButton.Create(ButtonColor.Red, labelLeft, dialog.OnLeft);
			Btn.SetParent(dialog.buttonLeftLocator);

			var BtnRight = CommonButton.Create(ButtonColor.Green, labelRight, dialog.OnRight);
			BtnRight.SetParent(dialog.buttonRightLocator);

			if ( showCloseBtn ) {
				dialog.m_buttonCloseButtonEvent.gameObject.SetActive(true);
			}

			return dialog.gameObject;
		}

		return null;
	}

	/// <summary>
	/// Shows the ok dialog.
	/// </summary>
	/// <param name="caption">Caption.</param>
	/// <param name="message">Message.</param>
	/// <param name="labelCenter">Label center.</param>
	/// <param name="onCenter">On center.</param>
	/// <param name="onClosed">On closed.</param>
	/// <param name="dialogSE">Dialog SE.</param>
	public static GameObject ShowOKDialog(string caption, string message, string labelCenter, System.Action onCenter = null, System.Action onClosed = null, CommonDialogSE dialogSE = null, bool ignoreBackKey = false, System.Action onCloseStart = null ) {

		CommonDialog dialog = CreateBaseDialog( CommonDialogNormal, caption, message, onClosed, null, dialogSE, ignoreBackKey, onCloseStart);
		if(dialog != null) {
			
			dialog.m_onCenter = onCenter;
			var BtnOK = CommonButton.Create(ButtonColor.Green, labelCenter, dialog.OnCenter);
			BtnOK.SetParent(dialog.buttonCenterLocator);
			return dialog.gameObject;
		}
		
		return null;
	}

	/// <summary>
	/// Shows the YesNo dialog.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="colorL">ColorL.</param>
	/// <param name="labelL">Label L.</param>
	/// <param name="actionL">Action L.</param>
	/// <param name="colorR">ColorR.</param>
	/// <param name="labelR">Label R.</param>
	/// <param name="actionR">Action R.</param>
	/// <param name="actionClosed">Action closed.</param>
	/// <param name="dialogSE">Dialog SE.</param>
	public static GameObject ShowYesNo(string title, string message,
		ButtonColor colorL = ButtonColor.Red, string labelL = "", System.Action actionL = null,
		ButtonColor colorR = ButtonColor.Blue, string labelR = "", System.Action actionR = null,
		System.Action actionClosed = null, CommonDialogSE dialogSE = null, bool ignoreBackKey = false, bool showCloseBtn = false ) {

		CommonDialog dialog = CreateBaseDialog( CommonDialogNormal, title, message, actionClosed, null, dialogSE, ignoreBackKey );
		if(dialog != null) {

			dialog.m_onLeft = actionL;
			dialog.m_onRight = actionR;
			var Btn = CommonButton.Create(colorL, labelL, dialog.OnLeft);
			Btn.SetParent(dialog.buttonLeftLocator);
			var BtnRight = CommonButton.Create(colorR, labelR, dialog.OnRight);
			BtnRight.SetParent(dialog.buttonRightLocator);
			
			if( dialog.m_buttonCloseButtonEvent != null ) {
				dialog.m_buttonCloseButtonEvent.gameObject.SetActive(showCloseBtn);
			}
			return dialog.gameObject;
		}
		
		return null;
	}

	/// <summary>
	/// Shows the OK.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="color">Color.</param>
	/// <param name="label">Label.</param>
	/// <param name="action">Action.</param>
	/// <param name="actionClosed">Action closed.</param>
	/// <param name="dialogSE">Dialog SE.</param>
	public static GameObject ShowOK(string title, string message, ButtonColor color = ButtonColor.Red, string label = "", System.Action action = null, System.Action actionClosed = null, CommonDialogSE dialogSE = null, bool ignoreBackKey = false ) {
		
		CommonDialog dialog = CreateBaseDialog( CommonDialogNormal, title, message, actionClosed, null, dialogSE, ignoreBackKey );
		if(dialog != null) {
			
			dialog.m_onCenter = action;
			var Btn = CommonButton.Create(color, label, dialog.OnCenter);
			Btn.SetParent(dialog.buttonCenterLocator);
			
			return dialog.gameObject;
		}
		
		return null;
	}


	/// <summary>
	/// ダイアログ:Type:OKの表示
	/// クローズボタンが押された時にアクションを動作させる
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="message">Message.</param>
	/// <param name="color">Color.</param>
	/// <param name="label">Label.</param>
	/// <param name="action">Action.</param>
	/// <param name="actionClosed">Action closed.</param>
	/// <param name="dialogSE">Dialog SE.</param>
	public static GameObject ShowOKWithCloseBtn(string title, string message, ButtonColor color = ButtonColor.Red, string label = "", System.Action action = null, System.Action actionClosed = null, CommonDialogSE dialogSE = null, bool ignoreBackKey = false ) {

        // The callback is passed only as the closed callback, so pressing the close button runs
        // it once, when the close tween ends.
        CommonDialog dialog = CreateBaseDialog( CommonDialogNormal, title, message, actionClosed, null, dialogSE, ignoreBackKey );
		if(dialog != null) {

			dialog.m_buttonCloseButtonEvent.gameObject.SetActive(true);
			dialog.m_onCenter = action;
			var Btn = CommonButton.Create(color, label, dialog.OnCenter);
			Btn.SetParent(dialog.buttonCenterLocator);
			
			return dialog.gameObject;
		}
		
		return null;
	}

	/// <summary>
	/// Shows the yes no sub.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="subTitle">Sub title.</param>
	/// <param name="message">Message.</param>
	/// <param name="colorL">ColorL.</param>
	/// <param name="labelL">Label L.</param>
	/// <param name="actionL">Action L.</param>
	/// <param name="colorR">ColorR.</param>
	/// <param name="labelR">Label R.</param>
	/// <param name="actionR">Action R.</param>
	/// <param name="actionClosed">Action closed.</param>
	/// <param name="dialogSE">Dialog SE.</param>
	public static GameObject ShowYesNoSub(
		string title, string subTitle, string message,
		ButtonColor colorL = ButtonColor.Red, 
		string labelL = "", 
		System.Action actionL = null,
		ButtonColor colorR = ButtonColor.Blue,
		string labelR = "", 
		System.Action actionR = null,
		System.Action actionClosed = null, 
		CommonDialogSE dialogSE = null, 
		bool ignoreBackKey = false,
		bool showCloseBtn = false) {
		
		CommonDialog dialog = CreateBaseDialog( CommonDialogSub, title, message, actionClosed, null, dialogSE, ignoreBackKey );
		if(dialog != null) {

			if(dialog.subTitleLabel != null) {
				dialog.subTitleLabel.text = subTitle;
			}

			dialog.m_onLeft = actionL;
			dialog.m_onRight = actionR;
			var Btn = CommonButton.Create(colorL, labelL, dialog.OnLeft);
			Btn.SetParent(dialog.buttonLeftLocator);
			var BtnR = CommonButton.Create(colorR, labelR, dialog.OnRight);
			BtnR.SetParent(dialog.buttonRightLocator);
			
			if( dialog.m_buttonCloseButtonEvent != null ) {
				dialog.m_buttonCloseButtonEvent.gameObject.SetActive(showCloseBtn);
			}
			return dialog.gameObject;
		}
		
		return null;
	}

	/// <summary>
	/// Shows the sub.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="subTitle">Sub title.</param>
	/// <param name="message">Message.</param>
	/// <param name="color">Color.</param>
	/// <param name="label">Label.</param>
	/// <param name="action">Action.</param>
	/// <param name="actionClosed">Action closed.</param>
	/// <param name="dialogSE">Dialog SE.</param>
	public static GameObject ShowOKSub(
		string title,
		string subTitle,
		string message,
		ButtonColor color = ButtonColor.Red,
		string label = "",
		System.Action action = null,
		System.Action actionClosed = null,
		CommonDialogSE dialogSE = null, 
		bool ignoreBackKey = false ) {
		
		CommonDialog dialog = CreateBaseDialog( CommonDialogSub, title, message, actionClosed, null, dialogSE, ignoreBackKey );
		if(dialog != null) {

			if( dialog.subTitleLabel != null )
			{
				dialog.subTitleLabel.text = subTitle;
			}

			dialog.m_onCenter = action;
			var Btn = CommonButton.Create(color, label, dialog.OnCenter);
			Btn.SetParent(dialog.buttonCenterLocator);
			
			return dialog.gameObject;
		}
		
		return null;
	}

	/// <summary>
	/// Closes the dialog.
	/// </summary>
	/// <param name="withoutAnimation">If set to <c>true</c> without animation.</param>
	public static void ClosePeekDialog(bool withoutAnimation = false) {

		CommonDialog dialog = UIManager.GetPeekDialog();
		if(dialog != null) {
			dialog.Close(withoutAnimation);
		}
	}

	/// <summary>
	/// Closes the dialog.
	/// </summary>
	/// <param name="withoutAnimation">If set to <c>true</c> without animation.</param>
	public static void CloseAllDialog(bool withoutAnimation = false) {

		// Relies on each Close popping the dialog from the UIManager stack straight away. If it
		// did not, this loop would never end.
		for(CommonDialog dialog=UIManager.GetPeekDialog(); dialog!=null; dialog=UIManager.GetPeekDialog()) {
			dialog.Close(withoutAnimation);	
		}
	}

	/// <summary>
	/// Close the specified withoutAnimation.
	/// </summary>
	/// <param name="withoutAnimation">If set to <c>true</c> without animation.</param>
	public void Close(bool withoutAnimation = false) {
		// Without animation the closed callback runs at once; otherwise it runs when the reverse
		// tween finishes.
		PopUp(withoutAnimation);
		if (withoutAnimation) {
			OnClosed();
		}
	}

	public void SetEventEnabled( bool enable )
	{
		if( this.m_colliders == null )
		{
			return;
		}
		foreach( Collider collider in this.m_colliders )
		{
			if( collider != null )
			{
				collider.enabled = enable;
			}
		}
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected void Awake() {

		// Includes inactive children so colliders on buttons that start hidden can still be
		// switched.
		m_colliders = gameObject.GetComponentsInChildren<Collider>( true );

		if( m_buttonLeftEvent != null ) {
			m_buttonLeftEvent.onClick += OnLeft;
		}
		
		if( m_buttonRightEvent != null ) {
			m_buttonRightEvent.onClick += OnRight;
		}

		if( m_buttonCenterEvent != null ) {
			m_buttonCenterEvent.onClick += OnCenter;
		}

		if( m_buttonCloseButtonEvent != null ) {
			m_buttonCloseButtonEvent.onClick += OnCloseButton;
			// The close button starts hidden; the factories turn it on only when asked.
			m_buttonCloseButtonEvent.gameObject.SetActive( false );
		}

		// Stops the open tween from playing before a factory has set up its finish callback.
		m_tweenScale.enabled = false;

		StaticManager.Push(gameObject);	
		UIManager.PushDialog(this);
	}

	/// <summary>
	/// Raises the left event.
	/// </summary>
	/// <param name="go">Go.</param>
	protected void OnLeft( GameObject go ) {

		// While opening or closing, clicks are ignored, which also prevents a second close after
		// the first has started.
		if(!IsTweenPlaying) {
			if(m_onLeft != null) {
				// A supplied callback replaces the default close, so that callback must close the
				// dialog itself if the dialog should go away.
				m_onLeft();
			} else {
				PopUp(false);
			}

			SeManager.PlaySE(m_leftSE);
		}
	}

	/// <summary>
	/// Raises the right event.
	/// </summary>
	/// <param name="go">Go.</param>
	protected void OnRight( GameObject go ) {
		
		if(!IsTweenPlaying) {
			if(m_onRight != null) {
				m_onRight();
			} else {
				PopUp(false);
			}

			SeManager.PlaySE(m_rightSE);
		}
	}
	
	/// <summary>
	/// Raises the center event.
	/// </summary>
	/// <param name="go">Go.</param>
	protected void OnCenter( GameObject go ) {
		
		if(!IsTweenPlaying) {

			if(m_onCenter != null) {
				m_onCenter();
			} else {
				PopUp(false);
			}
			
			SeManager.PlaySE(m_centerSE);
		}
	}

	/// <summary>
	/// Raises the close button event.
	/// </summary>
	/// <param name="go">Go.</param>
	protected void OnCloseButton( GameObject go ) {
		
		if(!IsTweenPlaying) {

			// The close button always closes the dialog, after its callback has run.
			if(m_onCloseButton != null) {
				m_onCloseButton();
			}
			PopUp(false);
			
			SeManager.PlaySE(m_closeSE);
		}
	}

	/// <summary>
	/// Raises the closed event.
	/// </summary>
	protected void OnClosed() {

		if(m_onClosed != null) {
			m_onClosed();
		}

		// The object is removed only after the closed callback, so the callback can still reach
		// the dialog.
		UIManager.RemoveUIObject(gameObject);
		
		//指定したオブジェクトの制御表示を行う(Open/Close)
		SwitchExec (true, false);
	}

	/// <summary>
	/// Pops up.
	/// </summary>
	/// <param name="withoutAnimation">If set to <c>true</c> without animation.</param>
	protected void PopUp( bool withoutAnimation = false ) {

		// Leaves the dialog stack at once, before the animation, so the next dialog becomes the
		// top one straight away.
		StaticManager.Pop(gameObject);	
		UIManager.PopDialog();

		if(!withoutAnimation) {

            if (m_onCloseStart != null)
            {
                m_onCloseStart();
            }

			// Replaces the open-finish callback, so m_isTweenPlaying stays true from here until
			// the dialog is removed.
			m_tweenScale.SetOnFinished( OnClosed );
			m_tweenScale.PlayReverse();
			m_isTweenPlaying = true;
		}
	}

	/// <summary>
	/// Sends the message back.
	/// </summary>
	void SendMessageBack() {
		// MessageWindow && tweenPlaying && ignory do nothing.
		if (IsTweenPlaying)	return;
        // Escape closes the dialog without running any button callback; only the closed callback
        // and OnAction_OnEscape run.
        if (m_ignoreBackKey) return;
        Close(false);
		SeManager.PlaySE(m_closeSE);
		if (OnAction_OnEscape != null) {
			OnAction_OnEscape ();
		}
	}
}
