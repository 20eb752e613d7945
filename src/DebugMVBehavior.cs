using UnityEngine;

/// <summary>
/// MV シーンに持たせるデバッグ用
/// </summary>
public class DebugMVBehavior : MonoBehaviour {
}
