/// <summary>
/// クエストで獲得したカード. The reply's card list is kept as records; no caller reads a field of
/// one, so the record carries none.
/// </summary>
public class SSvQuestResultCard
{
}
