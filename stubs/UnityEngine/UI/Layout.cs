// Stand-in for UnityEngine.UI layout: LayoutGroup, HorizontalOrVerticalLayoutGroup, Horizontal/Vertical-
// LayoutGroup, GridLayoutGroup, LayoutElement and LayoutRebuilder (Unity UI). Every enabled group on an
// active object is laid out at the end of each frame (parents before children), and at once by
// LayoutRebuilder.ForceRebuildLayoutImmediate for the groups under a rect; a pass is
// CalculateLayoutInputHorizontal (collects the active child rects), SetLayoutHorizontal,
// CalculateLayoutInputVertical, SetLayoutVertical. Rules:
// - Offsets are measured from the left (x) and the top (y) inside the padding; the block of children is
//   placed in the free space by childAlignment (left/centre/right, upper/middle/lower).
// - Grid: cells of cellSize with spacing, filled from startCorner along startAxis; the number of columns
//   (or rows) is the constraint's count, or as many as fit (Flexible).
// - Horizontal/Vertical: children in sibling order along the axis, separated by spacing; each keeps its
//   own size, grown to its LayoutElement's min size; free space along the axis goes to the children
//   with a LayoutElement flexible size > 0, in proportion to it.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
		public float minWidth { get; set; } = -1f;
		public float minHeight { get; set; } = -1f;
		public float flexibleWidth { get; set; } = -1f;
		public float flexibleHeight { get; set; } = -1f;
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		static readonly List<LayoutGroup> s_Enabled = new List<LayoutGroup>();

		static LayoutGroup()
		{
			EngineLoop.WorldReset += () => s_Enabled.Clear();
			EngineLoop.EndOfFrame += () =>
			{
				var groups = s_Enabled.FindAll(g => g != null && g.isActiveAndEnabled);
				groups.Sort((a, b) => Depth(a.transform).CompareTo(Depth(b.transform)));
				foreach (var g in groups)
					g.Rebuild();
			};
		}

		static int Depth(Transform t) { int d = 0; for (; t != null; t = t.parent) d++; return d; }

		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		[SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
		[NonSerialized] protected DrivenRectTransformTracker m_Tracker;
		[NonSerialized] List<RectTransform> m_RectChildren = new List<RectTransform>();

		public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
		public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }
		protected RectTransform rectTransform { get { return transform as RectTransform; } }
		protected List<RectTransform> rectChildren { get { return m_RectChildren; } }

		protected override void OnEnable() { base.OnEnable(); s_Enabled.Add(this); }
		protected override void OnDisable() { s_Enabled.Remove(this); m_Tracker.Clear(); base.OnDisable(); }

		internal void Rebuild()
		{
			try
			{
				CalculateLayoutInputHorizontal();
				SetLayoutHorizontal();
				CalculateLayoutInputVertical();
				SetLayoutVertical();
			}
			catch (Exception e)
			{
				EngineLoop.ReportException(e);
			}
		}

		public virtual void CalculateLayoutInputHorizontal()
		{
			m_RectChildren.Clear();
			m_Tracker.Clear();
			for (int i = 0; i < transform.childCount; i++)
			{
				var rt = transform.GetChild(i) as RectTransform;
				if (rt != null && rt.gameObject.activeInHierarchy)
					m_RectChildren.Add(rt);
			}
		}

		public abstract void CalculateLayoutInputVertical();
		public abstract void SetLayoutHorizontal();
		public abstract void SetLayoutVertical();

		/// <summary>Where a block of the given size starts on the axis (from the left or top edge).</summary>
		protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
		{
			float required = requiredSpaceWithoutPadding + (axis == 0 ? m_Padding.horizontal : m_Padding.vertical);
			float surplus = rectTransform.rect.size[axis] - required;
			float alignment = (axis == 0 ? (int)m_ChildAlignment % 3 : (int)m_ChildAlignment / 3) * 0.5f;
			return (axis == 0 ? m_Padding.left : m_Padding.top) + surplus * alignment;
		}

		/// <summary>Places the child at pos from the left (axis 0) or top (axis 1) edge with the given size.</summary>
		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
		{
			if (rect == null)
				return;
			m_Tracker.Add(this, rect, DrivenTransformProperties.Anchors | DrivenTransformProperties.AnchoredPosition | DrivenTransformProperties.SizeDelta);
			float edge = axis == 0 ? 0f : 1f;
			Vector2 min = rect.anchorMin, max = rect.anchorMax;
			min[axis] = edge;
			max[axis] = edge;
			rect.anchorMin = min;
			rect.anchorMax = max;
			Vector2 sd = rect.sizeDelta;
			sd[axis] = size;
			rect.sizeDelta = sd;
			Vector2 ap = rect.anchoredPosition;
			ap[axis] = axis == 0 ? pos + size * rect.pivot.x : -pos - size * (1f - rect.pivot.y);
			rect.anchoredPosition = ap;
		}

		/// <summary>Asks for a layout pass; every enabled group gets one at the end of each frame.</summary>
		protected void SetDirty() { }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;
		public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }

		public override void CalculateLayoutInputVertical() { }

		protected void SetChildrenAlongAxis(int axis, bool isVertical)
		{
			var kids = rectChildren;
			var sizes = new float[kids.Count];
			var flex = new float[kids.Count];
			float total = 0f, flexTotal = 0f;
			for (int i = 0; i < kids.Count; i++)
			{
				var le = kids[i].GetComponent<LayoutElement>();
				sizes[i] = kids[i].rect.size[axis];
				if (le != null && le.isActiveAndEnabled)
				{
					sizes[i] = Mathf.Max(sizes[i], axis == 0 ? le.minWidth : le.minHeight);
					flex[i] = Mathf.Max(0f, axis == 0 ? le.flexibleWidth : le.flexibleHeight);
				}
				total += sizes[i];
				flexTotal += flex[i];
			}
			if (axis != (isVertical ? 1 : 0))
			{
				for (int i = 0; i < kids.Count; i++)
					SetChildAlongAxis(kids[i], axis, GetStartOffset(axis, sizes[i]), sizes[i]);
				return;
			}
			float required = total + m_Spacing * Mathf.Max(0, kids.Count - 1);
			float free = rectTransform.rect.size[axis] - (axis == 0 ? m_Padding.horizontal : m_Padding.vertical) - required;
			if (free > 0f && flexTotal > 0f)
			{
				for (int i = 0; i < kids.Count; i++)
					sizes[i] += free * flex[i] / flexTotal;
				required += free;
			}
			float pos = GetStartOffset(axis, required);
			for (int i = 0; i < kids.Count; i++)
			{
				SetChildAlongAxis(kids[i], axis, pos, sizes[i]);
				pos += sizes[i] + m_Spacing;
			}
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, false); }
		public override void SetLayoutVertical() { SetChildrenAlongAxis(1, false); }
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, true); }
		public override void SetLayoutVertical() { SetChildrenAlongAxis(1, true); }
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
		public enum Axis { Horizontal = 0, Vertical = 1 }
		public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

		[SerializeField] protected Corner m_StartCorner = Corner.UpperLeft;
		[SerializeField] protected Axis m_StartAxis = Axis.Horizontal;
		[SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
		[SerializeField] protected Vector2 m_Spacing = Vector2.zero;
		[SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
		[SerializeField] protected int m_ConstraintCount = 2;

		public Corner startCorner { get { return m_StartCorner; } set { m_StartCorner = value; } }
		public Axis startAxis { get { return m_StartAxis; } set { m_StartAxis = value; } }
		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
		public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
		public Constraint constraint { get { return m_Constraint; } set { m_Constraint = value; } }
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }

		/// <summary>The grid's own size needs (used by size fitters) are not computed: nothing here reads them.</summary>
		public override void CalculateLayoutInputVertical() { }

		public override void SetLayoutHorizontal() { SetCellsAlongAxis(0); }
		public override void SetLayoutVertical() { SetCellsAlongAxis(1); }

		void SetCellsAlongAxis(int axis)
		{
			var kids = rectChildren;
			if (axis == 0)
			{
				// Sizes only; both positions are set in the vertical pass.
				foreach (var rt in kids)
				{
					rt.anchorMin = Vector2.up;
					rt.anchorMax = Vector2.up;
					rt.sizeDelta = m_CellSize;
				}
				return;
			}
			Vector2 size = rectTransform.rect.size;
			int cols, rows;
			if (m_Constraint == Constraint.FixedColumnCount)
			{
				cols = m_ConstraintCount;
				rows = Mathf.CeilToInt(kids.Count / (float)cols - 0.001f);
			}
			else if (m_Constraint == Constraint.FixedRowCount)
			{
				rows = m_ConstraintCount;
				cols = Mathf.CeilToInt(kids.Count / (float)rows - 0.001f);
			}
			else
			{
				cols = Fit(size.x - m_Padding.horizontal, 0);
				rows = Fit(size.y - m_Padding.vertical, 1);
			}
			bool byRow = m_StartAxis == Axis.Horizontal;
			int perLine = Mathf.Max(1, byRow ? cols : rows);
			int lines = Mathf.CeilToInt(kids.Count / (float)perLine);
			int usedX = byRow ? Mathf.Clamp(cols, 1, kids.Count) : Mathf.Clamp(cols, 1, lines);
			int usedY = byRow ? Mathf.Clamp(rows, 1, lines) : Mathf.Clamp(rows, 1, kids.Count);
			float startX = GetStartOffset(0, usedX * m_CellSize.x + (usedX - 1) * m_Spacing.x);
			float startY = GetStartOffset(1, usedY * m_CellSize.y + (usedY - 1) * m_Spacing.y);
			for (int i = 0; i < kids.Count; i++)
			{
				int x = byRow ? i % perLine : i / perLine;
				int y = byRow ? i / perLine : i % perLine;
				if ((int)m_StartCorner % 2 == 1)
					x = usedX - 1 - x;
				if ((int)m_StartCorner / 2 == 1)
					y = usedY - 1 - y;
				SetChildAlongAxis(kids[i], 0, startX + (m_CellSize.x + m_Spacing.x) * x, m_CellSize.x);
				SetChildAlongAxis(kids[i], 1, startY + (m_CellSize.y + m_Spacing.y) * y, m_CellSize.y);
			}
		}

		// How many cells fit in the space on the axis (at least 1; any number when a step is not positive).
		int Fit(float space, int axis)
		{
			float step = m_CellSize[axis] + m_Spacing[axis];
			return step <= 0f ? int.MaxValue : Mathf.Max(1, Mathf.FloorToInt((space + m_Spacing[axis] + 0.001f) / step));
		}
	}

	public static class LayoutRebuilder
	{
		/// <summary>Lays out now every enabled layout group on the rect and below it, parents first.</summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
			foreach (var g in layoutRoot.GetComponentsInChildren<LayoutGroup>())
				if (g.isActiveAndEnabled)
					g.Rebuild();
		}
	}
}
