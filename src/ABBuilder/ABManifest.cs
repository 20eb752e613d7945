using System.Collections.Generic;
using System.Linq;
#if UNITY_EDITOR || DEVELOPMENT_BUILD
using Hash128 = System.String;
#else
using UnityEngine;
#endif

namespace ABBuilder
{
	public class ABManifest
	{
		public ABManifest()
		{
		}

		public bool LoadFromMemory(System.IO.MemoryStream buffer)
		{
			using(var reader = new System.IO.StreamReader(buffer))
			{
				string line = string.Empty;
				while((line = reader.ReadLine()) != null)
				{
					var tokens = line.Split(':');
					if(tokens.Length <= 1)
						continue;
					
					var index_list = tokens[1].Split(',');
					var data = GetIndexedData(tokens[0]);
					if(data == null || index_list.Length == 0)
						continue;

					int data_num = ABD.IndexedAsset.Count;
					data.indexOfDependencies = index_list.Select (index => index.ToInt(data_num)).Where (index => 0 <= index && index < data_num).ToArray();
				}
			}

			foreach(var data in ABD.IndexedAsset)
			{
				data.numOfAllDependencies = GetAllDependenciesCount(data);
			}

			return true;
		}

		public static DownloadData GetIndexedData(string indexString)
		{
			if(indexString.IsNullOrEmpty())
			{
				return null;
			}

			var indexData = indexString.Split('-');
			if(indexData.Length == 1)
			{
				int index = indexData[0].ToInt(ABD.IndexedAsset.Count);
				if(index < ABD.IndexedAsset.Count)
				{
					return ABD.IndexedAsset[index];
				}
			}
			return null;
		}

		public List<string> GetDependencies(string assetName)
		{
			var pathList = new List<string>( assetName != null && ABD.NameDictionary.ContainsKey( assetName ) ? ABD.NameDictionary[ assetName ].numOfAllDependencies : 0 );

			if( assetName != null )
				GetDependencies( assetName, pathList );

			return pathList;
		}

		public List<string> GetDependencies(IEnumerable<string> assetNames)
		{
			var pathList = new List<string>( assetNames != null ? assetNames.Select( name => name != null && ABD.NameDictionary.ContainsKey( name ) ? ABD.NameDictionary[ name ].numOfAllDependencies : 0 ).Sum() : 1 );

			if( assetNames != null ) {
				foreach (var name in assetNames)
					GetDependencies(name, pathList);
			}

			return pathList;
		}

		private void GetDependencies(string assetName, List< string > pathList)
		{
			if(assetName.IsNullOrEmpty())
			{
				return;
			}

			if(!ABD.NameDictionary.ContainsKey(assetName))
			{
				return;
			}

			var item = ABD.NameDictionary[assetName];
			if(item.HasDependencies)
			{
				foreach(var index in item.indexOfDependencies)
				{
					GetDependencies(ABD.IndexedAsset[index].FileName, pathList);
				}
			}

			pathList.AddSafely(item.loadPath);
		}

		// 依存関係の合計数を取得
		private int GetAllDependenciesCount ( DownloadData asset ) {
			int dependencies = 0;

			if( asset.HasDependencies ) {

				foreach( int index in asset.indexOfDependencies ) {
					dependencies += GetAllDependenciesCount( ABD.IndexedAsset[ index ] );
				}

			}

			return dependencies + 1;
		}
	}
}
