namespace Meldator.Forms
{
    partial class EvalJavascriptForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelScript;
        private System.Windows.Forms.TextBox textBoxScript;
        private System.Windows.Forms.Button buttonEval;
        private System.Windows.Forms.Label labelResult;
        private System.Windows.Forms.TextBox textBoxResult;
        private System.Windows.Forms.Button buttonClose;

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
            this.labelScript = new System.Windows.Forms.Label();
            this.textBoxScript = new System.Windows.Forms.TextBox();
            this.buttonEval = new System.Windows.Forms.Button();
            this.labelResult = new System.Windows.Forms.Label();
            this.textBoxResult = new System.Windows.Forms.TextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelScript
            // 
            this.labelScript.Location = new System.Drawing.Point(12, 9);
            this.labelScript.Size = new System.Drawing.Size(100, 13);
            this.labelScript.Text = "Script:";
            this.labelScript.AutoSize = true;
            this.labelScript.Name = "labelScript";
            this.labelScript.TabIndex = 0;
            // 
            // textBoxScript
            // 
            this.textBoxScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxScript.Location = new System.Drawing.Point(12, 27);
            this.textBoxScript.Size = new System.Drawing.Size(536, 150);
            this.textBoxScript.Multiline = true;
            this.textBoxScript.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxScript.AcceptsReturn = true;
            this.textBoxScript.WordWrap = false;
            this.textBoxScript.Name = "textBoxScript";
            this.textBoxScript.TabIndex = 1;
            // 
            // buttonEval
            // 
            this.buttonEval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEval.Location = new System.Drawing.Point(473, 183);
            this.buttonEval.Size = new System.Drawing.Size(75, 23);
            this.buttonEval.Text = "Evaluate";
            this.buttonEval.Name = "buttonEval";
            this.buttonEval.TabIndex = 2;
            this.buttonEval.UseVisualStyleBackColor = true;
            this.buttonEval.Click += new System.EventHandler(this.buttonEval_Click);
            // 
            // labelResult
            // 
            this.labelResult.Location = new System.Drawing.Point(12, 195);
            this.labelResult.Size = new System.Drawing.Size(100, 13);
            this.labelResult.Text = "Result:";
            this.labelResult.AutoSize = true;
            this.labelResult.Name = "labelResult";
            this.labelResult.TabIndex = 3;
            // 
            // textBoxResult
            // 
            this.textBoxResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxResult.Location = new System.Drawing.Point(12, 213);
            this.textBoxResult.Size = new System.Drawing.Size(536, 145);
            this.textBoxResult.Multiline = true;
            this.textBoxResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxResult.AcceptsReturn = true;
            this.textBoxResult.WordWrap = false;
            this.textBoxResult.ReadOnly = true;
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.TabIndex = 4;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(473, 367);
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.Text = "Close";
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.TabIndex = 5;
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // EvalJavascriptForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(560, 400);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.textBoxResult);
            this.Controls.Add(this.labelResult);
            this.Controls.Add(this.buttonEval);
            this.Controls.Add(this.textBoxScript);
            this.Controls.Add(this.labelScript);
            this.Name = "EvalJavascriptForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Evaluate JavaScript";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
