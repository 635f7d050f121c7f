/*
 * Wraps the browser-side macro recorder and player, and keeps a list of macro links for a Presto
 * connection. Recording is driven through script calls into the Presto browser: StartRecording
 * sets a local flag only after the recorder starts, and StopRecording stops it, reads the recorded
 * text back and offers it for saving. Every browser call first checks that the browser is ready
 * and not busy. The macro list is filled either one entry at a time through AddMacro or replaced
 * wholesale by LoadMacroList.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebViewManager;

namespace Meldator
{
    /// <summary>
    /// A container for all the macros associated with a Presto connection.
    /// </summary>
    public class MacroManager
    {
        #region Private Variables

        /// <summary>
        /// True only between a successful start script and a successful stop-and-extract; it blocks
        /// a second start and turns StopRecording into a no-op when false.
        /// </summary>
        private bool m_bRecordingMacro;

        /// <summary>
        /// Holds only name and changed state per macro, not macro content.
        /// </summary>
        private List<MacroLink> m_sMacroList = new List<MacroLink>();

        #endregion Private Variables

        #region Constructors

        /// <summary>
        /// Creates a new, empty macro manager
        /// </summary>
        public MacroManager()
        {
        }

        #endregion Constructors

        #region Public Methods

        public bool IsRecordingMacro => m_bRecordingMacro;

        /// <summary>
        /// Gets the number of macros in this manager
        /// </summary>
        public int GetMacroCount()
        {
            return m_sMacroList.Count;
        }

        public async Task StartRecording(IntPtr ParentHandle)
        {
            if (m_bRecordingMacro)
            {
                // Refusing here keeps the browser recorder from being restarted while its current
                // content is still unsaved.
                await MessageBoxAsync.Show(ParentHandle, "Cannot start macro recording: a macro is already in progress.",
                    "Macro Error", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            if (CPrestoWebBrowser.IsBusy || !CPrestoWebBrowser.IsReady)
            {
                await MessageBoxAsync.Show(ParentHandle, "Browser control not ready, macro recording not started.",
                    "Macro Error", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            try
            {
                // The flag is set only after this call returns, so a failed start leaves the
                // manager not recording.
                await CPrestoWebBrowser.InvokePrestoScript("eval", "CMacroRecorder.GetMacroRecorder().Start();");
                m_bRecordingMacro = true;
            }
            catch (Exception e)
            {
                // Failures reach the caller as a plain Exception carrying only the original
                // message.
                throw new Exception(e.Message);
            }
        }

        public async Task StopRecording(IntPtr ParentHandle, bool bDiscardContent)
        {
            if (!m_bRecordingMacro)
            {
                return;
            }

            if (CPrestoWebBrowser.IsBusy || !CPrestoWebBrowser.IsReady)
            {
                // Returning here leaves the flag set, so a later call can still stop the
                // recording.
                await MessageBoxAsync.Show(ParentHandle, "Browser control not ready, macro recording not started.",
                    "Macro Error", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            try
            {
                // Stop must run before reading m_sMacro so the recorder has finished writing the
                // macro text.
                await CPrestoWebBrowser.InvokePrestoScript("eval", "CMacroRecorder.GetMacroRecorder().Stop();");

                // Extract macro content from the browser script engine
                var macro =
                    await CPrestoWebBrowser.InvokePrestoScript("eval", "CMacroRecorder.GetMacroRecorder().m_sMacro;") as
                        string;
                m_bRecordingMacro = false;

                // The flag is already cleared, so discarding still ends the recording; only the
                // save dialog is skipped.
                if (bDiscardContent)
                {
                    return;
                }

                // An empty recording opens no save dialog.
                if (macro != "")
                {
                    await new CSaveMacroForm(macro).ShowDialogAsync();
                }
            }
            catch (Exception exception)
            {
                await MessageBoxAsync.Show(ParentHandle,
                    "There was an error saving the Macro. Please try again or contact Technical Support.\n\nException Details:\n" +
                    exception.Message, @"Presto",
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        public async Task PlayMacro(IntPtr ParentHandle, string sMacroName)
        {
            if (CPrestoWebBrowser.IsBusy || !CPrestoWebBrowser.IsReady)
            {
                await MessageBoxAsync.Show(ParentHandle, "Browser control not ready, macro wasn't run.",
                    "Macro Error", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            try
            {
                // The name goes inside a single-quoted script literal, so it is escaped first; for
                // example, Bob's becomes Bob\'s.
                await CPrestoWebBrowser.InvokePrestoScript("eval",
                    "CMacroPlayer.GetMacroPlayer().Play('" + EscapeScriptString(sMacroName) + "'); ");
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Adds a macro to this manager
        /// </summary>
        /// <param name="Macro">The macro to add</param>
        public void AddMacro(CMacro Macro)
        {
            // Only the name and Changed flag are kept; the CMacro itself is not stored.
            m_sMacroList.Add(new MacroLink(Macro.sName, Macro.Changed));
        }

        /// <summary>
        /// Gets the names of the macros in this manager
        /// </summary>
        /// <returns>The names of the macros in this manager</returns>
        public List<MacroLink> GetMacroList()
        {
            // Returns the live list, so callers see and make changes to the manager's own entries.
            return m_sMacroList;
        }

        /// <summary>
        /// Loads the list of macros from the profile
        /// </summary>
        public void LoadMacroList()
        {
            // Replaces the list object, so lists fetched earlier through GetMacroList no longer
            // reflect the manager.
            m_sMacroList = CPrestoConv.Instance.GetMacroList();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Escapes a value for use inside a single-quoted script string
        /// </summary>
        private static string EscapeScriptString(string sValue)
        {
            if (string.IsNullOrEmpty(sValue))
            {
                return string.Empty;
            }

            // Backslashes are doubled first so the backslashes added for quotes and line breaks
            // are not doubled again.
            return sValue.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        #endregion Private Methods
    }
}
