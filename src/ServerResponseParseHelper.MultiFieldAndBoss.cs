/*
 * Converts deserialized JSON into typed server-response records. The input is Dictionary<string,
 * object> for objects and List<object> for arrays, the shapes MiniJSON's deserializer produces.
 * Each record type has a private _Core method that copies named keys into fields through shared
 * scalar helpers. Each type also has public single, array and jagged-array wrappers that look up a
 * key, cast its value, allocate the target and pass each object dictionary to the Core. Nested
 * records are parsed by a Core calling another type's wrapper on the same dictionary, so reward
 * data is resolved inside the object that owns it. A missing key is appended as "convert error
 * <key>" to the caller's StringBuilder rather than thrown, while a value of the wrong JSON type
 * still throws from the casts.
 */
using System.Collections.Generic;
using System;
using MiniJSON;
using System.Text;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Parses the object stored under stName. If the key is absent, target keeps whatever the
	/// caller passed in. If present, target is first replaced by a new instance, so
	/// SSvMultiFacility's Core fills a fresh value rather than the caller's old one.
	/// </summary>
	public static void ParseStruct_SSvMultiFacility(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiFacility target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiFacility();
			// The value must be a JSON object. Any other type makes this cast throw
			// InvalidCastException, which nothing here catches.
			Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SSvMultiFacility_Core(stDictionary,ref target,ref stringBuilder);
		}
		else
		{
			// Missing keys are reported, not thrown. The caller's builder gets one line per absent
			// key; a missing "facility" key, for example, adds "convert error facility" and
			// parsing continues with the caller's next key.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Builds an array sized to the JSON list. A three-element list gives a target of length 3,
	/// filled at indices 0, 1 and 2 in list order. An empty list gives a zero-length array, not an
	/// unchanged target.
	/// </summary>
	public static void ParseStructArray_SSvMultiFacility(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiFacility[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			// If the key maps to a JSON null, this cast yields null and list.Count then throws
			// NullReferenceException.
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiFacility[list.Count];
			Int32 index = 0;
			foreach (var item in list)
			{
				// A fresh instance is stored in the slot before Core fills it by ref, so the
				// element written in place is the one the array keeps.
				target[index] = new SSvMultiFacility();
				Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
				// The same builder is passed into every element's Core call, so messages from all
				// elements collect in one place, with no index added by this method.
				ParseStruct_SSvMultiFacility_Core(stDictionary,ref target[index],ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Reads a list of lists into a jagged array, sizing each inner row on its own. [[a,b],[]]
	/// yields a target of length 2, where target[0] has length 2 and target[1] is an empty array
	/// rather than null.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiFacility(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiFacility[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiFacility[list.Count][];
			Int32 index = 0;
			// The typed foreach casts each outer element to List<object>. An element that is an
			// object or a scalar throws InvalidCastException instead of being skipped.
			foreach (List<System.Object> innerList in list)
			{
				target[index] = new SSvMultiFacility[innerList.Count];
				Int32 innerIndex = 0;
				foreach(var item in innerList)
				{
					target[index][innerIndex] = new SSvMultiFacility();
					Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
					ParseStruct_SSvMultiFacility_Core(stDictionary,ref target[index][innerIndex],ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else
		{
			// Only the outer key is checked. Inner lists are reached by position, have no key of
			// their own, and never add a line here.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads "x", "y" and "type" from one event point's own dictionary. Each helper looks up its
	/// own key, so the fields are independent and call order only decides the order of any messages
	/// they log.
	/// </summary>
	private static void ParseStruct_SSvMultiEventPoint_Core(Dictionary<string,System.Object> dictionary,ref SSvMultiEventPoint target,ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"x",ref target.x,ref stringBuilder);
		ParseInt(dictionary,"y",ref target.y,ref stringBuilder);
		ParseInt(dictionary,"type",ref target.type,ref stringBuilder);
	}

	/// <summary>
	/// The logged text carries stName. When a caller parses several keys into one builder, this
	/// shows which one was absent.
	/// </summary>
	public static void ParseStruct_SSvMultiEventPoint(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiEventPoint target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiEventPoint();
			Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SSvMultiEventPoint_Core(stDictionary,ref target,ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array form for event points. Elements are parsed strictly in list order, so target[i] always
	/// corresponds to the i-th JSON element.
	/// </summary>
	public static void ParseStructArray_SSvMultiEventPoint(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiEventPoint[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			// The array is allocated before any element is parsed. If a cast throws partway
			// through the loop, target already refers to the new, partly filled array.
			target = new SSvMultiEventPoint[list.Count];
			Int32 index = 0;
			foreach (var item in list)
			{
				target[index] = new SSvMultiEventPoint();
				Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
				ParseStruct_SSvMultiEventPoint_Core(stDictionary,ref target[index],ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged form for event points. index and innerIndex advance only after each store, so they
	/// track the current positions in the outer list and in the inner list being read.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiEventPoint(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiEventPoint[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiEventPoint[list.Count][];
			Int32 index = 0;
			foreach (List<System.Object> innerList in list)
			{
				// Each row is allocated from its own inner list's count. Rows of lengths 3, 1 and
				// 0 give three arrays of exactly those lengths.
				target[index] = new SSvMultiEventPoint[innerList.Count];
				Int32 innerIndex = 0;
				foreach(var item in innerList)
				{
					target[index][innerIndex] = new SSvMultiEventPoint();
					Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
					ParseStruct_SSvMultiEventPoint_Core(stDictionary,ref target[index][innerIndex],ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads "id" with ParseLong and "x", "y" and "img" with ParseInt. A ref argument must match
	/// the helper's parameter type exactly, so a field's declared type and the helper used for it
	/// have to change together.
	/// </summary>
	private static void ParseStruct_SSvMultiEnemy_Core(Dictionary<string,System.Object> dictionary,ref SSvMultiEnemy target,ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary,"id",ref target.id,ref stringBuilder);
		ParseInt(dictionary,"x",ref target.x,ref stringBuilder);
		ParseInt(dictionary,"y",ref target.y,ref stringBuilder);
		ParseInt(dictionary,"img",ref target.img,ref stringBuilder);
	}

	/// <summary>
	/// Single-object wrapper for an enemy, following the same missing-key and reset rules as the
	/// other single wrappers.
	/// </summary>
	public static void ParseStruct_SSvMultiEnemy(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiEnemy target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiEnemy();
			Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SSvMultiEnemy_Core(stDictionary,ref target,ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array wrapper for enemies. The result length always equals the JSON list length, even if
	/// some elements lack fields.
	/// </summary>
	public static void ParseStructArray_SSvMultiEnemy(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiEnemy[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiEnemy[list.Count];
			Int32 index = 0;
			foreach (var item in list)
			{
				target[index] = new SSvMultiEnemy();
				Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
				ParseStruct_SSvMultiEnemy_Core(stDictionary,ref target[index],ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper for enemies. Each element of each inner list must itself be a JSON object for
	/// the cast inside the loop to succeed.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiEnemy(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiEnemy[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiEnemy[list.Count][];
			Int32 index = 0;
			foreach (List<System.Object> innerList in list)
			{
				target[index] = new SSvMultiEnemy[innerList.Count];
				Int32 innerIndex = 0;
				foreach(var item in innerList)
				{
					target[index][innerIndex] = new SSvMultiEnemy();
					Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
					ParseStruct_SSvMultiEnemy_Core(stDictionary,ref target[index][innerIndex],ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// "prize_list" is looked up in the same dictionary as "x" and "y", so it is a key inside each
	/// treasure object. If absent, the array wrapper logs "convert error prize_list" and leaves the
	/// field as the new instance had it.
	/// </summary>
	private static void ParseStruct_SSvMultiTresure_Core(Dictionary<string,System.Object> dictionary,ref SSvMultiTresure target,ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"x",ref target.x,ref stringBuilder);
		ParseInt(dictionary,"y",ref target.y,ref stringBuilder);
		// Delegates to the box-reward array wrapper. Each prize in the list goes through
		// SSvBoxRewardPrize's Core, and from there to the reward-prize parser for its "prize" key.
		ParseStructArray_SSvBoxRewardPrize(dictionary,"prize_list",ref target.prize_list,ref stringBuilder);
	}

	/// <summary>
	/// Single-object wrapper for a treasure. Because its Core parses a nested list, a missing inner
	/// key is logged under that key's name, not under stName.
	/// </summary>
	public static void ParseStruct_SSvMultiTresure(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiTresure target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiTresure();
			Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SSvMultiTresure_Core(stDictionary,ref target,ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array wrapper for treasures. Every element parses its own nested prize list, so an n-element
	/// list triggers n inner array parses.
	/// </summary>
	public static void ParseStructArray_SSvMultiTresure(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiTresure[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiTresure[list.Count];
			Int32 index = 0;
			foreach (var item in list)
			{
				target[index] = new SSvMultiTresure();
				Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
				ParseStruct_SSvMultiTresure_Core(stDictionary,ref target[index],ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper for treasures. Each leaf element runs the full nested parse, prize list
	/// included.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiTresure(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiTresure[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiTresure[list.Count][];
			Int32 index = 0;
			foreach (List<System.Object> innerList in list)
			{
				target[index] = new SSvMultiTresure[innerList.Count];
				Int32 innerIndex = 0;
				foreach(var item in innerList)
				{
					target[index][innerIndex] = new SSvMultiTresure();
					Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
					ParseStruct_SSvMultiTresure_Core(stDictionary,ref target[index][innerIndex],ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads seven keys from one behaviour record. "uniq_id" and "rec_ts" use ParseLong and the
	/// other five use ParseInt, so the record's declared field types must match those helpers.
	/// </summary>
	private static void ParseStruct_SSvMultiBehaviorRecord_Core(Dictionary<string,System.Object> dictionary,ref SSvMultiBehaviorRecord target,ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"act_kind",ref target.act_kind,ref stringBuilder);
		ParseInt(dictionary,"user_id",ref target.user_id,ref stringBuilder);
		ParseInt(dictionary,"enemy_type",ref target.enemy_type,ref stringBuilder);
		ParseLong(dictionary,"uniq_id",ref target.uniq_id,ref stringBuilder);
		ParseInt(dictionary,"combo",ref target.combo,ref stringBuilder);
		ParseInt(dictionary,"damage",ref target.damage,ref stringBuilder);
		ParseLong(dictionary,"rec_ts",ref target.rec_ts,ref stringBuilder);
	}

	/// <summary>
	/// Single-object wrapper for a behaviour record, using the same reset-then-fill order as the
	/// other single wrappers.
	/// </summary>
	public static void ParseStruct_SSvMultiBehaviorRecord(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiBehaviorRecord target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiBehaviorRecord();
			Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SSvMultiBehaviorRecord_Core(stDictionary,ref target,ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array wrapper for behaviour records. Element order in the result follows the JSON list
	/// exactly, with no sorting or filtering here.
	/// </summary>
	public static void ParseStructArray_SSvMultiBehaviorRecord(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiBehaviorRecord[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiBehaviorRecord[list.Count];
			Int32 index = 0;
			foreach (var item in list)
			{
				target[index] = new SSvMultiBehaviorRecord();
				Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
				ParseStruct_SSvMultiBehaviorRecord_Core(stDictionary,ref target[index],ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper for behaviour records. An empty outer list yields a zero-length outer array
	/// with no rows.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiBehaviorRecord(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiBehaviorRecord[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiBehaviorRecord[list.Count][];
			Int32 index = 0;
			foreach (List<System.Object> innerList in list)
			{
				target[index] = new SSvMultiBehaviorRecord[innerList.Count];
				Int32 innerIndex = 0;
				foreach(var item in innerList)
				{
					target[index][innerIndex] = new SSvMultiBehaviorRecord();
					Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
					ParseStruct_SSvMultiBehaviorRecord_Core(stDictionary,ref target[index][innerIndex],ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads the two integer keys "box_type" and "plate_type". The "prize" object is handed to
	/// ParseStruct_SSvRewardPrize with this same dictionary, so "prize" must be a key of the
	/// box-reward object itself.
	/// </summary>
	private static void ParseStruct_SSvBoxRewardPrize_Core(Dictionary<string,System.Object> dictionary,ref SSvBoxRewardPrize target,ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"box_type",ref target.box_type,ref stringBuilder);
		ParseInt(dictionary,"plate_type",ref target.plate_type,ref stringBuilder);
		ParseStruct_SSvRewardPrize(dictionary,"prize",ref target.prize,ref stringBuilder);
	}

	/// <summary>
	/// Single-object wrapper for a box reward. This Core is also reached indirectly from the
	/// treasure and boss-result Cores through the array wrapper below.
	/// </summary>
	public static void ParseStruct_SSvBoxRewardPrize(Dictionary<string,System.Object> dictionary,string stName,ref SSvBoxRewardPrize target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			target = new SSvBoxRewardPrize();
			Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SSvBoxRewardPrize_Core(stDictionary,ref target,ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array wrapper for box rewards, called by treasure and boss-result parsing. A missing list
	/// key there is logged under "prize_list" or "reward_list".
	/// </summary>
	public static void ParseStructArray_SSvBoxRewardPrize(Dictionary<string,System.Object> dictionary,string stName,ref SSvBoxRewardPrize[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvBoxRewardPrize[list.Count];
			Int32 index = 0;
			foreach (var item in list)
			{
				target[index] = new SSvBoxRewardPrize();
				Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
				ParseStruct_SSvBoxRewardPrize_Core(stDictionary,ref target[index],ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper for box rewards. Each inner element runs the Core, including its nested
	/// "prize" parse.
	/// </summary>
	public static void ParseStructArrayArray_SSvBoxRewardPrize(Dictionary<string,System.Object> dictionary,string stName,ref SSvBoxRewardPrize[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvBoxRewardPrize[list.Count][];
			Int32 index = 0;
			foreach (List<System.Object> innerList in list)
			{
				target[index] = new SSvBoxRewardPrize[innerList.Count];
				Int32 innerIndex = 0;
				foreach(var item in innerList)
				{
					target[index][innerIndex] = new SSvBoxRewardPrize();
					Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
					ParseStruct_SSvBoxRewardPrize_Core(stDictionary,ref target[index][innerIndex],ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads "pt" with ParseLong, then the nested "prize" object from the same dictionary through
	/// the reward-prize wrapper, the same nested call the box-reward Core makes.
	/// </summary>
	private static void ParseStruct_SSvPointRewardPrize_Core(Dictionary<string,System.Object> dictionary,ref SSvPointRewardPrize target,ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary,"pt",ref target.pt,ref stringBuilder);
		ParseStruct_SSvRewardPrize(dictionary,"prize",ref target.prize,ref stringBuilder);
	}

	/// <summary>
	/// Single-object wrapper for a point reward. Its nested "prize" failure is reported under
	/// "prize", not under stName.
	/// </summary>
	public static void ParseStruct_SSvPointRewardPrize(Dictionary<string,System.Object> dictionary,string stName,ref SSvPointRewardPrize target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			target = new SSvPointRewardPrize();
			Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SSvPointRewardPrize_Core(stDictionary,ref target,ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array wrapper for point rewards, reached from the point-result Core through its
	/// "pt_reward_list" key.
	/// </summary>
	public static void ParseStructArray_SSvPointRewardPrize(Dictionary<string,System.Object> dictionary,string stName,ref SSvPointRewardPrize[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvPointRewardPrize[list.Count];
			Int32 index = 0;
			foreach (var item in list)
			{
				target[index] = new SSvPointRewardPrize();
				Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
				ParseStruct_SSvPointRewardPrize_Core(stDictionary,ref target[index],ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper for point rewards. Each inner row is sized from its own list, so rows may
	/// differ in length.
	/// </summary>
	public static void ParseStructArrayArray_SSvPointRewardPrize(Dictionary<string,System.Object> dictionary,string stName,ref SSvPointRewardPrize[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvPointRewardPrize[list.Count][];
			Int32 index = 0;
			foreach (List<System.Object> innerList in list)
			{
				target[index] = new SSvPointRewardPrize[innerList.Count];
				Int32 innerIndex = 0;
				foreach(var item in innerList)
				{
					target[index][innerIndex] = new SSvPointRewardPrize();
					Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
					ParseStruct_SSvPointRewardPrize_Core(stDictionary,ref target[index][innerIndex],ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads three ParseLong totals, then "pt_reward_list". This forms a three-level chain: point
	/// result, then each point reward prize, then its reward prize. A missing key at any level is
	/// logged under that level's own key name.
	/// </summary>
	private static void ParseStruct_SSvMultiPointResult_Core(Dictionary<string,System.Object> dictionary,ref SSvMultiPointResult target,ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary,"pt_this",ref target.pt_this,ref stringBuilder);
		ParseLong(dictionary,"pt_my_after",ref target.pt_my_after,ref stringBuilder);
		ParseLong(dictionary,"pt_room_after",ref target.pt_room_after,ref stringBuilder);
		ParseStructArray_SSvPointRewardPrize(dictionary,"pt_reward_list",ref target.pt_reward_list,ref stringBuilder);
	}

	/// <summary>
	/// Single-object wrapper for a point result. Because parsing nests two levels deeper, one call
	/// can add several error lines to the builder.
	/// </summary>
	public static void ParseStruct_SSvMultiPointResult(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiPointResult target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiPointResult();
			Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SSvMultiPointResult_Core(stDictionary,ref target,ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array wrapper for point results. Each element parses its own reward list independently of
	/// the others.
	/// </summary>
	public static void ParseStructArray_SSvMultiPointResult(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiPointResult[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiPointResult[list.Count];
			Int32 index = 0;
			foreach (var item in list)
			{
				target[index] = new SSvMultiPointResult();
				Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
				ParseStruct_SSvMultiPointResult_Core(stDictionary,ref target[index],ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper for point results, following the same row-by-row sizing as the other jagged
	/// wrappers.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiPointResult(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiPointResult[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiPointResult[list.Count][];
			Int32 index = 0;
			foreach (List<System.Object> innerList in list)
			{
				target[index] = new SSvMultiPointResult[innerList.Count];
				Int32 innerIndex = 0;
				foreach(var item in innerList)
				{
					target[index][innerIndex] = new SSvMultiPointResult();
					Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
					ParseStruct_SSvMultiPointResult_Core(stDictionary,ref target[index][innerIndex],ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads "x", "y", "img" and "range" as integers. These are the same position keys the enemy
	/// Core uses, plus "range" in place of "id".
	/// </summary>
	private static void ParseStruct_SSvMultiBossPoint_Core(Dictionary<string,System.Object> dictionary,ref SSvMultiBossPoint target,ref StringBuilder stringBuilder)
	{
		ParseInt(dictionary,"x",ref target.x,ref stringBuilder);
		ParseInt(dictionary,"y",ref target.y,ref stringBuilder);
		ParseInt(dictionary,"img",ref target.img,ref stringBuilder);
		ParseInt(dictionary,"range",ref target.range,ref stringBuilder);
	}

	/// <summary>
	/// Single-object wrapper for a boss point, with the usual absent-key and reset behaviour.
	/// </summary>
	public static void ParseStruct_SSvMultiBossPoint(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiBossPoint target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiBossPoint();
			Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SSvMultiBossPoint_Core(stDictionary,ref target,ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array wrapper for boss points. A list of n objects always produces n filled slots.
	/// </summary>
	public static void ParseStructArray_SSvMultiBossPoint(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiBossPoint[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiBossPoint[list.Count];
			Int32 index = 0;
			foreach (var item in list)
			{
				target[index] = new SSvMultiBossPoint();
				Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
				ParseStruct_SSvMultiBossPoint_Core(stDictionary,ref target[index],ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper for boss points. A non-list outer element throws from the typed foreach
	/// before any of its items are read.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiBossPoint(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiBossPoint[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiBossPoint[list.Count][];
			Int32 index = 0;
			foreach (List<System.Object> innerList in list)
			{
				target[index] = new SSvMultiBossPoint[innerList.Count];
				Int32 innerIndex = 0;
				foreach(var item in innerList)
				{
					target[index][innerIndex] = new SSvMultiBossPoint();
					Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
					ParseStruct_SSvMultiBossPoint_Core(stDictionary,ref target[index][innerIndex],ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads 17 keys using five kinds of helper: "name" through ParseString, "unknown" through
	/// ParseByte, "damage_bns" through ParseFloat, and the rest through ParseInt or ParseLong.
	/// "hp", "hp_max", "term" and "combo_end_tm" take the long path, while "pt" takes the int path,
	/// unlike the point-reward Core.
	/// </summary>
	private static void ParseStruct_SSvMultiBoss_Core(Dictionary<string,System.Object> dictionary,ref SSvMultiBoss target,ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary,"id",ref target.id,ref stringBuilder);
		ParseInt(dictionary,"boss_id",ref target.boss_id,ref stringBuilder);
		ParseInt(dictionary,"img",ref target.img,ref stringBuilder);
		ParseInt(dictionary,"status",ref target.status,ref stringBuilder);
		ParseLong(dictionary,"term",ref target.term,ref stringBuilder);
		ParseInt(dictionary,"pt",ref target.pt,ref stringBuilder);
		ParseInt(dictionary,"x",ref target.x,ref stringBuilder);
		ParseInt(dictionary,"y",ref target.y,ref stringBuilder);
		ParseLong(dictionary,"hp",ref target.hp,ref stringBuilder);
		ParseLong(dictionary,"hp_max",ref target.hp_max,ref stringBuilder);
		ParseInt(dictionary,"lv",ref target.lv,ref stringBuilder);
		ParseString(dictionary,"name",ref target.name,ref stringBuilder);
		ParseInt(dictionary,"model",ref target.model,ref stringBuilder);
		ParseByte(dictionary,"unknown",ref target.unknown,ref stringBuilder);
		ParseInt(dictionary,"combo_cnt",ref target.combo_cnt,ref stringBuilder);
		ParseFloat(dictionary,"damage_bns",ref target.damage_bns,ref stringBuilder);
		ParseLong(dictionary,"combo_end_tm",ref target.combo_end_tm,ref stringBuilder);
	}

	/// <summary>
	/// Single-object wrapper for a boss. A boss object lacking several fields can add several
	/// lines, one per helper that reports its missing key.
	/// </summary>
	public static void ParseStruct_SSvMultiBoss(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiBoss target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			target = new SSvMultiBoss();
			Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)dictionary[stName];
			ParseStruct_SSvMultiBoss_Core(stDictionary,ref target,ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Array wrapper for bosses. Each element runs all 17 field reads in the order the Core lists
	/// them.
	/// </summary>
	public static void ParseStructArray_SSvMultiBoss(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiBoss[] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiBoss[list.Count];
			Int32 index = 0;
			foreach (var item in list)
			{
				target[index] = new SSvMultiBoss();
				Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
				ParseStruct_SSvMultiBoss_Core(stDictionary,ref target[index],ref stringBuilder);
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	/// <summary>
	/// Jagged wrapper for bosses, reusing the same Core for every leaf element.
	/// </summary>
	public static void ParseStructArrayArray_SSvMultiBoss(Dictionary<string,System.Object> dictionary,string stName,ref SSvMultiBoss[][] target,ref StringBuilder stringBuilder)
	{
		if( dictionary.ContainsKey(stName) )
		{
			List<System.Object> list = (List<System.Object>)dictionary[stName];
			target = new SSvMultiBoss[list.Count][];
			Int32 index = 0;
			foreach (List<System.Object> innerList in list)
			{
				target[index] = new SSvMultiBoss[innerList.Count];
				Int32 innerIndex = 0;
				foreach(var item in innerList)
				{
					target[index][innerIndex] = new SSvMultiBoss();
					Dictionary<string,System.Object> stDictionary = (Dictionary<string,System.Object>)item;
					ParseStruct_SSvMultiBoss_Core(stDictionary,ref target[index][innerIndex],ref stringBuilder);
					++innerIndex;
				}
				++index;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// Reads the boss-result totals and counts. "damage_total" and "assist_damage" take the long
	/// path, while the other counters use ParseInt.
	/// </summary>
	private static void ParseStruct_SSvMultiBossResult_Core(Dictionary<string,System.Object> dictionary,ref SSvMultiBossResult target,ref StringBuilder stringBuilder)
	{
		ParseLong(dictionary,"id",ref target.id,ref stringBuilder);
		ParseInt(dictionary,"attack_count",ref target.attack_count,ref stringBuilder);
		ParseLong(dictionary,"damage_total",ref target.damage_total,ref stringBuilder);
		ParseInt(dictionary,"damage_one_max",ref target.damage_one_max,ref stringBuilder);
		ParseInt(dictionary,"last_attack",ref target.last_attack,ref stringBuilder);
		ParseInt(dictionary,"assist_count",ref target.assist_count,ref stringBuilder);
		ParseLong(dictionary,"assist_damage",ref target.assist_damage,ref stringBuilder);
		// Reuses the box-reward array wrapper, the same path as the treasure "prize_list", so each
		// entry goes through box reward and then reward prize.
		ParseStructArray_SSvBoxRewardPrize(dictionary,"reward_list",ref target.reward_list,ref stringBuilder);
	}
}
