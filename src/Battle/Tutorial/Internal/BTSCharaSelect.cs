/*
 * Stops all alive, active player units and places a select marker at the screen position of the
 * unit with the given index; tapping the marker selects that unit. The step ends when that unit is
 * the current selection. Exit hides the marker and drops its click handler.
 */
using Battle.Tutorial.UI;
using UnityEngine;

namespace Battle.Tutorial.Internal
{
	public class BTSCharaSelect : BTSBase
	{
		private int selectIndex = 0;
		private CharaBehavior selectChara;

		public BTSCharaSelect(int selectCharaIndex)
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

			Vector3 selectCharaPosition = Manager.camera.GetPositionWorldToGui(selectChara._transform.position);
			selectCharaPosition.z = 0.0f;

			panelTutorial.ShowCharaSelect(selectCharaPosition, 
				(GameObject go) => {
					CharaManager.SelectChara(selectChara);
				});
		}

		override public bool Update()
		{
			return CharaManager.Current == selectChara;
		}

		override public void Exit()
		{
			panelTutorial.HideCharaSelect();
		}
	}
}
