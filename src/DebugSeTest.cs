using UnityEngine;
using Gsc.Sound;

public class DebugSeTest : MonoBehaviour
{
}
