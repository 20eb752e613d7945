/// <summary>
/// Element of GameGetBaseDataMissionResponse.mission, with three separate r_id fields and no array.
/// </summary>
public class SSvMissionBaseData
{
	public int m_id;

	public string topic;

	public string hint;

	public int c_val;

	public int attr;

	public int mtype;

	public int ctype;

	public int param;

	public int p_id;

	public int r_id1;

	public int r_id2;

	public int r_id3;

	public int tran;
}
