/// <summary>
/// One owned part; its uniq_id is matched against uids by GetPowerUpIDList.
/// </summary>
public class SSvInventoryParts
{
  public long uniq_id;
  public int id;
  public long unit_id;
  public int unit_bid;
  public byte is_lock;
}
