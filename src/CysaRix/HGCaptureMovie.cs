/*
 * Empty behaviour that only requires a Camera on the same object.
 */
using UnityEngine;

namespace CysaRix
{
    [RequireComponent(typeof(Camera))]
    public class HGCaptureMovie : MonoBehaviour
    {
    }
}
