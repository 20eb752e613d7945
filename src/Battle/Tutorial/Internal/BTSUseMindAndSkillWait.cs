/*
 * Waits until the mind has been used exactly mindNum times and the skill at least skillNum times.
 * It counts button presses and shows them in mission slot missionUIIdx for mind and missionUIIdx +
 * 1 for skill. Prepare unfreezes alive characters and sets colliders and masks from isPlayable.
 * Update keeps enemies frozen and plays each slot's clear animation once when its count matches
 * the target. It also counts down each timer once its button has been pressed.
 */
namespace Battle.Tutorial.Internal
{
	/// <summary>
	/// 指定した技発動。指定した固有技発動
	/// </summary>
	public class BTSUseMindAndSkillWait : BTSBase
	{
		private bool hasMindButtonClicked;
		private bool hasSkillButtonClicked;

		/// <summary>
		/// These countdowns start only after the first press of their button. Update needs both at
		/// zero or below, so the step lasts at least 1 second after the mind press and 3 seconds
		/// after the skill press.
		/// </summary>
		private float waitMindTimer = 1f;
		private float waitSkillTimer = 3f;

		private int skillNum;
		private int mindNum;
		private int skillCount;
		private int mindCount;
		private int missionUIIdx;
		bool isClearAnimSkill;
		bool isClearAnimMind;
		/// <summary>
		/// When false, Exit does nothing and collider and mask state is left as it is;
		/// BTSUseMindAndSkillAndDestroyEnemy passes false.
		/// </summary>
		bool isExit = true;

		public BTSUseMindAndSkillWait(int skillNum_, int mindNum_, int missionUIIdx_ = 0, bool isExit_ = true)
		{
			this.skillNum = skillNum_;
			this.mindNum = mindNum_;
			this.skillCount = 0;
			this.mindCount = 0;
			this.missionUIIdx = missionUIIdx_;
			this.isExit = isExit_;
		}

		public override void Prepare()
		{
			Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.All, Battle.TagStatus.AliveActive).ReadonlyForEach(chara => chara._animInfo.ChangeStopState(false));
			BTCollider.AllChara(this.isPlayable);
			BTCollider.Ground(this.isPlayable);
			BTCollider.ShipArea(this.isPlayable);
			panelTutorial.MaskColliderEnable(!this.isPlayable);
			UIManager.EventMaskSwitch(PanelType.Main, this.isPlayable);
			this.hasMindButtonClicked = false;

			// A press hides the mind button, fires OnClickExecSpMind and refreshes the mind slot
			// with the new count.
			panelTutorial.ShowUseMind(go =>
			{
				this.hasMindButtonClicked = true;
				panelTutorial.HideUseMind();
				// 奥儀発動
				InterfaceManager.Get().OnClickExecSpMind();
				mindCount++;
				panelTutorial.RenewMissionCount(this.missionUIIdx, this.mindCount, this.mindNum);
			});
			panelTutorial.RenewMissionCount(this.missionUIIdx, this.mindCount, this.mindNum);


			this.hasSkillButtonClicked = false;
			panelTutorial.ShowUseSkill(go =>
			{
				this.hasSkillButtonClicked = true;
				panelTutorial.HideUseSkill();
				// 固有技発動
				InterfaceManager.Get().OnClickExecSpSkill();
				skillCount++;
				panelTutorial.RenewMissionCount(this.missionUIIdx + 1, this.skillCount, this.skillNum);
			});
			panelTutorial.RenewMissionCount(this.missionUIIdx + 1, this.skillCount, this.skillNum);
		}

		public override bool Update()
		{
			Battle.CharaManager.Search(Battle.TagChara.Enemy, Battle.TagMove.All, Battle.TagStatus.All).ReadonlyForEach(chara => chara._animInfo.ChangeStopState(true));

			if (hasMindButtonClicked)
			{
				if (mindCount == mindNum && !isClearAnimMind)
				{
					panelTutorial.MissionCountAnimation(this.missionUIIdx, "tutorial_theme_CLEAR");
					isClearAnimMind = true;
				}
				waitMindTimer -= DeltaTime;
			}
			if (hasSkillButtonClicked)
			{
				if (skillCount == skillNum && !isClearAnimSkill)
				{
					panelTutorial.MissionCountAnimation(this.missionUIIdx + 1, "tutorial_theme_CLEAR");
					isClearAnimSkill = true;
				}
				waitSkillTimer -= DeltaTime;
			}

			// Mind needs an exact match, but skill accepts any count at or above skillNum. For
			// example, with both targets at 1, the step ends once 1 second has passed since the
			// mind press and 3 seconds since the skill press.
			if (mindCount == mindNum && waitMindTimer <= 0f && skillCount >= skillNum && waitSkillTimer <= 0f)
			{
				return true;
			}
			return false;
		}

		public override void Exit()
		{
			if (isExit)
			{
				BTCollider.AllChara(false);
				BTCollider.Ground(false);
				BTCollider.ShipArea(false);
				Battle.CharaManager.AllChara().ReadonlyForEach(chara => chara._animInfo.ChangeStopState(true));
				panelTutorial.MaskColliderEnable(true);
				UIManager.EventMaskSwitch(PanelType.Main, true);
			}
		}
	}

}
