/*
 * Modal dialog for editing a script string. A Scintilla editor set to the "js" language fills the
 * right panel of a splitter, and the left panel holds a code-snippet form bound to that same
 * editor. The caller reads Value after ShowDialog returns OK. The dialog's size and position are
 * kept in the "CEventEditorForm" window entry of the IDE config. Load restores them when that
 * entry is marked initialized, and FormClosing writes them back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


// General purpose editor to edit string properties that may be multi-line
//
// To use this editor, declare a property
//   [Editor (typeof(CEventEditor), typeof(System.Drawing.Design.UITypeEditor))]
//   public CPrestoString EditableMultilineProperty {get; set;}
//
namespace Meldator
{
    public class CEventEditorForm : Form
    {
        const string sLanguage = "js";

        private System.ComponentModel.IContainer components = null;
        private Button ButtonOk;
        private Button ButtonCancel;
        private FormWrapperUserControl formWrapper;
        private CScintillaTextBox EventSource;
        private SplitContainer splitContainer1;

        public CEventEditorForm(CPrestoString psInitialText)
        {
            InitializeComponent();

            EventSource.ConfigLanguage = sLanguage;
            EventSource.Text = psInitialText.Value;

            // Any close other than the OK button reports Cancel, so the editor keeps the old
            // value.
            this.DialogResult = DialogResult.Cancel;
            formWrapper.EmbedForm(new CCodeSnippetForm(EventSource));

        }
        public CPrestoString Value
        {
            get
            {
                // Each read builds a new CPrestoString from whatever the editor holds at that
                // moment.
                return new CPrestoString(EventSource.Text);
            }
            set
            {
                EventSource.Text = value.Value;
            }
        }
        private void CEventEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //
            //Save window location in the config
            CWindowConfig oWindowConfig = CIdeConfigManager.LoadedConfig.GetWindowConfig("CEventEditorForm");
            // The config is flagged as changed so the bounds get saved. SetAsInitialized makes the
            // next Load apply these bounds instead of the designer size.
            CIdeConfigManager.SetChanged();
            oWindowConfig.Width = this.Width;
            oWindowConfig.Height = this.Height;
            oWindowConfig.Left = this.Left;
            oWindowConfig.Top = this.Top;
            oWindowConfig.SetAsInitialized();
        }
        private void CEventEditorForm_Load(object sender, EventArgs e)
        {
            //restore the saved window location
            CWindowConfig oWindowConfig = CIdeConfigManager.LoadedConfig.GetWindowConfig("CEventEditorForm");
            // GetWindowConfig marks an entry initialized when it finds one and returns a new,
            // unmarked entry otherwise. So the first time the dialog opens, it keeps its designer
            // size and position.
            if (oWindowConfig.IsInitialized() == true)
            {
                this.Width = oWindowConfig.Width;
                this.Height = oWindowConfig.Height;
                this.Left = oWindowConfig.Left;
                this.Top = oWindowConfig.Top;
            }
        }
        private void CEventEditorForm_Shown(Object Sender, EventArgs e)
        {
            // Focus moves to the editor only once the form is visible, so typing lands in the code
            // at once.
            EventSource.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CEventEditorForm));
            this.ButtonOk = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.EventSource = new Meldator.CScintillaTextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.formWrapper = new Meldator.FormWrapperUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonOk
            // 
            this.ButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOk.AutoSize = true;
            this.ButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOk.Location = new System.Drawing.Point(665, 421);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(75, 23);
            this.ButtonOk.TabIndex = 1;
            this.ButtonOk.Text = "OK";
            this.ButtonOk.UseVisualStyleBackColor = true;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.AutoSize = true;
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(746, 421);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 2;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // EventSource
            // 
            this.EventSource.AllowDrop = true;
            this.EventSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EventSource.AutoScroll = true;
            this.EventSource.AutoSize = true;
            this.EventSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EventSource.ConfigLanguage = null;
            this.EventSource.IsReadOnly = false;
            this.EventSource.Location = new System.Drawing.Point(3, 0);
            this.EventSource.Name = "EventSource";
            this.EventSource.Size = new System.Drawing.Size(600, 402);
            this.EventSource.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(13, 13);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.formWrapper);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.EventSource);
            this.splitContainer1.Size = new System.Drawing.Size(809, 402);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.TabIndex = 5;
            // 
            // formWrapper
            // 
            this.formWrapper.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.formWrapper.AutoScroll = true;
            this.formWrapper.AutoSize = true;
            this.formWrapper.EmbeddedForm = null;
            this.formWrapper.Location = new System.Drawing.Point(0, 0);
            this.formWrapper.Margin = new System.Windows.Forms.Padding(0);
            this.formWrapper.Name = "formWrapper";
            this.formWrapper.Size = new System.Drawing.Size(200, 402);
            this.formWrapper.TabIndex = 4;
            // 
            // CEventEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(833, 456);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CEventEditorForm";
            this.ShowInTaskbar = false;
            this.Text = "Event Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CEventEditorForm_FormClosing);
            this.Load += new System.EventHandler(this.CEventEditorForm_Load);
            this.Shown += new System.EventHandler(this.CEventEditorForm_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
