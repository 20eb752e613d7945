using UnityEngine;

/// <summary>
/// Keeps one int (usually a list index) on a GameObject, so that a shared handler can tell from
/// the clicked object which entry it stands for.
/// </summary>
public class ObjectParameterMemorizer : MonoBehaviour
{
	/// <summary>
	/// GetMemo's answer for an object that was never given a memo.
	/// </summary>
	public const int NO_MEMO = -1;

	public int m_num;

	public static void SetMemo(ref GameObject go, int memo)
	{
		go.AddComponentOnce<ObjectParameterMemorizer>().m_num = memo;
	}

	public static int GetMemo(GameObject go)
	{
		ObjectParameterMemorizer memorizer = go.GetComponent<ObjectParameterMemorizer>();
		return (memorizer != null) ? memorizer.m_num : NO_MEMO;
	}
}
