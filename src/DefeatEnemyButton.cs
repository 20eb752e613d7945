/*
 * Fills one enemy button in a list from a server detail, or hides the button when given null. The
 * user's entry flag chooses which of two DefeatEnemyInformation panels shows and receives the
 * data. The pointer shows whether the gauge is above zero, and taps go to the caller's callback.
 */
using System;
using UnityEngine;

public class DefeatEnemyButton : MonoBehaviour
{
	[SerializeField]
	private DefeatEnemyInformation info_normal;

	[SerializeField]
	private DefeatEnemyInformation info_large;

	[SerializeField]
	private GameObject pointer_active;

	[SerializeField]
	private GameObject pointer_inactive;

	[SerializeField]
	private UIEventListener btn;

	public SSvGekitaiEventDetail Data { get; private set; }

	public void Hide()
	{
		// Passing null hides the button and leaves the previous Data in place.
		SetData(null, first: false, bonus_max: false, null);
	}

	public void SetData(SSvGekitaiEventDetail data, bool first, bool bonus_max, Action<GameObject> onClick)
	{
		if (data == null)
		{
			base.gameObject.SetActive(value: false);
			return;
		}
		Data = data;
		SSvGekitaiEventDetailBase detail_base = data.detail_base;
		SSvGekitaiEventDetailUser detail_user = data.detail_user;
		base.gameObject.SetActive(value: true);
		if (detail_user.is_entry != 0)
		{
			info_normal.gameObject.SetActive(value: false);
			info_large.gameObject.SetActive(value: true);
			info_large.SetData(data, first, bonus_max, onClick);
		}
		else
		{
			info_normal.gameObject.SetActive(value: true);
			info_large.gameObject.SetActive(value: false);
			info_normal.SetData(data, first, bonus_max, onClick);
		}
		bool flag = detail_user.gauge_now > 0;
		pointer_active.SetActive(flag);
		pointer_inactive.SetActive(!flag);
		// Assigned with =, so calling SetData again replaces the earlier tap handler instead of
		// stacking it.
		btn.onClick = delegate(GameObject g)
		{
			onClick(g);
		};
	}
}
