using UnityEngine;

/// <summary>
/// A ticker text line of the multi battle view (MultiView.TickerList).
/// </summary>
public class MultiViewTicker : MonoBehaviour
{
}
