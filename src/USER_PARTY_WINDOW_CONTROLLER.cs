/// <summary>
/// The party window's transform controller (UserPartyWindowPanel.trans_controller).
/// </summary>
public class USER_PARTY_WINDOW_CONTROLLER
{
	/// <summary>
	/// Indexes into the controller's object list (m_objs). Nothing in the code fixes them: counted
	/// from 0.
	/// </summary>
	public enum OBJECT_INDEX
	{
		INFO_ROOT,
	}
}
