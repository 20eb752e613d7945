/*
 * Holds NGUI inline colour tags to put before label text.
 */
using UnityEngine;

public class NGUIFontColorTag
{
    public static string red = "[DC143C]";
    public static string green = "[32CD32]";
    public static string blue = "[1E90FF]";
}
