/*
 * Adjust SDK environment choice: Sandbox is 0 and Production is 1.
 */
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Sandbox,
        Production
    }
}
