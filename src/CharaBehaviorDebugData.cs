/*
 * Holds per-wave debug tallies of damage, attacks, misses, criticals, guards and timing in
 * waveList. Its Awake is empty, and since the class is not a MonoBehaviour, Unity does not call
 * it.
 */
using System.Collections.Generic;

public class CharaBehaviorDebugData
{
	public List<WaveData> waveList = new List<WaveData>();

	public void Awake()
	{
	}

	/// <summary>
	/// ウェーブごとの集計
	/// </summary>
	public class WaveData
	{
		public int totalDamage;
		public int attackCounter;
		public int missCounter;
		public int criticalCounter;
		public int guardCounter;
		public float time;
		public float startTime;
		public float endTime;

		public WaveData()
		{
			startTime = 0f;
			endTime = 0f;
			time = 0f;
			totalDamage = 0;
			attackCounter = 0;
			missCounter = 0;
			criticalCounter = 0;
			guardCounter = 0;
		}
	}
}
