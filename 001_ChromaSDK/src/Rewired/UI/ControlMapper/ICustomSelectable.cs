using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Rewired.UI.ControlMapper {
    /// <summary>
    /// Interface to a Selectable with custom overrides. This allows components to more easily access a Selectable with additional features.
    /// </summary>
    public interface ICustomSelectable : ICancelHandler {
        
        /// <summary>
        /// Look of a control that is disabled and highlighted at once. There is one property per
        /// transition mode: sprite, color or animation trigger.
        /// </summary>
        Sprite disabledHighlightedSprite { get; set; }
        Color disabledHighlightedColor { get; set; }
        string disabledHighlightedTrigger { get; set; }

        /// <summary>
        /// Per-direction switches for automatic navigation.
        /// </summary>
        bool autoNavUp { get; set; }
        bool autoNavDown { get; set; }
        bool autoNavLeft { get; set; }
        bool autoNavRight { get; set; }

        event UnityAction CancelEvent;
    }
}
