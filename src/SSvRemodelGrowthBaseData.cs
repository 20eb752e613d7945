/// <summary>
/// Element of remodel_growth: fifteen floats, one fast, one normal and one slow value for each of
/// the prefixes n, hn, r, sr and ssr.
/// </summary>
public class SSvRemodelGrowthBaseData
{
	public int id;

	public float n_fast;

	public float n_normal;

	public float n_slow;

	public float hn_fast;

	public float hn_normal;

	public float hn_slow;

	public float r_fast;

	public float r_normal;

	public float r_slow;

	public float sr_fast;

	public float sr_normal;

	public float sr_slow;

	public float ssr_fast;

	public float ssr_normal;

	public float ssr_slow;
}
