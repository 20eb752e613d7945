/// <summary>
/// Element of quest_drop, which carries one int array and nothing else.
/// </summary>
public class SSvQuestDropBaseData2
{
	public int[] i;
}
