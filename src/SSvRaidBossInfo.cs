/// <summary>
/// Plain data holder for one raid boss; when asking for help, users in attacker are left out of the
/// candidates and help_count + 1 is sent.
/// </summary>
public class SSvRaidBossInfo
{
  public byte smashed;
  public int raid_id;
  public int quest_id;
  public string discoverer_name;
  public byte own;
  public SSvAttacker[] attacker;
  public SSvBossParam boss_param;
  public long boss_id;
  public long validtime;
  public int discoverer;
  public byte is_friend;
  public byte is_member;
  public long retry_help_time;
  public int help_count;
  public int type;
  public string mov;
  public int sp;

  public SSvRaidBossInfo()
  {
  }
}
