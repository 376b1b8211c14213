// Stand-in for UnityEngine.UI.Selectable, Navigation, AnimationTriggers, Button, Toggle, Slider, Scrollbar,
// Dropdown and InputField (Unity UI). Rules:
// - Navigation: Explicit uses selectOnUp/Down/Left/Right; Horizontal/Vertical/Automatic search, on their
//   axes, the enabled, interactable selectables whose mode is not None: from the point where the
//   direction leaves this rect, the candidate whose rect centre lies ahead (dot > 0) with the highest
//   dot / squared distance wins (near and in line beats far or off to the side); None finds nothing.
// - OnMove selects the neighbour found for the direction; a press (OnPointerDown) selects an
//   interactable selectable whose navigation is not None; turning interactable off drops the selection.
// - Button: click or submit invokes onClick. Toggle: click or submit flips isOn. Both only when active
//   and interactable. isOn/value setters raise onValueChanged when the value changes.
// - Slider: value clamped to minValue..maxValue (rounded when wholeNumbers); Left/Right moves change it
//   by one step (1 with wholeNumbers, else a tenth of the range); Up/Down navigate.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct Navigation
	{
		[Flags]
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

		public Mode mode { get; set; }
		public Selectable selectOnUp { get; set; }
		public Selectable selectOnDown { get; set; }
		public Selectable selectOnLeft { get; set; }
		public Selectable selectOnRight { get; set; }

		public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
	}

	[Serializable]
	public class AnimationTriggers
	{
		public string normalTrigger { get; set; } = "Normal";
		public string highlightedTrigger { get; set; } = "Highlighted";
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, ISelectHandler, IDeselectHandler
	{
		static readonly List<Selectable> s_Enabled = new List<Selectable>();
		static Selectable() { EngineLoop.WorldReset += () => s_Enabled.Clear(); }

		[SerializeField] Navigation m_Navigation = Navigation.defaultNavigation;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] AnimationTriggers m_AnimationTriggers = new AnimationTriggers();

		public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }
		public AnimationTriggers animationTriggers { get { return m_AnimationTriggers; } set { m_AnimationTriggers = value; } }
		public Animator animator { get { return GetComponent<Animator>(); } }

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				m_Interactable = value;
				var es = EventSystem.current;
				if (!value && es != null && es.currentSelectedGameObject == gameObject)
					es.SetSelectedGameObject(null);
			}
		}

		public virtual bool IsInteractable() { return m_Interactable; }

		protected override void OnEnable() { base.OnEnable(); s_Enabled.Add(this); }
		protected override void OnDisable() { s_Enabled.Remove(this); base.OnDisable(); }

		public virtual void Select()
		{
			var es = EventSystem.current;
			if (es != null && !es.alreadySelecting)
				es.SetSelectedGameObject(gameObject);
		}

		public virtual Selectable FindSelectableOnUp() { return Find(Navigation.Mode.Vertical, m_Navigation.selectOnUp, Vector3.up); }
		public virtual Selectable FindSelectableOnDown() { return Find(Navigation.Mode.Vertical, m_Navigation.selectOnDown, Vector3.down); }
		public virtual Selectable FindSelectableOnLeft() { return Find(Navigation.Mode.Horizontal, m_Navigation.selectOnLeft, Vector3.left); }
		public virtual Selectable FindSelectableOnRight() { return Find(Navigation.Mode.Horizontal, m_Navigation.selectOnRight, Vector3.right); }

		Selectable Find(Navigation.Mode axis, Selectable explicitTarget, Vector3 localDir)
		{
			if (m_Navigation.mode == Navigation.Mode.Explicit)
				return explicitTarget;
			if ((m_Navigation.mode & axis) == 0)
				return null;
			return FindSelectable(transform.rotation * localDir);
		}

		public Selectable FindSelectable(Vector3 dir)
		{
			dir = dir.normalized;
			Vector3 from = transform.position;
			var rt = transform as RectTransform;
			if (rt != null)
			{
				// The point where dir leaves this rect (from its centre, in local space).
				Rect r = rt.rect;
				Vector3 d = Quaternion.Inverse(transform.rotation) * dir;
				float k = Mathf.Max(Mathf.Abs(d.x) * 2f / Mathf.Max(r.width, 1e-5f), Mathf.Abs(d.y) * 2f / Mathf.Max(r.height, 1e-5f));
				from = rt.TransformPoint((Vector3)r.center + (k > 0f ? d / k : Vector3.zero));
			}
			Selectable best = null;
			float bestScore = float.NegativeInfinity;
			foreach (Selectable s in s_Enabled)
			{
				if (s == this || s == null || !s.IsInteractable() || s.m_Navigation.mode == Navigation.Mode.None)
					continue;
				var srt = s.transform as RectTransform;
				Vector3 v = (srt != null ? srt.TransformPoint((Vector3)srt.rect.center) : s.transform.position) - from;
				float dot = Vector3.Dot(dir, v);
				if (dot <= 0f)
					continue;
				float score = dot / v.sqrMagnitude;
				if (score > bestScore)
				{
					bestScore = score;
					best = s;
				}
			}
			return best;
		}

		public virtual void OnMove(AxisEventData eventData)
		{
			Selectable next = null;
			switch (eventData.moveDir)
			{
				case MoveDirection.Up: next = FindSelectableOnUp(); break;
				case MoveDirection.Down: next = FindSelectableOnDown(); break;
				case MoveDirection.Left: next = FindSelectableOnLeft(); break;
				case MoveDirection.Right: next = FindSelectableOnRight(); break;
			}
			if (next != null && next.IsActive())
			{
				eventData.Use();
				next.Select();
			}
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			var es = EventSystem.current;
			if (IsInteractable() && m_Navigation.mode != Navigation.Mode.None && es != null)
				es.SetSelectedGameObject(gameObject, eventData);
		}

		// Selection targets: the selection's look would change here; nothing is drawn.
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		void Press()
		{
			if (IsActive() && IsInteractable())
				m_OnClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;
		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}

		void Flip()
		{
			if (IsActive() && IsInteractable())
				isOn = !isOn;
		}

		public virtual void OnPointerClick(PointerEventData eventData) { Flip(); }
		public virtual void OnSubmit(BaseEventData eventData) { Flip(); }
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] float m_Value;
		public SliderEvent onValueChanged = new SliderEvent();

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value); } }
		public float value { get { return m_Value; } set { Set(value); } }

		void Set(float v)
		{
			v = Mathf.Clamp(v, m_MinValue, m_MaxValue);
			if (m_WholeNumbers)
				v = Mathf.Round(v);
			if (v == m_Value)
				return;
			m_Value = v;
			onValueChanged.Invoke(v);
		}

		public override void OnMove(AxisEventData eventData)
		{
			bool left = eventData.moveDir == MoveDirection.Left;
			if ((left || eventData.moveDir == MoveDirection.Right) && IsActive() && IsInteractable())
			{
				float step = m_WholeNumbers ? 1f : (m_MaxValue - m_MinValue) * 0.1f;
				Set(m_Value + (left ? -step : step));
				eventData.Use();
				return;
			}
			base.OnMove(eventData);
		}
	}

	public class Scrollbar : Selectable
	{
		[SerializeField] float m_Value;
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	}

	public class Dropdown : Selectable
	{
		[SerializeField] int m_Value;
		public int value { get { return m_Value; } set { m_Value = value; } }
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}
