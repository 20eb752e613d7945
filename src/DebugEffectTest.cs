/*
 * An empty MonoBehaviour with no fields, no methods and no behaviour of its own.
 */
using UnityEngine;

public class DebugEffectTest : MonoBehaviour {
}
