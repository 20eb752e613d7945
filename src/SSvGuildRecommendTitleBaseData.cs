/// <summary>
/// Element of recommend_title, with a single int field.
/// </summary>
public class SSvGuildRecommendTitleBaseData
{
	public int title;
}
