/// <summary>
/// Display state of a barrier.
/// </summary>
public enum eBarrierState
{
	Base,
	Hit,
	Break,
}
