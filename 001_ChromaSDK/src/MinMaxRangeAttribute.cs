/*
 * Carries a min and max pair, fixed at construction, for whatever code reads the attribute.
 */
using UnityEngine;
using System;

public class MinMaxRangeAttribute : Attribute
{
	public MinMaxRangeAttribute(float min, float max)
	{
		Min = min;
		Max = max;
	}

	public float Min { get; private set; }
	public float Max { get; private set; }
}
