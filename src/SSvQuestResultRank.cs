/// <summary>
/// Plain data holder: a rank plus six integer fields, all zero by default.
/// </summary>
public class SSvQuestResultRank
{
    /// <summary>順位</summary>
    public int rank = 0;
    public int cl1 = 0;
    public int cl2 = 0;
    public int cl3 = 0;
    public int s_prize = 0;
    public int is_new_u = 0;
    public int is_new_ps = 0;
}
