// Stand-in for Unity's UnityEngine.AssetBundle: a downloaded content bundle. No real bundles exist
// here, so a bundle only holds its name and its bytes; LoadAsset gives a blank asset named after the
// asset asked for, of the engine type its file extension names: a .prefab gives the prefab file of
// that asset path in the resources folder (resources/Assets/...prefab) when one ships, else a blank
// placeholder GameObject (as Resources.Load does for content never written), an image a 2x2 Texture2D, a text
// file an empty TextAsset, and so on (see Blank); a file kind it does not know gives a blank Object.
// Unload drops the bytes, and with unloadAllLoadedObjects also destroys the assets loaded from it.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		private byte[] bytes;
		private bool unloaded;
		private readonly List<Object> loaded = new List<Object>();

		internal AssetBundle(string name, byte[] bytes)
		{
			this.name = name;
			this.bytes = bytes;
		}

		public Object LoadAsset(string name)
		{
			if (unloaded || string.IsNullOrEmpty(name))
			{
				return null;
			}
			string assetName = Path.GetFileNameWithoutExtension(name);
			string extension = Path.GetExtension(name).ToLowerInvariant();
			Object asset = (extension == ".prefab" ? Resources.LoadPrefabFile(name.Substring(0, name.Length - extension.Length)) : null) ?? Blank(extension, assetName);
			asset.name = assetName;
			loaded.Add(asset);
			return asset;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			unloaded = true;
			bytes = null;
			if (unloadAllLoadedObjects)
			{
				foreach (Object asset in loaded)
				{
					DestroyImmediate(asset, true);
				}
			}
			loaded.Clear();
		}

		// A blank asset of the engine type that a file of this extension loads as.
		private static Object Blank(string extension, string assetName)
		{
			switch (extension)
			{
			case ".prefab":
				return Engine.PlaceholderRoot(assetName, true);
			case ".png":
			case ".jpg":
			case ".jpeg":
			case ".tga":
			case ".psd":
				return new Texture2D(2, 2);
			case ".txt":
			case ".bytes":
			case ".json":
			case ".csv":
			case ".xml":
				return new TextAsset();
			case ".mat":
				return new Material(new Shader());
			case ".anim":
				return new AnimationClip();
			case ".shader":
				return new Shader();
			default:
				return new Object();
			}
		}
	}
}
