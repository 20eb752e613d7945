using UnityEngine;

/// <summary>
/// Animation event receiver of a minimum character model (CharaMinimumBehavior.minimumEvent).
/// </summary>
public class CharaMinimumEvent : MonoBehaviour
{
}
