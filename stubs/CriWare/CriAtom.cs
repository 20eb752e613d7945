// Stand-in for CRI ADX2 (CRI Atom, the CRIWARE sound middleware): CriAtom's cue sheet table,
// CriAtomCueSheet, CriAtomExAcb, CriAtomEx.CueInfo, CriAtomExCategory, CriAtomPlugin and
// CriWareInitializer. A cue sheet is registered when its .acb file is on disk; its contents are not
// read, so it lists no cues. Categories keep their volume and mute settings. The library counts as
// initialized once a CriWareInitializer component has woken up.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CriAtom
{
	private static readonly Dictionary<string, CriAtomCueSheet> cueSheets = new Dictionary<string, CriAtomCueSheet>();

	/// <summary>
	/// Registers the cue sheet under its name when the .acb file exists and returns it; a missing
	/// file registers nothing and gives null. A name already registered returns the sheet there.
	/// </summary>
	public static CriAtomCueSheet AddCueSheet(string name, string acbFile, string awbFile, CriFsBinder binder)
	{
		CriAtomCueSheet sheet;
		if (cueSheets.TryGetValue(name, out sheet))
		{
			return sheet;
		}
		if (string.IsNullOrEmpty(acbFile) || (binder == null && !File.Exists(acbFile)))
		{
			return null;
		}
		sheet = new CriAtomCueSheet();
		sheet.name = name;
		sheet.acbFile = acbFile;
		sheet.awbFile = awbFile;
		sheet.acb = new CriAtomExAcb();
		cueSheets[name] = sheet;
		return sheet;
	}

	public static CriAtomCueSheet GetCueSheet(string name)
	{
		CriAtomCueSheet sheet;
		if (name != null && cueSheets.TryGetValue(name, out sheet))
		{
			return sheet;
		}
		return null;
	}

	public static void RemoveCueSheet(string name)
	{
		if (name != null)
		{
			cueSheets.Remove(name);
		}
	}
}

public class CriAtomCueSheet
{
	public string name;
	public string acbFile;
	public string awbFile;
	public CriAtomExAcb acb;
}

public class CriAtomExAcb
{
	/// <summary>
	/// The .acb file is not read, so no cue is known.
	/// </summary>
	public CriAtomEx.CueInfo[] GetCueInfoList()
	{
		return new CriAtomEx.CueInfo[0];
	}
}

public static class CriAtomEx
{
	public struct CueInfo
	{
		public string name;
		/// <summary>Length of the cue in milliseconds.</summary>
		public long length;
	}
}

public static class CriAtomExCategory
{
	private static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();
	private static readonly Dictionary<string, bool> mutes = new Dictionary<string, bool>();

	public static void SetVolume(string name, float volume)
	{
		volumes[name] = volume;
	}

	public static void Mute(string name, bool mute)
	{
		mutes[name] = mute;
	}
}

public static class CriAtomPlugin
{
	public static bool isInitialized
	{
		get { return CriWareInitializer.IsInitialized(); }
	}
}

public class CriWareInitializer : MonoBehaviour
{
	private static CriWareInitializer initializedBy;

	public static bool IsInitialized()
	{
		return initializedBy != null;
	}

	private void Awake()
	{
		if (initializedBy == null)
		{
			initializedBy = this;
		}
	}

	private void OnDestroy()
	{
		if (initializedBy == this)
		{
			initializedBy = null;
		}
	}
}

public static class CriWare
{
	/// <summary>
	/// The player's streaming assets folder, as Unity lays it out: StreamingAssets under the data
	/// folder.
	/// </summary>
	public static string streamingAssetsPath
	{
		get { return Path.Combine(Application.dataPath, "StreamingAssets"); }
	}
}
