// Stand-in for UnityEngine.EventSystems.BaseInputModule and PointerInputModule (Unity UI): the current
// EventSystem calls Process() on its module once a frame; a pointer module keeps one PointerEventData
// per pointer id (the mouse's left button is kMouseLeftId), which the EventSystem's pointer events fill.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour
	{
		public abstract void Process();
		protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }
	}

	public abstract class PointerInputModule : BaseInputModule
	{
		public const int kMouseLeftId = -1;
		protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();

		protected bool GetPointerData(int id, out PointerEventData data, bool create)
		{
			if (m_PointerData.TryGetValue(id, out data) || !create)
				return false;
			data = new PointerEventData(eventSystem) { pointerId = id };
			m_PointerData.Add(id, data);
			return true;
		}

		internal PointerEventData MouseData()
		{
			PointerEventData data;
			GetPointerData(kMouseLeftId, out data, true);
			return data;
		}
	}
}
