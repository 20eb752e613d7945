/*
 * Pools MonoBehaviour clones of one prefab in a single list. Entries below index used are handed
 * out and entries from used upward are idle spares. Get reuses the first spare or instantiates a
 * new clone when none is left. Back swaps a returned object to the boundary so the in-use range
 * stays contiguous. The clear and release methods only move the counter, with some deactivating or
 * reparenting; only Dispose destroys objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ObjectPool<T> where T : MonoBehaviour
{
	private T							prefab;
	private Transform					parent;
	private Action<T>					initDel;

	private List<T>						pool = new List<T>();
	private int							used = 0;

	public Transform Parent { get { return parent; } }
	public int Used { get { return used; } }
	/// <summary>
	/// Indexes at or beyond used give null rather than an idle spare.
	/// </summary>
	public T this[int index] { get { return (index < used) ? pool[index] : null; } }

	public ObjectPool(T prefab, Transform parent, Action<T> initDel = null)
	{
		this.prefab  = prefab;
		this.parent  = parent;
		this.initDel = initDel;
	}

	public T Get(Transform parent = null)
	{
		T result = null;
		if(used == pool.Count)
		{
			result = GameObject.Instantiate(prefab);
			// For example, with used at 3, a clone named "Bullet(Clone)" is renamed "Bullet_3".
			result.name = result.name.Replace("(Clone)", "_") + used.ToString();

			var trans = result.transform;
			if(parent != null)
			{
				trans.parent = parent;
				var type = prefab.transform;
				trans.localPosition = type.localPosition;
				trans.localRotation = type.localRotation;
				trans.localScale    = type.localScale;
			}
			else
			{
				// Without an explicit parent the clone goes under the pool's parent, and only its
				// scale is reset.
				trans.parent = this.parent;
				trans.localScale = Vector3.one;
			}
			// The clone takes the layer of whatever parent it ended up under.
			NGUITools.SetLayer(result.gameObject, trans.parent.gameObject.layer);
			if(initDel != null)
			{
				initDel(result);
			}
			pool.Add(result);
			used = pool.Count;
		}
		else
		{
			result = pool[used];
			result.gameObject.SetActive(true);

			var trans = result.transform;
			// A reused object given no parent stays under the parent it was given when it was
			// returned.
			if(parent != null)
			{
				trans.parent = parent;
				var type = prefab.transform;
				trans.localPosition = type.localPosition;
				trans.localRotation = type.localRotation;
				trans.localScale    = type.localScale;
			}
			++used;
		}
		return result;
	}

	public bool Back(T obj, Transform parent = null)
	{
		// Only the in-use range is searched, so an object already returned, or a foreign object,
		// gives false.
		int ndx = pool.IndexOf(obj, 0, used);
		if(ndx < 0)
		{
			return false;
		}
		used--;
		// The object is swapped with the last in-use entry. For example, with used 5 and obj at
		// index 1, used becomes 4, pool[1] takes pool[4], and obj moves to index 4.
		pool[ndx] = pool[used];
		pool[used] = obj;

		obj.gameObject.SetActive(false);
		obj.transform.parent = (parent != null) ? parent : this.parent;

		return true;
	}

	public void BackAll(Transform parent = null)
	{
		for(int ndx =0; ndx < used; ++ndx)
		{
			pool[ndx].transform.parent = (parent != null) ? parent : this.parent;
			pool[ndx].gameObject.SetActive(false);
		}
		used = 0;
	}

	/// <summary>
	/// logic clear, obj transparent
	/// </summary>
	public void Clear()
	{
		// Unlike BackAll, objects keep their current parent.
		for(int ndx =0; ndx < used; ++ndx)
		{
			pool[ndx].gameObject.SetActive(false);
		}
		used = 0;
	}

	public void ClearActive(bool tf = false)
	{
		if(used > 0)
		{
			// The loop walks backwards, so the entry swapped into ndx has already been checked. A
			// tf of false drops inactive objects from the in-use range; a tf of true drops active
			// ones and also deactivates them.
			for(int ndx =used-1; ndx >= 0; --ndx)
			{
				var obj = pool[ndx];
				if(obj.gameObject.activeSelf == tf)
				{
					used--;
					if(ndx != used)
					{
						pool[ndx] = pool[used];
						pool[used] = obj;
					}
					if(tf)
					{
						obj.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// logic clear only
	/// </summary>
	public void Release()
	{
		// Objects stay active where they are, and later Get calls hand them out again.
		used = 0;
	}

	/// <summary>
	/// unused objects clear
	/// garbageCollection
	/// </summary>
	public void GarbageCollection(Transform parent = null)
	{
		// Idle spares are only deactivated and optionally reparented; nothing is destroyed.
		for(int ndx = used; ndx < pool.Count; ++ndx)
		{
			pool[ndx].gameObject.SetActive(false);
			if(parent != null)
			{
				pool[ndx].transform.parent = parent;
			}
		}
	}

	public void Dispose()
	{
		if(pool != null)
		{
			foreach(var obj in pool)
			{
				if(obj != null)
				{
					GameObject.Destroy(obj.gameObject);
				}
			}
			pool.Clear();
		}
	}
}
