/*
 * Serializable pair of float bounds; nothing here enforces min below max.
 */
using System;
using UnityEngine;

[Serializable]
public struct RangedFloat
{
    public float minValue;
    public float maxValue;
}
