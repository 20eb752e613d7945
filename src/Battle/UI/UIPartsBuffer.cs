using System.Collections.Generic;
using UnityEngine;

namespace Battle.UI
{
	/// <summary>
	/// Pool of one kind of UI part, made from one prefab under one parent. Take hands out a free
	/// part, making a new one when every part is in use.
	/// </summary>
	public class UIPartsBuffer<T> where T : MonoBehaviour, IBufferable
	{
		private List<T> buffer = new List<T>();
		private GameObject basePrefab;
		private Transform parentTransform;

		/// <summary>
		/// Number of parts the buffer holds.
		/// </summary>
		public int Size
		{
			get { return buffer.Count; }
		}

		/// <summary>
		/// Makes size parts from the prefab under the parent.
		/// </summary>
		public void Create(int size, GameObject prefab, Transform parent)
		{
			basePrefab = prefab;
			parentTransform = parent;
			for (int i = 0; i < size; ++i)
			{
				T instance = CreateInstance();
				if (instance != null)
				{
					buffer.Add(instance);
				}
			}
		}

		/// <summary>
		/// A free part, or a new one when none is free; null when no part can be made.
		/// </summary>
		public T Take()
		{
			buffer.RemoveAll(instance => instance == null);
			foreach (T instance in buffer)
			{
				if (instance.CanUse())
				{
					instance.OnTakeInstance();
					return instance;
				}
			}
			T newInstance = CreateInstance();
			if (newInstance != null)
			{
				buffer.Add(newInstance);
				newInstance.OnTakeInstance();
			}
			return newInstance;
		}

		/// <summary>
		/// Destroys every part of the buffer.
		/// </summary>
		public void ReleaseAllBuffer()
		{
			foreach (T instance in buffer)
			{
				if (instance != null)
				{
					Object.Destroy(instance.gameObject);
				}
			}
			buffer.Clear();
		}

		private T CreateInstance()
		{
			if (basePrefab == null)
			{
				return null;
			}
			GameObject obj = Object.Instantiate(basePrefab);
			if (obj == null)
			{
				return null;
			}
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			obj.transform.SetParent(parentTransform, false);
			return obj.GetComponent<T>();
		}
	}
}
