/// <summary>
/// Element of item_convert, with two int fields.
/// </summary>
public class SSvItemConvertBaseData
{
	public int id;

	public int num;
}
