namespace Meldator.Forms
{
    partial class GlobalTransforms
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelFilter = new System.Windows.Forms.Label();
            this.groupBoxSelection = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.labelSearch = new System.Windows.Forms.Label();
            this.checkBoxCaseSensitive = new System.Windows.Forms.CheckBox();
            this.groupBoxRestrict = new System.Windows.Forms.GroupBox();
            this.comboBoxElementType = new System.Windows.Forms.ComboBox();
            this.labelRestrictElementType = new System.Windows.Forms.Label();
            this.radioButtonRestrictAllOnScreen = new System.Windows.Forms.RadioButton();
            this.radioButtonRestrictFirstOnScreen = new System.Windows.Forms.RadioButton();
            this.groupBoxRange = new System.Windows.Forms.GroupBox();
            this.numericUpDownEndCol = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownStartCol = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownEndRow = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownStartRow = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxAllColumns = new System.Windows.Forms.CheckBox();
            this.checkBoxAllRows = new System.Windows.Forms.CheckBox();
            this.groupBoxMatch = new System.Windows.Forms.GroupBox();
            this.radioButtonUseRegex = new System.Windows.Forms.RadioButton();
            this.radioButtonContains = new System.Windows.Forms.RadioButton();
            this.radioButtonExact = new System.Windows.Forms.RadioButton();
            this.radioButtonStartsWith = new System.Windows.Forms.RadioButton();
            this.radioButtonEndsWith = new System.Windows.Forms.RadioButton();
            this.groupBoxApplyTo = new System.Windows.Forms.GroupBox();
            this.groupBoxApplyToRestrictions = new System.Windows.Forms.GroupBox();
            this.comboBoxApplyToElementType = new System.Windows.Forms.ComboBox();
            this.labelTransformConditionElementType = new System.Windows.Forms.Label();
            this.groupBoxApplyToElement = new System.Windows.Forms.GroupBox();
            this.radioButtonApplyToPrevious = new System.Windows.Forms.RadioButton();
            this.radioButtonApplyToNext = new System.Windows.Forms.RadioButton();
            this.radioButtonApplyToFound = new System.Windows.Forms.RadioButton();
            this.groupBoxReplace = new System.Windows.Forms.GroupBox();
            this.radioButtonReplaceFound = new System.Windows.Forms.RadioButton();
            this.radioButtonReplaceAll = new System.Windows.Forms.RadioButton();
            this.textBoxReplace = new System.Windows.Forms.TextBox();
            this.checkBoxReplace = new System.Windows.Forms.CheckBox();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonMoveUp = new System.Windows.Forms.Button();
            this.buttonMoveDown = new System.Windows.Forms.Button();
            this.groupBoxTransformation = new System.Windows.Forms.GroupBox();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBox_ElementType = new System.Windows.Forms.ComboBox();
            this.propertyGridEx1 = new Meldator.HelperClasses.PropertyGridEx();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBoxLabel = new System.Windows.Forms.GroupBox();
            this.groupBoxAction = new System.Windows.Forms.GroupBox();
            this.groupBoxTransform = new System.Windows.Forms.GroupBox();
            this.radioButtonInsert = new System.Windows.Forms.RadioButton();
            this.radioButtonTransform = new System.Windows.Forms.RadioButton();
            this.radioButtonNoTransform = new System.Windows.Forms.RadioButton();
            this.errorProviderName = new System.Windows.Forms.ErrorProvider(this.components);
            this.listViewTransformations = new Meldator.HelperClasses.CDraggableListView();
            this.columnHeaderEnabled = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.textBoxFilter = new Meldator.HelperClasses.DelayedTextBox();
            this.groupBoxSelection.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBoxRestrict.SuspendLayout();
            this.groupBoxRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEndCol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartCol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEndRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartRow)).BeginInit();
            this.groupBoxMatch.SuspendLayout();
            this.groupBoxApplyTo.SuspendLayout();
            this.groupBoxApplyToRestrictions.SuspendLayout();
            this.groupBoxApplyToElement.SuspendLayout();
            this.groupBoxReplace.SuspendLayout();
            this.groupBoxTransformation.SuspendLayout();
            this.groupBoxLabel.SuspendLayout();
            this.groupBoxAction.SuspendLayout();
            this.groupBoxTransform.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderName)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFilter
            // 
            this.labelFilter.AutoSize = true;
            this.labelFilter.Location = new System.Drawing.Point(8, 11);
            this.labelFilter.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelFilter.Name = "labelFilter";
            this.labelFilter.Size = new System.Drawing.Size(32, 13);
            this.labelFilter.TabIndex = 0;
            this.labelFilter.Text = "Filter:";
            // 
            // groupBoxSelection
            // 
            this.groupBoxSelection.Controls.Add(this.groupBox3);
            this.groupBoxSelection.Controls.Add(this.groupBoxRestrict);
            this.groupBoxSelection.Controls.Add(this.groupBoxRange);
            this.groupBoxSelection.Controls.Add(this.groupBoxMatch);
            this.groupBoxSelection.Location = new System.Drawing.Point(282, 85);
            this.groupBoxSelection.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxSelection.Name = "groupBoxSelection";
            this.groupBoxSelection.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxSelection.Size = new System.Drawing.Size(255, 473);
            this.groupBoxSelection.TabIndex = 9;
            this.groupBoxSelection.TabStop = false;
            this.groupBoxSelection.Text = "Selection";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.textBoxSearch);
            this.groupBox3.Controls.Add(this.labelSearch);
            this.groupBox3.Controls.Add(this.checkBoxCaseSensitive);
            this.groupBox3.Location = new System.Drawing.Point(7, 18);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(241, 65);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Search";
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Location = new System.Drawing.Point(66, 18);
            this.textBoxSearch.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(168, 20);
            this.textBoxSearch.TabIndex = 1;
            this.textBoxSearch.TextChanged += new System.EventHandler(this.FieldChanged);
            // 
            // labelSearch
            // 
            this.labelSearch.AutoSize = true;
            this.labelSearch.Location = new System.Drawing.Point(6, 21);
            this.labelSearch.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Size = new System.Drawing.Size(30, 13);
            this.labelSearch.TabIndex = 0;
            this.labelSearch.Text = "Find:";
            // 
            // checkBoxCaseSensitive
            // 
            this.checkBoxCaseSensitive.AutoSize = true;
            this.checkBoxCaseSensitive.Location = new System.Drawing.Point(66, 42);
            this.checkBoxCaseSensitive.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
            this.checkBoxCaseSensitive.Size = new System.Drawing.Size(96, 17);
            this.checkBoxCaseSensitive.TabIndex = 2;
            this.checkBoxCaseSensitive.Text = "Case Sensitive";
            this.checkBoxCaseSensitive.UseVisualStyleBackColor = true;
            this.checkBoxCaseSensitive.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // groupBoxRestrict
            // 
            this.groupBoxRestrict.Controls.Add(this.comboBoxElementType);
            this.groupBoxRestrict.Controls.Add(this.labelRestrictElementType);
            this.groupBoxRestrict.Controls.Add(this.radioButtonRestrictAllOnScreen);
            this.groupBoxRestrict.Controls.Add(this.radioButtonRestrictFirstOnScreen);
            this.groupBoxRestrict.Location = new System.Drawing.Point(7, 216);
            this.groupBoxRestrict.Name = "groupBoxRestrict";
            this.groupBoxRestrict.Size = new System.Drawing.Size(241, 90);
            this.groupBoxRestrict.TabIndex = 2;
            this.groupBoxRestrict.TabStop = false;
            this.groupBoxRestrict.Text = "Restrictions";
            // 
            // comboBoxElementType
            // 
            this.comboBoxElementType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxElementType.FormattingEnabled = true;
            this.comboBoxElementType.Items.AddRange(new object[] {
            "Any",
            "Text",
            "Input",
            "Button"});
            this.comboBoxElementType.Location = new System.Drawing.Point(86, 62);
            this.comboBoxElementType.Name = "comboBoxElementType";
            this.comboBoxElementType.Size = new System.Drawing.Size(148, 21);
            this.comboBoxElementType.TabIndex = 3;
            this.comboBoxElementType.SelectedIndexChanged += new System.EventHandler(this.FieldChanged);
            // 
            // labelRestrictElementType
            // 
            this.labelRestrictElementType.AutoSize = true;
            this.labelRestrictElementType.Location = new System.Drawing.Point(6, 65);
            this.labelRestrictElementType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelRestrictElementType.Name = "labelRestrictElementType";
            this.labelRestrictElementType.Size = new System.Drawing.Size(75, 13);
            this.labelRestrictElementType.TabIndex = 2;
            this.labelRestrictElementType.Text = "Element Type:";
            // 
            // radioButtonRestrictAllOnScreen
            // 
            this.radioButtonRestrictAllOnScreen.AutoSize = true;
            this.radioButtonRestrictAllOnScreen.Location = new System.Drawing.Point(7, 39);
            this.radioButtonRestrictAllOnScreen.Name = "radioButtonRestrictAllOnScreen";
            this.radioButtonRestrictAllOnScreen.Size = new System.Drawing.Size(113, 17);
            this.radioButtonRestrictAllOnScreen.TabIndex = 1;
            this.radioButtonRestrictAllOnScreen.Text = "Find All On Screen";
            this.radioButtonRestrictAllOnScreen.UseVisualStyleBackColor = true;
            this.radioButtonRestrictAllOnScreen.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // radioButtonRestrictFirstOnScreen
            // 
            this.radioButtonRestrictFirstOnScreen.AutoSize = true;
            this.radioButtonRestrictFirstOnScreen.Checked = true;
            this.radioButtonRestrictFirstOnScreen.Location = new System.Drawing.Point(7, 20);
            this.radioButtonRestrictFirstOnScreen.Name = "radioButtonRestrictFirstOnScreen";
            this.radioButtonRestrictFirstOnScreen.Size = new System.Drawing.Size(121, 17);
            this.radioButtonRestrictFirstOnScreen.TabIndex = 0;
            this.radioButtonRestrictFirstOnScreen.TabStop = true;
            this.radioButtonRestrictFirstOnScreen.Text = "Find First On Screen";
            this.radioButtonRestrictFirstOnScreen.UseVisualStyleBackColor = true;
            this.radioButtonRestrictFirstOnScreen.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // groupBoxRange
            // 
            this.groupBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxRange.Controls.Add(this.numericUpDownEndCol);
            this.groupBoxRange.Controls.Add(this.numericUpDownStartCol);
            this.groupBoxRange.Controls.Add(this.label4);
            this.groupBoxRange.Controls.Add(this.label5);
            this.groupBoxRange.Controls.Add(this.numericUpDownEndRow);
            this.groupBoxRange.Controls.Add(this.numericUpDownStartRow);
            this.groupBoxRange.Controls.Add(this.label3);
            this.groupBoxRange.Controls.Add(this.label2);
            this.groupBoxRange.Controls.Add(this.checkBoxAllColumns);
            this.groupBoxRange.Controls.Add(this.checkBoxAllRows);
            this.groupBoxRange.Location = new System.Drawing.Point(7, 311);
            this.groupBoxRange.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxRange.Name = "groupBoxRange";
            this.groupBoxRange.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxRange.Size = new System.Drawing.Size(241, 155);
            this.groupBoxRange.TabIndex = 3;
            this.groupBoxRange.TabStop = false;
            this.groupBoxRange.Text = "Range";
            // 
            // numericUpDownEndCol
            // 
            this.numericUpDownEndCol.Enabled = false;
            this.numericUpDownEndCol.Location = new System.Drawing.Point(75, 127);
            this.numericUpDownEndCol.Margin = new System.Windows.Forms.Padding(2);
            this.numericUpDownEndCol.Maximum = new decimal(new int[] {
            132,
            0,
            0,
            0});
            this.numericUpDownEndCol.Name = "numericUpDownEndCol";
            this.numericUpDownEndCol.Size = new System.Drawing.Size(45, 20);
            this.numericUpDownEndCol.TabIndex = 9;
            this.numericUpDownEndCol.ValueChanged += new System.EventHandler(this.FieldChanged);
            // 
            // numericUpDownStartCol
            // 
            this.numericUpDownStartCol.Enabled = false;
            this.numericUpDownStartCol.Location = new System.Drawing.Point(75, 105);
            this.numericUpDownStartCol.Margin = new System.Windows.Forms.Padding(2);
            this.numericUpDownStartCol.Maximum = new decimal(new int[] {
            132,
            0,
            0,
            0});
            this.numericUpDownStartCol.Name = "numericUpDownStartCol";
            this.numericUpDownStartCol.Size = new System.Drawing.Size(45, 20);
            this.numericUpDownStartCol.TabIndex = 7;
            this.numericUpDownStartCol.ValueChanged += new System.EventHandler(this.FieldChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 128);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "End Col:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 107);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Start Col:";
            // 
            // numericUpDownEndRow
            // 
            this.numericUpDownEndRow.Enabled = false;
            this.numericUpDownEndRow.Location = new System.Drawing.Point(75, 64);
            this.numericUpDownEndRow.Margin = new System.Windows.Forms.Padding(2);
            this.numericUpDownEndRow.Maximum = new decimal(new int[] {
            27,
            0,
            0,
            0});
            this.numericUpDownEndRow.Name = "numericUpDownEndRow";
            this.numericUpDownEndRow.Size = new System.Drawing.Size(45, 20);
            this.numericUpDownEndRow.TabIndex = 4;
            this.numericUpDownEndRow.ValueChanged += new System.EventHandler(this.FieldChanged);
            // 
            // numericUpDownStartRow
            // 
            this.numericUpDownStartRow.Enabled = false;
            this.numericUpDownStartRow.Location = new System.Drawing.Point(75, 43);
            this.numericUpDownStartRow.Margin = new System.Windows.Forms.Padding(2);
            this.numericUpDownStartRow.Maximum = new decimal(new int[] {
            27,
            0,
            0,
            0});
            this.numericUpDownStartRow.Name = "numericUpDownStartRow";
            this.numericUpDownStartRow.Size = new System.Drawing.Size(45, 20);
            this.numericUpDownStartRow.TabIndex = 2;
            this.numericUpDownStartRow.ValueChanged += new System.EventHandler(this.FieldChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 66);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "End Row:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 44);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Start Row:";
            // 
            // checkBoxAllColumns
            // 
            this.checkBoxAllColumns.AutoSize = true;
            this.checkBoxAllColumns.Checked = true;
            this.checkBoxAllColumns.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAllColumns.Location = new System.Drawing.Point(7, 86);
            this.checkBoxAllColumns.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxAllColumns.Name = "checkBoxAllColumns";
            this.checkBoxAllColumns.Size = new System.Drawing.Size(80, 17);
            this.checkBoxAllColumns.TabIndex = 5;
            this.checkBoxAllColumns.Text = "All Columns";
            this.checkBoxAllColumns.UseVisualStyleBackColor = true;
            this.checkBoxAllColumns.CheckedChanged += new System.EventHandler(this.checkBoxAllColumns_CheckedChanged);
            // 
            // checkBoxAllRows
            // 
            this.checkBoxAllRows.AutoSize = true;
            this.checkBoxAllRows.Checked = true;
            this.checkBoxAllRows.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAllRows.Location = new System.Drawing.Point(7, 22);
            this.checkBoxAllRows.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxAllRows.Name = "checkBoxAllRows";
            this.checkBoxAllRows.Size = new System.Drawing.Size(67, 17);
            this.checkBoxAllRows.TabIndex = 0;
            this.checkBoxAllRows.Text = "All Rows";
            this.checkBoxAllRows.UseVisualStyleBackColor = true;
            this.checkBoxAllRows.CheckedChanged += new System.EventHandler(this.checkBoxAllRows_CheckedChanged);
            // 
            // groupBoxMatch
            // 
            this.groupBoxMatch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxMatch.Controls.Add(this.radioButtonUseRegex);
            this.groupBoxMatch.Controls.Add(this.radioButtonContains);
            this.groupBoxMatch.Controls.Add(this.radioButtonExact);
            this.groupBoxMatch.Controls.Add(this.radioButtonStartsWith);
            this.groupBoxMatch.Controls.Add(this.radioButtonEndsWith);
            this.groupBoxMatch.Location = new System.Drawing.Point(7, 88);
            this.groupBoxMatch.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxMatch.Name = "groupBoxMatch";
            this.groupBoxMatch.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxMatch.Size = new System.Drawing.Size(241, 123);
            this.groupBoxMatch.TabIndex = 1;
            this.groupBoxMatch.TabStop = false;
            this.groupBoxMatch.Text = "Match";
            // 
            // radioButtonUseRegex
            // 
            this.radioButtonUseRegex.AutoSize = true;
            this.radioButtonUseRegex.Location = new System.Drawing.Point(7, 98);
            this.radioButtonUseRegex.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonUseRegex.Name = "radioButtonUseRegex";
            this.radioButtonUseRegex.Size = new System.Drawing.Size(138, 17);
            this.radioButtonUseRegex.TabIndex = 4;
            this.radioButtonUseRegex.Text = "Use Regular Expression";
            this.radioButtonUseRegex.UseVisualStyleBackColor = true;
            // 
            // radioButtonContains
            // 
            this.radioButtonContains.AutoSize = true;
            this.radioButtonContains.Checked = true;
            this.radioButtonContains.Location = new System.Drawing.Point(7, 79);
            this.radioButtonContains.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonContains.Name = "radioButtonContains";
            this.radioButtonContains.Size = new System.Drawing.Size(107, 17);
            this.radioButtonContains.TabIndex = 3;
            this.radioButtonContains.TabStop = true;
            this.radioButtonContains.Text = "Element Contains";
            this.radioButtonContains.UseVisualStyleBackColor = true;
            this.radioButtonContains.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // radioButtonExact
            // 
            this.radioButtonExact.AutoSize = true;
            this.radioButtonExact.Location = new System.Drawing.Point(7, 22);
            this.radioButtonExact.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonExact.Name = "radioButtonExact";
            this.radioButtonExact.Size = new System.Drawing.Size(144, 17);
            this.radioButtonExact.TabIndex = 0;
            this.radioButtonExact.Text = "Element Exactly Matches";
            this.radioButtonExact.UseVisualStyleBackColor = true;
            this.radioButtonExact.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // radioButtonStartsWith
            // 
            this.radioButtonStartsWith.AutoSize = true;
            this.radioButtonStartsWith.Location = new System.Drawing.Point(7, 41);
            this.radioButtonStartsWith.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonStartsWith.Name = "radioButtonStartsWith";
            this.radioButtonStartsWith.Size = new System.Drawing.Size(118, 17);
            this.radioButtonStartsWith.TabIndex = 1;
            this.radioButtonStartsWith.Text = "Element Starts With";
            this.radioButtonStartsWith.UseVisualStyleBackColor = true;
            this.radioButtonStartsWith.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // radioButtonEndsWith
            // 
            this.radioButtonEndsWith.AutoSize = true;
            this.radioButtonEndsWith.Location = new System.Drawing.Point(7, 60);
            this.radioButtonEndsWith.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonEndsWith.Name = "radioButtonEndsWith";
            this.radioButtonEndsWith.Size = new System.Drawing.Size(115, 17);
            this.radioButtonEndsWith.TabIndex = 2;
            this.radioButtonEndsWith.Text = "Element Ends With";
            this.radioButtonEndsWith.UseVisualStyleBackColor = true;
            this.radioButtonEndsWith.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // groupBoxApplyTo
            // 
            this.groupBoxApplyTo.Controls.Add(this.groupBoxApplyToRestrictions);
            this.groupBoxApplyTo.Controls.Add(this.groupBoxApplyToElement);
            this.groupBoxApplyTo.Location = new System.Drawing.Point(547, 85);
            this.groupBoxApplyTo.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxApplyTo.Name = "groupBoxApplyTo";
            this.groupBoxApplyTo.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxApplyTo.Size = new System.Drawing.Size(255, 163);
            this.groupBoxApplyTo.TabIndex = 10;
            this.groupBoxApplyTo.TabStop = false;
            this.groupBoxApplyTo.Text = "Apply To";
            // 
            // groupBoxApplyToRestrictions
            // 
            this.groupBoxApplyToRestrictions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxApplyToRestrictions.Controls.Add(this.comboBoxApplyToElementType);
            this.groupBoxApplyToRestrictions.Controls.Add(this.labelTransformConditionElementType);
            this.groupBoxApplyToRestrictions.Location = new System.Drawing.Point(7, 108);
            this.groupBoxApplyToRestrictions.Name = "groupBoxApplyToRestrictions";
            this.groupBoxApplyToRestrictions.Size = new System.Drawing.Size(241, 48);
            this.groupBoxApplyToRestrictions.TabIndex = 1;
            this.groupBoxApplyToRestrictions.TabStop = false;
            this.groupBoxApplyToRestrictions.Text = "Restrictions";
            // 
            // comboBoxApplyToElementType
            // 
            this.comboBoxApplyToElementType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxApplyToElementType.FormattingEnabled = true;
            this.comboBoxApplyToElementType.Items.AddRange(new object[] {
            "Any",
            "Text",
            "Input",
            "Button"});
            this.comboBoxApplyToElementType.Location = new System.Drawing.Point(86, 19);
            this.comboBoxApplyToElementType.Name = "comboBoxApplyToElementType";
            this.comboBoxApplyToElementType.Size = new System.Drawing.Size(148, 21);
            this.comboBoxApplyToElementType.TabIndex = 1;
            this.comboBoxApplyToElementType.SelectedIndexChanged += new System.EventHandler(this.FieldChanged);
            // 
            // labelTransformConditionElementType
            // 
            this.labelTransformConditionElementType.AutoSize = true;
            this.labelTransformConditionElementType.Location = new System.Drawing.Point(7, 22);
            this.labelTransformConditionElementType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTransformConditionElementType.Name = "labelTransformConditionElementType";
            this.labelTransformConditionElementType.Size = new System.Drawing.Size(75, 13);
            this.labelTransformConditionElementType.TabIndex = 0;
            this.labelTransformConditionElementType.Text = "Element Type:";
            // 
            // groupBoxApplyToElement
            // 
            this.groupBoxApplyToElement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxApplyToElement.Controls.Add(this.radioButtonApplyToPrevious);
            this.groupBoxApplyToElement.Controls.Add(this.radioButtonApplyToNext);
            this.groupBoxApplyToElement.Controls.Add(this.radioButtonApplyToFound);
            this.groupBoxApplyToElement.Location = new System.Drawing.Point(7, 18);
            this.groupBoxApplyToElement.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxApplyToElement.Name = "groupBoxApplyToElement";
            this.groupBoxApplyToElement.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxApplyToElement.Size = new System.Drawing.Size(241, 85);
            this.groupBoxApplyToElement.TabIndex = 0;
            this.groupBoxApplyToElement.TabStop = false;
            this.groupBoxApplyToElement.Text = "Element";
            // 
            // radioButtonApplyToPrevious
            // 
            this.radioButtonApplyToPrevious.AutoSize = true;
            this.radioButtonApplyToPrevious.Location = new System.Drawing.Point(7, 60);
            this.radioButtonApplyToPrevious.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonApplyToPrevious.Name = "radioButtonApplyToPrevious";
            this.radioButtonApplyToPrevious.Size = new System.Drawing.Size(107, 17);
            this.radioButtonApplyToPrevious.TabIndex = 2;
            this.radioButtonApplyToPrevious.Text = "Previous Element";
            this.radioButtonApplyToPrevious.UseVisualStyleBackColor = true;
            this.radioButtonApplyToPrevious.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // radioButtonApplyToNext
            // 
            this.radioButtonApplyToNext.AutoSize = true;
            this.radioButtonApplyToNext.Location = new System.Drawing.Point(7, 41);
            this.radioButtonApplyToNext.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonApplyToNext.Name = "radioButtonApplyToNext";
            this.radioButtonApplyToNext.Size = new System.Drawing.Size(88, 17);
            this.radioButtonApplyToNext.TabIndex = 1;
            this.radioButtonApplyToNext.Text = "Next Element";
            this.radioButtonApplyToNext.UseVisualStyleBackColor = true;
            this.radioButtonApplyToNext.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // radioButtonApplyToFound
            // 
            this.radioButtonApplyToFound.AutoSize = true;
            this.radioButtonApplyToFound.Checked = true;
            this.radioButtonApplyToFound.Location = new System.Drawing.Point(7, 22);
            this.radioButtonApplyToFound.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonApplyToFound.Name = "radioButtonApplyToFound";
            this.radioButtonApplyToFound.Size = new System.Drawing.Size(96, 17);
            this.radioButtonApplyToFound.TabIndex = 0;
            this.radioButtonApplyToFound.TabStop = true;
            this.radioButtonApplyToFound.Text = "Found Element";
            this.radioButtonApplyToFound.UseVisualStyleBackColor = true;
            this.radioButtonApplyToFound.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // groupBoxReplace
            // 
            this.groupBoxReplace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxReplace.Controls.Add(this.radioButtonReplaceFound);
            this.groupBoxReplace.Controls.Add(this.radioButtonReplaceAll);
            this.groupBoxReplace.Controls.Add(this.textBoxReplace);
            this.groupBoxReplace.Controls.Add(this.checkBoxReplace);
            this.groupBoxReplace.Location = new System.Drawing.Point(7, 18);
            this.groupBoxReplace.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxReplace.Name = "groupBoxReplace";
            this.groupBoxReplace.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxReplace.Size = new System.Drawing.Size(241, 108);
            this.groupBoxReplace.TabIndex = 0;
            this.groupBoxReplace.TabStop = false;
            this.groupBoxReplace.Text = "Replace Text";
            // 
            // radioButtonReplaceFound
            // 
            this.radioButtonReplaceFound.AutoSize = true;
            this.radioButtonReplaceFound.Enabled = false;
            this.radioButtonReplaceFound.Location = new System.Drawing.Point(7, 85);
            this.radioButtonReplaceFound.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonReplaceFound.Name = "radioButtonReplaceFound";
            this.radioButtonReplaceFound.Size = new System.Drawing.Size(146, 17);
            this.radioButtonReplaceFound.TabIndex = 3;
            this.radioButtonReplaceFound.Text = "Replace Found Text Only";
            this.radioButtonReplaceFound.UseVisualStyleBackColor = true;
            this.radioButtonReplaceFound.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // radioButtonReplaceAll
            // 
            this.radioButtonReplaceAll.AutoSize = true;
            this.radioButtonReplaceAll.Checked = true;
            this.radioButtonReplaceAll.Enabled = false;
            this.radioButtonReplaceAll.Location = new System.Drawing.Point(7, 66);
            this.radioButtonReplaceAll.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonReplaceAll.Name = "radioButtonReplaceAll";
            this.radioButtonReplaceAll.Size = new System.Drawing.Size(119, 17);
            this.radioButtonReplaceAll.TabIndex = 2;
            this.radioButtonReplaceAll.TabStop = true;
            this.radioButtonReplaceAll.Text = "Replace Entire Text";
            this.radioButtonReplaceAll.UseVisualStyleBackColor = true;
            this.radioButtonReplaceAll.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // textBoxReplace
            // 
            this.textBoxReplace.Enabled = false;
            this.textBoxReplace.Location = new System.Drawing.Point(7, 42);
            this.textBoxReplace.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxReplace.Name = "textBoxReplace";
            this.textBoxReplace.Size = new System.Drawing.Size(227, 20);
            this.textBoxReplace.TabIndex = 1;
            this.textBoxReplace.TextChanged += new System.EventHandler(this.FieldChanged);
            // 
            // checkBoxReplace
            // 
            this.checkBoxReplace.AutoSize = true;
            this.checkBoxReplace.Location = new System.Drawing.Point(7, 22);
            this.checkBoxReplace.Margin = new System.Windows.Forms.Padding(2);
            this.checkBoxReplace.Name = "checkBoxReplace";
            this.checkBoxReplace.Size = new System.Drawing.Size(94, 17);
            this.checkBoxReplace.TabIndex = 0;
            this.checkBoxReplace.Text = "Replace With:";
            this.checkBoxReplace.UseVisualStyleBackColor = true;
            this.checkBoxReplace.CheckedChanged += new System.EventHandler(this.checkBoxReplace_CheckedChanged);
            // 
            // buttonNew
            // 
            this.buttonNew.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonNew.Location = new System.Drawing.Point(11, 587);
            this.buttonNew.Margin = new System.Windows.Forms.Padding(2);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.TabIndex = 5;
            this.buttonNew.Text = "New";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonCopy
            // 
            this.buttonCopy.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonCopy.Location = new System.Drawing.Point(90, 587);
            this.buttonCopy.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(75, 23);
            this.buttonCopy.TabIndex = 6;
            this.buttonCopy.Text = "Copy";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonDelete.Location = new System.Drawing.Point(169, 587);
            this.buttonDelete.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 7;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Image = global::Meldator.Properties.Resources.chevron_up;
            this.buttonMoveUp.Location = new System.Drawing.Point(248, 30);
            this.buttonMoveUp.Margin = new System.Windows.Forms.Padding(2);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(21, 21);
            this.buttonMoveUp.TabIndex = 3;
            this.toolTip1.SetToolTip(this.buttonMoveUp, "Move Transformation Up");
            this.buttonMoveUp.UseVisualStyleBackColor = true;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Image = global::Meldator.Properties.Resources.chevron_down;
            this.buttonMoveDown.Location = new System.Drawing.Point(248, 53);
            this.buttonMoveDown.Margin = new System.Windows.Forms.Padding(2);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(21, 21);
            this.buttonMoveDown.TabIndex = 4;
            this.toolTip1.SetToolTip(this.buttonMoveDown, "Move Transformation Down");
            this.buttonMoveDown.UseVisualStyleBackColor = true;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // groupBoxTransformation
            // 
            this.groupBoxTransformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxTransformation.Controls.Add(this.labelType);
            this.groupBoxTransformation.Controls.Add(this.comboBox_ElementType);
            this.groupBoxTransformation.Controls.Add(this.propertyGridEx1);
            this.groupBoxTransformation.Location = new System.Drawing.Point(821, 7);
            this.groupBoxTransformation.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxTransformation.Name = "groupBoxTransformation";
            this.groupBoxTransformation.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxTransformation.Size = new System.Drawing.Size(250, 574);
            this.groupBoxTransformation.TabIndex = 12;
            this.groupBoxTransformation.TabStop = false;
            this.groupBoxTransformation.Text = "Transformation";
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(5, 28);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(75, 13);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Element Type:";
            // 
            // comboBox_ElementType
            // 
            this.comboBox_ElementType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ElementType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox_ElementType.FormattingEnabled = true;
            this.comboBox_ElementType.Location = new System.Drawing.Point(84, 25);
            this.comboBox_ElementType.MaxDropDownItems = 20;
            this.comboBox_ElementType.Name = "comboBox_ElementType";
            this.comboBox_ElementType.Size = new System.Drawing.Size(161, 21);
            this.comboBox_ElementType.TabIndex = 1;
            this.comboBox_ElementType.SelectedIndexChanged += new System.EventHandler(this.comboBox_ElementType_SelectedIndexChanged);
            // 
            // propertyGridEx1
            // 
            this.propertyGridEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.propertyGridEx1.DocCommentDescription.AutoEllipsis = true;
            this.propertyGridEx1.DocCommentDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridEx1.DocCommentDescription.Location = new System.Drawing.Point(3, 18);
            this.propertyGridEx1.DocCommentDescription.Name = "";
            this.propertyGridEx1.DocCommentDescription.Size = new System.Drawing.Size(232, 37);
            this.propertyGridEx1.DocCommentDescription.TabIndex = 1;
            this.propertyGridEx1.DocCommentImage = null;
            this.propertyGridEx1.DocCommentTitle.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridEx1.DocCommentTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.propertyGridEx1.DocCommentTitle.Location = new System.Drawing.Point(3, 3);
            this.propertyGridEx1.DocCommentTitle.Name = "";
            this.propertyGridEx1.DocCommentTitle.Size = new System.Drawing.Size(232, 15);
            this.propertyGridEx1.DocCommentTitle.TabIndex = 0;
            this.propertyGridEx1.DocCommentTitle.UseMnemonic = false;
            this.propertyGridEx1.Location = new System.Drawing.Point(7, 51);
            this.propertyGridEx1.Margin = new System.Windows.Forms.Padding(2);
            this.propertyGridEx1.Name = "propertyGridEx1";
            this.propertyGridEx1.Size = new System.Drawing.Size(238, 510);
            this.propertyGridEx1.TabIndex = 2;
            this.propertyGridEx1.ToolbarVisible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.Location = new System.Drawing.Point(996, 587);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSave.Location = new System.Drawing.Point(915, 587);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 14;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport.Location = new System.Drawing.Point(835, 587);
            this.buttonExport.Margin = new System.Windows.Forms.Padding(2);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 23);
            this.buttonExport.TabIndex = 15;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonImport.Location = new System.Drawing.Point(756, 587);
            this.buttonImport.Margin = new System.Windows.Forms.Padding(2);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 23);
            this.buttonImport.TabIndex = 16;
            this.buttonImport.Text = "Import";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(73, 18);
            this.textBoxName.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(174, 20);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new System.EventHandler(this.FieldChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 21);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(38, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Name:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(73, 42);
            this.textBoxDescription.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(440, 20);
            this.textBoxDescription.TabIndex = 3;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.FieldChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 45);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(63, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Description:";
            // 
            // groupBoxLabel
            // 
            this.groupBoxLabel.Controls.Add(this.label8);
            this.groupBoxLabel.Controls.Add(this.textBoxDescription);
            this.groupBoxLabel.Controls.Add(this.label7);
            this.groupBoxLabel.Controls.Add(this.textBoxName);
            this.groupBoxLabel.Location = new System.Drawing.Point(282, 7);
            this.groupBoxLabel.Name = "groupBoxLabel";
            this.groupBoxLabel.Size = new System.Drawing.Size(520, 73);
            this.groupBoxLabel.TabIndex = 8;
            this.groupBoxLabel.TabStop = false;
            this.groupBoxLabel.Text = "Label";
            // 
            // groupBoxAction
            // 
            this.groupBoxAction.Controls.Add(this.groupBoxTransform);
            this.groupBoxAction.Controls.Add(this.groupBoxReplace);
            this.groupBoxAction.Location = new System.Drawing.Point(547, 254);
            this.groupBoxAction.Name = "groupBoxAction";
            this.groupBoxAction.Size = new System.Drawing.Size(255, 224);
            this.groupBoxAction.TabIndex = 11;
            this.groupBoxAction.TabStop = false;
            this.groupBoxAction.Text = "Action";
            // 
            // groupBoxTransform
            // 
            this.groupBoxTransform.Controls.Add(this.radioButtonInsert);
            this.groupBoxTransform.Controls.Add(this.radioButtonTransform);
            this.groupBoxTransform.Controls.Add(this.radioButtonNoTransform);
            this.groupBoxTransform.Location = new System.Drawing.Point(7, 131);
            this.groupBoxTransform.Name = "groupBoxTransform";
            this.groupBoxTransform.Size = new System.Drawing.Size(241, 85);
            this.groupBoxTransform.TabIndex = 1;
            this.groupBoxTransform.TabStop = false;
            this.groupBoxTransform.Text = "Transformation";
            // 
            // radioButtonInsert
            // 
            this.radioButtonInsert.AutoSize = true;
            this.radioButtonInsert.Location = new System.Drawing.Point(7, 60);
            this.radioButtonInsert.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonInsert.Name = "radioButtonInsert";
            this.radioButtonInsert.Size = new System.Drawing.Size(51, 17);
            this.radioButtonInsert.TabIndex = 2;
            this.radioButtonInsert.Text = "Insert";
            this.radioButtonInsert.UseVisualStyleBackColor = true;
            this.radioButtonInsert.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // radioButtonTransform
            // 
            this.radioButtonTransform.AutoSize = true;
            this.radioButtonTransform.Location = new System.Drawing.Point(7, 41);
            this.radioButtonTransform.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonTransform.Name = "radioButtonTransform";
            this.radioButtonTransform.Size = new System.Drawing.Size(72, 17);
            this.radioButtonTransform.TabIndex = 1;
            this.radioButtonTransform.Text = "Transform";
            this.radioButtonTransform.UseVisualStyleBackColor = true;
            this.radioButtonTransform.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // radioButtonNoTransform
            // 
            this.radioButtonNoTransform.AutoSize = true;
            this.radioButtonNoTransform.Location = new System.Drawing.Point(7, 22);
            this.radioButtonNoTransform.Margin = new System.Windows.Forms.Padding(2);
            this.radioButtonNoTransform.Name = "radioButtonNoTransform";
            this.radioButtonNoTransform.Size = new System.Drawing.Size(51, 17);
            this.radioButtonNoTransform.TabIndex = 0;
            this.radioButtonNoTransform.Text = "None";
            this.radioButtonNoTransform.UseVisualStyleBackColor = true;
            this.radioButtonNoTransform.CheckedChanged += new System.EventHandler(this.FieldChanged);
            // 
            // errorProviderName
            // 
            this.errorProviderName.ContainerControl = this;
            // 
            // listViewTransformations
            // 
            this.listViewTransformations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listViewTransformations.CheckBoxes = true;
            this.listViewTransformations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderEnabled,
            this.columnHeaderName});
            this.listViewTransformations.FullRowSelect = true;
            this.listViewTransformations.GridLines = true;
            this.listViewTransformations.HideSelection = false;
            this.listViewTransformations.LineAfterIndex = -1;
            this.listViewTransformations.LineBeforeIndex = -1;
            this.listViewTransformations.Location = new System.Drawing.Point(11, 31);
            this.listViewTransformations.Margin = new System.Windows.Forms.Padding(2);
            this.listViewTransformations.Name = "listViewTransformations";
            this.listViewTransformations.ShowGroups = false;
            this.listViewTransformations.Size = new System.Drawing.Size(233, 550);
            this.listViewTransformations.TabIndex = 2;
            this.listViewTransformations.UseCompatibleStateImageBehavior = false;
            this.listViewTransformations.View = System.Windows.Forms.View.Details;
            this.listViewTransformations.ItemDropped += new Meldator.HelperClasses.CDraggableListView.ItemDroppedEventHandler(this.listViewTransformations_ItemDropped);
            this.listViewTransformations.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewTransformations_ItemCheck);
            this.listViewTransformations.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewTransformations_ItemChecked);
            this.listViewTransformations.SelectedIndexChanged += new System.EventHandler(this.listViewTransformations_SelectedIndexChanged);
            this.listViewTransformations.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewTransformations_KeyDown);
            // 
            // columnHeaderEnabled
            // 
            this.columnHeaderEnabled.Text = "";
            this.columnHeaderEnabled.Width = 25;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 204;
            // 
            // textBoxFilter
            // 
            this.textBoxFilter.DelayedTextChangedTimeout = 200;
            this.textBoxFilter.Location = new System.Drawing.Point(44, 8);
            this.textBoxFilter.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxFilter.Name = "textBoxFilter";
            this.textBoxFilter.Size = new System.Drawing.Size(200, 20);
            this.textBoxFilter.TabIndex = 1;
            this.textBoxFilter.DelayedTextChanged += new System.EventHandler(this.textBoxFilter_DelayedTextChanged);
            // 
            // GlobalTransforms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1080, 622);
            this.Controls.Add(this.groupBoxAction);
            this.Controls.Add(this.groupBoxLabel);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxTransformation);
            this.Controls.Add(this.buttonMoveDown);
            this.Controls.Add(this.buttonMoveUp);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.listViewTransformations);
            this.Controls.Add(this.groupBoxApplyTo);
            this.Controls.Add(this.groupBoxSelection);
            this.Controls.Add(this.labelFilter);
            this.Controls.Add(this.textBoxFilter);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GlobalTransforms";
            this.Text = TABNAME;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GlobalTransforms_FormClosing);
            this.Load += new System.EventHandler(this.GlobalTransforms_Load);
            this.Shown += new System.EventHandler(this.GlobalTransforms_Shown);
            this.groupBoxSelection.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBoxRestrict.ResumeLayout(false);
            this.groupBoxRestrict.PerformLayout();
            this.groupBoxRange.ResumeLayout(false);
            this.groupBoxRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEndCol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartCol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEndRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartRow)).EndInit();
            this.groupBoxMatch.ResumeLayout(false);
            this.groupBoxMatch.PerformLayout();
            this.groupBoxApplyTo.ResumeLayout(false);
            this.groupBoxApplyToRestrictions.ResumeLayout(false);
            this.groupBoxApplyToRestrictions.PerformLayout();
            this.groupBoxApplyToElement.ResumeLayout(false);
            this.groupBoxApplyToElement.PerformLayout();
            this.groupBoxReplace.ResumeLayout(false);
            this.groupBoxReplace.PerformLayout();
            this.groupBoxTransformation.ResumeLayout(false);
            this.groupBoxTransformation.PerformLayout();
            this.groupBoxLabel.ResumeLayout(false);
            this.groupBoxLabel.PerformLayout();
            this.groupBoxAction.ResumeLayout(false);
            this.groupBoxTransform.ResumeLayout(false);
            this.groupBoxTransform.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelFilter;
        private HelperClasses.DelayedTextBox textBoxFilter;
        private System.Windows.Forms.GroupBox groupBoxSelection;
        private System.Windows.Forms.GroupBox groupBoxRange;
        private System.Windows.Forms.NumericUpDown numericUpDownEndCol;
        private System.Windows.Forms.NumericUpDown numericUpDownStartCol;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownEndRow;
        private System.Windows.Forms.NumericUpDown numericUpDownStartRow;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxAllColumns;
        private System.Windows.Forms.CheckBox checkBoxAllRows;
        private System.Windows.Forms.GroupBox groupBoxMatch;
        private System.Windows.Forms.RadioButton radioButtonContains;
        private System.Windows.Forms.RadioButton radioButtonExact;
        private System.Windows.Forms.RadioButton radioButtonStartsWith;
        private System.Windows.Forms.RadioButton radioButtonEndsWith;
        private System.Windows.Forms.CheckBox checkBoxCaseSensitive;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.Label labelSearch;
        private System.Windows.Forms.GroupBox groupBoxApplyTo;
        private System.Windows.Forms.GroupBox groupBoxApplyToElement;
        private System.Windows.Forms.RadioButton radioButtonApplyToPrevious;
        private System.Windows.Forms.RadioButton radioButtonApplyToNext;
        private System.Windows.Forms.RadioButton radioButtonApplyToFound;
        private System.Windows.Forms.GroupBox groupBoxReplace;
        private System.Windows.Forms.RadioButton radioButtonReplaceFound;
        private System.Windows.Forms.RadioButton radioButtonReplaceAll;
        private System.Windows.Forms.TextBox textBoxReplace;
        private System.Windows.Forms.CheckBox checkBoxReplace;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonCopy;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonMoveUp;
        private System.Windows.Forms.Button buttonMoveDown;
        private System.Windows.Forms.GroupBox groupBoxTransformation;
        private HelperClasses.PropertyGridEx propertyGridEx1;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboBox_ElementType;
        private System.Windows.Forms.ColumnHeader columnHeaderEnabled;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private HelperClasses.CDraggableListView listViewTransformations;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBoxRestrict;
        private System.Windows.Forms.RadioButton radioButtonRestrictAllOnScreen;
        private System.Windows.Forms.RadioButton radioButtonRestrictFirstOnScreen;
        private System.Windows.Forms.ComboBox comboBoxElementType;
        private System.Windows.Forms.Label labelRestrictElementType;
        private System.Windows.Forms.GroupBox groupBoxApplyToRestrictions;
        private System.Windows.Forms.ComboBox comboBoxApplyToElementType;
        private System.Windows.Forms.Label labelTransformConditionElementType;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBoxLabel;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonUseRegex;
        private System.Windows.Forms.GroupBox groupBoxAction;
        private System.Windows.Forms.GroupBox groupBoxTransform;
        private System.Windows.Forms.RadioButton radioButtonInsert;
        private System.Windows.Forms.RadioButton radioButtonTransform;
        private System.Windows.Forms.RadioButton radioButtonNoTransform;
        private System.Windows.Forms.ErrorProvider errorProviderName;
    }
}
