using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Meldator;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The connections editor, driven through its own fields and buttons, over a connections file
    /// in a temporary folder.
    /// </summary>
    [Collection("CConnectionList")]
    public class CConnectionConfigTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own file, so no test sees another's connections. The shared
        /// collection keeps tests on the static CConnectionList from running at once.
        /// </summary>
        private readonly string m_sFile = Path.Combine(Path.GetTempPath(), "h005c_conn_" + Guid.NewGuid().ToString("N") + ".xml");

        public CConnectionConfigTests()
        {
            // Setting the path loads the list from that file. The file does not exist yet, so each
            // test starts with an empty list.
            CConnectionList.ConnectionFilePath = m_sFile;
        }

        public void Dispose()
        {
            if (File.Exists(m_sFile))
                File.Delete(m_sFile);
        }

        private static T Find<T>(Form Form, string sName) where T : Control
        {
            // Searches nested controls too. Single throws if the name is missing or used twice, so
            // a renamed control fails the test here.
            return (T)Form.Controls.Find(sName, true).Single();
        }

        private static void Enter(CConnectionConfig Editor, string sName, string sHost, string sUrl)
        {
            // New must come before the fields are filled, or Save would edit the last connection
            // instead of adding one.
            Find<Button>(Editor, "buttonNew").PerformClick();
            Find<TextBox>(Editor, "textBoxName").Text = sName;
            Find<TextBox>(Editor, "textBoxHost").Text = sHost;
            Find<TextBox>(Editor, "textBoxContentsURL").Text = sUrl;
            Find<Button>(Editor, "buttonSave").PerformClick();
        }

        [Fact]
        public void NewConnectionIsSavedAsDefaultAndReadBackOnTheNextStart()
        {
            using (CConnectionConfig Editor = new CConnectionConfig())
            {
                Editor.Show();
                Enter(Editor, "Dev", "127.0.0.1", "http://127.0.0.1:8080/presto/");

                Assert.Equal("Dev", Editor.pLastModifiedConn.sName);
            }

            // Reading the file again stands for the next start of the program.
            CConnectionList.ConnectionFilePath = m_sFile;
            CPrestoConnection Read = CConnectionList.GetConnectionByName("Dev");
            Assert.NotNull(Read);
            Assert.Equal("127.0.0.1", Read.sServerLocation);
            Assert.Equal("http://127.0.0.1:8080/presto/", Read.ContentsURL);
            Assert.Same(Read, CConnectionList.CurrentConnection);
            // The main window lists only connections marked with this client's server version.
            Assert.Equal(CSystemConstant.serverVersionCode, Read.sServerVersion);
        }

        [Theory]
        [InlineData("", "127.0.0.1")]
        [InlineData("Test", "")]
        [InlineData("dev", "127.0.0.2")]
        public void ConnectionWithoutNameOrHostOrWithATakenNameIsRefused(string sName, string sHost)
        {
            using (CConnectionConfig Editor = new CConnectionConfig())
            {
                Editor.Show();
                Enter(Editor, "Dev", "127.0.0.1", "");
                // A refused entry must leave the file untouched, so its write time must not
                // change.
                DateTime dtSaved = File.GetLastWriteTimeUtc(m_sFile);

                // "dev" against the saved "Dev" shows that names clash regardless of case.
                Enter(Editor, sName, sHost, "");

                Assert.Single(CConnectionList.Connections.GetConnections());
                Assert.Equal("Dev", Editor.pLastModifiedConn.sName);
                Assert.Equal(dtSaved, File.GetLastWriteTimeUtc(m_sFile));
            }
        }
    }
}
