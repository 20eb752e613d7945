using System.Collections.Generic;

public class SSvAttacker
{
    // REQUEST
    public int uid = 0;       // ユーザID
    public int damage = 0;    // 与えたダメージ量
    public string name = null;    // アタックリスト用名前
}
