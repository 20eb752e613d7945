// The asset list entries (DownloadData.type) compare against unitypipi.AssetBundleType in
// AssetBundleLoad; this alias lets the other files name the same enum unqualified as ABType.
global using ABType = unitypipi.AssetBundleType;
