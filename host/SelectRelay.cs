// The scene's Select event trigger on a UI element (what an EventTrigger's Select entry holds):
// calls its listener when the element is selected.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SelectRelay : MonoBehaviour, ISelectHandler
{
	public UnityEvent onSelect = new UnityEvent();

	public void OnSelect(BaseEventData eventData)
	{
		onSelect.Invoke();
	}
}
