/*
 * Locks input at the start of a battle. For the BattleMove tutorial it turns off the mind action
 * of the player unit at MoveWaitCharaIndex, if that unit is alive and active. It then disables
 * ground and unit touch and shows the mask collider. Update returns true at once, so the step ends
 * on its first update and leaves this state to the steps after it.
 */
using Battle.Tutorial.UI;

namespace Battle.Tutorial.Internal
{
	public class BTSBattleStartWait : BTSBase
	{
		private BattleTutorialType tutorialType = BattleTutorialType.BattleMove;

		public BTSBattleStartWait(BattleTutorialType type)
		{
			isPlayable = false;
			tutorialType = type;
		}

		override public void Prepare()
		{
			switch (tutorialType)
			{
			case BattleTutorialType.BattleMove:
				CharaBehavior moveChara = 
					CharaManager.Search(SearchTag.PlayerCharaAliveActive)
						.FirstOrNull((CharaBehavior chara) => { return chara._charaParamInfo.index == BTSConstants.MoveWaitCharaIndex; });

				if(moveChara != null)
				{
					moveChara._battleParamInfo.isMindExec = false;
				}
				break;
			}

			BTCollider.Ground(false);
			BTCollider.AllChara(false);
			panelTutorial.MaskColliderEnable(true);
		}

		override public bool Update()
		{
			return true;
		}
	}
}
