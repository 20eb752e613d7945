using System.Collections.Generic;

/// <summary>
/// hp is the HP consumed so far, not the HP remaining. The remaining amount is hp_max minus hp.
/// </summary>
public class SSvBossParam
{
    // REQUEST
    public int lv = 0;        // ボスのlv
    public int hp = 0;        // 消費中hp。
    public int hp_max = 0;    // 最大hp。
    public int boss_eneid = 0;    // ボスのid
}
