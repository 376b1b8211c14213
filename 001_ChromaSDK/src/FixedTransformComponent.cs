/*
 * Each LateUpdate, after Update and animation have moved the object, restores the chosen axes of
 * its world rotation and local scale to the values captured in Start.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class FixedTransformComponent : MonoBehaviour
{
	[Header("Rotation")]
	[SerializeField, Tooltip("Fixed the X-Axis rotation relative to the parent")]
	private bool m_fixedXRotation;
	[SerializeField, Tooltip("Fixed the Y-Axis rotation relative to the parent")]
	private bool m_fixedYRotation;
	[SerializeField, Tooltip("Fixed the Z-Axis rotation relative to the parent")]
	private bool m_fixedZRotation;

	[Header("Scale")]
	[SerializeField]
	private bool m_fixedXScale;
	[SerializeField]
	private bool m_fixedYScale;
	[SerializeField]
	private bool m_fixedZScale;

	private Quaternion m_savedRotation;
	private Vector3 m_savedScale;

	private bool lockedRotation
	{
		get
		{
			return m_fixedXRotation && m_fixedYRotation && m_fixedZRotation;
		}
	}

	private bool lockedScale
	{
		get
		{
			return m_fixedXScale && m_fixedYScale && m_fixedZScale;
		}
	}

	private void Start()
	{
		m_savedRotation = this.transform.rotation;
		m_savedScale = this.transform.localScale;
	}

	private void LateUpdate()
	{
		// With all three axes fixed, the saved quaternion is restored directly, which avoids the
		// Euler round trip below.
		if (this.lockedRotation)
		{
			this.transform.rotation = m_savedRotation;
		}
		else
		{
			// Example: with saved Euler (0, 0, 45), current (10, 30, 90) and only Z fixed, the
			// result is Quaternion.Euler(10, 30, 45).
			Vector3 euler = this.transform.rotation.eulerAngles;
			Vector3 savedEuler = m_savedRotation.eulerAngles;

			if (m_fixedXRotation)
			{
				euler.x = savedEuler.x;
			}

			if (m_fixedYRotation)
			{
				euler.y = savedEuler.y;
			}

			if (m_fixedZRotation)
			{
				euler.z = savedEuler.z;
			}

			this.transform.rotation = Quaternion.Euler(euler);
		}

		// Scale is held in localScale, so a parent's scale still applies on top of it.
		if (this.lockedScale)
		{
			this.transform.localScale = m_savedScale;
		}
		else
		{
			Vector3 scale = this.transform.localScale;

			if (m_fixedXScale)
			{
				scale.x = m_savedScale.x;
			}

			if (m_fixedYScale)
			{
				scale.y = m_savedScale.y;
			}

			if (m_fixedZScale)
			{
				scale.z = m_savedScale.z;
			}

			this.transform.localScale = scale;
		}
	}
}
