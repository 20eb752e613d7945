/// <summary>
/// How the helper unit of a party was called.
/// </summary>
public enum HelperType
{
	None = 0,
	Friend,
	Guest,
	SpGuest,
	MyGuildMemberAndFriend,
	MyGuildMemberAndGuest,
}
