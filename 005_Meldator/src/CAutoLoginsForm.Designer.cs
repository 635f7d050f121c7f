namespace Meldator
{
    partial class CAutoLoginsForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listBoxAutoLogins;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelProgram;
        private System.Windows.Forms.TextBox textBoxProgram;
        private System.Windows.Forms.Label labelMenu;
        private System.Windows.Forms.TextBox textBoxMenu;
        private System.Windows.Forms.Label labelLibrary;
        private System.Windows.Forms.TextBox textBoxLibrary;
        private System.Windows.Forms.Label labelExitPath;
        private System.Windows.Forms.TextBox textBoxExitPath;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Label labelExitPoints;
        private System.Windows.Forms.ListBox listBoxExitPoints;
        private System.Windows.Forms.Button buttonAddExitPoint;
        private System.Windows.Forms.Button buttonRemoveExitPoint;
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
            this.listBoxAutoLogins = new System.Windows.Forms.ListBox();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelProgram = new System.Windows.Forms.Label();
            this.textBoxProgram = new System.Windows.Forms.TextBox();
            this.labelMenu = new System.Windows.Forms.Label();
            this.textBoxMenu = new System.Windows.Forms.TextBox();
            this.labelLibrary = new System.Windows.Forms.Label();
            this.textBoxLibrary = new System.Windows.Forms.TextBox();
            this.labelExitPath = new System.Windows.Forms.Label();
            this.textBoxExitPath = new System.Windows.Forms.TextBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelExitPoints = new System.Windows.Forms.Label();
            this.listBoxExitPoints = new System.Windows.Forms.ListBox();
            this.buttonAddExitPoint = new System.Windows.Forms.Button();
            this.buttonRemoveExitPoint = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxAutoLogins
            // 
            this.listBoxAutoLogins.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxAutoLogins.Location = new System.Drawing.Point(12, 12);
            this.listBoxAutoLogins.Size = new System.Drawing.Size(200, 324);
            this.listBoxAutoLogins.Name = "listBoxAutoLogins";
            this.listBoxAutoLogins.TabIndex = 0;
            this.listBoxAutoLogins.SelectedIndexChanged += new System.EventHandler(this.listBoxAutoLogins_SelectedIndexChanged);
            // 
            // buttonNew
            // 
            this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonNew.Location = new System.Drawing.Point(12, 345);
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.Text = "New";
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.TabIndex = 1;
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDelete.Location = new System.Drawing.Point(93, 345);
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(224, 15);
            this.labelDescription.Size = new System.Drawing.Size(100, 13);
            this.labelDescription.Text = "Description:";
            this.labelDescription.AutoSize = true;
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.TabIndex = 3;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.Location = new System.Drawing.Point(310, 12);
            this.textBoxDescription.Size = new System.Drawing.Size(278, 20);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.TabIndex = 4;
            // 
            // labelProgram
            // 
            this.labelProgram.Location = new System.Drawing.Point(224, 44);
            this.labelProgram.Size = new System.Drawing.Size(100, 13);
            this.labelProgram.Text = "Program:";
            this.labelProgram.AutoSize = true;
            this.labelProgram.Name = "labelProgram";
            this.labelProgram.TabIndex = 5;
            // 
            // textBoxProgram
            // 
            this.textBoxProgram.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxProgram.Location = new System.Drawing.Point(310, 41);
            this.textBoxProgram.Size = new System.Drawing.Size(278, 20);
            this.textBoxProgram.Name = "textBoxProgram";
            this.textBoxProgram.TabIndex = 6;
            // 
            // labelMenu
            // 
            this.labelMenu.Location = new System.Drawing.Point(224, 73);
            this.labelMenu.Size = new System.Drawing.Size(100, 13);
            this.labelMenu.Text = "Menu:";
            this.labelMenu.AutoSize = true;
            this.labelMenu.Name = "labelMenu";
            this.labelMenu.TabIndex = 7;
            // 
            // textBoxMenu
            // 
            this.textBoxMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxMenu.Location = new System.Drawing.Point(310, 70);
            this.textBoxMenu.Size = new System.Drawing.Size(278, 20);
            this.textBoxMenu.Name = "textBoxMenu";
            this.textBoxMenu.TabIndex = 8;
            // 
            // labelLibrary
            // 
            this.labelLibrary.Location = new System.Drawing.Point(224, 102);
            this.labelLibrary.Size = new System.Drawing.Size(100, 13);
            this.labelLibrary.Text = "Library:";
            this.labelLibrary.AutoSize = true;
            this.labelLibrary.Name = "labelLibrary";
            this.labelLibrary.TabIndex = 9;
            // 
            // textBoxLibrary
            // 
            this.textBoxLibrary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLibrary.Location = new System.Drawing.Point(310, 99);
            this.textBoxLibrary.Size = new System.Drawing.Size(278, 20);
            this.textBoxLibrary.Name = "textBoxLibrary";
            this.textBoxLibrary.TabIndex = 10;
            // 
            // labelExitPath
            // 
            this.labelExitPath.Location = new System.Drawing.Point(224, 131);
            this.labelExitPath.Size = new System.Drawing.Size(100, 13);
            this.labelExitPath.Text = "Exit path:";
            this.labelExitPath.AutoSize = true;
            this.labelExitPath.Name = "labelExitPath";
            this.labelExitPath.TabIndex = 11;
            // 
            // textBoxExitPath
            // 
            this.textBoxExitPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExitPath.Location = new System.Drawing.Point(310, 128);
            this.textBoxExitPath.Size = new System.Drawing.Size(278, 20);
            this.textBoxExitPath.Name = "textBoxExitPath";
            this.textBoxExitPath.TabIndex = 12;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(513, 184);
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.Text = "Save";
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.TabIndex = 15;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // labelExitPoints
            // 
            this.labelExitPoints.Location = new System.Drawing.Point(224, 214);
            this.labelExitPoints.Size = new System.Drawing.Size(100, 13);
            this.labelExitPoints.Text = "Exit points:";
            this.labelExitPoints.AutoSize = true;
            this.labelExitPoints.Name = "labelExitPoints";
            this.labelExitPoints.TabIndex = 16;
            // 
            // listBoxExitPoints
            // 
            this.listBoxExitPoints.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxExitPoints.Location = new System.Drawing.Point(224, 232);
            this.listBoxExitPoints.Size = new System.Drawing.Size(283, 104);
            this.listBoxExitPoints.Name = "listBoxExitPoints";
            this.listBoxExitPoints.TabIndex = 17;
            this.listBoxExitPoints.SelectedIndexChanged += new System.EventHandler(this.listBoxExitPoints_SelectedIndexChanged);
            // 
            // buttonAddExitPoint
            // 
            this.buttonAddExitPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddExitPoint.Location = new System.Drawing.Point(513, 232);
            this.buttonAddExitPoint.Size = new System.Drawing.Size(75, 23);
            this.buttonAddExitPoint.Text = "Add Page";
            this.buttonAddExitPoint.Name = "buttonAddExitPoint";
            this.buttonAddExitPoint.TabIndex = 18;
            this.buttonAddExitPoint.UseVisualStyleBackColor = true;
            this.buttonAddExitPoint.Click += new System.EventHandler(this.buttonAddExitPoint_Click);
            // 
            // buttonRemoveExitPoint
            // 
            this.buttonRemoveExitPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveExitPoint.Location = new System.Drawing.Point(513, 261);
            this.buttonRemoveExitPoint.Size = new System.Drawing.Size(75, 23);
            this.buttonRemoveExitPoint.Text = "Remove";
            this.buttonRemoveExitPoint.Name = "buttonRemoveExitPoint";
            this.buttonRemoveExitPoint.TabIndex = 19;
            this.buttonRemoveExitPoint.UseVisualStyleBackColor = true;
            this.buttonRemoveExitPoint.Click += new System.EventHandler(this.buttonRemoveExitPoint_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(513, 345);
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.Text = "Close";
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.TabIndex = 20;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // CAutoLoginsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(600, 380);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonRemoveExitPoint);
            this.Controls.Add(this.buttonAddExitPoint);
            this.Controls.Add(this.listBoxExitPoints);
            this.Controls.Add(this.labelExitPoints);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.textBoxExitPath);
            this.Controls.Add(this.labelExitPath);
            this.Controls.Add(this.textBoxLibrary);
            this.Controls.Add(this.labelLibrary);
            this.Controls.Add(this.textBoxMenu);
            this.Controls.Add(this.labelMenu);
            this.Controls.Add(this.textBoxProgram);
            this.Controls.Add(this.labelProgram);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.listBoxAutoLogins);
            this.Name = "CAutoLoginsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auto Logins";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CAutoLoginsForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
