/*
 * Event data holding the new PageStatus, set once in the constructor and read-only afterwards.
 */
using System;

namespace DSUtilities.Templates.Wizard
{
    public class PageStatusChangedEventArgs : EventArgs
    {
        public PageStatusChangedEventArgs(PageStatus newStatus)
        {
            NewStatus = newStatus;
        }

        public PageStatus NewStatus { get; private set; }
    }
}
