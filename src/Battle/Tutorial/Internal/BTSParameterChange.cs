/*
 * Applies one change to battle state, picked by a ParameterChangeType: it sets a character's mind
 * flag, gives the player mana, sets a character's HP, or moves a character to a fixed ground cell.
 * All the work happens in Prepare, and Update returns true on its first call. Characters are found
 * among alive, active player characters by their parameter index. If no character has that index,
 * the case does nothing.
 */
namespace Battle.Tutorial.Internal
{

	public class BTSParameterChange : BTSBase
	{
		private ParameterChangeType changeType;

		public BTSParameterChange(ParameterChangeType type)
		{
			isPlayable = false;
			this.changeType = type;
		}

		public override void Prepare()
		{
			switch (this.changeType)
			{
				case ParameterChangeType.ChargeMind:
					var 深央 = Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).FirstOrNull(chara => chara._charaParamInfo.index == 0);
					if (深央 != null)
					{
						深央._battleParamInfo.isMindExec = true;
					}
					break;
				case ParameterChangeType.AddManaForSkill:
					var 深央_マナ = Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).FirstOrNull(chara => chara._charaParamInfo.index == 0);
					if (深央_マナ != null && 深央_マナ._battleParamInfo.skill.cost != null)
					{
						// Adds cost.Length - 1 mana of the colour that GetManaColor returns for
						// the character's job type. For example, a skill cost of length 3 adds 2
						// mana. Nothing is added when cost is null or the character is missing.
						int 深央_マナ_同色 = BattleData.BattleDataUtil.GetManaColor(深央_マナ._battleParamInfo.jobType);
						for (int 深央_マナ_加算_回数 = 0; 深央_マナ_加算_回数 < 深央_マナ._battleParamInfo.skill.cost.Length - 1; ++深央_マナ_加算_回数)
						{
							BTSBase.Manager.player.AddMana(深央_マナ_同色, true);
						}
					}
					break;
				case ParameterChangeType.DecreaseHPForHeal:
					var 深雪 = Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).FirstOrNull(chara => chara._charaParamInfo.index == 1);
					if (深雪 != null)
					{
						// HP is set directly to 1000; it is not reduced by an amount.
						深雪._battleParamInfo.hp = 1000;
					}
					break;
				case ParameterChangeType.AddManaForOmegaCross:
					Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).ReadonlyForEach(chara =>
					{
						if (chara._battleParamInfo.skill.cost != null)
						{
							foreach (int マナ in chara._battleParamInfo.skill.cost)
							{
								// Each cost entry is tested for bits in the order 0x2, 0x1, 0x4,
								// and only the first match counts. So 3 gives type 1 and 5 gives
								// type 0. An entry with none of the low three bits set adds no
								// mana.
								int マナタイプ = -1;
								if ((マナ & 0x2) != 0)
								{
									マナタイプ = 1;
								}
								else if ((マナ & 0x1) != 0)
								{
									マナタイプ = 0;
								}
								else if ((マナ & 0x4) != 0)
								{
									マナタイプ = 2;
								}
								else if ((マナ & 0x7) != 0)
								{
									マナタイプ = 10;
								}
								if (マナタイプ != -1)
								{
									BTSBase.Manager.player.AddMana(マナタイプ, true);
								}
							}
						}
					});
					break;
				case ParameterChangeType.PositioningForOmegaCross:
					var 乙名 = Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).FirstOrNull(chara => chara._charaParamInfo.index == 2);
					if (乙名 != null)
					{
						// Position, move target and return target are all set to the same cell (5,
						// 0), so the three values agree.
						乙名._transform.position = GroundManager.GetPos(5, 0, false);
						乙名._moveInfo.moveTarget = GroundManager.GetPos(5, 0, false);
						乙名._moveInfo.returnTarget = GroundManager.GetPos(5, 0, false);
					}
					break;
				case ParameterChangeType.AddManaForSkillFast:
					var 深央_拡張 = Battle.CharaManager.Search(Battle.SearchTag.PlayerCharaAliveActive).FirstOrNull(chara => chara._charaParamInfo.index == 0);
					if (深央_拡張 != null && 深央_拡張._battleParamInfo.skill.cost != null)
					{
						int 深央_マナ_同色 = BattleData.BattleDataUtil.GetManaColor(深央_拡張._battleParamInfo.jobType);
						// Works like AddManaForSkill but adds one mana per cost entry, so a cost
						// of length 3 adds 3.
						for (int 深央_マナ_加算_回数 = 0; 深央_マナ_加算_回数 < 深央_拡張._battleParamInfo.skill.cost.Length; ++深央_マナ_加算_回数)
						{
							BTSBase.Manager.player.AddMana(深央_マナ_同色, true);
						}
					}
					break;
				case ParameterChangeType.AddManaForAll:
					// Adds a fixed set of ten: three each of types 1, 2 and 0, then one of type
					// 10.
					BTSBase.Manager.player.AddMana(1, true);
					BTSBase.Manager.player.AddMana(1, true);
					BTSBase.Manager.player.AddMana(1, true);
					BTSBase.Manager.player.AddMana(2, true);
					BTSBase.Manager.player.AddMana(2, true);
					BTSBase.Manager.player.AddMana(2, true);
					BTSBase.Manager.player.AddMana(0, true);
					BTSBase.Manager.player.AddMana(0, true);
					BTSBase.Manager.player.AddMana(0, true);
					BTSBase.Manager.player.AddMana(10, true);
					break;
			}
		}

		public override bool Update()
		{
			return true;
		}
	}

}
