/// <summary>
/// Plain holder for one party in a multiplayer battle. The unit array, gunit and captain stay null
/// until assigned.
/// </summary>
public class SSvMultiBattleParty{
	public int       type;             //パーティタイプ（0=エネミー、1=プレイヤー、2=AI）
	public int       pt_no;            //パーティNo
	public long      leader;           //リーダー
	public SSvUnit[] unit;             //ユニットリスト
	public SSvUnit   gunit;            //ユニット
	public SSvCaptain captain;         //ユニット
	public SSvMultiBattleParty() {}
}
