/// <summary>
/// SSvBannerBaseData.action_type の定義
/// </summary>
public enum SSvBannerActionTypeDef
{
	banner_twitter_action = 26,	// Twitter
}
