/// <summary>
/// Element of help, where disp_type is a short, not an int.
/// </summary>
public class SSvHelpBaseData
{
	public int id;

	public short disp_type;

	public string message;
}
