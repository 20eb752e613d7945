/*
 * Shows one selectable row with a title and up to two subtitle lines, and reports a click or a
 * long press with the row's number. Setup fills the labels and installs the input handlers. Update
 * turns the press state those handlers set into a long press.
 */
using System;
using UnityEngine;

public class ScenarioContainer : MonoBehaviour
{
	[SerializeField]
	private UILabel				messageLabel;
	[SerializeField]
	private UILabel				subMessageLabel1;
	[SerializeField]
	private UILabel				subMessageLabel2;
	[SerializeField]
	private UILabel				subMessageLabel3;
	[SerializeField]
	private GameObject			other;
	[SerializeField]
	private GameObject			playIcon;
	[SerializeField]
	private UIEventListener		clickEvent;
	public Action<int>			onClicked;
	public Action<int> onPressed;
	private int					universalNum;
	private float pressTimer;
	private bool isPressed;

	private void Awake()
	{
		playIcon.SetActive(false);
    }

    private void Update()
    {
		if(isPressed)
		{
			// While held, time builds up; past IconBaseManager.LongPressTime onPressed fires once
			// and the press is cleared, so holding longer does not fire again. With no onPressed
			// set, nothing fires.
			if((pressTimer += Time.deltaTime) > IconBaseManager.LongPressTime && onPressed != null)
            {
				onPressed.Invoke(universalNum);
				pressTimer = 0;
				isPressed = false;
            }
		}
		else
        {
			pressTimer = 0;
        }
    }

    public void Setup(string message
	                 ,int    universalNum
	                 ,bool   showPlayBtn = false
	                 ,string subTitle = null)
	{
		messageLabel.text = message;
		this.universalNum = universalNum;
		playIcon.SetActive(showPlayBtn);
		pressTimer = 0;
		isPressed = false;

		if(string.IsNullOrEmpty(subTitle))
		{
        	subMessageLabel1.gameObject.SetActive(false);
			subMessageLabel2.gameObject.SetActive(false);
			subMessageLabel3.gameObject.SetActive(false);
			other.gameObject.SetActive(false);
			messageLabel.transform.localPosition = Vector3.zero;
        }
        else
        {
			// With subtitles the title moves up 10 units to make room below it.
			messageLabel.transform.localPosition = Vector3.up * 10;

			// "A" shows only the first sub label; "A/B" shows labels two and three; "A/B/C" also
			// turns on other, though the third part's text is not shown.
			var subTitles = subTitle.Split('/');

			if(subTitles.Length < 2)
			{
				subMessageLabel1.text = subTitles[0];
				subMessageLabel1.gameObject.SetActive(true);
				subMessageLabel2.gameObject.SetActive(false);
				subMessageLabel3.gameObject.SetActive(false);
				other.gameObject.SetActive(false);
			}
			else
			{
				subMessageLabel2.text = subTitles[0];
				subMessageLabel3.text = subTitles[1];
				subMessageLabel1.gameObject.SetActive(false);
				subMessageLabel2.gameObject.SetActive(true);
				subMessageLabel3.gameObject.SetActive(true);
				other.gameObject.SetActive(subTitles.Length > 2);
			}
        }

		// Handlers are assigned, not added, so calling Setup again on a reused row replaces them.
		clickEvent.onClick = (self) => 	
		{
			if (onClicked != null)
			{
				onClicked(this.universalNum);
			}
		};

		clickEvent.onPress = (self, isPressed) =>
		{
			this.isPressed = isPressed;
		};

		clickEvent.onDrag = (self, delta) => 
		{
            // A drag of more than 4 units (squared length above 16) cancels the pending long
            // press.
            if(delta.sqrMagnitude > 16)
            {
				pressTimer = 0;
				this.isPressed = false;
			}
		};
	}
}
