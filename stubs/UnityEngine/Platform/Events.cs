// Stand-in for Unity's UnityEngine.Events.UnityEvent: a list of parameterless callbacks set up in
// the editor. No editor set-up exists here, so an event holds no callbacks and Invoke calls none.
namespace UnityEngine.Events
{
	public class UnityEvent
	{
		public void Invoke()
		{
		}
	}
}
