/*
 * Exposes a static revision number and branch name as read-only fields.
 */
namespace SVNRevision
{
	public class ClientRevision
	{
					public static readonly int No;
				public static readonly string Branch = string.Empty;
	}
}
