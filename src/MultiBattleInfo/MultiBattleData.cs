
/*
 * Carries one unit placement for a multiplayer battle start: enemy kind, ID, grid position, party
 * and an untyped extra parameter object.
 */
namespace MultiBattleInfo{
	// -------------------------------------------
	// CS_マルチバトル開始射 の構造体
	public class MultiBattleData {
		/// <summary>
		/// The constructor copies each argument into the same-named field without checking it, so
		/// the ranges in the field comments are left for callers to keep.
		/// </summary>
		public MultiBattleData(
			int enemyType,   // エネミー種類（0=通常エネミー、1=プレイヤー、2=AI、3=NPC）
			long uniqId,    // ユーザーID（プレイヤーのみ）、マスターID（通常エネミー、NPC）
			int posX,        // エネミー配置X座標 0～6
			int posY,        // エネミー配置Y座標 0～1
			int partyId,    // パーティID
			object param    // その他パラメータ構造体
		) {
			this.enemyType = enemyType;
			this.uniqId = uniqId;
			this.posX = posX;
			this.posY = posY;
			this.partyId = partyId;
			this.param = param;
			
		}
		public int enemyType;    // エネミー種類（0=通常エネミー、1=プレイヤー、2=AI、3=NPC）
		public long uniqId;      // ユーザーID（プレイヤーのみ）、マスターID（通常エネミー、NPC）
		public int posX;         // エネミー配置X座標 0～6
		public int posY;         // エネミー配置Y座標 0～1
		public int partyId;      // パーティID
		public object param;     // その他パラメータ構造体
	}
}
