/*
 * Shows the mind button. A press triggers the mind and unfreezes the player character with the
 * given index, and the step ends 1 second later. Enemies are frozen again on every Update, and
 * Exit freezes all characters.
 */
namespace Battle.Tutorial.Internal
{
	using System.Linq;

	/// <summary>
	/// 指定した奥義発動
	/// </summary>
	public class BTSUseMindWait : BTSBase
	{
		private bool hasMindButtonClicked;
		private float waitTimer = 1f;
		private int useIndex;
		private CharaBehavior useChara;

		public BTSUseMindWait(int useCharaIndex)
		{
			this.useIndex = useCharaIndex;
		}

		public override void Prepare()
		{
			// Looked up once in Prepare among all player characters, alive or not.
			this.useChara = Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAll).FirstOrNull(chara => chara._charaParamInfo.index == this.useIndex);
			this.hasMindButtonClicked = false;
			panelTutorial.ShowUseMind(go =>
			{
				this.hasMindButtonClicked = true;
				panelTutorial.HideUseMind();
				InterfaceManager.Get().OnClickExecSpMind();
				this.useChara._animInfo.ChangeStopState(false);
			});
		}

		public override bool Update()
		{
			Battle.CharaManager.Search(Battle.TagChara.Enemy, Battle.TagMove.All, Battle.TagStatus.All).ReadonlyForEach(chara => chara._animInfo.ChangeStopState(true));

			if (this.hasMindButtonClicked)
			{
				this.waitTimer -= DeltaTime;
				return this.waitTimer <= 0f;
			}
			return false;
		}

		public override void Exit()
		{
			Battle.CharaManager.AllChara().ReadonlyForEach(chara => chara._animInfo.ChangeStopState(true));
		}
	}
}
