/*
 * Non-modal editor for a list of option pairs, each a displayed text and a returned value shown in
 * two list-view columns. A caller loads pairs with SetOptions and opens the form with ShowEditor.
 * Closing rebuilds an options object from the rows and raises StaticSelectOptionsSet with the spec
 * given to ShowEditor. The form is then cleared and hidden rather than closed, so one shared
 * instance is reused. A pending edit is tracked by row index and is committed when another row is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing; 

namespace Meldator
{
    public class CStaticOptionsEditorForm : System.Windows.Forms.Form
    {
        #region Member variables

        //Options Editor Form
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ListView listView_SelectOptions;
        private System.Windows.Forms.ColumnHeader columnHeader_DisplayedValues;
        private System.Windows.Forms.ColumnHeader columnHeader_ReturnedValues;
        private System.Windows.Forms.TextBox textBox_DisplayedValue;
        private System.Windows.Forms.TextBox textBox_ReturnedValue;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Label label_DisplayValues;
        private Label label_ReturnedValues;
        private Button buttonEdit;
        /// <summary>
        /// Given to ShowEditor and handed back unchanged in the event raised on close.
        /// </summary>
        private PropertySpec m_pPropertySpec;
        /// <summary>
        /// Last constructed instance, returned by StaticOptionsEditor; each constructor call
        /// replaces it.
        /// </summary>
        private static CStaticOptionsEditorForm m_This = null;
        private CStaticSelectOptions m_StaticSelectOptions;
        /// <summary>
        /// Row being changed in the text boxes, or -1 when no edit is pending; while it is set, Add
        /// replaces that row instead of appending.
        /// </summary>
        private int m_nEditingIndex;
        public delegate void SelectOptionsSetHandler(Object oSender, PropertySpecEventArgs PropertySpec);
        public event SelectOptionsSetHandler StaticSelectOptionsSet = null;

        #endregion

        #region Constructor/Properties
        public CStaticOptionsEditorForm(System.Windows.Forms.Form ParentForm)
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();

			//Position this editor in the center of its parent form
			CUtilityApi.CenterForm(this, ParentForm);
            Font = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.World, (byte)0);
            m_nEditingIndex = -1;

            m_pPropertySpec = null;
            m_This = this;

            #region Global event subscriptions - Element properties form

            // Any change of the selected element hides the editor and drops its rows without
            // raising StaticSelectOptionsSet, so unsaved pairs are lost.
            CElementPropertiesForm.ElementPropertiesForm.SelectedElementChanged += new CElementPropertiesForm.SelectedElementChangedHandler(HideEditor);

            #endregion
        }

        /// <summary>
        /// Creates the editor on first use, centred on the main form, and returns the stored
        /// instance after that.
        /// </summary>
        public static CStaticOptionsEditorForm StaticOptionsEditor
        {
            get
            {
                if (m_This == null)
                {
                    m_This = new CStaticOptionsEditorForm(CMainForm.Main);
                }

                return m_This;
            }
        }
        #endregion

        #region CLASS FUNCTIONALITY

        /// <summary>
        /// Appends to whatever rows the list already holds; only HideEditor empties it. Text and
        /// value arrays are read at the same index, so the value array must be at least as long as
        /// the text array. Null or empty options leave the list unchanged.
        /// </summary>
        public void SetOptions(CStaticSelectOptions Options)
        {
            m_StaticSelectOptions = Options;

            if (m_StaticSelectOptions != null && m_StaticSelectOptions.HasOptions())
            {
                string[] text = m_StaticSelectOptions.GetOptionText();
                string[] values = m_StaticSelectOptions.GetOptionValues();

                for (int i = 0; i < text.Length; i++)
                {
                    ListViewItem item = new ListViewItem(text[i]);
                    item.SubItems.Add(values[i]);
                    listView_SelectOptions.Items.Add(item);
                }
            }

        }

        /// <summary>
        /// Shows the form without blocking the caller; the spec is kept for the event raised on
        /// close.
        /// </summary>
        public void ShowEditor(PropertySpec PropertySpec)
        {
            m_pPropertySpec = PropertySpec;
            Show();
            textBox_DisplayedValue.Focus();
        }

        /// <summary>
        /// Returns the form to its idle state (no rows, empty boxes, no pending edit, Add caption)
        /// and gives focus back to the owner before hiding, so the instance can be shown again.
        /// </summary>
        private void HideEditor()
        {
            listView_SelectOptions.Items.Clear();
            textBox_DisplayedValue.Clear();
            textBox_ReturnedValue.Clear();
            m_nEditingIndex = -1;
            buttonAdd.Text = "Add";

            if (Owner != null && Owner.CanFocus)
            {
                Owner.Focus();
            }

            this.Hide();
        }

		#endregion

		#region EVENT HANDLERS

        /// <summary>
        /// A close from the title bar is cancelled and routed through the Close handler, so the
        /// options are still published and the form survives for reuse. Other close reasons
        /// proceed.
        /// </summary>
        private void OptionsEditorDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Override the formclosing event to hide the dialog and deactivate component mode when
            //the user tries to close the dialog from the upper right hand corner of its borders
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                buttonClose_Click(null, null);
            }
        }

        /// <summary>
        /// Replaces any object passed to SetOptions with one rebuilt from the rows as they now
        /// stand, notifies subscribers, then clears and hides the form.
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            m_StaticSelectOptions = GetOptions();

            if (StaticSelectOptionsSet != null)
                StaticSelectOptionsSet(this, new PropertySpecEventArgs(m_pPropertySpec, m_StaticSelectOptions));
            
            HideEditor();
        }

        /// <summary>
        /// A blank box shows a message and takes focus. With an edit pending, the new pair replaces
        /// the old row at the same index; for example, editing row 2 of five removes row 2 and
        /// inserts the pair at 2. Otherwise the pair is appended. The form then returns to Add mode
        /// with empty boxes.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            if (textBox_DisplayedValue.Text == String.Empty)
            {
                MessageBox.Show("Displayed Value cannot be blank", "Presto");
                textBox_DisplayedValue.Focus();
                return;
            }

            if (textBox_ReturnedValue.Text == String.Empty)
            {
                MessageBox.Show("Returned Value cannot be blank", "Presto");
                textBox_ReturnedValue.Focus();
                return;
            }

            ListViewItem item = new ListViewItem(textBox_DisplayedValue.Text);
            item.SubItems.Add(textBox_ReturnedValue.Text);

            if (m_nEditingIndex > -1 && listView_SelectOptions.Items.Count > 0)
            {
                listView_SelectOptions.Items.RemoveAt(m_nEditingIndex);
                listView_SelectOptions.Items.Insert(m_nEditingIndex, item);
                m_nEditingIndex = -1;
            }
            else
            {
                listView_SelectOptions.Items.Add(item);
            }

            buttonAdd.Text = "Add";
            textBox_ReturnedValue.Text = String.Empty;
            textBox_DisplayedValue.Text = String.Empty;
            textBox_DisplayedValue.Focus();
        }

        private void buttonUp_Click(object sender, System.EventArgs e)
        {
            if (listView_SelectOptions.SelectedItems.Count == 0)
            {
                return;
            }

            int nItemindex = -1;
            nItemindex = listView_SelectOptions.SelectedItems[0].Index;

            if (nItemindex == 0 || nItemindex == -1)
            {
                return;
            }

            //Create a copy of the list box item and insert that copy into 
            //the list box
            ListViewItem MovingItem = listView_SelectOptions.Items[nItemindex].Clone() as ListViewItem;

            // Removing first keeps the index on the original. Inserting first would push the
            // original to index+1, and the neighbour would be removed instead.
            listView_SelectOptions.Items[nItemindex].Remove();//*THIS IS IMPORTANT TO DO FIRST*// 
            listView_SelectOptions.Items.Insert(nItemindex - 1, MovingItem);

            listView_SelectOptions.Items[nItemindex - 1].Selected = true;
            listView_SelectOptions.Focus();
        }

        private void buttonDown_Click(object sender, System.EventArgs e)
        {
            if (listView_SelectOptions.SelectedItems.Count == 0)
            {
                return;
            }

            int nItemindex = -1;
            nItemindex = listView_SelectOptions.SelectedItems[0].Index;

            if (nItemindex == listView_SelectOptions.Items.Count - 1)
            {
                return;
            }

            //Create a copy of the list box item and insert that copy into 
            //the list box in the appropriate position
            ListViewItem MovingItem = listView_SelectOptions.Items[nItemindex].Clone() as ListViewItem;

            // After the removal, the next row slides into this index, so inserting at index+1 puts
            // the item after that row: A, B, C with B selected becomes A, C, B.
            listView_SelectOptions.Items[nItemindex].Remove();//*THIS IS IMPORTANT TO DO FIRST*// 
            listView_SelectOptions.Items.Insert(nItemindex + 1, MovingItem);

            listView_SelectOptions.Items[nItemindex + 1].Selected = true;
            listView_SelectOptions.Focus();
        }

        /// <summary>
        /// Removes every selected row. The row buttons are disabled only once the list is empty.
        /// </summary>
        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem item in listView_SelectOptions.SelectedItems)
            {
                item.Remove();
            }

            if (listView_SelectOptions.Items.Count == 0)
            {
                EnableControlButtons(false);
            }
        }

        /// <summary>
        /// Enables the row buttons only when a row is selected and no edit is pending.
        /// </summary>
        private void listView_SelectOptions_Click(object sender, System.EventArgs e)
        {
            int selectedIndex = -1;

            if (listView_SelectOptions.SelectedItems.Count > 0 && m_nEditingIndex == -1)
                selectedIndex = listView_SelectOptions.SelectedItems[0].Index;

            if (selectedIndex > -1)
                EnableControlButtons(true);
        }

        /// <summary>
        /// Selecting a different row first commits a pending edit whose boxes are both filled, then
        /// applies the same button enabling as a click.
        /// </summary>
        private void listView_SelectOptions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listView_SelectOptions.SelectedItems.Count == 0)
            {
                return;
            }

            InsertEditedItem(listView_SelectOptions.SelectedItems[0].Index);
            listView_SelectOptions_Click(sender, e);
        }

        /// <summary>
        /// Disables the row buttons before loading the selected row into the boxes, so rows cannot
        /// move while its index is held. A pending edit on another row is committed first.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            EnableControlButtons(false);

            if (listView_SelectOptions.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = listView_SelectOptions.SelectedItems[0];
            InsertEditedItem(item.Index);

            if (item == null)
            {
                return;
            }

            //Replace this item's values in the texboxes
            buttonAdd.Text = "Change";
            m_nEditingIndex = item.Index;
            textBox_DisplayedValue.Text = item.Text;
            textBox_ReturnedValue.Text = item.SubItems[1].Text;
        }

        #endregion

        #region Private functionality

        private void EnableControlButtons(Boolean bEnabled)
        {
            //-------------------------------------------------------------------
            ///<summary>Enables/disables the Options editor's control buttons on the parent form</summary>
            //-------------------------------------------------------------------

            buttonUp.Enabled = bEnabled;
            buttonDown.Enabled = bEnabled;
            buttonDelete.Enabled = bEnabled;
            buttonEdit.Enabled = bEnabled;
        }

        /// <summary>
        /// Commits through the Add handler only when both boxes are filled and a row other than the
        /// edited one was chosen. Example: while editing row 3 the user selects row 0, so row 3 is
        /// replaced. If either box is empty, the edit stays pending.
        /// </summary>
        private void InsertEditedItem(int nSelectedItemIndex)
        {
            if (textBox_DisplayedValue.Text != string.Empty && textBox_ReturnedValue.Text != string.Empty && m_nEditingIndex > -1 && m_nEditingIndex != nSelectedItemIndex)
            {
                buttonAdd_Click(null, null);
            }
        }

        /// <summary>
        /// Builds a new options object in the current row order, using each row's text as the
        /// displayed text and its second column as the returned value.
        /// </summary>
        private CStaticSelectOptions GetOptions()
        {
            string sText = string.Empty;
            string sValue = string.Empty;
            CStaticSelectOptions Options = new CStaticSelectOptions();

            //Loop through the items in the listbox and put them into the options object
            foreach (ListViewItem item in listView_SelectOptions.Items)
            {
                sText = item.Text;
                sValue = item.SubItems[1].Text;
                Options.AddOptionEntry(sText, sValue);
            }

            return Options;
        }

        #endregion

        #region REGION - WINDOWS FORMS DESIGNER GENERATED CODE
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CStaticOptionsEditorForm));
            this.buttonClose = new System.Windows.Forms.Button();
            this.listView_SelectOptions = new System.Windows.Forms.ListView();
            this.columnHeader_DisplayedValues = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_ReturnedValues = new System.Windows.Forms.ColumnHeader();
            this.textBox_DisplayedValue = new System.Windows.Forms.TextBox();
            this.textBox_ReturnedValue = new System.Windows.Forms.TextBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.label_DisplayValues = new System.Windows.Forms.Label();
            this.label_ReturnedValues = new System.Windows.Forms.Label();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(225, 247);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // listView_SelectOptions
            // 
            this.listView_SelectOptions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_DisplayedValues,
            this.columnHeader_ReturnedValues});
            this.listView_SelectOptions.FullRowSelect = true;
            this.listView_SelectOptions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_SelectOptions.Location = new System.Drawing.Point(7, 51);
            this.listView_SelectOptions.Name = "listView_SelectOptions";
            this.listView_SelectOptions.Size = new System.Drawing.Size(212, 219);
            this.listView_SelectOptions.TabIndex = 10;
            this.listView_SelectOptions.UseCompatibleStateImageBehavior = false;
            this.listView_SelectOptions.View = System.Windows.Forms.View.Details;
            this.listView_SelectOptions.SelectedIndexChanged += new System.EventHandler(this.listView_SelectOptions_SelectedIndexChanged);
            this.listView_SelectOptions.Click += new System.EventHandler(this.listView_SelectOptions_Click);
            // 
            // columnHeader_DisplayedValues
            // 
            this.columnHeader_DisplayedValues.Text = "Displayed Values";
            this.columnHeader_DisplayedValues.Width = 101;
            // 
            // columnHeader_ReturnedValues
            // 
            this.columnHeader_ReturnedValues.Text = "Returned Values";
            this.columnHeader_ReturnedValues.Width = 95;
            // 
            // textBox_DisplayedValue
            // 
            this.textBox_DisplayedValue.Location = new System.Drawing.Point(7, 25);
            this.textBox_DisplayedValue.Name = "textBox_DisplayedValue";
            this.textBox_DisplayedValue.Size = new System.Drawing.Size(100, 20);
            this.textBox_DisplayedValue.TabIndex = 0;
            // 
            // textBox_ReturnedValue
            // 
            this.textBox_ReturnedValue.Location = new System.Drawing.Point(119, 25);
            this.textBox_ReturnedValue.Name = "textBox_ReturnedValue";
            this.textBox_ReturnedValue.Size = new System.Drawing.Size(100, 20);
            this.textBox_ReturnedValue.TabIndex = 1;
            // 
            // buttonDelete
            // 
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(225, 190);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 8;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Enabled = false;
            this.buttonDown.Location = new System.Drawing.Point(225, 132);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(75, 23);
            this.buttonDown.TabIndex = 6;
            this.buttonDown.Text = "Down";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Enabled = false;
            this.buttonUp.Location = new System.Drawing.Point(225, 103);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(75, 23);
            this.buttonUp.TabIndex = 5;
            this.buttonUp.Text = "Up";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAdd.Location = new System.Drawing.Point(225, 25);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // label_DisplayValues
            // 
            this.label_DisplayValues.AutoSize = true;
            this.label_DisplayValues.Location = new System.Drawing.Point(4, 9);
            this.label_DisplayValues.Name = "label_DisplayValues";
            this.label_DisplayValues.Size = new System.Drawing.Size(86, 13);
            this.label_DisplayValues.TabIndex = 11;
            this.label_DisplayValues.Text = "Displayed Value:";
            // 
            // label_ReturnedValues
            // 
            this.label_ReturnedValues.AutoSize = true;
            this.label_ReturnedValues.Location = new System.Drawing.Point(116, 9);
            this.label_ReturnedValues.Name = "label_ReturnedValues";
            this.label_ReturnedValues.Size = new System.Drawing.Size(84, 13);
            this.label_ReturnedValues.TabIndex = 11;
            this.label_ReturnedValues.Text = "Returned Value:";
            // 
            // buttonEdit
            // 
            this.buttonEdit.Enabled = false;
            this.buttonEdit.Location = new System.Drawing.Point(225, 161);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonEdit.TabIndex = 7;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // CStaticOptionsEditorForm
            // 
            this.AcceptButton = this.buttonAdd;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(308, 278);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.label_ReturnedValues);
            this.Controls.Add(this.label_DisplayValues);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.textBox_ReturnedValue);
            this.Controls.Add(this.textBox_DisplayedValue);
            this.Controls.Add(this.listView_SelectOptions);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CStaticOptionsEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options Editor";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsEditorDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
		#endregion
    }
}
