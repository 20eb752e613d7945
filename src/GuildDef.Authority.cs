// ギルド権限 (GuildDef.GUILD_AUTHORITY_*) as an enum, for switches over a member's authority.
public partial class GuildDef
{
	public enum Authority
	{
		MASTER = GUILD_AUTHORITY_MASTER,
		SUB_MASTER = GUILD_AUTHORITY_SUB_MASTER,
		MEMBER = GUILD_AUTHORITY_MEMBER,
	}
}
