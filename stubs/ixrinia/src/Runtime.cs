// Stand-in for the session engine (ixrinia.*) that obderio runs on: the script runtime (environment, contexts, errors, runnables).
using System;
using System.Collections.Generic;
using System.Linq;
using ixrinia.Objects;
using ixrinia.Repository.Interfaces;

namespace ixrinia.Runtime
{
    public class NewlookRuntimeException : Exception
    {
        public NewlookRuntimeException() : base("A runtime error occurred.") { }
        public NewlookRuntimeException(string message) : base(message) { }
        public NewlookRuntimeException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class NewlookRuntimeEnumException<T> : NewlookRuntimeException where T : struct
    {
        public NewlookRuntimeEnumException(T error) : base(error.ToString().Replace('_', ' '))
        {
            Error = error;
        }

        public T Error { get; }
    }

    public enum RuntimeErrors
    {
        None = 0,
        SYS_Failed_to_send_keystrokes_to_another_motif_process = 0x2001,
        WebServicesDisabledForRuntime = 0x2002
    }

    public class ParserException : Exception
    {
        public ParserException(string message) : base(message) { }
    }

    public enum ErrorAction { Continue, Exit, Ignore }

    public class RuntimeError
    {
        public RuntimeError(string description, int errorCode, string runnableName, string actionName, int lineNumber)
        {
            Description = description ?? string.Empty;
            ErrorCode = errorCode;
            RunnableName = runnableName;
            ActionName = actionName;
            LineNumber = lineNumber;
        }

        public string Description { get; }
        public int ErrorCode { get; }
        public string RunnableName { get; }
        public string ActionName { get; }
        public int LineNumber { get; }
    }

    public delegate ErrorAction ErrorHandler(RuntimeContext runtimeContext, RuntimeError runtimeError);

    /// <summary>A macro of the repository.</summary>
    public class Macro : IRunnable
    {
        private readonly Action<IRuntimeEnvironment, string> m_Body;

        public Macro(string name, Action<IRuntimeEnvironment, string> body)
        {
            Name = name;
            m_Body = body;
        }

        public string Name { get; }

        public void Run(IRuntimeEnvironment environment, string qualifier)
        {
            m_Body?.Invoke(environment, qualifier);
        }
    }

    /// <summary>A script of the repository.</summary>
    public interface IScript : IRunnable
    {
        object CallFunction(IRuntimeEnvironment environment, string functionName, object[] arguments);
    }

    public class RuntimeContext
    {
        public RuntimeContext(IRunnable runnable)
        {
            Runnable = runnable;
        }

        public IRunnable Runnable { get; }
    }

    public class RuntimeContextFactory
    {
        public static RuntimeContextFactory Empty { get; } = new RuntimeContextFactory();
    }

    public interface IBreakPointCollection { }

    public class EmptyBreakPointCollection : IBreakPointCollection
    {
        public static EmptyBreakPointCollection Instance { get; } = new EmptyBreakPointCollection();
    }

    public class NullDispatcher : IDispatcher
    {
        public static NullDispatcher Instance { get; } = new NullDispatcher();
    }

    public class EmptyRunnableManager : IRunnableManager
    {
        public static EmptyRunnableManager Instance { get; } = new EmptyRunnableManager();

        public IRunnable Find(string name)
        {
            return null;
        }
    }

    /// <summary>The stack of running contexts; ExitRequired asks the running script to stop.</summary>
    public class RuntimeManager
    {
        private readonly Stack<RuntimeContext> m_Contexts = new Stack<RuntimeContext>();

        public RuntimeManager(IBreakPointCollection breakPoints, IDispatcher dispatcher, RuntimeContextFactory contextFactory)
        {
        }

        public bool ExitRequired { get; set; }

        public IDisposable Push(RuntimeContext context, object state)
        {
            lock (m_Contexts)
                m_Contexts.Push(context);
            return new PopOnDispose(this);
        }

        private sealed class PopOnDispose : IDisposable
        {
            private RuntimeManager m_Manager;

            public PopOnDispose(RuntimeManager manager)
            {
                m_Manager = manager;
            }

            public void Dispose()
            {
                if (m_Manager == null)
                    return;
                lock (m_Manager.m_Contexts)
                    m_Manager.m_Contexts.Pop();
                m_Manager = null;
            }
        }
    }

