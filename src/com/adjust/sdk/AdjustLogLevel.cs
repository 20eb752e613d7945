/*
 * Adjust SDK log levels run from Verbose (1) to Suppress (7), so 0 has no name.
 */
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustLogLevel
    {
        Verbose = 1,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        Suppress
    }
}
