/*
 * Serializable enums naming Chroma devices in a 1D group and a 2D group, plus a selector between
 * the two groups.
 */
using System;

namespace ChromaSDK
{
    [Serializable]
    public enum ChromaDevice1DEnum
    {
        ChromaLink,
        Headset,
        Mousepad
    }

    [Serializable]
    public enum ChromaDevice2DEnum
    {
        Keyboard,
        Keypad,
        Mouse
    }

    [Serializable]
    public enum ChromaDeviceTypeEnum
    {
        Type_1D,
        Type_2D
    }
}
