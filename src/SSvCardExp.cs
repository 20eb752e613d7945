/// <summary>
/// One row of a card experience curve: the total exp needed to reach lv.
/// </summary>
public class SSvCardExp
{
    public int lv;  // lv
    public int exp; // exp
}
