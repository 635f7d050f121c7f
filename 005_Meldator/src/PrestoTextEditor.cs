namespace Meldator {
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// When used as a type editor for a property that is a string, this provides a modal dialog box
    /// for editing multi-line text.
    /// </summary>
    public class CTextEditor : System.Drawing.Design.UITypeEditor {
        /// <summary>
        /// Tells the grid that the value is edited in a modal dialog box.
        /// </summary>
        /// <param name="Context">Design context</param>
        /// <returns>Modal edit style</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext Context) {
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// Run the modal text editor.
        /// </summary>
        /// <param name="Context">Design context</param>
        /// <param name="Provider">Service provider</param>
        /// <param name="Value">Initial text as a CPrestoString</param>
        /// <returns>Edited value</returns>
        public override Object EditValue(ITypeDescriptorContext Context, IServiceProvider Provider,
                Object Value) {
            // Only CPrestoString values are edited; any other value, including null, is handed
            // back unchanged without showing a window.
            if (Value is CPrestoString) {
                CTextEditorForm oTextForm = new CTextEditorForm((CPrestoString)Value);
                // The form is shown modeless, owned by the main form, and modality is simulated by
                // the pump loop below, so other open windows keep processing messages while the
                // editor is up.
                oTextForm.Show(CMainForm.Main);

                // Pumps messages until OK or Cancel sets DialogResult; closing the window by other
                // means also ends the loop because the FormClosed handler forces Cancel.
                while (DialogResult.None == oTextForm.DialogResult) {
                    Application.DoEvents();
                }

                // Only OK replaces the value; Cancel or closing the window returns the original
                // object, so the grid sees no change.
                if (DialogResult.OK == oTextForm.DialogResult) {
                    Value = oTextForm.Value;
                }
                // Close runs after the result has been read, and its FormClosed handler then sets
                // Cancel, which no longer matters at this point.
                oTextForm.Close();
            }
            return Value;
        }
    }

    /// <summary>
    /// This type converter is used to for Panel and Group visibility property to
    /// only allow the two values for visible, "visible" and "hidden", and to create
    /// a combo-box of just those two.
    /// </summary>
    internal class VisibilityStringConverter : StringConverter {
        /// <summary>
        /// Tells the grid that there are standard values for this property.
        /// </summary>
        /// <param name="context">Context of the grid item being converted</param>
        /// <returns>true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return true;
        }
        /// <summary>
        /// Tells the grid that the standard values for this property are a closed set.
        /// </summary>
        /// <param name="context">Context of the grid item being converted</param>
        /// <returns>true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            return true;
        }

        /// <summary>
        /// Provides the only two available string values for visibility.
        /// </summary>
        /// <param name="context">Context of the grid item being converted</param>
        /// <returns>A collection containing "visible", and "hidden"</returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            // With the exclusive flag above, the grid offers a drop-down restricted to these two
            // strings, in this order.
            return new TypeConverter.StandardValuesCollection(new List<string> { "visible", "hidden" });
        }
    }

    /// <summary>
    /// Simple modal dialog box designed for editing multi-line text, including HTML and SQL.
    /// </summary>
    public class CTextEditorForm : System.Windows.Forms.Form {
        /// <summary>
        /// Programming language being edited.
        /// </summary>
        private const string m_sLanguage = "text";

        /// <summary>
        /// Text editing control.
        /// </summary>
        private CScintillaTextBox m_TextSource;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button ButtonOk;
        private System.Windows.Forms.Button ButtonCancel;

        /// <summary>
        /// Construct the text editor from some initial text to edit.
        /// </summary>
        /// <param name="psInitialText">Text to edit</param>
        public CTextEditorForm(CPrestoString psInitialText) {
            InitializeComponent();
            // Set after InitializeComponent, which leaves ConfigLanguage null, so the language
            // must be set here before the text is loaded.
            m_TextSource.ConfigLanguage = m_sLanguage;
            m_TextSource.Text = psInitialText.Value;
        }

        /// <summary>
        /// The edited value.
        /// </summary>
        public CPrestoString Value {
            get {
                // Each read builds a new CPrestoString from the current editor text, so the caller
                // gets a fresh object rather than the one passed in.
                return new CPrestoString(m_TextSource.Text);
            }
            set {
                m_TextSource.Text = value.Value;
            }
        }

        private void CTextEditorForm_FormClosed(object sender, FormClosedEventArgs e) {
            // Any close that has not already set a result counts as Cancel, which also ends the
            // wait loop in EditValue.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTextEditorForm));
            ButtonOk = new System.Windows.Forms.Button();
            ButtonCancel = new System.Windows.Forms.Button();
            m_TextSource = new CScintillaTextBox();
            SuspendLayout();
            ButtonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            ButtonOk.AutoSize = true;
            ButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            ButtonOk.Location = new System.Drawing.Point(523, 421);
            ButtonOk.Name = "ButtonOk";
            ButtonOk.Size = new System.Drawing.Size(75, 23);
            ButtonOk.TabIndex = 1;
            ButtonOk.Text = "OK";
            ButtonOk.UseVisualStyleBackColor = true;
            ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            ButtonCancel.AutoSize = true;
            ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            ButtonCancel.Location = new System.Drawing.Point(604, 421);
            ButtonCancel.Name = "ButtonCancel";
            ButtonCancel.Size = new System.Drawing.Size(75, 23);
            ButtonCancel.TabIndex = 2;
            ButtonCancel.Text = "Cancel";
            ButtonCancel.UseVisualStyleBackColor = true;
            m_TextSource.AllowDrop = true;
            m_TextSource.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            m_TextSource.AutoScroll = true;
            m_TextSource.AutoSize = true;
            m_TextSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            m_TextSource.ConfigLanguage = null;
            m_TextSource.IsReadOnly = false;

            m_TextSource.Location = new System.Drawing.Point(13, 13);
            m_TextSource.Name = "TextSource";
            m_TextSource.Size = new System.Drawing.Size(666, 395);
            m_TextSource.TabIndex = 3;

            m_TextSource.ScrollWidth = 600;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            CancelButton = ButtonCancel;
            ClientSize = new System.Drawing.Size(691, 456);
            Controls.Add(m_TextSource);
            Controls.Add(ButtonCancel);
            Controls.Add(ButtonOk);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CTextEditorForm";
            ShowInTaskbar = false;
            Text = "Text Editor";
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(CTextEditorForm_FormClosed);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
