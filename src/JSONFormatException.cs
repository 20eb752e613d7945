/// <summary>
/// JSON構文解析の例外: ErrorCode says which rule of the reply's syntax was broken, the message
/// where.
/// </summary>
public class JSONFormatException : System.Exception
{
	public int ErrorCode { get; private set; }

	public JSONFormatException(int errorCode, int index, string message) : base(message)
	{
		ErrorCode = errorCode;
	}
}
