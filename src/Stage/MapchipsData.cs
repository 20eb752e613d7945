using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Stage
{
	/// <summary>
	/// マップチップデータ
	/// </summary>
	[Serializable]
	public class MapchipsData
	{
		/// <summary>
		/// チップ属性
		/// </summary>
		public ChipsAttribute[]		Attributes;

		/// <summary>
		/// データパス
		/// </summary>
		[HideInInspector]
		public string				DataPath;

		/// <summary>
		/// チップ種別
		/// </summary>
		public int					ChipKindID;

		/// <summary>
		/// 耐久値
		/// </summary>
		public int					Toughness;
		/// <summary>
		/// 通過減速率
		/// </summary>
		public float				SlowRatio;
		/// <summary>
		/// ダメージ率
		/// </summary>
		public float				DamageRatio;
		/// <summary>
		/// 回復率
		/// </summary>
		public float				RecoverRatio;
		/// <summary>
		/// 地形タイプ
		/// </summary>
		public int					FieldType;

		/// <summary>
		/// コピーコンストラクタ
		/// </summary>
		/// <param name="src"></param>
		public MapchipsData( MapchipsData src )
		{
			// Copies every field. The attribute array gets its own storage, so DeleteAttribute on
			// the copy leaves the source's attributes unchanged.
			DataPath		= src.DataPath;
			ChipKindID		= src.ChipKindID;
			Toughness		= src.Toughness;
			SlowRatio		= src.SlowRatio;
			DamageRatio		= src.DamageRatio;
			RecoverRatio	= src.RecoverRatio;
			Attributes		= new ChipsAttribute[src.Attributes.Length];
			for ( int i = 0; i < Attributes.Length; i++ )
				Attributes[i] = src.Attributes[i];
			FieldType = src.FieldType;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="dataPath">データパス</param>
		/// <param name="chipKindID">チップ種別</param>
		/// <param name="toughness">耐久値</param>
		/// <param name="slowRatio">減速率</param>
		/// <param name="damageRatio">ダメージ率</param>
		/// <param name="recoverRatio">回復率</param>
		/// <param name="attribute">チップ属性</param>
		/// <param name="fieldType">地形タイプ</param>
		private MapchipsData( string dataPath, int chipKindID, int toughness, float slowRatio, float damageRatio, float recoverRatio, ChipsAttribute[] attribute, int fieldType )
		{
			DataPath		= dataPath;
			ChipKindID		= chipKindID;
			Toughness		= toughness;
			SlowRatio		= slowRatio;
			DamageRatio		= damageRatio;
			RecoverRatio	= recoverRatio;
			// A null attribute list becomes an empty array, so CheckAttribute and DeleteAttribute
			// can loop over Attributes without a null check.
			if ( attribute == null )
			{
				Attributes = new ChipsAttribute[0];
			}
			else
			{
				Attributes = attribute;
			}
			FieldType = fieldType;
		}

		/// <summary>
		/// 属性が設定されているかどうか
		/// </summary>
		/// <param name="attr">属性</param>
		/// <returns>true=付与されている,false=付与されていない</returns>
		public bool CheckAttribute( ChipsAttribute attr )
		{
			foreach ( ChipsAttribute a in Attributes )
			{
				if ( a == attr )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 指定属性の除外
		/// </summary>
		/// <param name="attr">属性</param>
		/// <returns>true=成功、false=失敗</returns>
		public bool DeleteAttribute( ChipsAttribute attr )
		{
			// Rebuilds the array without every copy of attr. Duplicates are all removed, and
			// Attributes is replaced only when at least one entry was dropped.
			List<ChipsAttribute>	newAttrs = new List<ChipsAttribute>();

			foreach ( ChipsAttribute a in Attributes )
			{
				if ( a == attr ) continue;
				newAttrs.Add( a );
			}

			// A shorter list means something matched. Otherwise the existing array is kept and
			// false is returned.
			if ( Attributes.Length > newAttrs.Count )
			{
				Attributes = newAttrs.ToArray();
				return true;
			}
			return false;
		}

		/// <summary>
		/// 減速マップチップの生成
		/// </summary>
		/// <param name="dataPath">データパス</param>
		/// <param name="slowRatio">減速率</param>
		/// <param name="chipKIndID">チップ種別</param>
		/// <param name="fieldType">地形タイプ</param>
		/// <returns></returns>
		public static MapchipsData SlowChips( string dataPath, float slowRatio, int chipKIndID, int fieldType )
		{
			return new MapchipsData( dataPath, chipKIndID, 0, slowRatio, 0, 0, new ChipsAttribute[] { ChipsAttribute.Slow }, fieldType );
		}
		
		/// <summary>
		/// ダメージマップチップの生成
		/// </summary>
		/// <param name="dataPath"></param>
		/// <param name="damageRatio">ダメージ率</param>
		/// <param name="chipKIndID"></param>
		/// <param name="fieldType">地形タイプ</param>
		/// <returns></returns>
		public static MapchipsData DamageChips( string dataPath, float damageRatio, int chipKIndID, int fieldType )
		{
			return new MapchipsData( dataPath, chipKIndID, 0, 0, damageRatio, 0, new ChipsAttribute[] { ChipsAttribute.Damage }, fieldType );
		}
		
		/// <summary>
		/// 減速&ダメージマップチップの生成
		/// </summary>
		/// <param name="dataPath"></param>
		/// <param name="slowRatio">減速率</param>
		/// <param name="damageRatio">ダメージ率</param>
		/// <param name="chipKIndID"></param>
		/// <param name="fieldType">地形タイプ</param>
		/// <returns></returns>
		public static MapchipsData SlowDamageChips( string dataPath, float slowRatio, float damageRatio, int chipKIndID, int fieldType )
		{
			return new MapchipsData( dataPath, chipKIndID, 0, slowRatio, damageRatio, 0, new ChipsAttribute[] { ChipsAttribute.Slow, ChipsAttribute.Damage }, fieldType );
		}

		/// <summary>
		/// 破壊可能マップチップの生成
		/// </summary>
		/// <param name="dataPath"></param>
		/// <param name="toughness">耐久値</param>
		/// <param name="chipKIndID"></param>
		/// <param name="fieldType">地形タイプ</param>
		/// <returns></returns>
		public static MapchipsData DestroyChips( string dataPath, int toughness, int chipKIndID, int fieldType )
		{
			// A destructible chip blocks passage until its toughness runs out. MapchipsBehavior
			// removes NoThrough when HP reaches zero.
			return new MapchipsData( dataPath, chipKIndID, toughness, 0, 0, 0, new ChipsAttribute[] { ChipsAttribute.NoThrough }, fieldType );
		}

		/// <summary>
		/// 通過不可能マップチップの生成
		/// </summary>
		/// <param name="dataPath"></param>
		/// <param name="chipKIndID"></param>
		/// <param name="fieldType">地形タイプ</param>
		/// <returns></returns>
		public static MapchipsData NoThroughChips( string dataPath, int chipKIndID, int fieldType )
		{
			// Toughness -1 marks a chip that can never be broken, matching the hp == -1 value
			// coming from the server.
			return new MapchipsData( dataPath, chipKIndID, NoThroughToughness, 0, 0, 0, new ChipsAttribute[] { ChipsAttribute.NoThrough }, fieldType );
		}

		/// <summary>
		/// 回復マップチップの生成
		/// </summary>
		/// <param name="dataPath"></param>
		/// <param name="recoverRatio">回復率</param>
		/// <param name="chipKIndID"></param>
		/// <param name="fieldType">地形タイプ</param>
		/// <returns></returns>
		public static MapchipsData RecoverChips( string dataPath, float recoverRatio, int chipKIndID, int fieldType )
		{
			return new MapchipsData( dataPath, chipKIndID, 0, 0, 0, recoverRatio, new ChipsAttribute[] { ChipsAttribute.Recover }, fieldType );
		}

		/// <summary>
		/// サーバーから送られて来た地形データより生成
		/// </summary>
		/// <param name="param"></param>
		/// <param name="atlasID"></param>
		/// <returns></returns>
		public static MapchipsData ParamChips( SSvBattleMapchipBaseData param, int atlasID )
		{
			// Order matters: hp decides blocking first, and only chips with hp 0 are checked for
			// slow, damage or recover. A chip with both agi and rcv set becomes a slow chip, so
			// its recovery is dropped.
			string dataPath = GetPrefabFilename( param.model, atlasID );
			if ( param.hp == -1 )
			{
				return NoThroughChips( dataPath, param.id, param.type );
			}
			else if ( param.hp > 0 )
			{
				return DestroyChips( dataPath, param.hp, param.id, param.type );
			}
			else
			{
				if ( param.agi > 0 && param.dmg > 0 )
				{
					return SlowDamageChips( dataPath, param.agi, param.dmg, param.id, param.type );
				}
				else if ( param.agi > 0 )
				{
					return SlowChips( dataPath, param.agi, param.id, param.type );
				}
				else if ( param.dmg > 0 )
				{
					return (DamageChips( dataPath, param.dmg, param.id, param.type ));
				}
				else if ( param.rcv > 0 )
				{
					return (RecoverChips( dataPath, param.rcv, param.id, param.type ));
				}
				else
				{
					// With no effect at all the chip is still built as a slow chip with ratio 0,
					// so it carries the Slow attribute but does not slow anything.
					return SlowChips( dataPath, 0, param.id, param.type );
				}
			}
		}

		/// <summary>
		/// Maps atlas IDs to folder names. An ID that is not listed makes every path helper return
		/// an empty string.
		/// </summary>
		public static Dictionary<int, string>	AtlasToDataName	= new Dictionary<int, string>
		{
			{ 0, "city" },
			{ 1, "highway" },
		};

		/// <summary>
		/// 地面種別からデータディレクトリ名を生成
		/// </summary>
		/// <param name="atlasID"></param>
		/// <returns></returns>
		public static string GetDataPath( int atlasID )
		{
			if ( !AtlasToDataName.ContainsKey( atlasID ) )
			{
				return string.Empty;
			}

			// For atlas 1 this gives "Assets/Design/Mapchips/chips_highway/".
			string	path = prefix + AtlasToDataName[ atlasID ];

			return dataPath + path + "/";
		}

		/// <summary>
		/// 地面種別からプレハブフォルダのパス取得
		/// </summary>
		/// <param name="atlasID"></param>
		/// <returns></returns>
		public static string GetPrefabPath( int atlasID )
		{
			if ( !AtlasToDataName.ContainsKey( atlasID ) )
			{
				return string.Empty;
			}

			string	path = prefix + AtlasToDataName[ atlasID ];

			return prefaPath + path + "/";
		}

		/// <summary>
		/// モデル名と地面種別からプレハブファイル名生成
		/// </summary>
		/// <param name="model"></param>
		/// <param name="atlasID"></param>
		/// <returns></returns>
		public static string GetPrefabFilename( string model, int atlasID )
		{
			// An empty model name gives an empty path, and so does an unknown atlas.
			if ( model == string.Empty )
			{
				return string.Empty;
			}

			if ( !AtlasToDataName.ContainsKey( atlasID ) )
			{
				return string.Empty;
			}
			// This local dataPath holds only the folder name and hides the constant of the same
			// name.
			string	dataPath = AtlasToDataName[ atlasID ];

			string	path = GetPrefabPath( atlasID );
			if ( path == string.Empty )
			{
				return string.Empty;
			}

			// For model "x" on atlas 0 this gives
			// "Assets/Design/Prefabs/Mapchips/chips_city/chips_city_x.prefab".
			string fileName = prefix + dataPath + "_" + model + ".prefab";

			return path + fileName;
		}
		private const string	prefaPath			= "Assets/Design/Prefabs/Mapchips/";
		private const string	dataPath			= "Assets/Design/Mapchips/";
		public const int		NoThroughToughness	= -1;
		/// <summary>
		/// Const initializers may refer to consts declared later, so using prefix here compiles.
		/// </summary>
		public const string		CommonPath			= dataPath + prefix + "common/";
		private const string	prefix				= "chips_";
	}
}
