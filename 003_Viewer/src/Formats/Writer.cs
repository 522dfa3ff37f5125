/*
 * Tracks the progress of a write. Callers set ItemsToProcess, while subclasses advance
 * ItemsProcessed through OnItemProcessed or OnItemsProcessed, each of which raises ItemProcessed
 * once.
 */
using System;

namespace Formats
{
  public class Writer
  {
    #region Attributes

    private long _ItemsToProcess = 0;
    private long _ItemsProcessed = 0;

    #endregion
    #region Properties

    public long ItemsToProcess
    {
      get { return _ItemsToProcess; }
      set { _ItemsToProcess = value; }
    }

    public long ItemsProcessed
    {
      get { return _ItemsProcessed; }
      protected set { _ItemsProcessed = value; }
    }

    #endregion
    #region Events

    public event EventHandler<EventArgs> ItemProcessed;

    protected virtual void OnItemProcessed()
    {
      _ItemsProcessed += 1;

      // The handler is copied first, so a subscriber removed between the null test and the call
      // cannot cause a null invocation.
      EventHandler<EventArgs> handler = ItemProcessed;
      if(handler != null) {
        handler(this, new EventArgs());
      }
    }

    /// <summary>
    /// A batch advances the count by items but still raises a single event.
    /// </summary>
    protected virtual void OnItemsProcessed(long items)
    {
      _ItemsProcessed += items;

      EventHandler<EventArgs> handler = ItemProcessed;
      if(handler != null) {
        handler(this, new EventArgs());
      }
    }

    #endregion
  }
}
