namespace Meldator
{
    partial class CCloneSkinForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelBasedOn;
        private System.Windows.Forms.ComboBox comboBoxBasedOn;
        private System.Windows.Forms.Label labelSkinName;
        private System.Windows.Forms.TextBox textBoxSkinName;
        private System.Windows.Forms.CheckBox checkBoxUseSkin;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ErrorProvider errorProvider;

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
            this.labelBasedOn = new System.Windows.Forms.Label();
            this.comboBoxBasedOn = new System.Windows.Forms.ComboBox();
            this.labelSkinName = new System.Windows.Forms.Label();
            this.textBoxSkinName = new System.Windows.Forms.TextBox();
            this.checkBoxUseSkin = new System.Windows.Forms.CheckBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.SuspendLayout();
            // 
            // labelBasedOn
            // 
            this.labelBasedOn.Location = new System.Drawing.Point(12, 12);
            this.labelBasedOn.Size = new System.Drawing.Size(100, 13);
            this.labelBasedOn.Text = "Based on skin:";
            this.labelBasedOn.AutoSize = true;
            this.labelBasedOn.Name = "labelBasedOn";
            this.labelBasedOn.TabIndex = 0;
            // 
            // comboBoxBasedOn
            // 
            this.comboBoxBasedOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxBasedOn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBasedOn.Location = new System.Drawing.Point(110, 9);
            this.comboBoxBasedOn.Size = new System.Drawing.Size(238, 21);
            this.comboBoxBasedOn.Name = "comboBoxBasedOn";
            this.comboBoxBasedOn.TabIndex = 1;
            // 
            // labelSkinName
            // 
            this.labelSkinName.Location = new System.Drawing.Point(12, 42);
            this.labelSkinName.Size = new System.Drawing.Size(100, 13);
            this.labelSkinName.Text = "New skin name:";
            this.labelSkinName.AutoSize = true;
            this.labelSkinName.Name = "labelSkinName";
            this.labelSkinName.TabIndex = 2;
            // 
            // textBoxSkinName
            // 
            this.textBoxSkinName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSkinName.Location = new System.Drawing.Point(110, 39);
            this.textBoxSkinName.Size = new System.Drawing.Size(238, 20);
            this.textBoxSkinName.Name = "textBoxSkinName";
            this.textBoxSkinName.TabIndex = 3;
            this.textBoxSkinName.TextChanged += new System.EventHandler(this.textBoxSkinName_TextChanged);
            // 
            // checkBoxUseSkin
            // 
            this.checkBoxUseSkin.AutoSize = true;
            this.checkBoxUseSkin.Checked = true;
            this.checkBoxUseSkin.Location = new System.Drawing.Point(110, 70);
            this.checkBoxUseSkin.Size = new System.Drawing.Size(140, 17);
            this.checkBoxUseSkin.Text = "Use the new skin";
            this.checkBoxUseSkin.Name = "checkBoxUseSkin";
            this.checkBoxUseSkin.TabIndex = 4;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(192, 117);
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.Text = "OK";
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.TabIndex = 5;
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(273, 117);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // errorProvider
            // 
            // 
            // CCloneSkinForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(360, 150);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.checkBoxUseSkin);
            this.Controls.Add(this.textBoxSkinName);
            this.Controls.Add(this.labelSkinName);
            this.Controls.Add(this.comboBoxBasedOn);
            this.Controls.Add(this.labelBasedOn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CCloneSkinForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Clone Skin";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
