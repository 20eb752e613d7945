/*
 * Appends debug text to files. Every public method carries Conditional("DEBUG_LOG_RECORD"), so
 * calls to them are removed at compile time unless that symbol is defined. Record writes a
 * timestamped line, plus an optional stack trace, to the static filepath. RecordPath builds a file
 * under Application.persistentDataPath through getFullFilename and appends or overwrites, with an
 * optional encoding. Both swallow every exception, so a failed write loses the text without
 * telling the caller.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

//---------------------------------------------
//
// ログを保存するクラス
//
//---------------------------------------------
public class LogRecord
{
    // ======================================================
    // 静的メンバ
    // ======================================================
    private static string filepath;

    // ======================================================
    // static 関数
    // ======================================================

    static LogRecord()
    {
    }

    /// <summary>
    /// 記録する
    /// </summary>
    [Conditional("DEBUG_LOG_RECORD")]
    public static void Record(string str, string stackTrace = "")
    {
        try
        {
            // Four fractional-second digits give a prefix like "[14:03:07:1234]", and the message
            // follows with no space.
            var date = string.Format("[{0}]", DateTime.Now.ToString("HH:mm:ss:ffff"));

            var sb = new StringBuilder(date + str);
            sb.AppendLine();

            // A non-empty stack trace is followed by a blank line that separates it from the next
            // entry.
            if (stackTrace != string.Empty)
            {
                sb.AppendLine(stackTrace);
                sb.AppendLine();
            }

            File.AppendAllText(filepath, sb.ToString());
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 指定したパスにログを記録する
    /// </summary>
    /// <param name="path">記録されるファイルが置かれるパス</param>
    /// <param name="filename">ファイル名</param>
    /// <param name="str">記録する文字列</param>
    /// <param name="isAppend">追加モード(false:上書き)</param>
    /// <param name="encoding">文字列のエンコーディング設定(UTF8:"UTF-8" , Shift-JIS:"Shift_JIS")</param>
    [Conditional("DEBUG_LOG_RECORD")]
    public static void RecordPath(string path, string filename, string str, bool isAppend = true, string encoding = "")
    {
        try
        {
            var full_filepath = getFullFilename(path, filename);
            var sb = new StringBuilder(str);
            sb.AppendLine();

            if (encoding != string.Empty)
            {
                // Names such as "UTF-8" or "Shift_JIS" go to Encoding.GetEncoding; an unknown name
                // throws, the catch swallows it, and nothing is written.
                var enc = System.Text.Encoding.GetEncoding(encoding);
                if (isAppend)
                {
                    File.AppendAllText(full_filepath, sb.ToString(), enc);
                }
                else
                {
                    File.WriteAllText(full_filepath, sb.ToString(), enc);
                }
            }
            else
            {
                // With no encoding name, the File methods use their default UTF-8.
                if (isAppend)
                {
                    File.AppendAllText(full_filepath, sb.ToString());
                }
                else
                {
                    File.WriteAllText(full_filepath, sb.ToString());
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private static string getFullFilename(string path, string filename)
    {
        // For path "logs" and filename "a.txt" the result is persistentDataPath + "/logs/a.txt"; a
        // missing folder is created first.
        var dir_path = Application.persistentDataPath + "/" + path;

        // フォルダがなかったら作る
        if (Directory.Exists(dir_path) == false)
        {
            Directory.CreateDirectory(dir_path);
        }

        var full_filepath = dir_path + "/" + filename;

        // ファイルが作られていなかったら空文字で作る
        if (File.Exists(full_filepath) == false)
        {
            File.WriteAllText(full_filepath, string.Empty);
        }

        return full_filepath;
    }

}
