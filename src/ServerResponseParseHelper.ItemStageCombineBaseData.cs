/*
 * Turns already-decoded nested dictionaries and lists into typed records for ten record types,
 * with one group of four methods per type. Each private _Core method copies named keys into the
 * target's fields through ParseInt, ParseShort or ParseString. The public single, array and
 * jagged-array methods look up stName in the parent dictionary, allocate the target, cast each
 * nested value to Dictionary<string, object> and pass it to the matching _Core method. The
 * caller's StringBuilder is passed by ref through every call, so all "convert error" lines from
 * one parse collect in one builder.
 */
using System.Collections.Generic;
using System.Text;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Reads "id" as an int and "achievement_d" and "achievement_p" as strings into the fields of
	/// the same names. How an absent or mistyped key is handled is left to ParseInt and
	/// ParseString, which write any messages to the same builder.
	/// </summary>
	private static void ParseStruct_SSvSocialAchievementBaseData_Core( Dictionary<string, object> dictionary , ref SSvSocialAchievementBaseData target , ref StringBuilder stringBuilder )
	{
		ParseInt( dictionary , "id" , ref target.id , ref stringBuilder );
		ParseString( dictionary , "achievement_d" , ref target.achievement_d , ref stringBuilder );
		ParseString( dictionary , "achievement_p" , ref target.achievement_p , ref stringBuilder );
	}

	/// <summary>
	/// Fills one record from the nested dictionary stored under stName. The record is created fresh
	/// only when the key exists; otherwise the call logs the key name and returns without touching
	/// target.
	/// </summary>
	public static void ParseStruct_SSvSocialAchievementBaseData( Dictionary<string, object> dictionary , string stName , ref SSvSocialAchievementBaseData target , ref StringBuilder stringBuilder )
	{
		// ContainsKey is checked first so that an absent member becomes a logged line instead of a
		// KeyNotFoundException from the indexer below.
		if( true == dictionary.ContainsKey( stName ) )
		{
			// A new instance is assigned before filling, so nothing target held on entry carries
			// into the result.
			target = new SSvSocialAchievementBaseData();
			// The value must really be a Dictionary<string, object>; any other runtime type makes
			// this cast throw InvalidCastException, which this method does not catch.
			Dictionary<string, object> structDic = (Dictionary<string, object>)dictionary[ stName ];
			ParseStruct_SSvSocialAchievementBaseData_Core( structDic , ref target , ref stringBuilder );
		}
		else
		{
			// Only the key name is recorded, and target is left as the caller passed it in.
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Builds a one-dimensional array from the list under stName, keeping list order. For example,
	/// a list of three dictionaries yields an array of length 3, filled at indices 0, 1 and 2 by
	/// successive loop passes. An empty list yields a zero-length array and replaces whatever
	/// target held.
	/// </summary>
	public static void ParseStructArray_SSvSocialAchievementBaseData( Dictionary<string, object> dictionary , string stName , ref SSvSocialAchievementBaseData[] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			// The value is expected to be a List<object>; an array or any other collection type
			// under this key fails the cast.
			List<object> list = (List<object>)dictionary[ stName ];
			// Sizing from list.Count before the loop keeps idx1 inside the array for every element
			// the foreach yields.
			target = new SSvSocialAchievementBaseData[ list.Count ];
			int idx1 = 0;
			foreach( object element in list )
			{
				// Each slot gets its own new instance before it is filled.
				target[idx1] = new SSvSocialAchievementBaseData();
				Dictionary<string, object> structDic = (Dictionary<string, object>)element;

				// Passing target[idx1] by ref makes _Core write into the array slot itself rather
				// than into a local.
				ParseStruct_SSvSocialAchievementBaseData_Core( structDic , ref target[idx1] , ref stringBuilder );
				// foreach supplies no index, so idx1 is advanced by hand; after the loop it equals
				// list.Count.
				idx1++;
			}
		}
		else
		{
			// With the key absent, no array is allocated and target keeps its previous value.
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Builds a jagged array from a list of lists of nested dictionaries. For example, [[d1, d2],
	/// []] gives an outer array of length 2 whose first row has length 2 and whose second row has
	/// length 0. Each row is sized on its own, so rows may differ in length.
	/// </summary>
	public static void ParseStructArrayArray_SSvSocialAchievementBaseData( Dictionary<string, object> dictionary , string stName , ref SSvSocialAchievementBaseData[][] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			// The outer array is assigned to target before any row is parsed, so a cast failure in
			// a later row leaves the caller holding a partly filled array.
			target = new SSvSocialAchievementBaseData[ list.Count ][];
			int idx1 = 0;
			// The foreach casts each outer element to List<object>; an element of any other type
			// throws InvalidCastException here.
			foreach( List<object> row in list )
			{
				// Each row array is allocated from that row's own Count before its elements are
				// parsed.
				target[idx1] = new SSvSocialAchievementBaseData[ row.Count ];
				// idx2 restarts at zero for every row, while idx1 counts rows.
				int idx2 = 0;
				foreach( object element in row )
				{
					target[idx1][idx2] = new SSvSocialAchievementBaseData();
					Dictionary<string, object> structDic = (Dictionary<string, object>)element;

					// The element is filled in place through a ref to target[idx1][idx2].
					ParseStruct_SSvSocialAchievementBaseData_Core( structDic , ref target[idx1][idx2] , ref stringBuilder );
					idx2++;
				}
				idx1++;
			}
		}
		else
		{
			// A missing key logs once for the whole jagged array.
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
	/// <summary>
	/// Fills "id" as an int and "idstr", "name" and "detail" as strings. The four reads are
	/// separate calls, so each key is looked up on its own whether or not the others were present.
	/// </summary>
	private static void ParseStruct_SSvItemBaseData_Core( Dictionary<string, object> dictionary , ref SSvItemBaseData target , ref StringBuilder stringBuilder )
	{
		ParseInt( dictionary , "id" , ref target.id , ref stringBuilder );
		ParseString( dictionary , "idstr" , ref target.idstr , ref stringBuilder );
		ParseString( dictionary , "name" , ref target.name , ref stringBuilder );
		ParseString( dictionary , "detail" , ref target.detail , ref stringBuilder );
	}

	/// <summary>
	/// Same single-record flow for SSvItemBaseData: check for stName, create a fresh target, cast
	/// the nested value and fill it, or log the key name.
	/// </summary>
	public static void ParseStruct_SSvItemBaseData( Dictionary<string, object> dictionary , string stName , ref SSvItemBaseData target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			// The fresh instance means fields whose keys the helpers do not set keep the type's
			// default values, not values from the previous target.
			target = new SSvItemBaseData();
			// Casting the nested value fails if the server sent a list or a scalar under this key.
			Dictionary<string, object> structDic = (Dictionary<string, object>)dictionary[ stName ];
			ParseStruct_SSvItemBaseData_Core( structDic , ref target , ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Example: stName mapping to a list of two item dictionaries gives target a new array of
	/// length 2. The array passed in is replaced, not appended to.
	/// </summary>
	public static void ParseStructArray_SSvItemBaseData( Dictionary<string, object> dictionary , string stName , ref SSvItemBaseData[] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			// The new array length always matches the list length, including zero.
			target = new SSvItemBaseData[ list.Count ];
			int idx1 = 0;
			foreach( object element in list )
			{
				target[idx1] = new SSvItemBaseData();
				// Every list element must itself be a dictionary; the first element that is not
				// one stops the loop with an exception, after earlier slots are already filled.
				Dictionary<string, object> structDic = (Dictionary<string, object>)element;

				// Items are written by ref into the slot at idx1, in list order.
				ParseStruct_SSvItemBaseData_Core( structDic , ref target[idx1] , ref stringBuilder );
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged form for SSvItemBaseData. An input of [[a], [b, c]] produces rows of length 1 and 2,
	/// with b at target[1][0] and c at target[1][1].
	/// </summary>
	public static void ParseStructArrayArray_SSvItemBaseData( Dictionary<string, object> dictionary , string stName , ref SSvItemBaseData[][] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvItemBaseData[ list.Count ][];
			int idx1 = 0;
			// Rows are taken in outer-list order, so target[idx1] mirrors the idx1-th inner list.
			foreach( List<object> row in list )
			{
				target[idx1] = new SSvItemBaseData[ row.Count ];
				int idx2 = 0;
				foreach( object element in row )
				{
					target[idx1][idx2] = new SSvItemBaseData();
					Dictionary<string, object> structDic = (Dictionary<string, object>)element;

					// Both indices refer to positions already allocated by the two array creations
					// above, so the ref always lands inside the bounds.
					ParseStruct_SSvItemBaseData_Core( structDic , ref target[idx1][idx2] , ref stringBuilder );
					idx2++;
				}
				idx1++;
			}
		}
		else
		{
			// Only the outer key is reported, with no index, because no row is parsed on this
			// path.
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
	/// <summary>
	/// Copies two ints, "id" and "num". No string or short fields are read for this type.
	/// </summary>
	private static void ParseStruct_SSvItemConvertBaseData_Core( Dictionary<string, object> dictionary , ref SSvItemConvertBaseData target , ref StringBuilder stringBuilder )
	{
		ParseInt( dictionary , "id" , ref target.id , ref stringBuilder );
		ParseInt( dictionary , "num" , ref target.num , ref stringBuilder );
	}

	/// <summary>
	/// Fills a single SSvItemConvertBaseData under stName, or logs the key name and leaves target
	/// unchanged.
	/// </summary>
	public static void ParseStruct_SSvItemConvertBaseData( Dictionary<string, object> dictionary , string stName , ref SSvItemConvertBaseData target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			// Assigned before the cast below, so if that cast throws, target already holds the
			// new, unfilled instance.
			target = new SSvItemConvertBaseData();
			Dictionary<string, object> structDic = (Dictionary<string, object>)dictionary[ stName ];
			ParseStruct_SSvItemConvertBaseData_Core( structDic , ref target , ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Array form for SSvItemConvertBaseData; one array slot is produced for each element of the
	/// list, in the same order.
	/// </summary>
	public static void ParseStructArray_SSvItemConvertBaseData( Dictionary<string, object> dictionary , string stName , ref SSvItemConvertBaseData[] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			// An empty list produces an empty array, not a logged error, because the only logged
			// case is a missing key.
			target = new SSvItemConvertBaseData[ list.Count ];
			int idx1 = 0;
			foreach( object element in list )
			{
				target[idx1] = new SSvItemConvertBaseData();
				Dictionary<string, object> structDic = (Dictionary<string, object>)element;

				// Each element's "id" and "num" go straight into the array slot through the ref.
				ParseStruct_SSvItemConvertBaseData_Core( structDic , ref target[idx1] , ref stringBuilder );
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged form for SSvItemConvertBaseData, with each inner list becoming one row of its own
	/// length.
	/// </summary>
	public static void ParseStructArrayArray_SSvItemConvertBaseData( Dictionary<string, object> dictionary , string stName , ref SSvItemConvertBaseData[][] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvItemConvertBaseData[ list.Count ][];
			int idx1 = 0;
			foreach( List<object> row in list )
			{
				// The row is created before its elements, so an empty inner list yields a
				// zero-length row rather than a null one.
				target[idx1] = new SSvItemConvertBaseData[ row.Count ];
				int idx2 = 0;
				foreach( object element in row )
				{
					target[idx1][idx2] = new SSvItemConvertBaseData();
					Dictionary<string, object> structDic = (Dictionary<string, object>)element;

					// Parsed in place at row idx1, column idx2.
					ParseStruct_SSvItemConvertBaseData_Core( structDic , ref target[idx1][idx2] , ref stringBuilder );
					idx2++;
				}
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
	/// <summary>
	/// Reads "id" as an int and "name" as a string for SSvQuestCat1BaseData.
	/// </summary>
	private static void ParseStruct_SSvQuestCat1BaseData_Core( Dictionary<string, object> dictionary , ref SSvQuestCat1BaseData target , ref StringBuilder stringBuilder )
	{
		ParseInt( dictionary , "id" , ref target.id , ref stringBuilder );
		ParseString( dictionary , "name" , ref target.name , ref stringBuilder );
	}

	/// <summary>
	/// Single-record parse: fresh instance filled from the dictionary under stName, or one "convert
	/// error" line naming stName.
	/// </summary>
	public static void ParseStruct_SSvQuestCat1BaseData( Dictionary<string, object> dictionary , string stName , ref SSvQuestCat1BaseData target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			target = new SSvQuestCat1BaseData();
			Dictionary<string, object> structDic = (Dictionary<string, object>)dictionary[ stName ];
			ParseStruct_SSvQuestCat1BaseData_Core( structDic , ref target , ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Array parse for SSvQuestCat1BaseData. Example: three dictionaries in the list give
	/// target.Length == 3, and idx1 ends at 3.
	/// </summary>
	public static void ParseStructArray_SSvQuestCat1BaseData( Dictionary<string, object> dictionary , string stName , ref SSvQuestCat1BaseData[] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvQuestCat1BaseData[ list.Count ];
			int idx1 = 0;
			foreach( object element in list )
			{
				target[idx1] = new SSvQuestCat1BaseData();
				// A non-dictionary element throws here, leaving later slots as freshly constructed
				// but unfilled instances only up to the failing index.
				Dictionary<string, object> structDic = (Dictionary<string, object>)element;

				ParseStruct_SSvQuestCat1BaseData_Core( structDic , ref target[idx1] , ref stringBuilder );
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged parse for SSvQuestCat1BaseData; outer and inner counts come straight from the list
	/// sizes.
	/// </summary>
	public static void ParseStructArrayArray_SSvQuestCat1BaseData( Dictionary<string, object> dictionary , string stName , ref SSvQuestCat1BaseData[][] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvQuestCat1BaseData[ list.Count ][];
			int idx1 = 0;
			// An inner value that is not a List<object> ends the method with an
			// InvalidCastException at this cast.
			foreach( List<object> row in list )
			{
				target[idx1] = new SSvQuestCat1BaseData[ row.Count ];
				int idx2 = 0;
				foreach( object element in row )
				{
					target[idx1][idx2] = new SSvQuestCat1BaseData();
					Dictionary<string, object> structDic = (Dictionary<string, object>)element;

					ParseStruct_SSvQuestCat1BaseData_Core( structDic , ref target[idx1][idx2] , ref stringBuilder );
					idx2++;
				}
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
	/// <summary>
	/// Reads "id" and "type" as ints and "name" as a string, in that order, into SSvStageBaseData.
	/// </summary>
	private static void ParseStruct_SSvStageBaseData_Core( Dictionary<string, object> dictionary , ref SSvStageBaseData target , ref StringBuilder stringBuilder )
	{
		ParseInt( dictionary , "id" , ref target.id , ref stringBuilder );
		ParseString( dictionary , "name" , ref target.name , ref stringBuilder );
		ParseInt( dictionary , "type" , ref target.type , ref stringBuilder );
	}

	/// <summary>
	/// Single-record parse for SSvStageBaseData with the same present-key and missing-key branches
	/// as the other types.
	/// </summary>
	public static void ParseStruct_SSvStageBaseData( Dictionary<string, object> dictionary , string stName , ref SSvStageBaseData target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			target = new SSvStageBaseData();
			Dictionary<string, object> structDic = (Dictionary<string, object>)dictionary[ stName ];
			ParseStruct_SSvStageBaseData_Core( structDic , ref target , ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Array parse for SSvStageBaseData; target is replaced only when stName exists.
	/// </summary>
	public static void ParseStructArray_SSvStageBaseData( Dictionary<string, object> dictionary , string stName , ref SSvStageBaseData[] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvStageBaseData[ list.Count ];
			int idx1 = 0;
			foreach( object element in list )
			{
				target[idx1] = new SSvStageBaseData();
				Dictionary<string, object> structDic = (Dictionary<string, object>)element;

				// Each stage is filled by ref, so the array holds the parsed values once the loop
				// ends.
				ParseStruct_SSvStageBaseData_Core( structDic , ref target[idx1] , ref stringBuilder );
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged parse for SSvStageBaseData. Example: [[s1], [s2], [s3]] yields three rows of length
	/// 1.
	/// </summary>
	public static void ParseStructArrayArray_SSvStageBaseData( Dictionary<string, object> dictionary , string stName , ref SSvStageBaseData[][] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvStageBaseData[ list.Count ][];
			int idx1 = 0;
			foreach( List<object> row in list )
			{
				// Row length follows the inner list exactly, with no padding to a common width.
				target[idx1] = new SSvStageBaseData[ row.Count ];
				int idx2 = 0;
				foreach( object element in row )
				{
					target[idx1][idx2] = new SSvStageBaseData();
					Dictionary<string, object> structDic = (Dictionary<string, object>)element;

					ParseStruct_SSvStageBaseData_Core( structDic , ref target[idx1][idx2] , ref stringBuilder );
					idx2++;
				}
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
	/// <summary>
	/// Reads three ints, "id", "e_id" and "e_type", for SSvCombineEvolveBaseData.
	/// </summary>
	private static void ParseStruct_SSvCombineEvolveBaseData_Core( Dictionary<string, object> dictionary , ref SSvCombineEvolveBaseData target , ref StringBuilder stringBuilder )
	{
		ParseInt( dictionary , "id" , ref target.id , ref stringBuilder );
		ParseInt( dictionary , "e_id" , ref target.e_id , ref stringBuilder );
		ParseInt( dictionary , "e_type" , ref target.e_type , ref stringBuilder );
	}

	/// <summary>
	/// Single-record parse for SSvCombineEvolveBaseData.
	/// </summary>
	public static void ParseStruct_SSvCombineEvolveBaseData( Dictionary<string, object> dictionary , string stName , ref SSvCombineEvolveBaseData target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			target = new SSvCombineEvolveBaseData();
			Dictionary<string, object> structDic = (Dictionary<string, object>)dictionary[ stName ];
			ParseStruct_SSvCombineEvolveBaseData_Core( structDic , ref target , ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Array parse for SSvCombineEvolveBaseData; element order in target matches the list order.
	/// </summary>
	public static void ParseStructArray_SSvCombineEvolveBaseData( Dictionary<string, object> dictionary , string stName , ref SSvCombineEvolveBaseData[] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvCombineEvolveBaseData[ list.Count ];
			int idx1 = 0;
			foreach( object element in list )
			{
				target[idx1] = new SSvCombineEvolveBaseData();
				Dictionary<string, object> structDic = (Dictionary<string, object>)element;

				ParseStruct_SSvCombineEvolveBaseData_Core( structDic , ref target[idx1] , ref stringBuilder );
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged parse for SSvCombineEvolveBaseData.
	/// </summary>
	public static void ParseStructArrayArray_SSvCombineEvolveBaseData( Dictionary<string, object> dictionary , string stName , ref SSvCombineEvolveBaseData[][] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvCombineEvolveBaseData[ list.Count ][];
			int idx1 = 0;
			foreach( List<object> row in list )
			{
				target[idx1] = new SSvCombineEvolveBaseData[ row.Count ];
				int idx2 = 0;
				foreach( object element in row )
				{
					target[idx1][idx2] = new SSvCombineEvolveBaseData();
					Dictionary<string, object> structDic = (Dictionary<string, object>)element;

					// Filled through a ref into the jagged slot, the same way as every other type
					// here.
					ParseStruct_SSvCombineEvolveBaseData_Core( structDic , ref target[idx1][idx2] , ref stringBuilder );
					idx2++;
				}
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
	/// <summary>
	/// Reads ten ints: "e_type", "gold", then four pairs "m1_type"/"m1_num" through
	/// "m4_type"/"m4_num". Each pair goes into its own field, so all four pairs are read on every
	/// call regardless of their values.
	/// </summary>
	private static void ParseStruct_SSvCombineEvolveCostBaseData_Core( Dictionary<string, object> dictionary , ref SSvCombineEvolveCostBaseData target , ref StringBuilder stringBuilder )
	{
		ParseInt( dictionary , "e_type" , ref target.e_type , ref stringBuilder );
		ParseInt( dictionary , "gold" , ref target.gold , ref stringBuilder );
		ParseInt( dictionary , "m1_type" , ref target.m1_type , ref stringBuilder );
		ParseInt( dictionary , "m1_num" , ref target.m1_num , ref stringBuilder );
		ParseInt( dictionary , "m2_type" , ref target.m2_type , ref stringBuilder );
		ParseInt( dictionary , "m2_num" , ref target.m2_num , ref stringBuilder );
		ParseInt( dictionary , "m3_type" , ref target.m3_type , ref stringBuilder );
		ParseInt( dictionary , "m3_num" , ref target.m3_num , ref stringBuilder );
		ParseInt( dictionary , "m4_type" , ref target.m4_type , ref stringBuilder );
		ParseInt( dictionary , "m4_num" , ref target.m4_num , ref stringBuilder );
	}

	/// <summary>
	/// Single-record parse for SSvCombineEvolveCostBaseData.
	/// </summary>
	public static void ParseStruct_SSvCombineEvolveCostBaseData( Dictionary<string, object> dictionary , string stName , ref SSvCombineEvolveCostBaseData target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			target = new SSvCombineEvolveCostBaseData();
			Dictionary<string, object> structDic = (Dictionary<string, object>)dictionary[ stName ];
			ParseStruct_SSvCombineEvolveCostBaseData_Core( structDic , ref target , ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Array parse for SSvCombineEvolveCostBaseData; each element is read through all ten int keys.
	/// </summary>
	public static void ParseStructArray_SSvCombineEvolveCostBaseData( Dictionary<string, object> dictionary , string stName , ref SSvCombineEvolveCostBaseData[] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvCombineEvolveCostBaseData[ list.Count ];
			int idx1 = 0;
			foreach( object element in list )
			{
				target[idx1] = new SSvCombineEvolveCostBaseData();
				Dictionary<string, object> structDic = (Dictionary<string, object>)element;

				ParseStruct_SSvCombineEvolveCostBaseData_Core( structDic , ref target[idx1] , ref stringBuilder );
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged parse for SSvCombineEvolveCostBaseData.
	/// </summary>
	public static void ParseStructArrayArray_SSvCombineEvolveCostBaseData( Dictionary<string, object> dictionary , string stName , ref SSvCombineEvolveCostBaseData[][] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvCombineEvolveCostBaseData[ list.Count ][];
			int idx1 = 0;
			foreach( List<object> row in list )
			{
				target[idx1] = new SSvCombineEvolveCostBaseData[ row.Count ];
				int idx2 = 0;
				foreach( object element in row )
				{
					target[idx1][idx2] = new SSvCombineEvolveCostBaseData();
					Dictionary<string, object> structDic = (Dictionary<string, object>)element;

					ParseStruct_SSvCombineEvolveCostBaseData_Core( structDic , ref target[idx1][idx2] , ref stringBuilder );
					idx2++;
				}
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
	/// <summary>
	/// Reads five ints: "id", "g_type", "gold", "m_type" and "m_num".
	/// </summary>
	private static void ParseStruct_SSvCombineEnergyBaseData_Core( Dictionary<string, object> dictionary , ref SSvCombineEnergyBaseData target , ref StringBuilder stringBuilder )
	{
		ParseInt( dictionary , "id" , ref target.id , ref stringBuilder );
		ParseInt( dictionary , "g_type" , ref target.g_type , ref stringBuilder );
		ParseInt( dictionary , "gold" , ref target.gold , ref stringBuilder );
		ParseInt( dictionary , "m_type" , ref target.m_type , ref stringBuilder );
		ParseInt( dictionary , "m_num" , ref target.m_num , ref stringBuilder );
	}

	/// <summary>
	/// Single-record parse for SSvCombineEnergyBaseData.
	/// </summary>
	public static void ParseStruct_SSvCombineEnergyBaseData( Dictionary<string, object> dictionary , string stName , ref SSvCombineEnergyBaseData target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			target = new SSvCombineEnergyBaseData();
			Dictionary<string, object> structDic = (Dictionary<string, object>)dictionary[ stName ];
			ParseStruct_SSvCombineEnergyBaseData_Core( structDic , ref target , ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Array parse for SSvCombineEnergyBaseData.
	/// </summary>
	public static void ParseStructArray_SSvCombineEnergyBaseData( Dictionary<string, object> dictionary , string stName , ref SSvCombineEnergyBaseData[] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvCombineEnergyBaseData[ list.Count ];
			int idx1 = 0;
			foreach( object element in list )
			{
				target[idx1] = new SSvCombineEnergyBaseData();
				Dictionary<string, object> structDic = (Dictionary<string, object>)element;

				ParseStruct_SSvCombineEnergyBaseData_Core( structDic , ref target[idx1] , ref stringBuilder );
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged parse for SSvCombineEnergyBaseData.
	/// </summary>
	public static void ParseStructArrayArray_SSvCombineEnergyBaseData( Dictionary<string, object> dictionary , string stName , ref SSvCombineEnergyBaseData[][] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvCombineEnergyBaseData[ list.Count ][];
			int idx1 = 0;
			foreach( List<object> row in list )
			{
				target[idx1] = new SSvCombineEnergyBaseData[ row.Count ];
				int idx2 = 0;
				foreach( object element in row )
				{
					target[idx1][idx2] = new SSvCombineEnergyBaseData();
					Dictionary<string, object> structDic = (Dictionary<string, object>)element;

					ParseStruct_SSvCombineEnergyBaseData_Core( structDic , ref target[idx1][idx2] , ref stringBuilder );
					idx2++;
				}
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
	/// <summary>
	/// Reads "id" as an int, "disp_type" through ParseShort and "message" as a string. ParseShort
	/// is the only short reader in this file.
	/// </summary>
	private static void ParseStruct_SSvHelpBaseData_Core( Dictionary<string, object> dictionary , ref SSvHelpBaseData target , ref StringBuilder stringBuilder )
	{
		ParseInt( dictionary , "id" , ref target.id , ref stringBuilder );
		ParseShort( dictionary , "disp_type" , ref target.disp_type , ref stringBuilder );
		ParseString( dictionary , "message" , ref target.message , ref stringBuilder );
	}

	/// <summary>
	/// Single-record parse for SSvHelpBaseData.
	/// </summary>
	public static void ParseStruct_SSvHelpBaseData( Dictionary<string, object> dictionary , string stName , ref SSvHelpBaseData target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			target = new SSvHelpBaseData();
			Dictionary<string, object> structDic = (Dictionary<string, object>)dictionary[ stName ];
			ParseStruct_SSvHelpBaseData_Core( structDic , ref target , ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Array parse for SSvHelpBaseData; each entry is filled by the same _Core method as the single
	/// form.
	/// </summary>
	public static void ParseStructArray_SSvHelpBaseData( Dictionary<string, object> dictionary , string stName , ref SSvHelpBaseData[] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvHelpBaseData[ list.Count ];
			int idx1 = 0;
			foreach( object element in list )
			{
				target[idx1] = new SSvHelpBaseData();
				Dictionary<string, object> structDic = (Dictionary<string, object>)element;

				ParseStruct_SSvHelpBaseData_Core( structDic , ref target[idx1] , ref stringBuilder );
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged parse for SSvHelpBaseData.
	/// </summary>
	public static void ParseStructArrayArray_SSvHelpBaseData( Dictionary<string, object> dictionary , string stName , ref SSvHelpBaseData[][] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvHelpBaseData[ list.Count ][];
			int idx1 = 0;
			foreach( List<object> row in list )
			{
				target[idx1] = new SSvHelpBaseData[ row.Count ];
				int idx2 = 0;
				foreach( object element in row )
				{
					target[idx1][idx2] = new SSvHelpBaseData();
					Dictionary<string, object> structDic = (Dictionary<string, object>)element;

					ParseStruct_SSvHelpBaseData_Core( structDic , ref target[idx1][idx2] , ref stringBuilder );
					idx2++;
				}
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
	/// <summary>
	/// Reads five ints, "st", "ed", "hp", "atk" and "medal", into the fields of the same names.
	/// </summary>
	private static void ParseStruct_SSvArenaRensyoBonusBaseData_Core( Dictionary<string, object> dictionary , ref SSvArenaRensyoBonusBaseData target , ref StringBuilder stringBuilder )
	{
		ParseInt( dictionary , "st" , ref target.st , ref stringBuilder );
		ParseInt( dictionary , "ed" , ref target.ed , ref stringBuilder );
		ParseInt( dictionary , "hp" , ref target.hp , ref stringBuilder );
		ParseInt( dictionary , "atk" , ref target.atk , ref stringBuilder );
		ParseInt( dictionary , "medal" , ref target.medal , ref stringBuilder );
	}

	/// <summary>
	/// Single-record parse for SSvArenaRensyoBonusBaseData.
	/// </summary>
	public static void ParseStruct_SSvArenaRensyoBonusBaseData( Dictionary<string, object> dictionary , string stName , ref SSvArenaRensyoBonusBaseData target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			target = new SSvArenaRensyoBonusBaseData();
			Dictionary<string, object> structDic = (Dictionary<string, object>)dictionary[ stName ];
			ParseStruct_SSvArenaRensyoBonusBaseData_Core( structDic , ref target , ref stringBuilder );
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Array parse for SSvArenaRensyoBonusBaseData. Example: a list of four dictionaries gives four
	/// entries, each filled from the five int keys.
	/// </summary>
	public static void ParseStructArray_SSvArenaRensyoBonusBaseData( Dictionary<string, object> dictionary , string stName , ref SSvArenaRensyoBonusBaseData[] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvArenaRensyoBonusBaseData[ list.Count ];
			int idx1 = 0;
			foreach( object element in list )
			{
				target[idx1] = new SSvArenaRensyoBonusBaseData();
				Dictionary<string, object> structDic = (Dictionary<string, object>)element;

				ParseStruct_SSvArenaRensyoBonusBaseData_Core( structDic , ref target[idx1] , ref stringBuilder );
				idx1++;
			}
		}
		else
		{
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}

	/// <summary>
	/// Jagged parse for SSvArenaRensyoBonusBaseData, the last type in this file; as in the other
	/// jagged methods, the outer array is replaced only when stName is present.
	/// </summary>
	public static void ParseStructArrayArray_SSvArenaRensyoBonusBaseData( Dictionary<string, object> dictionary , string stName , ref SSvArenaRensyoBonusBaseData[][] target , ref StringBuilder stringBuilder )
	{
		if( true == dictionary.ContainsKey( stName ) )
		{
			List<object> list = (List<object>)dictionary[ stName ];
			target = new SSvArenaRensyoBonusBaseData[ list.Count ][];
			int idx1 = 0;
			foreach( List<object> row in list )
			{
				target[idx1] = new SSvArenaRensyoBonusBaseData[ row.Count ];
				int idx2 = 0;
				foreach( object element in row )
				{
					target[idx1][idx2] = new SSvArenaRensyoBonusBaseData();
					Dictionary<string, object> structDic = (Dictionary<string, object>)element;

					ParseStruct_SSvArenaRensyoBonusBaseData_Core( structDic , ref target[idx1][idx2] , ref stringBuilder );
					idx2++;
				}
				idx1++;
			}
		}
		else
		{
			// A missing key logs "convert error " plus stName and leaves the jagged target
			// untouched.
			stringBuilder.AppendLine( "convert error " + stName );
		}
	}
}
