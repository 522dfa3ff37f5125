/*
 * Contract for a control that exposes the current canvas mouse mode and announces changes to it.
 */
using System;

namespace ZENLARIX.Forms {
    public interface ICanvasMouseActionControl {
        CanvasMouseAction MouseAction { get; set; }

        event EventHandler<ActionChangedEventArgs> ActionChanged;
    }
}
