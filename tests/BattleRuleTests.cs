/*
 * Checks static battle rules: stat raises from parts, which weapon types a barrier stops, and
 * attack flags packed into one int.
 */
using BattleData;
using Xunit;

[Collection("Engine")]
public class BattleRuleTests
{
	[Fact]
	public void PartsRaiseStatsPercentBeforeFlat()
	{
		StartUpParam up = PowerUpMaker.CreatePowerUp(new[] { 4, 15, 1, 12, 7 }, new[] { 50f, 0.1f, 10f, 0.5f, 0.05f });
		int hp = 1000, atk = 200, def = 80, agi = 30, range = 3;
		float crit = 0.1f, move = 1f;
		PowerUpMaker.UpParam(up, ref hp, ref atk, ref def, ref agi, ref range, ref crit, ref move);
		// Read as the name says, hp takes 10% then 50: 1000, 1100, 1150, where flat first would
		// give 1155; atk likewise 200, 300, 310, not 315.
		Assert.Equal(1150, hp);
		Assert.Equal(310, atk);
		Assert.Equal(80, def);
		// Compared to four decimals, since a float sum or product may differ from 0.15f in its
		// last bits.
		Assert.Equal(0.15f, crit, 4);
	}

	[Theory]
	[InlineData(eWeaponType.BEAM, eBarrierActiveType.NEAR, true)]
	[InlineData(eWeaponType.NONE_SHOOT, eBarrierActiveType.NEAR, false)]
	[InlineData(eWeaponType.BEAM_SHOOT, eBarrierActiveType.SHOOT_ALL, true)]
	[InlineData(eWeaponType.BEAM, eBarrierActiveType.NONE_SHOOT, false)]
	[InlineData(eWeaponType.NONE_NEAR, eBarrierActiveType.ALL, true)]
	public void BarrierStopsOnlyTheWeaponsItCovers(eWeaponType weapon, eBarrierActiveType barrier, bool stops)
	{
		Assert.Equal(stops, Constants.IsExecBarrier(weapon, barrier));
	}

	[Fact]
	public void AttackFlagsAreSeparateBits()
	{
		int flags = Constants.AddAttackFlag(Constants.AddAttackFlag(0, ATTACK_FLAG.POISON), ATTACK_FLAG.MULTIHIT);
		Assert.True(Constants.GetAttackFlag(flags, ATTACK_FLAG.POISON));
		Assert.True(Constants.GetAttackFlag(flags, ATTACK_FLAG.MULTIHIT));
		Assert.False(Constants.GetAttackFlag(flags, ATTACK_FLAG.SPARK));
	}
}
