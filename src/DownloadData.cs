/*
 * Tracks one downloadable asset file through its lifecycle, from a missing or stale local copy
 * through downloading to a loaded AssetBundle. Initialize derives loadPath, an MD5-based id and
 * the local save path. CheckState must therefore run after Initialize, because it looks on disk at
 * savePath and compares ABD.FileMD5[id] with md5. An entry with a pack delegates state and asset
 * loading to that shared entry. The caller-facing flags are computed from state.
 */
using System;
using System.IO;
using UnityEngine;

public class DownloadData
{
	/// <summary>
	/// Declaration order sets the numeric values: UNKNOWN is -1, then NOT_EXISTS 0 up to LOADED 7.
	/// </summary>
	public enum STATE
	{
		UNKNOWN = -1,
		NOT_EXISTS,
		OBSOLETE,
		DOWNLOADING,
		DL_ERROR,
		EXISTS,
		LOADING,
		LOAD_ERROR,
		LOADED
	}

	public ABType type;

	public DownloadData.STATE state = DownloadData.STATE.UNKNOWN;

	public string file;

	public string ext;

	public string directory;

	public string id;

	public string savePath;

	public string saveDir;

	public string loadPath;

	public string md5;

	public string[] tags;

	public AssetBundle asset;

	public byte[] bytes;

	public int size;

	/// <summary>
	/// When set, this entry lives inside another bundle; readiness, state checks and asset loading
	/// use pack instead of this object.
	/// </summary>
	public DownloadData pack;

	public int refcount;

	public bool immediate;

	public Action<DownloadData> dlgt;

	public string encryptId = string.Empty;

	public string encryptPath = string.Empty;

	public int[] indexOfDependencies;

	public int numOfAllDependencies;

	public bool encryptTargetNotLoaded;

	public bool NeedDownload
	{
		get
		{
			// DL_ERROR counts as needing download, so a failed download is retried the same way as
			// a missing or outdated file.
			return this.state == DownloadData.STATE.NOT_EXISTS || this.state == DownloadData.STATE.OBSOLETE || this.state == DownloadData.STATE.DL_ERROR;
		}
	}

	public bool Downloading
	{
		get
		{
			return this.state == DownloadData.STATE.DOWNLOADING;
		}
	}

	public bool Exists
	{
		get
		{
			return this.state == DownloadData.STATE.EXISTS;
		}
	}

	public bool Loading
	{
		get
		{
			return this.state == DownloadData.STATE.LOADING;
		}
	}

	public bool IsReadyToUse
	{
		get
		{
			// A packed entry is ready only when the pack's bundle is loaded; its own bytes and
			// asset are ignored.
			if (this.pack != null)
			{
				return this.pack.asset != null;
			}
			return this.bytes != null || this.asset != null;
		}
	}

	public string FileName
	{
		get
		{
			return this.file + "." + this.ext;
		}
	}

	public bool HasDependencies
	{
		get
		{
			return this.indexOfDependencies != null && this.indexOfDependencies.Length > 0;
		}
	}

	public void Initialize()
	{
		if (this.file == "story_bg_change")
		{
			Debug.Log("!");
		}
		// The id is the MD5 string of the full load path. saveDir takes its first two characters
		// as a bucket folder, so an id starting "ab" is saved under "Assets/ab/".
		this.loadPath = this.directory + this.file + "." + this.ext;
		this.id = Utility.GetMD5String(this.loadPath);
		this.saveDir = "Assets/" + this.id.Substring(0, 2) + "/";
		this.savePath = this.saveDir + this.id;
	}

	public void CheckState()
	{
		if (this.pack != null)
		{
			// Only the pack's state is refreshed here; this entry's own state field is left
			// unchanged.
			this.pack.CheckState();
			return;
		}
		if (this.IsReadyToUse)
		{
			this.state = DownloadData.STATE.LOADED;
		}
		else
		{
			string text = ABD.GetAssetDownloadPath() + this.savePath;
			if (this.type == ABType.Single)
			{
				// Single-type bundles are stored with a ".unity3d" suffix, so the existence check
				// must add it.
				text += ".unity3d";
			}
			if (File.Exists(text))
			{
				// A file on disk counts as EXISTS only if its recorded hash equals md5; a missing
				// record or a different hash marks it OBSOLETE.
				if (ABD.FileMD5.ContainsKey(this.id) && ABD.FileMD5[this.id] == this.md5)
				{
					this.state = DownloadData.STATE.EXISTS;
				}
				else
				{
					this.state = DownloadData.STATE.OBSOLETE;
				}
			}
			else
			{
				this.state = DownloadData.STATE.NOT_EXISTS;
			}
		}
	}

	/// <summary>
	/// Returns null until the relevant bundle is loaded; otherwise it loads the object named by
	/// loadPath from this bundle or the pack's.
	/// </summary>
	public UnityEngine.Object LoadAsset()
	{
		if (this.pack != null)
		{
			if (this.pack.asset == null)
			{
				return null;
			}
			return this.pack.asset.LoadAsset(this.loadPath);
		}
		else
		{
			if (this.asset == null)
			{
				return null;
			}
			return this.asset.LoadAsset(this.loadPath);
		}
	}

	public string GetDownloadURL()
	{
		if (!string.IsNullOrEmpty(this.encryptPath))
		{
			// A non-empty encryptPath is inserted between the server URL and the directory;
			// otherwise the URL is the server URL plus the same path as loadPath.
			return ABD.PATCH_SERVER_URL + this.encryptPath + this.directory + this.file + "." + this.ext;
		}
		return ABD.PATCH_SERVER_URL + this.directory + this.file + "." + this.ext;
	}
}
