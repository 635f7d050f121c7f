using System;
using System.Threading.Tasks;

namespace Meldator
{
	/// <summary>
	/// Runs work on a background thread and hands the result back on the calling context.
	/// Usage:                    AsyncHelpers.RunInNewThread(() => MyMethod(), result => MyCallback(result));
	/// </summary>
	internal static class AsyncHelpers
	{
		/// <summary>
		/// Runs a method on a thread-pool thread, then calls the callback with its result
		/// on the synchronization context of the caller.
		/// </summary>
		/// <param name="Process">Method to execute in the background</param>
		/// <param name="Callback">Callback after method completes</param>
		internal static void RunInNewThread<T>(Func<T> Process, Action<T> Callback)
		{
			// Must be called on the UI thread, because the scheduler captures the current
			// synchronization context for the callback.
			var scheduler = TaskScheduler.FromCurrentSynchronizationContext();
			// t.Result rethrows any exception from Process, wrapped in an AggregateException,
			// inside the callback continuation.
			Task<T>.Factory.StartNew(Process, new System.Threading.CancellationToken(), TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(t => { Callback(t.Result); }, scheduler);
		}
	}
}
