using System;
using System.IO;
using System.Linq;
using Meldator;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The connection list kept in its file: what is saved comes back, with its default.
    /// </summary>
    [Collection("CConnectionList")]
    public class ConnectionListTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own file. The shared collection keeps tests on the static
        /// CConnectionList from running one at a time.
        /// </summary>
        private readonly string m_sFile = Path.Combine(Path.GetTempPath(), "h005b_conn_" + Guid.NewGuid().ToString("N") + ".xml");

        public ConnectionListTests()
        {
            CConnectionList.ConnectionFilePath = m_sFile;
        }

        public void Dispose()
        {
            if (File.Exists(m_sFile))
                File.Delete(m_sFile);
        }

        [Fact]
        public void SavedListLoadsBackWithItsDefault()
        {
            // A path with no file yet gives an empty list.
            Assert.True(CConnectionList.IsEmpty);
            CPrestoConnection Dev = new CPrestoConnection("Dev", "LIBA", "127.0.0.1", 8080, "", "", false, "http://127.0.0.1:8080/presto/");
            CPrestoConnection Test = new CPrestoConnection("Test", "LIBB", "127.0.0.2", 9090, "", "", false, "http://127.0.0.2:9090/presto/?x=1#top");
            Dev.sServerVersion = "20230905_150000";
            Test.sServerVersion = "20230905_150000";
            CConnectionList.Connections.AddConnection(Dev);
            CConnectionList.Connections.AddConnection(Test);
            CConnectionList.Connections.SetDefaultConnection(Test);

            Assert.True(CConnectionList.SaveConnectionList());
            // Setting the path again reloads from the file, so the checks below see only what was
            // saved.
            CConnectionList.ConnectionFilePath = m_sFile;

            Assert.Equal(new[] { "Dev", "Test" }, CConnectionList.Connections.GetConnections().Select(c => c.sName));
            CPrestoConnection Read = CConnectionList.CurrentConnection;
            Assert.Equal("Test", Read.sName);
            Assert.Equal("LIBB", Read.sLibrary);
            Assert.Equal("127.0.0.2", Read.sServerLocation);
            Assert.Equal(9090, Read.nServerPort);
            // The query survives the save and load; the "#top" fragment does not.
            Assert.Equal("http://127.0.0.2:9090/presto/?x=1", Read.ContentsURL);
            Assert.Equal("20230905_150000", Read.sServerVersion);
            // The current connection is the very instance the list holds, not a copy.
            Assert.Same(Read, CConnectionList.GetConnectionByName("Test"));
        }

        [Fact]
        public void WithoutDefaultTheFirstConnectionIsCurrent()
        {
            // Nothing is saved here; the list lives only in memory.
            CConnectionList.Connections.AddConnection(new CPrestoConnection("One", "", "127.0.0.1", 1, "", "", false, ""));
            CConnectionList.Connections.AddConnection(new CPrestoConnection("Two", "", "127.0.0.1", 2, "", "", false, ""));

            // With no default set, the first connection added is current.
            Assert.Equal("One", CConnectionList.CurrentConnection.sName);
            Assert.Null(CConnectionList.GetConnectionByName("Three"));
        }
    }
}
