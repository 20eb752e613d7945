/// <summary>
/// A plain server record for an arena party. Public fields are filled after construction.
/// </summary>
public class SSvArenaParty{
	public int       pt_no;        //パーティNo
	/// <summary>
	/// This is a long here, while the rival and enemy team records use an int leader.
	/// </summary>
	public long      leader;       //リーダー
	public SSvUnit   [] unit;      //ユニットリスト
	public SSvUnit   gunit;        //ユニット
	public SSvCaptain captain;     //ユニット
	public SSvArenaParty(){}
}
