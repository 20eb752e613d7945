/*
 * Holds one inspector-set alpha, 1 by default, with no logic.
 */
using UnityEngine;

public class ShadowCloningColor : MonoBehaviour
{
	public float Alpha = 1f;
}
