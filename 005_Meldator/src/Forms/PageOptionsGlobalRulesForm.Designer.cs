namespace Meldator.Forms
{
    partial class PageOptionsGlobalRulesForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonMoveRuleDown = new System.Windows.Forms.Button();
            this.buttonMoveRuleUp = new System.Windows.Forms.Button();
            this.buttonDeleteRule = new System.Windows.Forms.Button();
            this.buttonNewRule = new System.Windows.Forms.Button();
            this.labelFilterRules = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxPageOptions = new System.Windows.Forms.GroupBox();
            this.groupBoxMatchingCriteria = new System.Windows.Forms.GroupBox();
            this.buttonAddCriterion = new System.Windows.Forms.Button();
            this.comboBoxLogic = new System.Windows.Forms.ComboBox();
            this.buttonRemoveCriterion = new System.Windows.Forms.Button();
            this.labelLogic = new System.Windows.Forms.Label();
            this.buttonEditCriterion = new System.Windows.Forms.Button();
            this.buttonMoveCriterionDown = new System.Windows.Forms.Button();
            this.buttonMoveCriterionUp = new System.Windows.Forms.Button();
            this.groupBoxLabel = new System.Windows.Forms.GroupBox();
            this.checkBoxStopProcessing = new System.Windows.Forms.CheckBox();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.labelFileName = new System.Windows.Forms.Label();
            this.richTextBoxDescription = new System.Windows.Forms.RichTextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelRuleName = new System.Windows.Forms.Label();
            this.textBoxRuleName = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.propertyGridExPageOptions = new Meldator.HelperClasses.PropertyGridEx();
            this.listViewCriteria = new Meldator.HelperClasses.CDraggableListView();
            this.textBoxFilterRules = new Meldator.HelperClasses.DelayedTextBox();
            this.listViewRules = new Meldator.HelperClasses.CDraggableListView();
            this.columnHeaderEnabled = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeaderCriterion = new System.Windows.Forms.ColumnHeader();
            this.groupBoxPageOptions.SuspendLayout();
            this.groupBoxMatchingCriteria.SuspendLayout();
            this.groupBoxLabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonMoveRuleDown
            // 
            this.buttonMoveRuleDown.Image = global::Meldator.Properties.Resources.chevron_down;
            this.buttonMoveRuleDown.Location = new System.Drawing.Point(327, 73);
            this.buttonMoveRuleDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonMoveRuleDown.Name = "buttonMoveRuleDown";
            this.buttonMoveRuleDown.Size = new System.Drawing.Size(28, 26);
            this.buttonMoveRuleDown.TabIndex = 10;
            this.buttonMoveRuleDown.UseVisualStyleBackColor = true;
            this.buttonMoveRuleDown.Click += new System.EventHandler(this.buttonMoveRuleDown_Click);
            // 
            // buttonMoveRuleUp
            // 
            this.buttonMoveRuleUp.Image = global::Meldator.Properties.Resources.chevron_up;
            this.buttonMoveRuleUp.Location = new System.Drawing.Point(327, 43);
            this.buttonMoveRuleUp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonMoveRuleUp.Name = "buttonMoveRuleUp";
            this.buttonMoveRuleUp.Size = new System.Drawing.Size(28, 26);
            this.buttonMoveRuleUp.TabIndex = 9;
            this.buttonMoveRuleUp.UseVisualStyleBackColor = true;
            this.buttonMoveRuleUp.Click += new System.EventHandler(this.buttonMoveRuleUp_Click);
            // 
            // buttonDeleteRule
            // 
            this.buttonDeleteRule.Location = new System.Drawing.Point(221, 569);
            this.buttonDeleteRule.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonDeleteRule.Name = "buttonDeleteRule";
            this.buttonDeleteRule.Size = new System.Drawing.Size(100, 28);
            this.buttonDeleteRule.TabIndex = 6;
            this.buttonDeleteRule.Text = "Delete";
            this.buttonDeleteRule.UseVisualStyleBackColor = true;
            this.buttonDeleteRule.Click += new System.EventHandler(this.buttonDeleteRule_Click);
            // 
            // buttonNewRule
            // 
            this.buttonNewRule.Location = new System.Drawing.Point(12, 569);
            this.buttonNewRule.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonNewRule.Name = "buttonNewRule";
            this.buttonNewRule.Size = new System.Drawing.Size(100, 28);
            this.buttonNewRule.TabIndex = 5;
            this.buttonNewRule.Text = "New";
            this.buttonNewRule.UseVisualStyleBackColor = true;
            this.buttonNewRule.Click += new System.EventHandler(this.buttonNewRule_Click);
            // 
            // labelFilterRules
            // 
            this.labelFilterRules.AutoSize = true;
            this.labelFilterRules.Location = new System.Drawing.Point(9, 20);
            this.labelFilterRules.Name = "labelFilterRules";
            this.labelFilterRules.Size = new System.Drawing.Size(39, 16);
            this.labelFilterRules.TabIndex = 25;
            this.labelFilterRules.Text = "Filter:";
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(1174, 569);
            this.buttonSave.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(100, 28);
            this.buttonSave.TabIndex = 7;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(1280, 569);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 28);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxPageOptions
            // 
            this.groupBoxPageOptions.Controls.Add(this.propertyGridExPageOptions);
            this.groupBoxPageOptions.Location = new System.Drawing.Point(880, 11);
            this.groupBoxPageOptions.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxPageOptions.Name = "groupBoxPageOptions";
            this.groupBoxPageOptions.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxPageOptions.Size = new System.Drawing.Size(500, 553);
            this.groupBoxPageOptions.TabIndex = 4;
            this.groupBoxPageOptions.TabStop = false;
            this.groupBoxPageOptions.Text = "Options";
            // 
            // groupBoxMatchingCriteria
            // 
            this.groupBoxMatchingCriteria.Controls.Add(this.buttonAddCriterion);
            this.groupBoxMatchingCriteria.Controls.Add(this.comboBoxLogic);
            this.groupBoxMatchingCriteria.Controls.Add(this.buttonRemoveCriterion);
            this.groupBoxMatchingCriteria.Controls.Add(this.labelLogic);
            this.groupBoxMatchingCriteria.Controls.Add(this.buttonEditCriterion);
            this.groupBoxMatchingCriteria.Controls.Add(this.buttonMoveCriterionDown);
            this.groupBoxMatchingCriteria.Controls.Add(this.buttonMoveCriterionUp);
            this.groupBoxMatchingCriteria.Controls.Add(this.listViewCriteria);
            this.groupBoxMatchingCriteria.Location = new System.Drawing.Point(357, 161);
            this.groupBoxMatchingCriteria.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxMatchingCriteria.Name = "groupBoxMatchingCriteria";
            this.groupBoxMatchingCriteria.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxMatchingCriteria.Size = new System.Drawing.Size(517, 209);
            this.groupBoxMatchingCriteria.TabIndex = 3;
            this.groupBoxMatchingCriteria.TabStop = false;
            this.groupBoxMatchingCriteria.Text = "Matching Criteria";
            // 
            // buttonAddCriterion
            // 
            this.buttonAddCriterion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddCriterion.Location = new System.Drawing.Point(432, 110);
            this.buttonAddCriterion.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonAddCriterion.Name = "buttonAddCriterion";
            this.buttonAddCriterion.Size = new System.Drawing.Size(80, 28);
            this.buttonAddCriterion.TabIndex = 4;
            this.buttonAddCriterion.Text = "Add";
            this.buttonAddCriterion.UseVisualStyleBackColor = true;
            this.buttonAddCriterion.Click += new System.EventHandler(this.buttonAddCriterion_Click);
            // 
            // comboBoxLogic
            // 
            this.comboBoxLogic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogic.FormattingEnabled = true;
            this.comboBoxLogic.Items.AddRange(new object[] {
            "AND",
            "OR"});
            this.comboBoxLogic.Location = new System.Drawing.Point(203, 175);
            this.comboBoxLogic.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.comboBoxLogic.Name = "comboBoxLogic";
            this.comboBoxLogic.Size = new System.Drawing.Size(121, 24);
            this.comboBoxLogic.TabIndex = 6;
            this.comboBoxLogic.SelectedIndexChanged += new System.EventHandler(this.comboBoxLogic_SelectedIndexChanged);
            // 
            // buttonRemoveCriterion
            // 
            this.buttonRemoveCriterion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveCriterion.Location = new System.Drawing.Point(432, 142);
            this.buttonRemoveCriterion.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonRemoveCriterion.Name = "buttonRemoveCriterion";
            this.buttonRemoveCriterion.Size = new System.Drawing.Size(80, 28);
            this.buttonRemoveCriterion.TabIndex = 5;
            this.buttonRemoveCriterion.Text = "Remove";
            this.buttonRemoveCriterion.UseVisualStyleBackColor = true;
            this.buttonRemoveCriterion.Click += new System.EventHandler(this.buttonRemoveCriterion_Click);
            // 
            // labelLogic
            // 
            this.labelLogic.AutoSize = true;
            this.labelLogic.Location = new System.Drawing.Point(5, 178);
            this.labelLogic.Name = "labelLogic";
            this.labelLogic.Size = new System.Drawing.Size(170, 16);
            this.labelLogic.TabIndex = 0;
            this.labelLogic.Text = "Use the following filter logic:";
            // 
            // buttonEditCriterion
            // 
            this.buttonEditCriterion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditCriterion.Location = new System.Drawing.Point(432, 78);
            this.buttonEditCriterion.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonEditCriterion.Name = "buttonEditCriterion";
            this.buttonEditCriterion.Size = new System.Drawing.Size(80, 28);
            this.buttonEditCriterion.TabIndex = 3;
            this.buttonEditCriterion.Text = "Edit";
            this.buttonEditCriterion.UseVisualStyleBackColor = true;
            this.buttonEditCriterion.Click += new System.EventHandler(this.buttonEditCriterion_Click);
            // 
            // buttonMoveCriterionDown
            // 
            this.buttonMoveCriterionDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveCriterionDown.Image = global::Meldator.Properties.Resources.chevron_down;
            this.buttonMoveCriterionDown.Location = new System.Drawing.Point(432, 47);
            this.buttonMoveCriterionDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonMoveCriterionDown.Name = "buttonMoveCriterionDown";
            this.buttonMoveCriterionDown.Size = new System.Drawing.Size(28, 26);
            this.buttonMoveCriterionDown.TabIndex = 2;
            this.buttonMoveCriterionDown.UseVisualStyleBackColor = true;
            this.buttonMoveCriterionDown.Click += new System.EventHandler(this.buttonMoveCriterionDown_Click);
            // 
            // buttonMoveCriterionUp
            // 
            this.buttonMoveCriterionUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveCriterionUp.Image = global::Meldator.Properties.Resources.chevron_up;
            this.buttonMoveCriterionUp.Location = new System.Drawing.Point(432, 17);
            this.buttonMoveCriterionUp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonMoveCriterionUp.Name = "buttonMoveCriterionUp";
            this.buttonMoveCriterionUp.Size = new System.Drawing.Size(28, 26);
            this.buttonMoveCriterionUp.TabIndex = 1;
            this.buttonMoveCriterionUp.UseVisualStyleBackColor = true;
            this.buttonMoveCriterionUp.Click += new System.EventHandler(this.buttonMoveCriterionUp_Click);
            // 
            // groupBoxLabel
            // 
            this.groupBoxLabel.Controls.Add(this.checkBoxStopProcessing);
            this.groupBoxLabel.Controls.Add(this.textBoxFileName);
            this.groupBoxLabel.Controls.Add(this.labelFileName);
            this.groupBoxLabel.Controls.Add(this.richTextBoxDescription);
            this.groupBoxLabel.Controls.Add(this.labelDescription);
            this.groupBoxLabel.Controls.Add(this.labelRuleName);
            this.groupBoxLabel.Controls.Add(this.textBoxRuleName);
            this.groupBoxLabel.Location = new System.Drawing.Point(357, 11);
            this.groupBoxLabel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxLabel.Name = "groupBoxLabel";
            this.groupBoxLabel.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBoxLabel.Size = new System.Drawing.Size(517, 151);
            this.groupBoxLabel.TabIndex = 2;
            this.groupBoxLabel.TabStop = false;
            this.groupBoxLabel.Text = "Label";
            // 
            // checkBoxStopProcessing
            // 
            this.checkBoxStopProcessing.AutoSize = true;
            this.checkBoxStopProcessing.Location = new System.Drawing.Point(87, 124);
            this.checkBoxStopProcessing.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxStopProcessing.Name = "checkBoxStopProcessing";
            this.checkBoxStopProcessing.Size = new System.Drawing.Size(320, 20);
            this.checkBoxStopProcessing.TabIndex = 3;
            this.checkBoxStopProcessing.Text = "Do not process any more rules if this one matches";
            this.checkBoxStopProcessing.UseVisualStyleBackColor = true;
            this.checkBoxStopProcessing.CheckedChanged += new System.EventHandler(this.checkBoxStopProcessing_CheckedChanged);
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFileName.Location = new System.Drawing.Point(87, 94);
            this.textBoxFileName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.Size = new System.Drawing.Size(405, 22);
            this.textBoxFileName.TabIndex = 2;
            // 
            // labelFileName
            // 
            this.labelFileName.AutoSize = true;
            this.labelFileName.Location = new System.Drawing.Point(5, 97);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(72, 16);
            this.labelFileName.TabIndex = 4;
            this.labelFileName.Text = "File Name:";
            // 
            // richTextBoxDescription
            // 
            this.richTextBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBoxDescription.Location = new System.Drawing.Point(87, 46);
            this.richTextBoxDescription.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.richTextBoxDescription.Name = "richTextBoxDescription";
            this.richTextBoxDescription.Size = new System.Drawing.Size(405, 42);
            this.richTextBoxDescription.TabIndex = 1;
            this.richTextBoxDescription.Text = "";
            this.richTextBoxDescription.TextChanged += new System.EventHandler(this.richTextBoxDescription_TextChanged);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(5, 48);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(78, 16);
            this.labelDescription.TabIndex = 2;
            this.labelDescription.Text = "Description:";
            // 
            // labelRuleName
            // 
            this.labelRuleName.AutoSize = true;
            this.labelRuleName.Location = new System.Drawing.Point(5, 21);
            this.labelRuleName.Name = "labelRuleName";
            this.labelRuleName.Size = new System.Drawing.Size(47, 16);
            this.labelRuleName.TabIndex = 0;
            this.labelRuleName.Text = "Name:";
            // 
            // textBoxRuleName
            // 
            this.textBoxRuleName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRuleName.Location = new System.Drawing.Point(87, 18);
            this.textBoxRuleName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxRuleName.Name = "textBoxRuleName";
            this.textBoxRuleName.Size = new System.Drawing.Size(405, 22);
            this.textBoxRuleName.TabIndex = 0;
            this.textBoxRuleName.TextChanged += new System.EventHandler(this.textBoxRuleName_TextChanged);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // propertyGridExPageOptions
            // 
            this.propertyGridExPageOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.propertyGridExPageOptions.AutoSizeProperties = true;
            // 
            // 
            // 
            this.propertyGridExPageOptions.DocCommentDescription.AutoEllipsis = true;
            this.propertyGridExPageOptions.DocCommentDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridExPageOptions.DocCommentDescription.Location = new System.Drawing.Point(3, 20);
            this.propertyGridExPageOptions.DocCommentDescription.Name = "";
            this.propertyGridExPageOptions.DocCommentDescription.Size = new System.Drawing.Size(481, 35);
            this.propertyGridExPageOptions.DocCommentDescription.TabIndex = 1;
            this.propertyGridExPageOptions.DocCommentImage = null;
            // 
            // 
            // 
            this.propertyGridExPageOptions.DocCommentTitle.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridExPageOptions.DocCommentTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.propertyGridExPageOptions.DocCommentTitle.Location = new System.Drawing.Point(3, 3);
            this.propertyGridExPageOptions.DocCommentTitle.Name = "";
            this.propertyGridExPageOptions.DocCommentTitle.Size = new System.Drawing.Size(481, 17);
            this.propertyGridExPageOptions.DocCommentTitle.TabIndex = 0;
            this.propertyGridExPageOptions.DocCommentTitle.UseMnemonic = false;
            this.propertyGridExPageOptions.Location = new System.Drawing.Point(7, 28);
            this.propertyGridExPageOptions.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.propertyGridExPageOptions.Name = "propertyGridExPageOptions";
            this.propertyGridExPageOptions.Size = new System.Drawing.Size(487, 519);
            this.propertyGridExPageOptions.TabIndex = 2;
            this.propertyGridExPageOptions.ToolbarVisible = false;
            this.propertyGridExPageOptions.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridExPageOptions_PropertyValueChanged);
            // 
            // listViewCriteria
            // 
            this.listViewCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewCriteria.AutoArrange = false;
            this.listViewCriteria.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeaderCriterion});
            this.listViewCriteria.FullRowSelect = true;
            this.listViewCriteria.GridLines = true;
            this.listViewCriteria.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewCriteria.HideSelection = false;
            this.listViewCriteria.LabelWrap = false;
            this.listViewCriteria.LineAfterIndex = -1;
            this.listViewCriteria.LineBeforeIndex = -1;
            this.listViewCriteria.Location = new System.Drawing.Point(9, 17);
            this.listViewCriteria.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.listViewCriteria.Name = "listViewCriteria";
            this.listViewCriteria.ShowGroups = false;
            this.listViewCriteria.ShowItemToolTips = true;
            this.listViewCriteria.Size = new System.Drawing.Size(419, 152);
            this.listViewCriteria.TabIndex = 0;
            this.listViewCriteria.UseCompatibleStateImageBehavior = false;
            this.listViewCriteria.View = System.Windows.Forms.View.Details;
            this.listViewCriteria.ItemDropped += new Meldator.HelperClasses.CDraggableListView.ItemDroppedEventHandler(this.listViewCriteria_ItemDropped);
            this.listViewCriteria.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView_ColumnWidthChanging);
            this.listViewCriteria.SelectedIndexChanged += new System.EventHandler(this.listViewCriteria_SelectedIndexChanged);
            // 
            // columnHeaderCriterion
            // 
            columnHeaderCriterion.Width = 300;
            // 
            // textBoxFilterRules
            // 
            this.textBoxFilterRules.DelayedTextChangedTimeout = 200;
            this.textBoxFilterRules.Location = new System.Drawing.Point(52, 17);
            this.textBoxFilterRules.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBoxFilterRules.Name = "textBoxFilterRules";
            this.textBoxFilterRules.Size = new System.Drawing.Size(269, 22);
            this.textBoxFilterRules.TabIndex = 11;
            this.textBoxFilterRules.DelayedTextChanged += new System.EventHandler(this.textBoxFilterRules_DelayedTextChanged);
            // 
            // listViewRules
            // 
            this.listViewRules.AutoArrange = false;
            this.listViewRules.CheckBoxes = true;
            this.listViewRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderEnabled,
            this.columnHeaderName});
            this.listViewRules.FullRowSelect = true;
            this.listViewRules.GridLines = true;
            this.listViewRules.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewRules.HideSelection = false;
            this.listViewRules.LabelWrap = false;
            this.listViewRules.LineAfterIndex = -1;
            this.listViewRules.LineBeforeIndex = -1;
            this.listViewRules.Location = new System.Drawing.Point(12, 43);
            this.listViewRules.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.listViewRules.Name = "listViewRules";
            this.listViewRules.ShowGroups = false;
            this.listViewRules.ShowItemToolTips = true;
            this.listViewRules.Size = new System.Drawing.Size(309, 522);
            this.listViewRules.TabIndex = 0;
            this.listViewRules.UseCompatibleStateImageBehavior = false;
            this.listViewRules.View = System.Windows.Forms.View.Details;
            this.listViewRules.ItemDropped += new Meldator.HelperClasses.CDraggableListView.ItemDroppedEventHandler(this.listViewRules_ItemDropped);
            this.listViewRules.ItemDragCancelled += new Meldator.HelperClasses.CDraggableListView.ItemDragCancelledEventHandler(this.listViewRules_ItemDragCancelled);
            this.listViewRules.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView_ColumnWidthChanging);
            this.listViewRules.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewRules_ItemCheck);
            this.listViewRules.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewRules_ItemChecked);
            this.listViewRules.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewRules_ItemDrag);
            this.listViewRules.SelectedIndexChanged += new System.EventHandler(this.listViewRules_SelectedIndexChanged);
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
            // PageOptionsGlobalRulesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(20, 20);
            this.ClientSize = new System.Drawing.Size(1404, 622);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxLabel);
            this.Controls.Add(this.groupBoxPageOptions);
            this.Controls.Add(this.groupBoxMatchingCriteria);
            this.Controls.Add(this.buttonMoveRuleDown);
            this.Controls.Add(this.textBoxFilterRules);
            this.Controls.Add(this.buttonDeleteRule);
            this.Controls.Add(this.buttonNewRule);
            this.Controls.Add(this.buttonMoveRuleUp);
            this.Controls.Add(this.listViewRules);
            this.Controls.Add(this.labelFilterRules);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "PageOptionsGlobalRulesForm";
            this.Text = "PageOptionsGlobalRulesForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageOptionsGlobalRulesForm_FormClosing);
            this.Shown += new System.EventHandler(this.PageOptionsGlobalRulesForm_Shown);
            this.groupBoxPageOptions.ResumeLayout(false);
            this.groupBoxMatchingCriteria.ResumeLayout(false);
            this.groupBoxMatchingCriteria.PerformLayout();
            this.groupBoxLabel.ResumeLayout(false);
            this.groupBoxLabel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Meldator.HelperClasses.DelayedTextBox textBoxFilterRules;
        private System.Windows.Forms.Button buttonMoveRuleDown;
        private Meldator.HelperClasses.CDraggableListView listViewRules;
        private System.Windows.Forms.ColumnHeader columnHeaderEnabled;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.Button buttonMoveRuleUp;
        private System.Windows.Forms.Button buttonDeleteRule;
        private System.Windows.Forms.Button buttonNewRule;
        private System.Windows.Forms.Label labelFilterRules;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxPageOptions;
        private Meldator.HelperClasses.PropertyGridEx propertyGridExPageOptions;
        private System.Windows.Forms.GroupBox groupBoxMatchingCriteria;
        private System.Windows.Forms.Button buttonAddCriterion;
        private System.Windows.Forms.ComboBox comboBoxLogic;
        private System.Windows.Forms.Button buttonRemoveCriterion;
        private System.Windows.Forms.Label labelLogic;
        private System.Windows.Forms.Button buttonEditCriterion;
        private System.Windows.Forms.Button buttonMoveCriterionDown;
        private System.Windows.Forms.Button buttonMoveCriterionUp;
        private Meldator.HelperClasses.CDraggableListView listViewCriteria;
        private System.Windows.Forms.GroupBox groupBoxLabel;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.RichTextBox richTextBoxDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelRuleName;
        private System.Windows.Forms.TextBox textBoxRuleName;
        private System.Windows.Forms.CheckBox checkBoxStopProcessing;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
