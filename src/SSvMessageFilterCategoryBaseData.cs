/// <summary>メッセージフィルタ カテゴリデータ.</summary>
public class SSvMessageFilterCategoryBaseData
{
	public int id;
	/// <summary>
	/// Has no initializer, so category stays null until something assigns it.
	/// </summary>
	public string category;
}
