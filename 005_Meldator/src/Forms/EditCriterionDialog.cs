using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Meldator.Forms.PageOptionsGlobalRules;
using Meldator.Forms.PageOptionsGlobalRules.Helpers;

namespace Meldator.Forms
{
    /// <summary>
    /// Adds or edits one matching criterion of a global rule. The fields shown follow the chosen
    /// kind (text, field, display file, window); on OK ResultCriterion holds a new criterion of
    /// that kind.
    /// </summary>
    public partial class EditCriterionDialog : Form
    {
        /// <summary>
        /// The matchers offered are those the global transformations use.
        /// </summary>
        private static readonly string[] MATCHERS = { "contains", "begins", "ends", "matches", "regex" };

        private EditCriterionDialogMode m_Mode;
        private string m_sOriginalName;
        private List<string> m_UsedNames = new List<string>();

        public CMatchingCriterion ResultCriterion { get; private set; }

        public EditCriterionDialog(EditCriterionDialogMode Mode, CMatchingCriterion Criterion)
        {
            InitializeComponent();
            m_Mode = Mode;
            m_sOriginalName = Criterion?.Name ?? string.Empty;
            // Starts as a null criterion so ResultCriterion is never null when the dialog is
            // cancelled.
            ResultCriterion = new CNullMatchingCriterion();

            foreach (EMatchingCriteriaTypes eType in Enum.GetValues(typeof(EMatchingCriteriaTypes)))
                comboBoxType.Items.Add(eType);
            comboBoxMatcher.Items.AddRange(MATCHERS);
            comboBoxMatcher.SelectedIndex = 0;

            Text = Mode == EditCriterionDialogMode.ADD ? "Add Criterion" : "Edit Criterion";
            textBoxName.Text = m_sOriginalName;

            EMatchingCriteriaTypes eSelected = EMatchingCriteriaTypes.TEXT;
            if (Criterion is CFieldMatchingCriterion)
                eSelected = EMatchingCriteriaTypes.FIELD;
            else if (Criterion is CDisplayFileMatchingCriterion)
                eSelected = EMatchingCriteriaTypes.DISPLAYFILE;
            else if (Criterion is CWindowMatchingCriterion)
                eSelected = EMatchingCriteriaTypes.WINDOW;

            IMatchingCriterionText TextCriterion = Criterion as IMatchingCriterionText;
            if (TextCriterion != null)
            {
                textBoxText.Text = TextCriterion.Text;
                if (!string.IsNullOrEmpty(TextCriterion.Matcher))
                {
                    // A matcher not among MATCHERS is added to the list so the stored value can be
                    // selected and kept.
                    if (!comboBoxMatcher.Items.Contains(TextCriterion.Matcher))
                        comboBoxMatcher.Items.Add(TextCriterion.Matcher);
                    comboBoxMatcher.SelectedItem = TextCriterion.Matcher;
                }
                checkBoxCaseSensitive.Checked = TextCriterion.CaseSensitive;
            }
            IMatchingCriterionPosition Position = Criterion as IMatchingCriterionPosition;
            if (Position != null)
            {
                // A value outside Minimum..Maximum would make the NumericUpDown throw, so it is
                // clamped first; a stored row of 1200 shows as 999.
                numericUpDownRow.Value = Math.Max(numericUpDownRow.Minimum, Math.Min(numericUpDownRow.Maximum, Position.Row));
                numericUpDownColumn.Value = Math.Max(numericUpDownColumn.Minimum, Math.Min(numericUpDownColumn.Maximum, Position.Column));
                numericUpDownLength.Value = Math.Max(numericUpDownLength.Minimum, Math.Min(numericUpDownLength.Maximum, Position.Length));
            }
            // Selecting the kind last raises comboBoxType_SelectedIndexChanged, which enables only
            // the fields that kind uses. With no criterion given, the kind is TEXT.
            comboBoxType.SelectedItem = eSelected;
        }

        /// <summary>
        /// Names already taken in the rule; the criterion being edited may keep its own name.
        /// </summary>
        public void SetUsedCriteriaNames(List<IExpression> Criteria)
        {
            // Each call replaces the list. A null list or unnamed criteria leave every name free.
            m_UsedNames.Clear();
            if (Criteria == null)
                return;
            foreach (IExpression Expression in Criteria)
            {
                IMatchingCriterion Criterion = Expression as IMatchingCriterion;
                if (Criterion != null && !string.IsNullOrEmpty(Criterion.Name))
                    m_UsedNames.Add(Criterion.Name);
            }
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast expects a kind to be selected; the constructor always selects one.
            EMatchingCriteriaTypes eType = (EMatchingCriteriaTypes)comboBoxType.SelectedItem;
            // WINDOW uses none of these fields. Case sensitivity applies only to TEXT.
            bool bText = eType == EMatchingCriteriaTypes.TEXT || eType == EMatchingCriteriaTypes.DISPLAYFILE;
            bool bPosition = eType == EMatchingCriteriaTypes.TEXT || eType == EMatchingCriteriaTypes.FIELD;
            textBoxText.Enabled = bText;
            comboBoxMatcher.Enabled = bText;
            checkBoxCaseSensitive.Enabled = eType == EMatchingCriteriaTypes.TEXT;
            numericUpDownRow.Enabled = bPosition;
            numericUpDownColumn.Enabled = bPosition;
            numericUpDownLength.Enabled = bPosition;
        }

        /// <summary>
        /// A criterion needs a name not used by another criterion of the rule, and a text or
        /// display file criterion needs its text.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            string sName = textBoxName.Text.Trim();
            EMatchingCriteriaTypes eType = (EMatchingCriteriaTypes)comboBoxType.SelectedItem;

            string sError = string.Empty;
            if (sName == string.Empty)
                sError = "Please enter a name for the criterion.";
            else if (m_UsedNames.Contains(sName) && !(m_Mode == EditCriterionDialogMode.UPDATE && sName == m_sOriginalName))
                sError = "Another criterion of this rule is already named '" + sName + "'.";
            else if (textBoxText.Enabled && textBoxText.Text == string.Empty)
                sError = "Please enter the text to match.";
            if (sError != string.Empty)
            {
                MessageBox.Show(this, sError, "Presto");
                return;
            }

            // A new criterion is built even in UPDATE mode; the caller has to put it in place of
            // the old one.
            CMatchingCriterion Criterion = CMatchingCriteriaFactory.CreateMatchingCriterion(eType);
            Criterion.Name = sName;
            IMatchingCriterionText TextCriterion = Criterion as IMatchingCriterionText;
            if (TextCriterion != null)
            {
                TextCriterion.Text = textBoxText.Text;
                // Text rather than SelectedItem, since the matcher box is editable and a typed
                // matcher is taken as is.
                TextCriterion.Matcher = comboBoxMatcher.Text;
                TextCriterion.CaseSensitive = checkBoxCaseSensitive.Checked;
            }
            IMatchingCriterionPosition Position = Criterion as IMatchingCriterionPosition;
            if (Position != null)
            {
                Position.Row = (int)numericUpDownRow.Value;
                Position.Column = (int)numericUpDownColumn.Value;
                Position.Length = (int)numericUpDownLength.Value;
            }
            ResultCriterion = Criterion;
            // Setting DialogResult closes the modal dialog; returning early on an error keeps it
            // open.
            DialogResult = DialogResult.OK;
        }
    }
}
