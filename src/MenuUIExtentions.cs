/*
 * Transform helpers that destroy or deactivate every child of a transform and do nothing for a
 * null one. Also a check for whether the first finger has dragged away from where it touched down.
 */
using UnityEngine;

public static class MenuUIExtentions
{
	/// <summary>
	/// 指定したTransformの子オブジェクトを削除する（親が存在しないなら何もしない）
	/// </summary>
	/// <param name="parent_trans">削除したい子オブジェクトを持っているTransform</param>
	public static void DeleteChildsIfExist(this Transform parent_trans)
	{
		
		if (parent_trans != null)
		{
			int childCount = parent_trans.childCount;
			Transform child = null;
			// 末尾の要素から削除する
			for (int index = (childCount - 1); index >= 0; --index)
			{
				// Walking from the last index down keeps the remaining indices valid while
				// DestroyImmediate removes each child at once.
				child = parent_trans.GetChild(index);
				UnityEngine.GameObject.DestroyImmediate(child.gameObject);
			}
		}
	}
	
	/// <summary>
	/// 指定したTransformの子オブジェクトを無効化する（親が存在しないなら何もしない）
	/// </summary>
	/// <param name="parent_trans">無効したい子オブジェクトを持っているTransform</param>
	public static void DisableChildsIfExist(this Transform parent_trans)
	{
		
		if (parent_trans != null)
		{
			int childCount = parent_trans.childCount;
			Transform child = null;
			// 末尾の要素から無効化する
			for (int index = (childCount - 1); index >= 0; --index)
			{
				child = parent_trans.GetChild(index);
				child.gameObject.SetActive(false);
			}
		}
	}
	
		/// <summary>
	/// 最初の指がドラッグしているか
	/// </summary>
	static public bool IsFingerMoved() {
		// Counts as moved only at more than 50 units from the start position; with no finger 0 the
		// result is false.
		var finger = FingerGestures.GetFinger( 0 );
		if( finger != null )
			return Vector2.Distance( finger.Position, finger.StartPosition ) > 50;
		
		return false;
	}
}
