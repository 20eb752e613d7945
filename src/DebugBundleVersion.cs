/// <summary>
/// An empty singleton type built on SingletonBase, with no members.
/// </summary>
public class DebugBundleVersion : SingletonBase<DebugBundleVersion>
{
	
	
}
