/// <summary>
/// Names four Windows Sockets error codes for comparing against socket exception codes.
/// </summary>
public class SocketExceptionErrorCode
{
	public const int WSAENETUNREACH = 10051;

	public const int WSAETIMEDOUT = 10060;

	public const int WSAEHOSTUNREACH = 10065;

	public const int WSAHOST_NOT_FOUND = 11001;
}
