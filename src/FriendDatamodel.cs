/// <summary>
/// Data of the friend screen.
/// </summary>
public class FriendDatamodel
{
}
