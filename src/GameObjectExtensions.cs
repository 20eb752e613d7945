using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObjectの拡張メソッド群
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// Returns the component of type T on the object, adding one only when there is none yet.
	/// </summary>
	public static T AddComponentOnce<T>(this GameObject self) where T : Component
	{
		T component = self.GetComponent<T>();
		if (component == null)
		{
			component = self.AddComponent<T>();
		}
		return component;
	}

	public static bool HasComponent<T>(this GameObject self) where T : Component
	{
		return self.GetComponent<T>() != null;
	}

	/// <summary>
	/// Sets the layer of the object and of every object under it, inactive ones included.
	/// </summary>
	public static void SetLayerRecrusively(this GameObject self, int layer)
	{
		self.layer = layer;
		foreach (Transform child in self.transform)
		{
			child.gameObject.SetLayerRecrusively(layer);
		}
	}

	/// <summary>
	/// Sets the layer of this object only; its children keep theirs.
	/// </summary>
	public static void SetLayer(this GameObject self, int layer)
	{
		self.layer = layer;
	}

	public static void SetLayer(this GameObject self, string layerName)
	{
		self.layer = LayerMask.NameToLayer(layerName);
	}

	public static void SetParent(this GameObject self, Transform parent)
	{
		self.transform.parent = parent;
	}

	public static void SetParent(this GameObject self, GameObject parent)
	{
		self.transform.parent = (parent == null) ? null : parent.transform;
	}

	public static bool HasParent(this GameObject self)
	{
		return self.transform.parent != null;
	}

	/// <summary>
	/// The parent's object, or null for a root object.
	/// </summary>
	public static GameObject GetParent(this GameObject self)
	{
		Transform parent = self.transform.parent;
		return (parent == null) ? null : parent.gameObject;
	}

	/// <summary>
	/// Local position zero, no rotation, unit scale.
	/// </summary>
	public static void ResetLocalTransform(this GameObject self)
	{
		self.transform.ResetLocalTransform();
	}

	public static int GetChildCount(this GameObject self)
	{
		return self.transform.childCount;
	}

	public static GameObject GetChildGameObject(this GameObject self, int index)
	{
		return self.transform.GetChild(index).gameObject;
	}

	/// <summary>
	/// The direct children in order, inactive ones included.
	/// </summary>
	public static List<GameObject> GetChildList(this GameObject self)
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Transform child in self.transform)
		{
			list.Add(child.gameObject);
		}
		return list;
	}

	public static GameObject[] GetChildren(this GameObject self)
	{
		return self.GetChildList().ToArray();
	}

	/// <summary>
	/// Every object under this one, depth first (a child, then its own children), inactive ones
	/// included; the object itself is not in the list.
	/// </summary>
	public static List<GameObject> GetChildListRecursively(this GameObject self)
	{
		List<GameObject> list = new List<GameObject>();
		foreach (Transform child in self.transform)
		{
			list.Add(child.gameObject);
			list.AddRange(child.gameObject.GetChildListRecursively());
		}
		return list;
	}

	/// <summary>
	/// Instantiates this prefab under parent with its local transform reset (see
	/// SystemFunction.InstantiateRefTransform).
	/// </summary>
	public static GameObject InstantiateRefTransform(this GameObject self, Transform parent)
	{
		return SystemFunction.InstantiateRefTransform(self, parent);
	}
}
