/*
 * Event data pairing a changed item with its value before and after the change. The fields are
 * readonly, so the constructor sets them once.
 */
using System;

namespace ZENLARIX
{
    public class ItemChangedEventArgs<T, U> : EventArgs
    {        
        public readonly T Item;
        public readonly U OldValue;
        public readonly U NewValue;

        public ItemChangedEventArgs(T item, U oldValue, U newValue)
        {
            Item = item;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
