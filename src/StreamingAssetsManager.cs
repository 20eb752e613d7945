/*
 * Behaviour with no members; adding it attaches nothing but the component itself.
 */
using UnityEngine;

public class StreamingAssetsManager : MonoBehaviour
{
}
