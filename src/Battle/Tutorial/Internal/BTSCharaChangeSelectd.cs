/*
 * Puts every alive, active player unit into stop state and selects the unit with the given index
 * directly, with no tap from the player. The step ends once that unit is the manager's current
 * unit. Exit does nothing, so the units stay stopped.
 */
using Battle.Tutorial.UI;

namespace Battle.Tutorial.Internal
{
	public class BTSCharaChangeSelectd : BTSBase
	{
		private int selectIndex = 0;
		private CharaBehavior selectChara;

		public BTSCharaChangeSelectd(int selectCharaIndex)
		{
			isPlayable = false;
			selectIndex = selectCharaIndex;
		}

		override public void Prepare()
		{
			CharaManager.Search(SearchTag.PlayerCharaAliveActive)
				.ReadonlyForEach((CharaBehavior chara)=>{ chara._animInfo.ChangeStopState(true); });

			selectChara = CharaManager.Search(SearchTag.PlayerCharaAll)
				.FirstOrNull((CharaBehavior chara) => { return chara._charaParamInfo.index == selectIndex; });

			CharaManager.SelectChara(selectChara);
		}

		override public bool Update()
		{
			return CharaManager.Current == selectChara;
		}

		override public void Exit()
		{
		}
	}
}
