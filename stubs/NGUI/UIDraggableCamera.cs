// Stand-in for NGUI's UIDraggableCamera: marks a camera that the player drags around a view; the
// game only checks whether a camera carries one. There is no drag input.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
}
