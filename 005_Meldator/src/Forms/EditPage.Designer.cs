namespace Meldator.Forms
{
    partial class EditPage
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
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.tabControlPageCustomizations = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.buttonAttach = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.formWrapperOriginalScreen = new FormWrapperUserControl();
            this.PageOptionsTab = new System.Windows.Forms.TabPage();
            this.PageOptionsBox = new System.Windows.Forms.RichTextBox();
            this.MobilePageOptionsTab = new System.Windows.Forms.TabPage();
            this.MobilePageOptionsBox = new System.Windows.Forms.RichTextBox();
            this.HtmlTab = new System.Windows.Forms.TabPage();
            this.MobileHtmlTab = new System.Windows.Forms.TabPage();
            this.JsTab = new System.Windows.Forms.TabPage();
            this.MobileJsTab = new System.Windows.Forms.TabPage();
            this.TransTab = new System.Windows.Forms.TabPage();
            this.MobileTransTab = new System.Windows.Forms.TabPage();
            this.errorProviderDescription = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabControlPageCustomizations.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.PageOptionsTab.SuspendLayout();
            this.MobilePageOptionsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDescription)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(316, 38);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(121, 22);
            this.buttonUpdate.TabIndex = 21;
            this.buttonUpdate.Text = "Update Description";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDescription.Location = new System.Drawing.Point(75, 39);
            this.textBoxDescription.MaxLength = 255;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(235, 21);
            this.textBoxDescription.TabIndex = 18;
            this.textBoxDescription.Text = "example description";
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(6, 43);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 17;
            this.labelDescription.Text = "Description:";
            // 
            // tabControlPageCustomizations
            // 
            this.tabControlPageCustomizations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlPageCustomizations.Controls.Add(this.tabPage1);
            this.tabControlPageCustomizations.Location = new System.Drawing.Point(0, 0);
            this.tabControlPageCustomizations.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlPageCustomizations.Name = "tabControlPageCustomizations";
            this.tabControlPageCustomizations.SelectedIndex = 0;
            this.tabControlPageCustomizations.Size = new System.Drawing.Size(736, 660);
            this.tabControlPageCustomizations.TabIndex = 18;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tabPage1.Controls.Add(this.buttonAttach);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.formWrapperOriginalScreen);
            this.tabPage1.Controls.Add(this.buttonUpdate);
            this.tabPage1.Controls.Add(this.labelDescription);
            this.tabPage1.Controls.Add(this.textBoxDescription);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(728, 634);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Page";
            // 
            // buttonAttach
            // 
            this.buttonAttach.Location = new System.Drawing.Point(122, 6);
            this.buttonAttach.Name = "buttonAttach";
            this.buttonAttach.Size = new System.Drawing.Size(75, 23);
            this.buttonAttach.TabIndex = 23;
            this.buttonAttach.Text = "Attach";
            this.buttonAttach.UseVisualStyleBackColor = true;
            this.buttonAttach.Click += new System.EventHandler(this.buttonAttach_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 22;
            this.label1.Text = "Page Customizations:";
            // 
            // formWrapperOriginalScreen
            // 
            this.formWrapperOriginalScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.formWrapperOriginalScreen.AutoScroll = true;
            this.formWrapperOriginalScreen.AutoSize = true;
            this.formWrapperOriginalScreen.BackColor = System.Drawing.SystemColors.Control;
            this.formWrapperOriginalScreen.EmbeddedForm = null;
            this.formWrapperOriginalScreen.Location = new System.Drawing.Point(9, 71);
            this.formWrapperOriginalScreen.Margin = new System.Windows.Forms.Padding(0);
            this.formWrapperOriginalScreen.Name = "formWrapperOriginalScreen";
            this.formWrapperOriginalScreen.Size = new System.Drawing.Size(710, 552);
            this.formWrapperOriginalScreen.TabIndex = 0;
            // 
            // PageOptionsTab
            // 
            this.PageOptionsTab.Controls.Add(this.PageOptionsBox);
            this.PageOptionsTab.Location = new System.Drawing.Point(4, 22);
            this.PageOptionsTab.Name = "PageOptionsTab";
            this.PageOptionsTab.Size = new System.Drawing.Size(726, 552);
            this.PageOptionsTab.TabIndex = 1;
            this.PageOptionsTab.Text = "Page Options";
            this.PageOptionsTab.UseVisualStyleBackColor = true;
            // 
            // PageOptionsBox
            // 
            this.PageOptionsBox.AutoSize = true;
            this.PageOptionsBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.PageOptionsBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PageOptionsBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PageOptionsBox.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageOptionsBox.Location = new System.Drawing.Point(0, 0);
            this.PageOptionsBox.Name = "PageOptionsBox";
            this.PageOptionsBox.ReadOnly = true;
            this.PageOptionsBox.Size = new System.Drawing.Size(726, 552);
            this.PageOptionsBox.TabIndex = 0;
            this.PageOptionsBox.Text = "";
            // 
            // MobilePageOptionsTab
            // 
            this.MobilePageOptionsTab.Controls.Add(this.MobilePageOptionsBox);
            this.MobilePageOptionsTab.Location = new System.Drawing.Point(4, 22);
            this.MobilePageOptionsTab.Name = "MobilePageOptionsTab";
            this.MobilePageOptionsTab.Size = new System.Drawing.Size(726, 552);
            this.MobilePageOptionsTab.TabIndex = 1;
            this.MobilePageOptionsTab.Text = "Mobile Page Options";
            this.MobilePageOptionsTab.UseVisualStyleBackColor = true;
            // 
            // MobilePageOptionsBox
            // 
            this.MobilePageOptionsBox.AutoSize = true;
            this.MobilePageOptionsBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.MobilePageOptionsBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MobilePageOptionsBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MobilePageOptionsBox.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MobilePageOptionsBox.Location = new System.Drawing.Point(0, 0);
            this.MobilePageOptionsBox.Name = "MobilePageOptionsBox";
            this.MobilePageOptionsBox.ReadOnly = true;
            this.MobilePageOptionsBox.Size = new System.Drawing.Size(726, 552);
            this.MobilePageOptionsBox.TabIndex = 0;
            this.MobilePageOptionsBox.Text = "";
            // 
            // HtmlTab
            // 
            this.HtmlTab.Location = new System.Drawing.Point(4, 22);
            this.HtmlTab.Name = "HtmlTab";
            this.HtmlTab.Size = new System.Drawing.Size(726, 552);
            this.HtmlTab.TabIndex = 2;
            this.HtmlTab.Text = "HTML";
            this.HtmlTab.UseVisualStyleBackColor = true;
            // 
            // MobileHtmlTab
            // 
            this.MobileHtmlTab.Location = new System.Drawing.Point(4, 22);
            this.MobileHtmlTab.Name = "MobileHtmlTab";
            this.MobileHtmlTab.Size = new System.Drawing.Size(726, 552);
            this.MobileHtmlTab.TabIndex = 2;
            this.MobileHtmlTab.Text = "Mobile HTML";
            this.MobileHtmlTab.UseVisualStyleBackColor = true;
            // 
            // JsTab
            // 
            this.JsTab.Location = new System.Drawing.Point(4, 22);
            this.JsTab.Name = "JsTab";
            this.JsTab.Size = new System.Drawing.Size(726, 552);
            this.JsTab.TabIndex = 3;
            this.JsTab.Text = "JavaScript";
            this.JsTab.UseVisualStyleBackColor = true;
            // 
            // MobileJsTab
            // 
            this.MobileJsTab.Location = new System.Drawing.Point(4, 22);
            this.MobileJsTab.Name = "MobileJsTab";
            this.MobileJsTab.Size = new System.Drawing.Size(726, 552);
            this.MobileJsTab.TabIndex = 3;
            this.MobileJsTab.Text = "Mobile JavaScript";
            this.MobileJsTab.UseVisualStyleBackColor = true;
            // 
            // TransTab
            // 
            this.TransTab.Location = new System.Drawing.Point(4, 22);
            this.TransTab.Name = "TransTab";
            this.TransTab.Size = new System.Drawing.Size(726, 552);
            this.TransTab.TabIndex = 4;
            this.TransTab.Text = "Transformations";
            this.TransTab.UseVisualStyleBackColor = true;
            // 
            // MobileTransTab
            // 
            this.MobileTransTab.Location = new System.Drawing.Point(4, 22);
            this.MobileTransTab.Name = "MobileTransTab";
            this.MobileTransTab.Size = new System.Drawing.Size(726, 552);
            this.MobileTransTab.TabIndex = 4;
            this.MobileTransTab.Text = "Mobile Transformations";
            this.MobileTransTab.UseVisualStyleBackColor = true;
            // 
            // errorProviderDescription
            // 
            this.errorProviderDescription.ContainerControl = this;
            // 
            // EditPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(734, 662);
            this.Controls.Add(this.tabControlPageCustomizations);
            this.Name = "EditPage";
            this.Text = "EditPageOptions";
            this.tabControlPageCustomizations.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.PageOptionsTab.ResumeLayout(false);
            this.PageOptionsTab.PerformLayout();
            this.MobilePageOptionsTab.ResumeLayout(false);
            this.MobilePageOptionsTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDescription)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TabControl tabControlPageCustomizations;
        private System.Windows.Forms.TabPage tabPage1;
        private FormWrapperUserControl formWrapperOriginalScreen;
        private System.Windows.Forms.ErrorProvider errorProviderDescription;
        private System.Windows.Forms.TabPage PageOptionsTab;
        private System.Windows.Forms.TabPage MobilePageOptionsTab;
        private System.Windows.Forms.RichTextBox PageOptionsBox;
        private System.Windows.Forms.RichTextBox MobilePageOptionsBox;
        private System.Windows.Forms.TabPage HtmlTab;
        private System.Windows.Forms.TabPage MobileHtmlTab;
        private System.Windows.Forms.TabPage JsTab;
        private System.Windows.Forms.TabPage MobileJsTab;
        private System.Windows.Forms.TabPage TransTab;
        private System.Windows.Forms.TabPage MobileTransTab;
        private System.Windows.Forms.Button buttonAttach;
        private System.Windows.Forms.Label label1;
    }
}
