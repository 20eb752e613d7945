/*
 * Creates or clones objects under a parent Transform, keeping their local position and scale and
 * taking the parent's layer. It also compares two dictionaries by content. Both component
 * Instantiate overloads go through the prefab overload, and every object created ends in SetChild.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// オブジェクトの操作クラス
/// </summary>
public static class ObjectUtils
{
	/// 
	/// 記事オブジェクトを用意して指定オブジェクト以下に生成
	/// 
	/// 親になるオブジェクト
	/// GameObject.name
	/// 生成した記事オブジェクト
	public static GameObject Instantiate(
		Transform			parent,
		string				name		= null )
	{
		GameObject go	= new GameObject();
		SetChild( go, parent, name );
		return go;
	}

	/// 
	/// オブジェクトの複製
	/// 
	/// コピー元
	/// 複製先
	/// 管理用名称
	/// 複製されたオブジェクト
	public static T Instantiate<T>(
		string				path,
		Transform			parent,
		string				name					= null ) where T : Component
	{
		// The loaded asset must be a GameObject that carries a T; that component is then cloned by
		// the overload below.
		GameObject src	= ResourceLoader.Load( path ) as GameObject;
		return Instantiate<T>( src.GetComponent<T>(), parent, name );
	}

	/// 
	/// オブジェクトの複製
	/// 
	/// コピー元
	/// 複製先
	/// 管理用名称
	/// 複製されたオブジェクト
	public static T Instantiate<T>(
		T					prefab,
		Transform			parent,
		string				name					= null ) where T : Component
	{
		// A null prefab yields null, and no object is created or parented.
		T o				= ( prefab != null )
						? Object.Instantiate( prefab ) as T
						: null as T;
		if ( o != null ) SetChild( o.gameObject, parent, name );
		return o;
	}

	/// 
	/// 管理下に組み込む
	/// 
	/// 管理したいオブジェクト
	/// 親オブジェクト
	/// GameObject.name
	public static void SetChild( GameObject go, Transform parent, string name = null )
	{
		Transform tran	= go.transform;
		// Local values are saved because assigning parent keeps the world pose, which changes
		// them; restoring them keeps the object's old offsets, now relative to the new parent.
		Vector3 pos		= tran.localPosition;
		Vector3 scale	= tran.localScale;
		
		tran.parent			= parent;
		tran.localPosition	= pos;
		tran.localScale		= scale;
		
		if ( !string.IsNullOrEmpty( name ) )
			go.name			= name;
		
		NGUITools.SetLayer( go, parent.gameObject.layer );
	}

	/// 
	/// ディクショナリの比較
	/// 
	/// ディクショナリ
	/// ディクショナリ
	/// ディクショナリの同値判定
	public static bool IsEqualDictionary<TKey, TValue>( Dictionary<TKey, TValue> a, Dictionary<TKey, TValue> b )
	{
		if ( a != b )
		{
			if ( a == null || b == null )
				return false;

			if ( a.Count != b.Count )
				return false;

			// Equal counts plus every key of b found in a with an Equals value means all of a is
			// covered too.
			foreach ( var item in b )
			{
				TValue v;
				if ( !a.TryGetValue( item.Key, out v ) )
					return false;

				if ( !v.Equals( item.Value ) )
					return false;
			}
		}
		return true;
	}
}
