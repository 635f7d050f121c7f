using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    /* Maintains a list of zero or more global rules
     * and has methods for manipulating that list. */
    public class CGlobalRulesList
    {
        #region Private Members
        /// <summary>
        /// Replaced wholesale on reload and delete, so the read-only views handed out by Rules go
        /// stale afterwards.
        /// </summary>
        private List<CGlobalRule> m_Rules;
        private List<string> m_XmlFilesPendingDelete;

        #endregion
        #region Constructors
        public CGlobalRulesList()
        {
            m_Rules = new List<CGlobalRule>();
            m_XmlFilesPendingDelete = new List<String>();
            // -1 means no rule is selected.
            SelectedIndex = -1;
        }
        public CGlobalRulesList(List<CGlobalRule> Rules)
        {
            m_Rules = Rules;
            m_XmlFilesPendingDelete = new List<String>();
            SelectedIndex = -1;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Clears the rules and pending deletes before parsing, so on failure the list is left
        /// empty and LastError holds the parser message.
        /// </summary>
        public bool ReloadFromFile(string sFileContents)
        {
            m_XmlFilesPendingDelete.Clear();
            m_Rules.Clear();

            // The previous selection is restored only after a successful parse; empty input and
            // parse errors leave it at -1.
            int nTmpSelected = SelectedIndex;
            SelectedIndex = -1;

            // Empty or null contents count as a valid, empty rule list.
            if (string.IsNullOrEmpty(sFileContents))
                return true;

            try
            {
                // A JSON literal null deserializes to a null list, leaving m_Rules null for later
                // calls.
                m_Rules = JsonConvert.DeserializeObject<List<CGlobalRule>>(sFileContents);
            }
            catch (Exception e)
            {

                LastError = e.Message;
                return false;
            }

            SelectedIndex = nTmpSelected;

            return true;
        }
        public bool IsRuleEnabledAt(int nIdx)
        {
            if (!IsIndexInBounds(nIdx))
                return false;

            return m_Rules[nIdx].Enabled;
        }
        public void ToggleRuleAt(int nIdx, bool bEnabled)
        {
            if (!IsIndexInBounds(nIdx))
                return;

            // Enable or disable the rule
            m_Rules[nIdx].Enabled = bEnabled;
        }
        public CGlobalRule GetRuleAt(int nIdx)
        {
            if (!IsIndexInBounds(nIdx))
                return null;

            return m_Rules[nIdx];
        }

        /// <summary>
        /// Adds the given rule to our rules list and returns the index of that rule upon
        /// successful addition.
        /// </summary>
        /// <param name="Rule"></param>
        /// <returns></returns>
        public int AddRule(CGlobalRule Rule)
        {
            if (Rule == null)
                return -1;

            m_Rules.Add(Rule);
            // IndexOf finds the first occurrence, so adding a rule already in the list returns its
            // earlier index.
            return m_Rules.IndexOf(Rule);
        }

        /// <summary>
        /// Takes the name of a rule and determines if it is a unique string when
        /// compared to the names of other rules in the list. 
        /// </summary>
        /// <param name="sName"> Name to check. </param>
        /// <param name="nIndexOfTestedRule"> Index of the rule whom we're testing for
        ///  unique-ness. </param>
        /// <returns> true if that name isn't being used by another rule, false otherwise. </returns>
        public bool IsRuleNameUnique(string sName, int nIndexOfTestedRule)
        {
            // The comparison ignores case. The tested rule's own entry is skipped by position, so
            // renaming a rule to its current name stays unique. Rules with a null Name, or a null
            // sName, would throw here.
            return m_Rules.FindIndex(
                 Rule => Rule.Name.ToLower() == sName.ToLower()
                 && (m_Rules.IndexOf(Rule) != nIndexOfTestedRule)
             ) < 0;
        }
        public void DeleteRulesAt(List<int> IndicesToDelete)
        {
            if (IndicesToDelete == null
                || IndicesToDelete.Count == 0)
                return;

            // xml files associated with the deleted rule(s) will be cleaned up when
            // the changes are 1) saved in the list, and 2) the list is saved to file
            FlagDeletedRulesXmlFilesForCleanup(IndicesToDelete);
            RemoveRulesFromList(IndicesToDelete);
        }

        /// <summary>
        /// Remove all of the names of any xml files flagged for deletion.
        /// </summary>
        public void ClearXmlFilesPendingDelete()
        {
            m_XmlFilesPendingDelete.Clear();
        }
        /// <summary>
        /// Moves the rule at the specified index to the desired index.
        /// </summary>
        /// <param name="nOriginalIndex"> Index of the rule to move. </param>
        /// <param name="nNewIndex"> Index to move it to. </param>
        public void MoveRule(int nOriginalIndex, int nNewIndex)
        {
            // make sure the indices are in bounds
            if (!IsIndexInBounds(nOriginalIndex))
                return;

            if (!IsIndexInBounds(nNewIndex))
                return;

            var cTmp = m_Rules[nOriginalIndex];
            m_Rules.RemoveAt(nOriginalIndex);
            m_Rules.Insert(nNewIndex, cTmp);

            SelectedIndex = nNewIndex;
        }

        /// <summary>
        /// Renames every rule's file from its current name and reports whether any changed, queuing
        /// the old file names for deletion.
        /// </summary>
        public bool UpdateFileNames()
        {
            bool bChangesMade = false;

            foreach (CGlobalRule Rule in m_Rules)
            {
                // Uses |= rather than || so every rule is updated even after the first change is
                // found.
                bChangesMade |= UpdateRuleFileName(Rule);
            }

            return bChangesMade;
        }
        #endregion
        #region Private Methods

        private void FlagDeletedRulesXmlFilesForCleanup(List<int> SelectedIndices)
        {
            foreach (var nIdx in SelectedIndices)
            {
                if (!IsIndexInBounds(nIdx))
                    continue;

                string sXmlFile = m_Rules[nIdx].FileName;

                if (string.IsNullOrEmpty(sXmlFile))
                    continue;

                m_XmlFilesPendingDelete.Add(sXmlFile);
            }
        }

        private void RemoveRulesFromList(List<int> IndicesToDelete)
        {
            List<CGlobalRule> NewRuleList = new List<CGlobalRule>();

            for (int i = 0; i < m_Rules.Count; i++)
            {
                if (IndicesToDelete.Contains(i))
                    continue;

                NewRuleList.Add(m_Rules[i]);
            }

            m_Rules = NewRuleList;
        }

        private bool UpdateRuleFileName(CGlobalRule Rule)
        {
            string sOldFileName = Rule.FileName;

            // attempt to update the rule's file name
            Rule.UpdateFileNameFromRuleName();

            // no changes were made, return false
            if (sOldFileName == Rule.FileName)
                return false;

            // flag the old file for deletion
            if (!string.IsNullOrEmpty(sOldFileName))
                m_XmlFilesPendingDelete.Add(sOldFileName);

            return true;
        }

        /// <summary>
        /// Determines whether a given zero-based index is valid for the current
        /// list of rules.
        /// </summary>
        /// <param name="nIdx"></param>
        /// <returns> true if the index is valid, false otherwise. </returns>
        private bool IsIndexInBounds(int nIdx)
        {
            return (nIdx >= 0 && nIdx < m_Rules.Count);
        }
        #endregion
        #region Public Accessors
        public IList<CGlobalRule> Rules
        {
            get { return m_Rules.AsReadOnly(); }
        }

        public IList<String> XmlFilesPendingDelete
        {
            get { return m_XmlFilesPendingDelete.AsReadOnly(); }
        }
        public int SelectedIndex { get; set; }
        public string LastError { get; set; }
        #endregion
    }
}
