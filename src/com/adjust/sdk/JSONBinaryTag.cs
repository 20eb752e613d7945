/*
 * JSON tags numbered from Array (1) to FloatValue (7), so 0 has no name.
 */
using System;
using UnityEngine;

namespace com.adjust.sdk
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class,
        Value,
        IntValue,
        DoubleValue,
        BoolValue,
        FloatValue
    }
}
