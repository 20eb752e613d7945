/// <summary>
/// Shop (goods list) helpers for the screens that open the shop.
/// </summary>
public class GoodsListUtil
{
	/// <summary>
	/// The page the shop opens on, passed as the scene argument "shop_data_type"
	/// (GoodsListDatamodel puts the products of that type first; 0 leaves the order). Nothing in
	/// the code fixes the number: counted from 0.
	/// </summary>
	public enum GoodsOpenView
	{
		ENERGY,
	}
}
