/*
 * One selectable character entry in a list. Setup fills in the title and badge count and stores
 * the click callback. Start hooks the button so that it reports the stored index and TitleId.
 * SetSelected disables the collider and swaps the sprite and title colour for the chosen entry.
 */
using System;
using UnityEngine;

public class MissionSelectCharaContainer : MonoBehaviour
{
	public int TitleId = 990;

	#region UI Parts

	[SerializeField] private UILabel title;
	[SerializeField] private NotificationContext.BadgeInfo questNum;
	[SerializeField] public UISprite sprBack;
	[SerializeField] public BoxCollider colliderButton;

	//--------------------------------------
	//	colors
	//--------------------------------------
	[SerializeField] private Color colorTitleNormal;
	[SerializeField] private Color colorTitleSelected;
	#endregion

	private int index;
	public Action<int, int> onClickAction;
	#region Get Set

	public UIEventListener clickBtn;

	public int QuestNum { set { NotificationContext.SetBadgeNum(questNum, value); } }

	#endregion

	#region MonoBehaviour methods

	void Start()
	{
		clickBtn.onClick = delegate (GameObject self)
		{
			// Reads index and TitleId at click time, so the values reported are those set by the
			// most recent Setup.
			if(onClickAction != null) onClickAction(index, TitleId);
		};
	}

	#endregion

	public void Setup(string charaTitle, int title_id, int num, int index, Action<int, int> onClick)
	{
		onClickAction = onClick;
		title.text = charaTitle;
		QuestNum = num;
		TitleId = title_id;
		this.index = index;
	}

	public void SetSelected(bool isSelected)
	{
		//--- now selected
		if(colliderButton)
		{
			// A selected entry cannot be clicked again until it is deselected.
			colliderButton.enabled = !isSelected;
		}
		if(sprBack)
		{
			sprBack.spriteName = isSelected ? "uq_plate2_story_selected" : "uq_plate2_story";
		}
		if(title)
		{
			title.color = isSelected ? colorTitleSelected : colorTitleNormal;
		}
	}
}
