namespace Meldator.Forms
{
    partial class EditCriterionDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.Label labelMatcher;
        private System.Windows.Forms.ComboBox comboBoxMatcher;
        private System.Windows.Forms.CheckBox checkBoxCaseSensitive;
        private System.Windows.Forms.Label labelRow;
        private System.Windows.Forms.NumericUpDown numericUpDownRow;
        private System.Windows.Forms.Label labelColumn;
        private System.Windows.Forms.NumericUpDown numericUpDownColumn;
        private System.Windows.Forms.Label labelLength;
        private System.Windows.Forms.NumericUpDown numericUpDownLength;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelText = new System.Windows.Forms.Label();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.labelMatcher = new System.Windows.Forms.Label();
            this.comboBoxMatcher = new System.Windows.Forms.ComboBox();
            this.checkBoxCaseSensitive = new System.Windows.Forms.CheckBox();
            this.labelRow = new System.Windows.Forms.Label();
            this.numericUpDownRow = new System.Windows.Forms.NumericUpDown();
            this.labelColumn = new System.Windows.Forms.Label();
            this.numericUpDownColumn = new System.Windows.Forms.NumericUpDown();
            this.labelLength = new System.Windows.Forms.Label();
            this.numericUpDownLength = new System.Windows.Forms.NumericUpDown();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).BeginInit();
            this.SuspendLayout();
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(12, 15);
            this.labelType.Size = new System.Drawing.Size(100, 13);
            this.labelType.Text = "Kind:";
            this.labelType.AutoSize = true;
            this.labelType.Name = "labelType";
            this.labelType.TabIndex = 0;
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(100, 12);
            this.comboBoxType.Size = new System.Drawing.Size(268, 21);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.TabIndex = 1;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 44);
            this.labelName.Size = new System.Drawing.Size(100, 13);
            this.labelName.Text = "Name:";
            this.labelName.AutoSize = true;
            this.labelName.Name = "labelName";
            this.labelName.TabIndex = 2;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(100, 41);
            this.textBoxName.Size = new System.Drawing.Size(268, 20);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TabIndex = 3;
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(12, 73);
            this.labelText.Size = new System.Drawing.Size(100, 13);
            this.labelText.Text = "Text:";
            this.labelText.AutoSize = true;
            this.labelText.Name = "labelText";
            this.labelText.TabIndex = 4;
            // 
            // textBoxText
            // 
            this.textBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxText.Location = new System.Drawing.Point(100, 70);
            this.textBoxText.Size = new System.Drawing.Size(268, 20);
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.TabIndex = 5;
            // 
            // labelMatcher
            // 
            this.labelMatcher.Location = new System.Drawing.Point(12, 102);
            this.labelMatcher.Size = new System.Drawing.Size(100, 13);
            this.labelMatcher.Text = "Matcher:";
            this.labelMatcher.AutoSize = true;
            this.labelMatcher.Name = "labelMatcher";
            this.labelMatcher.TabIndex = 6;
            // 
            // comboBoxMatcher
            // 
            this.comboBoxMatcher.Location = new System.Drawing.Point(100, 99);
            this.comboBoxMatcher.Size = new System.Drawing.Size(150, 21);
            this.comboBoxMatcher.Name = "comboBoxMatcher";
            this.comboBoxMatcher.TabIndex = 7;
            // 
            // checkBoxCaseSensitive
            // 
            this.checkBoxCaseSensitive.AutoSize = true;
            this.checkBoxCaseSensitive.Location = new System.Drawing.Point(260, 101);
            this.checkBoxCaseSensitive.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCaseSensitive.Text = "Case sensitive";
            this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
            this.checkBoxCaseSensitive.TabIndex = 8;
            // 
            // labelRow
            // 
            this.labelRow.Location = new System.Drawing.Point(12, 131);
            this.labelRow.Size = new System.Drawing.Size(100, 13);
            this.labelRow.Text = "Row:";
            this.labelRow.AutoSize = true;
            this.labelRow.Name = "labelRow";
            this.labelRow.TabIndex = 9;
            // 
            // numericUpDownRow
            // 
            this.numericUpDownRow.Location = new System.Drawing.Point(100, 129);
            this.numericUpDownRow.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownRow.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDownRow.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numericUpDownRow.Name = "numericUpDownRow";
            this.numericUpDownRow.TabIndex = 10;
            // 
            // labelColumn
            // 
            this.labelColumn.Location = new System.Drawing.Point(180, 131);
            this.labelColumn.Size = new System.Drawing.Size(100, 13);
            this.labelColumn.Text = "Column:";
            this.labelColumn.AutoSize = true;
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.TabIndex = 11;
            // 
            // numericUpDownColumn
            // 
            this.numericUpDownColumn.Location = new System.Drawing.Point(240, 129);
            this.numericUpDownColumn.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownColumn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDownColumn.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numericUpDownColumn.Name = "numericUpDownColumn";
            this.numericUpDownColumn.TabIndex = 12;
            // 
            // labelLength
            // 
            this.labelLength.Location = new System.Drawing.Point(12, 160);
            this.labelLength.Size = new System.Drawing.Size(100, 13);
            this.labelLength.Text = "Length:";
            this.labelLength.AutoSize = true;
            this.labelLength.Name = "labelLength";
            this.labelLength.TabIndex = 13;
            // 
            // numericUpDownLength
            // 
            this.numericUpDownLength.Location = new System.Drawing.Point(100, 158);
            this.numericUpDownLength.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownLength.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
            this.numericUpDownLength.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numericUpDownLength.Name = "numericUpDownLength";
            this.numericUpDownLength.TabIndex = 14;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(212, 217);
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.Text = "OK";
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.TabIndex = 15;
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(293, 217);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // EditCriterionDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(380, 250);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.numericUpDownLength);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.numericUpDownColumn);
            this.Controls.Add(this.labelColumn);
            this.Controls.Add(this.numericUpDownRow);
            this.Controls.Add(this.labelRow);
            this.Controls.Add(this.checkBoxCaseSensitive);
            this.Controls.Add(this.comboBoxMatcher);
            this.Controls.Add(this.labelMatcher);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.labelType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditCriterionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Criterion";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
