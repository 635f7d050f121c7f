// Stand-in for the session engine (ixrinia.*) that obderio runs on: the repository of connections, runnables, web services and transactions, held in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ixrinia.Communications;
using ixrinia.Repository.Interfaces;
using ixrinia.Runtime;

namespace ixrinia.Repository.Interfaces
{
    public interface IRunnable
    {
        string Name { get; }
        void Run(IRuntimeEnvironment environment, string qualifier);
    }

    public interface IRunnableManager
    {
        IRunnable Find(string name);
    }

    public interface IConnectionManager
    {
        Connection Find(string name);
    }

    public interface IArgument
    {
        string Name { get; }
        string Type { get; }
    }

    public interface IWebService
    {
        string Name { get; }
        string Script { get; }
        string Function { get; }
        IList<IArgument> Arguments { get; }
    }

    public interface IRepository : IDisposable
    {
        IConnectionManager ConnectionManager { get; }
        IRunnableManager RunnableManager { get; }
    }
}

namespace ixrinia.Repository
{
    public class SidException : Exception
    {
        public SidException(string message) : base(message) { }
    }

    public class ConnectionManager : IConnectionManager
    {
        private readonly List<Connection> m_Connections = new List<Connection>();

        public Connection Find(string name)
        {
            lock (m_Connections)
                return m_Connections.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class RunnableManager : IRunnableManager
    {
        private readonly List<IRunnable> m_Runnables = new List<IRunnable>();

        public IRunnable Find(string name)
        {
            lock (m_Runnables)
                return m_Runnables.FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>A script function published as a web service.</summary>
    public class WebService : IWebService
    {
        public class Argument : IArgument
        {
            public Argument(string name, string type)
            {
                Name = name;
                Type = type;
            }

            public string Name { get; }
            public string Type { get; }
        }

        public string Name { get; set; }
        public string Script { get; set; }
        public string Function { get; set; }
        public string ReturnType { get; set; } = "String";
        public bool ReverseParameterOrder { get; set; }
        public List<Argument> Arguments { get; } = new List<Argument>();
        IList<IArgument> IWebService.Arguments => Arguments.Cast<IArgument>().ToList();
    }

    /// <summary>A transaction published as a web service.</summary>
    public class TransactionWebService : WebService
    {
        public string TransactionName { get; set; }
    }

    /// <summary>A recorded host transaction: input fields in, output fields out.</summary>
    public class Transaction
    {
        public string Name { get; set; }
        public string WebServiceName { get; set; }
        public string[] InputFieldNames { get; set; } = new string[0];
        public string[] OutputFieldNames { get; set; } = new string[0];
    }

    public class WebServiceCollection
    {
        public List<WebService> WebServices { get; } = new List<WebService>();
    }

    public class TransactionCollection
    {
        public List<Transaction> Transactions { get; } = new List<Transaction>();
    }

    public static class WebServiceRules
    {
        private static readonly Regex s_ValidName = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

        /// <summary>Names the web services whose name or argument names are not unique identifiers.</summary>
        public static void ValidateWebServiceContent(IEnumerable<WebService> webServices, out string[] invalidNames)
        {
            var list = webServices.ToList();
            invalidNames = list.Where(w => w.Name == null || !s_ValidName.IsMatch(w.Name)
                                           || list.Count(o => string.Equals(o.Name, w.Name, StringComparison.OrdinalIgnoreCase)) > 1
                                           || w.Arguments.Any(a => a.Name == null || !s_ValidName.IsMatch(a.Name))
                                           || w.Arguments.GroupBy(a => a.Name, StringComparer.OrdinalIgnoreCase).Any(g => g.Count() > 1))
                .Select(w => w.Name ?? string.Empty).Distinct().ToArray();
        }
    }

    /// <summary>
    /// The session repository. The repository files themselves can't be read by this stand-in:
    /// their names are kept, and the contents are what is added to it.
    /// </summary>
    public class SidRepository : IRepository
    {
        public SidRepository(ActionManager actionManager, object owner)
        {
        }

        public bool ResynchronisationEnabled { get; set; }
        public bool WriteEscalationEnabled { get; set; }
        public string SharedFileName { get; private set; }
        public string UserFileName { get; private set; }
        public IConnectionManager ConnectionManager { get; } = new ConnectionManager();
        public IRunnableManager RunnableManager { get; } = new RunnableManager();
        public WebServiceCollection WebServices { get; } = new WebServiceCollection();
        public TransactionCollection Transactions { get; } = new TransactionCollection();
        /// <summary>The forms of the repository by name: each opening builds a new screen.</summary>
        public Dictionary<string, Func<ApplicationContext.Screen>> Forms { get; } = new Dictionary<string, Func<ApplicationContext.Screen>>(StringComparer.OrdinalIgnoreCase);

        public void SetFileNames(string sharedFileName, string userFileName)
        {
            SharedFileName = sharedFileName;
            UserFileName = userFileName;
        }

        public void Dispose()
        {
        }
    }
}

namespace ixrinia.Resources
{
    public static class Errors
    {
        public const string OAF_CANT_FIND_SID = "The repository file can't be found.";
    }
}
