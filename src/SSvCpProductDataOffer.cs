/// <summary>
/// Plain data holder for one product offer; the empty constructor leaves every field at its default
/// value.
/// </summary>
public class SSvCpProductDataOffer
{
  public long offer_id;
  public string product_id;
  public int price;
  public int add_cp_buy;
  public int add_cp_free;
  public string image;
  public SSvPrize[] pp;
  public long time;
  public int remain;
  public string name;

  public SSvCpProductDataOffer()
  {
  }
}
