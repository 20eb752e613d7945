/*
 * Variant of the Noah init sequence whose GUID-success hook does nothing.
 */
using NoahUnity;

public class NoahInitSequenceHeavenApp : NoahInitSequence
{
	private ConnectBase m_connector = new ConnectBase();

	protected override void OnSetGUIDSuccess(string noahID)
	{
	}
}
