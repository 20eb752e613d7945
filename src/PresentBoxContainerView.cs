using System;
using UnityEngine;

public class PresentBoxContainerView : MonoBehaviour
{
	/// <summary>
	/// Set by the detailed SetInfo and called by the button handler wired in Start, with this view
	/// as the argument; when it is null, clicks do nothing.
	/// </summary>
	private Action<PresentBoxContainerView> onClickAction;
	public UIEventListener onClickBtn;
	[SerializeField]
	private BoxCollider touchCollider;
	[SerializeField]
	private GameObject[] displayTypes;
	[SerializeField]
	private UILabel presentName;
	[SerializeField]
	private UILabel presentNum;
	[SerializeField]
	private UILabel description;
	[SerializeField]
	private UITexture texture;
	[SerializeField]
	private GameObject specificIcon;
	[SerializeField]
	private UILabel timeLabel;
	[SerializeField]
	private UILabel selectLabel;
	private int pid;
	private long uid;
	private int selectIndex;

	public int GetPID
	{
		get
		{
			return this.pid;
		}
	}

	public long GetUID
	{
		get
		{
			return this.uid;
		}
	}

	public string Description
	{
		set
		{
			this.description.text = value;
		}
	}

	public string PresentName
	{
		set
		{
			this.presentName.text = value;
		}
	}

	public string PresentNum
	{
		set
		{
			this.presentNum.text = value;
		}
	}

	public int SelectIndex
	{
		get
		{
			return this.selectIndex;
		}
		set
		{
			// Without a select label the setter returns before storing the value, so the getter
			// keeps reporting the old index.
			if (this.selectLabel == null)
			{
				return;
			}
			this.selectIndex = value;
			// A positive index shows its number and the SELECTED look, so 2 shows "2"; zero or
			// below hides the label and returns to NORMAL, which also clears a DIMMED look.
			if (this.selectIndex > 0)
			{
				this.selectLabel.gameObject.SetActive(true);
				this.selectLabel.text = value.ToString();
				this.ChangeDisplayType(PresentBoxContainerView.DisplayType.SELECTED);
			}
			else
			{
				this.selectLabel.gameObject.SetActive(false);
				this.ChangeDisplayType(PresentBoxContainerView.DisplayType.NORMAL);
			}
		}
	}

	private void Start()
	{
		this.specificIcon.SetActive(false);
		// The handler reads onClickAction when the click happens, so a later SetInfo can swap the
		// callback without wiring the button again.
		this.onClickBtn.onClick = delegate(GameObject go)
		{
			if (this.onClickAction != null)
			{
				this.onClickAction(this);
			}
		};
	}

	public void SetInfo(SSvPresentList present, Action<PresentBoxContainerView> clickAction = null, bool dimmed = false)
	{
		// If present.r_time != 0L the present has an expiration
		string colorIndex = null;
		long expirationTime = 0L;			// If present.r_time == 0L expiration is not used
		string timeLimitString = null;		// Format string for the expiration time
		bool colorIsYellow = false;			// If present has expiration color is yellow

		// An r_time of 0 leaves expirationTime at 0, which makes the detailed SetInfo hide the
		// time label.
		if (present.r_time != 0L)
		{
			timeLimitString = Localization.Get("PRESENTBOX_LIMIT");
			expirationTime = present.r_time;
			colorIsYellow = true;
		}

		this.SetInfo(present.uid, present.text, present.type, present.pid, present.num, timeLimitString, 
			expirationTime, clickAction, dimmed, colorIndex, colorIsYellow);
	}

	public void SetInfo(SSvPresentHistoryList present, Action<PresentBoxContainerView> clickAction = null, bool dimmed = false)
	{
		// Decide whether the history entry was received or sold
		//   => the time label shows the matching date text
		string colorIndex = null;
		// An is_sell of 0 picks the received-date text, and any other value picks the sold-date
		// text.
		string historyaction = present.is_sell == 0 ? "PRESENTBOX_GET_DATE" : "PRESENTBOX_SELL_DATE";	 

		this.SetInfo(present.uid, present.text, present.type, present.pid, present.num, Localization.Get(historyaction), 
			present.time, clickAction, dimmed, colorIndex, false);
	}

	public void SetInfo(long uId, string text, int pType, int pId, int pNum, string timeformat, long time = -1L, Action<PresentBoxContainerView> clickAction = null, bool dimmed = false, string presentName = null, bool colorIsYellow = false)
	{
		this.uid = uId;
		this.pid = pId;
		this.Description = text;
		this.presentName.color = ((!colorIsYellow) ? Color.white : Color.yellow);
		this.PresentName = ItemContext.GetPrizeName(pType, pId, false);
		// The texture is cleared before loading so that a reused view starts without the previous
		// entry's image.
		this.texture.mainTexture = null;
		ItemContext.LoadTexture(this.texture, pType, this.pid);
		// Only 0 hides the label, so the default of -1 still shows a date; the time is scaled from
		// seconds to milliseconds, so 1500 becomes 1500000, then formatted into timeformat.
		if (time == 0L)
		{
			this.timeLabel.gameObject.SetActive(false);
		}
		else
		{
			this.timeLabel.gameObject.SetActive(true);
			this.timeLabel.text = string.Format(timeformat, TimeUtil.Date2String(TimeUtil.GetDateTime(time * 1000L, true), TimeUtil.DATE_TYPE.DATETIME_S));
		}
		// A count of 0 hides the number label instead of showing "0".
		if (pNum == 0)
		{
			this.presentNum.gameObject.SetActive(false);
		}
		else
		{
			this.PresentNum = pNum.ToString();
			this.presentNum.gameObject.SetActive(true);
		}
		this.onClickAction = clickAction;
		// Applied last, so a new entry always starts as NORMAL or DIMMED and any earlier selection
		// look is replaced.
		this.ChangeDisplayType((!dimmed) ? PresentBoxContainerView.DisplayType.NORMAL : PresentBoxContainerView.DisplayType.DIMMED);
	}

	public void ChangeDisplayType(PresentBoxContainerView.DisplayType type)
	{
		// The loop covers NORMAL, SELECTED and DIMMED and leaves out MAX.
		for (int i = 0; i < 3; i++)
		{
			this.displayTypes[i].SetActive(type == (PresentBoxContainerView.DisplayType)i);
		}
	}

	public enum DisplayType
	{
		NORMAL,
		SELECTED,
		DIMMED,
		MAX
	}
}
