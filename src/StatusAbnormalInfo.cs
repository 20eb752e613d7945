/// <summary>
/// Keeps the time from the highest-probability update; ties keep the earlier pair.
/// </summary>
public class StatusAbnormalInfo
{
	public float time;

	public float probability;

	public StatusAbnormalInfo()
	{
		time = 0.0f;
		probability = 0.0f;
	}

	public void ParamUpdate( float t, float p )
	{
		if (p > probability)
		{
			probability = p;
			time = t;
		}
	}
};
