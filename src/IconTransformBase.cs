using UnityEngine;

/// <summary>
/// Common base of the icon view panels (unit, ship, support, reinforce card, pilot element).
/// </summary>
public partial class IconTransformBase : MonoBehaviour
{
}
