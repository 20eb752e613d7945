using System.Collections.Generic;

/// <summary>
/// did marks whether the unit was defeated and also carries the id.
/// </summary>
public class SSvQuestUnitOpen
{
    // RESPONCE
    public int uid = 0;   // ユニットID
    public int did = 0;   // 討伐の判断とId
}
