/*
 * Converts values from a parsed JSON dictionary into typed fields, writing each result through a
 * ref parameter and reporting conversion failures as text lines in a shared StringBuilder instead
 * of throwing. Each public reader checks whether the key exists, then hands the value to a private
 * _Core method that converts it from its ToString text. Array readers cast the value to
 * List<object>, size the array from its count and run the same core method on each element with an
 * indexed name. The caller keeps the StringBuilder and reads the gathered error lines after all
 * fields are parsed.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The value readers for int, long, short and string, and the DateTime converter, in the same shape
/// as the byte, ushort, uint, ulong, float and double readers: a missing key gives 0 (a string the
/// empty string, an array null), a value that does not convert gives 0 and one "convert error"
/// line.
/// </summary>
public partial class ServerResponseParseHelper
{
    /// <summary>整数.</summary>
    private static void ParseInt_Core(object item, string stName, ref int fieldInt, ref StringBuilder stringBuilder)
    {
        // Exception発生しないようにエラーはスルー.
        if(false == int.TryParse(item.ToString(), out fieldInt))
        {
            // TryParse has already set fieldInt to 0 here, so a bad value still leaves a defined
            // field; for example "3000000000" overflows int, gives 0 and appends "convert error "
            // plus the name.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    public static void ParseInt(Dictionary<string, object> dictionary, string stName, ref int fieldInt, ref StringBuilder stringBuilder)
    {
        // A missing key is not an error and writes no line; only a present value that fails to
        // convert does.
        if( dictionary.ContainsKey(stName ) )
        {
            ParseInt_Core(dictionary[ stName ], stName, ref fieldInt, ref stringBuilder);
        }
        else { fieldInt = 0; }
    }

    public static void ParseIntArray(Dictionary<string, object> dictionary, string stName, ref int[] fieldIntArray, ref StringBuilder stringBuilder)
    {
        if ( dictionary.ContainsKey(stName) )
        {
            // The value must be a List<object>; any other type makes this cast throw
            // InvalidCastException out of the method.
            List<object> list = (List<object>)dictionary[stName];

            // An empty list gives a zero-length array, not null, so callers can tell an empty JSON
            // array from a missing key.
            fieldIntArray = new int[list.Count];

            int index = 0;
            foreach (object item in list)
            {
                // The name gets the index appended, so a bad third element of "award" logs
                // "convert error award[2]".
                ParseInt_Core(list[index], stName + "[" + index + "]", ref fieldIntArray[ index ], ref stringBuilder);
                // index must advance once per element to stay in step with the foreach and with
                // the array slot being written.
                ++ index;
            }
        }
        else  { fieldIntArray = null; }
    }

    /// <summary>長整数.</summary>
    private static void ParseLong_Core(object item, string stName, ref long fieldLong, ref StringBuilder stringBuilder)
    {
        // Exception発生しないようにエラーはスルー.
        if(false == long.TryParse(item.ToString(), out fieldLong))
        {
            // Failure leaves fieldLong at 0; values beyond the int range that ParseInt rejects,
            // such as "3000000000", convert here.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    public static void ParseLong(Dictionary<string, object> dictionary, string stName, ref long fieldLong, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            ParseLong_Core(dictionary[ stName ], stName, ref fieldLong, ref stringBuilder);
        }
        else { fieldLong = 0; }
    }

    public static void ParseLongArray(Dictionary<string, object> dictionary, string stName, ref long[] fieldLongArray, ref StringBuilder stringBuilder)
    {
        if ( dictionary.ContainsKey(stName) )
        {
            List<object> list = (List<object>)dictionary[stName];

            fieldLongArray = new long[list.Count];

            int index = 0;
            foreach (object item in list)
            {
                ParseLong_Core(list[index], stName + "[" + index + "]", ref fieldLongArray[ index ], ref stringBuilder);
                ++ index;
            }
        }
        else  { fieldLongArray = null; }
    }

    /// <summary>短整数.</summary>
    private static void ParseShort_Core(object item, string stName, ref short fieldShort, ref StringBuilder stringBuilder)
    {
        // Exception発生しないようにエラーはスルー.
        if(false == short.TryParse(item.ToString(), out fieldShort))
        {
            // short holds -32768 to 32767, so "40000" fails, sets 0 and logs one line.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }

    public static void ParseShort(Dictionary<string, object> dictionary, string stName, ref short fieldShort, ref StringBuilder stringBuilder)
    {
        if( dictionary.ContainsKey(stName ) )
        {
            ParseShort_Core(dictionary[ stName ], stName, ref fieldShort, ref stringBuilder);
        }
        else { fieldShort = 0; }
    }

    /// <summary>
    /// A JSON null gives a null string; any other value is taken as its text.
    /// </summary>
    private static void ParseString_Core(object item, string stName, ref string fieldString, ref StringBuilder stringBuilder)
    {
        // No error line is ever written for strings, since any non-null value has a text form.
        fieldString = (item != null) ? item.ToString() : null;
    }

    public static void ParseString(Dictionary<string, object> dictionary, string stName, ref string fieldString, ref StringBuilder stringBuilder)
    {
        // A missing key gives string.Empty while a present JSON null gives null, so the two cases
        // stay distinguishable.
        if( dictionary.ContainsKey(stName ) )
        {
            ParseString_Core(dictionary[ stName ], stName, ref fieldString, ref stringBuilder);
        }
        else { fieldString = string.Empty; }
    }

    public static void ParseStringArray(Dictionary<string, object> dictionary, string stName, ref string[] fieldStringArray, ref StringBuilder stringBuilder)
    {
        if ( dictionary.ContainsKey(stName) )
        {
            List<object> list = (List<object>)dictionary[stName];

            fieldStringArray = new string[list.Count];

            int index = 0;
            foreach (object item in list)
            {
                ParseString_Core(list[index], stName + "[" + index + "]", ref fieldStringArray[ index ], ref stringBuilder);
                ++ index;
            }
        }
        else  { fieldStringArray = null; }
    }

    /// <summary>日時.</summary>
    private static void ParseDateTime_Core(object item, string stName, ref DateTime fieldDateTime, ref StringBuilder stringBuilder)
    {
        // Exception発生しないようにエラーはスルー.
        if(false == DateTime.TryParse(item.ToString(), out fieldDateTime))
        {
            // On failure fieldDateTime is DateTime.MinValue; the text is read with the current
            // culture's date rules.
            stringBuilder.AppendLine("convert error " + stName);
        }
    }
}
