/// <summary>
/// Enemy side of a battle: the win conditions of a wave (its win_cond, as WinCondition names them:
/// 0 defeat all, 1 the battleship, 2 the boss, 3 the target, 4 defend the target).
/// </summary>
public partial class EnemyManager
{
	public static class WinCond
	{
		// The boss wave: the wave won by defeating the boss (win_cond 2).
		public const int REACH_WAVE = 2;
	}
}
