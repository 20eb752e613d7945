/*
 * Describes one download target as a file, a directory or a tag, with the static helpers fixing
 * the type. StartMatch is set only through Dir and appears in ToString only for directories:
 * Dir("ui", true) prints Directory:ui:StartMatch and File("a.txt") prints File:a.txt.
 */
using UnityEngine;

namespace SimpleDownloader
{
    public class AssetInfo
    {
        public AssetType AssetType;
        public string DataName;
        public bool StartMatch;

        public AssetInfo(AssetType assetType, string dataName, bool startMatch)
        {
            AssetType = assetType;
            DataName = dataName;
            StartMatch = startMatch;
        }

        public static AssetInfo File(string filename)
        {
            return new AssetInfo(AssetType.File, filename, false);
        }

        public static AssetInfo Dir(string dirname, bool startMatch = false)
        {
            return new AssetInfo(AssetType.Directory, dirname, startMatch);
        }

        public static AssetInfo Tag(string tag)
        {
            return new AssetInfo(AssetType.Tag, tag, false);
        }

        public override string ToString()
        {
            string ret = AssetType.ToString() + ":";
            ret += DataName;

            if(AssetType == AssetType.Directory && StartMatch)
                ret += ":StartMatch";

            return ret;
        }
    }
}
