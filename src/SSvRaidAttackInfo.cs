using System.Collections.Generic;

/// <summary>
/// One raid attack entry. time is a correction time in seconds, and atk and hp are floats, unlike
/// the int HP in SSvBossParam.
/// </summary>
public class SSvRaidAttackInfo
{
    // REQUEST
    public int type = 0;     // コマンドタイプ
    public int bp = 0;       // 使用bp
    public int time = 0;     // 補正時間(s)
    public float atk = 0F;       // 与えたダメージ量
    public float hp = 0F;        // 残りHP
}
