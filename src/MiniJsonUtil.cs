/*
 * Helpers that read JSON files into objects through MiniJSON, and that pretty-print JSON text.
 * Both parse methods read the file with TextUtil.ReadText, which yields an empty string on any
 * read error, so a missing file gives an empty result rather than an exception.
 */
using System.Text;
using MiniJSON;

/// <summary>
/// MiniJsonのヘルパー.
/// </summary>
public static class MiniJsonUtil
{
    /// <summary>
    /// Jsonのフォーマットに即したテキストファイルを解析してオブジェクトを作成します.
    /// </summary>
    /// <typeparam name="Type">作成したいオブジェクトの型.</typeparam>
    /// <param name="jsonPath">Jsonファイルのパス.</param>
    /// <param name="encoding">Jsonファイルのエンコード(未指定の場合はUTF-8)</param>
    public static Type ParseJson<Type>( string jsonPath, Encoding encoding = null) where Type : new()
    {
        if(encoding == null)
        {
            encoding = new UTF8Encoding(true);
        }

        string text = TextUtil.ReadText(jsonPath, encoding);
        if ( text.IsNullOrEmpty() )
        {
            // Returns default(Type), which is null for class types, when the file is missing or
            // empty.
            return default(Type);
        }

        object dic = global::MiniJSON.Json.Deserialize(text);

        // A new instance is created and filled in place from the parsed dictionary.
        Type result = new Type();
        global::MiniJSON.Json.ToObject(result, dic);

        return result;
    }

    /// <summary>
    /// Jsonのフォーマットに即したテキストファイルを解析してオブジェクトを作成します.
    /// </summary>
    /// <typeparam name="Type">作成したいオブジェクトの型.</typeparam>
    /// <param name="jsonPath">Jsonファイルのパス.</param>
    /// <param name="encoding">Jsonファイルのエンコード(未指定の場合はUTF-8)</param>
    public static Type[] ParseJsonArray<Type>( string jsonPath, Encoding encoding = null )
    {
        if(encoding == null)
        {
            encoding = new UTF8Encoding(true);
        }

        string text = TextUtil.ReadText(jsonPath, encoding);
        if (text.IsNullOrEmpty())
        {
            return null;
        }

        object list = global::MiniJSON.Json.Deserialize(text);

        Type[] result = global::MiniJSON.Json.ToObjectArray<Type[]>(list);

        return result;
    }

    /// <summary>
    /// JSON文字列に改行とインデントを加え、読みやすくなるようにフォーマットする.
    /// </summary>
    public static string FormatJson(string original)
    {
        const string NEWLINE = "\r\n";

        var sb = new StringBuilder();
        int nest = 0;
        bool insideQuote = false;
        for (int i = 0, imax = original.Length; i < imax; ++i)
        {
            var c = original[i];
            switch (c)
            {
            case '[':
            case '{':
                sb.Append(c + NEWLINE + NestString(++nest));
                break;
            case ',':
                sb.Append(c + NEWLINE + NestString(nest));
                break;
            case ']':
            case '}':
                sb.Append(NEWLINE + NestString(--nest) + c);
                break;
            case '\"':
                insideQuote = !insideQuote;
                sb.Append(c);
                break;
            case ':':
                sb.Append(c + (insideQuote ? string.Empty : " "));
                break;
            default:
                sb.Append(c);
                break;
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// 階層の深さの分だけ文字列を連結する.
    /// </summary>
    private static string NestString(int nest)
    {
        var str = string.Empty;
        for (int i = 0; i < nest; ++i)
        {
            str += "  ";
        }
        return str;
    }
}
