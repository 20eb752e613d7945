/// <summary>
/// Plain data holder for a rival arena party; the empty constructor leaves every field at its
/// default.
/// </summary>
public class SSvArenaRivalParty{
	public int       leader;
	public int       posi;
	public SSvUnit   [] unit;                  //ユニットリスト
	public SSvUnit   gunit;                    //ユニット
	public int       img;                      //敵チーム画像
	public SSvCaptain captain;                 //ユニット
	public SSvArenaRivalParty(){}
}
