using UnityEngine;

/// <summary>Shows a string field as a choice of the project's sorting layer names in the inspector.</summary>
public class SortingLayerNameAttribute : PropertyAttribute
{
}
