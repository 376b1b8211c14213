// Stand-in for UnityEngine.RectTransform and RectTransformUtility (Unity engine): rect size =
// parentRect.size * (anchorMax - anchorMin) + sizeDelta; rect = (-pivot * size, size) in local space;
// localPosition.xy = parentRect.min + parentRect.size * (anchorMin + (anchorMax - anchorMin) * pivot) +
// anchoredPosition. The parent rect is the parent RectTransform's rect (zero without one). localPosition
// is kept by Transform: anchoredPosition is read from it and written into it; changing anchors, pivot or
// sizeDelta keeps the anchoredPosition of this rect and of every rect below it, as the engine does, and
// so does SetParent(p, false) (Instantiate with a parent).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_SizeDelta = new Vector2(100f, 100f);
		Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		Rect parentRect { get { return RectOf(parent); } }
		static Rect RectOf(Transform t) { var p = t as RectTransform; return p != null ? p.rect : new Rect(); }

		Vector2 AnchorReference() { return AnchorReference(parentRect); }

		Vector2 AnchorReference(Rect pr)
		{
			Vector2 a = m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot);
			return pr.min + Vector2.Scale(pr.size, a);
		}

		public Rect rect
		{
			get
			{
				Vector2 size = Vector2.Scale(parentRect.size, m_AnchorMax - m_AnchorMin) + m_SizeDelta;
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}

		public Vector2 anchoredPosition
		{
			get { Vector3 lp = localPosition; return new Vector2(lp.x, lp.y) - AnchorReference(); }
			set
			{
				Vector2 r = AnchorReference();
				localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z);
			}
		}

		public Vector2 anchorMin { get { return m_AnchorMin; } set { if (m_AnchorMin != value) Keeping(() => m_AnchorMin = value); } }
		public Vector2 anchorMax { get { return m_AnchorMax; } set { if (m_AnchorMax != value) Keeping(() => m_AnchorMax = value); } }
		public Vector2 pivot { get { return m_Pivot; } set { if (m_Pivot != value) Keeping(() => m_Pivot = value); } }
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { if (m_SizeDelta != value) Keeping(() => m_SizeDelta = value); } }

		// Applies a change of this rect's geometry keeping the anchoredPosition of it and of the rects below.
		void Keeping(System.Action change)
		{
			var kept = new List<KeyValuePair<RectTransform, Vector2>>();
			Collect(this, kept);
			change();
			foreach (var k in kept)
				k.Key.anchoredPosition = k.Value;
		}

		static void Collect(Transform t, List<KeyValuePair<RectTransform, Vector2>> into)
		{
			var rt = t as RectTransform;
			if (rt != null)
				into.Add(new KeyValuePair<RectTransform, Vector2>(rt, rt.anchoredPosition));
			for (int i = 0; i < t.childCount; i++)
				Collect(t.GetChild(i), into);
		}

		// SetParent(p, false) keeps the anchoredPosition (not the localPosition) under the new parent's rect.
		internal override void ParentChangedKeepingLocal(Transform oldParent)
		{
			Vector3 lp = localPosition;
			anchoredPosition = new Vector2(lp.x, lp.y) - AnchorReference(RectOf(oldParent));
		}

		/// <summary>World corners clockwise from the bottom left: BL, TL, TR, BR.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
		}
	}

	/// <summary>Screen points: with a null camera (overlay canvas) a world point is its screen point; with a
	/// camera, the camera's own WorldToScreenPoint/ScreenToWorldPoint.</summary>
	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
			if (cam != null)
				world = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z));
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}
	}
}
