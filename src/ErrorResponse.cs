/// <summary>
/// Reply used when a request's factory gives no response object: it reads only the common part of
/// the reply, so its res, state and exception still say what happened.
/// </summary>
public class ErrorResponse : ServerWebResponse
{
	public ErrorResponse() : base()
	{
		__type = "Error";
	}
}
