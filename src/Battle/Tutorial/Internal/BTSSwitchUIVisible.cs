/*
 * In Prepare, shows, hides or retitles one tutorial panel element, then finishes on the first
 * Update. MissionTitle goes to RenewMissionTitle. The three mission count types go to slots 0, 1
 * and 2 of RenewMissionCountTitle. Every other BTSUIObjectType goes to ShowUIObject or
 * HideUIObject, depending on objectVisible.
 */
namespace Battle.Tutorial.Internal
{
	using Battle.Tutorial.UI;

	public class BTSSwitchUIVisible : BTSBase
	{
		private readonly BTSUIObjectType switchType;
		private readonly bool objectVisible;
		/// <summary>
		/// Stays empty when the two-argument constructor is used, so title updates then pass an
		/// empty string.
		/// </summary>
		private string title = string.Empty;

		public BTSSwitchUIVisible(BTSUIObjectType switchObjectType, bool objectVisible)
		{
			this.switchType = switchObjectType;
			this.objectVisible = objectVisible;
			this.isPlayable = false;
		}
		public BTSSwitchUIVisible(string title_,BTSUIObjectType switchObjectType, bool objectVisible)
		{
			this.switchType = switchObjectType;
			this.title = title_;
			this.objectVisible = objectVisible;
			this.isPlayable = false;
		}

		public override void Prepare()
		{
			if (this.switchType == BTSUIObjectType.MissionTitle)
			{
				panelTutorial.RenewMissionTitle(title, this.objectVisible);
			}
			else if (this.switchType == BTSUIObjectType.MissionCount)
			{
				panelTutorial.RenewMissionCountTitle(0, title, this.objectVisible);
			}
			else if (this.switchType == BTSUIObjectType.MissionCount2)
			{
				panelTutorial.RenewMissionCountTitle(1, title, this.objectVisible);
			}
			else if (this.switchType == BTSUIObjectType.MissionCount3)
			{
				panelTutorial.RenewMissionCountTitle(2, title, this.objectVisible);
			}
			else if (this.objectVisible)
			{
				panelTutorial.ShowUIObject(this.switchType);
			}
			else
			{
				panelTutorial.HideUIObject(this.switchType);
			}
		}

		public override bool Update()
		{
			return true;
		}
	}

}
