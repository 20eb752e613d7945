/*
 * Plays one battle presentation chosen by UIDirectionType, then holds the step until it ends.
 * Prepare starts it: a captain cutin, a wave scroll that can also place the party, the boss
 * warning, or the mana charge cutin. Update ends the step in a different way for each type. The
 * captain cutin waits on a completion callback. The wave scroll is advanced from Update itself.
 * The other two poll a playing flag. Exit only hides the boss warning.
 */
namespace Battle.Tutorial.Internal
{
	using UnityEngine;
	using Battle.UI;
	using Battle.Effect;

    public class BTSUIDirectionWait : BTSBase
	{
		private readonly UIDirectionType directionType;
		private readonly bool isShip;
		/// <summary>
		/// Set only by the captain cutin's end callback; Update waits on it for CaptainCutin.
		/// </summary>
		private bool hasCaptainCutinEnd;

		public BTSUIDirectionWait(UIDirectionType uiDirectionType, bool isShip = false)
		{
			this.isPlayable = false;
			this.directionType = uiDirectionType;
			this.isShip = isShip;
		}

		public override void Prepare()
		{
			switch (directionType)
			{
				case UIDirectionType.CaptainCutin:
					var captain = BattleDataManager.party.cap;
					// A captain at level 10 or above uses capSkill2 and skl_serif2; a lower level
					// uses capSkill and skl_serif.
					bool isSkill2 = captain.lv >= 10;
					var getBaseData = new BattleData.GetBaseData();
					var capBaseData = getBaseData.MakeCapInfo(captain.bid);
					SSvSkillCaptainBaseData skillBaseData = isSkill2 ? capBaseData.capSkill2 : capBaseData.capSkill;
					int sayingID = isSkill2 ? capBaseData.cap.skl_serif2 : capBaseData.cap.skl_serif;
					string skillName = "【" + skillBaseData.name + "】";
					var sayingBaseData = DataContext.GetSayingBaseData(sayingID, false);
					string sayingText = string.Empty;
					// If no saying record is found, sayingText stays empty and the cutin is still
					// requested.
					if (sayingBaseData != null)
					{
						sayingText = "『" + sayingBaseData.say + "』";
					}
					CutinManager.CaptainCutinRequest(capBaseData.cap.nick_name, skillName, sayingText, capBaseData.cap.id, () => this.hasCaptainCutinEnd = true);
					break;
				case UIDirectionType.WaveScroll:
					// The finish callback sets every alive, active player character to a standing
					// wait facing left, with no move request and no enemy target.
					Manager.enemy.WaveScroller.Play(() =>
					{
						Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).ReadonlyForEach(chara =>
						{
							chara._moveInfo.isMoveReq = false;
							chara._moveInfo.enemyTarget = null;
							chara._moveInfo.directionType = eDirectionType.LEFT;
							chara._animInfo.SetState(eCharaState.Wait);
							chara._charaMat.InitDirection(eDirectionType.LEFT);
						});
					});
					break;
				case UIDirectionType.WaveScrollWithPositioning1:
					Manager.enemy.WaveScroller.Play(() =>
					{
						Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).ReadonlyForEach(chara =>
						{
							UnityEngine.Vector3 座標 = UnityEngine.Vector3.zero;
							// The key is index + 1 when isShip is false and the index itself when
							// it is true, so without a ship each character moves one case later.
							// For example, index 2 without a ship gives key 3 and cell (3, 0). A
							// key outside 1 to 5 places the character at Vector3.zero.
							switch ((this.isShip ? 0 : 1) + chara._charaParamInfo.index)
							{
								case 1:
									座標 = GroundManager.GetPos(3, 2, false);
									break;
								case 2:
									座標 = GroundManager.GetPos(3, 1, false);
									break;
								case 3:
									座標 = GroundManager.GetPos(3, 0, false);
									break;
								case 4:
									座標 = GroundManager.GetPos(3, 3, false);
									break;
								case 5:
									座標 = GroundManager.GetPos(4, 2, false);
									break;
							}
							chara._transform.position = 座標;
							chara._moveInfo.moveTarget = 座標;
							chara._moveInfo.returnTarget = 座標;
							chara._moveInfo.isMoveReq = false;
							chara._moveInfo.enemyTarget = null;
							chara._moveInfo.directionType = eDirectionType.LEFT;
							chara._animInfo.SetState(eCharaState.Wait);
							chara._charaMat.InitDirection(eDirectionType.LEFT);
						});
					});
					break;
				case UIDirectionType.WaveScrollWithPositioning2:
					Manager.enemy.WaveScroller.Play(() =>
					{
						Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).ReadonlyForEach(chara =>
						{
							UnityEngine.Vector3 座標 = UnityEngine.Vector3.zero;
							// Uses the same keying as WaveScrollWithPositioning1 with a different
							// layout. For example, index 0 with isShip false gives key 1 and cell
							// (4, 1).
							switch ((this.isShip ? 0 : 1) + chara._charaParamInfo.index)
							{
								case 1:
									座標 = GroundManager.GetPos(4, 1, false);
									break;
								case 2:
									座標 = GroundManager.GetPos(5, 2, false);
									break;
								case 3:
									座標 = GroundManager.GetPos(3, 2, false);
									break;
								case 4:
									座標 = GroundManager.GetPos(3, 0, false);
									break;
								case 5:
									座標 = GroundManager.GetPos(5, 1, false);
									break;
							}
							chara._transform.position = 座標;
							chara._moveInfo.moveTarget = 座標;
							chara._moveInfo.returnTarget = 座標;
							chara._moveInfo.isMoveReq = false;
							chara._moveInfo.enemyTarget = null;
							chara._moveInfo.directionType = eDirectionType.LEFT;
							chara._animInfo.SetState(eCharaState.Wait);
							chara._charaMat.InitDirection(eDirectionType.LEFT);
						});
					});
					break;
				case UIDirectionType.BossWarning:
					Manager.ui.ShowBossAppearAnimation();
					break;
				case UIDirectionType.ManaChargeCutin:
					// Creates an enemy mana bonus at a fixed screen position, passing 10 as the
					// second argument. Then it requests the mana cutin using the player ship's
					// serifCore and cid.
					Vector3 effectPos = new Vector3(1.45f, 0.63f, 0f);
					Manager.player.GenerateEnemyManaBonus(effectPos, 10);
					CutinManager.CaptainManaCutinRequest(PlayerManager.Get().PlayerShip._battleParamInfo.serifCore, PlayerManager.Get().PlayerShip._battleParamInfo.cid);
					break;
			}
		}

		public override bool Update()
		{
			switch (this.directionType)
			{
				case UIDirectionType.CaptainCutin:
					return this.hasCaptainCutinEnd;
				case UIDirectionType.WaveScroll:
				case UIDirectionType.WaveScrollWithPositioning1:
				case UIDirectionType.WaveScrollWithPositioning2:
					// WaveScroller.Update is called from here on every call to this method, and
					// the step ends once IsPlaying is false.
					Manager.enemy.WaveScroller.Update();
					return !Manager.enemy.WaveScroller.IsPlaying;
				case UIDirectionType.BossWarning:
					return !Manager.ui.IsBossAppearPlaying;
				case UIDirectionType.ManaChargeCutin:
					return !CutinManager.IsPlaying(CutinType.ManaCharge);
			}
			// Direction types without a case finish on the first call.
			return true;
		}

		public override void Exit()
		{
			// Only BossWarning has cleanup: its animation is hidden when the step exits.
			switch (directionType)
			{
				case UIDirectionType.BossWarning:
					Manager.ui.HideBossAppearAnimation();
					break;
			}
		}

	}

}
