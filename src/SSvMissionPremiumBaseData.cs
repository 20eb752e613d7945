/// <summary>
/// Element of mission_premium in GameGetBaseDataResponse: public fields only, no behaviour.
/// </summary>
public class SSvMissionPremiumBaseData
{
	public int m_id;

	public string topic;

	public string hint;

	public int ptype;

	public int ctype;

	public int c_val;

	public int p_id;

	public int pp_id;

	public int pp_num;

	public int tran;
}
