using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Meldator;
using Meldator.SettingsForms;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The IDE's own config: changed from the settings tab and the hidden settings of the main
    /// window, saved, and read again as on the next start. The config files found before are put
    /// back afterwards.
    /// </summary>
    [Collection("CConnectionList")]
    public class IdeConfigTests : IDisposable
    {
        /// <summary>
        /// This is the file the current version reads and writes. The 1.7 file is the older
        /// version's file, which is read when this one is missing.
        /// </summary>
        private static readonly string s_sCurrent = CSystemConstant.CONFIG_FILE_PATH + @"IdeConfig_" + CSystemConstant.CONFIG_FILE_VERSION + ".xml";
        private static readonly string s_sOlder = CSystemConstant.CONFIG_FILE_PATH + @"IdeConfig_1.7.xml";
        /// <summary>
        /// A null value marks a file that did not exist, so Dispose deletes it.
        /// </summary>
        private readonly Dictionary<string, byte[]> m_Saved = new Dictionary<string, byte[]>();

        public IdeConfigTests()
        {
            StartTests.Started();
            // The backup is included because every save in these tests writes one.
            foreach (string sFile in new[] { s_sCurrent, s_sCurrent + ".bak", s_sOlder })
                m_Saved[sFile] = File.Exists(sFile) ? File.ReadAllBytes(sFile) : null;
        }

        public void Dispose()
        {
            foreach (KeyValuePair<string, byte[]> File in m_Saved)
            {
                if (File.Value != null)
                    System.IO.File.WriteAllBytes(File.Key, File.Value);
                else
                    System.IO.File.Delete(File.Key);
            }
            // Reloading after the restore keeps the test's values out of the config that later
            // tests see.
            Reload();
        }

        /// <summary>Forgets the loaded config, so the next read loads it from disk as a new start does.</summary>
        private static CIdeConfiguration Reload()
        {
            return StartTests.OnUi(() =>
            {
                // Clearing the cached static makes LoadedConfig read from disk, as a fresh start
                // does.
                typeof(CIdeConfigManager).GetField("m_LoadedConfig", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                return CIdeConfigManager.LoadedConfig;
            });
        }

        [Fact]
        public void SettingsTabChangeIsSavedAndReadOnTheNextStart()
        {
            // A value that differs from the current one is picked, 8 if it is 7 and 7 otherwise,
            // so the save is a real change.
            int nTimeout = StartTests.OnUi(() => CIdeConfigManager.LoadedConfig.ApiTimeout) == 7 ? 8 : 7;

            StartTests.Click("settingsContainerToolStripMenuItem_Click");
            SettingsContainerForm Settings = null;
            // This polls up to 200 times at 100 ms, about 20 s.
            for (int i = 0; i < 200 && Settings == null; i++, Thread.Sleep(100))
                Settings = StartTests.OnUi(() => StartTests.Inside<SettingsContainerForm>(StartTests.Main.tabControlMain).FirstOrDefault());
            Assert.NotNull(Settings);

            // Offline (no session), the tabs are the server's and the IDE's.
            TabControl Tabs = StartTests.OnUi(() => Settings.Controls.Find("tabControl1", true).OfType<TabControl>().Single());
            Assert.Equal(new[] { "Server", "IDE Settings" }, StartTests.OnUi(() => Tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));

            IdeSettingsForm Ide = StartTests.OnUi(() => StartTests.Inside<IdeSettingsForm>(Tabs.TabPages[1]).Single());
            Assert.True(StartTests.OnUi(() =>
            {
                Ide.Controls.Find("numericUpDownApiTimeout", true).OfType<NumericUpDown>().Single().Value = nTimeout;
                return Ide.SaveSettings();
            }));

            Assert.True(File.Exists(s_sCurrent + ".bak"));
            Assert.Equal(nTimeout, Reload().ApiTimeout);
            // Removing the settings tab lets a later test open it afresh.
            StartTests.OnUi(() => { StartTests.Main.tabControlMain.TabPages.Remove(StartTests.Main.tabControlMain.TabPages["TabPageSettings"]); return 0; });
        }

        [Fact]
        public void HiddenSettingsOkSavesThemForTheNextStart()
        {
            bool bDeveloperMode = StartTests.OnUi(() => CIdeConfigManager.LoadedConfig.DeveloperMode);

            // Ctrl+F11
            StartTests.Click("IdeSettingsToolStripMenuItem_Click");
            HiddenSettingsForm Hidden = StartTests.WaitForForm<HiddenSettingsForm>();
            StartTests.OnUi(() =>
            {
                Hidden.Controls.Find("checkBoxDevMode", true).OfType<CheckBox>().Single().Checked = !bDeveloperMode;
                Hidden.Controls.Find("buttonOk", true).OfType<Button>().Single().PerformClick();
                return 0;
            });
            // This waits up to about 10 s for the window to close before the saved file is read.
            for (int i = 0; i < 100 && StartTests.OnUi(() => Hidden.Visible); i++)
                Thread.Sleep(100);

            Assert.Equal(!bDeveloperMode, Reload().DeveloperMode);
        }

        [Fact]
        public void OlderVersionsFileIsReadWhenThisVersionsIsMissing()
        {
            StartTests.OnUi(() => { CIdeConfigManager.LoadedConfig.ApiTimeout = 9; CIdeConfigManager.SetChanged(); return CIdeConfigManager.SaveConfig(); });
            // Only the older version's file is left, holding 9.
            File.Copy(s_sCurrent, s_sOlder, true);
            File.Delete(s_sCurrent);
            File.Delete(s_sCurrent + ".bak");

            Assert.Equal(9, Reload().ApiTimeout);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BackupIsReadWhenThisVersionsFileIsMissingOrCutShort(bool bMissing)
        {
            // Two saves: the backup holds the first.
            foreach (int nTimeout in new[] { 9, 10 })
                StartTests.OnUi(() => { CIdeConfigManager.LoadedConfig.ApiTimeout = nTimeout; CIdeConfigManager.SetChanged(); return CIdeConfigManager.SaveConfig(); });
            byte[] Current = File.ReadAllBytes(s_sCurrent);
            File.Delete(s_sOlder);
            if (bMissing)
                File.Delete(s_sCurrent);
            else
                File.WriteAllBytes(s_sCurrent, Current.Take(Current.Length / 2).ToArray());

            // 9 can only come from the backup, since the current file held 10.
            Assert.Equal(9, Reload().ApiTimeout);
        }
    }
}
