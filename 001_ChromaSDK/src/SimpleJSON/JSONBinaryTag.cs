/*
 * Numbered tags for JSON node kinds, arrays, classes and typed values, starting at one.
 */
using System;

namespace SimpleJSON
{
    // Serializable data format strings
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7,

    }
}
