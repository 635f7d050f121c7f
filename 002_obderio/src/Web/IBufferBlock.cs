/*
 * Buffered item queue: items are posted, drained all at once, or linked to a receive block through
 * a disposable.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace obderio.Web
{
    public interface IBufferBlock<TItem> : IReceiveBlock<TItem>
    {
        void Post(TItem item);
        bool TryReceiveAll(out IList<TItem> updates);
        IDisposable LinkTo(out IReceiveBlock<TItem> receiveBlock);
    }
}
