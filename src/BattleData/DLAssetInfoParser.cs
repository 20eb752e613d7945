/*
 * Reads a tutorial download list text asset, either the first or the epilogue variant, and turns
 * its lines into AssetInfo entries. The constructor loads the asset through ResourceLoader and
 * hands its text to parse. InfoList is an empty list, never null, when the asset is missing or
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleData{

	public class DLAssetInfoParser {

		public List<AssetInfo> InfoList { get; private set; }
		
		private const string path = "Assets/Resources/Tutorial/DLText/";

		private const string filename1st = "dl_1st_list";
		private const string filenameEpilogue = "dl_epilogue_list";

		private const string KeyFile = "File";
		private const string KeyDir = "Directory";
		private const string KeyTag = "Tag";


		public DLAssetInfoParser(bool isEpilogue) {
			InfoList = new List<AssetInfo>();

			string filename = filename1st;
			if (isEpilogue) {
				filename = filenameEpilogue;
			}

			var textAsset = ResourceLoader.Load(path + filename) as TextAsset;
			if (textAsset == null || textAsset.text == string.Empty) {
				return;
			}
			InfoList = parse(textAsset.text);
		}

		private List<AssetInfo> parse(string text) {
			var res = new List<AssetInfo>();

			if (text == null) {
				return res;
			}

			// text-unityなら\rは不要ですが、念のため
			text = text.Replace("\r", string.Empty);

			// Lines have the form "Key:Value", and blank lines and lines starting with '#' are
			// skipped. Only the text up to a second colon is kept as the value, so "File:a:b"
			// yields "a". Keys must match exactly with no trimming, and an unknown key adds
			// nothing.
			var rows = text.Split('\n');
			foreach (var row in rows) {
				if (row.Length <= 0) {
					continue;
				}
				// # はコメント扱い
				if (row[0] == '#') {
					continue;
				}

				var cols = row.Split(':');
				// コメント等
				if (cols.Length == 0) {
					continue;
				}

				// 各キー対応
				var key = string.Empty;
				if (cols.Length > 0) {
					key = cols[0];
				}

				var val = string.Empty;
				if (cols.Length > 1) {
					val = cols[1];
				}

				AssetInfo info = null;

				switch (key) {
				case KeyFile:
					info = AssetInfo.File(val);
					break;
				case KeyDir:
					info = AssetInfo.Dir(val, true);
					break;
				case KeyTag:
					info = AssetInfo.Tag(val);
					break;
				}

				if (info != null) {
					res.Add(info);
				}

			}

			return res;
		}

	}
}
