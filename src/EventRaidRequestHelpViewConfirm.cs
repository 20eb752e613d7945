/*
 * Explains that help cannot be requested, either after a defeat or when the raid is close to
 * expiring. It shows a boss info card and three buttons whose actions come from the caller. Awake
 * builds the card from a template under rootBossInfo, so Init must run after Awake. When the
 * player is not in a guild, Init shows a warning and disables the right button.
 */
using System;
using UnityEngine;
using Heaven.Linq;

/// <summary>
/// 助けてくれる人を募集できないダイアログ
/// </summary>
public class EventRaidRequestHelpViewConfirm : WindowBase
{
	public enum TYPE
	{
		/// <summary>
		/// 負け
		/// </summary>
		FAIL_DEFEAT,
		/// <summary>
		/// 期限切れ間近
		/// </summary>
		NEAR_EXPIRE
	}

	[SerializeField]
	GameObject instObjBossInfo;
	[SerializeField]
	Transform rootBossInfo;
	[SerializeField]
	UILabel txtStatusTitle;
	[SerializeField]
	UILabel txtMessage;
	[SerializeField]
	UILabel txtMessage2;
	[SerializeField]
	GameObject guildWarning;
	[SerializeField]
	UIEventListener btnLeft;
	[SerializeField]
	UIEventListener btnCenter;
	[SerializeField]
	UIEventListener btnRight;

	EventRaidBossListItem bossInfo;

	public void Init(EventRaidRequestHelpViewConfirm.TYPE type, SSvRaidBossInfo raidBoss, bool isGuildBelong, Action clickLeftBtn, Action clickCenterBtn, Action clickRightBtn = null)
	{
		// Any type other than FAIL_DEFEAT uses the EXPIRE keys.
		txtStatusTitle.text = Localization.Get(type == TYPE.FAIL_DEFEAT ? "EVENT_RAID_REQUEST_HELP_CONFIRM_STATUS_FAIL" : "EVENT_RAID_REQUEST_HELP_CONFIRM_STATUS_EXPIRE");
		txtMessage.text = Localization.Get(type == TYPE.FAIL_DEFEAT ? "EVENT_RAID_REQUEST_HELP_CONFIRM_MESSAGE_FAIL" : "EVENT_RAID_REQUEST_HELP_CONFIRM_MESSAGE_EXPIRE");
		txtMessage2.text = string.Empty;
		// The second message is always empty and is enabled only for FAIL_DEFEAT.
		txtMessage2.enabled = type == TYPE.FAIL_DEFEAT;

		btnLeft.onClick =
			delegate(GameObject go)
			{
				if (clickLeftBtn != null)
				{
					clickLeftBtn();
				}
			};
		btnCenter.onClick =
			delegate(GameObject go)
			{
				if (clickCenterBtn != null)
				{
					clickCenterBtn();
				}
			};
		// clickRightBtn defaults to null, and then the right button does nothing when pressed.
		btnRight.onClick =
			delegate(GameObject go)
			{
				if (clickRightBtn != null)
				{
					clickRightBtn();
				}
			};

		// ギルド警告
		guildWarning.gameObject.SetActive(!isGuildBelong);
		// 警告がある場合はフレ申請が使えない
		if (isGuildBelong == false)
		{
			// ボタンを使用不可に
			BoxCollider boxCollider = btnRight.GetComponent< BoxCollider >();
			// Turning off the collider blocks taps; graying every child widget also makes the
			// button look disabled.
			if (boxCollider != null)
			{
				boxCollider.enabled = false;
			}
			// 見た目もグレーに
			UIWidget[] widgets = btnRight.GetComponentsInChildren< UIWidget >();
			foreach (UIWidget widget in widgets)
			{
				widget.color = UnityEngine.Color.gray;
			}
		}

		// ボスの情報
		bossInfo.Draw(EventRaidBossListItem.BG_PATTERN.NORMAL, raidBoss);
		bossInfo.SetUpper(false, string.Empty, EventRaidBossListItem.LABEL_ICON.NONE);
		bossInfo.SetLower(0, raidBoss.validtime);
	}

	protected override void Awake()
	{
		base.Awake();

		// ボス情報
		GameObject temp = (GameObject)GameObject.Instantiate(instObjBossInfo);
		// The local transform is reset after parenting, so the card sits at the root's origin with
		// unit scale.
		temp.transform.parent = rootBossInfo;
		temp.transform.localScale = UnityEngine.Vector3.one;
		temp.transform.localPosition = UnityEngine.Vector3.zero;
		temp.transform.localRotation = UnityEngine.Quaternion.identity;
		bossInfo = temp.GetComponent< EventRaidBossListItem >();
		// The card's collider is disabled so it does not react to taps inside this dialog.
		if (bossInfo.GetComponent< UnityEngine.Collider >() != null)
		{
			bossInfo.GetComponent< UnityEngine.Collider >().enabled = false;
		}
	}
}
