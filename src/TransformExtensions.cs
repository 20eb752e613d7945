using UnityEngine;

/// <summary>
/// Transformの拡張メソッド群
/// </summary>
public static class TransformExtensions
{
	/// <summary>
	/// Local position zero, no rotation, unit scale.
	/// </summary>
	public static void ResetLocalTransform(this Transform self)
	{
		self.localPosition = Vector3.zero;
		self.localRotation = Quaternion.identity;
		self.localScale = Vector3.one;
	}

	/// <summary>
	/// Copies the local position, rotation and scale of source.
	/// </summary>
	public static void SetLocalTransform(this Transform self, Transform source)
	{
		self.localPosition = source.localPosition;
		self.localRotation = source.localRotation;
		self.localScale = source.localScale;
	}

	/// <summary>
	/// Sets the local x and y; z is kept.
	/// </summary>
	public static void SetLocalPosition(this Transform self, float x, float y)
	{
		self.localPosition = new Vector3(x, y, self.localPosition.z);
	}

	public static void SetLocalPositionX(this Transform self, float x)
	{
		Vector3 position = self.localPosition;
		position.x = x;
		self.localPosition = position;
	}

	public static void SetLocalPositionY(this Transform self, float y)
	{
		Vector3 position = self.localPosition;
		position.y = y;
		self.localPosition = position;
	}

	public static void SetLocalPositionZ(this Transform self, float z)
	{
		Vector3 position = self.localPosition;
		position.z = z;
		self.localPosition = position;
	}

	public static void SetPositionX(this Transform self, float x)
	{
		Vector3 position = self.position;
		position.x = x;
		self.position = position;
	}

	public static void SetPositionZ(this Transform self, float z)
	{
		Vector3 position = self.position;
		position.z = z;
		self.position = position;
	}
}
