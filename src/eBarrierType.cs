/// <summary>
/// How a barrier treats a hit it stops (server value).
/// </summary>
public enum eBarrierType
{
	NONE = 0,
	CUT,
	PENETRATE,
}
