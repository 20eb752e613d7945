/*
 * List cell for one unit. Setup wires the tap handler, loads the unit icon texture and its effect,
 * and shows the badge count.
 */
using UnityEngine;
using System;

namespace UnitQuest
{
	public class UnitQuestUnitCell : MonoBehaviour
    {
        public Action<int> OnTapUnit;

        [SerializeField]
        private UIEventListener btn;
        [SerializeField]
        private UITexture unitIcon;
        [SerializeField]
        private NotificationContext.BadgeInfo badgeinfo;

		private void Start()
        {
		}

        private void OnDestroy()
        {
        }

        public void Setup(UnitInfo unitinfo, Action<int> onClick)
        {
			// The lambda captures unitinfo, so each tap reports the base ID given at setup.
			// Calling Setup again replaces the handler.
			this.btn.onClick = (GameObject go) => {
                if (onClick != null) {
                    onClick(unitinfo.unitBaseID);
                }
            };

            TextureLoader.SetID(this.unitIcon, TextureUtil.Path.UNIT_ICON, unitinfo.unitBaseID);
            IconBaseManager.SetEffect(this.unitIcon.transform, unitinfo.unitBaseID, false, false, false);
            NotificationContext.SetBadgeNum(this.badgeinfo, unitinfo.badgeNum);
        }
	}
}
