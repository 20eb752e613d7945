/// <summary>
/// Which weapon types a barrier stops (server value); see Constants.IsExecBarrier.
/// </summary>
public enum eBarrierActiveType
{
	NONE = 0,
	NONE_SHOOT,
	BEAM,
	BEAM_SHOOT,
	SHOOT_ALL,
	NEAR,
	ALL,
	CRITICAL,
	EXCLUDE_CRITICAL,
}
