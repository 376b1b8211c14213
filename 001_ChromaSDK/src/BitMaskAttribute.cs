using System;
using UnityEngine;

/// <summary>Shows an int or flags enum field as a bit mask of the given enum's values in the inspector.</summary>
public class BitMaskAttribute : PropertyAttribute
{
	public Type propType;

	public BitMaskAttribute(Type enumType)
	{
		propType = enumType;
	}
}
