/*
 * Holds copies of two Unity application paths, read once when the class is first used.
 */
using UnityEngine;

public static class CachedProperty
{
    public static readonly string persistentDataPath = Application.persistentDataPath; // クラス読み込み後設定した値は固定なので緩和措置
    public static readonly string dataPath = Application.dataPath; // クラス読み込み後設定した値は固定なので緩和措置
}
