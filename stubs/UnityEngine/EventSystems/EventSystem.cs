// Stand-in for UnityEngine.EventSystems.EventSystem and UIBehaviour (Unity UI): the first enabled
// EventSystem is current; each frame (Update) it calls Process() on its input module (the first
// enabled BaseInputModule on its object). SetSelectedGameObject sends OnDeselect to the old and OnSelect
// to the new selection; selecting while a selection is being sent is refused with an error, as the
// engine does.
//
// Extra API (stand-in only, for the host, input modules and tests), acting on the selection:
//   bool Submit()                  OnSubmit to the selected object's ISubmitHandlers (Button.onClick, Toggle flip)
//   bool Cancel()                  OnCancel to the selected object's ICancelHandlers
//   bool Move(MoveDirection dir)   OnMove to the selected object (Selectable navigates to its neighbour)
//   void PointerEnter(GameObject)  pointer moves onto the object: OnPointerExit up the old object's parents and
//                                  OnPointerEnter up the new one's, below their common parent
//   void Click(GameObject)         pointer enters, presses and releases on the object: the press goes to the first
//                                  IPointerDownHandler upwards (a Selectable selects itself; a press outside the
//                                  selection clears it), then OnPointerClick to the first IPointerClickHandler
//                                  upwards when it is the pressed object (or nothing took the press)
// The bools say whether a handler received the event. Pointer events use the input module's
// m_PointerData[kMouseLeftId] when it is a PointerInputModule, with position = Input.mousePosition.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		static EventSystem() { EngineLoop.WorldReset += () => s_Systems.Clear(); }

		GameObject m_Selected;
		GameObject m_Hovered;
		bool m_Selecting;
		BaseInputModule m_Module;

		public static EventSystem current
		{
			get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
			set
			{
				if (s_Systems.Remove(value))
					s_Systems.Insert(0, value);
			}
		}

		public GameObject currentSelectedGameObject { get { return m_Selected; } }
		public bool alreadySelecting { get { return m_Selecting; } }

		public BaseInputModule currentInputModule
		{
			get
			{
				if (m_Module == null || !m_Module.isActiveAndEnabled)
				{
					m_Module = null;
					foreach (var m in GetComponents<BaseInputModule>())
						if (m.isActiveAndEnabled) { m_Module = m; break; }
				}
				return m_Module;
			}
		}

		protected override void OnEnable() { base.OnEnable(); s_Systems.Add(this); }
		protected override void OnDisable() { s_Systems.Remove(this); base.OnDisable(); }

		protected virtual void Update()
		{
			if (current != this)
				return;
			var module = currentInputModule;
			if (module != null)
				module.Process();
		}

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_Selecting)
			{
				Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
				return;
			}
			m_Selecting = true;
			try
			{
				if (selected == m_Selected)
					return;
				ExecuteEvents.Execute(m_Selected, pointer, ExecuteEvents.deselectHandler);
				m_Selected = selected;
				ExecuteEvents.Execute(m_Selected, pointer, ExecuteEvents.selectHandler);
			}
			finally
			{
				m_Selecting = false;
			}
		}

		public bool Submit() { return ExecuteEvents.Execute(m_Selected, new BaseEventData(this), ExecuteEvents.submitHandler); }
		public bool Cancel() { return ExecuteEvents.Execute(m_Selected, new BaseEventData(this), ExecuteEvents.cancelHandler); }

		public bool Move(MoveDirection dir)
		{
			var e = new AxisEventData(this) { moveDir = dir };
			e.moveVector = dir == MoveDirection.Left ? Vector2.left : dir == MoveDirection.Right ? Vector2.right
				: dir == MoveDirection.Up ? Vector2.up : dir == MoveDirection.Down ? Vector2.down : Vector2.zero;
			return ExecuteEvents.Execute(m_Selected, e, ExecuteEvents.moveHandler);
		}

		PointerEventData MouseData()
		{
			var pim = currentInputModule as PointerInputModule;
			var data = pim != null ? pim.MouseData() : new PointerEventData(this) { pointerId = PointerInputModule.kMouseLeftId };
			data.Reset();
			data.position = Input.mousePosition;
			return data;
		}

		public void PointerEnter(GameObject go)
		{
			var data = MouseData();
			Transform common = null;
			if (m_Hovered != null && go != null)
				for (Transform t = m_Hovered.transform; t != null && common == null; t = t.parent)
					if (go.transform.IsChildOf(t))
						common = t;
			if (m_Hovered != null)
				for (Transform t = m_Hovered.transform; t != null && t != common; t = t.parent)
					ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
			m_Hovered = go;
			data.pointerEnter = go;
			if (go != null)
				for (Transform t = go.transform; t != null && t != common; t = t.parent)
					ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
		}

		public void Click(GameObject go)
		{
			if (go != m_Hovered)
				PointerEnter(go);
			var data = MouseData();
			data.pointerEnter = go;
			if (ExecuteEvents.GetEventHandler<ISelectHandler>(go) != m_Selected)
				SetSelectedGameObject(null, data);
			GameObject clickTarget = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
			GameObject press = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
			if (press == null)
				press = clickTarget;
			data.pointerPress = press;
			if (press != null && press == clickTarget)
				ExecuteEvents.Execute(press, data, ExecuteEvents.pointerClickHandler);
		}
	}
}
