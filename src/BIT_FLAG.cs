/// <summary>
/// Values of the server's 0/1 flag fields, such as is_new and is_new_ps of an obtained card
/// (1: newly obtained).
/// </summary>
public static class BIT_FLAG
{
	public const int NEW = 1;
}
