/// <summary>
/// One row of Constants._BehaviorModeArray: the behaviours, in priority order, of the units of one
/// character type, move type and job type.
/// </summary>
public struct sBehaviorMode
{
	public eCharaType _charaType;
	public MOVE_TYPE _moveType;
	public JOB_TYPE _jobType;
	public int _level;
	public eBehaviorMode[] _modeArray;
}
