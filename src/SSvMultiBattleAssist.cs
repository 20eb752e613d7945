/// <summary>
/// Groups a helper user's profile, that user's unit and a float correction rate, all left at their
/// defaults by the constructor.
/// </summary>
public class SSvMultiBattleAssist {
	public SSvFriendList assist_user;    // 助っ人ユーザー情報
	public SSvUnit       assist_unit;    // 助っ人ユーザーパーティデータ（SS.UnitCommonData参照）
	public float         assist_rate;    // フリークエストの助っ人補正値

	public SSvMultiBattleAssist() {}
}
