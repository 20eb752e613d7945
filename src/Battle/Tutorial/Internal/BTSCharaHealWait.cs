using Battle.Tutorial.UI;

namespace Battle.Tutorial.Internal
{
	/// <summary>
	/// Releases every unit and all touch areas until the given unit, docked in the ship for its
	/// repair (inactive there), is active again, then freezes everything again.
	/// </summary>
	public class BTSCharaHealWait : BTSBase
	{
		private int healWaitIndex = 0;
		private CharaBehavior healWaitChara;

		public BTSCharaHealWait(int healWaitCharaIndex)
		{
			healWaitIndex = healWaitCharaIndex;
		}

		override public void Prepare()
		{
			healWaitChara = CharaManager.Search(SearchTag.PlayerCharaAll)
				.FirstOrNull((CharaBehavior chara) => { return chara._charaParamInfo.index == healWaitIndex; });

			BTCollider.AllChara(true);
			BTCollider.Ground(true);
			BTCollider.ShipArea(true);

			CharaManager.AllChara().ReadonlyForEach((CharaBehavior chara) => { chara._animInfo.ChangeStopState(false); });
		}

		override public bool Update()
		{
			// Throws if no player unit has healWaitIndex, since the search result is used without
			// a null check.
			return healWaitChara._charaParamInfo.isActive;
		}

		override public void Exit()
		{
			BTCollider.AllChara(false);
			BTCollider.Ground(false);
			BTCollider.ShipArea(false);

			CharaManager.AllChara().ReadonlyForEach((CharaBehavior chara) => { chara._animInfo.ChangeStopState(true); });
		}
	}
}
