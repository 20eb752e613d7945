/*
 * Holds a static map from names to battle textures. Load fetches an asset and registers it only if
 * it is a Texture2D. Get returns null for unknown names, and Terminate empties the map.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
	public class BattleTextureCache
	{
		static private Dictionary<string, Texture2D> cache = new Dictionary<string, Texture2D>();
		
		// キャッシュに追加する
		static public bool AddToCache(string textureName, Texture2D texture)
		{
			if (cache != null)
			{
				// The first registration wins: a duplicate name returns false and keeps the
				// texture already stored.
				if( cache.ContainsKey( textureName ) ){
					return false;
				}
			
				cache[textureName] = texture;
				return true;
			}
			return false;
		}

		//リソース経由でテクスチャ取得してキャッシュに登録する
		static public bool Load( string texturePath, string textureName ){
			UnityEngine.Object obj = ResourceLoader.Load( texturePath );
			Texture2D tex = obj as Texture2D;
			if( tex != null ){
				return AddToCache( textureName, tex );
			}
			return false;
		}

		// キャッシュの解放
		static public void Terminate()
		{
			if (cache != null)
			{
				cache.Clear();
			}
		}

		// キャッシュから取得する
		static public Texture2D Get(string textureName)
		{
			if (cache == null)
			{
				return null;
			}
			if (cache.ContainsKey(textureName) == false)
			{
				return null;
			}
			return cache[textureName];
		}
	}
};
