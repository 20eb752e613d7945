/*
 * Turns nested Dictionary<string, object> and List<object> trees into typed records for product
 * offers, login stamps, help prizes, popup banners and inventory parts. For each record type shown
 * with a _Core method, that private method copies named keys into the target's fields through
 * lower-level Parse helpers. Public wrappers look up one key and handle a single object, a list,
 * or a list of lists. Composite records recurse: the login-stamp core passes its nested arrays to
 * the total, detail and special wrappers, and the special core passes its details on again. When a
 * key is missing, a wrapper appends a "convert error" line to the shared StringBuilder instead of
 * throwing, so one pass can collect several such messages.
 */
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// サーバレスポンスのパースを行うクラス.
/// </summary>
public partial class ServerResponseParseHelper
{
	/// <summary>
	/// 構造体配列をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArrayArray_SSvCpProductData(Dictionary<string, object> dictionary, string stName, ref SSvCpProductData[][] target, ref StringBuilder stringBuilder)
	{  
		// The key must exist. Otherwise nothing is allocated, target keeps whatever the caller
		// passed in, and a single "convert error <key>" line is appended to the shared builder.
		if (dictionary.ContainsKey(stName))
		{
			// The value must be a List<object>. Any other type throws InvalidCastException. A null
			// value passes the cast but then fails with NullReferenceException at a.Count below.
			List<object> a = (List<object>)(dictionary[stName]);
			// The outer array is sized from the outer list and assigned through ref at once. If a
			// later element throws, the caller is left holding this partly filled jagged array,
			// and its unvisited rows are still null.
			target = new SSvCpProductData[a.Count][];
			int cnt0 = 0;
			// The foreach casts each outer element to List<object>. For example, [[{..},{..}],[]]
			// gives two rows: the first has length 2 and the second is empty.
			foreach (List<object> v in a)
			{
				// Each row takes its length from its own inner list, so rows may differ in length.
				// An empty inner list yields a zero-length row, not null.
				target[cnt0] = new SSvCpProductData[v.Count];		  
				int cnt1 = 0;
				foreach (object o in v)
				{
					// The slot gets a new instance first, so the core parser fills a fresh value
					// through ref rather than reading a default.
					target[cnt0][cnt1] = new SSvCpProductData();		  
					// Every inner element must be a Dictionary<string, object>. No type check is
					// made before the cast.
					Dictionary<string, object> d = (Dictionary<string, object>)o;		  
					// Field mapping is delegated to the SSvCpProductData core parser. Anything it
					// reports goes into the same builder as this method's messages.
					ParseStruct_SSvCpProductData_Core(d, ref target[cnt0][cnt1], ref stringBuilder);
					cnt1++;
				}	  
				// cnt0 advances once per inner list, in list order, so target[i] always matches
				// the i-th inner list.
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
    
    
	
	// ==========================================================================================
	/// <summary>
	/// SSvCpProductDataOffer 構造体メンバ設定処理.
	/// </summary>
	/// <param name="dictionary">辞書.</param>
	/// <param name="target">代入先構造体.</param>
	/// <param name="stringBuilder">エラーメッセージ生成.</param>
	private static void ParseStruct_SSvCpProductDataOffer_Core(Dictionary<string, object> dictionary, ref SSvCpProductDataOffer target, ref StringBuilder stringBuilder)
	{	  
		// 各メンバを設定.
		ParseLong(dictionary, "offer_id", ref target.offer_id, ref stringBuilder);	
		// Each helper reads its own key independently. Reordering these calls changes only the
		// order of any messages in the builder, not the parsed values.
		ParseString(dictionary, "product_id", ref target.product_id, ref stringBuilder);	
		ParseInt(dictionary, "price", ref target.price, ref stringBuilder);	
		ParseInt(dictionary, "add_cp_buy", ref target.add_cp_buy, ref stringBuilder);	
		ParseInt(dictionary, "add_cp_free", ref target.add_cp_free, ref stringBuilder);	
		ParseString(dictionary, "image", ref target.image, ref stringBuilder);	
		// "pp" is a nested list of records. It goes to the SSvPrize array wrapper, which writes
		// straight into target.pp by ref.
		ParseStructArray_SSvPrize(dictionary, "pp", ref target.pp, ref stringBuilder);	
		// "time" is read as a long, like offer_id, while the price and cp counters are ints. The
		// helper chosen must match the field's declared type for the ref to compile.
		ParseLong(dictionary, "time", ref target.time, ref stringBuilder);	
		ParseInt(dictionary, "remain", ref target.remain, ref stringBuilder);	
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);	
	}

	/// <summary>
	/// 構造体 SSvCpProductDataOffer をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStruct_SSvCpProductDataOffer(Dictionary<string, object> dictionary, string stName, ref SSvCpProductDataOffer target, ref StringBuilder stringBuilder)
	{
		// This is a presence check only. The value's type is first tested by the cast two lines
		// down, which throws on a mismatch.
		if (dictionary.ContainsKey(stName))
		{
			// Replacing target before parsing means the core writes into a fresh instance instead
			// of layering new keys over the caller's earlier value.
			target = new SSvCpProductDataOffer();		  
			// The nested object must be a Dictionary<string, object>. A list or scalar stored
			// under this key throws InvalidCastException here.
			Dictionary<string, object> d = (Dictionary<string, object>)(dictionary[stName]);		  
			ParseStruct_SSvCpProductDataOffer_Core(d, ref target, ref stringBuilder);
		}
		else
		{
			// Only the missing-key case is reported this way. Type mismatches surface as
			// exceptions instead.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}	
		
	/// <summary>
	/// 構造体配列 SSvCpProductDataOffer をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArray_SSvCpProductDataOffer(Dictionary<string, object> dictionary, string stName, ref SSvCpProductDataOffer[] target, ref StringBuilder stringBuilder)
	{
		// Same missing-key contract as the single-object wrapper: target is left unchanged and one
		// error line is added.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// The array length equals a.Count, so cnt0 stays within bounds. An empty list produces
			// a zero-length array and adds no error line.
			target = new SSvCpProductDataOffer[a.Count];
			int cnt0 = 0;
			// Elements are enumerated as object and each one is cast separately. A single
			// non-dictionary element aborts the whole loop.
			foreach (object o in a)
			{
				target[cnt0] = new SSvCpProductDataOffer();		  
				Dictionary<string, object> d = (Dictionary<string, object>)o;		  
				ParseStruct_SSvCpProductDataOffer_Core(d, ref target[cnt0], ref stringBuilder);
				// The index moves on only after the element is parsed, so slot cnt0 mirrors list
				// position; for example, the third dictionary fills target[2].
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// 構造体配列をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArrayArray_SSvCpProductDataOffer(Dictionary<string, object> dictionary, string stName, ref SSvCpProductDataOffer[][] target, ref StringBuilder stringBuilder)
	{  
		// The key is checked once for the whole nested structure. Missing inner data inside
		// individual records is left to the core parser.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// The jagged outer array is allocated before any row is known, so rows are filled one
			// at a time as the loop proceeds.
			target = new SSvCpProductDataOffer[a.Count][];
			int cnt0 = 0;
			// The implicit cast in foreach makes every outer element a List<object>. A dictionary
			// placed directly in the outer list throws here.
			foreach (List<object> v in a)
			{
				target[cnt0] = new SSvCpProductDataOffer[v.Count];		  
				int cnt1 = 0;
				foreach (object o in v)
				{
					target[cnt0][cnt1] = new SSvCpProductDataOffer();		  
					Dictionary<string, object> d = (Dictionary<string, object>)o;		  
					// The ref to target[cnt0][cnt1] lets the core write fields directly into the
					// array slot.
					ParseStruct_SSvCpProductDataOffer_Core(d, ref target[cnt0][cnt1], ref stringBuilder);
					cnt1++;
				}	  
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
    
    
	
	// ==========================================================================================
	/// <summary>
	/// SSvLoginStamp 構造体メンバ設定処理.
	/// </summary>
	/// <param name="dictionary">辞書.</param>
	/// <param name="target">代入先構造体.</param>
	/// <param name="stringBuilder">エラーメッセージ生成.</param>
	private static void ParseStruct_SSvLoginStamp_Core(Dictionary<string, object> dictionary, ref SSvLoginStamp target, ref StringBuilder stringBuilder)
	{	  
		// 各メンバを設定.
		ParseInt(dictionary, "day_continue", ref target.day_continue, ref stringBuilder);	
		// The day counters are single ints, while "day_total_bonus" goes through the int-array
		// helper and so expects a list.
		ParseInt(dictionary, "day_total", ref target.day_total, ref stringBuilder);	
		ParseIntArray(dictionary, "day_total_bonus", ref target.day_total_bonus, ref stringBuilder);	
		ParseInt(dictionary, "continue_stamp_day", ref target.continue_stamp_day, ref stringBuilder);	
		ParseInt(dictionary, "awake_stamp_day", ref target.awake_stamp_day, ref stringBuilder);	
		// The continue and awake image strings are read independently of their matching
		// *_stamp_day ints. Nothing here checks that the two agree.
		ParseString(dictionary, "continue_stamp_image", ref target.continue_stamp_image, ref stringBuilder);	
		ParseString(dictionary, "awake_stamp_image", ref target.awake_stamp_image, ref stringBuilder);	
		// "stamp_total" is handed to the SSvLoginStampTotal array wrapper further down. That
		// wrapper allocates a fresh array sized to the list.
		ParseStructArray_SSvLoginStampTotal(dictionary, "stamp_total", ref target.stamp_total, ref stringBuilder);	
		// The same detail-array wrapper serves both "continue_stamp_detail" and
		// "awake_stamp_detail", producing two independent arrays in separate fields.
		ParseStructArray_SSvLoginStampDetail(dictionary, "continue_stamp_detail", ref target.continue_stamp_detail, ref stringBuilder);	
		ParseStructArray_SSvLoginStampDetail(dictionary, "awake_stamp_detail", ref target.awake_stamp_detail, ref stringBuilder);	
		ParseInt(dictionary, "is_comeback", ref target.is_comeback, ref stringBuilder);	
		// "daily_pp" uses the SSvPrizepack array parser, a different record type from the SSvPrize
		// list used by the offer record.
		ParseStructArray_SSvPrizepack(dictionary, "daily_pp", ref target.daily_pp, ref stringBuilder);	
		// The four mdm_* values are plain ints read from their own keys. They are not parsed as a
		// nested record.
		ParseInt(dictionary, "mdm_day", ref target.mdm_day, ref stringBuilder);	
		ParseInt(dictionary, "mdm_pty", ref target.mdm_pty, ref stringBuilder);	
		ParseInt(dictionary, "mdm_pid", ref target.mdm_pid, ref stringBuilder);	
		ParseInt(dictionary, "mdm_pnm", ref target.mdm_pnm, ref stringBuilder);	
		// "special_stamp" recurses into the special-stamp wrapper, whose core again calls the
		// detail wrapper. That gives three levels: stamp, then special, then detail.
		ParseStructArray_SSvLoginStampSpecial(dictionary, "special_stamp", ref target.special_stamp, ref stringBuilder);	
	}

	/// <summary>
	/// 構造体 SSvLoginStamp をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStruct_SSvLoginStamp(Dictionary<string, object> dictionary, string stName, ref SSvLoginStamp target, ref StringBuilder stringBuilder)
	{
		// A missing key leaves the caller's SSvLoginStamp as it was. All nested arrays keep their
		// previous contents too.
		if (dictionary.ContainsKey(stName))
		{
			// The fresh instance is filled by the core below, which also fills the nested total,
			// detail and special arrays in one pass.
			target = new SSvLoginStamp();		  
			// The login-stamp value must itself be a dictionary. Its nested lists are checked only
			// when their own wrappers cast them.
			Dictionary<string, object> d = (Dictionary<string, object>)(dictionary[stName]);		  
			ParseStruct_SSvLoginStamp_Core(d, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}	
		
	/// <summary>
	/// 構造体配列 SSvLoginStamp をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArray_SSvLoginStamp(Dictionary<string, object> dictionary, string stName, ref SSvLoginStamp[] target, ref StringBuilder stringBuilder)
	{
		// Parses a list of login-stamp records, each going through the full nested core.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// The array length comes from the list, so an empty list gives an empty array and no
			// error line.
			target = new SSvLoginStamp[a.Count];
			int cnt0 = 0;
			foreach (object o in a)
			{
				target[cnt0] = new SSvLoginStamp();		  
				Dictionary<string, object> d = (Dictionary<string, object>)o;		  
				// Each element runs the complete core, so a deep error such as a missing detail
				// key appends a line but parsing continues with the next element.
				ParseStruct_SSvLoginStamp_Core(d, ref target[cnt0], ref stringBuilder);
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// 構造体配列をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArrayArray_SSvLoginStamp(Dictionary<string, object> dictionary, string stName, ref SSvLoginStamp[][] target, ref StringBuilder stringBuilder)
	{  
		// The two-level variant of the login-stamp wrappers. The outer list holds rows and each
		// row holds stamp dictionaries.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// The outer array is assigned before the loop, so an exception in any row leaves later
			// rows null in the caller's array.
			target = new SSvLoginStamp[a.Count][];
			int cnt0 = 0;
			foreach (List<object> v in a)
			{
				// Row length is v.Count, which is independent for each row.
				target[cnt0] = new SSvLoginStamp[v.Count];		  
				int cnt1 = 0;
				foreach (object o in v)
				{
					target[cnt0][cnt1] = new SSvLoginStamp();		  
					Dictionary<string, object> d = (Dictionary<string, object>)o;		  
					// Each nested stamp runs the full recursive core into its jagged slot.
					ParseStruct_SSvLoginStamp_Core(d, ref target[cnt0][cnt1], ref stringBuilder);
					cnt1++;
				}	  
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
    
    
	
	// ==========================================================================================
	/// <summary>
	/// SSvHelpPrize 構造体メンバ設定処理.
	/// </summary>
	/// <param name="dictionary">辞書.</param>
	/// <param name="target">代入先構造体.</param>
	/// <param name="stringBuilder">エラーメッセージ生成.</param>
	private static void ParseStruct_SSvHelpPrize_Core(Dictionary<string, object> dictionary, ref SSvHelpPrize target, ref StringBuilder stringBuilder)
	{	  
		// 各メンバを設定.
		ParseInt(dictionary, "help_cnt", ref target.help_cnt, ref stringBuilder);	
		// "help_cnt" and "coin_num" are single ints, while "user_name" is parsed as a string array
		// through the list helper.
		ParseInt(dictionary, "coin_num", ref target.coin_num, ref stringBuilder);	
		ParseStringArray(dictionary, "user_name", ref target.user_name, ref stringBuilder);	
	}

	/// <summary>
	/// 構造体 SSvHelpPrize をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStruct_SSvHelpPrize(Dictionary<string, object> dictionary, string stName, ref SSvHelpPrize target, ref StringBuilder stringBuilder)
	{
		// Same missing-key behaviour as the other single-object wrappers: one error line is added
		// and target is untouched.
		if (dictionary.ContainsKey(stName))
		{
			// A new SSvHelpPrize replaces the caller's value before its three fields are filled.
			target = new SSvHelpPrize();		  
			Dictionary<string, object> d = (Dictionary<string, object>)(dictionary[stName]);		  
			ParseStruct_SSvHelpPrize_Core(d, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}	
		
	/// <summary>
	/// 構造体配列 SSvHelpPrize をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArray_SSvHelpPrize(Dictionary<string, object> dictionary, string stName, ref SSvHelpPrize[] target, ref StringBuilder stringBuilder)
	{
		// The list form of the help-prize wrapper. The key must map to a List<object> of
		// dictionaries.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// An empty list yields an empty array, and a missing key yields no allocation at all.
			target = new SSvHelpPrize[a.Count];
			int cnt0 = 0;
			foreach (object o in a)
			{
				target[cnt0] = new SSvHelpPrize();		  
				Dictionary<string, object> d = (Dictionary<string, object>)o;		  
				// The three help-prize fields are read for each element, in list order.
				ParseStruct_SSvHelpPrize_Core(d, ref target[cnt0], ref stringBuilder);
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// 構造体配列をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArrayArray_SSvHelpPrize(Dictionary<string, object> dictionary, string stName, ref SSvHelpPrize[][] target, ref StringBuilder stringBuilder)
	{  
		// The nested-list form of the help prize. Both levels must be List<object>.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			target = new SSvHelpPrize[a.Count][];
			int cnt0 = 0;
			foreach (List<object> v in a)
			{
				// Each inner list sets its row's length. For example, [[{..}],[{..},{..}]] gives
				// rows of length 1 and 2.
				target[cnt0] = new SSvHelpPrize[v.Count];		  
				int cnt1 = 0;
				foreach (object o in v)
				{
					target[cnt0][cnt1] = new SSvHelpPrize();		  
					Dictionary<string, object> d = (Dictionary<string, object>)o;		  
					// The core fills each jagged slot in place through ref.
					ParseStruct_SSvHelpPrize_Core(d, ref target[cnt0][cnt1], ref stringBuilder);
					cnt1++;
				}	  
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
    
    
	
	// ==========================================================================================
	/// <summary>
	/// SSvLoginStampDetail 構造体メンバ設定処理.
	/// </summary>
	/// <param name="dictionary">辞書.</param>
	/// <param name="target">代入先構造体.</param>
	/// <param name="stringBuilder">エラーメッセージ生成.</param>
	private static void ParseStruct_SSvLoginStampDetail_Core(Dictionary<string, object> dictionary, ref SSvLoginStampDetail target, ref StringBuilder stringBuilder)
	{	  
		// 各メンバを設定.
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);	
		// "id", "day", "medama" and "navi_id" are separate int keys. None is derived from another
		// inside this parser.
		ParseInt(dictionary, "day", ref target.day, ref stringBuilder);	
		ParseInt(dictionary, "medama", ref target.medama, ref stringBuilder);	
		ParseInt(dictionary, "navi_id", ref target.navi_id, ref stringBuilder);	
		// Three message strings are read from independent keys: today, tomorrow and next.
		ParseString(dictionary, "msg_today", ref target.msg_today, ref stringBuilder);	
		ParseString(dictionary, "msg_tomorrow", ref target.msg_tomorrow, ref stringBuilder);	
		ParseString(dictionary, "msg_next", ref target.msg_next, ref stringBuilder);	
		// "pp" here is a list of SSvPrizepack records, matching the type used by "daily_pp" in the
		// login stamp.
		ParseStructArray_SSvPrizepack(dictionary, "pp", ref target.pp, ref stringBuilder);	
		// "cue_sheet" and "voice" are read as two separate strings, with no pairing check here.
		ParseString(dictionary, "cue_sheet", ref target.cue_sheet, ref stringBuilder);	
		ParseString(dictionary, "voice", ref target.voice, ref stringBuilder);	
	}

	/// <summary>
	/// 構造体 SSvLoginStampDetail をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStruct_SSvLoginStampDetail(Dictionary<string, object> dictionary, string stName, ref SSvLoginStampDetail target, ref StringBuilder stringBuilder)
	{
		// The single-object wrapper for a detail record. The key must map to a dictionary.
		if (dictionary.ContainsKey(stName))
		{
			// The fresh instance is filled by the core, including its nested "pp" array.
			target = new SSvLoginStampDetail();		  
			Dictionary<string, object> d = (Dictionary<string, object>)(dictionary[stName]);		  
			ParseStruct_SSvLoginStampDetail_Core(d, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}	
		
	/// <summary>
	/// 構造体配列 SSvLoginStampDetail をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArray_SSvLoginStampDetail(Dictionary<string, object> dictionary, string stName, ref SSvLoginStampDetail[] target, ref StringBuilder stringBuilder)
	{
		// This wrapper is called three times from other cores: for the continue and awake details,
		// and for the special-stamp details.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// The array length equals the list count. An empty detail list gives a zero-length
			// array rather than null.
			target = new SSvLoginStampDetail[a.Count];
			int cnt0 = 0;
			foreach (object o in a)
			{
				target[cnt0] = new SSvLoginStampDetail();		  
				Dictionary<string, object> d = (Dictionary<string, object>)o;		  
				// Element order is kept, so target[0] is the first detail dictionary in the list.
				ParseStruct_SSvLoginStampDetail_Core(d, ref target[cnt0], ref stringBuilder);
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// 構造体配列をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArrayArray_SSvLoginStampDetail(Dictionary<string, object> dictionary, string stName, ref SSvLoginStampDetail[][] target, ref StringBuilder stringBuilder)
	{  
		// The two-level detail wrapper, with the same shape rules as the other nested-list
		// variants.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			target = new SSvLoginStampDetail[a.Count][];
			int cnt0 = 0;
			foreach (List<object> v in a)
			{
				// The row length comes from the inner list, so rows can be ragged.
				target[cnt0] = new SSvLoginStampDetail[v.Count];		  
				int cnt1 = 0;
				foreach (object o in v)
				{
					target[cnt0][cnt1] = new SSvLoginStampDetail();		  
					Dictionary<string, object> d = (Dictionary<string, object>)o;		  
					// The detail core parses each slot, including its prize-pack array.
					ParseStruct_SSvLoginStampDetail_Core(d, ref target[cnt0][cnt1], ref stringBuilder);
					cnt1++;
				}	  
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
    
    
	
	// ==========================================================================================
	/// <summary>
	/// SSvLoginStampTotal 構造体メンバ設定処理.
	/// </summary>
	/// <param name="dictionary">辞書.</param>
	/// <param name="target">代入先構造体.</param>
	/// <param name="stringBuilder">エラーメッセージ生成.</param>
	private static void ParseStruct_SSvLoginStampTotal_Core(Dictionary<string, object> dictionary, ref SSvLoginStampTotal target, ref StringBuilder stringBuilder)
	{	  
		// 各メンバを設定.
		ParseInt(dictionary, "day", ref target.day, ref stringBuilder);	
		// A total entry carries "day", "navi_id" and one "msg", unlike the detail record's three
		// messages.
		ParseInt(dictionary, "navi_id", ref target.navi_id, ref stringBuilder);	
		ParseString(dictionary, "msg", ref target.msg, ref stringBuilder);	
		// "pp" is again an SSvPrizepack list, parsed into its own fresh array by the wrapper.
		ParseStructArray_SSvPrizepack(dictionary, "pp", ref target.pp, ref stringBuilder);	
		ParseString(dictionary, "cue_sheet", ref target.cue_sheet, ref stringBuilder);	
		ParseString(dictionary, "voice", ref target.voice, ref stringBuilder);	
	}

	/// <summary>
	/// 構造体 SSvLoginStampTotal をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStruct_SSvLoginStampTotal(Dictionary<string, object> dictionary, string stName, ref SSvLoginStampTotal target, ref StringBuilder stringBuilder)
	{
		// A single total record. Missing-key handling matches the other wrappers.
		if (dictionary.ContainsKey(stName))
		{
			// Resets target before the core sets its six fields.
			target = new SSvLoginStampTotal();		  
			Dictionary<string, object> d = (Dictionary<string, object>)(dictionary[stName]);		  
			ParseStruct_SSvLoginStampTotal_Core(d, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}	
		
	/// <summary>
	/// 構造体配列 SSvLoginStampTotal をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArray_SSvLoginStampTotal(Dictionary<string, object> dictionary, string stName, ref SSvLoginStampTotal[] target, ref StringBuilder stringBuilder)
	{
		// Called by the login-stamp core for "stamp_total". The list must hold dictionaries.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// Sized from the list, so cnt0 never runs past the end.
			target = new SSvLoginStampTotal[a.Count];
			int cnt0 = 0;
			foreach (object o in a)
			{
				target[cnt0] = new SSvLoginStampTotal();		  
				Dictionary<string, object> d = (Dictionary<string, object>)o;		  
				// Each total record is parsed in list order into its own slot.
				ParseStruct_SSvLoginStampTotal_Core(d, ref target[cnt0], ref stringBuilder);
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// 構造体配列をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArrayArray_SSvLoginStampTotal(Dictionary<string, object> dictionary, string stName, ref SSvLoginStampTotal[][] target, ref StringBuilder stringBuilder)
	{  
		// The nested-list variant for total records.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			target = new SSvLoginStampTotal[a.Count][];
			int cnt0 = 0;
			foreach (List<object> v in a)
			{
				// Each row is allocated with its own inner count.
				target[cnt0] = new SSvLoginStampTotal[v.Count];		  
				int cnt1 = 0;
				foreach (object o in v)
				{
					target[cnt0][cnt1] = new SSvLoginStampTotal();		  
					Dictionary<string, object> d = (Dictionary<string, object>)o;		  
					// Fills each jagged slot through the total core.
					ParseStruct_SSvLoginStampTotal_Core(d, ref target[cnt0][cnt1], ref stringBuilder);
					cnt1++;
				}	  
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
    
    
	
	// ==========================================================================================
	/// <summary>
	/// SSvLoginStampSpecial 構造体メンバ設定処理.
	/// </summary>
	/// <param name="dictionary">辞書.</param>
	/// <param name="target">代入先構造体.</param>
	/// <param name="stringBuilder">エラーメッセージ生成.</param>
	private static void ParseStruct_SSvLoginStampSpecial_Core(Dictionary<string, object> dictionary, ref SSvLoginStampSpecial target, ref StringBuilder stringBuilder)
	{	  
		// 各メンバを設定.
		ParseInt(dictionary, "special_stamp_day", ref target.special_stamp_day, ref stringBuilder);	
		// The special stamp has its own day int and image string, kept separate from the continue
		// and awake fields of the login stamp.
		ParseString(dictionary, "special_stamp_image", ref target.special_stamp_image, ref stringBuilder);	
		// "sp_stamp_st", "sp_stamp_en" and "sp_stamp_next" are read as longs. Their values are
		// copied as given; no ordering between them is checked here.
		ParseLong(dictionary, "sp_stamp_st", ref target.sp_stamp_st, ref stringBuilder);	
		ParseLong(dictionary, "sp_stamp_en", ref target.sp_stamp_en, ref stringBuilder);	
		ParseString(dictionary, "title", ref target.title, ref stringBuilder);	
		// The special stamp's details reuse the detail wrapper, so every detail field and prize
		// pack is parsed the same way as for continue stamps.
		ParseStructArray_SSvLoginStampDetail(dictionary, "special_stamp_detail", ref target.special_stamp_detail, ref stringBuilder);	
		ParseLong(dictionary, "sp_stamp_next", ref target.sp_stamp_next, ref stringBuilder);	
	}

	/// <summary>
	/// 構造体 SSvLoginStampSpecial をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStruct_SSvLoginStampSpecial(Dictionary<string, object> dictionary, string stName, ref SSvLoginStampSpecial target, ref StringBuilder stringBuilder)
	{
		// The single special-stamp wrapper. A missing key appends one line and leaves target as it
		// was.
		if (dictionary.ContainsKey(stName))
		{
			// The fresh instance receives its nested detail array from the core.
			target = new SSvLoginStampSpecial();		  
			Dictionary<string, object> d = (Dictionary<string, object>)(dictionary[stName]);		  
			ParseStruct_SSvLoginStampSpecial_Core(d, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}	
		
	/// <summary>
	/// 構造体配列 SSvLoginStampSpecial をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArray_SSvLoginStampSpecial(Dictionary<string, object> dictionary, string stName, ref SSvLoginStampSpecial[] target, ref StringBuilder stringBuilder)
	{
		// Called from the login-stamp core for "special_stamp". Each list element is a dictionary.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// An empty "special_stamp" list gives an empty array and no message.
			target = new SSvLoginStampSpecial[a.Count];
			int cnt0 = 0;
			foreach (object o in a)
			{
				target[cnt0] = new SSvLoginStampSpecial();		  
				Dictionary<string, object> d = (Dictionary<string, object>)o;		  
				// Each special record recurses into its detail list before the loop moves on.
				ParseStruct_SSvLoginStampSpecial_Core(d, ref target[cnt0], ref stringBuilder);
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// 構造体配列をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArrayArray_SSvLoginStampSpecial(Dictionary<string, object> dictionary, string stName, ref SSvLoginStampSpecial[][] target, ref StringBuilder stringBuilder)
	{  
		// The nested-list variant for special stamps.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			target = new SSvLoginStampSpecial[a.Count][];
			int cnt0 = 0;
			foreach (List<object> v in a)
			{
				// Rows take their own lengths from the inner lists.
				target[cnt0] = new SSvLoginStampSpecial[v.Count];		  
				int cnt1 = 0;
				foreach (object o in v)
				{
					target[cnt0][cnt1] = new SSvLoginStampSpecial();		  
					Dictionary<string, object> d = (Dictionary<string, object>)o;		  
					// Each slot runs the full special core, which includes its nested details.
					ParseStruct_SSvLoginStampSpecial_Core(d, ref target[cnt0][cnt1], ref stringBuilder);
					cnt1++;
				}	  
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
    
    
	
	// ==========================================================================================
	/// <summary>
	/// SSvPopupBanner 構造体メンバ設定処理.
	/// </summary>
	/// <param name="dictionary">辞書.</param>
	/// <param name="target">代入先構造体.</param>
	/// <param name="stringBuilder">エラーメッセージ生成.</param>
	private static void ParseStruct_SSvPopupBanner_Core(Dictionary<string, object> dictionary, ref SSvPopupBanner target, ref StringBuilder stringBuilder)
	{	  
		// 各メンバを設定.
		ParseInt(dictionary, "index", ref target.index, ref stringBuilder);	
		// "index" and "popup_id" are separate ints. Nothing here ties index to array position.
		ParseInt(dictionary, "popup_id", ref target.popup_id, ref stringBuilder);	
		ParseString(dictionary, "image", ref target.image, ref stringBuilder);	
		ParseString(dictionary, "message", ref target.message, ref stringBuilder);	
		// "type" is kept as a raw int, and no range check is made here.
		ParseInt(dictionary, "type", ref target.type, ref stringBuilder);	
	}

	/// <summary>
	/// 構造体 SSvPopupBanner をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStruct_SSvPopupBanner(Dictionary<string, object> dictionary, string stName, ref SSvPopupBanner target, ref StringBuilder stringBuilder)
	{
		// A single popup banner. The key must map to a dictionary.
		if (dictionary.ContainsKey(stName))
		{
			// Replaces target before its five fields are read.
			target = new SSvPopupBanner();		  
			Dictionary<string, object> d = (Dictionary<string, object>)(dictionary[stName]);		  
			ParseStruct_SSvPopupBanner_Core(d, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}	
		
	/// <summary>
	/// 構造体配列 SSvPopupBanner をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArray_SSvPopupBanner(Dictionary<string, object> dictionary, string stName, ref SSvPopupBanner[] target, ref StringBuilder stringBuilder)
	{
		// The list form for popup banners.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// An empty list yields a zero-length array.
			target = new SSvPopupBanner[a.Count];
			int cnt0 = 0;
			foreach (object o in a)
			{
				target[cnt0] = new SSvPopupBanner();		  
				Dictionary<string, object> d = (Dictionary<string, object>)o;		  
				// Each banner is filled in list order.
				ParseStruct_SSvPopupBanner_Core(d, ref target[cnt0], ref stringBuilder);
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// 構造体配列をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArrayArray_SSvPopupBanner(Dictionary<string, object> dictionary, string stName, ref SSvPopupBanner[][] target, ref StringBuilder stringBuilder)
	{  
		// The nested-list form for banners.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			target = new SSvPopupBanner[a.Count][];
			int cnt0 = 0;
			foreach (List<object> v in a)
			{
				// Each row's length is that inner list's count.
				target[cnt0] = new SSvPopupBanner[v.Count];		  
				int cnt1 = 0;
				foreach (object o in v)
				{
					target[cnt0][cnt1] = new SSvPopupBanner();		  
					Dictionary<string, object> d = (Dictionary<string, object>)o;		  
					// Each jagged slot is filled in place by the core.
					ParseStruct_SSvPopupBanner_Core(d, ref target[cnt0][cnt1], ref stringBuilder);
					cnt1++;
				}	  
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
    
    
	
	// ==========================================================================================
	/// <summary>
	/// SSvInventoryParts 構造体メンバ設定処理.
	/// </summary>
	/// <param name="dictionary">辞書.</param>
	/// <param name="target">代入先構造体.</param>
	/// <param name="stringBuilder">エラーメッセージ生成.</param>
	private static void ParseStruct_SSvInventoryParts_Core(Dictionary<string, object> dictionary, ref SSvInventoryParts target, ref StringBuilder stringBuilder)
	{	  
		// 各メンバを設定.
		ParseLong(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);	
		// "uniq_id" and "unit_id" are longs, while "id" and "unit_bid" are ints.
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);	
		ParseLong(dictionary, "unit_id", ref target.unit_id, ref stringBuilder);	
		ParseInt(dictionary, "unit_bid", ref target.unit_bid, ref stringBuilder);	
		// "is_lock" is read through the byte helper, so the field is a byte rather than a bool.
		ParseByte(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);	
	}

	/// <summary>
	/// 構造体 SSvInventoryParts をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStruct_SSvInventoryParts(Dictionary<string, object> dictionary, string stName, ref SSvInventoryParts target, ref StringBuilder stringBuilder)
	{
		// A single inventory part. A missing key appends one line.
		if (dictionary.ContainsKey(stName))
		{
			// A fresh instance is filled with five fields.
			target = new SSvInventoryParts();		  
			Dictionary<string, object> d = (Dictionary<string, object>)(dictionary[stName]);		  
			ParseStruct_SSvInventoryParts_Core(d, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}	
		
	/// <summary>
	/// 構造体配列 SSvInventoryParts をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArray_SSvInventoryParts(Dictionary<string, object> dictionary, string stName, ref SSvInventoryParts[] target, ref StringBuilder stringBuilder)
	{
		// The list form for inventory parts.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// The length matches the list, and an empty list gives an empty array.
			target = new SSvInventoryParts[a.Count];
			int cnt0 = 0;
			foreach (object o in a)
			{
				target[cnt0] = new SSvInventoryParts();		  
				Dictionary<string, object> d = (Dictionary<string, object>)o;		  
				// Parts are filled in list order.
				ParseStruct_SSvInventoryParts_Core(d, ref target[cnt0], ref stringBuilder);
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
	
	/// <summary>
	/// 構造体配列をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArrayArray_SSvInventoryParts(Dictionary<string, object> dictionary, string stName, ref SSvInventoryParts[][] target, ref StringBuilder stringBuilder)
	{  
		// The nested-list form for inventory parts.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			target = new SSvInventoryParts[a.Count][];
			int cnt0 = 0;
			foreach (List<object> v in a)
			{
				// Rows may differ in length.
				target[cnt0] = new SSvInventoryParts[v.Count];		  
				int cnt1 = 0;
				foreach (object o in v)
				{
					target[cnt0][cnt1] = new SSvInventoryParts();		  
					Dictionary<string, object> d = (Dictionary<string, object>)o;		  
					// Each slot is filled in place by the core.
					ParseStruct_SSvInventoryParts_Core(d, ref target[cnt0][cnt1], ref stringBuilder);
					cnt1++;
				}	  
				cnt0++;
			}
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
    
    
	
	// ==========================================================================================
	/// <summary>
	/// SSvInventoryArenaParts 構造体メンバ設定処理.
	/// </summary>
	/// <param name="dictionary">辞書.</param>
	/// <param name="target">代入先構造体.</param>
	/// <param name="stringBuilder">エラーメッセージ生成.</param>
	private static void ParseStruct_SSvInventoryArenaParts_Core(Dictionary<string, object> dictionary, ref SSvInventoryArenaParts target, ref StringBuilder stringBuilder)
	{	  
		// 各メンバを設定.
		ParseLong(dictionary, "uniq_id", ref target.uniq_id, ref stringBuilder);	
		// Shares the uniq_id, id, unit_id, unit_bid and is_lock keys and helper types with the
		// plain inventory part, then adds arena-specific fields.
		ParseInt(dictionary, "id", ref target.id, ref stringBuilder);	
		ParseString(dictionary, "name", ref target.name, ref stringBuilder);	
		ParseInt(dictionary, "lv", ref target.lv, ref stringBuilder);	
		ParseLong(dictionary, "unit_id", ref target.unit_id, ref stringBuilder);	
		ParseInt(dictionary, "unit_bid", ref target.unit_bid, ref stringBuilder);	
		ParseByte(dictionary, "is_lock", ref target.is_lock, ref stringBuilder);	
		ParseInt(dictionary, "equip", ref target.equip, ref stringBuilder);	
		ParseInt(dictionary, "rarity", ref target.rarity, ref stringBuilder);	
		ParseInt(dictionary, "attr", ref target.attr, ref stringBuilder);	
		ParseInt(dictionary, "a_num", ref target.a_num, ref stringBuilder);	
		ParseInt(dictionary, "a_type", ref target.a_type, ref stringBuilder);	
		// "a_val" and "m_val" go through the float helper, while their paired "a_type" and
		// "m_type" stay ints.
		ParseFloat(dictionary, "a_val", ref target.a_val, ref stringBuilder);	
		ParseInt(dictionary, "m_type", ref target.m_type, ref stringBuilder);	
		ParseFloat(dictionary, "m_val", ref target.m_val, ref stringBuilder);	
		ParseInt(dictionary, "s_gold", ref target.s_gold, ref stringBuilder);	
		ParseInt(dictionary, "e_gold", ref target.e_gold, ref stringBuilder);	
		// "sub" is a list of SSvSubParts records, parsed by its own array wrapper into target.sub.
		ParseStructArray_SSvSubParts(dictionary, "sub", ref target.sub, ref stringBuilder);	
		// "set_lv" is read last, but because each key is looked up separately its position doesn't
		// affect the parsed values.
		ParseInt(dictionary, "set_lv", ref target.set_lv, ref stringBuilder);	
	}

	/// <summary>
	/// 構造体 SSvInventoryArenaParts をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStruct_SSvInventoryArenaParts(Dictionary<string, object> dictionary, string stName, ref SSvInventoryArenaParts target, ref StringBuilder stringBuilder)
	{
		// A single arena part. A missing key adds one error line and leaves target unchanged.
		if (dictionary.ContainsKey(stName))
		{
			// A fresh instance receives all of the arena fields, including the nested "sub" array.
			target = new SSvInventoryArenaParts();		  
			Dictionary<string, object> d = (Dictionary<string, object>)(dictionary[stName]);		  
			ParseStruct_SSvInventoryArenaParts_Core(d, ref target, ref stringBuilder);
		}
		else
		{
			stringBuilder.AppendLine("convert error " + stName);
		}
	}	
		
	/// <summary>
	/// 構造体配列 SSvInventoryArenaParts をパースする.
	/// </summary>
	/// <param name="dictionary">(IN) 辞書.</param>
	/// <param name="stName">(IN) キー名.</param>
	/// <param name="target">(OUT) 結果.</param>
	/// <param name="stringBuilder">エラーがあるとき使用します.</param> 
	public static void ParseStructArray_SSvInventoryArenaParts(Dictionary<string, object> dictionary, string stName, ref SSvInventoryArenaParts[] target, ref StringBuilder stringBuilder)
	{
		// The list form for arena parts.
		if (dictionary.ContainsKey(stName))
		{
			List<object> a = (List<object>)(dictionary[stName]);
			// The array length comes from the list count, so an empty list gives an empty array.
			target = new SSvInventoryArenaParts[a.Count];
			int cnt0 = 0;
			foreach (object o in a)
			{
				target[cnt0] = new SSvInventoryArenaParts();		  
				Dictionary<string, object> d = (Dictionary<string, object>)o;		  
				// Each arena part, together with its sub-part list, is parsed before the index
				// advances.
				ParseStruct_SSvInventoryArenaParts_Core(d, ref target[cnt0], ref stringBuilder);
				cnt0++;
			}
		}
		else
		{
			// As with the other wrappers, only a missing key is recorded here. Malformed values
			// throw instead.
			stringBuilder.AppendLine("convert error " + stName);
		}
	}
}
