public partial class EventRaidSortieConfirmDialog
{
	/// <summary>
	/// Plain data holder for one participant's display name and damage value, exposed as public
	/// fields.
	/// </summary>
	public class ParticipantInfo
	{
		public string name;

		public int damege;
	}
}
