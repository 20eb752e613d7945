/*
 * Static helpers that drive a notification badge from a count or from a text, hiding the badge's
 * GameObject when there is nothing to show.
 */
using System;
using UnityEngine;

public class NotificationContext
{
    #region バッジ関連ロジック
    [Serializable]
    public class BadgeInfo
    {
        public GameObject obj;
        public UILabel    label;
        public UISprite   sprite;
    }

    /// <summary>
    /// Highest count shown as a number; above it the badge switches to the overflow sprite.
    /// </summary>
    private const int NotificationNum = 99;

    private const string BadgeMaxSpriteName = "icon_infobadge_99over";
    private const string BadgeSpriteName = "icon_infobadge";

    /// <summary>
    /// Zero or negative hides the badge, and 1 to 99 shows the number on the normal sprite. For
    /// example, 150 shows the overflow sprite with an empty label.
    /// </summary>
    public static void SetBadgeNum(BadgeInfo info, int num)
    {
        if(num <= 0)
        {
            info.obj.gameObject.SetActive(false);
            return;
        }

        info.obj.gameObject.SetActive(true);

        if (num > NotificationNum)
        {
            info.sprite.spriteName = BadgeMaxSpriteName;
            info.label.text = string.Empty;
        }
        else
        {
            info.sprite.spriteName = BadgeSpriteName;
            info.label.text = num.ToString();
        }
    }

    /// <summary>
    /// A null or empty string hides the badge; any other text is shown unchanged on the normal
    /// sprite, with no length limit.
    /// </summary>
    public static void SetBadgeTxt(BadgeInfo info, string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            info.obj.gameObject.SetActive(false);
            return;
        }

        info.obj.gameObject.SetActive(true);
        info.sprite.spriteName = BadgeSpriteName;
        info.label.text = str;
    }
    #endregion バッジ関連ロジック
}
