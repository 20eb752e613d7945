/*
 * A static registry for asset bundle download data, plus helpers that build server names, URLs and
 * local folder paths. The current pack, m_PackData, backs Data, NameDictionary, DataDictionary,
 * DirectoryDictionary and TagDictionary, so those setters replace fields on that pack rather than
 * swapping the pack itself. Clear resets the registry so that IndexedPack holds only the current
 * pack. ABManifest resolves its dependency indices into IndexedAsset. Folder helpers switch on
 * Application.platform: editors read from an AssetBundles folder next to the project's Assets
 * folder, and other platforms read under persistentDataPath.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ABD
{
	public const string PATCH_SERVER_ID         = "<PATCH_SERVER_ID>";
	public const string PATCH_SERVER_PW         = "<PATCH_SERVER_PW>";
	public const string PATCH_SERVER_INDIVIDUAL = "";
	public const string PATCH_SERVER_LANGUAGE_JAPANESE = "jp";
	public const string PATCH_SERVER_LANGUAGE_ENGLISH = "en";
		
	public const string PATCH_SERVER_PLATFORM_WINDOWS = "Windows";
	public const string PATCH_SERVER_PLATFORM_OSX = "OSX";
	public const string PATCH_SERVER_PLATFORM_ANDROID = "Android";
	public const string PATCH_SERVER_PLATFORM_IOS = "iOS";
	public const string PATCH_SERVER_PLATFORM_WEBPLAYER = "WebPlayer";

	public enum PHASE
	{
		NONE = 0,
		START,
		WAIT,
		SUCCESS,
		ERROR,
		FINISH,
	}

	/// <summary>
	/// These version numbers are only stored and returned through the MajorVer, MinorVer and
	/// RevisionVer properties.
	/// </summary>
	private static int m_MajorVer = 0;
	private static int m_MinorVer = 0;
	private static int m_RevisionVer = 0;

	public const string VERSION_TEXT_FILE = "VersionAssetBundleFiles.txt";
	// マニフェスト
	static ABBuilder.ABManifest m_Manifest = new ABBuilder.ABManifest();

	static PackData m_PackData = new PackData();
	/// <summary>
	/// Other packs keyed by name; GetDataFullPath searches these after the current pack.
	/// </summary>
	static Dictionary<string, PackData>   m_PackDictionary = new Dictionary<string, PackData>();
	static Dictionary<string, string>     m_FileMD5 = new Dictionary<string, string>();
	static Dictionary<string, int>        m_FileRevision = new Dictionary<string, int>();

	/// <summary>
	/// Clear empties this list and then adds m_PackData back, so entry 0 is the current pack
	/// afterwards.
	/// </summary>
	public	static List<PackData>		IndexedPack = new List<PackData>();
	/// <summary>
	/// A flat asset list addressed by position; ABManifest stores dependency indices into it and
	/// discards any index outside 0..Count-1.
	/// </summary>
	public	static List<DownloadData>	IndexedAsset = new List<DownloadData>();
	
	/// <summary>
	/// SaveContext.language 0 gives "jp" and 1 gives "en"; any other value falls back to "jp".
	/// </summary>
	public static string PATCH_SERVER_LANGUAGE
	{
		get
		{
			switch (SaveContext.language) {
			case 0:	return PATCH_SERVER_LANGUAGE_JAPANESE;
			case 1:	return PATCH_SERVER_LANGUAGE_ENGLISH;
			default:	return PATCH_SERVER_LANGUAGE_JAPANESE;
			}
		}
	}

	/// <summary>
	/// The Android name is returned whatever the running platform, and DOWNLOAD_TEXT_FILE,
	/// AB_MANIFEST_FILE and PATCH_SERVER_URL all build on it.
	/// </summary>
	public static string PATCH_SERVER_PLATFORM
	{
		get
		{
			return PATCH_SERVER_PLATFORM_ANDROID;
		}
	}

	public static string	DOWNLOAD_TEXT_FILE
	{
		get	{
			// Yields "DownloadAssetBundleFilesAndroid.txt.gz" under the current platform getter.
			return "DownloadAssetBundleFiles"+PATCH_SERVER_PLATFORM+".txt.gz";
		}
	}
	
	public static string	AB_MANIFEST_FILE
	{
		get	{
			return "ABManifest"+PATCH_SERVER_PLATFORM+".json.gz";
		}
	}
	
	/// <summary>
	/// Builds assetURL + platform + "/" + data version + "/" + language + "/", e.g.
	/// "…Android/&lt;ver&gt;/jp/". No separator is inserted after assetURL, so that value must end
	/// with one itself.
	/// </summary>
	public static string	PATCH_SERVER_URL
	{
		get	{
			return string.Format("{0}{1}/{2}/{3}/", NetworkContext.assetURL, PATCH_SERVER_PLATFORM, DataContext.clDataVer, PATCH_SERVER_LANGUAGE);
		}
	}
	
	public static PackData	Pack
	{
		get	{
			return m_PackData;
		}
	}
	
	/// <summary>
	/// The current pack object is kept and cleared in place, so references to it taken from Pack
	/// stay valid.
	/// </summary>
	public static void Clear()
	{
		m_PackData.Clear();
		m_PackDictionary.Clear();
		m_FileMD5.Clear();
		m_FileRevision.Clear();
		
		IndexedAsset.Clear();
		IndexedPack.Clear();
		IndexedPack.Add(m_PackData);
	}

	public static List< DownloadData > Data
	{
		get	{
			return m_PackData.data_list;
		}
		set	{
			m_PackData.data_list = value;
		}
	}

	public static int MajorVer
	{
		get { return m_MajorVer; }
		set { m_MajorVer = value; }
	}

	public static int MinorVer
	{
		get { return m_MinorVer; }
		set { m_MinorVer = value; }
	}

	public static int RevisionVer
	{
		get { return m_RevisionVer; }
		set { m_RevisionVer = value; }
	}

	public static Dictionary< string, DownloadData > NameDictionary
	{
		get {
			return m_PackData.name_dic;
		}
	}

	public static Dictionary< string, DownloadData > DataDictionary
	{
		get {
			return m_PackData.data_dic;
		}
		set {
			m_PackData.data_dic = value;
		}
	}

	public static Dictionary< string, List<DownloadData> > DirectoryDictionary
	{
		get {
			return m_PackData.directory_dic;
		}
		set {
			m_PackData.directory_dic = value;
		}
	}

	public static Dictionary< string, List<DownloadData> > TagDictionary
	{
		get {
			return m_PackData.tag_dic;
		}
		set {
			m_PackData.tag_dic = value;
		}
	}

	public static Dictionary< string, PackData >	PackDictionary
	{
		get {
			return m_PackDictionary;
		}
		set {
			m_PackDictionary = value;
		}
	}

	public static Dictionary< string, string >	FileMD5
	{
		get {
			return m_FileMD5;
		}
		set {
			m_FileMD5 = value;
		}
	}

	public static ABBuilder.ABManifest Manifest
	{
		get { return m_Manifest; }
		set { m_Manifest = value; }
	}

	/// <summary>
	/// The current pack's data_dic is searched first. The remaining packs follow in dictionary
	/// enumeration order, and the first that holds the path wins. Null is returned when no pack has
	/// it.
	/// </summary>
	public static DownloadData GetDataFullPath(string path)
	{
		if(DataDictionary.ContainsKey(path) == true)
		{
			return DataDictionary[path];
		}

		foreach(var pack_data in PackDictionary.Values)
		{
			if(pack_data.data_dic.ContainsKey(path) == false)
			{
				continue;
			}

			return pack_data.data_dic[path];
		}
		return null;
	}

	public static string GetDownloadTextDirPath()
	{
		return "Assets/Resources/";
	}

	/// <summary>
	/// Gives the folder relative to the base path where bundles are written; platforms not listed
	/// get an empty string, leaving just the base path.
	/// </summary>
	private static string GetDownloadRelPath()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.WindowsEditor:			return "/../AssetBundles/";
		case RuntimePlatform.OSXWebPlayer:
		case RuntimePlatform.WindowsWebPlayer:		return "/StreamingAssets/AssetBundles/";
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.WindowsPlayer:			return "/StreamingAssets/AssetBundles/";
		case RuntimePlatform.IPhonePlayer:			return "/Library/Caches/";
		case RuntimePlatform.Android:				return "/tmp/assets/";
		}

		return string.Empty;
	}
	
	private static string GetDataReadRelPath()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.WindowsEditor:			return "/../AssetBundles/";
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.OSXWebPlayer:
		case RuntimePlatform.WindowsWebPlayer:		return "/StreamingAssets/AssetBundles/";
		case RuntimePlatform.IPhonePlayer:			return "/Library/Caches/";
		case RuntimePlatform.Android:				return "/tmp/assets/";
		}

		return string.Empty;
	}

	/// <summary>
	/// In editors the base is dataPath, so "/../AssetBundles/" points at a folder beside Assets;
	/// other platforms use persistentDataPath.
	/// </summary>
	public static string GetAssetDownloadPath()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor ||
		   Application.platform == RuntimePlatform.OSXEditor)
		{
			return CachedProperty.dataPath + ABD.GetDownloadRelPath();
		}

		return CachedProperty.persistentDataPath + ABD.GetDownloadRelPath();
	}

	public static string GetFileLoadPath()
	{
		if (Application.platform == RuntimePlatform.OSXEditor ||
		    Application.platform == RuntimePlatform.WindowsEditor) {
			return CachedProperty.dataPath + ABD.GetDownloadRelPath();
		}

		// Editors take the editor branch of GetDownloadRelPath, which returns the same folder
		// GetDataReadRelPath gives them.
		return CachedProperty.persistentDataPath + ABD.GetDataReadRelPath();
	}

	public static string GetWWWDataPath()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.OSXWebPlayer:
		case RuntimePlatform.WindowsWebPlayer:
		{
			return CachedProperty.persistentDataPath + ABD.GetDataReadRelPath();
		}
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.WindowsEditor:
		{
			return "file://" + CachedProperty.dataPath + ABD.GetDataReadRelPath();
		}
		case RuntimePlatform.WindowsPlayer:
			return "file:///" + CachedProperty.persistentDataPath + ABD.GetDataReadRelPath();
		default:
			return "file://" + CachedProperty.persistentDataPath + ABD.GetDataReadRelPath();
		}
	}

	/// <summary>
	/// Replaces every "{platform}" token. Editors, desktop players and web players map to "Win",
	/// iPhone to "iOS" and Android to "Android"; any other platform returns null rather than the
	/// input.
	/// </summary>
	public static string ConvertPlatformName(string path)
	{
		switch(Application.platform)
		{
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.WindowsPlayer:		return path.Replace("{platform}", "Win");
		case RuntimePlatform.OSXPlayer:			return path.Replace("{platform}", "Win");
		case RuntimePlatform.OSXEditor:			return path.Replace("{platform}", "Win");
		case RuntimePlatform.OSXWebPlayer:
		case RuntimePlatform.WindowsWebPlayer:	return path.Replace("{platform}", "Win");
		case RuntimePlatform.IPhonePlayer:		return path.Replace("{platform}", "iOS");
		case RuntimePlatform.Android:			return path.Replace("{platform}", "Android");
		}
		return null;
	}
}
