namespace Meldator
{
    partial class IdentityEditorForm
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.webViewEditIdentity = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.panelIdentityEditorInputs = new System.Windows.Forms.Panel();
            this.PanelDetectionAreasButton = new System.Windows.Forms.Button();
            this.groupBoxIdentifierPropery = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textHeight = new System.Windows.Forms.TextBox();
            this.textWidth = new System.Windows.Forms.TextBox();
            this.textColumn = new System.Windows.Forms.TextBox();
            this.textRow = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxIdentityDescription = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonAddIdentifier = new System.Windows.Forms.Button();
            this.dataGridViewIdentifiers = new System.Windows.Forms.DataGridView();
            this.labelIdentityDescription = new System.Windows.Forms.Label();
            this.buttonDeleteIdentifier = new System.Windows.Forms.Button();
            this.tabControlIdentities = new System.Windows.Forms.TabControl();
            this.tabPagePage = new System.Windows.Forms.TabPage();
            this.buttonAddIdentity = new System.Windows.Forms.Button();
            this.checkBoxShowAllRelatedIdentities = new System.Windows.Forms.CheckBox();
            this.buttonDeleteIdentity = new System.Windows.Forms.Button();
            this.listIdentities = new System.Windows.Forms.ListView();
            this.tabPageGlobal = new System.Windows.Forms.TabPage();
            this.buttonAddGlobalIdentity = new System.Windows.Forms.Button();
            this.buttonDeleteGlobalIdentity = new System.Windows.Forms.Button();
            this.checkBoxShowAllRelatedGlobalIdentities = new System.Windows.Forms.CheckBox();
            this.listGlobalIdentities = new System.Windows.Forms.ListView();
            this.buttonSave = new System.Windows.Forms.Button();
            this.textAlert = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.webViewEditIdentity)).BeginInit();
            this.panelIdentityEditorInputs.SuspendLayout();
            this.groupBoxIdentifierPropery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewIdentifiers)).BeginInit();
            this.tabControlIdentities.SuspendLayout();
            this.tabPagePage.SuspendLayout();
            this.tabPageGlobal.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.webViewEditIdentity);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelIdentityEditorInputs);
            this.splitContainer1.Size = new System.Drawing.Size(1020, 745);
            this.splitContainer1.SplitterDistance = 688;
            this.splitContainer1.TabIndex = 0;
            // 
            // webViewEditIdentity
            // 
            this.webViewEditIdentity.CreationProperties = null;
            this.webViewEditIdentity.DefaultBackgroundColor = System.Drawing.Color.White;
            this.webViewEditIdentity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webViewEditIdentity.Location = new System.Drawing.Point(0, 0);
            this.webViewEditIdentity.MinimumSize = new System.Drawing.Size(20, 20);
            this.webViewEditIdentity.Name = "webViewEditIdentity";
            this.webViewEditIdentity.Size = new System.Drawing.Size(688, 745);
            this.webViewEditIdentity.TabIndex = 2;
            this.webViewEditIdentity.ZoomFactor = 1D;
            this.webViewEditIdentity.NavigationStarting += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs>(this.webViewEditIdentity_NavigationStarting);
            this.webViewEditIdentity.NavigationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs>(this.webViewEditIdentity_NavigationCompleted);
            // 
            // panelIdentityEditorInputs
            // 
            this.panelIdentityEditorInputs.AutoScroll = true;
            this.panelIdentityEditorInputs.Controls.Add(this.PanelDetectionAreasButton);
            this.panelIdentityEditorInputs.Controls.Add(this.groupBoxIdentifierPropery);
            this.panelIdentityEditorInputs.Controls.Add(this.textBoxIdentityDescription);
            this.panelIdentityEditorInputs.Controls.Add(this.label7);
            this.panelIdentityEditorInputs.Controls.Add(this.buttonAddIdentifier);
            this.panelIdentityEditorInputs.Controls.Add(this.dataGridViewIdentifiers);
            this.panelIdentityEditorInputs.Controls.Add(this.labelIdentityDescription);
            this.panelIdentityEditorInputs.Controls.Add(this.buttonDeleteIdentifier);
            this.panelIdentityEditorInputs.Controls.Add(this.tabControlIdentities);
            this.panelIdentityEditorInputs.Controls.Add(this.buttonSave);
            this.panelIdentityEditorInputs.Controls.Add(this.textAlert);
            this.panelIdentityEditorInputs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelIdentityEditorInputs.Location = new System.Drawing.Point(0, 0);
            this.panelIdentityEditorInputs.Name = "panelIdentityEditorInputs";
            this.panelIdentityEditorInputs.Size = new System.Drawing.Size(328, 745);
            this.panelIdentityEditorInputs.TabIndex = 1;
            // 
            // PanelDetectionAreasButton
            // 
            this.PanelDetectionAreasButton.Location = new System.Drawing.Point(6, 660);
            this.PanelDetectionAreasButton.Name = "PanelDetectionAreasButton";
            this.PanelDetectionAreasButton.Size = new System.Drawing.Size(159, 23);
            this.PanelDetectionAreasButton.TabIndex = 34;
            this.PanelDetectionAreasButton.Text = "Show panel detection areas";
            this.PanelDetectionAreasButton.UseVisualStyleBackColor = true;
            this.PanelDetectionAreasButton.Click += new System.EventHandler(this.PanelDetectionAreasButton_Click);
            // 
            // groupBoxIdentifierPropery
            // 
            this.groupBoxIdentifierPropery.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxIdentifierPropery.Controls.Add(this.label6);
            this.groupBoxIdentifierPropery.Controls.Add(this.textBoxValue);
            this.groupBoxIdentifierPropery.Controls.Add(this.label5);
            this.groupBoxIdentifierPropery.Controls.Add(this.textHeight);
            this.groupBoxIdentifierPropery.Controls.Add(this.textWidth);
            this.groupBoxIdentifierPropery.Controls.Add(this.textColumn);
            this.groupBoxIdentifierPropery.Controls.Add(this.textRow);
            this.groupBoxIdentifierPropery.Controls.Add(this.label4);
            this.groupBoxIdentifierPropery.Controls.Add(this.label3);
            this.groupBoxIdentifierPropery.Controls.Add(this.label2);
            this.groupBoxIdentifierPropery.Controls.Add(this.label1);
            this.groupBoxIdentifierPropery.Location = new System.Drawing.Point(3, 474);
            this.groupBoxIdentifierPropery.Name = "groupBoxIdentifierPropery";
            this.groupBoxIdentifierPropery.Size = new System.Drawing.Size(308, 180);
            this.groupBoxIdentifierPropery.TabIndex = 33;
            this.groupBoxIdentifierPropery.TabStop = false;
            this.groupBoxIdentifierPropery.Text = "Identifier Properties";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(119, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Column Height:";
            // 
            // textBoxValue
            // 
            this.textBoxValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxValue.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxValue.Location = new System.Drawing.Point(6, 84);
            this.textBoxValue.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxValue.Multiline = true;
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.ReadOnly = true;
            this.textBoxValue.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxValue.Size = new System.Drawing.Size(307, 110);
            this.textBoxValue.TabIndex = 4;
            this.textBoxValue.WordWrap = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 68);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Value:";
            // 
            // textHeight
            // 
            this.textHeight.Enabled = false;
            this.textHeight.Location = new System.Drawing.Point(198, 15);
            this.textHeight.Margin = new System.Windows.Forms.Padding(4);
            this.textHeight.Name = "textHeight";
            this.textHeight.Size = new System.Drawing.Size(30, 20);
            this.textHeight.TabIndex = 1;
            this.textHeight.TextChanged += new System.EventHandler(this.IdentifierSetting_TextChanged);
            this.textHeight.Validating += new System.ComponentModel.CancelEventHandler(this.IdentifierSetting_Validating);
            // 
            // textWidth
            // 
            this.textWidth.Enabled = false;
            this.textWidth.Location = new System.Drawing.Point(198, 41);
            this.textWidth.Margin = new System.Windows.Forms.Padding(4);
            this.textWidth.Name = "textWidth";
            this.textWidth.Size = new System.Drawing.Size(30, 20);
            this.textWidth.TabIndex = 3;
            this.textWidth.TextChanged += new System.EventHandler(this.IdentifierSetting_TextChanged);
            this.textWidth.Validating += new System.ComponentModel.CancelEventHandler(this.IdentifierSetting_Validating);
            // 
            // textColumn
            // 
            this.textColumn.Enabled = false;
            this.textColumn.Location = new System.Drawing.Point(88, 41);
            this.textColumn.Margin = new System.Windows.Forms.Padding(4);
            this.textColumn.Name = "textColumn";
            this.textColumn.Size = new System.Drawing.Size(30, 20);
            this.textColumn.TabIndex = 2;
            this.textColumn.TextChanged += new System.EventHandler(this.IdentifierSetting_TextChanged);
            this.textColumn.Validating += new System.ComponentModel.CancelEventHandler(this.IdentifierSetting_Validating);
            // 
            // textRow
            // 
            this.textRow.Enabled = false;
            this.textRow.Location = new System.Drawing.Point(88, 15);
            this.textRow.Margin = new System.Windows.Forms.Padding(4);
            this.textRow.Name = "textRow";
            this.textRow.Size = new System.Drawing.Size(30, 20);
            this.textRow.TabIndex = 0;
            this.textRow.TextChanged += new System.EventHandler(this.IdentifierSetting_TextChanged);
            this.textRow.Validating += new System.ComponentModel.CancelEventHandler(this.IdentifierSetting_Validating);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(122, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Column Width:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Starting Column:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(124, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Height:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Starting Row:";
            // 
            // textBoxIdentityDescription
            // 
            this.textBoxIdentityDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxIdentityDescription.Enabled = false;
            this.textBoxIdentityDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxIdentityDescription.Location = new System.Drawing.Point(92, 280);
            this.textBoxIdentityDescription.Margin = new System.Windows.Forms.Padding(4);
            this.textBoxIdentityDescription.MaxLength = 256;
            this.textBoxIdentityDescription.Name = "textBoxIdentityDescription";
            this.textBoxIdentityDescription.Size = new System.Drawing.Size(219, 21);
            this.textBoxIdentityDescription.TabIndex = 32;
            this.textBoxIdentityDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxIdentityDescription_KeyDown);
            this.textBoxIdentityDescription.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxIdentityDescription_KeyUp);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 324);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 13);
            this.label7.TabIndex = 31;
            this.label7.Text = "Identifiers:";
            // 
            // buttonAddIdentifier
            // 
            this.buttonAddIdentifier.Enabled = false;
            this.buttonAddIdentifier.Location = new System.Drawing.Point(3, 432);
            this.buttonAddIdentifier.Name = "buttonAddIdentifier";
            this.buttonAddIdentifier.Size = new System.Drawing.Size(79, 23);
            this.buttonAddIdentifier.TabIndex = 6;
            this.buttonAddIdentifier.Text = "Add Identifier";
            this.buttonAddIdentifier.UseVisualStyleBackColor = true;
            this.buttonAddIdentifier.Click += new System.EventHandler(this.buttonAddProperty_Click);
            // 
            // dataGridViewIdentifiers
            // 
            this.dataGridViewIdentifiers.AllowUserToAddRows = false;
            this.dataGridViewIdentifiers.AllowUserToDeleteRows = false;
            this.dataGridViewIdentifiers.AllowUserToResizeRows = false;
            this.dataGridViewIdentifiers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewIdentifiers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewIdentifiers.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewIdentifiers.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewIdentifiers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewIdentifiers.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewIdentifiers.Location = new System.Drawing.Point(3, 340);
            this.dataGridViewIdentifiers.MultiSelect = false;
            this.dataGridViewIdentifiers.Name = "dataGridViewIdentifiers";
            this.dataGridViewIdentifiers.RowHeadersVisible = false;
            this.dataGridViewIdentifiers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewIdentifiers.Size = new System.Drawing.Size(308, 86);
            this.dataGridViewIdentifiers.TabIndex = 14;
            this.dataGridViewIdentifiers.SelectionChanged += new System.EventHandler(this.dataGridViewIdentifiers_SelectionChanged);
            // 
            // labelIdentityDescription
            // 
            this.labelIdentityDescription.AutoSize = true;
            this.labelIdentityDescription.Location = new System.Drawing.Point(3, 283);
            this.labelIdentityDescription.Name = "labelIdentityDescription";
            this.labelIdentityDescription.Size = new System.Drawing.Size(63, 13);
            this.labelIdentityDescription.TabIndex = 8;
            this.labelIdentityDescription.Text = "Description:";
            // 
            // buttonDeleteIdentifier
            // 
            this.buttonDeleteIdentifier.Enabled = false;
            this.buttonDeleteIdentifier.Location = new System.Drawing.Point(88, 432);
            this.buttonDeleteIdentifier.Name = "buttonDeleteIdentifier";
            this.buttonDeleteIdentifier.Size = new System.Drawing.Size(92, 23);
            this.buttonDeleteIdentifier.TabIndex = 7;
            this.buttonDeleteIdentifier.Text = "Delete Identifier";
            this.buttonDeleteIdentifier.UseVisualStyleBackColor = true;
            this.buttonDeleteIdentifier.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // tabControlIdentities
            // 
            this.tabControlIdentities.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlIdentities.Controls.Add(this.tabPagePage);
            this.tabControlIdentities.Controls.Add(this.tabPageGlobal);
            this.tabControlIdentities.Location = new System.Drawing.Point(3, 3);
            this.tabControlIdentities.Name = "tabControlIdentities";
            this.tabControlIdentities.SelectedIndex = 0;
            this.tabControlIdentities.Size = new System.Drawing.Size(313, 271);
            this.tabControlIdentities.TabIndex = 28;
            this.tabControlIdentities.SelectedIndexChanged += new System.EventHandler(this.tabControlIdentities_SelectedIndexChanged);
            // 
            // tabPagePage
            // 
            this.tabPagePage.Controls.Add(this.buttonAddIdentity);
            this.tabPagePage.Controls.Add(this.checkBoxShowAllRelatedIdentities);
            this.tabPagePage.Controls.Add(this.buttonDeleteIdentity);
            this.tabPagePage.Controls.Add(this.listIdentities);
            this.tabPagePage.Location = new System.Drawing.Point(4, 22);
            this.tabPagePage.Margin = new System.Windows.Forms.Padding(4);
            this.tabPagePage.Name = "tabPagePage";
            this.tabPagePage.Padding = new System.Windows.Forms.Padding(4);
            this.tabPagePage.Size = new System.Drawing.Size(305, 245);
            this.tabPagePage.TabIndex = 0;
            this.tabPagePage.Text = "Page";
            this.tabPagePage.UseVisualStyleBackColor = true;
            // 
            // buttonAddIdentity
            // 
            this.buttonAddIdentity.Location = new System.Drawing.Point(2, 219);
            this.buttonAddIdentity.Name = "buttonAddIdentity";
            this.buttonAddIdentity.Size = new System.Drawing.Size(79, 23);
            this.buttonAddIdentity.TabIndex = 21;
            this.buttonAddIdentity.Text = "Add Identity";
            this.buttonAddIdentity.UseVisualStyleBackColor = true;
            this.buttonAddIdentity.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // checkBoxShowAllRelatedIdentities
            // 
            this.checkBoxShowAllRelatedIdentities.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowAllRelatedIdentities.AutoSize = true;
            this.checkBoxShowAllRelatedIdentities.Location = new System.Drawing.Point(3, 6);
            this.checkBoxShowAllRelatedIdentities.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
            this.checkBoxShowAllRelatedIdentities.Name = "checkBoxShowAllRelatedIdentities";
            this.checkBoxShowAllRelatedIdentities.Size = new System.Drawing.Size(227, 17);
            this.checkBoxShowAllRelatedIdentities.TabIndex = 27;
            this.checkBoxShowAllRelatedIdentities.Text = "Show all identities with the same Page Key";
            this.checkBoxShowAllRelatedIdentities.UseVisualStyleBackColor = true;
            this.checkBoxShowAllRelatedIdentities.CheckedChanged += new System.EventHandler(this.checkBoxShowAllRelatedIdentities_CheckedChanged);
            // 
            // buttonDeleteIdentity
            // 
            this.buttonDeleteIdentity.Enabled = false;
            this.buttonDeleteIdentity.Location = new System.Drawing.Point(87, 219);
            this.buttonDeleteIdentity.Name = "buttonDeleteIdentity";
            this.buttonDeleteIdentity.Size = new System.Drawing.Size(64, 23);
            this.buttonDeleteIdentity.TabIndex = 22;
            this.buttonDeleteIdentity.Text = "Delete";
            this.buttonDeleteIdentity.UseVisualStyleBackColor = true;
            this.buttonDeleteIdentity.Click += new System.EventHandler(this.buttonIdentityDelete_Click);
            // 
            // listIdentities
            // 
            this.listIdentities.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listIdentities.HideSelection = false;
            this.listIdentities.Location = new System.Drawing.Point(2, 28);
            this.listIdentities.MultiSelect = false;
            this.listIdentities.Name = "listIdentities";
            this.listIdentities.Size = new System.Drawing.Size(301, 185);
            this.listIdentities.TabIndex = 20;
            this.listIdentities.UseCompatibleStateImageBehavior = false;
            this.listIdentities.View = System.Windows.Forms.View.Details;
            this.listIdentities.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listIdentities_ItemSelectionChanged);
            this.listIdentities.Layout += new System.Windows.Forms.LayoutEventHandler(this.listIdentities_Layout);
            // 
            // tabPageGlobal
            // 
            this.tabPageGlobal.Controls.Add(this.buttonAddGlobalIdentity);
            this.tabPageGlobal.Controls.Add(this.buttonDeleteGlobalIdentity);
            this.tabPageGlobal.Controls.Add(this.checkBoxShowAllRelatedGlobalIdentities);
            this.tabPageGlobal.Controls.Add(this.listGlobalIdentities);
            this.tabPageGlobal.Location = new System.Drawing.Point(4, 22);
            this.tabPageGlobal.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageGlobal.Name = "tabPageGlobal";
            this.tabPageGlobal.Padding = new System.Windows.Forms.Padding(4);
            this.tabPageGlobal.Size = new System.Drawing.Size(305, 245);
            this.tabPageGlobal.TabIndex = 1;
            this.tabPageGlobal.Text = "Global";
            this.tabPageGlobal.UseVisualStyleBackColor = true;
            // 
            // buttonAddGlobalIdentity
            // 
            this.buttonAddGlobalIdentity.Location = new System.Drawing.Point(2, 219);
            this.buttonAddGlobalIdentity.Name = "buttonAddGlobalIdentity";
            this.buttonAddGlobalIdentity.Size = new System.Drawing.Size(79, 23);
            this.buttonAddGlobalIdentity.TabIndex = 26;
            this.buttonAddGlobalIdentity.Text = "Add Identity";
            this.buttonAddGlobalIdentity.UseVisualStyleBackColor = true;
            this.buttonAddGlobalIdentity.Click += new System.EventHandler(this.buttonAddGlobal_Click);
            // 
            // buttonDeleteGlobalIdentity
            // 
            this.buttonDeleteGlobalIdentity.Enabled = false;
            this.buttonDeleteGlobalIdentity.Location = new System.Drawing.Point(87, 219);
            this.buttonDeleteGlobalIdentity.Name = "buttonDeleteGlobalIdentity";
            this.buttonDeleteGlobalIdentity.Size = new System.Drawing.Size(64, 23);
            this.buttonDeleteGlobalIdentity.TabIndex = 28;
            this.buttonDeleteGlobalIdentity.Text = "Delete";
            this.buttonDeleteGlobalIdentity.UseVisualStyleBackColor = true;
            this.buttonDeleteGlobalIdentity.Click += new System.EventHandler(this.buttonGlobalIdentityDelete_Click);
            // 
            // checkBoxShowAllRelatedGlobalIdentities
            // 
            this.checkBoxShowAllRelatedGlobalIdentities.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxShowAllRelatedGlobalIdentities.AutoSize = true;
            this.checkBoxShowAllRelatedGlobalIdentities.Location = new System.Drawing.Point(3, 6);
            this.checkBoxShowAllRelatedGlobalIdentities.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
            this.checkBoxShowAllRelatedGlobalIdentities.Name = "checkBoxShowAllRelatedGlobalIdentities";
            this.checkBoxShowAllRelatedGlobalIdentities.Size = new System.Drawing.Size(227, 17);
            this.checkBoxShowAllRelatedGlobalIdentities.TabIndex = 28;
            this.checkBoxShowAllRelatedGlobalIdentities.Text = "Show all identities with the same Page Key";
            this.checkBoxShowAllRelatedGlobalIdentities.UseVisualStyleBackColor = true;
            this.checkBoxShowAllRelatedGlobalIdentities.CheckedChanged += new System.EventHandler(this.checkBoxShowAllRelatedIdentities_CheckedChanged);
            // 
            // listGlobalIdentities
            // 
            this.listGlobalIdentities.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listGlobalIdentities.HideSelection = false;
            this.listGlobalIdentities.Location = new System.Drawing.Point(2, 28);
            this.listGlobalIdentities.MultiSelect = false;
            this.listGlobalIdentities.Name = "listGlobalIdentities";
            this.listGlobalIdentities.Size = new System.Drawing.Size(301, 185);
            this.listGlobalIdentities.TabIndex = 29;
            this.listGlobalIdentities.UseCompatibleStateImageBehavior = false;
            this.listGlobalIdentities.View = System.Windows.Forms.View.Details;
            this.listGlobalIdentities.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listGlobalIdentities_ItemSelectionChanged);
            this.listGlobalIdentities.Layout += new System.Windows.Forms.LayoutEventHandler(this.listGlobalIdentities_Layout);
            // 
            // buttonSave
            // 
            this.buttonSave.Enabled = false;
            this.buttonSave.Location = new System.Drawing.Point(171, 660);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(64, 23);
            this.buttonSave.TabIndex = 30;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // textAlert
            // 
            this.textAlert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textAlert.BackColor = System.Drawing.SystemColors.Window;
            this.textAlert.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textAlert.ForeColor = System.Drawing.Color.Red;
            this.textAlert.Location = new System.Drawing.Point(6, 693);
            this.textAlert.Margin = new System.Windows.Forms.Padding(4);
            this.textAlert.Multiline = true;
            this.textAlert.Name = "textAlert";
            this.textAlert.ReadOnly = true;
            this.textAlert.Size = new System.Drawing.Size(305, 135);
            this.textAlert.TabIndex = 25;
            this.textAlert.TabStop = false;
            // 
            // IdentityEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1020, 745);
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IdentityEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Identities";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IdentityEditorForm_FormClosing);
            this.Load += new System.EventHandler(this.IdentityEditorForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.webViewEditIdentity)).EndInit();
            this.panelIdentityEditorInputs.ResumeLayout(false);
            this.panelIdentityEditorInputs.PerformLayout();
            this.groupBoxIdentifierPropery.ResumeLayout(false);
            this.groupBoxIdentifierPropery.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewIdentifiers)).EndInit();
            this.tabControlIdentities.ResumeLayout(false);
            this.tabPagePage.ResumeLayout(false);
            this.tabPagePage.PerformLayout();
            this.tabPageGlobal.ResumeLayout(false);
            this.tabPageGlobal.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panelIdentityEditorInputs;
        private System.Windows.Forms.Button PanelDetectionAreasButton;
        private System.Windows.Forms.GroupBox groupBoxIdentifierPropery;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxValue;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textHeight;
        private System.Windows.Forms.TextBox textWidth;
        private System.Windows.Forms.TextBox textColumn;
        private System.Windows.Forms.TextBox textRow;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxIdentityDescription;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button buttonAddIdentifier;
        private System.Windows.Forms.DataGridView dataGridViewIdentifiers;
        private System.Windows.Forms.Label labelIdentityDescription;
        private System.Windows.Forms.Button buttonDeleteIdentifier;
        private System.Windows.Forms.TabControl tabControlIdentities;
        private System.Windows.Forms.TabPage tabPagePage;
        private System.Windows.Forms.Button buttonAddIdentity;
        private System.Windows.Forms.CheckBox checkBoxShowAllRelatedIdentities;
        private System.Windows.Forms.Button buttonDeleteIdentity;
        private System.Windows.Forms.ListView listIdentities;
        private System.Windows.Forms.TabPage tabPageGlobal;
        private System.Windows.Forms.Button buttonAddGlobalIdentity;
        private System.Windows.Forms.Button buttonDeleteGlobalIdentity;
        private System.Windows.Forms.CheckBox checkBoxShowAllRelatedGlobalIdentities;
        private System.Windows.Forms.ListView listGlobalIdentities;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.TextBox textAlert;
        private Microsoft.Web.WebView2.WinForms.WebView2 webViewEditIdentity;
    }
}
