// Stand-in for UnityEngine.UI.ScrollRect (Unity UI). Rules: content's rect is measured in the viewport's
// space (viewport = this rect when unset). normalizedPosition per axis = (view.min - content.min) /
// (content.size - view.size): 0 shows the bottom/left end, 1 the top/right end; content no larger than
// the view reads 1 when it starts below/left of the view's start, else 0. Setting it moves the content.
// In LateUpdate a velocity (units per unscaled second) moves the content and decays by decelerationRate
// per second (inertia), stopping below 1; the content is held inside the view (clamped movement).
// onValueChanged(normalizedPosition) is raised in LateUpdate when the content moved or changed size since
// the last LateUpdate (the first one only records it); the vertical scrollbar's value follows.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] Scrollbar m_VerticalScrollbar;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
		public bool horizontal = true;
		public bool vertical = true;
		public bool inertia = true;
		public float decelerationRate = 0.135f;
		[NonSerialized] Vector2 m_Velocity;
		[NonSerialized] Rect m_PrevContent;
		[NonSerialized] bool m_HasPrev;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
		public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

		RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

		// Content rect in viewport space.
		Rect ContentInView()
		{
			var c = new Vector3[4];
			m_Content.GetWorldCorners(c);
			Vector3 a = viewRect.InverseTransformPoint(c[0]), b = viewRect.InverseTransformPoint(c[2]);
			float x = Mathf.Min(a.x, b.x), y = Mathf.Min(a.y, b.y);
			return new Rect(x, y, Mathf.Max(a.x, b.x) - x, Mathf.Max(a.y, b.y) - y);
		}

		public float GetNormalizedPosition(int axis)
		{
			if (m_Content == null)
				return 0f;
			Rect v = viewRect.rect, c = ContentInView();
			float hidden = c.size[axis] - v.size[axis];
			if (hidden <= 0f)
				return v.min[axis] > c.min[axis] ? 1f : 0f;
			return (v.min[axis] - c.min[axis]) / hidden;
		}

		public void SetNormalizedPosition(float value, int axis)
		{
			if (m_Content == null)
				return;
			Rect v = viewRect.rect, c = ContentInView();
			float hidden = c.size[axis] - v.size[axis];
			float delta = v.min[axis] - value * hidden - c.min[axis];
			Vector2 p = m_Content.anchoredPosition;
			p[axis] += delta;
			m_Content.anchoredPosition = p;
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(GetNormalizedPosition(0), GetNormalizedPosition(1)); }
			set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
		}

		public float horizontalNormalizedPosition { get { return GetNormalizedPosition(0); } set { SetNormalizedPosition(value, 0); } }
		public float verticalNormalizedPosition { get { return GetNormalizedPosition(1); } set { SetNormalizedPosition(value, 1); } }

		protected virtual void LateUpdate()
		{
			if (m_Content == null)
				return;
			float dt = Time.unscaledDeltaTime;
			if (m_Velocity != Vector2.zero)
			{
				Vector2 p = m_Content.anchoredPosition;
				for (int axis = 0; axis < 2; axis++)
				{
					if (!(axis == 0 ? horizontal : vertical))
					{
						m_Velocity[axis] = 0f;
						continue;
					}
					p[axis] += m_Velocity[axis] * dt;
					m_Velocity[axis] = inertia ? m_Velocity[axis] * Mathf.Pow(decelerationRate, dt) : 0f;
					if (Mathf.Abs(m_Velocity[axis]) < 1f)
						m_Velocity[axis] = 0f;
				}
				m_Content.anchoredPosition = p;
				Clamp();
			}
			Rect now = ContentInView();
			bool first = !m_HasPrev;
			m_HasPrev = true;
			if (now != m_PrevContent)
			{
				m_PrevContent = now;
				if (first)
					return;
				if (m_VerticalScrollbar != null)
					m_VerticalScrollbar.value = GetNormalizedPosition(1);
				m_OnValueChanged.Invoke(normalizedPosition);
			}
		}

		// Holds the content inside the view: a larger content leaves no gap at either end; a smaller one sits
		// at the top (y) or left (x).
		void Clamp()
		{
			Rect v = viewRect.rect, c = ContentInView();
			Vector2 p = m_Content.anchoredPosition;
			for (int axis = 0; axis < 2; axis++)
			{
				if (c.size[axis] <= v.size[axis])
					p[axis] += axis == 1 ? v.max.y - c.max.y : v.min.x - c.min.x;
				else if (c.min[axis] > v.min[axis])
					p[axis] += v.min[axis] - c.min[axis];
				else if (c.max[axis] < v.max[axis])
					p[axis] += v.max[axis] - c.max[axis];
			}
			m_Content.anchoredPosition = p;
		}
	}
}
