/// <summary>
/// Element of social_achievement: an int id and two strings.
/// </summary>
public class SSvSocialAchievementBaseData
{
	public int id;

	public string achievement_d;

	public string achievement_p;
}
