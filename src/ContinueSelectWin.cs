using System;
using UnityEngine;

/// <summary>
/// Continue / item-use prompt on a common dialog: the left and right buttons run their callbacks
/// and close the prompt, and the panel shows the item kind, the count held and the count left after
/// using useNum.
/// </summary>
public class ContinueSelectWin : MonoBehaviour
{
	/// <summary>
	/// The item the prompt spends; it picks which of the item icons is shown.
	/// </summary>
	public enum ItemType
	{
		CP,
		POTREVIVE,
		FEVER,
		OTHER
	}

	private const string PrefabPath = "Assets/Resources/Prefabs/Common/panel_continue_select.prefab";

	/// <summary>
	/// One icon object per ItemType, in the enum's order.
	/// </summary>
	[SerializeField]
	private GameObject[] m_itemIcons;

	[SerializeField]
	private UILabel m_haveNum;

	[SerializeField]
	private UILabel m_afterNum;

	/// <summary>
	/// Root of the held/after counts.
	/// </summary>
	[SerializeField]
	private GameObject m_itemInfo;

	/// <summary>
	/// Root of the MP before/after labels, shown by SetMpInfo.
	/// </summary>
	[SerializeField]
	private GameObject m_mpInfo;

	[SerializeField]
	private UILabel m_mpNow;

	[SerializeField]
	private UILabel m_mpAfter;

	[SerializeField]
	private UIEventListener m_btnClose;

	private CommonDialog m_dialog;

	/// <summary>
	/// The dialog's message text.
	/// </summary>
	public string MessageText
	{
		get { return m_dialog != null ? m_dialog.MessageText : string.Empty; }
		set { if (m_dialog != null) { m_dialog.MessageText = value; } }
	}

	/// <summary>
	/// Opens the prompt. A button's callback that neither closes the prompt nor opens a dialog over
	/// it is followed by the prompt's closing (some callers close it themselves, some don't).
	/// showItemInfo shows the held/after counts; with playButtonSE, buttonSE is the sound of both
	/// buttons.
	/// </summary>
	public static ContinueSelectWin Open(string title, string message, string labelLeft, string labelRight, ItemType itemType, int haveNum, int useNum, Action onLeft, Action onRight, CommonDialogSE dialogSE = null, Action onClosed = null, bool ignoreBackKey = false, bool showCloseBtn = false, Action onCloseButton = null, bool showItemInfo = true, SECommonDef buttonSE = SECommonDef.BUTTON_OK, bool playButtonSE = false)
	{
		if (playButtonSE)
		{
			if (dialogSE == null)
			{
				dialogSE = new CommonDialogSE();
				dialogSE.open = SECommonDef.WINDOW_OPEN;
				dialogSE.close = SECommonDef.WINDOW_CLOSE;
			}
			dialogSE.left = buttonSE;
			dialogSE.right = buttonSE;
		}
		CommonDialog dialog = null;
		GameObject obj = CommonDialog.ShowOKDialogBase(PrefabPath, title, message, null, null, labelRight, ClosingAfter(onRight, () => dialog), labelLeft, ClosingAfter(onLeft, () => dialog), onClosed, onCloseButton, dialogSE, ignoreBackKey, showCloseBtn);
		if (obj == null)
		{
			return null;
		}
		dialog = obj.GetComponent<CommonDialog>();
		ContinueSelectWin win = obj.GetComponent<ContinueSelectWin>();
		if (win != null)
		{
			win.m_dialog = dialog;
			win.SetItem(itemType, haveNum, useNum);
			if (win.m_itemInfo != null)
			{
				win.m_itemInfo.SetActive(showItemInfo);
			}
			if (win.m_mpInfo != null)
			{
				win.m_mpInfo.SetActive(false);
			}
		}
		return win;
	}

	private static Action ClosingAfter(Action action, Func<CommonDialog> dialog)
	{
		if (action == null)
		{
			return null;
		}
		return () =>
		{
			action();
			if (dialog() != null && UIManager.GetPeekDialog() == dialog())
			{
				dialog().Close();
			}
		};
	}

	/// <summary>
	/// Shows the MP now and after the recovery.
	/// </summary>
	public void SetMpInfo(int now, int after)
	{
		if (m_mpInfo != null)
		{
			m_mpInfo.SetActive(true);
		}
		if (m_mpNow != null)
		{
			m_mpNow.text = now.ToString();
		}
		if (m_mpAfter != null)
		{
			m_mpAfter.text = after.ToString();
		}
	}

	/// <summary>
	/// Shows the close button and runs dlgt when it is tapped.
	/// </summary>
	public void SetCloseButtonDelegate(UIEventListener.VoidDelegate dlgt)
	{
		if (m_btnClose == null)
		{
			return;
		}
		m_btnClose.gameObject.SetActive(true);
		m_btnClose.onClick += dlgt;
	}

	private void SetItem(ItemType itemType, int haveNum, int useNum)
	{
		if (m_itemIcons != null)
		{
			for (int i = 0; i < m_itemIcons.Length; i++)
			{
				if (m_itemIcons[i] != null)
				{
					m_itemIcons[i].SetActive(i == (int)itemType);
				}
			}
		}
		if (m_haveNum != null)
		{
			m_haveNum.text = haveNum.ToString();
		}
		if (m_afterNum != null)
		{
			m_afterNum.text = (haveNum - useNum).ToString();
		}
	}
}
