/*
 * An empty MonoBehaviour in the Battle.Effect namespace, with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Battle.Effect
{
    public class DebugEffectPoolView : MonoBehaviour
    {
    }
}
