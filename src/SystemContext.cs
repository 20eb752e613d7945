/// <summary>
/// Global switches for chat and Twitter features; both start sealed (true).
/// </summary>
public class SystemContext
{
	// チャット、Twitterコードは封印&封印解除
	public static bool TWITTER_SEALED = true;   // 初期値はtrue(封印)
	public static bool CHAT_SEALED    = true;   // 初期値はtrue(封印)
}
