using UnityEngine;

/// <summary>
/// 座標変換コンポーネント
/// </summary>
public class TransformPosition : MonoBehaviour
{
	protected Transform m_Target;
	protected Camera m_SrcCamera;
	protected Camera m_DstCamera;
	protected Vector3 m_Offset;

	#region protected member function

	/// <summary>
	/// 追従ターゲットを指定する
	/// </summary>
	/// <param name="target">ターゲット</param>
	protected void Set(Transform target) { m_Target = target; }

	/// <summary>
	/// ターゲット・変換元・変換先カメラ指定
	/// </summary>
	/// <param name="target">ターゲット</param>
	/// <param name="src">変換元カメラ</param>
	/// <param name="dst">変換先カメラ</param>
	/// <param name="offset">ターゲットからのオフセット位置</param>
	protected void Set(Transform target, Camera src, Camera dst, Vector3 offset)
	{
		m_Target = target;
		m_SrcCamera = src;
		m_DstCamera = dst;
		m_Offset = offset;
	}

	/// <summary>
	/// ターゲットのスクリーン座標取得
	/// </summary>
	/// <returns>スクリーン座標</returns>
	protected Vector3 GetScreenPosition()
	{
		return m_SrcCamera.WorldToScreenPoint(m_Target.position + m_Offset);
	}


	/// <summary>
	/// スクリーン座標を変換後座標に変換する
	/// </summary>
	/// <param name="pos">スクリーン座標</param> 
	/// <returns>変換後座標</returns>
	protected Vector3 GetScreenToWorldPosition(Vector3 pos)
	{
		return m_DstCamera.ScreenToWorldPoint(pos);
	}

	/// <summary>
	/// 変換後のターゲット位置取得
	/// </summary>
	/// <returns>変換後の位置</returns>
	protected Vector3 GetPosition()
	{
		// Same as GetScreenToWorldPosition(GetScreenPosition()); both cameras and the target must
		// be set first or this throws.
		return m_DstCamera.ScreenToWorldPoint(m_SrcCamera.WorldToScreenPoint(m_Target.position + m_Offset));
	}
	#endregion
}
