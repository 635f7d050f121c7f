/*
 * Buffers push updates and fans them out to any number of receivers, with two switches that decide
 * what a post does. BeginReceivingUpdates links a new receiver to a broadcast stage and turns
 * posting on; disposing the returned handle unlinks it and turns posting off. While a blocking
 * scope is open, posts are held in a side list under a lock and are handed to the buffer in
 * posting order when the scope is disposed. Completing the queue completes the buffer, and
 * completion flows through the broadcast stage to every linked receiver.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using WebGrease.Css.Extensions;

namespace obderio.Web {
    public class PushUpdatesQueue : IPushUpdatesQueue {
        /// <summary>
        /// Default buffer: posts enter a BufferBlock linked to a BroadcastBlock, which offers each
        /// update to every receiver attached through LinkTo.
        /// </summary>
        private class BufferBlockWrapper : IBufferBlock<PushUpdate> {            
            private class ReceiveBlock : IReceiveBlock<PushUpdate> {
                public BufferBlock<PushUpdate> Buffer { get; } = new BufferBlock<PushUpdate>();


                public Task Completion {
                    get {
                        return Buffer.Completion;
                    }
                }


                public void Complete() {
                    Buffer.Complete();
                }


                public Task<PushUpdate> ReceiveAsync(CancellationToken cancellationToken) {
                    return Buffer.ReceiveAsync(cancellationToken);
                }
            }
                        

            private BufferBlock<PushUpdate> BufferBlock { get; } = new BufferBlock<PushUpdate>();
            /// <summary>
            /// The identity clone function means every receiver gets the same PushUpdate instance,
            /// not a copy.
            /// </summary>
            private BroadcastBlock<PushUpdate> BroadcastBlock { get; } = new BroadcastBlock<PushUpdate>(update => update);


            public Task Completion {
                get {
                    return BufferBlock.Completion;
                }
            }


            public BufferBlockWrapper() : base() {
                // PropagateCompletion lets Complete on the buffer reach the broadcast block and,
                // through the links made in LinkTo, each receiver.
                BufferBlock.LinkTo(BroadcastBlock, new DataflowLinkOptions {
                    PropagateCompletion = true
                });
            }


            public void Complete() {
                BufferBlock.Complete();
            }


            public async Task<PushUpdate> ReceiveAsync(CancellationToken cancellationToken) {
                return await BufferBlock.ReceiveAsync(cancellationToken);
            }


            public void Post(PushUpdate update) {
                BufferBlock.Post(update);
            }


            public bool TryReceiveAll(out IList<PushUpdate> updates) {
                return BufferBlock.TryReceiveAll(out updates);
            }


            public IDisposable LinkTo(out IReceiveBlock<PushUpdate> receiveBlock) {
                var receiver = new ReceiveBlock();
                receiveBlock = receiver;
                // Each receiver has its own BufferBlock, so updates queue per receiver; disposing
                // the returned link detaches it, and items it already holds stay in its buffer.
                return BroadcastBlock.LinkTo(receiver.Buffer, new DataflowLinkOptions {
                    PropagateCompletion = true
                });
            }
        }


        /// <summary>
        /// The flag is a plain bool, not a count, so disposing any one of these turns posting off
        /// for the whole queue, even while other receivers stay linked.
        /// </summary>
        private class ScopePushingUpdates : IDisposable {
            private PushUpdatesQueue PushUpdatesQueue { get; }


            public ScopePushingUpdates(PushUpdatesQueue pushUpdatesQueue) {
                PushUpdatesQueue = pushUpdatesQueue;
                PushUpdatesQueue.IsEnabled = true;
            }


            public void Dispose() {
                PushUpdatesQueue.IsEnabled = false;
            }
        }


        private class ScopeBlockingUpdates : IDisposable {
            private PushUpdatesQueue PushUpdatesQueue { get; }


            public ScopeBlockingUpdates(PushUpdatesQueue pushUpdatesQueue) {
                PushUpdatesQueue = pushUpdatesQueue;
                PushUpdatesQueue.IsBlocked = true;
            }


            public void Dispose() {
                PushUpdatesQueue.UnblockUpdates();
            }
        }


        private class DisposableResources : IDisposable {
            private IDisposable[] Disposables { get; }


            public DisposableResources(params IDisposable[] disposables) {
                Disposables = disposables;
            }


            /// <summary>
            /// Disposes in array order, so BeginReceivingUpdates unlinks the receiver before
            /// posting is switched off.
            /// </summary>
            public void Dispose() {
                Disposables.ForEach(disposable => disposable.Dispose());
                GC.SuppressFinalize(this);
            }
        }


        private object LockObject { get; } = new object();

        private IBufferBlock<PushUpdate> Buffer { get; } = new BufferBlockWrapper();

        private List<PushUpdate> TempBuffer { get; } = new List<PushUpdate>();


        private bool IsBlocked { get; set; }

        public bool IsEnabled { get; set; }


        /// <summary>
        /// A factory can supply another IBufferBlock; null falls back to a new BufferBlockWrapper.
        /// </summary>
        public PushUpdatesQueue(Func<IBufferBlock<PushUpdate>> createBufferBlock = null) {
            createBufferBlock = createBufferBlock ?? CreateBufferBlock;
            Buffer = createBufferBlock();
        }


        public IDisposable BeginReceivingUpdates(out IReceiveBlock<PushUpdate> receiveBlock) {
            return new DisposableResources(
                Buffer.LinkTo(out receiveBlock),
                new ScopePushingUpdates(this)
            );
        }


        /// <summary>
        /// While blocked, returns the held updates instead of reading the buffer and empties the
        /// hold; two held posts give true with a list of two, and a later unblock posts nothing.
        /// With nothing held it returns false and updates stays null.
        /// </summary>
        public bool TryReceieveAll(out IList<PushUpdate> updates) {
            lock (LockObject) {
                updates = null;

                if (!IsBlocked) {
                    return Buffer.TryReceiveAll(out updates);
                }

                if (!TempBuffer.Any()) {
                    return false;
                }

                updates = TempBuffer.ToList();
                TempBuffer.Clear();

                return true;
            }
        }


        public IDisposable BeginBlockingUpdates() {
            lock (LockObject) {
                return new ScopeBlockingUpdates(this);
            }
        }


        private void UnblockUpdates() {
            var unblockedBuffer = default(List<PushUpdate>);

            lock (LockObject) {
                IsBlocked = false;
                unblockedBuffer = TempBuffer.ToList();
                TempBuffer.Clear();
            }

            // Posted outside the lock; a post from another thread after the flag is cleared goes
            // straight to the buffer and can land ahead of these.
            unblockedBuffer.ForEach(item => Buffer.Post(item));
        }


        /// <summary>
        /// Dropped while posting is off, held while blocked, otherwise forwarded; the lock keeps a
        /// post from slipping between the flag check and the side list being drained.
        /// </summary>
        public void Post(PushUpdate update) {
            lock (LockObject) {
                if (!IsEnabled) {
                    return;
                }

                if (IsBlocked) {
                    TempBuffer.Add(update);
                } else { 
                    Buffer.Post(update);
                }
            }
        }


        public void Complete() {
            Buffer.Complete();
        }


        private static IBufferBlock<PushUpdate> CreateBufferBlock() {
            return new BufferBlockWrapper();
        }
    }
}
