/*
 * Converts values from a decoded dictionary, where arrays arrive as List<object> and objects as
 * Dictionary<string, object>, into typed fields passed by ref. Each numeric type has a private
 * _Core method that turns one value into text and tries to parse it. On failure it writes 0 and
 * appends "convert error" plus the value's name to the shared StringBuilder instead of throwing.
 * Public scalar, array and jagged-array wrappers look up the key, size new arrays from the list
 * counts and feed each element to that core under an indexed name such as "key[2][0]". The
 * response-header and arena-unit parsers build on these helpers, so one builder gathers the
 * failures of a whole pass.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Globalization;

/// <summary>サーバー通信レスポンス.Parse支援クラス.</summary>
public partial class ServerResponseParseHelper
{
    /// <summary>
    /// Builds a jagged array with one inner array per child list, so rows keep their own lengths:
    /// for [[1,2],[3]] the result has two rows of lengths 2 and 1. Each cell goes to ParseLong_Core
    /// under a name such as "key[1][0]", so a logged failure points at the exact cell.
    /// </summary>
    public static void ParseLongMultiArray(Dictionary <string,object> dictionary, string stName, ref long[][] fieldLongArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            // The value must be a List<object>; any other type makes this cast throw instead of
            // being logged.
            List<object> list = (List<object>)dictionary[stName];

            fieldLongArray  = new long[list.Count][];

            int index = 0;
            // The foreach casts every outer element to List<object>, so each element must itself
            // be a list.
            foreach(List<object> childlist in list)
            {
                fieldLongArray[index] = new long[childlist.Count];

                int innerIndex = 0;
                foreach(object item in childlist)
                {
                    // innerIndex advances with the foreach, so childlist[innerIndex] is the same
                    // element as item.
                    ParseLong_Core(childlist[innerIndex], stName + "[" + index + "][" + innerIndex + "]", ref fieldLongArray[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
                }
                ++index;
            }
        }
        else { fieldLongArray = null; }
    }



    /// <summary>
    /// byte.TryParse uses the integer style of the current culture, so only whole numbers from 0 to
    /// 255 pass. Text such as "256" or "3.5" fails, leaves 0 in the field and is logged with its
    /// name. item must not be null, because ToString is called on it.
    /// </summary>
    private static void ParseByte_Core(object item, string stName, ref byte fieldByte, ref StringBuilder stringBuilder)
    {
        // Exception発生しないようにエラーはスルー.
        if(false == byte.TryParse(item.ToString(), out fieldByte))
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>
    /// A missing key resets the field to 0 rather than keeping its previous value, so the field
    /// alone cannot tell a missing key from a real 0.
    /// </summary>
    public static void ParseByte(Dictionary<string, object> dictionary, string stName, ref byte fieldByte, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
         {
            ParseByte_Core(dictionary[ stName ], stName, ref fieldByte, ref stringBuilder);
        }
        else { fieldByte = 0; }
    }
    
    /// <summary>バイト配列.</summary>
    /// <param name="dictionary">辞書.</param>
    /// <param name="stName">名前.</param>
    /// <param name="fieldByteArray">フィールドバイト配列.</param>
    public static void ParseByteArray(Dictionary<string, object> dictionary, string stName, ref byte[] fieldByteArray, ref StringBuilder stringBuilder)
    {
        // Allocates exactly list.Count slots and fills them in order. An empty list gives a
        // zero-length array, not null; only a missing key produces null.
        if ( dictionary.ContainsKey(stName) ) 
        {
            List<object> list = (List<object>)dictionary[stName];

            fieldByteArray = new byte[list.Count];

            int index = 0;
            foreach (object item in list) 
            {
                // The element name carries its position, for example "key[4]" for the fifth
                // element, so the log shows which entry failed.
                ParseByte_Core(list[index], stName + "[" + index + "]", ref fieldByteArray [ index ], ref stringBuilder);
                ++ index;
            }
        }
        else  { fieldByteArray = null; }
    }
    
    /// <summary>
    /// Same jagged layout as the long parser, with every cell held to the byte range.
    /// </summary>
    public static void ParseByteMultiArray(Dictionary <string,object> dictionary, string stName, ref byte[][] fieldByteArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            List<object> list = (List<object>)dictionary[stName];
            
            fieldByteArray = new byte[list.Count][];
            
            int index = 0;
            foreach(List<object> childlist in list)
            {
                fieldByteArray[index] = new byte[childlist.Count];
                
                int innerIndex = 0;
                foreach(object item in childlist)
                {
                    ParseByte_Core(childlist[innerIndex], stName + "[" + index + "][" + innerIndex + "]", ref fieldByteArray[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
                }
                ++index;
            }
        }
        else { fieldByteArray = null; }
    }
    
    

    /// <summary>
    /// Accepts 0 to 65535. A negative value such as "-1" fails the parse, leaves 0 and is logged.
    /// </summary>
    private static void ParseUshort_Core(object item, string stName, ref UInt16 fieldUshort, ref StringBuilder stringBuilder)
    {
        // Exception発生しないようにエラーはスルー.
        if(false == UInt16.TryParse(item.ToString(), out fieldUshort))
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    public static void ParseUshort(Dictionary<string, object> dictionary, string stName, ref UInt16 fieldUshort, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
         {
            ParseUshort_Core(dictionary[ stName ], stName, ref fieldUshort, ref stringBuilder);
        }
        else { fieldUshort = 0; }
    }
    
    /// <summary>符号無し短整数配列.</summary>
    /// <param name="dictionary">辞書.</param>
    /// <param name="stName">名前.</param>
    /// <param name="fieldUshortArray">フィールド符号無し短整数配列.</param>
    public static void ParseUshortArray(Dictionary<string, object> dictionary, string stName, ref UInt16[] fieldUshortArray, ref StringBuilder stringBuilder)
    {
        // Same count and missing-key rules as the byte array: an empty list gives an empty array,
        // and a missing key gives null.
        if ( dictionary.ContainsKey(stName) ) 
        {
            List<object> list = (List<object>)dictionary[stName];

            fieldUshortArray = new UInt16[list.Count];

            int index = 0;
            foreach (object item in list) 
            {
                ParseUshort_Core(list[index], stName + "[" + index + "]", ref fieldUshortArray [ index ], ref stringBuilder);
                ++ index;
            }
        }
        else  { fieldUshortArray = null; }
    }
    
    /// <summary>
    /// Rows are sized one by one from their own child lists, so they need not share a length.
    /// </summary>
    public static void ParseUshortMultiArray(Dictionary <string,object> dictionary, string stName, ref UInt16[][] fieldUshortArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            List<object> list = (List<object>)dictionary[stName];
            
            fieldUshortArray = new UInt16[list.Count][];

            int index = 0;
            foreach(List<object> childlist in list)
            {
                fieldUshortArray[index] = new UInt16[childlist.Count];
                
                int innerIndex = 0;
                foreach(object item in childlist)
                {
                    ParseUshort_Core(childlist[innerIndex], stName + "[" + index + "][" + innerIndex + "]", ref fieldUshortArray[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
                }
                ++index;
            }
        }
        else { fieldUshortArray = null; }
    }
    
    /// <summary>
    /// Accepts 0 to 4294967295. A value one past that makes TryParse report failure and store 0; it
    /// does not wrap around.
    /// </summary>
    private static void ParseUint_Core(object item, string stName, ref uint fieldUint, ref StringBuilder stringBuilder)
    {
        // Exception発生しないようにエラーはスルー.
        if(false == uint.TryParse(item.ToString(), out fieldUint))
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>符号無し整数.</summary>
    /// <param name="dictionary">辞書.</param>
    /// <param name="stName">Name.</param>
    /// <param name="fieldUint">フィールド符号無し整数.</param>
    public static void ParseUint(Dictionary<string, object> dictionary, string stName, ref uint fieldUint, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName) )
        {
            ParseUint_Core(dictionary[stName], stName, ref fieldUint, ref stringBuilder);
        }
        else { fieldUint = 0; }
    }

    /// <summary>符号無し整数列.</summary>
    /// <param name="dictionary">辞書.</param>
    /// <param name="stName">名前.</param>
    /// <param name="fieldUintArray">フィールド符号無し整数列.</param>
    public static void ParseUintArray(Dictionary<string, object> dictionary, string stName, ref uint[] fieldUintArray, ref StringBuilder stringBuilder)
    {
        // Each slot is parsed on its own, so one bad entry becomes 0 while the other entries still
        // parse.
        if ( dictionary.ContainsKey(stName) ) 
        {
            List<object> list = (List<object>)dictionary[stName];

            fieldUintArray = new uint[list.Count];

            int index = 0;
            foreach (object item in list) 
            {
                ParseUint_Core(list[index], stName + "[" + index + "]", ref fieldUintArray [ index ], ref stringBuilder);
                ++ index;
            }
        }
        else  { fieldUintArray = null; }
    }
    
    public static void ParseUintMultiArray(Dictionary <string,object> dictionary, string stName, ref uint[][] fieldUintArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            List<object> list = (List<object>)dictionary[stName];
            
            fieldUintArray = new uint[list.Count][];
            
            int index = 0;
            foreach(List<object> childlist in list)
            {
                fieldUintArray[index] = new uint[childlist.Count];
                
                int innerIndex = 0;
                foreach(object item in childlist)
                {
                    ParseUint_Core(childlist[innerIndex], stName + "[" + index + "][" + innerIndex + "]", ref fieldUintArray[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
                }
                ++index;
            }
        }
        else { fieldUintArray = null; }
    }
    
    /// <summary>
    /// Accepts up to 18446744073709551615. Signed or fractional text such as "-5" or "1.0" fails
    /// under the integer style and is logged.
    /// </summary>
    private static void ParseUlong_Core(object item, string stName, ref ulong fieldUlong, ref StringBuilder stringBuilder)
    {
        // Exception発生しないようにエラーはスルー.
        if(false == ulong.TryParse(item.ToString(), out fieldUlong))
        {
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    /// <summary>符号無し長整数.</summary>
    /// <param name="dictionary">辞書.</param>
    /// <param name="stName">Name.</param>
    /// <param name="fieldUlong">フィールド符号無し長整数.</param>
    public static void ParseUlong(Dictionary<string, object> dictionary, string stName, ref ulong fieldUlong, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName) )
        {
            ParseUlong_Core(dictionary[stName], stName, ref fieldUlong, ref stringBuilder);
        }
        else { fieldUlong = 0; }
    }
    
    /// <summary>符号無し長整数列.</summary>
    /// <param name="dictionary">辞書.</param>
    /// <param name="stName">名前.</param>
    /// <param name="fieldUlongArray">フィールド配列.</param>
    public static void ParseUlongArray(Dictionary<string, object> dictionary, string stName, ref ulong[] fieldUlongArray, ref StringBuilder stringBuilder)
    {
        if ( dictionary.ContainsKey(stName) ) 
        {
            List<object> list = (List<object>)dictionary[stName];

            fieldUlongArray = new ulong[list.Count];

            int index = 0;
            foreach (object item in list) 
            {
                ParseUlong_Core(list[index], stName + "[" + index + "]", ref fieldUlongArray [ index ], ref stringBuilder);
                ++ index;
            }
        }
        else  { fieldUlongArray = null; }
    }
    
    public static void ParseUlongMultiArray(Dictionary <string,object> dictionary, string stName, ref ulong[][] fieldUlongArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            List<object> list = (List<object>)dictionary[stName];
            
            fieldUlongArray = new ulong[list.Count][];
            
            int index = 0;
            foreach(List<object> childlist in list)
            {
                fieldUlongArray[index] = new ulong[childlist.Count];
                
                int innerIndex = 0;
                foreach(object item in childlist)
                {
                    ParseUlong_Core(childlist[innerIndex], stName + "[" + index + "][" + innerIndex + "]", ref fieldUlongArray[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
                }
                ++index;
            }
        }
        else { fieldUlongArray = null; }
    }
    



    /// <summary>
    /// float.TryParse uses the invariant culture, so text like "1.5" reads the same on a device
    /// whose decimal separator is a comma.
    /// </summary>
    private static void ParseFloat_Core(object item, string stName, ref float fieldFloat, ref StringBuilder stringBuilder)
    {
        // Exception発生しないようにエラーはスルー.
        if(false == float.TryParse(item.ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out fieldFloat))
        {
            // NumberStyles.Float together with AllowThousands also admits exponents and group
            // commas, so "1,234.5" reads as 1234.5 and "1e3" as 1000. Only text that matches
            // neither lands here.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    
    public static void ParseFloat(Dictionary<string, object> dictionary, string stName, ref float fieldFloat, ref StringBuilder stringBuilder)
    {
        if ( dictionary.ContainsKey(stName) ) 
        {
            // The value is turned into text here and again inside the core. The second ToString on
            // a string returns the same text.
            ParseFloat_Core(dictionary[stName].ToString(), stName, ref fieldFloat, ref stringBuilder);
        }
        else { fieldFloat = 0; }
    }
    
    /// <summary>
    /// Float arrays follow the same sizing and missing-key rules as the integer arrays, with each
    /// element read under the invariant culture.
    /// </summary>
    public static void ParseFloatArray(Dictionary <string,object> dictionary, string stName, ref float[] fieldFloatArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            List<object> list = (List<object>)dictionary[stName];
            
            fieldFloatArray = new float[list.Count];
            
            int index=0;
            foreach(object item in list)
            {
                ParseFloat_Core(list[index], stName + "[" + index + "]", ref fieldFloatArray[index], ref stringBuilder);
                ++index;
            }
        }
        else { fieldFloatArray = null; }
    }
    
    /// <summary>
    /// Jagged float array: each child list becomes one row of its own length, and cells are parsed
    /// under the invariant culture.
    /// </summary>
    public static void ParseFloatMultiArray(Dictionary <string,object> dictionary, string stName, ref float[][] fieldFloatArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            List<object> list = (List<object>)dictionary[stName];
            
            fieldFloatArray = new float[list.Count][];
            
            int index = 0;
            foreach(List<object> childlist in list)
            {
                fieldFloatArray[index] = new float[childlist.Count];
                
                int innerIndex = 0;
                foreach(object item in childlist)
                {
                    ParseFloat_Core(childlist[innerIndex], stName + "[" + index + "][" + innerIndex + "]", ref fieldFloatArray[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
                }
                ++index;
            }
        }
        else { fieldFloatArray = null; }
    }
    
    /// <summary>
    /// Unlike the float parser, the decimal separator here follows the device culture.
    /// </summary>
    private static void ParseDouble_Core(object item, string stName, ref double fieldDouble, ref StringBuilder stringBuilder)
    {
        // Exception発生しないようにエラーはスルー.
        if(false == double.TryParse(item.ToString(), out fieldDouble))
        {
            // Reached when the text does not parse under the current culture; TryParse has then
            // set the field to 0.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
    
    /// <summary>
    /// A missing key gives 0; a present value goes through the culture-dependent core.
    /// </summary>
    public static void ParseDouble(Dictionary<string, object> dictionary, string stName, ref double fieldDouble, ref StringBuilder stringBuilder)
    {
        if ( dictionary.ContainsKey(stName) ) 
        {
            ParseDouble_Core(dictionary[stName], stName, ref fieldDouble, ref stringBuilder);
        }
        else { fieldDouble = 0; }
    }
    
    /// <summary>
    /// Same layout as the float array, except that each element depends on the device culture.
    /// </summary>
    public static void ParseDoubleArray(Dictionary <string,object> dictionary, string stName, ref double[] fieldDoubleArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            List<object> list = (List<object>)dictionary[stName];
            
            fieldDoubleArray = new double[list.Count];
            
            int index=0;
            foreach(object item in list)
            {
                ParseDouble_Core(list[index], stName + "[" + index + "]", ref fieldDoubleArray[index], ref stringBuilder);
                ++index;
            }
        }
        else { fieldDoubleArray = null; }
    }
    
    /// <summary>
    /// Each cell of the jagged double array depends on the current culture, so the same response
    /// can parse differently on different devices.
    /// </summary>
    public static void ParseDoubleMultiArray(Dictionary <string,object> dictionary, string stName, ref double[][] fieldDoubleArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            List<object> list = (List<object>)dictionary[stName];
            
            fieldDoubleArray = new double[list.Count][];
            
            int index = 0;
            foreach(List<object> childlist in list)
            {
                fieldDoubleArray[index] = new double[childlist.Count];
                
                int innerIndex = 0;
                foreach(object item in childlist)
                {
                    ParseDouble_Core(childlist[innerIndex], stName + "[" + index + "][" + innerIndex + "]", ref fieldDoubleArray[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
                }
                ++index;
            }
        }
        else { fieldDoubleArray = null; }
    }
    
    
    /// <summary>
    /// Each element goes to ParseDateTime_Core under an indexed name. A missing key sets the array
    /// to null.
    /// </summary>
    public static void ParseDateTimeArray(Dictionary <string,object> dictionary, string stName, ref DateTime[] fieldDateTimeArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            List<object> list = (List<object>)dictionary[stName];
            
            fieldDateTimeArray = new DateTime[list.Count];
            
            int index=0;
            foreach(object item in list)
            {
                ParseDateTime_Core(list[index], stName + "[" + index + "]", ref fieldDateTimeArray[index], ref stringBuilder);
                ++index;
            }
        }
        else { fieldDateTimeArray = null; }
    }
    
    /// <summary>
    /// Jagged DateTime array with rows sized from each child list, and cells named like "key[0][3]"
    /// in the log.
    /// </summary>
    public static void ParseDateTimeMultiArray(Dictionary <string,object> dictionary, string stName, ref DateTime[][] fieldDateTimeArray, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            List<object> list = (List<object>)dictionary[stName];
            
            fieldDateTimeArray = new DateTime[list.Count][];
            
            int index = 0;
            foreach(List<object> childlist in list)
            {
                fieldDateTimeArray[index] = new DateTime[childlist.Count];
                
                int innerIndex = 0;
                foreach(object item in childlist)
                {
                    ParseDateTime_Core(childlist[innerIndex], stName + "[" + index + "][" + innerIndex + "]", ref fieldDateTimeArray[index][innerIndex], ref stringBuilder);
                    ++innerIndex;
                }
                ++index;
            }
        }
        else { fieldDateTimeArray = null; }
    }


    /// <summary>サーバー通信レスポンス.<br/>JSON Shap型Parse</summary>
    /// <param name="dictionary">辞書.</param>
    /// <param name="target">保存するオブジェクト.</param>
    public static bool ParseClass_ServerWebResponse( Dictionary <string,object> dictionary, ServerWebResponse target, ref StringBuilder stringBuilder)
    {
        // res is read first because its value decides which further fields are read below.
        ParseInt(dictionary, "res", ref target.res, ref stringBuilder);
        // msg goes into a local variable; it reaches the target only through the exception built
        // on failure.
        string stMsg = null;
        ParseString(dictionary, "msg", ref stMsg, ref stringBuilder);
        ParseInt(dictionary, "state", ref target.state, ref stringBuilder);
        // Initialised because it is passed by ref, which requires the variable to be definitely
        // assigned before ParseInt fills it.
        int wait=0;
        ParseInt(dictionary, "client_wait", ref wait, ref stringBuilder);
        
        // The wait is pushed to both the SIM and CHAT access controls before res is checked, so
        // error responses update it too.
        ServerWebAccessControl.Instance(SERVER_TYPE.SIM).SetAccessWaitTime(wait);
        ServerWebAccessControl.Instance(SERVER_TYPE.CHAT).SetAccessWaitTime(wait);
        
        // A nonzero res marks a failed request; 0 takes the success branch.
        if(target.res!=0)
        {
            // A null or empty msg becomes "(no message)". Any other text goes through
            // SystemFunction.ParseNewLine first.
            stMsg = (!string.IsNullOrEmpty(stMsg)) ? SystemFunction.ParseNewLine(stMsg) : "(no message)";
            
            // The error is stored on the target together with res instead of being thrown, so
            // parsing finishes and the method still returns.
            target.SetException( new ServerWebResponseException( stMsg, target.res ) );

            // 強制アップデート時にＵＲＬが返ってくる場合があるのでその場合は記憶.
            ParseString( dictionary, "url", ref target.url, ref stringBuilder );
        }
        else
        {
            // award and telop are read only on success, and url only on failure. In the other case
            // each field keeps whatever value it already held.
            ParseIntArray( dictionary, "award", ref target.award, ref stringBuilder );
            ParseStringArray(dictionary, "telop", ref target.telop, ref stringBuilder);
        }
        
        // Always returns true. Failure is reported through the stored exception and the builder,
        // not through the return value.
        return true;
    }

    /// <summary>
    /// The Conditional attribute removes every call to this method from code compiled without the
    /// DEBUG_JSON_KEY_NOT_FOUND_PRINT symbol.
    /// </summary>
    [Conditional("DEBUG_JSON_KEY_NOT_FOUND_PRINT")]
    static void debugLog_KeyNotFound(string stFunc, string stName)
    {
    }

    /// <summary>
    /// Reads one unit object by fixed key names: ints, bytes for the ex_limit values (0 to 255) and
    /// floats through the invariant-culture parser. ParseByte and ParseFloat write 0 for missing
    /// keys, so a partial object leaves 0 in those fields.
    /// </summary>
    static void ParseStruct_UnitParamArenaBaseData_Core(Dictionary<string, object> dictionary, ref UnitParamArenaBaseData target, ref StringBuilder stringBuilder)
    {
        ParseInt(dictionary, "id", ref target.id, ref stringBuilder);
        ParseInt(dictionary, "ex_ability_1", ref target.ex_ability_1, ref stringBuilder);
        ParseInt(dictionary, "ex_ability_2", ref target.ex_ability_2, ref stringBuilder);
        ParseInt(dictionary, "ex_ability_3", ref target.ex_ability_3, ref stringBuilder);
        ParseInt(dictionary, "ex_ability_4", ref target.ex_ability_4, ref stringBuilder);
        ParseInt(dictionary, "cost", ref target.cost, ref stringBuilder);
        ParseInt(dictionary, "personalize_bonus_id", ref target.personalize_bonus_id, ref stringBuilder);
        ParseByte(dictionary, "ex_limit_1", ref target.ex_limit_1, ref stringBuilder);
        ParseByte(dictionary, "ex_limit_2", ref target.ex_limit_2, ref stringBuilder);
        ParseByte(dictionary, "ex_limit_3", ref target.ex_limit_3, ref stringBuilder);
        ParseByte(dictionary, "ex_limit_4", ref target.ex_limit_4, ref stringBuilder);
        // These rates go through the float core, so text like "0.05" reads the same whatever the
        // device culture.
        ParseFloat(dictionary, "critical", ref target.critical, ref stringBuilder);
        ParseFloat(dictionary, "critical_damage", ref target.critical_damage, ref stringBuilder);
        ParseFloat(dictionary, "hit_rate", ref target.hit_rate, ref stringBuilder);
        ParseFloat(dictionary, "avoid_rate", ref target.avoid_rate, ref stringBuilder);
        ParseFloat(dictionary, "abnormal_rate", ref target.abnormal_rate, ref stringBuilder);
        ParseFloat(dictionary, "abnormal_resist", ref target.abnormal_resist, ref stringBuilder);
    }
  
    /// <summary>
    /// Unlike the numeric array parsers, a missing key here logs "convert error" and leaves target
    /// unchanged instead of setting it to null.
    /// </summary>
    public static void ParseStructArray_UnitParamArenaBaseData(Dictionary<string, object> dictionary, string stName, ref UnitParamArenaBaseData[] target, ref StringBuilder stringBuilder)
    {
        if (dictionary.ContainsKey(stName)) 
        {
            List<object> list = (List<object>)dictionary[stName];
            
            // A new array sized to the list replaces target, so entries from an earlier parse do
            // not survive.
            target = new UnitParamArenaBaseData[list.Count];
            
            int index = 0;
            foreach(object item in list)
            {
                // Each slot gets a fresh instance before parsing, so fields whose keys go unread
                // start from their default values.
                target[index] = new UnitParamArenaBaseData();
                
                // Every list item must be a Dictionary<string, object>; any other value makes this
                // cast throw.
                Dictionary<string, object> dic_item = (Dictionary<string, object>)item;
                // The array element is passed by ref, so the core writes its fields directly into
                // the slot whether the type is a struct or a class.
                ParseStruct_UnitParamArenaBaseData_Core( dic_item, ref target[index], ref stringBuilder );
                
                ++index;
            }
        }
        else 
        { 
            // The message names only the missing key. No array is allocated, so callers must not
            // assume target was replaced.
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }


};
