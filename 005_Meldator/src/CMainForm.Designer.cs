using Microsoft.Web.WebView2.WinForms;

namespace Meldator
{
	partial class CMainForm
	{
		private void InitializeComponent()
		{
				this.components = new System.ComponentModel.Container();
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMainForm));
				backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
				TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
				menuStrip1 = new System.Windows.Forms.MenuStrip();
				fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
				saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				saveAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				loadIFSFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
				recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
				exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
				cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
				findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				replaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				findNextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				findPreviousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
				goToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				pageOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				pageHTMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				transformationsListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				paletteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				viewGreenScreenlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				pageSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				consoleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripMenuItemCodeSnippets = new System.Windows.Forms.ToolStripMenuItem();
				toolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				configConnectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				settingsContainerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				screenContainerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				advancedConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
				modifySkinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				createFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				importFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				uploadImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				uploadImageSeperator = new System.Windows.Forms.ToolStripSeparator();
				userResourcesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				customPaletteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				userResourceToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
				createUserResourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				importUserResourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				customPaletteToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
				toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
				toolStripMenuItemManagePages = new System.Windows.Forms.ToolStripMenuItem();
				toolStripMenuItemManageCustomizations = new System.Windows.Forms.ToolStripMenuItem();
				toolStripMenuItemManageMacros = new System.Windows.Forms.ToolStripMenuItem();
				pageIdentitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				manageSQLQueriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				autoLoginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				IdeSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				javaScriptEvalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
				globalTransformationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				globalRulesForPageOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				adminToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				homeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
				editScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				editJavascriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				editTransformationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				editPageOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				exportToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
				identitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				windowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				whatsNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				prestoUpgradersGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				prestoUserGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
				gotomeetingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				supportHomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				knowledgeBaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
				serverLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				insightRecordingsStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
				aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
				cloneSkinToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				logsToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
				toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
				ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
				toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
				statusStrip1 = new System.Windows.Forms.StatusStrip();
				toolStripStatusLabelXPath = new System.Windows.Forms.ToolStripStatusLabel();
				panel1 = new System.Windows.Forms.Panel();
				tabControlMain = new System.Windows.Forms.TabControl();
				tabPageActivePage = new System.Windows.Forms.TabPage();
				panelBrowser = new System.Windows.Forms.Panel();
				webBrowser1 = new Microsoft.Web.WebView2.WinForms.WebView2();
				warningBar = new System.Windows.Forms.StatusStrip();
				toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
				toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
				toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
				toolStripButtonNoDisplay = new System.Windows.Forms.ToolStripDropDownButton();
				toolStripButtonClose = new System.Windows.Forms.ToolStripDropDownButton();
				tabPageVE = new System.Windows.Forms.TabPage();
				toolStripMacro = new System.Windows.Forms.ToolStrip();
				toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
				toolStripButtonMacroToggleRecord = new System.Windows.Forms.ToolStripButton();
				toolStripButtonMacroPlay = new System.Windows.Forms.ToolStripButton();
				PageDescToolStrip = new System.Windows.Forms.ToolStrip();
				pageDescriptionToolStripLabel = new System.Windows.Forms.ToolStripLabel();
				pageDescriptionToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
				pageDescriptionToolStripButton = new System.Windows.Forms.ToolStripButton();
				toolStripGrid = new System.Windows.Forms.ToolStrip();
				toolStripLabelGrid = new System.Windows.Forms.ToolStripLabel();
				toolStripButtonAddRowBefore = new System.Windows.Forms.ToolStripButton();
				toolStripButtonAddRowAfter = new System.Windows.Forms.ToolStripButton();
				toolStripButtonRemoveRow = new System.Windows.Forms.ToolStripButton();
				m_LogsToolStrip = new LogsToolStrip();
				pMainToolStrip = new System.Windows.Forms.ToolStrip();
				saveToolStripButton = new System.Windows.Forms.ToolStripButton();
				toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
				cutToolStripButton = new System.Windows.Forms.ToolStripButton();
				copyToolStripButton = new System.Windows.Forms.ToolStripButton();
				pasteToolStripButton = new System.Windows.Forms.ToolStripButton();
				toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
				undoToolStripButton = new System.Windows.Forms.ToolStripButton();
				redoToolStripButton = new System.Windows.Forms.ToolStripButton();
				toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
				toolStripButton_Edit = new System.Windows.Forms.ToolStripButton();
				toolStripButton_AutoLogin = new System.Windows.Forms.ToolStripButton();
				toolStripButton_EnvironmentSetting = new System.Windows.Forms.ToolStripButton();
				toolStripButton_PanelOptions = new System.Windows.Forms.ToolStripButton();
				toolStripButton_RefreshPanel = new System.Windows.Forms.ToolStripButton();
				homeButton = new System.Windows.Forms.ToolStripButton();
				connectionToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
				toolStripButton1 = new System.Windows.Forms.ToolStripButton();
				toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
				toolStripButtonLaunchBrowser = new System.Windows.Forms.ToolStripButton();
				toolStripDropDownButtonDevice = new System.Windows.Forms.ToolStripDropDownButton();
				toolStripButtonRotate = new System.Windows.Forms.ToolStripButton();
				toolStripVisualEditor = new System.Windows.Forms.ToolStrip();
				toolStripDropDownButtonArrange = new System.Windows.Forms.ToolStripDropDownButton();
				tabPageScreen = new System.Windows.Forms.TabPage();
				toolStripMenuItemSwitchToMobile = new System.Windows.Forms.ToolStripMenuItem();
				tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
				lockedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				contextMenuStripTabPage = new System.Windows.Forms.ContextMenuStrip(this.components);
				closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				closeAllButThisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				deletePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
				downloadPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				contextMenuStripVPUI = new System.Windows.Forms.ContextMenuStrip(this.components);
				VpuiSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				VpuiCancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
				tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
				miniToolStrip = new System.Windows.Forms.ToolStrip();
				errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
				menuStrip1.SuspendLayout();
				toolStripContainer1.BottomToolStripPanel.SuspendLayout();
				toolStripContainer1.ContentPanel.SuspendLayout();
				toolStripContainer1.TopToolStripPanel.SuspendLayout();
				toolStripContainer1.SuspendLayout();
				statusStrip1.SuspendLayout();
				panel1.SuspendLayout();
				tabControlMain.SuspendLayout();
				tabPageActivePage.SuspendLayout();
				panelBrowser.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(webBrowser1)).BeginInit();
				warningBar.SuspendLayout();
				toolStripMacro.SuspendLayout();
				PageDescToolStrip.SuspendLayout();
				toolStripGrid.SuspendLayout();
				pMainToolStrip.SuspendLayout();
				toolStripVisualEditor.SuspendLayout();
				contextMenuStripTabPage.SuspendLayout();
				contextMenuStripVPUI.SuspendLayout();
				tableLayoutPanel1.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(errorProvider1)).BeginInit();
				this.SuspendLayout();
				// 
				// TopToolStripPanel
				// 
				TopToolStripPanel.Location = new System.Drawing.Point(0, 0);
				TopToolStripPanel.Name = "TopToolStripPanel";
				TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
				TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
				TopToolStripPanel.Size = new System.Drawing.Size(0, 0);
				// 
				// menuStrip1
				// 
				menuStrip1.BackColor = System.Drawing.Color.Transparent;
				menuStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
				menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
				menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolToolStripMenuItem,
            this.adminToolStripMenuItem,
            this.windowsToolStripMenuItem,
            this.helpToolStripMenuItem});
				menuStrip1.Location = new System.Drawing.Point(0, 0);
				menuStrip1.Name = "menuStrip1";
				menuStrip1.Size = new System.Drawing.Size(1024, 30);
				menuStrip1.TabIndex = 0;
				menuStrip1.Text = "Main Menu";
				menuStrip1.Click += new System.EventHandler(this.MenuStrip1_Click);
				// 
				// fileToolStripMenuItem
				// 
				fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem,
            this.toolStripMenuItem7,
            this.saveToolStripMenuItem,
            this.saveAllToolStripMenuItem,
            this.downloadToolStripMenuItem,
            this.loadIFSFileToolStripMenuItem,
            this.toolStripMenuItem9,
            this.recentFilesToolStripMenuItem,
            this.toolStripMenuItem10,
            this.exitToolStripMenuItem});
				fileToolStripMenuItem.Name = "fileToolStripMenuItem";
				fileToolStripMenuItem.Size = new System.Drawing.Size(46, 26);
				fileToolStripMenuItem.Text = "&File";
				// 
				// closeToolStripMenuItem
				// 
				closeToolStripMenuItem.Name = "closeToolStripMenuItem";
				closeToolStripMenuItem.Size = new System.Drawing.Size(266, 26);
				closeToolStripMenuItem.Text = "&Close";
				closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
				// 
				// toolStripMenuItem7
				// 
				toolStripMenuItem7.Name = "toolStripMenuItem7";
				toolStripMenuItem7.Size = new System.Drawing.Size(263, 6);
				// 
				// saveToolStripMenuItem
				// 
				saveToolStripMenuItem.Name = "saveToolStripMenuItem";
				saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
				saveToolStripMenuItem.Size = new System.Drawing.Size(266, 26);
				saveToolStripMenuItem.Text = "&Save";
				saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
				// 
				// saveAllToolStripMenuItem
				// 
				saveAllToolStripMenuItem.Name = "saveAllToolStripMenuItem";
				saveAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Shift)
							| System.Windows.Forms.Keys.Control));
				saveAllToolStripMenuItem.Size = new System.Drawing.Size(266, 26);
				saveAllToolStripMenuItem.Text = "Sa&ve All";
				saveAllToolStripMenuItem.Click += new System.EventHandler(this.saveAllToolStripMenuItem_Click);
				// 
				// downloadToolStripMenuItem
				// 
				downloadToolStripMenuItem.Enabled = false;
				downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
				downloadToolStripMenuItem.Size = new System.Drawing.Size(266, 26);
				downloadToolStripMenuItem.Text = "Download...";
				downloadToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
				// 
				// loadIFSFileToolStripMenuItem
				// 
				loadIFSFileToolStripMenuItem.Name = "loadIFSFileToolStripMenuItem";
				loadIFSFileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)
							| System.Windows.Forms.Keys.Alt)));
				loadIFSFileToolStripMenuItem.Size = new System.Drawing.Size(266, 26);
				loadIFSFileToolStripMenuItem.Text = "Load IFS File...";
				loadIFSFileToolStripMenuItem.Visible = false;
				loadIFSFileToolStripMenuItem.Click += new System.EventHandler(this.loadIFSFileToolStripMenuItem_Click);
				// 
				// toolStripMenuItem9
				// 
				toolStripMenuItem9.Name = "toolStripMenuItem9";
				toolStripMenuItem9.Size = new System.Drawing.Size(263, 6);
				toolStripMenuItem9.Tag = "";
				// 
				// recentFilesToolStripMenuItem
				// 
				recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
				recentFilesToolStripMenuItem.Size = new System.Drawing.Size(266, 26);
				recentFilesToolStripMenuItem.Text = "Recent Files";
				// 
				// toolStripMenuItem10
				// 
				toolStripMenuItem10.Name = "toolStripMenuItem10";
				toolStripMenuItem10.Size = new System.Drawing.Size(263, 6);
				toolStripMenuItem10.Tag = "";
				// 
				// exitToolStripMenuItem
				// 
				exitToolStripMenuItem.Name = "exitToolStripMenuItem";
				exitToolStripMenuItem.Size = new System.Drawing.Size(266, 26);
				exitToolStripMenuItem.Text = "E&xit";
				exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
				// 
				// editToolStripMenuItem
				// 
				editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.toolStripMenuItem1,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.selectAllToolStripMenuItem,
            this.toolStripMenuItem2,
            this.findToolStripMenuItem,
            this.replaceToolStripMenuItem,
            this.findNextToolStripMenuItem,
            this.findPreviousToolStripMenuItem,
            this.toolStripMenuItem6,
            this.goToToolStripMenuItem});
				editToolStripMenuItem.Name = "editToolStripMenuItem";
				editToolStripMenuItem.Size = new System.Drawing.Size(49, 26);
				editToolStripMenuItem.Text = "&Edit";
				// 
				// undoToolStripMenuItem
				// 
				undoToolStripMenuItem.Name = "undoToolStripMenuItem";
				undoToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
				undoToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				undoToolStripMenuItem.Text = "&Undo";
				undoToolStripMenuItem.Click += new System.EventHandler(this.UndoEventHandler);
				// 
				// redoToolStripMenuItem
				// 
				redoToolStripMenuItem.Name = "redoToolStripMenuItem";
				redoToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control;
				redoToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				redoToolStripMenuItem.Text = "&Redo";
				redoToolStripMenuItem.Click += new System.EventHandler(this.RedoEventHandler);
				// 
				// toolStripMenuItem1
				// 
				toolStripMenuItem1.Name = "toolStripMenuItem1";
				toolStripMenuItem1.Size = new System.Drawing.Size(233, 6);
				// 
				// cutToolStripMenuItem
				// 
				cutToolStripMenuItem.Name = "cutToolStripMenuItem";
				cutToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
				cutToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				cutToolStripMenuItem.Text = "Cu&t";
				cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
				// 
				// copyToolStripMenuItem
				// 
				copyToolStripMenuItem.Name = "copyToolStripMenuItem";
				copyToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
				copyToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				copyToolStripMenuItem.Text = "&Copy";
				copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
				// 
				// pasteToolStripMenuItem
				// 
				pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
				pasteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
				pasteToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				pasteToolStripMenuItem.Text = "&Paste";
				pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
				// 
				// selectAllToolStripMenuItem
				// 
				selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
				selectAllToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
				selectAllToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				selectAllToolStripMenuItem.Text = "Select &All";
				selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
				// 
				// toolStripMenuItem2
				// 
				toolStripMenuItem2.Name = "toolStripMenuItem2";
				toolStripMenuItem2.Size = new System.Drawing.Size(233, 6);
				// 
				// findToolStripMenuItem
				// 
				findToolStripMenuItem.Name = "findToolStripMenuItem";
				findToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
				findToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				findToolStripMenuItem.Text = "&Find";
				findToolStripMenuItem.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
				// 
				// replaceToolStripMenuItem
				// 
				replaceToolStripMenuItem.Name = "replaceToolStripMenuItem";
				replaceToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control;
				replaceToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				replaceToolStripMenuItem.Text = "Rep&lace";
				replaceToolStripMenuItem.Click += new System.EventHandler(this.replaceToolStripMenuItem_Click);
				// 
				// findNextToolStripMenuItem
				// 
				findNextToolStripMenuItem.Name = "findNextToolStripMenuItem";
				findNextToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
				findNextToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				findNextToolStripMenuItem.Text = "Find &Next";
				findNextToolStripMenuItem.Click += new System.EventHandler(this.findNextToolStripMenuItem_Click);
				// 
				// findPreviousToolStripMenuItem
				// 
				findPreviousToolStripMenuItem.Name = "findPreviousToolStripMenuItem";
				findPreviousToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Control));
				findPreviousToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				findPreviousToolStripMenuItem.Text = "Find Pre&vious";
				findPreviousToolStripMenuItem.Click += new System.EventHandler(this.findPreviousToolStripMenuItem_Click);
				// 
				// toolStripMenuItem6
				// 
				toolStripMenuItem6.Name = "toolStripMenuItem6";
				toolStripMenuItem6.Size = new System.Drawing.Size(233, 6);
				// 
				// goToToolStripMenuItem
				// 
				goToToolStripMenuItem.Name = "goToToolStripMenuItem";
				goToToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control;
				goToToolStripMenuItem.Size = new System.Drawing.Size(236, 26);
				goToToolStripMenuItem.Text = "&Go To...";
				goToToolStripMenuItem.Click += new System.EventHandler(this.goToToolStripMenuItem_Click);
				// 
				// viewToolStripMenuItem
				// 
				viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pageOptionsToolStripMenuItem,
            this.pageHTMLToolStripMenuItem,
            this.propertiesToolStripMenuItem,
            this.transformationsListToolStripMenuItem,
            this.paletteToolStripMenuItem,
            this.viewGreenScreenlToolStripMenuItem,
            this.pageSummaryToolStripMenuItem,
            this.consoleToolStripMenuItem,
            this.toolStripMenuItemCodeSnippets});
				viewToolStripMenuItem.Name = "viewToolStripMenuItem";
				viewToolStripMenuItem.Size = new System.Drawing.Size(55, 26);
				viewToolStripMenuItem.Text = "&View";
				// 
				// pageOptionsToolStripMenuItem
				// 
				pageOptionsToolStripMenuItem.Name = "pageOptionsToolStripMenuItem";
				pageOptionsToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
				pageOptionsToolStripMenuItem.Text = "Page &Customizations";
				pageOptionsToolStripMenuItem.Click += new System.EventHandler(this.pageOptionsToolStripMenuItem_Click);
				// 
				// pageHTMLToolStripMenuItem
				// 
				pageHTMLToolStripMenuItem.Name = "pageHTMLToolStripMenuItem";
				pageHTMLToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
				pageHTMLToolStripMenuItem.Text = "Page HTML";
				pageHTMLToolStripMenuItem.Click += new System.EventHandler(this.pageHTMLToolStripMenuItem_Click);
				// 
				// propertiesToolStripMenuItem
				// 
				propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
				propertiesToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
				propertiesToolStripMenuItem.Text = "&Element Properties";
				propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
				// 
				// transformationsListToolStripMenuItem
				// 
				transformationsListToolStripMenuItem.Name = "transformationsListToolStripMenuItem";
				transformationsListToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
				transformationsListToolStripMenuItem.Text = "Transformations List";
				transformationsListToolStripMenuItem.Click += new System.EventHandler(this.transformationsListToolStripMenuItem_Click);
				// 
				// paletteToolStripMenuItem
				// 
				paletteToolStripMenuItem.Name = "paletteToolStripMenuItem";
				paletteToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
				paletteToolStripMenuItem.Text = "Palette";
				paletteToolStripMenuItem.Click += new System.EventHandler(this.paletteToolStripMenuItem_Click);
				// 
				// viewGreenScreenlToolStripMenuItem
				// 
				viewGreenScreenlToolStripMenuItem.Name = "viewGreenScreenlToolStripMenuItem";
				viewGreenScreenlToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
				viewGreenScreenlToolStripMenuItem.Text = "&Green Screen";
				viewGreenScreenlToolStripMenuItem.Click += new System.EventHandler(this.ViewGreenScreenToolStripMenuItem_Click);
				// 
				// pageSummaryToolStripMenuItem
				// 
				pageSummaryToolStripMenuItem.Name = "pageSummaryToolStripMenuItem";
				pageSummaryToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
				pageSummaryToolStripMenuItem.Text = "Page Summary";
				pageSummaryToolStripMenuItem.Visible = false;
				pageSummaryToolStripMenuItem.Click += new System.EventHandler(this.pageSummaryToolStripMenuItem_Click);
				// 
				// consoleToolStripMenuItem
				// 
				consoleToolStripMenuItem.Name = "consoleToolStripMenuItem";
				consoleToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
				consoleToolStripMenuItem.Text = "Console";
				consoleToolStripMenuItem.Click += new System.EventHandler(this.consoleToolStripMenuItem_Click);
				// 
				// toolStripMenuItemCodeSnippets
				// 
				toolStripMenuItemCodeSnippets.Name = "toolStripMenuItemCodeSnippets";
				toolStripMenuItemCodeSnippets.Size = new System.Drawing.Size(229, 26);
				toolStripMenuItemCodeSnippets.Text = "Code Snippets";
				toolStripMenuItemCodeSnippets.Click += new System.EventHandler(this.toolStripMenuItemCodeSnippets_Click);
				// 
				// toolToolStripMenuItem
				// 
				toolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configConnectionToolStripMenuItem,
            this.settingsContainerToolStripMenuItem,
            this.screenContainerToolStripMenuItem,
            this.advancedConfigToolStripMenuItem,
            this.toolStripSeparator6,
            this.modifySkinToolStripMenuItem,
            this.userResourcesToolStripMenuItem,
            this.toolStripSeparator9,
            this.toolStripMenuItemManagePages,
            this.toolStripMenuItemManageCustomizations,
            this.toolStripMenuItemManageMacros,
            this.pageIdentitiesToolStripMenuItem,
            this.manageSQLQueriesToolStripMenuItem,
            this.autoLoginToolStripMenuItem,
            this.IdeSettingsToolStripMenuItem,
            this.javaScriptEvalToolStripMenuItem,
            this.toolStripSeparator11,
            this.globalTransformationsToolStripMenuItem,
            this.globalRulesForPageOptionsToolStripMenuItem});
				toolToolStripMenuItem.Name = "toolToolStripMenuItem";
				toolToolStripMenuItem.Size = new System.Drawing.Size(58, 26);
				toolToolStripMenuItem.Text = "&Tools";
				// 
				// configConnectionToolStripMenuItem
				// 
				configConnectionToolStripMenuItem.Name = "configConnectionToolStripMenuItem";
				configConnectionToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				configConnectionToolStripMenuItem.Text = "&Connections";
				configConnectionToolStripMenuItem.Click += new System.EventHandler(this.ConfigConnections);
				// 
				// settingsContainerToolStripMenuItem
				// 
				settingsContainerToolStripMenuItem.Name = "settingsContainerToolStripMenuItem";
				settingsContainerToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				settingsContainerToolStripMenuItem.Text = "Settings";
				settingsContainerToolStripMenuItem.Click += new System.EventHandler(this.settingsContainerToolStripMenuItem_Click);
				// 
				// screenContainerToolStripMenuItem
				// 
				screenContainerToolStripMenuItem.Name = "screenContainerToolStripMenuItem";
				screenContainerToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				screenContainerToolStripMenuItem.Text = "Screen";
				screenContainerToolStripMenuItem.Click += new System.EventHandler(this.screenContainerToolStripMenuItem_Click);
				// 
				// advancedConfigToolStripMenuItem
				// 
				advancedConfigToolStripMenuItem.Name = "advancedConfigToolStripMenuItem";
				advancedConfigToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				advancedConfigToolStripMenuItem.Text = "&Advanced Configuration";
				advancedConfigToolStripMenuItem.Click += new System.EventHandler(this.advancedConfigToolStripMenuItem_Click);
				// 
				// toolStripSeparator6
				// 
				toolStripSeparator6.Name = "toolStripSeparator6";
				toolStripSeparator6.Size = new System.Drawing.Size(287, 6);
				// 
				// modifySkinToolStripMenuItem
				// 
				modifySkinToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createFileToolStripMenuItem,
            this.importFileToolStripMenuItem,
            this.uploadImageToolStripMenuItem,
            this.uploadImageSeperator});
				modifySkinToolStripMenuItem.Name = "modifySkinToolStripMenuItem";
				modifySkinToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				modifySkinToolStripMenuItem.Text = "&Modify Skin";
				// 
				// createFileToolStripMenuItem
				// 
				createFileToolStripMenuItem.Name = "createFileToolStripMenuItem";
				createFileToolStripMenuItem.Size = new System.Drawing.Size(212, 26);
				createFileToolStripMenuItem.Text = "Create File";
				createFileToolStripMenuItem.Click += new System.EventHandler(this.createUserResourceToolStripMenuItem_Click);
				// 
				// importFileToolStripMenuItem
				// 
				importFileToolStripMenuItem.Name = "importFileToolStripMenuItem";
				importFileToolStripMenuItem.Size = new System.Drawing.Size(212, 26);
				importFileToolStripMenuItem.Text = "Upload File";
				importFileToolStripMenuItem.Click += new System.EventHandler(this.importFileToolStripMenuItem_Click);
				// 
				// uploadImageToolStripMenuItem
				// 
				uploadImageToolStripMenuItem.Name = "uploadImageToolStripMenuItem";
				uploadImageToolStripMenuItem.Size = new System.Drawing.Size(212, 26);
				uploadImageToolStripMenuItem.Text = "Upload Image(s)...";
				uploadImageToolStripMenuItem.Click += new System.EventHandler(this.uploadImageToolStripMenuItem_Click);
				// 
				// uploadImageSeperator
				// 
				uploadImageSeperator.Name = "uploadImageSeperator";
				uploadImageSeperator.Size = new System.Drawing.Size(209, 6);
				// 
				// userResourcesToolStripMenuItem
				// 
				userResourcesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customPaletteToolStripMenuItem,
            this.userResourceToolStripSeparator,
            this.createUserResourceToolStripMenuItem,
            this.importUserResourceToolStripMenuItem,
            this.customPaletteToolStripSeparator});
				userResourcesToolStripMenuItem.Name = "userResourcesToolStripMenuItem";
				userResourcesToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				userResourcesToolStripMenuItem.Text = "&User Resources";
				// 
				// customPaletteToolStripMenuItem
				// 
				customPaletteToolStripMenuItem.Name = "customPaletteToolStripMenuItem";
				customPaletteToolStripMenuItem.Size = new System.Drawing.Size(191, 26);
				customPaletteToolStripMenuItem.Text = "Custom Palette";
				customPaletteToolStripMenuItem.Click += new System.EventHandler(this.customPaletteToolStripMenuItem_Click);
				// 
				// userResourceToolStripSeparator
				// 
				userResourceToolStripSeparator.Name = "userResourceToolStripSeparator";
				userResourceToolStripSeparator.Size = new System.Drawing.Size(188, 6);
				// 
				// createUserResourceToolStripMenuItem
				// 
				createUserResourceToolStripMenuItem.Name = "createUserResourceToolStripMenuItem";
				createUserResourceToolStripMenuItem.Size = new System.Drawing.Size(191, 26);
				createUserResourceToolStripMenuItem.Text = "Create File";
				createUserResourceToolStripMenuItem.Click += new System.EventHandler(this.createUserResourceToolStripMenuItem_Click);
				// 
				// importUserResourceToolStripMenuItem
				// 
				importUserResourceToolStripMenuItem.Name = "importUserResourceToolStripMenuItem";
				importUserResourceToolStripMenuItem.Size = new System.Drawing.Size(191, 26);
				importUserResourceToolStripMenuItem.Text = "Upload File";
				importUserResourceToolStripMenuItem.Click += new System.EventHandler(this.importUserResourceToolStripMenuItem_Click);
				// 
				// customPaletteToolStripSeparator
				// 
				customPaletteToolStripSeparator.BackColor = System.Drawing.SystemColors.ControlDarkDark;
				customPaletteToolStripSeparator.Name = "customPaletteToolStripSeparator";
				customPaletteToolStripSeparator.Size = new System.Drawing.Size(188, 6);
				// 
				// toolStripSeparator9
				// 
				toolStripSeparator9.Name = "toolStripSeparator9";
				toolStripSeparator9.Size = new System.Drawing.Size(287, 6);
				// 
				// toolStripMenuItemManagePages
				// 
				toolStripMenuItemManagePages.Name = "toolStripMenuItemManagePages";
				toolStripMenuItemManagePages.Size = new System.Drawing.Size(290, 26);
				toolStripMenuItemManagePages.Text = "&Pages";
				toolStripMenuItemManagePages.Click += new System.EventHandler(this.managePagesToolStripMenuItem_Click);
				// 
				// toolStripMenuItemManageCustomizations
				// 
				toolStripMenuItemManageCustomizations.Name = "toolStripMenuItemManageCustomizations";
				toolStripMenuItemManageCustomizations.Size = new System.Drawing.Size(290, 26);
				toolStripMenuItemManageCustomizations.Text = "&Customizations";
				toolStripMenuItemManageCustomizations.Click += new System.EventHandler(this.manageCustomizationsMenuItem_Click);
				// 
				// toolStripMenuItemManageMacros
				// 
				toolStripMenuItemManageMacros.Name = "toolStripMenuItemManageMacros";
				toolStripMenuItemManageMacros.Size = new System.Drawing.Size(290, 26);
				toolStripMenuItemManageMacros.Text = "&Macros";
				toolStripMenuItemManageMacros.Click += new System.EventHandler(this.toolStripMenuItemMacros_Click);
				// 
				// pageIdentitiesToolStripMenuItem
				// 
				pageIdentitiesToolStripMenuItem.Name = "pageIdentitiesToolStripMenuItem";
				pageIdentitiesToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				pageIdentitiesToolStripMenuItem.Text = "Page &Identities";
				pageIdentitiesToolStripMenuItem.Click += new System.EventHandler(this.pageIdentitiesToolStripMenuItem_Click);
				// 
				// manageSQLQueriesToolStripMenuItem
				// 
				manageSQLQueriesToolStripMenuItem.Name = "manageSQLQueriesToolStripMenuItem";
				manageSQLQueriesToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				manageSQLQueriesToolStripMenuItem.Text = "SQL &Queries";
				manageSQLQueriesToolStripMenuItem.Click += new System.EventHandler(this.manageSQLQueriesToolStripMenuItem_Click);
				// 
				// autoLoginToolStripMenuItem
				// 
				autoLoginToolStripMenuItem.Name = "autoLoginToolStripMenuItem";
				autoLoginToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				autoLoginToolStripMenuItem.Text = "Auto &Logins";
				autoLoginToolStripMenuItem.Click += new System.EventHandler(this.autoLoginToolStripMenuItem_Click);
				// 
				// IdeSettingsToolStripMenuItem
				// 
				IdeSettingsToolStripMenuItem.Name = "IdeSettingsToolStripMenuItem";
				IdeSettingsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F11 | System.Windows.Forms.Keys.Control)));
				IdeSettingsToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				IdeSettingsToolStripMenuItem.Text = "IDE Settings";
				IdeSettingsToolStripMenuItem.Visible = false;
				IdeSettingsToolStripMenuItem.Click += new System.EventHandler(this.IdeSettingsToolStripMenuItem_Click);
				// 
				// javaScriptEvalToolStripMenuItem
				// 
				javaScriptEvalToolStripMenuItem.Name = "javaScriptEvalToolStripMenuItem";
				javaScriptEvalToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F12 | System.Windows.Forms.Keys.Control)));
				javaScriptEvalToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				javaScriptEvalToolStripMenuItem.Text = "JavaScript Eval";
				javaScriptEvalToolStripMenuItem.Visible = false;
				javaScriptEvalToolStripMenuItem.Click += new System.EventHandler(this.javaScriptEvalToolStripMenuItem_Click);
				// 
				// toolStripSeparator11
				// 
				toolStripSeparator11.Name = "toolStripSeparator11";
				toolStripSeparator11.Size = new System.Drawing.Size(287, 6);
				// 
				// globalTransformationsToolStripMenuItem
				// 
				globalTransformationsToolStripMenuItem.Name = "globalTransformationsToolStripMenuItem";
				globalTransformationsToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				globalTransformationsToolStripMenuItem.Text = "Global Transformations";
				globalTransformationsToolStripMenuItem.Click += new System.EventHandler(this.globalTransformationsToolStripMenuItem_Click);
				// 
				// globalRulesForPageOptionsToolStripMenuItem
				// 
				globalRulesForPageOptionsToolStripMenuItem.Name = "globalRulesForPageOptionsToolStripMenuItem";
				globalRulesForPageOptionsToolStripMenuItem.Size = new System.Drawing.Size(290, 26);
				globalRulesForPageOptionsToolStripMenuItem.Text = "Global Rules for Page Options";
				globalRulesForPageOptionsToolStripMenuItem.Visible = true;
				globalRulesForPageOptionsToolStripMenuItem.Click += new System.EventHandler(this.globalRulesForPageOptionsToolStripMenuItem_Click);
				// 
				// adminToolStripMenuItem
				// 
				adminToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.homeToolStripMenuItem,
            this.toolStripMenuItem8,
            this.editScreenToolStripMenuItem,
            this.editJavascriptToolStripMenuItem,
            this.editTransformationsToolStripMenuItem,
            this.editPageOptionsToolStripMenuItem,
            this.exportToolStripMenuItem1,
            this.identitiesToolStripMenuItem});
				adminToolStripMenuItem.Name = "adminToolStripMenuItem";
				adminToolStripMenuItem.Size = new System.Drawing.Size(100, 26);
				adminToolStripMenuItem.Text = "&Active Page";
				// 
				// refreshToolStripMenuItem
				// 
				refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
				refreshToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control)
							| System.Windows.Forms.Keys.Alt)));
				refreshToolStripMenuItem.Size = new System.Drawing.Size(307, 26);
				refreshToolStripMenuItem.Text = "&Refresh";
				refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
				// 
				// homeToolStripMenuItem
				// 
				homeToolStripMenuItem.Name = "homeToolStripMenuItem";
				homeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Control)
							| System.Windows.Forms.Keys.Alt)));
				homeToolStripMenuItem.Size = new System.Drawing.Size(307, 26);
				homeToolStripMenuItem.Text = "&Home (Reload)";
				homeToolStripMenuItem.Click += new System.EventHandler(this.homeToolStripMenuItem_Click);
				// 
				// toolStripMenuItem8
				// 
				toolStripMenuItem8.Name = "toolStripMenuItem8";
				toolStripMenuItem8.Size = new System.Drawing.Size(304, 6);
				// 
				// editScreenToolStripMenuItem
				// 
				editScreenToolStripMenuItem.Name = "editScreenToolStripMenuItem";
				editScreenToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)
							| System.Windows.Forms.Keys.Alt)));
				editScreenToolStripMenuItem.Size = new System.Drawing.Size(307, 26);
				editScreenToolStripMenuItem.Text = "Edit &Custom HTML";
				editScreenToolStripMenuItem.Click += new System.EventHandler(this.editScreenToolStripMenuItem_Click);
				// 
				// editJavascriptToolStripMenuItem
				// 
				editJavascriptToolStripMenuItem.Name = "editJavascriptToolStripMenuItem";
				editJavascriptToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.J | System.Windows.Forms.Keys.Control)
							| System.Windows.Forms.Keys.Alt)));
				editJavascriptToolStripMenuItem.Size = new System.Drawing.Size(307, 26);
				editJavascriptToolStripMenuItem.Text = "Edit &JavaScript";
				editJavascriptToolStripMenuItem.Click += new System.EventHandler(this.editJavascriptToolStripMenuItem_Click);
				// 
				// editTransformationsToolStripMenuItem
				// 
				editTransformationsToolStripMenuItem.Name = "editTransformationsToolStripMenuItem";
				editTransformationsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control)
							| System.Windows.Forms.Keys.Alt)));
				editTransformationsToolStripMenuItem.Size = new System.Drawing.Size(307, 26);
				editTransformationsToolStripMenuItem.Text = "Edit &Transformations";
				editTransformationsToolStripMenuItem.Click += new System.EventHandler(this.editTransformationsToolStripMenuItem_Click);
				// 
				// editPageOptionsToolStripMenuItem
				// 
				editPageOptionsToolStripMenuItem.Name = "editPageOptionsToolStripMenuItem";
				editPageOptionsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control)
							| System.Windows.Forms.Keys.Alt)));
				editPageOptionsToolStripMenuItem.Size = new System.Drawing.Size(307, 26);
				editPageOptionsToolStripMenuItem.Text = "Edit Page Options";
				editPageOptionsToolStripMenuItem.Click += new System.EventHandler(this.editPageOptionsToolStripMenuItem_Click);
				// 
				// exportToolStripMenuItem1
				// 
				exportToolStripMenuItem1.Name = "exportToolStripMenuItem1";
				exportToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control)
							| System.Windows.Forms.Keys.Alt)));
				exportToolStripMenuItem1.Size = new System.Drawing.Size(307, 26);
				exportToolStripMenuItem1.Text = "&Export Page";
				exportToolStripMenuItem1.Click += new System.EventHandler(this.exportToolStripMenuItem1_Click);
				// 
				// identitiesToolStripMenuItem
				// 
				identitiesToolStripMenuItem.Name = "identitiesToolStripMenuItem";
				identitiesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)
							| System.Windows.Forms.Keys.Alt)));
				identitiesToolStripMenuItem.Size = new System.Drawing.Size(307, 26);
				identitiesToolStripMenuItem.Text = "Page &Identities";
				identitiesToolStripMenuItem.Click += new System.EventHandler(this.identitiesToolStripMenuItem_Click);
				// 
				// windowsToolStripMenuItem
				// 
				windowsToolStripMenuItem.Name = "windowsToolStripMenuItem";
				windowsToolStripMenuItem.Size = new System.Drawing.Size(78, 26);
				windowsToolStripMenuItem.Text = "Window";
				// 
				// helpToolStripMenuItem
				// 
				helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.whatsNewToolStripMenuItem,
            this.prestoUpgradersGuideToolStripMenuItem,
            this.prestoUserGuideToolStripMenuItem,
            this.toolStripSeparator5,
            this.gotomeetingToolStripMenuItem,
            this.supportHomeToolStripMenuItem,
            this.knowledgeBaseToolStripMenuItem,
            this.toolStripSeparator4,
            this.serverLogsToolStripMenuItem,
            this.insightRecordingsStripMenuItem,
            this.toolStripSeparator7,
            this.aboutToolStripMenuItem});
				helpToolStripMenuItem.Name = "helpToolStripMenuItem";
				helpToolStripMenuItem.Size = new System.Drawing.Size(55, 26);
				helpToolStripMenuItem.Text = "&Help";
				// 
				// whatsNewToolStripMenuItem
				// 
				whatsNewToolStripMenuItem.Name = "whatsNewToolStripMenuItem";
				whatsNewToolStripMenuItem.Size = new System.Drawing.Size(279, 26);
				whatsNewToolStripMenuItem.Text = "What's new?";
				whatsNewToolStripMenuItem.Click += new System.EventHandler(this.whatsNewToolStripMenuItem_Click);
				// 
				// prestoUpgradersGuideToolStripMenuItem
				// 
				prestoUpgradersGuideToolStripMenuItem.Name = "prestoUpgradersGuideToolStripMenuItem";
				prestoUpgradersGuideToolStripMenuItem.Size = new System.Drawing.Size(279, 26);
				prestoUpgradersGuideToolStripMenuItem.Text = "Presto Upgraders Guide";
				prestoUpgradersGuideToolStripMenuItem.Click += new System.EventHandler(this.prestoUserUpgradersGuideToolStripMenuItem_Click);
				// 
				// prestoUserGuideToolStripMenuItem
				// 
				prestoUserGuideToolStripMenuItem.Name = "prestoUserGuideToolStripMenuItem";
				prestoUserGuideToolStripMenuItem.Size = new System.Drawing.Size(279, 26);
				prestoUserGuideToolStripMenuItem.Text = "Presto User Guide";
				prestoUserGuideToolStripMenuItem.Click += new System.EventHandler(this.prestoUserGuideToolStripMenuItem_Click);
				// 
				// toolStripSeparator5
				// 
				toolStripSeparator5.Name = "toolStripSeparator5";
				toolStripSeparator5.Size = new System.Drawing.Size(276, 6);
				// 
				// gotomeetingToolStripMenuItem
				// 
				gotomeetingToolStripMenuItem.Name = "gotomeetingToolStripMenuItem";
				gotomeetingToolStripMenuItem.Size = new System.Drawing.Size(279, 26);
				gotomeetingToolStripMenuItem.Text = "Join a RingCentral Meeting...";
				gotomeetingToolStripMenuItem.Click += new System.EventHandler(this.gotomeetingToolStripMenuItem_Click);
				// 
				// supportHomeToolStripMenuItem
				// 
				supportHomeToolStripMenuItem.Name = "supportHomeToolStripMenuItem";
				supportHomeToolStripMenuItem.Size = new System.Drawing.Size(279, 26);
				supportHomeToolStripMenuItem.Text = "Support Home...";
				supportHomeToolStripMenuItem.Click += new System.EventHandler(this.supportHomeToolStripMenuItem_Click);
				// 
				// knowledgeBaseToolStripMenuItem
				// 
				knowledgeBaseToolStripMenuItem.Name = "knowledgeBaseToolStripMenuItem";
				knowledgeBaseToolStripMenuItem.Size = new System.Drawing.Size(279, 26);
				knowledgeBaseToolStripMenuItem.Text = "Knowledge Base...";
				knowledgeBaseToolStripMenuItem.Click += new System.EventHandler(this.knowledgeBaseToolStripMenuItem_Click);
				// 
				// toolStripSeparator4
				// 
				toolStripSeparator4.Name = "toolStripSeparator4";
				toolStripSeparator4.Size = new System.Drawing.Size(276, 6);
				// 
				// serverLogsToolStripMenuItem
				// 
				serverLogsToolStripMenuItem.Name = "serverLogsToolStripMenuItem";
				serverLogsToolStripMenuItem.Size = new System.Drawing.Size(279, 26);
				serverLogsToolStripMenuItem.Text = "Manage Server Logs...";
				serverLogsToolStripMenuItem.Click += new System.EventHandler(this.serverLogsToolStripMenuItem_Click);
				// 
				// insightRecordingsStripMenuItem
				// 
				insightRecordingsStripMenuItem.Name = "insightRecordingsStripMenuItem";
				insightRecordingsStripMenuItem.Size = new System.Drawing.Size(279, 26);
				insightRecordingsStripMenuItem.Text = "Insights Recordings...";
				insightRecordingsStripMenuItem.Click += new System.EventHandler(this.insightRecordingsStripMenuItem_Click);
				// 
				// toolStripSeparator7
				// 
				toolStripSeparator7.Name = "toolStripSeparator7";
				toolStripSeparator7.Size = new System.Drawing.Size(276, 6);
				// 
				// aboutToolStripMenuItem
				// 
				aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
				aboutToolStripMenuItem.Size = new System.Drawing.Size(279, 26);
				aboutToolStripMenuItem.Text = "&About Presto";
				aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
				// 
				// toolStripSeparator13
				// 
				toolStripSeparator13.Name = "toolStripSeparator13";
				toolStripSeparator13.Size = new System.Drawing.Size(201, 6);
				// 
				// cloneSkinToolStripMenuItem
				// 
				cloneSkinToolStripMenuItem.Name = "cloneSkinToolStripMenuItem";
				cloneSkinToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
				cloneSkinToolStripMenuItem.Text = "Clone Skin...";
				cloneSkinToolStripMenuItem.Click += new System.EventHandler(this.cloneSkinToolStripMenuItem_Click);
				// 
				// logsToolStripSeparator
				// 
				logsToolStripSeparator.Name = "logsToolStripSeparator";
				logsToolStripSeparator.Size = new System.Drawing.Size(126, 6);
				// 
				// toolStripSeparator8
				// 
				toolStripSeparator8.Name = "toolStripSeparator8";
				toolStripSeparator8.Size = new System.Drawing.Size(189, 6);
				// 
				// ContentPanel
				// 
				ContentPanel.Size = new System.Drawing.Size(761, 544);
				// 
				// toolStripContainer1
				// 
				// 
				// toolStripContainer1.BottomToolStripPanel
				// 
				toolStripContainer1.BottomToolStripPanel.Controls.Add(statusStrip1);
				// 
				// toolStripContainer1.ContentPanel
				// 
				toolStripContainer1.ContentPanel.AutoScroll = true;
				toolStripContainer1.ContentPanel.Controls.Add(panel1);
				toolStripContainer1.ContentPanel.Margin = new System.Windows.Forms.Padding(4);
				toolStripContainer1.ContentPanel.Padding = new System.Windows.Forms.Padding(2);
				toolStripContainer1.ContentPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
				toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1024, 387);
				toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
				toolStripContainer1.Location = new System.Drawing.Point(0, 30);
				toolStripContainer1.Margin = new System.Windows.Forms.Padding(0);
				toolStripContainer1.Name = "toolStripContainer1";
				toolStripContainer1.Size = new System.Drawing.Size(1024, 604);
				toolStripContainer1.TabIndex = 6;
				toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
				toolStripContainer1.TopToolStripPanel.Controls.Add(toolStripMacro);
				toolStripContainer1.TopToolStripPanel.Controls.Add(PageDescToolStrip);
				toolStripContainer1.TopToolStripPanel.Controls.Add(toolStripGrid);
				toolStripContainer1.TopToolStripPanel.Controls.Add(m_LogsToolStrip);
				toolStripContainer1.TopToolStripPanel.Controls.Add(pMainToolStrip);
				toolStripContainer1.TopToolStripPanel.Controls.Add(toolStripVisualEditor);
				toolStripContainer1.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
				// 
				// statusStrip1
				// 
				statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
				statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
				statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelXPath});
				statusStrip1.Location = new System.Drawing.Point(0, 0);
				statusStrip1.Name = "statusStrip1";
				statusStrip1.Size = new System.Drawing.Size(1024, 22);
				statusStrip1.TabIndex = 0;
				// 
				// toolStripStatusLabelXPath
				// 
				toolStripStatusLabelXPath.Name = "toolStripStatusLabelXPath";
				toolStripStatusLabelXPath.Size = new System.Drawing.Size(0, 16);
				// 
				// panel1
				// 
				panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
				panel1.Controls.Add(tabControlMain);
				panel1.Dock = System.Windows.Forms.DockStyle.Fill;
				panel1.Location = new System.Drawing.Point(2, 2);
				panel1.Margin = new System.Windows.Forms.Padding(4);
				panel1.Name = "panel1";
				panel1.Size = new System.Drawing.Size(1020, 383);
				panel1.TabIndex = 2;
				// 
				// tabControlMain
				// 
				tabControlMain.Controls.Add(tabPageActivePage);
				tabControlMain.Controls.Add(tabPageVE);
				tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
				tabControlMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				tabControlMain.Location = new System.Drawing.Point(0, 0);
				tabControlMain.Margin = new System.Windows.Forms.Padding(0);
				tabControlMain.Name = "tabControlMain";
				tabControlMain.Padding = new System.Drawing.Point(5, 3);
				tabControlMain.SelectedIndex = 0;
				tabControlMain.Size = new System.Drawing.Size(1020, 383);
				tabControlMain.TabIndex = 1;
				tabControlMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlMain_Selecting);
				tabControlMain.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlMain_Deselecting);
				tabControlMain.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabControlMain_MouseClick);
				// 
				// tabPageActivePage
				// 
				tabPageActivePage.BackColor = System.Drawing.Color.Transparent;
				tabPageActivePage.Controls.Add(panelBrowser);
				tabPageActivePage.Location = new System.Drawing.Point(4, 27);
				tabPageActivePage.Margin = new System.Windows.Forms.Padding(0);
				tabPageActivePage.Name = "tabPageActivePage";
				tabPageActivePage.Size = new System.Drawing.Size(1012, 352);
				tabPageActivePage.TabIndex = 0;
				tabPageActivePage.Text = "Active Page";
				// 
				// panelBrowser
				// 
				panelBrowser.AutoScroll = true;
				panelBrowser.BackColor = System.Drawing.Color.Transparent;
				panelBrowser.Controls.Add(webBrowser1);
				panelBrowser.Controls.Add(warningBar);
				panelBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
				panelBrowser.Location = new System.Drawing.Point(0, 0);
				panelBrowser.Margin = new System.Windows.Forms.Padding(0);
				panelBrowser.Name = "panelBrowser";
				panelBrowser.Size = new System.Drawing.Size(1012, 352);
				panelBrowser.TabIndex = 6;
				// 
				// webBrowser1
				// 
				webBrowser1.CreationProperties = null;
				webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
				webBrowser1.Location = new System.Drawing.Point(0, 0);
				webBrowser1.Margin = new System.Windows.Forms.Padding(4);
				webBrowser1.MinimumSize = new System.Drawing.Size(25, 25);
				webBrowser1.Name = "webBrowser1";
				webBrowser1.Size = new System.Drawing.Size(1012, 352);
				webBrowser1.TabIndex = 0;
				webBrowser1.DefaultBackgroundColor = System.Drawing.Color.White;
				webBrowser1.ZoomFactor = 1D;
				webBrowser1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowser1_PreviewKeyDown);
				// 
				// warningBar
				// 
				warningBar.BackColor = System.Drawing.Color.LemonChiffon;
				warningBar.Dock = System.Windows.Forms.DockStyle.Top;
				warningBar.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				warningBar.ImageScalingSize = new System.Drawing.Size(20, 20);
				warningBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel3,
            this.toolStripButtonNoDisplay,
            this.toolStripButtonClose});
				warningBar.Location = new System.Drawing.Point(0, 0);
				warningBar.Name = "warningBar";
				warningBar.Padding = new System.Windows.Forms.Padding(1, 0, 18, 0);
				warningBar.Size = new System.Drawing.Size(1009, 28);
				warningBar.SizingGrip = false;
				warningBar.Stretch = false;
				warningBar.TabIndex = 1;
				warningBar.Visible = false;
				// 
				// toolStripStatusLabel2
				// 
				toolStripStatusLabel2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				toolStripStatusLabel2.ForeColor = System.Drawing.Color.Red;
				toolStripStatusLabel2.Name = "toolStripStatusLabel2";
				toolStripStatusLabel2.Size = new System.Drawing.Size(72, 22);
				toolStripStatusLabel2.Text = "Warning:";
				toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// toolStripStatusLabel1
				// 
				toolStripStatusLabel1.ForeColor = System.Drawing.Color.Red;
				toolStripStatusLabel1.Name = "toolStripStatusLabel1";
				toolStripStatusLabel1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
				toolStripStatusLabel1.Size = new System.Drawing.Size(651, 22);
				toolStripStatusLabel1.Spring = true;
				toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// toolStripStatusLabel3
				// 
				toolStripStatusLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
				toolStripStatusLabel3.Name = "toolStripStatusLabel3";
				toolStripStatusLabel3.Size = new System.Drawing.Size(199, 22);
				toolStripStatusLabel3.Text = "Don't display message again";
				toolStripStatusLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				toolStripStatusLabel3.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
				// 
				// toolStripButtonNoDisplay
				// 
				toolStripButtonNoDisplay.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
				toolStripButtonNoDisplay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButtonNoDisplay.Image = global::Meldator.Properties.Resources.blank_square;
				toolStripButtonNoDisplay.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButtonNoDisplay.Name = "toolStripButtonNoDisplay";
				toolStripButtonNoDisplay.ShowDropDownArrow = false;
				toolStripButtonNoDisplay.Size = new System.Drawing.Size(24, 26);
				toolStripButtonNoDisplay.Text = "Don't display this message again";
				toolStripButtonNoDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				toolStripButtonNoDisplay.Click += new System.EventHandler(this.toolStripDropDownButton2_Click);
				// 
				// toolStripButtonClose
				// 
				toolStripButtonClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
				toolStripButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButtonClose.Image = global::Meldator.Properties.Resources.disconnect;
				toolStripButtonClose.ImageTransparentColor = System.Drawing.Color.Maroon;
				toolStripButtonClose.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
				toolStripButtonClose.Name = "toolStripButtonClose";
				toolStripButtonClose.ShowDropDownArrow = false;
				toolStripButtonClose.Size = new System.Drawing.Size(24, 28);
				toolStripButtonClose.Text = "toolStripCloseButton";
				toolStripButtonClose.Click += new System.EventHandler(this.toolStripDropDownButton1_Click);
				// 
				// tabPageVE
				// 
				tabPageVE.BackColor = System.Drawing.Color.Transparent;
				tabPageVE.Location = new System.Drawing.Point(4, 27);
				tabPageVE.Margin = new System.Windows.Forms.Padding(0);
				tabPageVE.Name = "tabPageVE";
				tabPageVE.Size = new System.Drawing.Size(1011, 297);
				tabPageVE.TabIndex = 1;
				tabPageVE.Text = "Visual Editor";
				// 
				// toolStripMacro
				// 
				toolStripMacro.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
				toolStripMacro.Dock = System.Windows.Forms.DockStyle.None;
				toolStripMacro.ImageScalingSize = new System.Drawing.Size(24, 24);
				toolStripMacro.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripButtonMacroToggleRecord,
            this.toolStripButtonMacroPlay});
				toolStripMacro.Location = new System.Drawing.Point(4, 0);
				toolStripMacro.Name = "toolStripMacro";
				toolStripMacro.Padding = new System.Windows.Forms.Padding(0);
				toolStripMacro.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
				toolStripMacro.Size = new System.Drawing.Size(133, 35);
				toolStripMacro.TabIndex = 5;
				// 
				// toolStripLabel1
				// 
				toolStripLabel1.Name = "toolStripLabel1";
				toolStripLabel1.Size = new System.Drawing.Size(57, 32);
				toolStripLabel1.Text = "Macros";
				// 
				// toolStripButtonMacroToggleRecord
				// 
				toolStripButtonMacroToggleRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButtonMacroToggleRecord.Enabled = false;
				toolStripButtonMacroToggleRecord.Image = global::Meldator.Properties.Resources.recording;
				toolStripButtonMacroToggleRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButtonMacroToggleRecord.Name = "toolStripButtonMacroToggleRecord";
				toolStripButtonMacroToggleRecord.Padding = new System.Windows.Forms.Padding(2);
				toolStripButtonMacroToggleRecord.Size = new System.Drawing.Size(32, 32);
				toolStripButtonMacroToggleRecord.Text = "toolStripButtonMacroStartRecording";
				toolStripButtonMacroToggleRecord.ToolTipText = "Start Recording";
				toolStripButtonMacroToggleRecord.Click += new System.EventHandler(this.StartMacroRecord_Click);
				// 
				// toolStripButtonMacroPlay
				// 
				toolStripButtonMacroPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButtonMacroPlay.Enabled = false;
				toolStripButtonMacroPlay.Image = global::Meldator.Properties.Resources.play_recorded;
				toolStripButtonMacroPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButtonMacroPlay.Name = "toolStripButtonMacroPlay";
				toolStripButtonMacroPlay.Padding = new System.Windows.Forms.Padding(2);
				toolStripButtonMacroPlay.Size = new System.Drawing.Size(32, 32);
				toolStripButtonMacroPlay.Text = "toolStripButtonMacroPlay";
				toolStripButtonMacroPlay.ToolTipText = "Play Macro";
				toolStripButtonMacroPlay.Click += new System.EventHandler(this.toolStripButtonMacroPlay_Click);
				// 
				// PageDescToolStrip
				// 
				PageDescToolStrip.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
				PageDescToolStrip.Dock = System.Windows.Forms.DockStyle.None;
				PageDescToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
				PageDescToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pageDescriptionToolStripLabel,
            this.pageDescriptionToolStripTextBox,
            this.pageDescriptionToolStripButton});
				PageDescToolStrip.Location = new System.Drawing.Point(4, 35);
				PageDescToolStrip.Name = "PageDescToolStrip";
				PageDescToolStrip.Padding = new System.Windows.Forms.Padding(0);
				PageDescToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
				PageDescToolStrip.Size = new System.Drawing.Size(383, 28);
				PageDescToolStrip.TabIndex = 0;
				// 
				// pageDescriptionToolStripLabel
				// 
				pageDescriptionToolStripLabel.Name = "pageDescriptionToolStripLabel";
				pageDescriptionToolStripLabel.Size = new System.Drawing.Size(124, 25);
				pageDescriptionToolStripLabel.Text = "Page Description:";
				// 
				// pageDescriptionToolStripTextBox
				// 
				pageDescriptionToolStripTextBox.Enabled = false;
				pageDescriptionToolStripTextBox.Font = new System.Drawing.Font("Segoe UI", 9F);
				pageDescriptionToolStripTextBox.Margin = new System.Windows.Forms.Padding(1, 0, 2, 0);
				pageDescriptionToolStripTextBox.MaxLength = 256;
				pageDescriptionToolStripTextBox.Name = "pageDescriptionToolStripTextBox";
				pageDescriptionToolStripTextBox.Size = new System.Drawing.Size(200, 28);
				pageDescriptionToolStripTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pageDescriptionToolStripTextBox_KeyUp);
				pageDescriptionToolStripTextBox.TextChanged += new System.EventHandler(this.pageDescriptionToolStripTextBox_TextChanged);
				// 
				// pageDescriptionToolStripButton
				// 
				pageDescriptionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				pageDescriptionToolStripButton.Enabled = false;
				pageDescriptionToolStripButton.Image = global::Meldator.Properties.Resources.update_page_description;
				pageDescriptionToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
				pageDescriptionToolStripButton.Margin = new System.Windows.Forms.Padding(15, 0, 0, 0);
				pageDescriptionToolStripButton.Name = "pageDescriptionToolStripButton";
				pageDescriptionToolStripButton.Size = new System.Drawing.Size(29, 28);
				pageDescriptionToolStripButton.Text = "Update";
				pageDescriptionToolStripButton.Click += new System.EventHandler(this.pageDescriptionToolStripButton_Click);
				// 
				// toolStripGrid
				// 
				toolStripGrid.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
				toolStripGrid.Dock = System.Windows.Forms.DockStyle.None;
				toolStripGrid.ImageScalingSize = new System.Drawing.Size(24, 24);
				toolStripGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelGrid,
            this.toolStripButtonAddRowBefore,
            this.toolStripButtonAddRowAfter,
            this.toolStripButtonRemoveRow});
				toolStripGrid.Location = new System.Drawing.Point(4, 63);
				toolStripGrid.Name = "toolStripGrid";
				toolStripGrid.Padding = new System.Windows.Forms.Padding(0);
				toolStripGrid.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
				toolStripGrid.Size = new System.Drawing.Size(136, 31);
				toolStripGrid.TabIndex = 6;
				// 
				// toolStripLabelGrid
				// 
				toolStripLabelGrid.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
				toolStripLabelGrid.Name = "toolStripLabelGrid";
				toolStripLabelGrid.Size = new System.Drawing.Size(37, 28);
				toolStripLabelGrid.Text = "Grid";
				// 
				// toolStripButtonAddRowBefore
				// 
				toolStripButtonAddRowBefore.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
				toolStripButtonAddRowBefore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButtonAddRowBefore.Image = global::Meldator.Properties.Resources.AddRowBefore;
				toolStripButtonAddRowBefore.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButtonAddRowBefore.Name = "toolStripButtonAddRowBefore";
				toolStripButtonAddRowBefore.Size = new System.Drawing.Size(29, 28);
				toolStripButtonAddRowBefore.Text = "Add Row Before";
				toolStripButtonAddRowBefore.Click += new System.EventHandler(this.toolStripButtonAddRowBefore_Click);
				// 
				// toolStripButtonAddRowAfter
				// 
				toolStripButtonAddRowAfter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButtonAddRowAfter.Image = global::Meldator.Properties.Resources.AddRowAfter;
				toolStripButtonAddRowAfter.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButtonAddRowAfter.Name = "toolStripButtonAddRowAfter";
				toolStripButtonAddRowAfter.Size = new System.Drawing.Size(29, 28);
				toolStripButtonAddRowAfter.Text = "Add Row After";
				toolStripButtonAddRowAfter.Click += new System.EventHandler(this.toolStripButtonAddRowAfter_Click);
				// 
				// toolStripButtonRemoveRow
				// 
				toolStripButtonRemoveRow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButtonRemoveRow.Image = global::Meldator.Properties.Resources.RemoveRow;
				toolStripButtonRemoveRow.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButtonRemoveRow.Name = "toolStripButtonRemoveRow";
				toolStripButtonRemoveRow.Size = new System.Drawing.Size(29, 28);
				toolStripButtonRemoveRow.Text = "Remove Row";
				toolStripButtonRemoveRow.Click += new System.EventHandler(this.toolStripButtonRemoveRow_Click);
				toolStripButtonRemoveRow.MouseEnter += new System.EventHandler(this.toolStripButtonRemoveRow_MouseEnter);
				toolStripButtonRemoveRow.MouseLeave += new System.EventHandler(this.toolStripButtonRemoveRow_MouseLeave);
				// 
				// m_LogsToolStrip
				// 
				m_LogsToolStrip.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
				m_LogsToolStrip.Dock = System.Windows.Forms.DockStyle.None;
				m_LogsToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
				m_LogsToolStrip.Location = new System.Drawing.Point(4, 94);
				m_LogsToolStrip.Name = "m_LogsToolStrip";
				m_LogsToolStrip.Padding = new System.Windows.Forms.Padding(0);
				m_LogsToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
				m_LogsToolStrip.Size = new System.Drawing.Size(116, 35);
				m_LogsToolStrip.TabIndex = 3;
				m_LogsToolStrip.Text = "logsToolStrip1";
				// 
				// pMainToolStrip
				// 
				pMainToolStrip.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
				pMainToolStrip.Dock = System.Windows.Forms.DockStyle.None;
				pMainToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
				pMainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripButton,
            this.toolStripSeparator,
            this.cutToolStripButton,
            this.copyToolStripButton,
            this.pasteToolStripButton,
            this.toolStripSeparator1,
            this.undoToolStripButton,
            this.redoToolStripButton,
            this.toolStripSeparator3,
            this.toolStripButton_Edit,
            this.toolStripButton_AutoLogin,
            this.toolStripButton_EnvironmentSetting,
            this.toolStripButton_PanelOptions,
            this.toolStripButton_RefreshPanel,
            this.homeButton,
            this.connectionToolStripComboBox,
            this.toolStripButton1,
            this.toolStripSeparator2,
            this.toolStripButtonLaunchBrowser,
            this.toolStripDropDownButtonDevice,
            this.toolStripButtonRotate});
				pMainToolStrip.Location = new System.Drawing.Point(4, 129);
				pMainToolStrip.Name = "pMainToolStrip";
				pMainToolStrip.Padding = new System.Windows.Forms.Padding(0);
				pMainToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
				pMainToolStrip.Size = new System.Drawing.Size(654, 35);
				pMainToolStrip.TabIndex = 4;
				// 
				// saveToolStripButton
				// 
				saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				saveToolStripButton.Enabled = false;
				saveToolStripButton.Image = global::Meldator.Properties.Resources.save_disk;
				saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
				saveToolStripButton.Name = "saveToolStripButton";
				saveToolStripButton.Padding = new System.Windows.Forms.Padding(2);
				saveToolStripButton.Size = new System.Drawing.Size(32, 32);
				saveToolStripButton.Text = "&Save";
				saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
				// 
				// toolStripSeparator
				// 
				toolStripSeparator.Name = "toolStripSeparator";
				toolStripSeparator.Size = new System.Drawing.Size(6, 35);
				// 
				// cutToolStripButton
				// 
				cutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				cutToolStripButton.Enabled = false;
				cutToolStripButton.Image = global::Meldator.Properties.Resources.cut;
				cutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
				cutToolStripButton.Name = "cutToolStripButton";
				cutToolStripButton.Padding = new System.Windows.Forms.Padding(2);
				cutToolStripButton.Size = new System.Drawing.Size(32, 32);
				cutToolStripButton.Text = "C&ut";
				cutToolStripButton.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
				// 
				// copyToolStripButton
				// 
				copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				copyToolStripButton.Enabled = false;
				copyToolStripButton.Image = global::Meldator.Properties.Resources.copy;
				copyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
				copyToolStripButton.Name = "copyToolStripButton";
				copyToolStripButton.Padding = new System.Windows.Forms.Padding(2);
				copyToolStripButton.Size = new System.Drawing.Size(32, 32);
				copyToolStripButton.Text = "&Copy";
				copyToolStripButton.Click += new System.EventHandler(this.copyToolStripButton_Click);
				// 
				// pasteToolStripButton
				// 
				pasteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				pasteToolStripButton.Enabled = false;
				pasteToolStripButton.Image = global::Meldator.Properties.Resources.paste;
				pasteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
				pasteToolStripButton.Name = "pasteToolStripButton";
				pasteToolStripButton.Padding = new System.Windows.Forms.Padding(2);
				pasteToolStripButton.Size = new System.Drawing.Size(32, 32);
				pasteToolStripButton.Text = "&Paste";
				pasteToolStripButton.Click += new System.EventHandler(this.pasteToolStripButton_Click);
				// 
				// toolStripSeparator1
				// 
				toolStripSeparator1.Name = "toolStripSeparator1";
				toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
				// 
				// undoToolStripButton
				// 
				undoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				undoToolStripButton.Enabled = false;
				undoToolStripButton.Image = global::Meldator.Properties.Resources.undo;
				undoToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
				undoToolStripButton.Name = "undoToolStripButton";
				undoToolStripButton.Padding = new System.Windows.Forms.Padding(2);
				undoToolStripButton.Size = new System.Drawing.Size(32, 32);
				undoToolStripButton.Text = "undoToolStripButton";
				undoToolStripButton.ToolTipText = "Undo Last Operation";
				undoToolStripButton.Click += new System.EventHandler(this.UndoEventHandler);
				// 
				// redoToolStripButton
				// 
				redoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				redoToolStripButton.Enabled = false;
				redoToolStripButton.Image = global::Meldator.Properties.Resources.redo;
				redoToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
				redoToolStripButton.Name = "redoToolStripButton";
				redoToolStripButton.Padding = new System.Windows.Forms.Padding(2);
				redoToolStripButton.Size = new System.Drawing.Size(32, 32);
				redoToolStripButton.Text = "redoToolStripButton";
				redoToolStripButton.ToolTipText = "Redo Last Operation";
				redoToolStripButton.Click += new System.EventHandler(this.RedoEventHandler);
				// 
				// toolStripSeparator3
				// 
				toolStripSeparator3.Name = "toolStripSeparator3";
				toolStripSeparator3.Size = new System.Drawing.Size(6, 35);
				// 
				// toolStripButton_Edit
				// 
				toolStripButton_Edit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButton_Edit.Image = global::Meldator.Properties.Resources.edit;
				toolStripButton_Edit.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButton_Edit.Name = "toolStripButton_Edit";
				toolStripButton_Edit.Padding = new System.Windows.Forms.Padding(2);
				toolStripButton_Edit.Size = new System.Drawing.Size(32, 32);
				toolStripButton_Edit.Text = "Edit Custom HTML";
				toolStripButton_Edit.Click += new System.EventHandler(this.editButton_Click);
				// 
				// toolStripButton_AutoLogin
				// 
				toolStripButton_AutoLogin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButton_AutoLogin.Image = global::Meldator.Properties.Resources.access;
				toolStripButton_AutoLogin.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButton_AutoLogin.Name = "toolStripButton_AutoLogin";
				toolStripButton_AutoLogin.Padding = new System.Windows.Forms.Padding(2);
				toolStripButton_AutoLogin.Size = new System.Drawing.Size(32, 32);
				toolStripButton_AutoLogin.Text = "Auto Logins";
				toolStripButton_AutoLogin.Click += new System.EventHandler(this.autoLoginToolStripMenuItem_Click);
				// 
				// toolStripButton_EnvironmentSetting
				// 
				toolStripButton_EnvironmentSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButton_EnvironmentSetting.Image = global::Meldator.Properties.Resources.settings;
				toolStripButton_EnvironmentSetting.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButton_EnvironmentSetting.Name = "toolStripButton_EnvironmentSetting";
				toolStripButton_EnvironmentSetting.Padding = new System.Windows.Forms.Padding(2);
				toolStripButton_EnvironmentSetting.Size = new System.Drawing.Size(32, 32);
				toolStripButton_EnvironmentSetting.Text = "Settings";
				toolStripButton_EnvironmentSetting.Click += new System.EventHandler(this.settingsContainerToolStripMenuItem_Click);
				// 
				// toolStripButton_PanelOptions
				// 
				toolStripButton_PanelOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButton_PanelOptions.Image = global::Meldator.Properties.Resources.panel_options;
				toolStripButton_PanelOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButton_PanelOptions.Name = "toolStripButton_PanelOptions";
				toolStripButton_PanelOptions.Padding = new System.Windows.Forms.Padding(2);
				toolStripButton_PanelOptions.Size = new System.Drawing.Size(32, 32);
				toolStripButton_PanelOptions.Text = "Page Options";
				toolStripButton_PanelOptions.Click += new System.EventHandler(this.pageOptionsToolStripMenuItem_Click);
				// 
				// toolStripButton_RefreshPanel
				// 
				toolStripButton_RefreshPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButton_RefreshPanel.Image = global::Meldator.Properties.Resources.reload;
				toolStripButton_RefreshPanel.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButton_RefreshPanel.Name = "toolStripButton_RefreshPanel";
				toolStripButton_RefreshPanel.Padding = new System.Windows.Forms.Padding(2);
				toolStripButton_RefreshPanel.Size = new System.Drawing.Size(32, 32);
				toolStripButton_RefreshPanel.Text = "Refresh Panel";
				toolStripButton_RefreshPanel.ToolTipText = "Refresh Panel";
				toolStripButton_RefreshPanel.Click += new System.EventHandler(this.toolStripButton_RefreshPanel_Click);
				// 
				// homeButton
				// 
				homeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				homeButton.Image = global::Meldator.Properties.Resources.home;
				homeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
				homeButton.Name = "homeButton";
				homeButton.Padding = new System.Windows.Forms.Padding(2);
				homeButton.Size = new System.Drawing.Size(32, 32);
				homeButton.Text = "Home";
				homeButton.Click += new System.EventHandler(this.homeButton_Click);
				// 
				// connectionToolStripComboBox
				// 
				connectionToolStripComboBox.AutoSize = false;
				connectionToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				connectionToolStripComboBox.DropDownWidth = 150;
				connectionToolStripComboBox.Name = "connectionToolStripComboBox";
				connectionToolStripComboBox.Padding = new System.Windows.Forms.Padding(2);
				connectionToolStripComboBox.Size = new System.Drawing.Size(0, 28);
				connectionToolStripComboBox.DropDown += new System.EventHandler(this.connectionToolStripComboBox_DropDown);
				connectionToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.connectionToolStripComboBox_SelectedIndexChanged);
				// 
				// toolStripButton1
				// 
				toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButton1.Image = global::Meldator.Properties.Resources.config;
				toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButton1.Name = "toolStripButton1";
				toolStripButton1.Padding = new System.Windows.Forms.Padding(2);
				toolStripButton1.Size = new System.Drawing.Size(32, 32);
				toolStripButton1.Text = "Manage Connections";
				toolStripButton1.Click += new System.EventHandler(this.ConfigConnections);
				// 
				// toolStripSeparator2
				// 
				toolStripSeparator2.Name = "toolStripSeparator2";
				toolStripSeparator2.Size = new System.Drawing.Size(6, 35);
				// 
				// toolStripButtonLaunchBrowser
				// 
				toolStripButtonLaunchBrowser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButtonLaunchBrowser.Image = global::Meldator.Properties.Resources.launch;
				toolStripButtonLaunchBrowser.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButtonLaunchBrowser.Name = "toolStripButtonLaunchBrowser";
				toolStripButtonLaunchBrowser.Padding = new System.Windows.Forms.Padding(2);
				toolStripButtonLaunchBrowser.Size = new System.Drawing.Size(32, 32);
				toolStripButtonLaunchBrowser.ToolTipText = "Launch Presto in a Browser";
				toolStripButtonLaunchBrowser.Click += new System.EventHandler(this.toolStripButtonLaunchBrowser_Click);
				// 
				// toolStripDropDownButtonDevice
				// 
				toolStripDropDownButtonDevice.Image = global::Meldator.Properties.Resources.pc_icon;
				toolStripDropDownButtonDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripDropDownButtonDevice.Name = "toolStripDropDownButtonDevice";
				toolStripDropDownButtonDevice.Size = new System.Drawing.Size(139, 32);
				toolStripDropDownButtonDevice.Text = "Display Mode";
				toolStripDropDownButtonDevice.ToolTipText = "Display Mode";
				toolStripDropDownButtonDevice.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripDropDownButtonDevice_DropDownItemClicked);
				toolStripDropDownButtonDevice.Click += new System.EventHandler(this.toolStripDropDownButtonDevice_Click);
				// 
				// toolStripButtonRotate
				// 
				toolStripButtonRotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripButtonRotate.Enabled = false;
				toolStripButtonRotate.Image = global::Meldator.Properties.Resources.mobile_orientation;
				toolStripButtonRotate.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButtonRotate.Name = "toolStripButtonRotate";
				toolStripButtonRotate.Size = new System.Drawing.Size(29, 32);
				toolStripButtonRotate.Text = "toolStripButton2";
				toolStripButtonRotate.ToolTipText = "Rotate Orientation";
				toolStripButtonRotate.Click += new System.EventHandler(this.toolStripButtonRotate_Click);
				// 
				// toolStripVisualEditor
				// 
				toolStripVisualEditor.Dock = System.Windows.Forms.DockStyle.None;
				toolStripVisualEditor.ImageScalingSize = new System.Drawing.Size(24, 24);
				toolStripVisualEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonArrange});
				toolStripVisualEditor.Location = new System.Drawing.Point(99, 164);
				toolStripVisualEditor.Name = "toolStripVisualEditor";
				toolStripVisualEditor.Size = new System.Drawing.Size(51, 31);
				toolStripVisualEditor.TabIndex = 7;
				// 
				// toolStripDropDownButtonArrange
				// 
				toolStripDropDownButtonArrange.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
				toolStripDropDownButtonArrange.Enabled = false;
				toolStripDropDownButtonArrange.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonArrange.Image")));
				toolStripDropDownButtonArrange.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripDropDownButtonArrange.Name = "toolStripDropDownButtonArrange";
				toolStripDropDownButtonArrange.Size = new System.Drawing.Size(38, 28);
				toolStripDropDownButtonArrange.Text = "Arrange";
				toolStripDropDownButtonArrange.ToolTipText = "Arrange";
				// 
				// tabPageScreen
				// 
				tabPageScreen.BackColor = System.Drawing.Color.Transparent;
				tabPageScreen.Location = new System.Drawing.Point(4, 22);
				tabPageScreen.Margin = new System.Windows.Forms.Padding(0);
				tabPageScreen.Name = "tabPageScreen";
				tabPageScreen.Size = new System.Drawing.Size(772, 302);
				tabPageScreen.TabIndex = 0;
				tabPageScreen.Text = "Screen";
				// 
				// toolStripMenuItemSwitchToMobile
				// 
				toolStripMenuItemSwitchToMobile.Name = "toolStripMenuItemSwitchToMobile";
				toolStripMenuItemSwitchToMobile.Size = new System.Drawing.Size(32, 19);
				// 
				// tableLayoutPanel
				// 
				tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
				tableLayoutPanel.Name = "tableLayoutPanel";
				tableLayoutPanel.Size = new System.Drawing.Size(200, 100);
				tableLayoutPanel.TabIndex = 0;
				// 
				// lockedToolStripMenuItem
				// 
				lockedToolStripMenuItem.Name = "lockedToolStripMenuItem";
				lockedToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
				lockedToolStripMenuItem.Text = "Locked";
				lockedToolStripMenuItem.Click += new System.EventHandler(this.lockedToolStripMenuItem_Click);
				// 
				// contextMenuStripTabPage
				// 
				contextMenuStripTabPage.ImageScalingSize = new System.Drawing.Size(20, 20);
				contextMenuStripTabPage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeMenuItem,
            this.closeAllButThisToolStripMenuItem,
            this.saveMenuItem,
            this.toolStripSeparator8,
            this.renameToolStripMenuItem,
            this.deletePageToolStripMenuItem,
            this.toolStripSeparator10,
            this.downloadPageToolStripMenuItem});
				contextMenuStripTabPage.Name = "contextMenuStripTabPage";
				contextMenuStripTabPage.Size = new System.Drawing.Size(193, 160);
				// 
				// closeMenuItem
				// 
				closeMenuItem.Name = "closeMenuItem";
				closeMenuItem.Size = new System.Drawing.Size(192, 24);
				closeMenuItem.Text = "Close Tab";
				closeMenuItem.ToolTipText = "Close Tab";
				closeMenuItem.Click += new System.EventHandler(this.closeMenuItem_Click);
				// 
				// closeAllButThisToolStripMenuItem
				// 
				closeAllButThisToolStripMenuItem.Name = "closeAllButThisToolStripMenuItem";
				closeAllButThisToolStripMenuItem.Size = new System.Drawing.Size(192, 24);
				closeAllButThisToolStripMenuItem.Text = "Close All But This";
				closeAllButThisToolStripMenuItem.Click += new System.EventHandler(this.closeAllButThisToolStripMenuItem_Click);
				// 
				// saveMenuItem
				// 
				saveMenuItem.Name = "saveMenuItem";
				saveMenuItem.Size = new System.Drawing.Size(192, 24);
				saveMenuItem.Text = "Save";
				saveMenuItem.ToolTipText = "Save the File";
				saveMenuItem.Click += new System.EventHandler(this.saveMenuItem_Click);
				// 
				// renameToolStripMenuItem
				// 
				renameToolStripMenuItem.Name = "renameToolStripMenuItem";
				renameToolStripMenuItem.Size = new System.Drawing.Size(192, 24);
				renameToolStripMenuItem.Text = "Rename ...";
				renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
				// 
				// deletePageToolStripMenuItem
				// 
				deletePageToolStripMenuItem.Name = "deletePageToolStripMenuItem";
				deletePageToolStripMenuItem.Size = new System.Drawing.Size(192, 24);
				deletePageToolStripMenuItem.Text = "Delete";
				deletePageToolStripMenuItem.Click += new System.EventHandler(this.deletePageToolStripMenuItem_Click);
				// 
				// toolStripSeparator10
				// 
				toolStripSeparator10.Name = "toolStripSeparator10";
				toolStripSeparator10.Size = new System.Drawing.Size(189, 6);
				// 
				// downloadPageToolStripMenuItem
				// 
				downloadPageToolStripMenuItem.Name = "downloadPageToolStripMenuItem";
				downloadPageToolStripMenuItem.Size = new System.Drawing.Size(192, 24);
				downloadPageToolStripMenuItem.Text = "Download...";
				downloadPageToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
				// 
				// contextMenuStripVPUI
				// 
				contextMenuStripVPUI.ImageScalingSize = new System.Drawing.Size(20, 20);
				contextMenuStripVPUI.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.VpuiSaveToolStripMenuItem,
            this.VpuiCancelToolStripMenuItem});
				contextMenuStripVPUI.Name = "contextMenuStripVPUI";
				contextMenuStripVPUI.Size = new System.Drawing.Size(202, 52);
				// 
				// VpuiSaveToolStripMenuItem
				// 
				VpuiSaveToolStripMenuItem.Name = "VpuiSaveToolStripMenuItem";
				VpuiSaveToolStripMenuItem.Size = new System.Drawing.Size(201, 24);
				VpuiSaveToolStripMenuItem.Text = "Save Changes";
				VpuiSaveToolStripMenuItem.Click += new System.EventHandler(this.VpuiSaveToolStripMenuItem_Click);
				// 
				// VpuiCancelToolStripMenuItem
				// 
				VpuiCancelToolStripMenuItem.Name = "VpuiCancelToolStripMenuItem";
				VpuiCancelToolStripMenuItem.Size = new System.Drawing.Size(201, 24);
				VpuiCancelToolStripMenuItem.Text = "Close Visual Editor";
				VpuiCancelToolStripMenuItem.Click += new System.EventHandler(this.VpuiCloseToolStripMenuItem_Click);
				// 
				// tableLayoutPanel1
				// 
				tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
				tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
				tableLayoutPanel1.ColumnCount = 1;
				tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
				tableLayoutPanel1.Controls.Add(toolStripContainer1, 0, 1);
				tableLayoutPanel1.Controls.Add(menuStrip1, 0, 0);
				tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
				tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
				tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
				tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
				tableLayoutPanel1.Name = "tableLayoutPanel1";
				tableLayoutPanel1.RowCount = 2;
				tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
				tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
				tableLayoutPanel1.Size = new System.Drawing.Size(1024, 634);
				tableLayoutPanel1.TabIndex = 4;
				// 
				// miniToolStrip
				// 
				miniToolStrip.AutoSize = false;
				miniToolStrip.CanOverflow = false;
				miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
				miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
				miniToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
				miniToolStrip.Location = new System.Drawing.Point(3, 0);
				miniToolStrip.Name = "miniToolStrip";
				miniToolStrip.Size = new System.Drawing.Size(136, 25);
				miniToolStrip.TabIndex = 6;
				// 
				// errorProvider1
				// 
				errorProvider1.ContainerControl = this;
				// 
				// CMainForm
				// 
				AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
				AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
				BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
				ClientSize = new System.Drawing.Size(1024, 634);
				Controls.Add(tableLayoutPanel1);
				Icon = global::Meldator.Properties.Resources.PrestoIcon;
				KeyPreview = true;
				MainMenuStrip = menuStrip1;
				Margin = new System.Windows.Forms.Padding(4);
				Name = "CMainForm";
				Text = "Presto";
				this.Activated += new System.EventHandler(this.CMainForm_Activated);
				this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClose);
				this.Shown += new System.EventHandler(this.AfterShown);
				this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CMainForm_KeyDown);
				menuStrip1.ResumeLayout(false);
				menuStrip1.PerformLayout();
				toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
				toolStripContainer1.BottomToolStripPanel.PerformLayout();
				toolStripContainer1.ContentPanel.ResumeLayout(false);
				toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
				toolStripContainer1.TopToolStripPanel.PerformLayout();
				toolStripContainer1.ResumeLayout(false);
				toolStripContainer1.PerformLayout();
				statusStrip1.ResumeLayout(false);
				statusStrip1.PerformLayout();
				panel1.ResumeLayout(false);
				tabControlMain.ResumeLayout(false);
				tabPageActivePage.ResumeLayout(false);
				panelBrowser.ResumeLayout(false);
				panelBrowser.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(webBrowser1)).EndInit();
				warningBar.ResumeLayout(false);
				warningBar.PerformLayout();
				toolStripMacro.ResumeLayout(false);
				toolStripMacro.PerformLayout();
				PageDescToolStrip.ResumeLayout(false);
				PageDescToolStrip.PerformLayout();
				toolStripGrid.ResumeLayout(false);
				toolStripGrid.PerformLayout();
				pMainToolStrip.ResumeLayout(false);
				pMainToolStrip.PerformLayout();
				toolStripVisualEditor.ResumeLayout(false);
				toolStripVisualEditor.PerformLayout();
				contextMenuStripTabPage.ResumeLayout(false);
				contextMenuStripVPUI.ResumeLayout(false);
				tableLayoutPanel1.ResumeLayout(false);
				tableLayoutPanel1.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();
				this.ResumeLayout(false);
		}
	}
}
