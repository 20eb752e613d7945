using UnityEngine;

namespace EventSound
{
	/// <summary>
	/// Plays the common sound of its kind when the button it sits on is clicked; callers switch it
	/// off (enabled = false) to keep a tap silent.
	/// </summary>
	public class EventSound : MonoBehaviour
	{
		[SerializeField]
		public EventSoundType soundType = EventSoundType.Ok;

		private void OnClick()
		{
			if (!enabled)
			{
				return;
			}
			SeManager.PlaySE(soundType.ToCommonSEDef());
		}
	}
}