    /// <summary>The built-in functions the parser calls by name.</summary>
    public class Builtins
    {
        private readonly Dictionary<string, Func<Value[], Value>> m_Functions = new Dictionary<string, Func<Value[], Value>>(StringComparer.OrdinalIgnoreCase)
        {
            ["Len"] = a => Value.From(a[0].ToString().Length),
            ["UCase"] = a => Value.From(a[0].ToString().ToUpperInvariant()),
            ["LCase"] = a => Value.From(a[0].ToString().ToLowerInvariant()),
            ["Trim"] = a => Value.From(a[0].ToString().Trim()),
            ["Str"] = a => Value.From(a[0].ToString()),
            ["Val"] = a => Value.From(a[0].ToDouble()),
            ["Int"] = a => Value.From((int)Math.Floor(a[0].ToDouble())),
            ["Left"] = a => Value.From(new string(a[0].ToString().Take((int)a[1]).ToArray())),
            ["Right"] = a => { string s = a[0].ToString(); return Value.From(s.Substring(Math.Max(0, s.Length - (int)a[1]))); },
            ["Mid"] = a => { string s = a[0].ToString(); int start = Math.Max(0, (int)a[1] - 1); return Value.From(start >= s.Length ? string.Empty : (a.Length > 2 ? s.Substring(start, Math.Min((int)a[2], s.Length - start)) : s.Substring(start))); },
        };

        public bool TryCall(string name, Value[] arguments, out Value result)
        {
            Func<Value[], Value> function;
            result = null;
            if (!m_Functions.TryGetValue(name, out function))
                return false;
            result = function(arguments);
            return true;
        }
    }

    public interface IRuntimeEnvironment : IDisposable
    {
        event ErrorHandler Error;
        RuntimeManager RuntimeManager { get; }
        IVariableManager VariableManager { get; }
        IRunnableManager RunnableManager { get; }
        GlobalObjectCollection Globals { get; }
        Builtins Builtins { get; }
        void Run(IRunnable runnable, string qualifier, int line, bool wait);
    }

    /// <summary>A script runtime: variables, global objects, built-ins, and the runnables it can run.</summary>
    public class RuntimeEnvironment : IRuntimeEnvironment
    {
        public RuntimeEnvironment(IRunnableManager runnableManager, RuntimeManager runtimeManager, Builtins builtins, GlobalObjectCollection globals, IDispatcher dispatcher)
        {
            RunnableManager = runnableManager;
            RuntimeManager = runtimeManager;
            Builtins = builtins;
            Globals = globals;
            Dispatcher = dispatcher;
        }

        public event ErrorHandler Error;

        public RuntimeManager RuntimeManager { get; }
        public IVariableManager VariableManager { get; } = new VariableManager();
        public IRunnableManager RunnableManager { get; }
        public GlobalObjectCollection Globals { get; }
        public Builtins Builtins { get; }
        public IDispatcher Dispatcher { get; }

        /// <summary>Splits "Name.Qualifier" (a macro and its entry) at the first dot.</summary>
        public static void SplitRunnableName(string text, out string name, out string qualifier)
        {
            text = text ?? string.Empty;
            int dot = text.IndexOf('.');
            name = dot < 0 ? text.Trim() : text.Substring(0, dot).Trim();
            qualifier = dot < 0 ? string.Empty : text.Substring(dot + 1).Trim();
        }

        /// <summary>Runs the runnable; an error goes to the Error handlers, which say whether to go on.</summary>
        public void Run(IRunnable runnable, string qualifier, int line, bool wait)
        {
            var context = new RuntimeContext(runnable);
            using (RuntimeManager.Push(context, null))
            {
                try
                {
                    runnable.Run(this, qualifier);
                }
                catch (Exception exception)
                {
                    // The runnable has stopped at the error either way: Continue and Exit both return here.
                    OnError(context, new RuntimeError(exception.Message, exception.HResult, runnable.Name, qualifier, Math.Max(0, line)));
                }
            }
        }

        protected ErrorAction OnError(RuntimeContext context, RuntimeError error)
        {
            ErrorHandler handler = Error;
            return handler != null ? handler(context, error) : ErrorAction.Exit;
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>The engine's error and event sink of the session; holds nothing here.</summary>
    public class ActionManager
    {
    }
}
