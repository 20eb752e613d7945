/// <summary>
/// Element of msg_gekitai_base: an int id with one message string.
/// </summary>
public class SSvMessageGekitaiBaseData
{
	public int id;

	public string message;
}
