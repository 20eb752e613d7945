// The game server's stand-in: the asset server of the first download (AssetBundleData and
// DownloadData). The asset folder is GAME_ASSET_DIR, default the folder `assets` shipped beside this
// program (stubs/Server/assets: blank files for the assets that the first download and load ask for
// by name or tag). Each top-level folder of it names the tags (comma separated) of the files under it,
// and the path under that folder is the file's path in the game. Under
// <asset_bundle_url>Android/<data version>/jp/ it serves
//   DownloadAssetBundleFilesAndroid.txt.gz  the asset list (gzip): the asset version (GAME_ASSET_VERSION,
//                                           default 1.0.0; the game compares its major and minor parts
//                                           with its build version), rev:, loc:, the counts, and under
//                                           [assets] one "file|ext|md5|size|tags" line per file of the
//                                           asset folder, after a "<directory/>" line for its path;
//                                           no folder, no entries
//   ABManifestAndroid.json.gz               the dependency list (gzip): empty, no asset depends on another
//   <directory/><file>.<ext>.unity3d        the listed files themselves (the game fetches each entry of
//                                           [assets], a single bundle, with the suffix .unity3d)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

public static class AssetFiles
{
	private const string Marker = "/Android/";

	public static byte[] Get(string path)
	{
		int at = path.IndexOf(Marker, StringComparison.Ordinal);
		if (at < 0)
		{
			return null;
		}
		// Android/<data version>/jp/<name>: the name is what follows the third part
		string[] parts = path.Substring(at + Marker.Length).Split('/', 3);
		if (parts.Length < 3)
		{
			return null;
		}
		string name = parts[2];
		if (name == "DownloadAssetBundleFilesAndroid.txt.gz")
		{
			return Gzip(List());
		}
		if (name == "ABManifestAndroid.json.gz")
		{
			return Gzip(string.Empty);
		}
		string dir = Folder();
		if (dir == null || name.Contains(".."))
		{
			return null;
		}
		if (name.EndsWith(".unity3d", StringComparison.Ordinal))
		{
			name = name.Substring(0, name.Length - ".unity3d".Length);
		}
		foreach (string tagDir in Directory.GetDirectories(dir))
		{
			string file = Path.Combine(tagDir, name);
			if (File.Exists(file))
			{
				return File.ReadAllBytes(file);
			}
		}
		return null;
	}

	private static string Folder()
	{
		string dir = Environment.GetEnvironmentVariable("GAME_ASSET_DIR");
		if (string.IsNullOrEmpty(dir))
		{
			dir = Path.Combine(AppContext.BaseDirectory, "assets");
		}
		return Directory.Exists(dir) ? Path.GetFullPath(dir) : null;
	}

	private static string List()
	{
		string version = Environment.GetEnvironmentVariable("GAME_ASSET_VERSION");
		List<string> entries = new List<string>();
		string dir = Folder();
		if (dir != null)
		{
			string[] tagDirs = Directory.GetDirectories(dir);
			Array.Sort(tagDirs, StringComparer.Ordinal);
			foreach (string tagDir in tagDirs)
			{
			string tags = Path.GetFileName(tagDir);
			string[] files = Directory.GetFiles(tagDir, "*", SearchOption.AllDirectories);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				string relative = Path.GetRelativePath(tagDir, file).Replace('\\', '/');
				int slash = relative.LastIndexOf('/');
				string name = relative.Substring(slash + 1);
				int dot = name.LastIndexOf('.');
				if (dot <= 0)
				{
					continue;
				}
				byte[] data = File.ReadAllBytes(file);
				entries.Add("<" + relative.Substring(0, slash + 1) + ">");
				entries.Add(name.Substring(0, dot) + "|" + name.Substring(dot + 1) + "|" + Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant() + "|" + data.Length + "|" + tags);
			}
			}
		}
		StringBuilder sb = new StringBuilder();
		sb.Append(string.IsNullOrEmpty(version) ? "1.0.0" : version).Append('\n');
		sb.Append("rev:0\nloc:/\nraws:0\nassets:").Append(entries.Count / 2).Append("\npacks:0\n[assets]\n");
		foreach (string entry in entries)
		{
			sb.Append(entry).Append('\n');
		}
		return sb.ToString();
	}

	private static byte[] Gzip(string text)
	{
		MemoryStream output = new MemoryStream();
		using (GZipStream zip = new GZipStream(output, CompressionLevel.Optimal))
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			zip.Write(data, 0, data.Length);
		}
		return output.ToArray();
	}
}
