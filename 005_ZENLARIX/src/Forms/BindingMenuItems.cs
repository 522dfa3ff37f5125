/*
 * Bit flags that choose which row-editing buttons a binding toolbar shows.
 */
using System;

namespace ZENLARIX.Forms {
    [Flags]
    public enum BindingMenuItems {
        None = 0,
        Add = 1,
        Insert = 2,
        Delete = 4,
        Copy = 8,
        Refresh = 16,
    }
}
