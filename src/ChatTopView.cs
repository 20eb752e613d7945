using UnityEngine;
using System;

/// <summary>
/// Chat top view.
/// </summary>
public class ChatTopView : MonoBehaviour
{
	[SerializeField]
	private Transform rootMessage;
	
	[SerializeField]
	private ObjectTransformer objTrans;
	
	[SerializeField]
	private ChatMessageLineView messageLine0;
	
	[SerializeField]
	private ChatMessageLineView messageLine1;
	SSvChatList displayMessage;
	SSvChatList stackMessage;
	
	[SerializeField]
	private int ShowChatMessageSize = 15;
	
	Procedure procedure = new Procedure();
	
	#region 内部制御
	
	// 表示状態 
	public void SetMessage( SSvChatList msg , bool isAnim = true )
	{
		if( null == msg )
		{
			return;
		}
		else if( displayMessage != null )
		{
			//  同じデータはスルー
			//  BAN過疎などで初回が入ったあと初回が戻った時などに起こりうる
			if( msg.user_id != -1 )//  拡張メッセージはデータの値の大きさ順のソートされていなし、uidはセッション？なので判定しない
			{
				// A message with the same uid as the one on display is dropped. Messages with
				// user_id -1 skip this check.
				if( msg.uid == displayMessage.uid )
				{
					return;
				}
			}
		}
		
		if( !isAnim )
		{
			SetMessageOnDefaultPos( msg );
		}
		else
		{
			stackMessage = msg;
		}
	}
	
	#endregion
	
	#region 外部向け操作
	
	public void ShowVisible( bool isShow )
	{
		if( rootMessage )
		{
			rootMessage.gameObject.SetActive( isShow );
		}
	}
	#endregion
	
	// MonoBehaviour 
	void Awake()
	{
		messageLine0.DrawMessage( null , 0 );
		messageLine1.DrawMessage( null , 0 );
		objTrans.SetPosToDefault_cb();
	}
	
	// MonoBehaviour 
	void Start()
	{
	}
	
	//  最初は流れ固定
	// MonoBehaviour 
	void Update()
	{
		if( this.procedure.Func != null )
		{
			this.procedure.Func();
		}
		
		//  移動中じゃない
		//  スタック済み
		if( this.procedure.Func == null && stackMessage != null )
		{
			// Setting Func here makes the next Update call Proc_Moving, and it also blocks another
			// move from starting until the current one ends.
			this.procedure.Func = Proc_Moving;
			displayMessage = stackMessage;
			stackMessage = null;
			
			messageLine1.DrawMessage( displayMessage , this.ShowChatMessageSize );
			objTrans.TransformToTarget_cb( false );
		}
	}
	
	
	void Proc_Moving()
	{
		if( !objTrans.IsTransforming() )
		{
			// SetMessageOnDefaultPos clears stackMessage. A message that arrived during the move
			// is saved here and put back, so it plays next.
			SSvChatList pending = stackMessage;
			SetMessageOnDefaultPos( this.displayMessage );
			stackMessage = pending;
		}
	}
	
	void SetMessageOnDefaultPos( SSvChatList msg )
	{
		stackMessage = null;
		displayMessage = msg;
		procedure.Func = null;
		
		objTrans.SetPosToDefault_cb();
		messageLine0.DrawMessage( msg , this.ShowChatMessageSize );
	}
}
