/// <summary>
/// タプルクラス
/// </summary>
public class Tuple<T1, T2>
{
	/// <summary>
	/// Item1
	/// </summary>
	public T1 Item1 { get; set; }

	/// <summary>
	/// Item2
	/// </summary>
	public T2 Item2 { get; set; }

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name='item1'>
	/// Item1
	/// </param>
	/// <param name='item2'>
	/// Item2
	/// </param>
	public Tuple(T1 item1, T2 item2)
	{
		// Both items stay settable after construction, unlike System.Tuple.
		this.Item1 = item1;
		this.Item2 = item2;
	}
}
