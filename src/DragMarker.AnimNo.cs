/// <summary>
/// Animation numbers of the target field and target cursor (AnimationController clips): the
/// entry animation, then the standing loop. Numbered in clip order.
/// </summary>
public partial class DragMarker
{
	private static class ANIM_NO
	{
		public const int ENTRY = 0;
		public const int STAND = 1;
	}
}
