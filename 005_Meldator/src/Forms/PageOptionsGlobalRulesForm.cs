/*
 * Edits a list of global rules kept in one JSON file in a remote folder, where each rule can also
 * own an XML page config shown in the property grid. ResetForm downloads the JSON through
 * CUiDownloadHelper, and OnGlobalRulesLoaded parses it into m_GlobalRules and rebuilds the rules
 * list view. Each row's Tag holds a model index, and row positions differ from model indices when
 * the text filter hides rules. Selecting a rule fills the label, criteria and option panes with
 * m_bProgrammaticChange raised, so the fills are not recorded as edits; user edits set flags on
 * the rule and on the form. Saving runs three background steps in a fixed chain: upload the JSON,
 * delete the XML files of removed rules, then upload changed XML configs, with each callback
 * starting the next and success reloading the whole form.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Meldator.Forms.PageOptionsGlobalRules;
using Meldator.Forms.PageOptionsGlobalRules.Helpers;
using Meldator.HelperClasses;
using Meldator.HelperClasses.Types;
using Meldator.Properties;
using Newtonsoft.Json;

#endregion

namespace Meldator.Forms
{
    public partial class PageOptionsGlobalRulesForm : Form
    {
        #region Private Member Variables

        /// <summary>
        /// Model list of rules; every rules row's Tag is an index into it, and it also carries
        /// SelectedIndex and the XML file names waiting to be deleted on save.
        /// </summary>
        private CGlobalRulesList m_GlobalRules;

        /// <summary>
        /// Remote folder, read from CEnvConfiguration on each reload and joined by plain string
        /// concatenation to the JSON name and to each rule's XML file name, with no separator added
        /// here.
        /// </summary>
        private string m_sFolderPath;
        private string m_sJsonFileName;
        /// <summary>
        /// Non-null exactly while a wait window is shown; OpenWaitForm reuses it to change the
        /// text, CloseWaitForm nulls it, and PromptSaveChanges polls it to learn when a save chain
        /// has ended.
        /// </summary>
        private WaitWindow m_WaitForm;

        /// <summary>
        /// Rule whose XML config is being downloaded, read by OnPageConfigLoaded when the download
        /// callback arrives and set back to null on each exit from that callback.
        /// </summary>
        private CGlobalRule m_LoadingRule;
        /// <summary>
        /// True while unsaved edits exist; SetUIChangesPendingState is the only writer after
        /// construction and keeps the Save and Cancel buttons and the main form's tab status in
        /// step with it.
        /// </summary>
        private bool m_bHasPendingChanges;
        /// <summary>
        /// Raised while code fills controls and while a rule row is dragged, so the name,
        /// description, stop-processing, logic, rule selection and property grid handlers return
        /// without treating the change as a user edit.
        /// </summary>
        private bool m_bProgrammaticChange;
        /// <summary>
        /// Set when rule membership, order or a rule's JSON-held fields change; SaveJsonFile skips
        /// the JSON upload when it is false.
        /// </summary>
        private bool m_bJsonSaveRequired;

        /// <summary>
        /// Key passed to the main form's SetTabChangedStatus to show that this page has unsaved
        /// changes.
        /// </summary>
        private const string TABNAME = @"GlobalRulesPageOptions";

        private PropertyGridKeyDownPropagator m_GridKeyDownPropagator;

        #endregion

        /// <summary>
        /// Used to disable the list, filter and rule buttons while a download or save is in flight.
        /// </summary>
        private bool IsWaitDialogOpen => m_WaitForm != null;

        /// <summary>
        /// Only sets defaults here; the rules are loaded when the form is shown, through ResetForm.
        /// </summary>
        public PageOptionsGlobalRulesForm()
        {
            InitializeComponent();

            m_GlobalRules = new CGlobalRulesList();
            m_sJsonFileName = @"globalrules.json";
            m_bHasPendingChanges = false;
            m_bProgrammaticChange = false;
            m_bJsonSaveRequired = false;

            // Set up to propagate initial delete key KeyDown event to
            // property grid when delete key pressed on filter textbox
            m_GridKeyDownPropagator = new PropertyGridKeyDownPropagator(propertyGridExPageOptions);
        }

        #region Event Handlers

        #region Form Events

        /// <summary>
        /// Each time the form is shown the panes are blanked and the rules are downloaded again,
        /// and the downloaded list replaces whatever m_GlobalRules held.
        /// </summary>
        private void PageOptionsGlobalRulesForm_Shown(object sender, EventArgs e)
        {
            ResetForm();
        }

        #endregion

        #region Button Events

        private void buttonNewRule_Click(object sender, EventArgs e)
        {
            // Add new global rule to list and select it
            AddAndSelectNewRule();

            // As soon as new global rule is created
            // put cursor into its Label/Rule Name and
            // highlight it so it's easy to re-enter the name we want
            SelectRuleNameTextBox();
        }

        /// <summary>
        /// Deletes by model indices read from the selected rows' Tags, so hidden filtered rows are
        /// not touched. ClearRuleInfo blanks the panes; the reload then selects the row of
        /// m_GlobalRules.SelectedIndex, or row 0 if that rule has no row, and that selection fills
        /// the panes again.
        /// </summary>
        private void buttonDeleteRule_Click(object sender, EventArgs e)
        {
            m_GlobalRules.DeleteRulesAt(GetSelectedIndices(listViewRules.SelectedItems));
            ClearRuleInfo();
            ReloadRulesListView();
            // The whole-list flag is used rather than a per-rule flag because list membership
            // changed.
            FlagJsonChanges();
        }


        /// <summary>
        /// Save starts the background chain; PromptSaveChanges reaches the same Save when the user
        /// leaves with edits.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (!m_bHasPendingChanges)
            {
                return;
            }

            Save();
        }

        /// <summary>
        /// Cancel discards in-memory edits by downloading the rules again rather than undoing
        /// anything locally.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ResetForm();
        }

        /// <summary>
        /// Moves the first selected rule to the model index of the row above it. With a filter
        /// active that row need not be the model neighbour: visible Tags 1, 4, 7 with the row of 7
        /// selected move model rule 7 to index 4.
        /// </summary>
        private void buttonMoveRuleUp_Click(object sender, EventArgs e)
        {
            if (listViewRules.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = listViewRules.SelectedItems[0];
            if (item.Index == 0)
            {
                return;
            }

            MoveRule(GetTag(item), GetTag(listViewRules.Items[item.Index - 1]));
            FlagJsonChanges();
        }

        private void buttonMoveRuleDown_Click(object sender, EventArgs e)
        {
            if (listViewRules.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = listViewRules.SelectedItems[0];
            // The bound is the last visible row, so with a filter the rule can only move as far as
            // the last shown rule's model index.
            if (item.Index == listViewRules.Items.Count - 1)
            {
                return;
            }

            MoveRule(GetTag(item), GetTag(listViewRules.Items[item.Index + 1]));
            FlagJsonChanges();
        }

        /// <summary>
        /// Criteria rows are never filtered and are added in order, so a row's position equals its
        /// criterion index and Index is passed directly.
        /// </summary>
        private void buttonMoveCriterionUp_Click(object sender, EventArgs e)
        {
            if (listViewCriteria.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = listViewCriteria.SelectedItems[0];
            if (item.Index == 0)
            {
                return;
            }

            MoveMatchingCriterion(item.Index, item.Index - 1);
            // Criterion order is held on the rule and saved with it in the JSON, so the rule's
            // JSON flag is set.
            FlagSelectedRuleJsonChanges();
        }

        private void buttonMoveCriterionDown_Click(object sender, EventArgs e)
        {
            if (listViewCriteria.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = listViewCriteria.SelectedItems[0];
            if (item.Index == listViewCriteria.Items.Count - 1)
            {
                return;
            }

            MoveMatchingCriterion(item.Index, item.Index + 1);
            FlagSelectedRuleJsonChanges();
        }

        /// <summary>
        /// The criterion is later replaced at Rule.SelectedCriterionIndex, which
        /// listViewCriteria_SelectedIndexChanged keeps equal to the selected criterion row's Tag.
        /// </summary>
        private void buttonEditCriterion_Click(object sender, EventArgs e)
        {
            if (listViewRules.SelectedItems.Count == 0 || listViewCriteria.SelectedItems.Count == 0)
            {
                return;
            }

            int nRuleIdx = GetTag(listViewRules.SelectedItems[0]);
            var Rule = m_GlobalRules.GetRuleAt(nRuleIdx);
            if (Rule == null)
            {
                return;
            }

            int nCriterionIdx = GetTag(listViewCriteria.SelectedItems[0]);
            // A CNullMatchingCriterion result is how a cancelled dialog is told apart from an
            // edited criterion.
            var Criterion = Rule.GetMatchingCriterionAt(nCriterionIdx);

            var RuleForm = ShowEditCriterionDialog(EditCriterionDialogMode.UPDATE, Rule, Criterion);
            if (RuleForm is CNullMatchingCriterion)
            {
                // Dialog cancelled
                return;
            }

            UpdateMatchingCriterion(Rule, RuleForm);
        }

        /// <summary>
        /// Reads SelectedItems[0] with no count check; the Add button is enabled only when
        /// SetRuleSelectedUIState sees exactly one selected rule.
        /// </summary>
        private void buttonAddCriterion_Click(object sender, EventArgs e)
        {
            int nRuleIdx = GetTag(listViewRules.SelectedItems[0]);
            var Rule = m_GlobalRules.GetRuleAt(nRuleIdx);
            if (Rule == null)
            {
                return;
            }

            // A new CNullMatchingCriterion is the dialog's starting value in ADD mode.
            var RuleForm = ShowEditCriterionDialog(EditCriterionDialogMode.ADD, Rule, new CNullMatchingCriterion());
            if (RuleForm is CNullMatchingCriterion)
            {
                // Dialog cancelled
                return;
            }

            AddMatchingCriterion(Rule, RuleForm);
        }

        /// <summary>
        /// Removes every selected criterion by Tag, then rebuilds the criteria list, which selects
        /// row 0 when SelectedCriterionIndex no longer matches a row, and selects nothing when the
        /// list is empty.
        /// </summary>
        private void buttonRemoveCriterion_Click(object sender, EventArgs e)
        {
            if (listViewCriteria.SelectedItems.Count == 0 || listViewRules.SelectedItems.Count == 0)
            {
                return;
            }

            int nRuleIdx = GetTag(listViewRules.SelectedItems[0]);
            var Rule = m_GlobalRules.GetRuleAt(nRuleIdx);
            if (Rule == null)
            {
                return;
            }

            Rule.DeleteMatchingCriteriaAt(GetSelectedIndices(listViewCriteria.SelectedItems));
            ReloadMatchingCriteriaListView(Rule);

            FlagSelectedRuleJsonChanges();
        }

        #endregion

        #region Reload Timer Events

        /// <summary>
        /// Rebuilding the rules list reapplies the filter text inside FilterAndAddRule and
        /// reselects the current rule if it is still shown.
        /// </summary>
        private void textBoxFilterRules_DelayedTextChanged(object sender, EventArgs e)
        {
            // Format globalrules list view
            ReloadRulesListView();
        }

        #endregion

        #region List View Events

        /// <summary>
        /// Shared by both list views: every column resize is cancelled and the width is pinned to
        /// its current value, so users cannot drag column widths.
        /// </summary>
        private void listView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            var oListView = sender as System.Windows.Forms.ListView;
            e.NewWidth = oListView.Columns[e.ColumnIndex].Width;
            e.Cancel = true;
        }


        /// <summary>
        /// With Ctrl or Shift held the click is treated as multi-selection and the check is
        /// reverted. The model is updated on both paths with NewValue, which equals the current
        /// state after a revert.
        /// </summary>
        private void listViewRules_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Prevent check if user holding down control or shift - may just be multi-select
            if (ModifierKeys.HasFlag(Keys.Control) || ModifierKeys.HasFlag(Keys.Shift))
            {
                e.NewValue = e.CurrentValue;
            }
            else
            {
                // The toggled row's position is passed so the rule that was clicked is flagged,
                // even when it is not the selected row.
                FlagSelectedRuleJsonChanges(e.Index);
            }

            // e.Index is a row position; the Tag converts it to the model index.
            int nIdx = GetTag(listViewRules.Items[e.Index]);
            m_GlobalRules.ToggleRuleAt(nIdx, e.NewValue == CheckState.Checked);
        }

        /// <summary>
        /// After ItemCheck has run, the checkbox is set from the model's enabled state, so a
        /// reverted toggle leaves the box matching the rule.
        /// </summary>
        private void listViewRules_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            bool bCheckContains = m_GlobalRules.IsRuleEnabledAt(GetTag(e.Item));
            e.Item.Checked = bCheckContains;
        }

        /// <summary>
        /// Skipped during PopulateRuleInfo and while a rule is being dragged, so selection changes
        /// caused by code or by the drag do not repopulate the panes.
        /// </summary>
        private void listViewRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bProgrammaticChange)
            {
                return;
            }

            // Criterion buttons start disabled; PopulateRuleInfo then rebuilds the criteria list,
            // and selecting a row there enables them again through
            // listViewCriteria_SelectedIndexChanged.
            SetRuleSelectedUIState(listViewRules.SelectedItems.Count);
            SetMatchingCriterionUIState(0);

            // Check we have selected a global rule. If not fixup the property grid
            // Fixup currently selected global rule
            if (listViewRules.SelectedItems.Count == 0)
            {
                // With no rule selected, a blank CGlobalRule fills the panes.
                PopulateRuleInfo();
                return;
            }

            int nSelectedIdx = GetTag(listViewRules.SelectedItems[0]);
            // Stored so ReloadRulesListView can select the same rule again after a rebuild.
            m_GlobalRules.SelectedIndex = nSelectedIdx;

            var Rule = m_GlobalRules.GetRuleAt(nSelectedIdx);
            PopulateRuleInfo(Rule);
        }

        /// <summary>
        /// Has no m_bProgrammaticChange check, so the selection made by
        /// ReloadMatchingCriteriaListView also updates SelectedCriterionIndex.
        /// </summary>
        private void listViewCriteria_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetMatchingCriterionUIState(listViewCriteria.SelectedItems.Count);
            if (listViewCriteria.SelectedItems.Count == 0 || listViewRules.SelectedItems.Count == 0)
            {
                return;
            }

            int nSelectedRule = GetTag(listViewRules.SelectedItems[0]);
            var Rule = m_GlobalRules.GetRuleAt(nSelectedRule);
            if (Rule == null)
            {
                return;
            }

            int nSelectedCriterion = GetTag(listViewCriteria.SelectedItems[0]);
            // Edit and Update use this index to find the criterion to replace.
            Rule.SelectedCriterionIndex = nSelectedCriterion;
        }

        #endregion

        #region Group Box Label Events

        /// <summary>
        /// Runs on every keystroke. The model name changes only when the trimmed text passes
        /// ValidateRuleName; a failing name keeps the rule's last valid name while the error state
        /// disables Save, New, moves, the list and the filter.
        /// </summary>
        private void textBoxRuleName_TextChanged(object sender, EventArgs e)
        {
            if (m_bProgrammaticChange)
            {
                return;
            }

            string sText = textBoxRuleName.Text.Trim();
            // Needs a selected rule row; the label group box is enabled only when exactly one rule
            // is selected.
            int nSelectedIdx = GetTag(listViewRules.SelectedItems[0]);
            if (!ValidateRuleName(sText, nSelectedIdx))
            {
                return;
            }

            var Rule = m_GlobalRules.GetRuleAt(nSelectedIdx);
            if (Rule == null)
            {
                return;
            }

            Rule.Name = sText;
            // Only the selected row's name column is rewritten, instead of rebuilding the whole
            // list.
            UpdateSelectedRuleListViewName(sText);

            FlagSelectedRuleJsonChanges();
        }

        private void richTextBoxDescription_TextChanged(object sender, EventArgs e)
        {
            if (m_bProgrammaticChange)
            {
                return;
            }

            int nSelectedIdx = GetTag(listViewRules.SelectedItems[0]);
            var Rule = m_GlobalRules.GetRuleAt(nSelectedIdx);
            if (Rule == null)
            {
                return;
            }

            // Stored trimmed, so leading and trailing whitespace is not kept in the model,
            // although the box still shows it.
            Rule.Description = richTextBoxDescription.Text.Trim();

            FlagSelectedRuleJsonChanges();
        }

        private void checkBoxStopProcessing_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bProgrammaticChange)
            {
                return;
            }

            int nSelectedIdx = GetTag(listViewRules.SelectedItems[0]);
            var Rule = m_GlobalRules.GetRuleAt(nSelectedIdx);
            if (Rule == null)
            {
                return;
            }
            Rule.StopProcessing = checkBoxStopProcessing.Checked;

            FlagSelectedRuleJsonChanges();
        }

        #endregion

        #region Group Box Matching Criteria Events

        private void comboBoxLogic_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bProgrammaticChange)
            {
                return;
            }

            int nSelectedIdx = GetTag(listViewRules.SelectedItems[0]);
            var Rule = m_GlobalRules.GetRuleAt(nSelectedIdx);
            if (Rule == null)
            {
                return;
            }
            // Stores the combo text, AND or OR; PopulateMatchingCriteriaGroupBox upper-cases the
            // stored value to find that item again.
            Rule.FilterLogic = comboBoxLogic.SelectedItem.ToString();

            FlagSelectedRuleJsonChanges();
        }

        #endregion

        #region Property Grid Events

        /// <summary>
        /// Grid edits change the rule's XML config, not its JSON fields, so they set ConfigChanged,
        /// which makes SaveXmlFiles upload that rule's file.
        /// </summary>
        private void propertyGridExPageOptions_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (m_bProgrammaticChange)
            {
                return;
            }

            FlagSelectedRuleConfigChanges();
        }

        #endregion

        #region Draggable ListView Events

        /// <summary>
        /// ItemDrag raised m_bProgrammaticChange; it is lowered before the early return so a drop
        /// in place also ends the drag.
        /// </summary>
        private void listViewRules_ItemDropped(object sender, ItemDroppedEventArgs e)
        {
            // Clean up after dragging
            m_bProgrammaticChange = false;

            if (e.OriginalIndex == e.NewIndex)
            {
                return;
            }

            // NewIndex is a row position, mapped to a model index through the visible Tags sorted
            // ascending. For example, visible Tags 2, 5 and 9 with NewIndex 1 give target model
            // index 5.
            MoveRule(GetTag(e.Item), listViewRules.Items.Cast<ListViewItem>().Select(Item => GetTag(Item)).OrderBy(n => n).ElementAt(e.NewIndex));
            FlagJsonChanges();
        }

        private void listViewRules_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Stays raised until ItemDropped or ItemDragCancelled lowers it.
            m_bProgrammaticChange = true;
        }

        private void listViewRules_ItemDragCancelled(object sender, EventArgs e)
        {
            // Clean up after dragging
            m_bProgrammaticChange = false;
        }

        /// <summary>
        /// Criteria rows and criterion indices match one to one, so the drag positions go straight
        /// to the rule.
        /// </summary>
        private void listViewCriteria_ItemDropped(object sender, ItemDroppedEventArgs e)
        {
            if (e.OriginalIndex == e.NewIndex)
            {
                return;
            }

            MoveMatchingCriterion(e.OriginalIndex, e.NewIndex);
            FlagSelectedRuleJsonChanges();
        }

        #endregion

        #region Page Management Events

        /// <summary>
        /// DialogResult is set to OK first and changed to Cancel only when IsSafeToLeave refuses,
        /// so the result reports whether the close went ahead.
        /// </summary>
        private void PageOptionsGlobalRulesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This form can close for multiple reasons
            // Various buttons have closed it and that's the initial mode of operation
            // But also, the ui used to call to core system to change back to the
            // original page via a LoadPage call
            // Here, we ensure provided no changes exist - or might be error
            // Or saved as per users choice
            // and only then allow LoadPage to open (closing this form)
            DialogResult = DialogResult.OK;
            if (!IsSafeToLeave())
            {
                e.Cancel = true;
                DialogResult = DialogResult.Cancel;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Three outcomes: nothing pending returns true at once; pending edits with Save disabled
        /// ask whether to stay and fix the errors; otherwise the user chooses to save, leave
        /// without saving, or stay.
        /// </summary>
        public bool IsSafeToLeave()
        {
            if (!m_bHasPendingChanges)
            {
                return true;
            }

            // In error state if has changes but no Save button if bHasChanges true
            if (!buttonSave.Enabled)
            {
                return PromptShouldCancelOnConflictedState();
            }

            return PromptSaveChanges();
        }

        #region UI State

        /// <summary>
        /// Blanks the panes, disables selection-dependent controls and sizes the columns. Save and
        /// Cancel are disabled directly without changing m_bHasPendingChanges, which RefreshUi
        /// resets after the download.
        /// </summary>
        private void SetDefaultUiState()
        {
            PopulateRuleInfo();
            SetRuleSelectedUIState(0);
            SetMatchingCriterionUIState(0);
            FixListViewColumnWidths();

            buttonSave.Enabled = false;
            buttonCancel.Enabled = false;
        }

        /// <summary>
        /// Filter, list and New are disabled only while a wait window is open. The panes and
        /// per-rule buttons need exactly one selected rule, while Delete accepts any count above
        /// zero; for example, two selected rows with no wait window enable Delete but disable the
        /// panes.
        /// </summary>
        private void SetRuleSelectedUIState(int nNumSelectedRules)
        {
            bool bIsWaitDialogOpen = IsWaitDialogOpen;
            textBoxFilterRules.Enabled = !bIsWaitDialogOpen;
            listViewRules.Enabled = !bIsWaitDialogOpen;
            buttonNewRule.Enabled = !bIsWaitDialogOpen;

            bool bEnable = nNumSelectedRules == 1 && !bIsWaitDialogOpen;
            groupBoxLabel.Enabled = bEnable;
            groupBoxMatchingCriteria.Enabled = bEnable;
            groupBoxPageOptions.Enabled = bEnable;
            buttonMoveRuleDown.Enabled = bEnable;
            buttonMoveRuleUp.Enabled = bEnable;
            buttonAddCriterion.Enabled = bEnable;

            buttonDeleteRule.Enabled = nNumSelectedRules > 0 && !bIsWaitDialogOpen;
        }

        /// <summary>
        /// Move and Edit act on exactly one criterion; Remove works on any number above zero.
        /// </summary>
        private void SetMatchingCriterionUIState(int nNumSelectedCriteria)
        {
            buttonMoveCriterionDown.Enabled = nNumSelectedCriteria == 1;
            buttonMoveCriterionUp.Enabled = nNumSelectedCriteria == 1;
            buttonEditCriterion.Enabled = nNumSelectedCriteria == 1;
            buttonRemoveCriterion.Enabled = nNumSelectedCriteria > 0;
        }

        /// <summary>
        /// Entered while the rule name is invalid, so the user cannot save or switch rules through
        /// the list, filter, move or New controls; ClearUiErrorState enables them again.
        /// </summary>
        private void SetErrorUiState(bool bIsError)
        {
            buttonMoveRuleDown.Enabled = !bIsError;
            buttonMoveRuleUp.Enabled = !bIsError;
            buttonNewRule.Enabled = !bIsError;
            buttonSave.Enabled = !bIsError;
            listViewRules.Enabled = !bIsError;
            textBoxFilterRules.Enabled = !bIsError;
        }

        #endregion

        #region UI Elements

        /// <summary>
        /// Null gives a blank CGlobalRule, so the panes are emptied by the same code that fills
        /// them. The flag is raised around the fills so the control handlers return without
        /// recording edits.
        /// </summary>
        private void PopulateRuleInfo(CGlobalRule Rule = null)
        {
            Rule = Rule ?? new CGlobalRule();
            m_bProgrammaticChange = true;

            PopulateLabelGroupBox(Rule);
            PopulateMatchingCriteriaGroupBox(Rule);
            // This step can start an XML download whose result arrives in OnPageConfigLoaded after
            // the flag is lowered; setting SelectedObject there does not raise
            // PropertyValueChanged.
            PopulatePropertyGrid(Rule);

            m_bProgrammaticChange = false;
        }

        private void PopulateLabelGroupBox(CGlobalRule Rule)
        {
            textBoxRuleName.Text = Rule.Name;
            richTextBoxDescription.Text = Rule.Description;
            textBoxFileName.Text = Rule.FileName;
            checkBoxStopProcessing.Checked = Rule.StopProcessing;
        }

        private void PopulateMatchingCriteriaGroupBox(CGlobalRule Rule)
        {
            // IndexOf gives -1 for a value that is neither AND nor OR after upper-casing, and that
            // leaves the combo with no selection.
            comboBoxLogic.SelectedIndex = comboBoxLogic.Items.IndexOf(Rule.FilterLogic.ToUpper());

            ReloadMatchingCriteriaListView(Rule);
        }

        /// <summary>
        /// Selection-dependent controls are disabled before the panes are blanked with an empty
        /// rule.
        /// </summary>
        private void ClearRuleInfo()
        {
            SetRuleSelectedUIState(0);
            SetMatchingCriterionUIState(0);
            PopulateRuleInfo();
        }

        /// <summary>
        /// Takes the config from one of three sources in order: a Config already on the rule, a
        /// factory default when the rule has no file name, or otherwise a download of the rule's
        /// XML file. A stored Config is reused, so once a load has succeeded, selecting the rule
        /// again does not download the file again.
        /// </summary>
        private void PopulatePropertyGrid(CGlobalRule Rule)
        {

            if (Rule.Config != null)
            {
                SetPropertyGrid(Rule.Config);
                return;
            }

            if (string.IsNullOrEmpty(Rule.FileName))
            {
                Rule.Config = CGlobalRuleFactory.CreateGlobalRulePanelConfig(null);
                SetPropertyGrid(Rule.Config);
                return;
            }

            // Not awaited; the grid is filled later by OnPageConfigLoaded.
            LoadPageConfig(Rule);

        }
        /// <summary>
        /// Both lists are sized from their header text, the same way after every default-state
        /// reset.
        /// </summary>
        private void FixListViewColumnWidths()
        {
            listViewRules.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            listViewCriteria.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        #endregion

        #region PendingChanges

        /// <summary>
        /// Returns early when the state is unchanged, so the main form's tab status is updated only
        /// on a real change between clean and dirty.
        /// </summary>
        private void SetUIChangesPendingState(bool bChanges)
        {
            if (m_bHasPendingChanges == bChanges)
            {
                return;
            }

            m_bHasPendingChanges = bChanges;
            buttonCancel.Enabled = bChanges;
            buttonSave.Enabled = bChanges;

            CMainForm.Main.SetTabChangedStatus(TABNAME, bChanges);
        }

        /// <summary>
        /// Marks the JSON for upload on the next save and marks the form as dirty.
        /// </summary>
        private void FlagJsonChanges()
        {
            m_bJsonSaveRequired = true;
            SetUIChangesPendingState(true);
        }

        /// <summary>
        /// nListIdx picks a row by position, as ItemCheck does for the clicked row; the default of
        /// -1 means the selected row. After the flag is set, the row's name column is rewritten
        /// with the rule's DisplayName.
        /// </summary>
        private void FlagSelectedRuleJsonChanges(int nListIdx = -1)
        {
            // Check we have a selected rule to save
            int nSelectedIdx = GetRuleIndex(nListIdx);
            // GetRuleIndex falls back to 0 when no row is usable, so the rule at model index 0 is
            // looked up; an empty list leaves nothing to flag.
            var Rule = m_GlobalRules.GetRuleAt(nSelectedIdx);
            if (Rule == null)
            {
                return;
            }

            Rule.JsonPropertiesChanged = true;
            UpdateSelectedRuleListViewName(Rule.DisplayName, nListIdx);
            FlagJsonChanges();
        }

        /// <summary>
        /// Same lookup as FlagSelectedRuleJsonChanges, but this sets ConfigChanged and leaves
        /// m_bJsonSaveRequired untouched, so only the rule's XML is marked for upload.
        /// </summary>
        private void FlagSelectedRuleConfigChanges(int nListIdx = -1)
        {
            // Check we have a selected rule to save
            int nSelectedIdx = GetRuleIndex(nListIdx);
            var Rule = m_GlobalRules.GetRuleAt(nSelectedIdx);
            if (Rule == null)
            {
                return;
            }

            Rule.ConfigChanged = true;
            UpdateSelectedRuleListViewName(Rule.DisplayName, nListIdx);
            SetUIChangesPendingState(true);
        }

        #endregion

        #region Selection

        /// <summary>
        /// Writes SubItems[1], the Name column, because column 0 holds the checkbox. A row index
        /// outside the list falls back to the selected row, and nothing changes when no row is
        /// selected.
        /// </summary>
        private void UpdateSelectedRuleListViewName(string sName, int nListIdx = -1)
        {
            if (nListIdx >= 0 && listViewRules.Items.Count > nListIdx)
            {
                listViewRules.Items[nListIdx].SubItems[1].Text = sName;
                return;
            }

            if (listViewRules.SelectedItems.Count == 0)
            {
                return;
            }

            listViewRules.SelectedItems[0].SubItems[1].Text = sName;
        }

        /// <summary>
        /// Clears the other selections first, so exactly one row ends up selected; an index outside
        /// the rows, as with an empty list, is ignored.
        /// </summary>
        private void SelectRule(int nListIdx)
        {
            if (nListIdx < 0 || nListIdx >= listViewRules.Items.Count)
            {
                return;
            }

            listViewRules.SelectedItems.Clear();
            listViewRules.Items[nListIdx].Selected = true;
        }

        /// <summary>
        /// Same single-selection rule for the criteria list; an empty list selects nothing.
        /// </summary>
        private void SelectMatchingCriterion(int nIndex)
        {
            if (nIndex < 0 || nIndex >= listViewCriteria.Items.Count)
            {
                return;
            }

            listViewCriteria.SelectedItems.Clear();
            listViewCriteria.Items[nIndex].Selected = true;
        }

        /// <summary>
        /// Calls the name handler directly, so a new rule's default name goes through
        /// ValidateRuleName at once and shows an error if it clashes, and then the box gets focus.
        /// </summary>
        private void SelectRuleNameTextBox()
        {
            textBoxRuleName_TextChanged(this, new EventArgs());
            textBoxRuleName.Select();
        }

        #endregion

        #region Form Management

        /// <summary>
        /// The UI is blanked before the download starts, so no stale rule can be edited while it
        /// runs.
        /// </summary>
        private void ResetForm()
        {
            SetDefaultUiState();
            ReloadRules();
        }

        /// <summary>
        /// The folder path is read again before the JSON path is built; OnGlobalRulesLoaded closes
        /// the wait window opened here.
        /// </summary>
        private void ReloadRules()
        {
            UpdateFolderPath();

            CUiDownloadHelper.GetRemoteFile(
                m_sFolderPath + m_sJsonFileName,
                OnGlobalRulesLoaded
            );

            OpenWaitForm(@"Downloading... Please Wait.");
        }

        private void OnGlobalRulesLoaded(CPrestoIfsFile GlobalRulesFile)
        {
            // A missing or empty file goes straight to RefreshUi. The wait window opened in
            // ReloadRules is closed on this path too.
            if (GlobalRulesFile == null || string.IsNullOrEmpty(GlobalRulesFile.Content))
            {
                MessageBox.Show(
                    @"The file '" + m_sFolderPath + m_sJsonFileName + @"' was not returned. Please check that it exists and is accessible.",
                    @"Presto",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                RefreshUi();
                CloseWaitForm();
                return;
            }

            // A window is already open from ReloadRules, so this call only changes its text.
            OpenWaitForm(@"Parsing JSON");
            // A parse failure is reported, but the UI is still rebuilt from whatever m_GlobalRules
            // holds afterwards.
            if (!m_GlobalRules.ReloadFromFile(GlobalRulesFile.Content))
            {
                MessageBox.Show(
                    @"Error parsing rules from '" + m_sFolderPath + m_sJsonFileName + "':\n" + m_GlobalRules.LastError,
                    @"Presto",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }

            RefreshUi();
            CloseWaitForm();
        }

        /// <summary>
        /// Order matters: ClearUiErrorState enables Save, SetDefaultUiState then disables it,
        /// pending is reset to clean, and the rebuild's row selection fills the panes.
        /// </summary>
        private void RefreshUi()
        {
            ClearUiErrorState();
            SetDefaultUiState();
            SetUIChangesPendingState(false);
            ReloadRulesListView();
        }

        #endregion

        #region Load And Save PageConfig

        /// <summary>
        /// m_LoadingRule tracks one pending config load, which OnPageConfigLoaded completes.
        /// </summary>
        private async Task LoadPageConfig(CGlobalRule Rule)
        {
            m_LoadingRule = Rule;

            CUiDownloadHelper.GetRemoteFile(
                m_sFolderPath + Rule.FileName,
                OnPageConfigLoaded
            );

            // Task.Yield returns control to PopulatePropertyGrid first, so the wait window opens
            // in a continuation after PopulateRuleInfo has finished.
            await Task.Yield();
            OpenWaitForm(@"Downloading... Please Wait.");
        }

        private void OnPageConfigLoaded(CPrestoIfsFile PageOptionsFile)
        {
            // The wait window closes before the null check, so a missing file still releases the
            // UI. An empty or malformed Content is reported below.
            CloseWaitForm();

            if (PageOptionsFile == null)
            {
                MessageBox.Show(
                    @"Page config Xml file " + m_LoadingRule.FileName + " for selected rule " + m_LoadingRule.Name + @" is missing",
                    @"Missing Xml File",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );

                m_LoadingRule = null;
                return;
            }

            var oXmlDocument = new XmlDocument();
            try
            {
                // Empty content is raised as an XmlException, so it gets the same message box as
                // malformed XML.
                if (string.IsNullOrEmpty(PageOptionsFile.Content))
                {
                    throw new XmlException(@"The file is empty.");
                }

                oXmlDocument.LoadXml(PageOptionsFile.Content);
            }
            catch (XmlException ex)
            {
                MessageBox.Show(
                    @"Page config Xml file " + m_LoadingRule.FileName + " for selected rule " + m_LoadingRule.Name + @" could not be read:" + "\n" + ex.Message,
                    @"Invalid Xml File",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );

                m_LoadingRule = null;
                return;
            }

            // The parsed config is stored on the rule, so later selections reuse it without
            // downloading again.
            m_LoadingRule.Config = CGlobalRuleFactory.CreateGlobalRulePanelConfig(oXmlDocument);

            SetPropertyGrid(m_LoadingRule.Config);
            m_LoadingRule = null;
        }

        private void SetPropertyGrid(CGlobalRulesPanelConfig Config)
        {
            propertyGridExPageOptions.SelectedObject = Config;
        }

        #endregion

        #region List View Item Management

        /// <summary>
        /// Rebuilds every row from the model through the filter, with BeginUpdate and EndUpdate
        /// wrapped around the changes to the items. The row to select is the visible row of
        /// m_GlobalRules.SelectedIndex, or row 0 if that rule is hidden; for example, with rules 0
        /// to 4 where the filter keeps 1 and 3, SelectedIndex 3 selects row 1.
        /// </summary>
        private void ReloadRulesListView()
        {
            listViewRules.SuspendLayout();

            listViewRules.BeginUpdate();
            listViewRules.Items.Clear();

            int nSelectedToSelect = 0;
            for (int i = 0; i < m_GlobalRules.Rules.Count; ++i)
            {
                var Rule = m_GlobalRules.GetRuleAt(i);
                if (Rule == null)
                {
                    continue;
                }

                int nIdxRulesList = FilterAndAddRule(i, Rule);
                // SelectRule expects a row index, so the row index is kept rather than the model
                // index, which differs when rows are filtered out.
                if (i == m_GlobalRules.SelectedIndex && nIdxRulesList != -1)
                {
                    nSelectedToSelect = nIdxRulesList;
                }
            }

            // Update new global rules property grid
            SelectRule(nSelectedToSelect);

            listViewRules.EndUpdate();
            listViewRules.ResumeLayout();
        }

        /// <summary>
        /// Rows are added in criterion order with the criterion index as Tag. A
        /// SelectedCriterionIndex of 5 with three criteria matches no row, so row 0 is selected.
        /// </summary>
        private void ReloadMatchingCriteriaListView(CGlobalRule Rule)
        {
            listViewCriteria.Items.Clear();

            int nSelectedToSelect = 0;
            for (int i = 0; i < Rule.MatchingCriteria.Count; ++i)
            {
                AddMatchingCriterionToListView(i, Rule.MatchingCriteria[i] as IMatchingCriterion);
                if (i == Rule.SelectedCriterionIndex)
                {
                    nSelectedToSelect = i;
                }
            }

            SelectMatchingCriterion(nSelectedToSelect);
        }

        /// <summary>
        /// Called by each ReloadRules before the JSON path is built.
        /// </summary>
        private void UpdateFolderPath()
        {
            var oConfig = new CEnvConfiguration(null);
            m_sFolderPath = oConfig.GlobalRulesFolderPath;
        }

        /// <summary>
        /// AddRule's return is the model index stored in the row Tag; the row position returned
        /// next is what SelectRule needs. The row is added without the filter check, so a new rule
        /// is shown even when the filter text would hide it. Both flags are set, so the new rule's
        /// JSON entry and its config are written on save.
        /// </summary>
        private void AddAndSelectNewRule()
        {
            // Create new item
            var Rule = CGlobalRuleFactory.CreateNewGlobalRule();
            int nIdxRulesList = m_GlobalRules.AddRule(Rule);
            nIdxRulesList = AddGlobalRuleToListView(nIdxRulesList, Rule);

            // Update add button and property grid
            SelectRule(nIdxRulesList);

            // Mark new changes to save
            FlagSelectedRuleConfigChanges();
            FlagSelectedRuleJsonChanges();
        }

        /// <summary>
        /// Case-insensitive substring match on DisplayName against the trimmed filter; an empty
        /// filter matches every rule. Returns -1 for a hidden rule, otherwise the new row position.
        /// </summary>
        private int FilterAndAddRule(int nIndex, CGlobalRule Rule)
        {
            string sFilterRules = textBoxFilterRules.Text.Trim().ToLower();
            if (!(Rule.DisplayName.ToLower().Contains(sFilterRules)))
            {
                return -1;
            }

            return AddGlobalRuleToListView(nIndex, Rule);
        }

        /// <summary>
        /// Add global rule to list view and returns its row index
        /// </summary>
        /// <param name="Rule"></param>
        private int AddGlobalRuleToListView(int nIndex, CGlobalRule Rule)
        {
            // The model index is given to the factory together with the rule when the row item is
            // built.
            var oListItem = CGlobalRuleFactory.CreateGlobalRuleListItem(nIndex, Rule);
            listViewRules.Items.Add(oListItem);
            return listViewRules.Items.IndexOf(oListItem);
        }

        private void AddMatchingCriterionToListView(int nIndex, IMatchingCriterion Criterion)
        {
            var oListItem = CMatchingCriteriaFactory.CreateMatchingCriterionListItem(nIndex, Criterion);
            listViewCriteria.Items.Add(oListItem);
        }

        #endregion

        #region Listview Row and Column Related Functions

        /// <summary>
        /// Resolves a row position to a model index through its Tag, otherwise uses the first
        /// selected row, otherwise 0.
        /// </summary>
        private int GetRuleIndex(int nListIdx = -1)
        {
            if (nListIdx >= 0 && listViewRules.Items.Count > nListIdx)
            {
                return GetTag(listViewRules.Items[nListIdx]);
            }

            if (listViewRules.SelectedItems.Count > 0)
            {
                return GetTag(listViewRules.SelectedItems[0]);
            }

            return 0;
        }

        #endregion

        #region Name Validation

        /// <summary>
        /// Checks run in order: blank, unique among the rules with this rule's own index passed in,
        /// then allowed characters. The first failure shows its message on the name box and enters
        /// the error state; passing all three clears it.
        /// </summary>
        private bool ValidateRuleName(string sName, int nSelectedIdx)
        {
            if (string.IsNullOrEmpty(sName))
            {
                UiHelpers.FlagBlankName(errorProvider1, textBoxRuleName);
                SetErrorUiState(true);
                return false;
            }

            if (!m_GlobalRules.IsRuleNameUnique(sName, nSelectedIdx))
            {
                UiHelpers.FlagError(errorProvider1, textBoxRuleName, "The Global Rule's name must be unique.");
                SetErrorUiState(true);
                return false;
            }

            if (!UiHelpers.IsValidName(sName))
            {
                UiHelpers.FlagError(errorProvider1, textBoxRuleName, "The provided name is not valid. Please use alpha-numeric characters.");
                SetErrorUiState(true);
                return false;
            }

            ClearUiErrorState();
            return true;
        }

        private void ClearUiErrorState()
        {
            UiHelpers.ClearError(errorProvider1, textBoxRuleName);
            SetErrorUiState(false);
        }

        #endregion

        #region Move, Delete, Remove Rules/Criteria

        /// <summary>
        /// Returns Tags, which are model or criterion indices rather than row positions, in the
        /// order the selection collection gives them.
        /// </summary>
        private List<int> GetSelectedIndices(ListView.SelectedListViewItemCollection SelectedItems)
        {
            var lSelectedIndices = new List<int>();

            foreach (ListViewItem oItem in SelectedItems)
            {
                lSelectedIndices.Add(GetTag(oItem));
            }
            return lSelectedIndices;
        }

        /// <summary>
        /// After the model reorders, the list is rebuilt from scratch and SelectedIndex decides
        /// which row is selected.
        /// </summary>
        private void MoveRule(int nOriginalIndex, int nNewIndex)
        {
            m_GlobalRules.MoveRule(nOriginalIndex, nNewIndex);
            ReloadRulesListView();
        }

        /// <summary>
        /// Uses the selected rule because the criteria list always shows that rule's criteria.
        /// </summary>
        private void MoveMatchingCriterion(int nOriginalIndex, int nNewIndex)
        {
            if (listViewRules.SelectedItems.Count == 0)
            {
                return;
            }

            int nSelectedRule = GetTag(listViewRules.SelectedItems[0]);
            var Rule = m_GlobalRules.GetRuleAt(nSelectedRule);
            if (Rule == null)
            {
                return;
            }

            Rule.MoveMatchingCriterion(nOriginalIndex, nNewIndex);
            ReloadMatchingCriteriaListView(Rule);
        }

        /// <summary>
        /// A null item or a missing Tag gives -1.
        /// </summary>
        private int GetTag(ListViewItem Item)
        {
            return (int)(Item?.Tag ?? -1);
        }

        #endregion

        #region Save

        /// <summary>
        /// Yes means stay and fix the errors, so the method returns false and the close is
        /// cancelled; No returns true and the form is left with the edits unsaved.
        /// </summary>
        private bool PromptShouldCancelOnConflictedState()
        {
            var dr = MessageBox.Show("There are errors on the form and we cannot save.\n\nDo you want to correct them before leaving?", "Presto", MessageBoxButtons.YesNo);
            bool bCancelActionOnError = dr != DialogResult.Yes;
            return bCancelActionOnError;
        }

        /// <summary>
        /// Cancel stays and No leaves without saving. Yes blocks here pumping messages, because the
        /// save callbacks run on the UI thread, and leaves only if m_bHasPendingChanges has gone
        /// false.
        /// </summary>
        private bool PromptSaveChanges()
        {
            var eSave = MessageBox.Show("You have unsaved changes to Global Rules.\nDo you want to save them before continuing?", "Save Changes?", MessageBoxButtons.YesNoCancel);
            if (eSave == DialogResult.Cancel)
            {
                return false;
            }

            if (eSave == DialogResult.Yes)
            {
                // The save runs in the background, with the wait window open until it has
                // finished or reported an error; the form is left only when it saved everything.
                Save();
                while (m_WaitForm != null)
                {
                    Application.DoEvents();
                    // The short sleep keeps the loop from spinning at full CPU between message
                    // pumps.
                    System.Threading.Thread.Sleep(10);
                }
                return !m_bHasPendingChanges;
            }

            return true;
        }

        /// <summary>
        /// The new criterion becomes the selected one, so the rebuild selects its row, the last.
        /// </summary>
        private void AddMatchingCriterion(CGlobalRule Rule, CMatchingCriterion Criterion)
        {
            Rule.MatchingCriteria.Add(Criterion);
            Rule.SelectedCriterionIndex = Rule.MatchingCriteria.Count - 1;
            ReloadMatchingCriteriaListView(Rule);
            FlagSelectedRuleJsonChanges();
        }

        /// <summary>
        /// Replaces the criterion at SelectedCriterionIndex, which was set when its row was
        /// selected.
        /// </summary>
        private void UpdateMatchingCriterion(CGlobalRule Rule, CMatchingCriterion Criterion)
        {
            Rule.MatchingCriteria[Rule.SelectedCriterionIndex] = Criterion;
            ReloadMatchingCriteriaListView(Rule);
            FlagSelectedRuleJsonChanges();
        }

        /// <summary>
        /// The rule's existing criteria are passed to the dialog through SetUsedCriteriaNames. Any
        /// result other than OK returns a CNullMatchingCriterion, the callers' cancel marker, and
        /// the using block disposes the dialog before return.
        /// </summary>
        private CMatchingCriterion ShowEditCriterionDialog(
            EditCriterionDialogMode ecdMode,
            CGlobalRule Rule,
            CMatchingCriterion Criterion
        )
        {
            using (var oRuleForm = new EditCriterionDialog(ecdMode, Criterion))
            {
                oRuleForm.SetUsedCriteriaNames(Rule.MatchingCriteria);

                var oResult = oRuleForm.ShowDialog();
                if (oResult == DialogResult.OK)
                {
                    return oRuleForm.ResultCriterion;
                }

                return new CNullMatchingCriterion();
            }

        }

        /// <summary>
        /// Only one wait window exists: a later call just relabels it, which is how the save steps
        /// share one window. Opening it reapplies control enablement, which now sees the window as
        /// open.
        /// </summary>
        private void OpenWaitForm(string sMessage = @"Please wait")
        {
            if (m_WaitForm != null)
            {
                m_WaitForm.labelText.Text = sMessage;
                return;
            }

            m_WaitForm = new WaitWindow(sMessage);
            m_WaitForm.Show();

            SetRuleSelectedUIState(listViewRules.SelectedItems.Count);
        }

        /// <summary>
        /// Does nothing when no window is open, so each exit path can call it; closing reapplies
        /// control enablement for the current selection.
        /// </summary>
        private void CloseWaitForm()
        {
            if (m_WaitForm == null)
            {
                return;
            }

            m_WaitForm.Close();
            m_WaitForm = null;

            SetRuleSelectedUIState(listViewRules.SelectedItems.Count);
        }

        private void Save()
        {
            // UpdateFileNames sits left of the || so it always runs; a true result also forces the
            // JSON upload even when nothing else set the flag.
            m_bJsonSaveRequired = m_GlobalRules.UpdateFileNames() || m_bJsonSaveRequired;
            SaveJsonFileAsync(OnSaveJsonComplete);
        }

        // Idea is to move this long running task on to a background thread
        // Callback assumed to be on main UI thread when complete
        private void SaveJsonFileAsync(Action<CErrorState> Callback)
        {
            // The work runs on a new thread and Callback receives its CErrorState; the wait window
            // opens right after the thread is started.
            AsyncHelpers.RunInNewThread(
                () => { return SaveJsonFile(); },
                Callback
            );

            OpenWaitForm(@"Updating " + m_sJsonFileName);
        }

        /// <summary>
        /// Serializes the whole Rules list with Json.NET defaults and uploads it over the JSON
        /// file; a skipped upload counts as success.
        /// </summary>
        private CErrorState SaveJsonFile()
        {
            if (!m_bJsonSaveRequired)
            {
                return new CErrorState();
            }

            // Get json as a string
            string sJson = JsonConvert.SerializeObject(m_GlobalRules.Rules);
            if (CPrestoConv.Instance.UpdateIfsFile(m_sFolderPath + m_sJsonFileName, sJson))
            {
                return new CErrorState();
            }

            return new CErrorState(true, @"Error saving " + m_sJsonFileName + @". Save process cancelled.");
        }

        /// <summary>
        /// A failure ends the chain with m_bHasPendingChanges still true, so the form stays dirty;
        /// success moves on to the deletions.
        /// </summary>
        private void OnSaveJsonComplete(CErrorState ErrorState)
        {
            if (ErrorState.IsError)
            {
                // Error
                CloseWaitForm();

                MessageBox.Show(
                    ErrorState.Message,
                    @"Error saving JSON file",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );

                return;
            }

            DeleteXmlFilesAsync(OnDeleteXmlFiles);
        }

        // Delete xml files for removed rules before overwriting
        // any existing xml files with changes -
        // when a delete and an add have submitted to the same name
        private void DeleteXmlFilesAsync(Action<CErrorState> Callback)
        {
            AsyncHelpers.RunInNewThread(
                () => { return DeleteXmlFiles(); },
                Callback
            );

            OpenWaitForm(@"Deleting Xml files for deleted global rules");
        }

        /// <summary>
        /// Empty names are skipped, and the first failed delete stops the loop, leaving later files
        /// in place.
        /// </summary>
        private CErrorState DeleteXmlFiles()
        {
            foreach (string sFile in m_GlobalRules.XmlFilesPendingDelete)
            {
                if (string.IsNullOrEmpty(sFile))
                {
                    continue;
                }

                string sXmlFilePath = m_sFolderPath + sFile;
                if (!CPrestoConv.Instance.DeleteIfsFile(sXmlFilePath))
                {
                    return new CErrorState(true, @"Failed to delete Xml File " + sXmlFilePath + ". Not all changes saved.");
                }
            }

            return new CErrorState();
        }

        /// <summary>
        /// Same pattern as the JSON step: an error ends the chain with the form still dirty,
        /// otherwise the XML uploads start.
        /// </summary>
        private void OnDeleteXmlFiles(CErrorState ErrorState)
        {
            if (ErrorState.IsError)
            {
                // Error
                CloseWaitForm();

                MessageBox.Show(
                    ErrorState.Message,
                    @"Error deleting Xml files",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );

                return;
            }

            SaveXmlFilesAsync(OnSaveXmlFilesComplete);
        }

        private void SaveXmlFilesAsync(Action<CErrorState> Callback)
        {
            AsyncHelpers.RunInNewThread(
                () => { return SaveXmlFiles(); },
                Callback
            );

            OpenWaitForm(@"Updating Xml files for modified global rules");
        }

        /// <summary>
        /// Uploads only rules with ConfigChanged set and stops at the first failure, so rules after
        /// it are not written.
        /// </summary>
        private CErrorState SaveXmlFiles()
        {
            foreach (var Rule in m_GlobalRules.Rules)
            {
                // No point writing file back if the user has not touched it
                if (Rule.ConfigChanged && !SaveXmlFile(Rule))
                {
                    return new CErrorState(true, @"Failed to save Xml File " + Rule.FileName + @" for rule Rule " + Rule.Name + ". Not all changes saved.");
                }
            }

            return new CErrorState();
        }

        /// <summary>
        /// Converts Rule.Config to XML through PanelConfigManager and uploads it over the rule's
        /// file in the remote folder; the upload result is returned as is.
        /// </summary>
        private bool SaveXmlFile(CGlobalRule Rule)
        {
            // Save the config as an xml file
            var sXml = PanelConfigManager.XmlFromConfig(Rule.Config);

            string sXmlFilePath = m_sFolderPath + Rule.FileName;
            if (!CPrestoConv.Instance.UpdateIfsFile(sXmlFilePath, sXml))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The wait window closes before any message box on both outcomes; only full success
        /// reaches SaveComplete.
        /// </summary>
        private void OnSaveXmlFilesComplete(CErrorState ErrorState)
        {
            CloseWaitForm();
            if (ErrorState.IsError)
            {
                MessageBox.Show(
                    ErrorState.Message,
                    @"Error saving Xml files",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                return;
            }

            // File Save Successful
            SaveComplete();
        }

        /// <summary>
        /// A successful save reloads everything from the server, and once the download returns
        /// RefreshUi resets the pending state.
        /// </summary>
        private void SaveComplete()
        {
            ResetForm();
        }

        #endregion
    }
}
