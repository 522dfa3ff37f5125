/*
 * Read-only event arguments that hold the CanvasMouseAction from before a change and the one after
 * it, both fixed by the constructor.
 */
using System;

namespace ZENLARIX.Forms {
    public class ActionChangedEventArgs : EventArgs {
        private CanvasMouseAction _old;
        private CanvasMouseAction _new;

        public CanvasMouseAction Old { 
            get { return _old; } 
        }
        public CanvasMouseAction New {
            get { return _new; } 
        }

        public ActionChangedEventArgs (CanvasMouseAction oldAction, CanvasMouseAction newAction) {
            _old = oldAction;
            _new = newAction;
        }
   }


}
