/*
 * Asynchronous item source with a completion task, which the push loop awaits alongside
 * ReceiveAsync.
 */
#region Using Directives

using System.Threading;
using System.Threading.Tasks;

#endregion

namespace obderio.Web
{
    public interface IReceiveBlock<TItem>
    {
        Task Completion { get; }
        void Complete();

        Task<TItem> ReceiveAsync(CancellationToken cancellationToken);
    }
}
