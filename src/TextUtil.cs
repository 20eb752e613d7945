/*
 * File text helpers that catch every exception and report failure through the return value. Writes
 * and appends return false, and reads return an empty string or an empty array. A write replaces
 * the file and an append adds to its end; both create the file if it does not exist.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// テキスト関連のユーティリティ.
/// </summary>
public static class TextUtil
{
    /// <summary>
    /// 指定されたパスにテキストを書き込みます.
    /// </summary>
    /// <param name="path">テキストを書き込むパス.</param>
    /// <param name="text">書き込むテキスト.</param>
    public static bool WriteText(string path, string text)
    {
        // Encoding.UTF8 makes StreamWriter put a byte order mark at the start of the file.
        return TextUtil.WriteText(path, text, Encoding.UTF8);
    }

    /// <summary>
    /// 指定されたパスにテキストを書き込みます.
    /// </summary>
    /// <param name="path">テキストを書き込むパス.</param>
    /// <param name="text">書き込むテキスト.</param>
    /// <param name="encoding">エンコード.</param>
    public static bool WriteText(string path, string text, Encoding encoding)
    {
        try
        {
            using(StreamWriter sw = new StreamWriter(path, false, encoding) ) {
                sw.Write(text);
            }
        }
        catch
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 指定されたパスにテキストを追記します.
    /// </summary>
    /// <param name="path">テキストを追記するパス.</param>
    /// <param name="text">追記するテキスト.</param>
    /// <param name="encoding">エンコード.</param>
    public static bool AppendText(string path, string text, Encoding encoding)
    {
        try
        {
            using( StreamWriter sw = new StreamWriter(path, true, encoding) ) {
                sw.Write(text);
            }
        }
        catch
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 指定されたパスからテキストを読み込みます.
    /// </summary>
    /// <param name="path">テキストを読み込むパス.</param>
    /// <param name="encoding">エンコード.</param>
    public static string ReadText(string path, Encoding encoding)
    {
        string text = string.Empty;
        try
        {
            using( StreamReader sr = new StreamReader(path, encoding) ) {
                text = sr.ReadToEnd();
            }
        }
        catch
        {
            text = string.Empty;
        }

        return text;
    }

    /// <summary>
    /// 指定されたパスから行ごとにテキストを読み込みます.
    /// </summary>
    /// <param name="path">テキストを読み込むパス.</param>
    /// <param name="encoding">エンコード.</param>
    public static string[] ReadLines(string path, Encoding encoding)
    {
        var list = new List<string>();
        try
        {
            using( StreamReader sr = new StreamReader(path, encoding) ) {
                // Peek returns -1 at the end of the file, and the loop also stops at a NUL
                // character, so no lines after one are read.
                while( sr.Peek() > 0) {
                    list.Add(sr.ReadLine());
                }
            }
        }
        catch
        {
            // Lines read before an error are dropped, so the caller gets all of the lines or none.
            list.Clear();
        }

        return list.ToArray();
    }
}
