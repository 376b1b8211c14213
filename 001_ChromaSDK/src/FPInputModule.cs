using UnityEngine;
using UnityEngine.EventSystems;
using Rewired.Integration.UnityUI;

/// <summary>
/// Menu input module with access to Rewired Pointer data.
/// </summary>
public class FPInputModule : RewiredStandaloneInputModule
{
    public bool inputEnabled = true;

    /// <summary>
    /// Clearing inputEnabled suppresses all UI navigation and pointer events for the frame.
    /// </summary>
    public override void Process()
    {
        if (inputEnabled) base.Process();
    }

    public PointerEventData GetPointerData()
    {        
        return m_PointerData[kMouseLeftId];
    }
}
