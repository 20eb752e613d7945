// Stand-in for NGUI's UIDrawCall: the batch that would render a panel's widgets, here only the
// names the game reads (no widget gets one, since nothing is drawn).
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		SoftClip,
		ConstrainButDontClip,
	}

	public Material dynamicMaterial;
	public int renderQueue;
}
