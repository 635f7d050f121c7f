/*
 * Shows a dialog for choosing a customization of one type (HTML, JavaScript or Transformation, for
 * screen type "D" or "M") from the list returned by CPrestoConv.Instance and attaching it to one
 * page. The constructor stores the page, options and types, checks the matching radio button,
 * disables types the options already hold, and loads the list. Radio handlers change the type pair
 * and reload, while the filter box only narrows the list already loaded. Selecting an entry embeds
 * an attach-mode editor in the right pane. Attach calls the CPrestoConv operation for the current
 * type, refreshes the main panel if this page is current, then closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Meldator.Forms;
using WebViewManager;

namespace Meldator
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class CAttachCustomizationForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Full list for the current type, sorted by description; null until the first load with a
		/// non-empty screen type, and FilterCustomizations does nothing while it is null.
		/// </summary>
		List<CustomizationLink> m_CustomizationList;
		CPageID m_PageId;
		PanelOptions m_Options;
		/// <summary>
		/// "D" or "M" chooses the left or right radio column; an empty value means no type is
		/// chosen yet, so GetCustomizations only shows a prompt.
		/// </summary>
		string m_sScreenType;
		ECustomizationType m_CustomizationType;
		/// <summary>
		/// Lower-cased filter text, matched against lower-cased descriptions; empty shows every
		/// entry.
		/// </summary>
		string m_sFilter;
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// A non-empty sScreenType fixes the type and hides the type selector (see
		/// PrepareRadioButtons); an empty one leaves the user to pick a radio button before
		/// anything loads.
		/// </summary>
		public CAttachCustomizationForm(CPageID PageId, PanelOptions Options, string sScreenType = "", ECustomizationType CustomizationType = ECustomizationType.Html) 
		{
			InitializeComponent();

			m_PageId = PageId;
			m_Options = Options;
			m_sScreenType = sScreenType;
			m_CustomizationType = CustomizationType;
			m_sFilter = string.Empty;

			PrepareRadioButtons();

			DisableUnusableRadioButtons();
			
			GetCustomizations();
		}
		
		/// <summary>
		/// Embedding a prompt here also replaces any editor preview from an earlier selection, so
		/// changing type always clears the right pane.
		/// </summary>
		public void GetCustomizations() 
		{
			SelectAPageForm selectAPageForm = new SelectAPageForm();
			
			if (m_sScreenType == string.Empty) 
			{
				selectAPageForm.SetText("Select a customization type above.");
				formWrapper.EmbedForm(selectAPageForm);
				return;
			}
			else 
			{
				selectAPageForm.SetText("Select an entry from the list to the left to attach to this screen.");
				formWrapper.EmbedForm(selectAPageForm);
			}

			// The fetch below runs on the UI thread, so the controls stay disabled until it
			// returns to keep the type from changing or Attach from firing mid-load.
			ToggleUI(false);
			
			Cursor = Cursors.WaitCursor;
			
			m_CustomizationList = CPrestoConv.Instance.GetCustomizationList(m_CustomizationType);
			
			// Sort them alphabetically
			m_CustomizationList.Sort(CustomizationLink.CompareByDescription);
			
			FilterCustomizations();
			
			// Re-enabling also re-applies the option-based disables, and because the rebuild
			// clears the items, no entry is selected afterwards and Attach ends disabled.
			ToggleUI(true);

			Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Rebuilds the list view from the cached list without fetching again; the filter is a
		/// case-insensitive substring test, e.g. "log" keeps "Login Page" and "Catalog" but drops
		/// "Home".
		/// </summary>
		private void FilterCustomizations() 
		{
			if (m_CustomizationList != null) 
			{
				// BeginUpdate/EndUpdate hold off repainting so a long list is redrawn once rather
				// than once per added item.
				listViewCustomizations.BeginUpdate();
				
				listViewCustomizations.Items.Clear();

				// Add all in this category into the list box
				for (int i = 0; i < m_CustomizationList.Count; i++) 
				{
					CustomizationLink Link = m_CustomizationList[i];

					if (m_sFilter == string.Empty || Link.Description.ToLower().Contains(m_sFilter))
					{
						ListViewItem item = new ListViewItem(Link.Description);

						// Save off CustomizationLink with list item
						item.Tag = Link;

						listViewCustomizations.Items.Add(item);
					}
				}
				
				listViewCustomizations.EndUpdate();
			}
		}
		
		/// <summary>
		/// This event also fires when an item is deselected, so the current SelectedItems count is
		/// checked instead of the event args; an item whose Tag is not a CustomizationLink disables
		/// Attach.
		/// </summary>
		private void listViewCustomizations_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) 
		{
			if (listViewCustomizations.SelectedItems.Count == 0) 
			{
				buttonAttach.Enabled = false;
				return;
			}
			
			CustomizationLink Link = listViewCustomizations.SelectedItems[0].Tag as CustomizationLink;

			if (Link == null) 
			{
				buttonAttach.Enabled = false;
				return;
			}
			
			SelectItem(Link);
		}
		
		private void SelectItem(CustomizationLink Link) 
		{
			buttonAttach.Enabled = true;

			EditCustom editForm = new EditCustom(Link, EditCustom.eMode.Attach);
			
			formWrapper.EmbedForm(editForm);
		}
		
		/// <summary>
		/// The selection is read again here because Attach can also be triggered as the form's
		/// AcceptButton. The link's Id, the page key and sequence, and the screen type go to the
		/// CPrestoConv call matching m_CustomizationType; a type with no branch leaves bSuccess
		/// false and takes the error path.
		/// </summary>
		private async void buttonAttach_Click(object sender, EventArgs e) 
		{
			if (listViewCustomizations.SelectedItems.Count == 0) 
			{
				return;
			}
			
			CustomizationLink Link = listViewCustomizations.SelectedItems[0].Tag as CustomizationLink;
			
			if (Link == null) 
			{
				return;
			}

			var bSuccess = false;

			if (m_CustomizationType == ECustomizationType.Html) 
			{
				bSuccess = CPrestoConv.Instance.CopyCustomHtml(Link.Id, m_PageId.sKey, m_PageId.sSequence, m_sScreenType);
			}
			else if (m_CustomizationType == ECustomizationType.Javascript) 
			{
				bSuccess = CPrestoConv.Instance.AttachCustomJS(Link.Id, m_PageId.sKey, m_PageId.sSequence, m_sScreenType);
			}
			else if (m_CustomizationType == ECustomizationType.Transformation) 
			{
				bSuccess = CPrestoConv.Instance.AttachTransformation(Link.Id, m_PageId.sKey, m_PageId.sSequence, m_sScreenType);
			}
			// After a failure the error is shown and the form stays open.
			if (!bSuccess) 
			{
				await MessageBoxAsync.Show(Handle, CPrestoConv.Instance.sLastCommError, "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
				return;
			}

			// The main panel is refreshed only when the page just changed is the one the browser
			// is showing now, so a different displayed page is left alone.
			var curPanel = await CPrestoWebBrowser.GetCurrentPageAsync();
			if(m_PageId == curPanel?.PageID)
			{
				// Refresh the panel we're attaching if it's the current one
				await CMainForm.Main.SoftRefreshPanel();
			}
			
			// Save off DialogResult and close us
			DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e) 
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		
		/// <summary>
		/// Example of the resize: with the selector at top 5 and splitContainer1 at top 86 with
		/// height 460, the split container grows by 81 to 541 and moves up to 5, taking the space
		/// of the hidden selector and label.
		/// </summary>
		private void PrepareRadioButtons() 
		{
			// Set up initial customization type
			if (m_sScreenType == "D") 
			{
				switch (m_CustomizationType) 
				{
					case ECustomizationType.Html:
						radioButtonHtml.Checked = true;
						break;
					case ECustomizationType.Javascript:
						radioButtonJS.Checked = true;
						break;
					case ECustomizationType.Transformation:
						radioButtonTransformation.Checked = true;
						break;
				}
			} 
			else if (m_sScreenType == "M") 
			{
				switch (m_CustomizationType) 
				{
					case ECustomizationType.Html:
						radioButtonMobileHtml.Checked = true;
						break;
					case ECustomizationType.Javascript:
						radioButtonMobileJS.Checked = true;
						break;
					case ECustomizationType.Transformation:
						radioButtonMobileTransformation.Checked = true;
						break;
				}
			}
			
			// Hide the type fields if they're not using them
			if (m_sScreenType != string.Empty) 
			{
				// Move TopSplitContainer up and make it bigger
				tableLayoutPanelRadioButtons.Visible = false;
				labelType.Visible = false;
				
				int nNewTop = tableLayoutPanelRadioButtons.Top;
				
				splitContainer1.Height += splitContainer1.Top - nNewTop;
				splitContainer1.Top = nNewTop;
			}
		}
		
		/// <summary>
		/// A nonzero id means that slot is already filled. HTML and Transformation share a rule, so
		/// either id blocks both buttons of that column, while JavaScript is blocked only by its
		/// own id.
		/// </summary>
		private void DisableUnusableRadioButtons() 
		{
			if (m_Options.nHtmlId != 0 || m_Options.nTransformationId != 0) 
			{
				radioButtonHtml.Enabled = false;
				radioButtonTransformation.Enabled = false;
			}
			
			if (m_Options.nMobileHtmlId != 0 || m_Options.nMobileTransformationId != 0) 
			{
				radioButtonMobileHtml.Enabled = false;
				radioButtonMobileTransformation.Enabled = false;
			}
			
			if (m_Options.nJsId != 0) 
			{
				radioButtonJS.Enabled = false;
			}
			
			if (m_Options.nMobileJsId != 0) 
			{
				radioButtonMobileJS.Enabled = false;
			}
		}
		
		private void radioButtonHtml_CheckedChanged(object sender, EventArgs e) 
		{
			SetCustomizationTypes("D", ECustomizationType.Html);
		}
		
		private void radioButtonTransformation_CheckedChanged(object sender, EventArgs e) 
		{
			SetCustomizationTypes("D", ECustomizationType.Transformation);
		}
		
		private void radioButtonJS_CheckedChanged(object sender, EventArgs e) 
		{
			SetCustomizationTypes("D", ECustomizationType.Javascript);
		}

		private void radioButtonMobileHtml_CheckedChanged(object sender, EventArgs e) 
		{
			SetCustomizationTypes("M", ECustomizationType.Html);
		}
		
		private void radioButtonMobileTransformation_CheckedChanged(object sender, EventArgs e) 
		{
			SetCustomizationTypes("M", ECustomizationType.Transformation);
		}
		
		private void radioButtonMobileJS_CheckedChanged(object sender, EventArgs e) 
		{
			SetCustomizationTypes("M", ECustomizationType.Javascript);
		}
		
		/// <summary>
		/// Shared by all six radio handlers: records the chosen pair, then reloads the list for it.
		/// </summary>
		private void SetCustomizationTypes(string sScreenType, ECustomizationType CustomizationType) 
		{
			m_sScreenType = sScreenType;
			m_CustomizationType = CustomizationType;
			
			GetCustomizations();
		}
		
		/// <summary>
		/// Enabling turns every radio button on, so DisableUnusableRadioButtons must run after that
		/// to switch the taken types off again.
		/// </summary>
		private void ToggleUI(bool bEnable) 
		{
			radioButtonHtml.Enabled = bEnable;
			radioButtonJS.Enabled = bEnable;
			radioButtonTransformation.Enabled = bEnable;
			
			radioButtonMobileHtml.Enabled = bEnable;
			radioButtonMobileJS.Enabled = bEnable;
			radioButtonMobileTransformation.Enabled = bEnable;
			
			listViewCustomizations.Enabled = bEnable;
			
			buttonAttach.Enabled = bEnable;
			
			DisableUnusableRadioButtons();

			// Disable Select if nothing is selected in the list box
			if (listViewCustomizations.SelectedItems.Count == 0) 
			{
				buttonAttach.Enabled = false;
			}
		}

		/// <summary>
		/// The list is rebuilt only when the lower-cased text actually changed, so keys such as
		/// arrows or Shift that leave the text alone do not repopulate it.
		/// </summary>
		private void textBoxFilter_KeyUp(object sender, KeyEventArgs e)
		{
			var sNewFilter = textBoxFilter.Text.ToLower();

			if (sNewFilter != m_sFilter)
			{
				m_sFilter = sNewFilter;
				FilterCustomizations();
			}
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
					this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
					this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
					this.splitContainer1 = new System.Windows.Forms.SplitContainer();
					this.listViewCustomizations = new System.Windows.Forms.ListView();
					this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
					this.panel1 = new System.Windows.Forms.Panel();
					this.formWrapper = new Meldator.FormWrapperUserControl();
					this.buttonCancel = new System.Windows.Forms.Button();
					this.buttonAttach = new System.Windows.Forms.Button();
					this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
					this.labelType = new System.Windows.Forms.Label();
					this.radioButtonHtml = new System.Windows.Forms.RadioButton();
					this.radioButtonTransformation = new System.Windows.Forms.RadioButton();
					this.radioButtonJS = new System.Windows.Forms.RadioButton();
					this.radioButtonMobileHtml = new System.Windows.Forms.RadioButton();
					this.radioButtonMobileTransformation = new System.Windows.Forms.RadioButton();
					this.radioButtonMobileJS = new System.Windows.Forms.RadioButton();
					this.tableLayoutPanelRadioButtons = new System.Windows.Forms.TableLayoutPanel();
					this.textBoxFilter = new System.Windows.Forms.TextBox();
					this.labelFilter = new System.Windows.Forms.Label();
					((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
					this.splitContainer1.Panel1.SuspendLayout();
					this.splitContainer1.Panel2.SuspendLayout();
					this.splitContainer1.SuspendLayout();
					this.panel1.SuspendLayout();
					((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
					this.tableLayoutPanelRadioButtons.SuspendLayout();
					this.SuspendLayout();
					// 
					// splitContainer1
					// 
					this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
					this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
					this.splitContainer1.Location = new System.Drawing.Point(5, 86);
					this.splitContainer1.Name = "splitContainer1";
					// 
					// splitContainer1.Panel1
					// 
					this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Window;
					this.splitContainer1.Panel1.Controls.Add(this.listViewCustomizations);
					this.splitContainer1.Panel1MinSize = 150;
					// 
					// splitContainer1.Panel2
					// 
					this.splitContainer1.Panel2.Controls.Add(this.panel1);
					this.splitContainer1.Panel2MinSize = 300;
					this.splitContainer1.Size = new System.Drawing.Size(824, 460);
					this.splitContainer1.SplitterDistance = 250;
					this.splitContainer1.TabIndex = 20;
					// 
					// listViewCustomizations
					// 
					this.listViewCustomizations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					this.listViewCustomizations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
					this.listViewCustomizations.Dock = System.Windows.Forms.DockStyle.Fill;
					this.listViewCustomizations.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.listViewCustomizations.FullRowSelect = true;
					this.listViewCustomizations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
					this.listViewCustomizations.HideSelection = false;
					this.listViewCustomizations.Location = new System.Drawing.Point(0, 0);
					this.listViewCustomizations.MultiSelect = false;
					this.listViewCustomizations.Name = "listViewCustomizations";
					this.listViewCustomizations.Size = new System.Drawing.Size(250, 460);
					this.listViewCustomizations.TabIndex = 0;
					this.listViewCustomizations.UseCompatibleStateImageBehavior = false;
					this.listViewCustomizations.View = System.Windows.Forms.View.Details;
					this.listViewCustomizations.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewCustomizations_ItemSelectionChanged);
					// 
					// columnHeader3
					// 
					this.columnHeader3.Text = "Description";
					this.columnHeader3.Width = 250;
					// 
					// panel1
					// 
					this.panel1.BackColor = System.Drawing.SystemColors.ActiveBorder;
					this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
					this.panel1.Controls.Add(this.formWrapper);
					this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
					this.panel1.ForeColor = System.Drawing.SystemColors.WindowText;
					this.panel1.Location = new System.Drawing.Point(0, 0);
					this.panel1.Name = "panel1";
					this.panel1.Size = new System.Drawing.Size(570, 460);
					this.panel1.TabIndex = 0;
					// 
					// formWrapper
					// 
					this.formWrapper.AutoScroll = true;
					this.formWrapper.AutoSize = true;
					this.formWrapper.BackColor = System.Drawing.SystemColors.Window;
					this.formWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
					this.formWrapper.EmbeddedForm = null;
					this.formWrapper.Location = new System.Drawing.Point(0, 0);
					this.formWrapper.Margin = new System.Windows.Forms.Padding(0);
					this.formWrapper.Name = "formWrapper";
					this.formWrapper.Size = new System.Drawing.Size(568, 458);
					this.formWrapper.TabIndex = 0;
					// 
					// buttonCancel
					// 
					this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
					this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					this.buttonCancel.Location = new System.Drawing.Point(732, 552);
					this.buttonCancel.Name = "buttonCancel";
					this.buttonCancel.Size = new System.Drawing.Size(97, 23);
					this.buttonCancel.TabIndex = 19;
					this.buttonCancel.Text = "Cancel";
					this.buttonCancel.UseVisualStyleBackColor = true;
					this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
					// 
					// buttonAttach
					// 
					this.buttonAttach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
					this.buttonAttach.Enabled = false;
					this.buttonAttach.Location = new System.Drawing.Point(630, 552);
					this.buttonAttach.Name = "buttonAttach";
					this.buttonAttach.Size = new System.Drawing.Size(97, 23);
					this.buttonAttach.TabIndex = 18;
					this.buttonAttach.Text = "Attach";
					this.buttonAttach.UseVisualStyleBackColor = true;
					this.buttonAttach.Click += new System.EventHandler(this.buttonAttach_Click);
					// 
					// fileSystemWatcher1
					// 
					this.fileSystemWatcher1.EnableRaisingEvents = true;
					this.fileSystemWatcher1.SynchronizingObject = this;
					// 
					// labelType
					// 
					this.labelType.AutoSize = true;
					this.labelType.Location = new System.Drawing.Point(8, 14);
					this.labelType.Name = "labelType";
					this.labelType.Size = new System.Drawing.Size(102, 13);
					this.labelType.TabIndex = 21;
					this.labelType.Text = "Customization Type:";
					// 
					// radioButtonHtml
					// 
					this.radioButtonHtml.AutoSize = true;
					this.radioButtonHtml.Dock = System.Windows.Forms.DockStyle.Fill;
					this.radioButtonHtml.Location = new System.Drawing.Point(3, 3);
					this.radioButtonHtml.Name = "radioButtonHtml";
					this.radioButtonHtml.Size = new System.Drawing.Size(144, 19);
					this.radioButtonHtml.TabIndex = 22;
					this.radioButtonHtml.TabStop = true;
					this.radioButtonHtml.Text = "HTML";
					this.radioButtonHtml.UseVisualStyleBackColor = true;
					this.radioButtonHtml.CheckedChanged += new System.EventHandler(this.radioButtonHtml_CheckedChanged);
					// 
					// radioButtonTransformation
					// 
					this.radioButtonTransformation.AutoSize = true;
					this.radioButtonTransformation.Dock = System.Windows.Forms.DockStyle.Fill;
					this.radioButtonTransformation.Location = new System.Drawing.Point(3, 28);
					this.radioButtonTransformation.Name = "radioButtonTransformation";
					this.radioButtonTransformation.Size = new System.Drawing.Size(144, 19);
					this.radioButtonTransformation.TabIndex = 23;
					this.radioButtonTransformation.TabStop = true;
					this.radioButtonTransformation.Text = "Transformation";
					this.radioButtonTransformation.UseVisualStyleBackColor = true;
					this.radioButtonTransformation.CheckedChanged += new System.EventHandler(this.radioButtonTransformation_CheckedChanged);
					// 
					// radioButtonJS
					// 
					this.radioButtonJS.AutoSize = true;
					this.radioButtonJS.Dock = System.Windows.Forms.DockStyle.Fill;
					this.radioButtonJS.Location = new System.Drawing.Point(3, 53);
					this.radioButtonJS.Name = "radioButtonJS";
					this.radioButtonJS.Size = new System.Drawing.Size(144, 19);
					this.radioButtonJS.TabIndex = 24;
					this.radioButtonJS.TabStop = true;
					this.radioButtonJS.Text = "JavaScript";
					this.radioButtonJS.UseVisualStyleBackColor = true;
					this.radioButtonJS.CheckedChanged += new System.EventHandler(this.radioButtonJS_CheckedChanged);
					// 
					// radioButtonMobileHtml
					// 
					this.radioButtonMobileHtml.AutoSize = true;
					this.radioButtonMobileHtml.Dock = System.Windows.Forms.DockStyle.Fill;
					this.radioButtonMobileHtml.Location = new System.Drawing.Point(153, 3);
					this.radioButtonMobileHtml.Name = "radioButtonMobileHtml";
					this.radioButtonMobileHtml.Size = new System.Drawing.Size(145, 19);
					this.radioButtonMobileHtml.TabIndex = 25;
					this.radioButtonMobileHtml.TabStop = true;
					this.radioButtonMobileHtml.Text = "Mobile HTML";
					this.radioButtonMobileHtml.UseVisualStyleBackColor = true;
					this.radioButtonMobileHtml.CheckedChanged += new System.EventHandler(this.radioButtonMobileHtml_CheckedChanged);
					// 
					// radioButtonMobileTransformation
					// 
					this.radioButtonMobileTransformation.AutoSize = true;
					this.radioButtonMobileTransformation.Dock = System.Windows.Forms.DockStyle.Fill;
					this.radioButtonMobileTransformation.Location = new System.Drawing.Point(153, 28);
					this.radioButtonMobileTransformation.Name = "radioButtonMobileTransformation";
					this.radioButtonMobileTransformation.Size = new System.Drawing.Size(145, 19);
					this.radioButtonMobileTransformation.TabIndex = 26;
					this.radioButtonMobileTransformation.TabStop = true;
					this.radioButtonMobileTransformation.Text = "Mobile Transformation";
					this.radioButtonMobileTransformation.UseVisualStyleBackColor = true;
					this.radioButtonMobileTransformation.CheckedChanged += new System.EventHandler(this.radioButtonMobileTransformation_CheckedChanged);
					// 
					// radioButtonMobileJS
					// 
					this.radioButtonMobileJS.AutoSize = true;
					this.radioButtonMobileJS.Dock = System.Windows.Forms.DockStyle.Fill;
					this.radioButtonMobileJS.Location = new System.Drawing.Point(153, 53);
					this.radioButtonMobileJS.Name = "radioButtonMobileJS";
					this.radioButtonMobileJS.Size = new System.Drawing.Size(145, 19);
					this.radioButtonMobileJS.TabIndex = 27;
					this.radioButtonMobileJS.TabStop = true;
					this.radioButtonMobileJS.Text = "Mobile JavaScript";
					this.radioButtonMobileJS.UseVisualStyleBackColor = true;
					this.radioButtonMobileJS.CheckedChanged += new System.EventHandler(this.radioButtonMobileJS_CheckedChanged);
					// 
					// tableLayoutPanelRadioButtons
					// 
					this.tableLayoutPanelRadioButtons.ColumnCount = 2;
					this.tableLayoutPanelRadioButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
					this.tableLayoutPanelRadioButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
					this.tableLayoutPanelRadioButtons.Controls.Add(this.radioButtonHtml, 0, 0);
					this.tableLayoutPanelRadioButtons.Controls.Add(this.radioButtonMobileHtml, 1, 0);
					this.tableLayoutPanelRadioButtons.Controls.Add(this.radioButtonMobileTransformation, 1, 1);
					this.tableLayoutPanelRadioButtons.Controls.Add(this.radioButtonMobileJS, 1, 2);
					this.tableLayoutPanelRadioButtons.Controls.Add(this.radioButtonTransformation, 0, 1);
					this.tableLayoutPanelRadioButtons.Controls.Add(this.radioButtonJS, 0, 2);
					this.tableLayoutPanelRadioButtons.Location = new System.Drawing.Point(259, 5);
					this.tableLayoutPanelRadioButtons.Name = "tableLayoutPanelRadioButtons";
					this.tableLayoutPanelRadioButtons.RowCount = 3;
					this.tableLayoutPanelRadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
					this.tableLayoutPanelRadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
					this.tableLayoutPanelRadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
					this.tableLayoutPanelRadioButtons.Size = new System.Drawing.Size(301, 75);
					this.tableLayoutPanelRadioButtons.TabIndex = 28;
					// 
					// textBoxFilter
					// 
					this.textBoxFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
					this.textBoxFilter.Location = new System.Drawing.Point(43, 552);
					this.textBoxFilter.Name = "textBoxFilter";
					this.textBoxFilter.Size = new System.Drawing.Size(212, 21);
					this.textBoxFilter.TabIndex = 1;
					this.textBoxFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxFilter_KeyUp);
					// 
					// labelFilter
					// 
					this.labelFilter.AutoSize = true;
					this.labelFilter.Location = new System.Drawing.Point(8, 555);
					this.labelFilter.Name = "labelFilter";
					this.labelFilter.Size = new System.Drawing.Size(32, 13);
					this.labelFilter.TabIndex = 29;
					this.labelFilter.Text = "Filter:";
					// 
					// CAttachCustomizationForm
					// 
					this.AcceptButton = this.buttonAttach;
					this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
					this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
					this.CancelButton = this.buttonCancel;
					this.ClientSize = new System.Drawing.Size(834, 581);
					this.Controls.Add(this.labelFilter);
					this.Controls.Add(this.textBoxFilter);
					this.Controls.Add(this.tableLayoutPanelRadioButtons);
					this.Controls.Add(this.labelType);
					this.Controls.Add(this.splitContainer1);
					this.Controls.Add(this.buttonCancel);
					this.Controls.Add(this.buttonAttach);
					this.MaximizeBox = false;
					this.MinimizeBox = false;
					this.Name = "CAttachCustomizationForm";
					this.Padding = new System.Windows.Forms.Padding(5);
					this.ShowIcon = false;
					this.ShowInTaskbar = false;
					this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
					this.Text = "Attach Customization";
					this.splitContainer1.Panel1.ResumeLayout(false);
					this.splitContainer1.Panel2.ResumeLayout(false);
					((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
					this.splitContainer1.ResumeLayout(false);
					this.panel1.ResumeLayout(false);
					this.panel1.PerformLayout();
					((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
					this.tableLayoutPanelRadioButtons.ResumeLayout(false);
					this.tableLayoutPanelRadioButtons.PerformLayout();
					this.ResumeLayout(false);
					this.PerformLayout();
        }
        #endregion 

		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonAttach;
		private System.IO.FileSystemWatcher fileSystemWatcher1;
		private System.Windows.Forms.ListView listViewCustomizations;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Right-hand host that GetCustomizations fills with a prompt form and SelectItem fills
		/// with the EditCustom preview.
		/// </summary>
		private FormWrapperUserControl formWrapper;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanelRadioButtons;
		private System.Windows.Forms.RadioButton radioButtonHtml;
		private System.Windows.Forms.RadioButton radioButtonMobileHtml;
		private System.Windows.Forms.RadioButton radioButtonMobileTransformation;
		private System.Windows.Forms.RadioButton radioButtonMobileJS;
		private System.Windows.Forms.RadioButton radioButtonTransformation;
		private System.Windows.Forms.RadioButton radioButtonJS;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.Label labelFilter;
		private System.Windows.Forms.TextBox textBoxFilter;
    }
}
