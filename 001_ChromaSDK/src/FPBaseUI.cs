/*
 * Base class for UI containers. It answers two questions about the Selectables beneath a
 * container: whether one of them holds the EventSystem selection, and which one lies nearest in a
 * given direction from another. GetChilds collects them, and FindSelectable and
 * RefreshChildSelected both refill the shared childSelectables list from it on every call.
 * FindSelectable measures between points just inside the facing edges of two rects, which
 * GetPointOnRectEdge supplies, so the gaps between elements drive the choice rather than their
 * centres.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;
using ExtensionMethods;

public abstract class FPBaseUI : MonoBehaviour
{

    // this is a [HideInInspector] value, different classes can adjust this value. if someone creates a new UI Element and wants desctiption to show up they simply have to implement
    // this variable in the RefreshChildSelected() method.
    [HideInInspector]
    public bool isChildSelected
    {
        get
        {
            RefreshChildSelected();
            return _isChildSelected;
        }
    }
    protected List<Selectable> childSelectables;
    protected bool _isChildSelected = false;

    protected virtual void OnDisable()
    {
        _isChildSelected = false;
    }

    public List<Selectable> GetChilds()
    {
        // GetComponentsInChildren without arguments skips inactive objects and includes this
        // object's own Selectable, which the loop then drops.
        Selectable[] allSel = GetComponentsInChildren<Selectable>();
        List<Selectable> foundSel = new List<Selectable>();
        foreach (Selectable selectable in allSel)
        {
            if (selectable.gameObject != this.gameObject)
            {
                foundSel.Add(selectable);
            }
        }
        return foundSel;
    }

    public Selectable FindSelectable(Selectable s, Vector3 dir, bool wrap, int count = 0)
    {
        childSelectables = GetChilds();
        dir = dir.normalized;
        if (wrap)
        {
            // A wrap search runs backwards and looks for the candidate on the opposite side of s.
            dir = -dir;
        }
        // GetPointOnRectEdge takes a local direction, so the world direction is turned into s's
        // own space and rotated elements still leave from the edge that faces it.
        Vector3 dir2 = Quaternion.Inverse(s.transform.rotation) * dir;
        Vector3 from = GetPointOnRectEdge(s.GetComponent<RectTransform>(), dir2);
        float maxScore = Mathf.NegativeInfinity;
        float minScore = Mathf.Infinity;
        Selectable result = null;
        for (int i = 0; i < childSelectables.Count; i++)
        {
            Selectable selectable = childSelectables[i];
            if (selectable == s || selectable == null)
            {
                continue;
            }
            if (!selectable.IsInteractable() || selectable.navigation.mode == Navigation.Mode.None)
            {
                continue;
            }
            RectTransform candidateRect = selectable.transform as RectTransform;
            dir2 = Quaternion.Inverse(candidateRect.rotation) * dir;
            Vector2 to = GetPointOnRectEdge(candidateRect, -dir2);
            Vector2 toCandidate = to - from.xy();
            Vector2 normalized = toCandidate.normalized;
            float dot = Vector2.Dot(dir, normalized);
            // Candidates behind the start point, or exactly sideways from it, are skipped.
            if (dot <= 0f)
            {
                continue;
            }
            float score = (dot) / toCandidate.sqrMagnitude;
            if (!wrap)
            {
                // Alignment and closeness add to the score, and distance ahead times squared
                // distance comes off it, so nearer targets win quickly. One unit straight ahead
                // scores 1 - 1 = 0, while two units ahead scores 0.25 - 8 = -7.75.
                float distanceAhead = Vector2.Dot(dir, toCandidate);
                score -= distanceAhead * toCandidate.sqrMagnitude;
                if (score > maxScore)
                {
                    maxScore = score;
                    result = selectable;
                }
            }
            else
            {
                float angle = FPMath.ClampAngle(Vector2.Angle(dir, toCandidate));
                float distanceAhead = Vector2.Dot(dir, toCandidate);
                // The lowest score wins here, and the subtraction grows with distance and shrinks
                // with angle. The pick is therefore the farthest, best-aligned candidate on the
                // far side, which is where navigation wraps round to.
                float subtractScore = (1f / Mathf.Clamp(angle, 0.01f, 359)) * toCandidate.sqrMagnitude;
                score -= distanceAhead * subtractScore;

                if (score < minScore)
                {
                    minScore = score;
                    result = selectable;
                }
            }
        }
        return result;
    }
    protected Vector3 GetPointOnRectEdge(RectTransform rect, Vector2 dir, bool innerShell=true)
    {
        if (rect == null)
        {
            return Vector3.zero;
        }
        if (dir != Vector2.zero)
        {
            // Scales dir so its larger component is 1, putting the point on the border: (1,1)
            // reaches a corner and (1,0.5) lands halfway up the right edge.
            dir /= Mathf.Max(Mathf.Abs(dir.x), Mathf.Abs(dir.y));
        }
        Vector2 center = new Vector2((0.5f - rect.pivot.x) * rect.rect.size.x, (0.5f - rect.pivot.y) * rect.rect.size.y);
        // The inner shell pulls the point one local unit inside. For a 100 by 50 rect pivoted at
        // its centre and dir (1,0), this gives (50,0) + (-1,0) = (49,0) before the conversion to
        // world space.
        Vector2 shellOffset = innerShell ? -dir.normalized : Vector2.zero;
        dir = center + Vector2.Scale(rect.rect.size, dir * 0.5f) + shellOffset;
        return rect.TransformPoint(dir);
    }

    protected virtual void RefreshChildSelected()
    {
        _isChildSelected = false;
        childSelectables = GetChilds();
        foreach (Selectable selectable in childSelectables)
        {
            if (selectable == null) continue;
            if (EventSystem.current.currentSelectedGameObject == selectable.gameObject
                && selectable.gameObject != this.gameObject)
            {
                _isChildSelected = true;
                return;
            }
        }
    }



}
