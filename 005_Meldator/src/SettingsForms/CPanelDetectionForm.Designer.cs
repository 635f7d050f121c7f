namespace Meldator.SettingsForms
{
    partial class CPanelDetectionForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox checkBoxUseHashFields;
        private System.Windows.Forms.CheckBox checkBoxIncludeWindowDimensions;
        private System.Windows.Forms.CheckBox checkBoxAutoDetectDescription;
        private System.Windows.Forms.Label labelDescriptionRow;
        private System.Windows.Forms.TextBox textBoxDescriptionRow;
        private System.Windows.Forms.Label labelDescriptionStart;
        private System.Windows.Forms.TextBox textBoxDescriptionStart;
        private System.Windows.Forms.Label labelDescriptionEnd;
        private System.Windows.Forms.TextBox textBoxDescriptionEnd;
        private System.Windows.Forms.Label labelFunctionKeyRows;
        private System.Windows.Forms.NumericUpDown numericUpDownFunctionKeyRows;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonRebuildHash;
        private System.Windows.Forms.TextBox textBoxScreen;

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
            this.checkBoxUseHashFields = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeWindowDimensions = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoDetectDescription = new System.Windows.Forms.CheckBox();
            this.labelDescriptionRow = new System.Windows.Forms.Label();
            this.textBoxDescriptionRow = new System.Windows.Forms.TextBox();
            this.labelDescriptionStart = new System.Windows.Forms.Label();
            this.textBoxDescriptionStart = new System.Windows.Forms.TextBox();
            this.labelDescriptionEnd = new System.Windows.Forms.Label();
            this.textBoxDescriptionEnd = new System.Windows.Forms.TextBox();
            this.labelFunctionKeyRows = new System.Windows.Forms.Label();
            this.numericUpDownFunctionKeyRows = new System.Windows.Forms.NumericUpDown();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonRebuildHash = new System.Windows.Forms.Button();
            this.textBoxScreen = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFunctionKeyRows)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxUseHashFields
            // 
            this.checkBoxUseHashFields.AutoSize = true;
            this.checkBoxUseHashFields.Location = new System.Drawing.Point(12, 12);
            this.checkBoxUseHashFields.Size = new System.Drawing.Size(200, 17);
            this.checkBoxUseHashFields.Text = "Use hash fields";
            this.checkBoxUseHashFields.Name = "checkBoxUseHashFields";
            this.checkBoxUseHashFields.TabIndex = 0;
            this.checkBoxUseHashFields.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // checkBoxIncludeWindowDimensions
            // 
            this.checkBoxIncludeWindowDimensions.AutoSize = true;
            this.checkBoxIncludeWindowDimensions.Location = new System.Drawing.Point(12, 36);
            this.checkBoxIncludeWindowDimensions.Size = new System.Drawing.Size(200, 17);
            this.checkBoxIncludeWindowDimensions.Text = "Include window size in the hash";
            this.checkBoxIncludeWindowDimensions.Name = "checkBoxIncludeWindowDimensions";
            this.checkBoxIncludeWindowDimensions.TabIndex = 1;
            this.checkBoxIncludeWindowDimensions.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // checkBoxAutoDetectDescription
            // 
            this.checkBoxAutoDetectDescription.AutoSize = true;
            this.checkBoxAutoDetectDescription.Location = new System.Drawing.Point(12, 60);
            this.checkBoxAutoDetectDescription.Size = new System.Drawing.Size(200, 17);
            this.checkBoxAutoDetectDescription.Text = "Detect the page description";
            this.checkBoxAutoDetectDescription.Name = "checkBoxAutoDetectDescription";
            this.checkBoxAutoDetectDescription.TabIndex = 2;
            this.checkBoxAutoDetectDescription.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // labelDescriptionRow
            // 
            this.labelDescriptionRow.Location = new System.Drawing.Point(12, 89);
            this.labelDescriptionRow.Size = new System.Drawing.Size(100, 13);
            this.labelDescriptionRow.Text = "Description row:";
            this.labelDescriptionRow.AutoSize = true;
            this.labelDescriptionRow.Name = "labelDescriptionRow";
            this.labelDescriptionRow.TabIndex = 3;
            // 
            // textBoxDescriptionRow
            // 
            this.textBoxDescriptionRow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxDescriptionRow.Location = new System.Drawing.Point(150, 86);
            this.textBoxDescriptionRow.Size = new System.Drawing.Size(60, 20);
            this.textBoxDescriptionRow.Name = "textBoxDescriptionRow";
            this.textBoxDescriptionRow.TabIndex = 4;
            this.textBoxDescriptionRow.TextChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // labelDescriptionStart
            // 
            this.labelDescriptionStart.Location = new System.Drawing.Point(12, 118);
            this.labelDescriptionStart.Size = new System.Drawing.Size(100, 13);
            this.labelDescriptionStart.Text = "Description start column:";
            this.labelDescriptionStart.AutoSize = true;
            this.labelDescriptionStart.Name = "labelDescriptionStart";
            this.labelDescriptionStart.TabIndex = 5;
            // 
            // textBoxDescriptionStart
            // 
            this.textBoxDescriptionStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxDescriptionStart.Location = new System.Drawing.Point(150, 115);
            this.textBoxDescriptionStart.Size = new System.Drawing.Size(60, 20);
            this.textBoxDescriptionStart.Name = "textBoxDescriptionStart";
            this.textBoxDescriptionStart.TabIndex = 6;
            this.textBoxDescriptionStart.TextChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // labelDescriptionEnd
            // 
            this.labelDescriptionEnd.Location = new System.Drawing.Point(12, 147);
            this.labelDescriptionEnd.Size = new System.Drawing.Size(100, 13);
            this.labelDescriptionEnd.Text = "Description end column:";
            this.labelDescriptionEnd.AutoSize = true;
            this.labelDescriptionEnd.Name = "labelDescriptionEnd";
            this.labelDescriptionEnd.TabIndex = 7;
            // 
            // textBoxDescriptionEnd
            // 
            this.textBoxDescriptionEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxDescriptionEnd.Location = new System.Drawing.Point(150, 144);
            this.textBoxDescriptionEnd.Size = new System.Drawing.Size(60, 20);
            this.textBoxDescriptionEnd.Name = "textBoxDescriptionEnd";
            this.textBoxDescriptionEnd.TabIndex = 8;
            this.textBoxDescriptionEnd.TextChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // labelFunctionKeyRows
            // 
            this.labelFunctionKeyRows.Location = new System.Drawing.Point(12, 176);
            this.labelFunctionKeyRows.Size = new System.Drawing.Size(100, 13);
            this.labelFunctionKeyRows.Text = "Function key rows:";
            this.labelFunctionKeyRows.AutoSize = true;
            this.labelFunctionKeyRows.Name = "labelFunctionKeyRows";
            this.labelFunctionKeyRows.TabIndex = 9;
            // 
            // numericUpDownFunctionKeyRows
            // 
            this.numericUpDownFunctionKeyRows.Location = new System.Drawing.Point(150, 173);
            this.numericUpDownFunctionKeyRows.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            this.numericUpDownFunctionKeyRows.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownFunctionKeyRows.Name = "numericUpDownFunctionKeyRows";
            this.numericUpDownFunctionKeyRows.TabIndex = 10;
            this.numericUpDownFunctionKeyRows.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSave.Location = new System.Drawing.Point(12, 210);
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.Text = "Save";
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.TabIndex = 11;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonRebuildHash
            // 
            this.buttonRebuildHash.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRebuildHash.Location = new System.Drawing.Point(93, 210);
            this.buttonRebuildHash.Size = new System.Drawing.Size(90, 23);
            this.buttonRebuildHash.Text = "Rebuild Hash";
            this.buttonRebuildHash.Name = "buttonRebuildHash";
            this.buttonRebuildHash.TabIndex = 12;
            this.buttonRebuildHash.UseVisualStyleBackColor = true;
            this.buttonRebuildHash.Click += new System.EventHandler(this.buttonRebuildHash_Click);
            // 
            // textBoxScreen
            // 
            this.textBoxScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxScreen.Location = new System.Drawing.Point(230, 12);
            this.textBoxScreen.Size = new System.Drawing.Size(518, 396);
            this.textBoxScreen.Multiline = true;
            this.textBoxScreen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxScreen.AcceptsReturn = true;
            this.textBoxScreen.WordWrap = false;
            this.textBoxScreen.ReadOnly = true;
            this.textBoxScreen.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.textBoxScreen.Name = "textBoxScreen";
            this.textBoxScreen.TabIndex = 13;
            // 
            // CPanelDetectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(760, 420);
            this.Controls.Add(this.textBoxScreen);
            this.Controls.Add(this.buttonRebuildHash);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.numericUpDownFunctionKeyRows);
            this.Controls.Add(this.labelFunctionKeyRows);
            this.Controls.Add(this.textBoxDescriptionEnd);
            this.Controls.Add(this.labelDescriptionEnd);
            this.Controls.Add(this.textBoxDescriptionStart);
            this.Controls.Add(this.labelDescriptionStart);
            this.Controls.Add(this.textBoxDescriptionRow);
            this.Controls.Add(this.labelDescriptionRow);
            this.Controls.Add(this.checkBoxAutoDetectDescription);
            this.Controls.Add(this.checkBoxIncludeWindowDimensions);
            this.Controls.Add(this.checkBoxUseHashFields);
            this.Name = "CPanelDetectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Screen Detection";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFunctionKeyRows)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
