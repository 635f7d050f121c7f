namespace Meldator
{
	partial class CSaveMacroForm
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
			this.MacroContentText = new System.Windows.Forms.TextBox();
			this.MacroRecordedLabel = new System.Windows.Forms.Label();
			this.MacroNameBox = new System.Windows.Forms.TextBox();
			this.MacroNameLabel = new System.Windows.Forms.Label();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.MacroSavedText = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// MacroContentText
			// 
			this.MacroContentText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.MacroContentText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MacroContentText.Location = new System.Drawing.Point(13, 29);
			this.MacroContentText.Multiline = true;
			this.MacroContentText.Name = "MacroContentText";
			this.MacroContentText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.MacroContentText.Size = new System.Drawing.Size(496, 198);
			this.MacroContentText.TabIndex = 5;
			// 
			// MacroRecordedLabel
			// 
			this.MacroRecordedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.MacroRecordedLabel.Location = new System.Drawing.Point(12, 9);
			this.MacroRecordedLabel.Name = "MacroRecordedLabel";
			this.MacroRecordedLabel.Size = new System.Drawing.Size(497, 17);
			this.MacroRecordedLabel.TabIndex = 0;
			this.MacroRecordedLabel.Text = "Recording complete.";
			// 
			// MacroNameBox
			// 
			this.MacroNameBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.MacroNameBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MacroNameBox.Location = new System.Drawing.Point(89, 232);
			this.MacroNameBox.MaxLength = 255;
			this.MacroNameBox.Name = "MacroNameBox";
			this.MacroNameBox.Size = new System.Drawing.Size(402, 21);
			this.MacroNameBox.TabIndex = 1;
			this.MacroNameBox.TextChanged += new System.EventHandler(this.MacroNameBox_TextChanged);
			// 
			// MacroNameLabel
			// 
			this.MacroNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.MacroNameLabel.AutoSize = true;
			this.MacroNameLabel.Location = new System.Drawing.Point(12, 236);
			this.MacroNameLabel.Name = "MacroNameLabel";
			this.MacroNameLabel.Size = new System.Drawing.Size(71, 13);
			this.MacroNameLabel.TabIndex = 2;
			this.MacroNameLabel.Text = "Macro Name:";
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSave.Location = new System.Drawing.Point(342, 261);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(86, 23);
			this.buttonSave.TabIndex = 3;
			this.buttonSave.Text = "Save";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.Location = new System.Drawing.Point(434, 261);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 4;
			this.buttonOk.Text = "Discard";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonDiscard_Click);
			// 
			// MacroSavedText
			// 
			this.MacroSavedText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.MacroSavedText.AutoSize = true;
			this.MacroSavedText.ForeColor = System.Drawing.Color.Green;
			this.MacroSavedText.Location = new System.Drawing.Point(12, 261);
			this.MacroSavedText.Name = "MacroSavedText";
			this.MacroSavedText.Size = new System.Drawing.Size(94, 13);
			this.MacroSavedText.TabIndex = 6;
			this.MacroSavedText.Text = "Macro was saved.";
			this.MacroSavedText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.MacroSavedText.Visible = false;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// CSaveMacroForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(521, 289);
			this.Controls.Add(this.MacroSavedText);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.MacroNameLabel);
			this.Controls.Add(this.MacroNameBox);
			this.Controls.Add(this.MacroRecordedLabel);
			this.Controls.Add(this.MacroContentText);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CSaveMacroForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Save Macro";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TextBox MacroContentText;
		private System.Windows.Forms.Label MacroRecordedLabel;
		private System.Windows.Forms.TextBox MacroNameBox;
		private System.Windows.Forms.Label MacroNameLabel;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Label MacroSavedText;
		private System.Windows.Forms.ErrorProvider errorProvider1;
	}
}
