using System.Collections.Generic;

public class SSvQuestUnitAlbum
{
    // RESPONCE
    public int uid = 0;   // ユニットID
    public int cnt = 0;   // ユニット討伐数
}
