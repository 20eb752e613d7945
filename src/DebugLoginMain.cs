/*
 * An empty singleton MonoBehaviour built on SingletonBase, with no members of its own.
 */
using UnityEngine;
using DebugMenu;

public class DebugLoginMain : SingletonBase<DebugLoginMain>
{
}
