/*
 * Runs a script on its own worker thread while the calling request thread blocks until the script
 * either asks for input or ends. Two auto-reset events carry the handshake:
 * m_ThreadStateChangedEvent wakes the caller when the worker enters WaitingForInput, Exiting or
 * Aborted, and m_ThreadInputEvent wakes the worker once SyncInput has stored new input.
 * StartThreadAndWait begins a run, the script calls WaitForInput from the worker, and each later
 * request resumes it through SyncInput. After every wait the handler factory is asked for a
 * handler that matches the new state, and an exception captured on the worker is rethrown on the
 * caller only after the thread has exited.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using ixrinia.Runtime;
using ixrinia.Utilities;

namespace obderio.Web
{
	public class HttpStateManager : ISessionRequestStateManager, IDisposable
	{
		/// <summary>
		/// Handler for the current state; it is replaced after every wait for the thread and
		/// created lazily from the factory if still null.
		/// </summary>
		private ISessionRequestHandler m_StateHandler;
		private readonly IRuntimeEnvironment m_RuntimeEnvironment;
		private readonly Func<SessionThreadState, ISessionRequestHandler> m_RequestHandlerFactory;
		private readonly AutoResetEvent m_ThreadStateChangedEvent;
		private readonly AutoResetEvent m_ThreadInputEvent;
		/// <summary>
		/// Input written by SyncInput on the request thread and read by WaitForInput on the worker
		/// after m_ThreadInputEvent fires.
		/// </summary>
		private SessionInput m_WaitInput;
		/// <summary>
		/// Exception captured on the worker thread and held until the caller reaches the Exited
		/// state, where CheckForException rethrows it and clears it.
		/// </summary>
		private ExceptionDispatchInfo m_LastException;
		private Thread m_Thread;
		private SessionThreadState m_CurrentThreadState;

		public bool WaitForResult { get; set; }

		public ISessionRequestHandler ActiveHandler
		{
			get
			{
				if(m_StateHandler == null)
				{
					m_StateHandler = m_RequestHandlerFactory(m_CurrentThreadState);
				}

				return m_StateHandler;
			}
			set
			{
				m_StateHandler = value;
			}
		}

		public RequestClient RequestClient { get; set; }

		/// <summary>
		/// True only for the Mvc client, which is also the default set by the constructor.
		/// </summary>
		public bool WaitForInputAllowed { get { return RequestClient == RequestClient.Mvc; } }

		private SessionThreadState CurrentThreadState
		{
			// ReSharper disable once ArrangeAccessorOwnerBody
			get { return m_CurrentThreadState; }
			// Most transitions wake the waiting caller: WaitingForInput and every state in the
			// default branch (such as Exiting, Aborted and None) signal the event, while Executing
			// and Exited stay silent because the caller does not wait for them. Setting the same
			// value again does nothing, so the event is never signaled twice for one state.
			set
			{
				if (m_CurrentThreadState == value)
				{
					return;
				}

				var previousThreadState = m_CurrentThreadState;
				m_CurrentThreadState = value;

				switch (m_CurrentThreadState)
				{
				case SessionThreadState.WaitingForInput:
					// Waiting for input is legal only while the script runs; from any other state
					// the script is stopped with an exception.
					if (previousThreadState != SessionThreadState.Executing)
					{
						throw new NewlookRuntimeException();
					}
					m_ThreadStateChangedEvent.Set();
					break;

				case SessionThreadState.Executing:
				case SessionThreadState.Exited:
					break;

				default:
					m_ThreadStateChangedEvent.Set();
					break;
				}
			}
		}

		public HttpStateManager(IRuntimeEnvironment runtimeEnvironment, ixrinia.ApplicationContext.IDisplayManager displayManager, Func<SessionThreadState, ISessionRequestHandler> requestHandlerFactory)
		{
			m_RuntimeEnvironment = runtimeEnvironment;
			m_RequestHandlerFactory = requestHandlerFactory;
			m_StateHandler = null;
			m_ThreadStateChangedEvent = new AutoResetEvent(false);
			m_ThreadInputEvent = new AutoResetEvent(false);
			m_LastException = null;
			m_Thread = null;
			m_CurrentThreadState = SessionThreadState.None;
			WaitForResult = false;
			RequestClient = RequestClient.Mvc;
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			// A session paused at an input prompt is aborted and its thread joined before the
			// handler is disposed.
			EndSession();
			(m_StateHandler as IDisposable)?.Dispose();
			m_StateHandler = null;
		}

		public void SyncInput(SessionInput input)
		{
			m_WaitInput = input;
			m_ThreadInputEvent.Set();
			// Blocks until the worker pauses for input again or finishes.
			WaitForThread();
		}

		private void EndSession()
		{
			// Only a paused worker is blocked on m_ThreadInputEvent, so only that state needs this
			// wake-up path.
			if (CurrentThreadState != SessionThreadState.WaitingForInput)
			{
				return;
			}
			m_RuntimeEnvironment.RuntimeManager.ExitRequired = true;
			// Switching to Aborted signals the state event, so the SyncThread call below does not
			// block on that signal, and it makes WaitForInput throw once the worker wakes.
			CurrentThreadState = SessionThreadState.Aborted;
			m_RuntimeEnvironment.RuntimeManager.ExitRequired = true;
			m_ThreadInputEvent.Set();
			SyncThread();
		}

		private void SetLastException(Exception exception)
		{
			// Capturing keeps the original stack trace so it can be rethrown later on another
			// thread.
			m_LastException = ExceptionDispatchInfo.Capture(exception);

			var message = DebugSingleton.Trace("Exception<{0}>: {1}.", exception.GetType().FullName, exception.Message);

			if (!string.IsNullOrWhiteSpace(exception.StackTrace))
			{
				// The message already went through formatting, so braces are doubled to stop them
				// from being read as placeholders again.
				DebugSingleton.Trace(message.Replace("{", "{{").Replace("}", "}}"), exception.StackTrace);
			}
		}

		public SessionInput WaitForInput()
		{
			if (WaitForResult)
			{
				// A caller that wants a result cannot also be left waiting for interactive input,
				// so the run is stopped.
				throw new NewlookRuntimeException("A result cannot be returned because the executing script is waiting for user input.");
			}

			CurrentThreadState = SessionThreadState.WaitingForInput;

			// Runs on the worker thread; it blocks until SyncInput or EndSession sets the input
			// event.
			m_ThreadInputEvent.WaitOne();

			if (CurrentThreadState == SessionThreadState.Aborted)
			{
				throw new NewlookRuntimeException();
			}

			CurrentThreadState = SessionThreadState.Executing;
			return m_WaitInput;
		}

		private void CheckForException()
		{
			if (m_LastException == null)
			{
				return;
			}

			var lastException = m_LastException;
			m_LastException = null;

			// A closed session is rethrown unchanged with its original stack; any other exception
			// is wrapped as a SessionStateException.
			if (lastException.SourceException is SessionClosedException)
			{
				lastException.Throw();
			}
			throw new SessionStateException("Session threw an exception.", lastException.SourceException);
		}

		public void StartThreadAndWait(ParameterizedThreadStart threadStart, Object state)
		{
			CheckPreviousThreadState();
			var parameters = new WrappedThreadParameters
			{
				WrappedThreadStart = threadStart,
				WrapppedThreadState = state
			};
			// Sets the field directly and skips the setter, so the start of a run does not signal
			// the state event.
			m_CurrentThreadState = SessionThreadState.Executing;
			m_Thread = new Thread(InternalThreadStart);
			m_Thread.Start(parameters);
			WaitForThread();
		}

		private void CheckPreviousThreadState()
		{
			if (m_Thread == null)
			{
				return;
			}

			if (CurrentThreadState == SessionThreadState.Exiting)
			{
				// A previous run that is still exiting is joined before the state is reset and a
				// new thread started.
				m_Thread.Join();
			}

			m_CurrentThreadState = SessionThreadState.None;
		}

		private void InternalThreadStart(Object state)
		{
			var parameters = (WrappedThreadParameters)state;

			try
			{
				parameters.WrappedThreadStart(parameters.WrapppedThreadState);
			}
			catch (Exception e)
			{
				// An aborted run ends by design with the exception thrown from WaitForInput, so
				// that exception is not recorded.
				if (CurrentThreadState != SessionThreadState.Aborted)
				{
					SetLastException(e);
				}
			}

			// Runs on every exit path, with or without an exception, so the caller waiting in
			// SyncThread is always released.
			CurrentThreadState = SessionThreadState.Exiting;
		}

		private void WaitForThread()
		{
			var threadState = SyncThread();
			// The handler follows the state returned by SyncThread, such as an input handler while
			// paused or an exit handler once Exited.
			ActiveHandler = m_RequestHandlerFactory(threadState);
			if (threadState == SessionThreadState.Exited)
			{
				CheckForException();
			}
		}

		private SessionThreadState SyncThread()
		{
			m_ThreadStateChangedEvent.WaitOne();
			// Exiting and Aborted both mean the worker is ending, so it is joined and the state
			// becomes Exited, which the setter does not signal.
			if (CurrentThreadState == SessionThreadState.Exiting || CurrentThreadState == SessionThreadState.Aborted)
			{
				m_Thread?.Join();
				m_Thread = null;
				CurrentThreadState = SessionThreadState.Exited;
			}
			return CurrentThreadState;
		}

		private struct WrappedThreadParameters
		{
			public ParameterizedThreadStart WrappedThreadStart { get; set; }

			public Object WrapppedThreadState { get; set; }
		}
	}
}
