/*
 * Shows the skill button. A press unfreezes the chosen player character and fires its skill. While
 * a skill request is pending or the character is in the Skill or Combi state, Update keeps the
 * other alive, active player characters frozen. Once the character has left both states with no
 * request pending, Update freezes all of them and ends. If waitAfterSkill is false, it ends on the
 * first Update after the press. If it is true, it also ends after 3 seconds.
 */
namespace Battle.Tutorial.Internal
{
	public class BTSUseSkillWait : BTSBase
	{
		private bool hasSkillButtonClicked;
		private float waitTimer = 3f;
		private int useIndex;
		private CharaBehavior useChara;
		private bool waitAfterSkill;

		public BTSUseSkillWait(int useCharaIndex, bool waitAfterSkill = true)
		{
			this.useIndex = useCharaIndex;
			this.waitAfterSkill = waitAfterSkill;
		}

		public override void Prepare()
		{
			this.useChara = Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAll).FirstOrNull(chara => chara._charaParamInfo.index == this.useIndex);
			this.hasSkillButtonClicked = false;
			panelTutorial.ShowUseSkill(go =>
			{
				this.useChara._animInfo.ChangeStopState(false);
				this.hasSkillButtonClicked = true;
				panelTutorial.HideUseSkill();
				InterfaceManager.Get().OnClickExecSpSkill();
				// Using the skill of index 2 also moves the alive, active character with index 4
				// to cell (5, 0) and resets it to a standing wait facing left.
				if (this.useIndex == 2)
				{
					var 乙名 = Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).FirstOrNull(chara => chara._charaParamInfo.index == 4);
					if (乙名 != null)
					{
						乙名._transform.position = GroundManager.GetPos(5, 0, false);
						乙名._moveInfo.moveTarget = GroundManager.GetPos(5, 0, false);
						乙名._moveInfo.returnTarget = GroundManager.GetPos(5, 0, false);
						乙名._moveInfo.isMoveReq = false;
						乙名._moveInfo.enemyTarget = null;
						乙名._moveInfo.directionType = eDirectionType.LEFT;
						乙名._animInfo.SetState(eCharaState.Wait);
						乙名._charaMat.InitDirection(eDirectionType.LEFT);
					}
				}
			});
		}

		public override bool Update()
		{
			if (this.hasSkillButtonClicked)
			{
				if (!this.useChara._charaParamInfo.skillRequest && this.useChara._animInfo.state != eCharaState.Skill && this.useChara._animInfo.state != eCharaState.Combi)
				{
					Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).ReadonlyForEach(chara => chara._animInfo.ChangeStopState(true));
					return true;
				}
				Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).ReadonlyForEach(chara => chara._animInfo.ChangeStopState(chara != this.useChara));
				this.waitTimer -= DeltaTime;
				return !this.waitAfterSkill || this.waitTimer <= 0f;
			}
			return false;
		}
	}
}
