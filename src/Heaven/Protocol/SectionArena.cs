namespace Heaven.Protocol
{
	/// <summary>
	/// 編成画面を開く用途 (the "type" argument of the PvpFormation scene)
	/// </summary>
	public class SectionArena
	{
		public enum Corps
		{
			PLAYER = 1,			// 攻撃
			LOG = 3,			// ログ
			EDIT_DEFENSE = 4,	// ギルド防衛の編集
		}
	}
}
