// Stand-in for NGUI's UIPopupList: a drop-down list; the game only holds a reference to one.
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
}
