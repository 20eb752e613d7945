using System;

/// <summary>
/// Posts one of the server's prepared messages (twitter base data) to the player's linked
/// Twitter account. Each start checks that the account is linked (running the authorization
/// first when it is not), asks the server whether this post may be made, lets the player add
/// text in the confirmation dialog and sends the post. The result action gets whether the post
/// was made; like the other Twitter connectors it is not called when a request fails.
/// Lazily made single instance; only the last caller's result action is kept.
/// </summary>
public class TwitterPosts : TwitterBase
{
	/// <summary>
	/// disp_type of the twitter base data row whose message carries the player's friend code.
	/// </summary>
	const int DISP_TYPE_FRIEND = 2;

	static TwitterPosts inst;
	System.Action<bool> ResultAction;

	public static TwitterPosts Inst {
		get {
			if (inst == null) {
				inst = new TwitterPosts();
			}

			return inst;
		}
	}

	/// <summary>
	/// Campaign post from the my page banner; twitterID is the id of the twitter base data row.
	/// </summary>
	public static void PostMyPageStart( int twitterID, System.Action<bool> resultAction )
	{
		SSvTwitterBaseData data = DataContext.GetTwitterBaseData( twitterID, true );
		Inst.Start( twitterID, (data != null) ? data.message : string.Empty, resultAction );
	}

	/// <summary>
	/// Post asked for by a mission; twitterID is the mission's parameter, the id of the twitter
	/// base data row.
	/// </summary>
	public static void PostMissionStart( int twitterID, System.Action<bool> resultAction )
	{
		SSvTwitterBaseData data = DataContext.GetTwitterBaseData( twitterID, true );
		Inst.Start( twitterID, (data != null) ? data.message : string.Empty, resultAction );
	}

	/// <summary>
	/// Post of the player's friend code; the row's message takes the code as {0}.
	/// </summary>
	public static void PostFriendStart( int friendCode, System.Action<bool> resultAction )
	{
		SSvTwitterBaseData data = DataContext.GetTwitterBaseDataFromType( DISP_TYPE_FRIEND, true );
		if (data == null) {
			if (resultAction != null) resultAction(false);
			return;
		}
		Inst.Start( data.id, string.Format( data.message ?? string.Empty, friendCode ), resultAction );
	}

	void Start( int twitterID, string message, System.Action<bool> resultAction )
	{
		ResultAction = resultAction;
		GetAuthResult((bool authorized) => {
			if (authorized) {
				PostCheck(twitterID, message);
			} else {
				// Not linked yet: the post goes on once the authorization succeeds.
				TwitterAuthorization.AuthorizationStart((bool success) => {
					if (success) {
						PostCheck(twitterID, message);
					} else {
						if (ResultAction != null) ResultAction(false);
					}
				});
			}
		});
	}

	void PostCheck( int twitterID, string message )
	{
		GetPostCheck(twitterID, (bool allowed) => {
			if (!allowed) {
				if (ResultAction != null) ResultAction(false);
				return;
			}
			TwitterPostsConfirmation.Open(message, (string postText) => {
				Post(twitterID, postText);
			});
		});
	}

	bool Post( int twitterID, string postText )
	{
		return Request(
			SnsSNSPostRequest.Create(postText, twitterID),
			(bool success, ServerWebResponse response) =>
			{
				if (success)
				{
					SnsSNSPostResponse Response = response as SnsSNSPostResponse;
					if (Response != null)
					{
						bool posted = (Response.t_success == 1);
						if (posted) {
							UserMissionVarious();
						}
						if (ResultAction != null) ResultAction(posted);
					}
				}
			}, true);
	}
}
