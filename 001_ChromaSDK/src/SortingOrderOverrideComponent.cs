/*
 * At Start, and in the editor too because of ExecuteInEditMode, assigns the configured sorting
 * layer name and order to this object's renderer and, optionally, to its children's renderers.
 */
using UnityEngine;

/// <summary>
/// Use this component to override the sorting layer of a renderer explicitly.
/// </summary>
[ExecuteInEditMode]
public sealed class SortingOrderOverrideComponent : MonoBehaviour
{
	[SerializeField, SortingLayerNameAttribute]
	private string m_sortingLayerName;
	[SerializeField]
	private int m_layerOrder;
	[SerializeField]
	private bool m_applyToChildren;

	private void Start()
	{
		if (GetComponent<Renderer>() != null)
		{
			this.apply(GetComponent<Renderer>());
		}

		if (m_applyToChildren)
		{
			// GetComponentsInChildren also returns this object's own renderer and skips inactive
			// children, so the own renderer receives the same values twice.
			foreach (var renderer in GetComponentsInChildren<Renderer>())
			{
				this.apply(renderer);
			}
		}
	}

	private void apply(Renderer renderer)
	{
		renderer.sortingLayerName = m_sortingLayerName;
		renderer.sortingOrder = m_layerOrder;
	}
}
