/*
 * Builds a modal dialog on a WindowBase, backed by a static pool of group names. OpenSelf tags the
 * dialog, hooks the window events and opens the window. Close disables input, reports Status
 * through onClose and closes the window; the window's closed event then clears the group and
 * returns its name to the pool. ClearAllDialog runs when a scene is removed and clears every group
 * in use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUIを使ったモーダルダイアログ
/// </summary>
public class ModalDialog : MonoBehaviour {

	public static readonly string tagName = "modal_dialog";
	public static readonly string groupPrefix = "modal_dialog_";

	/*
	インスタンス化するときに存在しない画面を関連付けしてしまうと都合が悪いので
	任意で利用できるグループ名のプールをもっておき利用する。
	*/
	static List<string> groupNamePool = new List<string>(5);
	/// <summary>
	/// Names below index count are in use and names from count up are free, so the pool grows only
	/// when every name is taken.
	/// </summary>
	static int count = 0;

	/// <summary>モーダルダイアログ自身を開いた直後のイベント</summary>
	public System.Action onOpened;
	
	/// <summary>モーダルダイアログ自身を閉じたあとのイベント</summary>
	public System.Action onClosed;

	/// <summary>モーダルダイアログ自身を閉じる前のイベント</summary>
	public System.Action<int> onClose;

	[SerializeField]
	WindowBase window;
	public WindowBase Window { get { return window; } }

	public int Status { get; set; }

	static ModalDialog()
	{
		SceneManager.SetRemovedSceneDelegate(ClearAllDialog);
	}

	/// <summary>
	/// ダイアログを開いているかどうかの取得
	/// </summary>
	public static bool IsOpened
	{
		get { return null != GameObject.FindWithTag(tagName); }
	}

	/// <summary>ダイアログを開く</summary>
	public void OpenSelf(string groupName, UIEventListener closeEvent = null)
	{
		this.tag = tagName;

		Status = 0;

		window.OpenedDelegate += _=>
		{
			if(onOpened != null) onOpened();
		};
		window.ClosedDelegate += _ =>
		{
			if(onClosed != null) onClosed();

			UIManager.ClearGroup(groupName);
			BackGroupName(groupName);
		};

		if(closeEvent != null)
		{
			closeEvent.onClick += _=>
			{
				Close();
			};
		}
		window.CloseButtonDelegate += _=>
		{
			Close();
		};

		window.Open(SECommonDef.NONE, true);
	}

	bool disableEvents;
	public void DisableEvents(bool tf = true)
	{
		if(!tf)
		{
			if(disableEvents) SystemFunction.EnableEvents(window.gameObject, true);
		}
		else if(!disableEvents)
		{
			SystemFunction.DisableEvents(window.gameObject, true);
		}
		disableEvents = tf;
	}

	/// <summary>
	/// ダイアログを閉じる
	/// </summary>
	public virtual void Close()
	{
		if(disableEvents)
		{
			SystemFunction.ClearEvents(window.gameObject);
		}
		else
		{
			SystemFunction.DisableEvents(window.gameObject);
		}
		disableEvents = true;
		if(onClose != null) onClose(Status);

		if(!window.IsClosing) window.Close(SECommonDef.NONE, true);
	}

	#region public static function

	public static string GetGroupName()
	{
		if(count == groupNamePool.Count)
		{
			// With two names in use and none free, this adds a third name ending in 2.
			groupNamePool.Add(groupPrefix + groupNamePool.Count.ToString());
		}
		string groupName = groupNamePool[count];
		count++;
		return groupName;
	}

	public static void BackGroupName(string groupName)
	{
		int index = groupNamePool.IndexOf(groupName);
		// Swaps the returned name with the last in-use name. Returning index 0 of three in use
		// moves name 2 to index 0 and the returned name to index 2. Names already free are
		// ignored, so returning a name twice does nothing.
		if(index != -1 && index < count)
		{
			count--;
			groupNamePool[index] = groupNamePool[count];
			groupNamePool[count] = groupName;
		}
	}

	public static void ClearAllDialog()
	{
		for(int i = 0; i < count; i++)
		{
			UIManager.ClearGroup(groupNamePool[i]);
		}
		count = 0;
	}
	#endregion
}
