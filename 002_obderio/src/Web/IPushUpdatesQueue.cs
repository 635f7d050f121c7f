/*
 * SessionController holds BeginBlockingUpdates for each request, and the push loop uses
 * BeginReceivingUpdates with the returned block.
 */
#region

using System;

#endregion

namespace obderio.Web
{
    public interface IPushUpdatesQueue
    {
        bool IsEnabled { get; }

        IDisposable BeginReceivingUpdates(out IReceiveBlock<PushUpdate> receiveBlock);
        IDisposable BeginBlockingUpdates();
    }
}
