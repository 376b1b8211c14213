using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Keeps the selected entry of a vertical ScrollRect in view when it is navigated with a
/// controller: the view glides to centre the entry. With snapToEdges, the first and last entries
/// take the view all the way to the top or bottom, so headers and footers show too.
/// UpdateHierarchy must be called after the content's entries change.
/// </summary>
public class FPSnapScrollView : MonoBehaviour
{
    public bool shouldSnap = true;
    public bool snapToEdges = true;
    [Tooltip("How fast the view follows the selection (fraction of the distance per second x).")]
    public float snapSpeed = 12f;

    private ScrollRect _scroll;
    private readonly List<RectTransform> _entries = new List<RectTransform>();

    /// <summary>
    /// Collects the selectable entries now in the content, in order from top to bottom.
    /// </summary>
    public void UpdateHierarchy()
    {
        _scroll = GetComponentInChildren<ScrollRect>();
        if (_scroll == null)
            _scroll = GetComponentInParent<ScrollRect>();
        _entries.Clear();
        if (_scroll == null || _scroll.content == null)
            return;

        foreach (Selectable s in _scroll.content.GetComponentsInChildren<Selectable>())
        {
            _entries.Add((RectTransform)s.transform);
        }
        _entries.Sort((a, b) => EntryTop(b).CompareTo(EntryTop(a)));
    }

    private void LateUpdate()
    {
        if (!shouldSnap || _scroll == null || EventSystem.current == null)
            return;

        GameObject selected = EventSystem.current.currentSelectedGameObject;
        if (selected == null)
            return;

        int index = _entries.FindIndex(e => e != null && selected.transform.IsChildOf(e));
        if (index < 0)
            return;

        RectTransform content = _scroll.content;
        RectTransform viewport = _scroll.viewport != null ? _scroll.viewport : (RectTransform)_scroll.transform;
        float scrollable = content.rect.height - viewport.rect.height;
        if (scrollable <= 0f)
            return;

        float target;
        if (snapToEdges && index == 0)
            target = 1f;
        else if (snapToEdges && index == _entries.Count - 1)
            target = 0f;
        else
        {
            // Distance from the content's top to the entry's centre, minus half a view, gives the
            // scroll offset that centres it; normalized position 1 is the top.
            RectTransform entry = _entries[index];
            float centre = content.InverseTransformPoint(entry.TransformPoint(entry.rect.center)).y;
            float offset = content.rect.yMax - centre - viewport.rect.height * 0.5f;
            target = 1f - Mathf.Clamp01(offset / scrollable);
        }

        Vector2 pos = _scroll.normalizedPosition;
        pos.y = Mathf.Lerp(pos.y, target, Mathf.Clamp01(snapSpeed * Time.unscaledDeltaTime));
        _scroll.normalizedPosition = pos;
    }

    private float EntryTop(RectTransform entry)
    {
        return _scroll.content.InverseTransformPoint(entry.TransformPoint(new Vector3(0f, entry.rect.yMax, 0f))).y;
    }
}
