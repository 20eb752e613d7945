using System.Collections.Generic;

namespace BattleData
{
	/// <summary>
	/// Turns the quest's enemy waves into the battle's enemy placement lists (one EnesetList per
	/// wave), with each enemy's drop rolled from the drop list with the given seed.
	/// </summary>
	public static class EnesetMaker
	{
		public static EnesetList[] Create(SSvEnemyWave[] waves, int startX, SSvEnemyDrop[] dropList, int questID, int seed, SSvRaidBattleParameter raidParam)
		{
			if (waves == null)
			{
				return null;
			}
			System.Random rand = new System.Random(seed);
			var ret = new EnesetList[waves.Length];
			for (int i = 0; i < waves.Length; i++)
			{
				SSvEnemyWave wave = waves[i];
				var list = new EnesetList();
				list.seq = wave.wave_cnt;
				list.win_cond = wave.win_cond;
				list.time = wave.time;
				list.stage_id = wave.stage_id;
				list.mapset_id = wave.mapset_id;
				list.bgm = wave.bgm;
				var enemies = new List<EnemyInfo>();
				if (wave.enemy != null)
				{
					foreach (SSvEnemy enemy in wave.enemy)
					{
						var info = new EnemyInfo(enemy, startX, raidParam);
						info.drop = RollDrop(dropList, enemy.enemy_id, rand);
						enemies.Add(info);
					}
				}
				list.enemy = enemies.ToArray();
				ret[i] = list;
			}
			return ret;
		}

		// The first drop of this enemy whose rate wins the roll.
		private static SSvEnemyDrop RollDrop(SSvEnemyDrop[] dropList, int enemyID, System.Random rand)
		{
			if (dropList == null)
			{
				return null;
			}
			foreach (SSvEnemyDrop drop in dropList)
			{
				if (drop != null && drop.enemy == enemyID && rand.NextDouble() < drop.rate)
				{
					return drop;
				}
			}
			return null;
		}
	}
}
