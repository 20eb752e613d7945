/*
 * Turns a decoded server response, held as nested string-keyed dictionaries and object lists, into
 * typed records: message-filter categories and effects, crossomega combinations and evolutions,
 * asset prefixes, emblems, and the ranking and reward lists. A private _Core method per record
 * type copies named keys into fields through the shared ParseInt, ParseString and ParseLong
 * helpers. Public wrappers look up the caller's key and then fill a single record, a flat array or
 * an array of arrays. A missing key does not throw; it appends a "convert error" line to one
 * StringBuilder that every call shares, so a whole response's problems collect in one place.
 * Ranking entries parse a nested emblem array through the same flat-array path.
 */
using System.Collections.Generic;
using System.Text;
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Builds a jagged array from a list of lists stored under stName. The outer length comes from
	/// the outer list's Count, and each row is sized from its own inner list. Each cell is a new
	/// record filled by the category _Core. For example, [[{…},{…}],[],[{…}]] gives target.Length 3
	/// with rows of length 2, 0 and 1. An empty inner list becomes a zero-length row, not null.
	/// </summary>
	public static void ParseStructArrayArray_SSvMessageFilterCategoryBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageFilterCategoryBaseData[][] target, ref StringBuilder stringBuilder)
	{
		// The presence check is the only guard here. When the key is absent, target keeps whatever
		// the caller passed in, and the only trace is the logged line.
		if (dictionary.ContainsKey(stName))
		{
			// The hard cast requires the value to be a List<object>. Any other runtime type throws
			// InvalidCastException, which nothing here catches, so that case writes no "convert
			// error" line.
			List<object> list = (List<object>)dictionary[stName];
			// Allocating from list.Count fixes the outer size before the loop, so index runs from
			// 0 to Count-1 as long as the list is not changed while it is walked.
			target = new SSvMessageFilterCategoryBaseData[list.Count][];
			int index = 0;
			// A foreach with a typed loop variable casts each element to List<object> as it goes.
			// A row that is a dictionary or a scalar throws at this point rather than being
			// skipped.
			foreach (List<object> item in list)
			{
				target[index] = new SSvMessageFilterCategoryBaseData[item.Count];
				int innerIndex = 0;
				foreach (object innerItem in item)
				{
					// The cell is created before the ref call so that _Core writes directly into
					// the array slot and not into a separate copy.
					target[index][innerIndex] = new SSvMessageFilterCategoryBaseData();
					// Each cell must be a Dictionary<string, object>. Its own keys are what _Core
					// reads, one level below the key that held the whole list.
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)innerItem;
					ServerResponseParseHelper.ParseStruct_SSvMessageFilterCategoryBaseData_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			// The logged text is "convert error " followed by the missing key. Nothing is thrown,
			// so the caller has to inspect the builder to learn that this field was not filled.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads "id" as an int and "effect_name" as a string from one record's dictionary. It does no
	/// presence check of its own; a missing field key is handled inside ParseInt or ParseString,
	/// which receive the same shared builder.
	/// </summary>
	private static void ParseStruct_SSvMessageFilterEffectBaseData_Core(Dictionary<string, object> dictionary, ref SSvMessageFilterEffectBaseData target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "effect_name", ref target.effect_name, ref stringBuilder);
	}
	/// <summary>
	/// Fills one effect record from the dictionary stored under stName, or logs the key if it is
	/// absent.
	/// </summary>
	public static void ParseStruct_SSvMessageFilterEffectBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageFilterEffectBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			// The record is replaced with a new instance before _Core runs, so the result starts
			// from a fresh value instead of building on whatever the caller held.
			target = new SSvMessageFilterEffectBaseData();
			// The value under stName must itself be a dictionary. "id" and "effect_name" are
			// looked up inside it, not in the outer dictionary.
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ServerResponseParseHelper.ParseStruct_SSvMessageFilterEffectBaseData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Fills a flat array with one effect record per list element, keeping order, so element i
	/// lands in target[i]. An empty list gives a zero-length array and logs nothing.
	/// </summary>
	public static void ParseStructArray_SSvMessageFilterEffectBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageFilterEffectBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			// The array length is fixed from list.Count, so index never runs past the end while the
			// list is not changed during the loop.
			target = new SSvMessageFilterEffectBaseData[list.Count];
			int index = 0;
			// Elements are taken as plain object and cast at the next step. An element that is not
			// a dictionary throws InvalidCastException there.
			foreach (object item in list)
			{
				target[index] = new SSvMessageFilterEffectBaseData();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
				ServerResponseParseHelper.ParseStruct_SSvMessageFilterEffectBaseData_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Same jagged-array procedure as the category version, but each cell is filled by the effect
	/// _Core. Rows keep the length of their own inner list, so ragged input stays ragged.
	/// </summary>
	public static void ParseStructArrayArray_SSvMessageFilterEffectBaseData(Dictionary<string, object> dictionary, string stName, ref SSvMessageFilterEffectBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			// Only the outer dimension is allocated here. Each row stays null until its inner list
			// is reached in the loop below.
			target = new SSvMessageFilterEffectBaseData[list.Count][];
			int index = 0;
			foreach (List<object> item in list)
			{
				target[index] = new SSvMessageFilterEffectBaseData[item.Count];
				int innerIndex = 0;
				foreach (object innerItem in item)
				{
					target[index][innerIndex] = new SSvMessageFilterEffectBaseData();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)innerItem;
					ServerResponseParseHelper.ParseStruct_SSvMessageFilterEffectBaseData_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads the three int keys "skill_id", "unit1_id" and "unit2_id" into one combination record.
	/// No long or string fields are involved.
	/// </summary>
	private static void ParseStruct_SSvCrossomegaCombinationBaseData_Core(Dictionary<string, object> dictionary, ref SSvCrossomegaCombinationBaseData target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "skill_id", ref target.skill_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "unit1_id", ref target.unit1_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "unit2_id", ref target.unit2_id, ref stringBuilder);
	}
	/// <summary>
	/// Fills one combination record from the dictionary under stName, or logs the key when it is
	/// absent and leaves target unchanged.
	/// </summary>
	public static void ParseStruct_SSvCrossomegaCombinationBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCrossomegaCombinationBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvCrossomegaCombinationBaseData();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ServerResponseParseHelper.ParseStruct_SSvCrossomegaCombinationBaseData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat-array form for combination records. The array length equals the list length, including
	/// zero for an empty list.
	/// </summary>
	public static void ParseStructArray_SSvCrossomegaCombinationBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCrossomegaCombinationBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvCrossomegaCombinationBaseData[list.Count];
			int index = 0;
			foreach (object item in list)
			{
				// The slot is set to a new instance first so that the ref passed to _Core points
				// at the array element itself.
				target[index] = new SSvCrossomegaCombinationBaseData();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
				ServerResponseParseHelper.ParseStruct_SSvCrossomegaCombinationBaseData_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for combination records. For example, [[{…}],[{…},{…}]] yields rows of length 1
	/// and 2, each cell filled from its own dictionary.
	/// </summary>
	public static void ParseStructArrayArray_SSvCrossomegaCombinationBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCrossomegaCombinationBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvCrossomegaCombinationBaseData[list.Count][];
			int index = 0;
			// Each outer element is cast to List<object> by the loop itself. A non-list row throws
			// before any of its cells are built.
			foreach (List<object> item in list)
			{
				target[index] = new SSvCrossomegaCombinationBaseData[item.Count];
				int innerIndex = 0;
				foreach (object innerItem in item)
				{
					target[index][innerIndex] = new SSvCrossomegaCombinationBaseData();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)innerItem;
					ServerResponseParseHelper.ParseStruct_SSvCrossomegaCombinationBaseData_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads the three int keys "base_id", "material_id" and "evolve_id" for one evolution record.
	/// </summary>
	private static void ParseStruct_SSvCrossomegaEvolveBaseData_Core(Dictionary<string, object> dictionary, ref SSvCrossomegaEvolveBaseData target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "base_id", ref target.base_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "material_id", ref target.material_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "evolve_id", ref target.evolve_id, ref stringBuilder);
	}
	/// <summary>
	/// Fills one evolution record from the dictionary under stName. A missing key logs and leaves
	/// target as the caller passed it.
	/// </summary>
	public static void ParseStruct_SSvCrossomegaEvolveBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCrossomegaEvolveBaseData target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvCrossomegaEvolveBaseData();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ServerResponseParseHelper.ParseStruct_SSvCrossomegaEvolveBaseData_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat-array form for evolution records, one per list element in list order.
	/// </summary>
	public static void ParseStructArray_SSvCrossomegaEvolveBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCrossomegaEvolveBaseData[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvCrossomegaEvolveBaseData[list.Count];
			int index = 0;
			foreach (object item in list)
			{
				target[index] = new SSvCrossomegaEvolveBaseData();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
				ServerResponseParseHelper.ParseStruct_SSvCrossomegaEvolveBaseData_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for evolution records. The outer count and every row length come from the Count
	/// of the matching list.
	/// </summary>
	public static void ParseStructArrayArray_SSvCrossomegaEvolveBaseData(Dictionary<string, object> dictionary, string stName, ref SSvCrossomegaEvolveBaseData[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvCrossomegaEvolveBaseData[list.Count][];
			int index = 0;
			foreach (List<object> item in list)
			{
				target[index] = new SSvCrossomegaEvolveBaseData[item.Count];
				int innerIndex = 0;
				foreach (object innerItem in item)
				{
					target[index][innerIndex] = new SSvCrossomegaEvolveBaseData();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)innerItem;
					ServerResponseParseHelper.ParseStruct_SSvCrossomegaEvolveBaseData_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads "id" as an int and "prefix" as a string for one asset-prefix record.
	/// </summary>
	private static void ParseStruct_SSvAssetPrefix_Core(Dictionary<string, object> dictionary, ref SSvAssetPrefix target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "prefix", ref target.prefix, ref stringBuilder);
	}
	/// <summary>
	/// Fills one asset-prefix record from the dictionary under stName, or logs the key if it is
	/// absent.
	/// </summary>
	public static void ParseStruct_SSvAssetPrefix(Dictionary<string, object> dictionary, string stName, ref SSvAssetPrefix target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvAssetPrefix();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ServerResponseParseHelper.ParseStruct_SSvAssetPrefix_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat-array form for asset-prefix records. Each element must be a dictionary, or the cast
	/// throws.
	/// </summary>
	public static void ParseStructArray_SSvAssetPrefix(Dictionary<string, object> dictionary, string stName, ref SSvAssetPrefix[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvAssetPrefix[list.Count];
			int index = 0;
			foreach (object item in list)
			{
				target[index] = new SSvAssetPrefix();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
				ServerResponseParseHelper.ParseStruct_SSvAssetPrefix_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for asset-prefix records. Empty inner lists give zero-length rows.
	/// </summary>
	public static void ParseStructArrayArray_SSvAssetPrefix(Dictionary<string, object> dictionary, string stName, ref SSvAssetPrefix[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvAssetPrefix[list.Count][];
			int index = 0;
			foreach (List<object> item in list)
			{
				target[index] = new SSvAssetPrefix[item.Count];
				int innerIndex = 0;
				foreach (object innerItem in item)
				{
					target[index][innerIndex] = new SSvAssetPrefix();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)innerItem;
					ServerResponseParseHelper.ParseStruct_SSvAssetPrefix_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Fills one emblem record from eight keys. "update_ts" goes through ParseLong into the 64-bit
	/// path, while the other numeric keys use ParseInt. The strings "e_name" and "img" use
	/// ParseString.
	/// </summary>
	private static void ParseStruct_SSvEmblemList_Core(Dictionary<string, object> dictionary, ref SSvEmblemList target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "new_flg", ref target.new_flg, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "e_id", ref target.e_id, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "e_name", ref target.e_name, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "rare", ref target.rare, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "category", ref target.category, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "priority", ref target.priority, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "img", ref target.img, ref stringBuilder);
		ServerResponseParseHelper.ParseLong(dictionary, "update_ts", ref target.update_ts, ref stringBuilder);
	}
	/// <summary>
	/// Fills one emblem record from the dictionary under stName, or logs the key if it is absent.
	/// </summary>
	public static void ParseStruct_SSvEmblemList(Dictionary<string, object> dictionary, string stName, ref SSvEmblemList target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvEmblemList();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ServerResponseParseHelper.ParseStruct_SSvEmblemList_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat emblem array. Besides outside callers, both ranking _Core methods below call it with
	/// the key "emblem", so every ranking entry gets its emblems through this path.
	/// </summary>
	public static void ParseStructArray_SSvEmblemList(Dictionary<string, object> dictionary, string stName, ref SSvEmblemList[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			// Sized from the list, so an entry whose "emblem" list is empty ends up with a
			// zero-length array rather than null.
			target = new SSvEmblemList[list.Count];
			int index = 0;
			foreach (object item in list)
			{
				target[index] = new SSvEmblemList();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
				ServerResponseParseHelper.ParseStruct_SSvEmblemList_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for emblem records, built row by row from a list of lists.
	/// </summary>
	public static void ParseStructArrayArray_SSvEmblemList(Dictionary<string, object> dictionary, string stName, ref SSvEmblemList[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvEmblemList[list.Count][];
			int index = 0;
			foreach (List<object> item in list)
			{
				target[index] = new SSvEmblemList[item.Count];
				int innerIndex = 0;
				foreach (object innerItem in item)
				{
					target[index][innerIndex] = new SSvEmblemList();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)innerItem;
					ServerResponseParseHelper.ParseStruct_SSvEmblemList_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Fills one ranking entry from fifteen scalar keys and then a nested emblem array. "time" and
	/// "l_uid" use ParseLong; the other numbers use ParseInt; "name" uses ParseString. All reads
	/// share the builder, so one entry can log several lines.
	/// </summary>
	private static void ParseStruct_SSvTouhaRankingList_Core(Dictionary<string, object> dictionary, ref SSvTouhaRankingList target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ServerResponseParseHelper.ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "l_bid", ref target.l_bid, ref stringBuilder);
		ServerResponseParseHelper.ParseLong(dictionary, "l_uid", ref target.l_uid, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "l_lv", ref target.l_lv, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "lb", ref target.lb, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "rk", ref target.rk, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "pc_bid", ref target.pc_bid, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
		// Passes this entry's own dictionary, not the outer response, so "emblem" is looked up
		// inside the entry. If it is missing, "convert error emblem" is logged and target.emblem
		// keeps the value of the freshly created record, because every wrapper here creates the
		// record before calling _Core.
		ServerResponseParseHelper.ParseStructArray_SSvEmblemList(dictionary, "emblem", ref target.emblem, ref stringBuilder);
	}
	/// <summary>
	/// Fills one ranking entry from the dictionary under stName, or logs the key if it is absent.
	/// </summary>
	public static void ParseStruct_SSvTouhaRankingList(Dictionary<string, object> dictionary, string stName, ref SSvTouhaRankingList target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvTouhaRankingList();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ServerResponseParseHelper.ParseStruct_SSvTouhaRankingList_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat array of ranking entries, one per list element. Each entry parses its own nested emblem
	/// list, so the total work grows with entries times emblems.
	/// </summary>
	public static void ParseStructArray_SSvTouhaRankingList(Dictionary<string, object> dictionary, string stName, ref SSvTouhaRankingList[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			// For a list of three entries the array has length 3, and the loop fills indexes 0, 1
			// and 2 in list order.
			target = new SSvTouhaRankingList[list.Count];
			int index = 0;
			foreach (object item in list)
			{
				target[index] = new SSvTouhaRankingList();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
				ServerResponseParseHelper.ParseStruct_SSvTouhaRankingList_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for ranking entries. Each cell goes through the full ranking _Core, including
	/// its nested emblem array.
	/// </summary>
	public static void ParseStructArrayArray_SSvTouhaRankingList(Dictionary<string, object> dictionary, string stName, ref SSvTouhaRankingList[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTouhaRankingList[list.Count][];
			int index = 0;
			foreach (List<object> item in list)
			{
				target[index] = new SSvTouhaRankingList[item.Count];
				int innerIndex = 0;
				foreach (object innerItem in item)
				{
					target[index][innerIndex] = new SSvTouhaRankingList();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)innerItem;
					ServerResponseParseHelper.ParseStruct_SSvTouhaRankingList_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Fills one reward record from seven keys. Six are read with ParseInt and "vparts_name" with
	/// ParseString; no long fields are involved.
	/// </summary>
	private static void ParseStruct_SSvTouhaRewardList_Core(Dictionary<string, object> dictionary, ref SSvTouhaRewardList target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "vparts_name", ref target.vparts_name, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "vparts_rarity", ref target.vparts_rarity, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "vparts_equip", ref target.vparts_equip, ref stringBuilder);
	}
	/// <summary>
	/// Fills one reward record from the dictionary under stName, or logs the key if it is absent.
	/// </summary>
	public static void ParseStruct_SSvTouhaRewardList(Dictionary<string, object> dictionary, string stName, ref SSvTouhaRewardList target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvTouhaRewardList();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ServerResponseParseHelper.ParseStruct_SSvTouhaRewardList_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat array of reward records in list order. An empty list gives a zero-length array and logs
	/// nothing.
	/// </summary>
	public static void ParseStructArray_SSvTouhaRewardList(Dictionary<string, object> dictionary, string stName, ref SSvTouhaRewardList[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTouhaRewardList[list.Count];
			int index = 0;
			foreach (object item in list)
			{
				target[index] = new SSvTouhaRewardList();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
				ServerResponseParseHelper.ParseStruct_SSvTouhaRewardList_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for reward records. Each row's length comes from its own inner list.
	/// </summary>
	public static void ParseStructArrayArray_SSvTouhaRewardList(Dictionary<string, object> dictionary, string stName, ref SSvTouhaRewardList[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvTouhaRewardList[list.Count][];
			int index = 0;
			foreach (List<object> item in list)
			{
				target[index] = new SSvTouhaRewardList[item.Count];
				int innerIndex = 0;
				foreach (object innerItem in item)
				{
					target[index][innerIndex] = new SSvTouhaRewardList();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)innerItem;
					ServerResponseParseHelper.ParseStruct_SSvTouhaRewardList_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads exactly the same sixteen keys, with the same parsers and in the same order, as the
	/// ranking _Core above. Both record types are filled identically from identically shaped data,
	/// including the nested "emblem" array.
	/// </summary>
	private static void ParseStruct_SSvRaidRankingList_Core(Dictionary<string, object> dictionary, ref SSvRaidRankingList target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "uid", ref target.uid, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "name", ref target.name, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "rank", ref target.rank, ref stringBuilder);
		ServerResponseParseHelper.ParseLong(dictionary, "time", ref target.time, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "l_bid", ref target.l_bid, ref stringBuilder);
		ServerResponseParseHelper.ParseLong(dictionary, "l_uid", ref target.l_uid, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "l_lv", ref target.l_lv, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "lb", ref target.lb, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "rk", ref target.rk, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "pc_bid", ref target.pc_bid, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "pc_personalize_id", ref target.pc_personalize_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "fcb", ref target.fcb, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "skl_omega", ref target.skl_omega, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "skl_xomega", ref target.skl_xomega, ref stringBuilder);
		// As in the other ranking _Core, the emblem list is read from this entry's dictionary. If
		// the key is missing, the fresh record's emblem value is kept and the key is logged.
		ServerResponseParseHelper.ParseStructArray_SSvEmblemList(dictionary, "emblem", ref target.emblem, ref stringBuilder);
	}
	/// <summary>
	/// Fills one entry of this ranking type from the dictionary under stName, or logs the key if it
	/// is absent.
	/// </summary>
	public static void ParseStruct_SSvRaidRankingList(Dictionary<string, object> dictionary, string stName, ref SSvRaidRankingList target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvRaidRankingList();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ServerResponseParseHelper.ParseStruct_SSvRaidRankingList_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat array for this ranking type. Elements must be dictionaries, or the cast throws
	/// InvalidCastException.
	/// </summary>
	public static void ParseStructArray_SSvRaidRankingList(Dictionary<string, object> dictionary, string stName, ref SSvRaidRankingList[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvRaidRankingList[list.Count];
			int index = 0;
			foreach (object item in list)
			{
				target[index] = new SSvRaidRankingList();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
				ServerResponseParseHelper.ParseStruct_SSvRaidRankingList_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for this ranking type. Rows can differ in length, and an empty row is a
	/// zero-length array.
	/// </summary>
	public static void ParseStructArrayArray_SSvRaidRankingList(Dictionary<string, object> dictionary, string stName, ref SSvRaidRankingList[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvRaidRankingList[list.Count][];
			int index = 0;
			foreach (List<object> item in list)
			{
				target[index] = new SSvRaidRankingList[item.Count];
				int innerIndex = 0;
				foreach (object innerItem in item)
				{
					target[index][innerIndex] = new SSvRaidRankingList();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)innerItem;
					ServerResponseParseHelper.ParseStruct_SSvRaidRankingList_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads the same seven keys, with the same parsers, as the reward _Core above. The two reward
	/// types take the same data shape.
	/// </summary>
	private static void ParseStruct_SSvRaidRewardList_Core(Dictionary<string, object> dictionary, ref SSvRaidRewardList target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "pt", ref target.pt, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "prize_type", ref target.prize_type, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "prize_id", ref target.prize_id, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "prize_num", ref target.prize_num, ref stringBuilder);
		ServerResponseParseHelper.ParseString(dictionary, "vparts_name", ref target.vparts_name, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "vparts_rarity", ref target.vparts_rarity, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "vparts_equip", ref target.vparts_equip, ref stringBuilder);
	}
	/// <summary>
	/// Fills one record of this reward type from the dictionary under stName, or logs the key if it
	/// is absent.
	/// </summary>
	public static void ParseStruct_SSvRaidRewardList(Dictionary<string, object> dictionary, string stName, ref SSvRaidRewardList target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			target = new SSvRaidRewardList();
			Dictionary<string, object> subDictionary = (Dictionary<string, object>)dictionary[stName];
			ServerResponseParseHelper.ParseStruct_SSvRaidRewardList_Core(subDictionary, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Flat array for this reward type, one record per list element in list order.
	/// </summary>
	public static void ParseStructArray_SSvRaidRewardList(Dictionary<string, object> dictionary, string stName, ref SSvRaidRewardList[] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvRaidRewardList[list.Count];
			int index = 0;
			foreach (object item in list)
			{
				target[index] = new SSvRaidRewardList();
				Dictionary<string, object> subDictionary = (Dictionary<string, object>)item;
				ServerResponseParseHelper.ParseStruct_SSvRaidRewardList_Core(subDictionary, ref target[index], ref stringBuilder);
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for this reward type. The outer and inner sizes are fixed from list.Count and
	/// item.Count before their loops run.
	/// </summary>
	public static void ParseStructArrayArray_SSvRaidRewardList(Dictionary<string, object> dictionary, string stName, ref SSvRaidRewardList[][] target, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName))
		{
			List<object> list = (List<object>)dictionary[stName];
			target = new SSvRaidRewardList[list.Count][];
			int index = 0;
			foreach (List<object> item in list)
			{
				target[index] = new SSvRaidRewardList[item.Count];
				int innerIndex = 0;
				foreach (object innerItem in item)
				{
					target[index][innerIndex] = new SSvRaidRewardList();
					Dictionary<string, object> subDictionary = (Dictionary<string, object>)innerItem;
					ServerResponseParseHelper.ParseStruct_SSvRaidRewardList_Core(subDictionary, ref target[index][innerIndex], ref stringBuilder);
					innerIndex++;
				}
				index++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Fills one record from four keys. "attack", "discover" and "mvp" go through ParseInt, and
	/// "usr_total" through ParseLong. Like the other _Core methods, it never checks for a key
	/// itself and leaves that to the per-field helpers.
	/// </summary>
	private static void ParseStruct_SSvRaidRewardCommon_Core(Dictionary<string, object> dictionary, ref SSvRaidRewardCommon target, ref StringBuilder stringBuilder)
	{
		ServerResponseParseHelper.ParseInt(dictionary, "attack", ref target.attack, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "discover", ref target.discover, ref stringBuilder);
		ServerResponseParseHelper.ParseInt(dictionary, "mvp", ref target.mvp, ref stringBuilder);
		ServerResponseParseHelper.ParseLong(dictionary, "usr_total", ref target.usr_total, ref stringBuilder);
	}
}
