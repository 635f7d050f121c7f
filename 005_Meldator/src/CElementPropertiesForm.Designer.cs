using System.Windows.Forms;

namespace Meldator
{
    partial class CElementPropertiesForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out the two tabs (element properties and page options) and creates the context
        /// menus. Most menus are rebuilt in code from the palette (PopulateInsertNewContextMenu,
        /// PopulateTransformToContextMenu, PopulateTableContextMenu...); here each item gets its text,
        /// its first container and its click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStripInsertNewElement = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripElementActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripTransformTo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripTabs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.transformationsListMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripEvents = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripWindow = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripGCellMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripGRowMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripGridMisc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripGlobal = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripArrange = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripFunctionKeys = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.transformToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTabs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEvents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDataSource = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDataSourceSQLQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDataSourceItems = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDataSourceStaticValues = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDynamicOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSelectOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStaticOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTransformTo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnBlur = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnChange = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnClick = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnDblClick = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnError = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnFocus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnKeyDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnKeyPress = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnKeyUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnMouseDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnMouseMove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnMouseOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnMouseOver = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnMouseUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOnSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemApplyTableChanges = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCloseTableEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAddHeader = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveHeader = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemApplyWindowChanges = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCloseWindowEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.insertToolStripMenuItemTableText = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripMenuItemModifyTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeleteTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRestoreTableDefaults = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.insertToolStripMenuItemWindowText = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripMenuItemModifyWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeleteWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRestoreWindowDefaults = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGCellMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddCell = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveCell = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemConcat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSplitCell = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGRowMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddCell2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveRow1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveRow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.createGlobalTransformationToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collapseAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOneTransform = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorGlobal = new System.Windows.Forms.ToolStripSeparator();
            this.createGlobalTransformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.alignLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distributeHorizontallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distributeVerticallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bringToFrontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendToBackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFunctionKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageElementProperties = new System.Windows.Forms.TabPage();
            this.panelElementProperties = new System.Windows.Forms.Panel();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBox_ElementType = new System.Windows.Forms.ComboBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabPagePageProperties = new System.Windows.Forms.TabPage();
            this.panelPageProperties = new System.Windows.Forms.Panel();
            this.checkBoxEnablePageCustomizations = new System.Windows.Forms.CheckBox();
            this.buttonRemoveCustomizations = new System.Windows.Forms.Button();
            this.buttonPageSave = new System.Windows.Forms.Button();
            this.buttonPageCancel = new System.Windows.Forms.Button();
            this.propertyGridPageOptions = new System.Windows.Forms.PropertyGrid();
            this.propertyGrid_ElementProperties = new Meldator.HelperClasses.PropertyGridEx();
            this.contextMenuStripInsertNewElement.SuspendLayout();
            this.contextMenuStripElementActions.SuspendLayout();
            this.contextMenuStripTransformTo.SuspendLayout();
            this.contextMenuStripTabs.SuspendLayout();
            this.transformationsListMenuStrip.SuspendLayout();
            this.contextMenuStripEvents.SuspendLayout();
            this.contextMenuStripTable.SuspendLayout();
            this.contextMenuStripWindow.SuspendLayout();
            this.contextMenuStripGCellMenu.SuspendLayout();
            this.contextMenuStripGRowMenu.SuspendLayout();
            this.contextMenuStripGridMisc.SuspendLayout();
            this.contextMenuStripGlobal.SuspendLayout();
            this.contextMenuStripArrange.SuspendLayout();
            this.contextMenuStripFunctionKeys.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageElementProperties.SuspendLayout();
            this.panelElementProperties.SuspendLayout();
            this.tabPagePageProperties.SuspendLayout();
            this.panelPageProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripInsertNewElement
            // 
            this.contextMenuStripInsertNewElement.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertToolStripMenuItemTableText,
            this.toolStripMenuItemModifyTable,
            this.toolStripMenuItemDeleteTable,
            this.toolStripMenuItemRestoreTableDefaults,
            this.toolStripSeparator2,
            this.insertToolStripMenuItemWindowText,
            this.toolStripMenuItemModifyWindow,
            this.toolStripMenuItemDeleteWindow,
            this.toolStripMenuItemRestoreWindowDefaults,
            this.toolStripSeparator3,
            this.insertToolStripMenuItem});
            this.contextMenuStripInsertNewElement.Name = "contextMenuStripInsertNewElement";
            // 
            // contextMenuStripElementActions
            // 
            this.contextMenuStripElementActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.transformToToolStripMenuItem,
            this.toolStripMenuItemTabs,
            this.toolStripMenuItemEvents,
            this.toolStripMenuItemDataSource,
            this.toolStripMenuItemDataSourceItems,
            this.toolStripMenuItemSelectOptions});
            this.contextMenuStripElementActions.Name = "contextMenuStripElementActions";
            // 
            // contextMenuStripTransformTo
            // 
            this.contextMenuStripTransformTo.Name = "contextMenuStripTransformTo";
            // 
            // contextMenuStripTabs
            // 
            this.contextMenuStripTabs.Name = "contextMenuStripTabs";
            // 
            // transformationsListMenuStrip
            // 
            this.transformationsListMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemExpandAll,
            this.toolStripMenuItemCollapseAll,
            this.toolStripSeparator4,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste,
            this.toolStripMenuItemExport,
            this.toolStripMenuItemImport,
            this.toolStripSeparator5,
            this.createGlobalTransformationToolStripMenuItem1});
            this.transformationsListMenuStrip.Name = "transformationsListMenuStrip";
            // 
            // contextMenuStripEvents
            // 
            this.contextMenuStripEvents.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOnBlur,
            this.toolStripMenuItemOnChange,
            this.toolStripMenuItemOnClick,
            this.toolStripMenuItemOnDblClick,
            this.toolStripMenuItemOnError,
            this.toolStripMenuItemOnFocus,
            this.toolStripMenuItemOnKeyDown,
            this.toolStripMenuItemOnKeyPress,
            this.toolStripMenuItemOnKeyUp,
            this.toolStripMenuItemOnMouseDown,
            this.toolStripMenuItemOnMouseMove,
            this.toolStripMenuItemOnMouseOut,
            this.toolStripMenuItemOnMouseOver,
            this.toolStripMenuItemOnMouseUp,
            this.toolStripMenuItemOnSelect});
            this.contextMenuStripEvents.Name = "contextMenuStripEvents";
            // 
            // contextMenuStripTable
            // 
            this.contextMenuStripTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemApplyTableChanges,
            this.toolStripMenuItemCloseTableEditor,
            this.toolStripSeparator1,
            this.toolStripMenuItemAddHeader,
            this.toolStripMenuItemRemoveHeader,
            this.toolStripMenuItemAddColumn,
            this.toolStripMenuItemRemoveColumn});
            this.contextMenuStripTable.Name = "contextMenuStripTable";
            // 
            // contextMenuStripWindow
            // 
            this.contextMenuStripWindow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemApplyWindowChanges,
            this.toolStripMenuItemCloseWindowEditor});
            this.contextMenuStripWindow.Name = "contextMenuStripWindow";
            // 
            // contextMenuStripGCellMenu
            // 
            this.contextMenuStripGCellMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddCell,
            this.toolStripMenuItemRemoveCell,
            this.toolStripMenuItemConcat,
            this.toolStripMenuItemSplitCell});
            this.contextMenuStripGCellMenu.Name = "contextMenuStripGCellMenu";
            // 
            // contextMenuStripGRowMenu
            // 
            this.contextMenuStripGRowMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItemAddCell2,
            this.toolStripMenuItemRemoveRow1});
            this.contextMenuStripGRowMenu.Name = "contextMenuStripGRowMenu";
            // 
            // contextMenuStripGridMisc
            // 
            this.contextMenuStripGridMisc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRemoveRow,
            this.toolStripMenuItemRemoveGrid});
            this.contextMenuStripGridMisc.Name = "contextMenuStripGridMisc";
            // 
            // contextMenuStripGlobal
            // 
            this.contextMenuStripGlobal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparatorGlobal,
            this.createGlobalTransformationToolStripMenuItem});
            this.contextMenuStripGlobal.Name = "contextMenuStripGlobal";
            // 
            // contextMenuStripArrange
            // 
            this.contextMenuStripArrange.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator6,
            this.alignLeftToolStripMenuItem,
            this.alignRightToolStripMenuItem,
            this.alignTopToolStripMenuItem,
            this.alignBottomToolStripMenuItem,
            this.distributeHorizontallyToolStripMenuItem,
            this.distributeVerticallyToolStripMenuItem,
            this.bringToFrontToolStripMenuItem,
            this.sendToBackToolStripMenuItem});
            this.contextMenuStripArrange.Name = "contextMenuStripArrange";
            // 
            // contextMenuStripFunctionKeys
            // 
            this.contextMenuStripFunctionKeys.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFunctionKeyToolStripMenuItem});
            this.contextMenuStripFunctionKeys.Name = "contextMenuStripFunctionKeys";
            // 
            // transformToToolStripMenuItem
            // 
            this.transformToToolStripMenuItem.Name = "transformToToolStripMenuItem";
            this.transformToToolStripMenuItem.Text = "Transform To";
            // 
            // toolStripMenuItemTabs
            // 
            this.toolStripMenuItemTabs.DropDown = this.contextMenuStripTabs;
            this.toolStripMenuItemTabs.Name = "toolStripMenuItemTabs";
            this.toolStripMenuItemTabs.Text = "Assign to Tab";
            // 
            // toolStripMenuItemEvents
            // 
            this.toolStripMenuItemEvents.DropDown = this.contextMenuStripEvents;
            this.toolStripMenuItemEvents.Name = "toolStripMenuItemEvents";
            this.toolStripMenuItemEvents.Text = "Events";
            // 
            // toolStripMenuItemDataSource
            // 
            this.toolStripMenuItemDataSource.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDataSourceSQLQuery});
            this.toolStripMenuItemDataSource.Name = "toolStripMenuItemDataSource";
            this.toolStripMenuItemDataSource.Text = "Data Source";
            // 
            // toolStripMenuItemDataSourceSQLQuery
            // 
            this.toolStripMenuItemDataSourceSQLQuery.Name = "toolStripMenuItemDataSourceSQLQuery";
            this.toolStripMenuItemDataSourceSQLQuery.Text = "SQL Query";
            this.toolStripMenuItemDataSourceSQLQuery.Click += new System.EventHandler(this.toolStripMenuItemSQLQuery_Click);
            // 
            // toolStripMenuItemDataSourceItems
            // 
            this.toolStripMenuItemDataSourceItems.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDataSourceStaticValues,
            this.toolStripMenuItemDynamicOptions});
            this.toolStripMenuItemDataSourceItems.Name = "toolStripMenuItemDataSourceItems";
            this.toolStripMenuItemDataSourceItems.Text = "Data Source";
            // 
            // toolStripMenuItemDataSourceStaticValues
            // 
            this.toolStripMenuItemDataSourceStaticValues.Name = "toolStripMenuItemDataSourceStaticValues";
            this.toolStripMenuItemDataSourceStaticValues.Text = "Static Values";
            this.toolStripMenuItemDataSourceStaticValues.Click += new System.EventHandler(this.toolStripMenuItemListValues_Click);
            // 
            // toolStripMenuItemDynamicOptions
            // 
            this.toolStripMenuItemDynamicOptions.Name = "toolStripMenuItemDynamicOptions";
            this.toolStripMenuItemDynamicOptions.Text = "SQL Query";
            this.toolStripMenuItemDynamicOptions.Click += new System.EventHandler(this.toolStripMenuItemSQLQuery_Click);
            // 
            // toolStripMenuItemSelectOptions
            // 
            this.toolStripMenuItemSelectOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemStaticOptions});
            this.toolStripMenuItemSelectOptions.Name = "toolStripMenuItemSelectOptions";
            this.toolStripMenuItemSelectOptions.Text = "Select Options";
            // 
            // toolStripMenuItemStaticOptions
            // 
            this.toolStripMenuItemStaticOptions.Name = "toolStripMenuItemStaticOptions";
            this.toolStripMenuItemStaticOptions.Text = "Static Options";
            this.toolStripMenuItemStaticOptions.Click += new System.EventHandler(this.toolStripMenuItemListValues_Click);
            // 
            // toolStripMenuItemTransformTo
            // 
            this.toolStripMenuItemTransformTo.DropDown = this.contextMenuStripTransformTo;
            this.toolStripMenuItemTransformTo.Name = "toolStripMenuItemTransformTo";
            this.toolStripMenuItemTransformTo.Text = "Transform To";
            // 
            // toolStripMenuItemOnBlur
            // 
            this.toolStripMenuItemOnBlur.Name = "toolStripMenuItemOnBlur";
            this.toolStripMenuItemOnBlur.Text = "onblur";
            this.toolStripMenuItemOnBlur.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnChange
            // 
            this.toolStripMenuItemOnChange.Name = "toolStripMenuItemOnChange";
            this.toolStripMenuItemOnChange.Text = "onchange";
            this.toolStripMenuItemOnChange.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnClick
            // 
            this.toolStripMenuItemOnClick.Name = "toolStripMenuItemOnClick";
            this.toolStripMenuItemOnClick.Text = "onclick";
            this.toolStripMenuItemOnClick.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnDblClick
            // 
            this.toolStripMenuItemOnDblClick.Name = "toolStripMenuItemOnDblClick";
            this.toolStripMenuItemOnDblClick.Text = "ondblclick";
            this.toolStripMenuItemOnDblClick.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnError
            // 
            this.toolStripMenuItemOnError.Name = "toolStripMenuItemOnError";
            this.toolStripMenuItemOnError.Text = "onerror";
            this.toolStripMenuItemOnError.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnFocus
            // 
            this.toolStripMenuItemOnFocus.Name = "toolStripMenuItemOnFocus";
            this.toolStripMenuItemOnFocus.Text = "onfocus";
            this.toolStripMenuItemOnFocus.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnKeyDown
            // 
            this.toolStripMenuItemOnKeyDown.Name = "toolStripMenuItemOnKeyDown";
            this.toolStripMenuItemOnKeyDown.Text = "onkeydown";
            this.toolStripMenuItemOnKeyDown.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnKeyPress
            // 
            this.toolStripMenuItemOnKeyPress.Name = "toolStripMenuItemOnKeyPress";
            this.toolStripMenuItemOnKeyPress.Text = "onkeypress";
            this.toolStripMenuItemOnKeyPress.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnKeyUp
            // 
            this.toolStripMenuItemOnKeyUp.Name = "toolStripMenuItemOnKeyUp";
            this.toolStripMenuItemOnKeyUp.Text = "onkeyup";
            this.toolStripMenuItemOnKeyUp.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnMouseDown
            // 
            this.toolStripMenuItemOnMouseDown.Name = "toolStripMenuItemOnMouseDown";
            this.toolStripMenuItemOnMouseDown.Text = "onmousedown";
            this.toolStripMenuItemOnMouseDown.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnMouseMove
            // 
            this.toolStripMenuItemOnMouseMove.Name = "toolStripMenuItemOnMouseMove";
            this.toolStripMenuItemOnMouseMove.Text = "onmousemove";
            this.toolStripMenuItemOnMouseMove.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnMouseOut
            // 
            this.toolStripMenuItemOnMouseOut.Name = "toolStripMenuItemOnMouseOut";
            this.toolStripMenuItemOnMouseOut.Text = "onmouseout";
            this.toolStripMenuItemOnMouseOut.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnMouseOver
            // 
            this.toolStripMenuItemOnMouseOver.Name = "toolStripMenuItemOnMouseOver";
            this.toolStripMenuItemOnMouseOver.Text = "onmouseover";
            this.toolStripMenuItemOnMouseOver.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnMouseUp
            // 
            this.toolStripMenuItemOnMouseUp.Name = "toolStripMenuItemOnMouseUp";
            this.toolStripMenuItemOnMouseUp.Text = "onmouseup";
            this.toolStripMenuItemOnMouseUp.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemOnSelect
            // 
            this.toolStripMenuItemOnSelect.Name = "toolStripMenuItemOnSelect";
            this.toolStripMenuItemOnSelect.Text = "onselect";
            this.toolStripMenuItemOnSelect.Click += new System.EventHandler(this.toolStripMenuItemEvents_Click);
            // 
            // toolStripMenuItemTable
            // 
            this.toolStripMenuItemTable.DropDown = this.contextMenuStripTable;
            this.toolStripMenuItemTable.Name = "toolStripMenuItemTable";
            this.toolStripMenuItemTable.Text = "Table";
            // 
            // toolStripMenuItemApplyTableChanges
            // 
            this.toolStripMenuItemApplyTableChanges.Name = "toolStripMenuItemApplyTableChanges";
            this.toolStripMenuItemApplyTableChanges.Text = "Apply Table Changes";
            this.toolStripMenuItemApplyTableChanges.Click += new System.EventHandler(this.toolStripMenuItemTableApplyTableChanges_Click);
            // 
            // toolStripMenuItemCloseTableEditor
            // 
            this.toolStripMenuItemCloseTableEditor.Name = "toolStripMenuItemCloseTableEditor";
            this.toolStripMenuItemCloseTableEditor.Text = "Close Table Editor";
            this.toolStripMenuItemCloseTableEditor.Click += new System.EventHandler(this.toolStripMenuItemTableEndTable_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripMenuItemAddHeader
            // 
            this.toolStripMenuItemAddHeader.Name = "toolStripMenuItemAddHeader";
            this.toolStripMenuItemAddHeader.Text = "Add Header";
            this.toolStripMenuItemAddHeader.Click += new System.EventHandler(this.toolStripMenuItemTableAddHeader_Click);
            // 
            // toolStripMenuItemRemoveHeader
            // 
            this.toolStripMenuItemRemoveHeader.Name = "toolStripMenuItemRemoveHeader";
            this.toolStripMenuItemRemoveHeader.Text = "Remove Header";
            this.toolStripMenuItemRemoveHeader.Click += new System.EventHandler(this.toolStripMenuItemTableRemoveHeader_Click);
            // 
            // toolStripMenuItemAddColumn
            // 
            this.toolStripMenuItemAddColumn.Name = "toolStripMenuItemAddColumn";
            this.toolStripMenuItemAddColumn.Text = "Add Column";
            this.toolStripMenuItemAddColumn.Click += new System.EventHandler(this.toolStripMenuItemTableAddColumn_Click);
            // 
            // toolStripMenuItemRemoveColumn
            // 
            this.toolStripMenuItemRemoveColumn.Name = "toolStripMenuItemRemoveColumn";
            this.toolStripMenuItemRemoveColumn.Text = "Remove Column";
            this.toolStripMenuItemRemoveColumn.Click += new System.EventHandler(this.toolStripMenuItemTableRemoveColumn_Click);
            // 
            // toolStripMenuItemApplyWindowChanges
            // 
            this.toolStripMenuItemApplyWindowChanges.Name = "toolStripMenuItemApplyWindowChanges";
            this.toolStripMenuItemApplyWindowChanges.Text = "Apply Window Changes";
            this.toolStripMenuItemApplyWindowChanges.Click += new System.EventHandler(this.toolStripMenuItemTableApplyWindowChanges_Click);
            // 
            // toolStripMenuItemCloseWindowEditor
            // 
            this.toolStripMenuItemCloseWindowEditor.Name = "toolStripMenuItemCloseWindowEditor";
            this.toolStripMenuItemCloseWindowEditor.Text = "Close Window Editor";
            this.toolStripMenuItemCloseWindowEditor.Click += new System.EventHandler(this.toolStripMenuItemTableEndWindow_Click);
            // 
            // insertToolStripMenuItemTableText
            // 
            this.insertToolStripMenuItemTableText.Name = "insertToolStripMenuItemTableText";
            this.insertToolStripMenuItemTableText.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.insertToolStripMenuItemTableText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.insertToolStripMenuItemTableText.ReadOnly = true;
            this.insertToolStripMenuItemTableText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.insertToolStripMenuItemTableText.Text = "Table";
            // 
            // toolStripMenuItemModifyTable
            // 
            this.toolStripMenuItemModifyTable.Name = "toolStripMenuItemModifyTable";
            this.toolStripMenuItemModifyTable.Text = "Modify Table";
            this.toolStripMenuItemModifyTable.Click += new System.EventHandler(this.toolStripMenuItemModifyTable_Click);
            // 
            // toolStripMenuItemDeleteTable
            // 
            this.toolStripMenuItemDeleteTable.Name = "toolStripMenuItemDeleteTable";
            this.toolStripMenuItemDeleteTable.Text = "Delete Table";
            this.toolStripMenuItemDeleteTable.Click += new System.EventHandler(this.toolStripMenuItemTableRemoveTable_Click);
            // 
            // toolStripMenuItemRestoreTableDefaults
            // 
            this.toolStripMenuItemRestoreTableDefaults.Name = "toolStripMenuItemRestoreTableDefaults";
            this.toolStripMenuItemRestoreTableDefaults.Text = "Restore Table Defaults";
            this.toolStripMenuItemRestoreTableDefaults.Click += new System.EventHandler(this.toolStripMenuItemRestoreTableDefaults_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // insertToolStripMenuItemWindowText
            // 
            this.insertToolStripMenuItemWindowText.Name = "insertToolStripMenuItemWindowText";
            this.insertToolStripMenuItemWindowText.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.insertToolStripMenuItemWindowText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.insertToolStripMenuItemWindowText.ReadOnly = true;
            this.insertToolStripMenuItemWindowText.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.insertToolStripMenuItemWindowText.Text = "Window";
            // 
            // toolStripMenuItemModifyWindow
            // 
            this.toolStripMenuItemModifyWindow.Name = "toolStripMenuItemModifyWindow";
            this.toolStripMenuItemModifyWindow.Text = "Modify Window";
            this.toolStripMenuItemModifyWindow.Click += new System.EventHandler(this.toolStripMenuItemModifyWindow_Click);
            // 
            // toolStripMenuItemDeleteWindow
            // 
            this.toolStripMenuItemDeleteWindow.Name = "toolStripMenuItemDeleteWindow";
            this.toolStripMenuItemDeleteWindow.Text = "Delete Window";
            this.toolStripMenuItemDeleteWindow.Click += new System.EventHandler(this.toolStripMenuItemTableRemoveWindow_Click);
            // 
            // toolStripMenuItemRestoreWindowDefaults
            // 
            this.toolStripMenuItemRestoreWindowDefaults.Name = "toolStripMenuItemRestoreWindowDefaults";
            this.toolStripMenuItemRestoreWindowDefaults.Text = "Restore Window Defaults";
            this.toolStripMenuItemRestoreWindowDefaults.Click += new System.EventHandler(this.toolStripMenuItemRestoreWindowDefaults_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // insertToolStripMenuItem
            // 
            this.insertToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddTable,
            this.toolStripMenuItemAddWindow,
            this.toolStripMenuItemAddGrid});
            this.insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            this.insertToolStripMenuItem.Text = "Insert";
            // 
            // toolStripMenuItemAddTable
            // 
            this.toolStripMenuItemAddTable.Name = "toolStripMenuItemAddTable";
            this.toolStripMenuItemAddTable.Text = "Table";
            this.toolStripMenuItemAddTable.Click += new System.EventHandler(this.toolStripMenuItemAddTable_Click);
            // 
            // toolStripMenuItemAddWindow
            // 
            this.toolStripMenuItemAddWindow.Name = "toolStripMenuItemAddWindow";
            this.toolStripMenuItemAddWindow.Text = "Window";
            this.toolStripMenuItemAddWindow.Click += new System.EventHandler(this.toolStripMenuItemAddWindow_Click);
            // 
            // toolStripMenuItemAddGrid
            // 
            this.toolStripMenuItemAddGrid.Name = "toolStripMenuItemAddGrid";
            this.toolStripMenuItemAddGrid.Text = "Grid";
            this.toolStripMenuItemAddGrid.Click += new System.EventHandler(this.toolStripMenuItemAddGrid_Click);
            // 
            // toolStripMenuItemGCellMenu
            // 
            this.toolStripMenuItemGCellMenu.DropDown = this.contextMenuStripGCellMenu;
            this.toolStripMenuItemGCellMenu.Name = "toolStripMenuItemGCellMenu";
            this.toolStripMenuItemGCellMenu.Text = "Cell";
            // 
            // toolStripMenuItemAddCell
            // 
            this.toolStripMenuItemAddCell.Name = "toolStripMenuItemAddCell";
            this.toolStripMenuItemAddCell.Text = "Add Cell";
            this.toolStripMenuItemAddCell.Click += new System.EventHandler(this.toolStripMenuItemAppendCell_Click);
            // 
            // toolStripMenuItemRemoveCell
            // 
            this.toolStripMenuItemRemoveCell.Name = "toolStripMenuItemRemoveCell";
            this.toolStripMenuItemRemoveCell.Text = "Remove Cell";
            this.toolStripMenuItemRemoveCell.Click += new System.EventHandler(this.toolStripMenuItemRemoveCell_Click);
            // 
            // toolStripMenuItemConcat
            // 
            this.toolStripMenuItemConcat.Name = "toolStripMenuItemConcat";
            this.toolStripMenuItemConcat.Text = "Concatenate";
            this.toolStripMenuItemConcat.Click += new System.EventHandler(this.toolStripMenuItemConcat_Click);
            // 
            // toolStripMenuItemSplitCell
            // 
            this.toolStripMenuItemSplitCell.Name = "toolStripMenuItemSplitCell";
            this.toolStripMenuItemSplitCell.Text = "Split Cell";
            this.toolStripMenuItemSplitCell.Click += new System.EventHandler(this.toolStripMenuItemSplitCell_Click);
            // 
            // toolStripMenuItemGRowMenu
            // 
            this.toolStripMenuItemGRowMenu.DropDown = this.contextMenuStripGRowMenu;
            this.toolStripMenuItemGRowMenu.Name = "toolStripMenuItemGRowMenu";
            this.toolStripMenuItemGRowMenu.Text = "Row";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "Add Row";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuAddRow_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "Clone Row Before";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItemCloneRowBefore_Click);
            // 
            // toolStripMenuItemAddCell2
            // 
            this.toolStripMenuItemAddCell2.Name = "toolStripMenuItemAddCell2";
            this.toolStripMenuItemAddCell2.Text = "Add Cell";
            this.toolStripMenuItemAddCell2.Click += new System.EventHandler(this.toolStripMenuItemAppendCell_Click);
            // 
            // toolStripMenuItemRemoveRow1
            // 
            this.toolStripMenuItemRemoveRow1.Name = "toolStripMenuItemRemoveRow1";
            this.toolStripMenuItemRemoveRow1.Text = "Remove Row";
            this.toolStripMenuItemRemoveRow1.Click += new System.EventHandler(this.toolStripMenuItemRemoveRow1_Click);
            // 
            // toolStripMenuItemRemoveRow
            // 
            this.toolStripMenuItemRemoveRow.Name = "toolStripMenuItemRemoveRow";
            this.toolStripMenuItemRemoveRow.Text = "Remove Row";
            this.toolStripMenuItemRemoveRow.Click += new System.EventHandler(this.toolStripMenuItemRemoveRow_Click);
            // 
            // toolStripMenuItemRemoveGrid
            // 
            this.toolStripMenuItemRemoveGrid.Name = "toolStripMenuItemRemoveGrid";
            this.toolStripMenuItemRemoveGrid.Text = "Remove Grid";
            this.toolStripMenuItemRemoveGrid.Click += new System.EventHandler(this.toolStripMenuItemRemoveGrid_Click);
            // 
            // toolStripMenuItemExpandAll
            // 
            this.toolStripMenuItemExpandAll.Name = "toolStripMenuItemExpandAll";
            this.toolStripMenuItemExpandAll.Text = "Expand All";
            this.toolStripMenuItemExpandAll.Click += new System.EventHandler(this.toolStripMenuItemExpandAll_Click);
            // 
            // toolStripMenuItemCollapseAll
            // 
            this.toolStripMenuItemCollapseAll.Name = "toolStripMenuItemCollapseAll";
            this.toolStripMenuItemCollapseAll.Text = "Collapse All";
            this.toolStripMenuItemCollapseAll.Click += new System.EventHandler(this.toolStripMenuItemCollapseAll_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // toolStripMenuItemCopy
            // 
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.Text = "Copy";
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
            // 
            // toolStripMenuItemPaste
            // 
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            this.toolStripMenuItemPaste.Text = "Paste";
            this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
            // 
            // toolStripMenuItemExport
            // 
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            this.toolStripMenuItemExport.Text = "Export...";
            this.toolStripMenuItemExport.Click += new System.EventHandler(this.toolStripMenuItemExport_Click);
            // 
            // toolStripMenuItemImport
            // 
            this.toolStripMenuItemImport.Name = "toolStripMenuItemImport";
            this.toolStripMenuItemImport.Text = "Import...";
            this.toolStripMenuItemImport.Click += new System.EventHandler(this.toolStripMenuItemImport_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // createGlobalTransformationToolStripMenuItem1
            // 
            this.createGlobalTransformationToolStripMenuItem1.Name = "createGlobalTransformationToolStripMenuItem1";
            this.createGlobalTransformationToolStripMenuItem1.Text = "Create Global Transformation...";
            this.createGlobalTransformationToolStripMenuItem1.Click += new System.EventHandler(this.createGlobalTransformationToolStripMenuItem1_Click);
            // 
            // expandAllMenuItem
            // 
            this.expandAllMenuItem.Name = "expandAllMenuItem";
            this.expandAllMenuItem.Text = "Expand All";
            // 
            // collapseAllMenuItem
            // 
            this.collapseAllMenuItem.Name = "collapseAllMenuItem";
            this.collapseAllMenuItem.Text = "Collapse All";
            // 
            // toolStripMenuItemOneTransform
            // 
            this.toolStripMenuItemOneTransform.Name = "toolStripMenuItemOneTransform";
            this.toolStripMenuItemOneTransform.Text = "Transform";
            // 
            // toolStripSeparatorGlobal
            // 
            this.toolStripSeparatorGlobal.Name = "toolStripSeparatorGlobal";
            // 
            // createGlobalTransformationToolStripMenuItem
            // 
            this.createGlobalTransformationToolStripMenuItem.Name = "createGlobalTransformationToolStripMenuItem";
            this.createGlobalTransformationToolStripMenuItem.Text = "Create Global Transformation...";
            this.createGlobalTransformationToolStripMenuItem.Click += new System.EventHandler(this.createGlobalTransformationToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // alignLeftToolStripMenuItem
            // 
            this.alignLeftToolStripMenuItem.Name = "alignLeftToolStripMenuItem";
            this.alignLeftToolStripMenuItem.Text = "Align Left";
            this.alignLeftToolStripMenuItem.Click += new System.EventHandler(this.alignLeftToolStripMenuItem_Click);
            // 
            // alignRightToolStripMenuItem
            // 
            this.alignRightToolStripMenuItem.Name = "alignRightToolStripMenuItem";
            this.alignRightToolStripMenuItem.Text = "Align Right";
            this.alignRightToolStripMenuItem.Click += new System.EventHandler(this.alignRightToolStripMenuItem_Click);
            // 
            // alignTopToolStripMenuItem
            // 
            this.alignTopToolStripMenuItem.Name = "alignTopToolStripMenuItem";
            this.alignTopToolStripMenuItem.Text = "Align Top";
            this.alignTopToolStripMenuItem.Click += new System.EventHandler(this.alignTopToolStripMenuItem_Click);
            // 
            // alignBottomToolStripMenuItem
            // 
            this.alignBottomToolStripMenuItem.Name = "alignBottomToolStripMenuItem";
            this.alignBottomToolStripMenuItem.Text = "Align Bottom";
            this.alignBottomToolStripMenuItem.Click += new System.EventHandler(this.alignBottomToolStripMenuItem_Click);
            // 
            // distributeHorizontallyToolStripMenuItem
            // 
            this.distributeHorizontallyToolStripMenuItem.Name = "distributeHorizontallyToolStripMenuItem";
            this.distributeHorizontallyToolStripMenuItem.Text = "Distribute Horizontally";
            this.distributeHorizontallyToolStripMenuItem.Click += new System.EventHandler(this.distributeHorizontallyToolStripMenuItem_Click);
            // 
            // distributeVerticallyToolStripMenuItem
            // 
            this.distributeVerticallyToolStripMenuItem.Name = "distributeVerticallyToolStripMenuItem";
            this.distributeVerticallyToolStripMenuItem.Text = "Distribute Vertically";
            this.distributeVerticallyToolStripMenuItem.Click += new System.EventHandler(this.distributeVerticallyToolStripMenuItem_Click);
            // 
            // bringToFrontToolStripMenuItem
            // 
            this.bringToFrontToolStripMenuItem.Name = "bringToFrontToolStripMenuItem";
            this.bringToFrontToolStripMenuItem.Text = "Bring to Front";
            this.bringToFrontToolStripMenuItem.Click += new System.EventHandler(this.bringToFrontToolStripMenuItem_Click);
            // 
            // sendToBackToolStripMenuItem
            // 
            this.sendToBackToolStripMenuItem.Name = "sendToBackToolStripMenuItem";
            this.sendToBackToolStripMenuItem.Text = "Send to Back";
            this.sendToBackToolStripMenuItem.Click += new System.EventHandler(this.sendToBackToolStripMenuItem_Click);
            // 
            // addFunctionKeyToolStripMenuItem
            // 
            this.addFunctionKeyToolStripMenuItem.Name = "addFunctionKeyToolStripMenuItem";
            this.addFunctionKeyToolStripMenuItem.Text = "Add Function Key";
            this.addFunctionKeyToolStripMenuItem.Click += new System.EventHandler(this.addFunctionKeyToolStripMenuItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageElementProperties);
            this.tabControl1.Controls.Add(this.tabPagePageProperties);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(340, 560);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageElementProperties
            // 
            this.tabPageElementProperties.Controls.Add(this.propertyGrid_ElementProperties);
            this.tabPageElementProperties.Controls.Add(this.panelElementProperties);
            this.tabPageElementProperties.Location = new System.Drawing.Point(4, 22);
            this.tabPageElementProperties.Name = "tabPageElementProperties";
            this.tabPageElementProperties.Size = new System.Drawing.Size(332, 534);
            this.tabPageElementProperties.TabIndex = 0;
            this.tabPageElementProperties.Text = "Element Properties";
            this.tabPageElementProperties.UseVisualStyleBackColor = true;
            // 
            // panelElementProperties
            // 
            this.panelElementProperties.Controls.Add(this.labelType);
            this.panelElementProperties.Controls.Add(this.comboBox_ElementType);
            this.panelElementProperties.Controls.Add(this.buttonSave);
            this.panelElementProperties.Controls.Add(this.buttonCancel);
            this.panelElementProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelElementProperties.Location = new System.Drawing.Point(0, 0);
            this.panelElementProperties.Name = "panelElementProperties";
            this.panelElementProperties.Size = new System.Drawing.Size(332, 62);
            this.panelElementProperties.TabIndex = 0;
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(4, 9);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(34, 13);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Type:";
            // 
            // comboBox_ElementType
            // 
            this.comboBox_ElementType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_ElementType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_ElementType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ElementType.Location = new System.Drawing.Point(44, 6);
            this.comboBox_ElementType.Name = "comboBox_ElementType";
            this.comboBox_ElementType.Size = new System.Drawing.Size(284, 21);
            this.comboBox_ElementType.TabIndex = 1;
            this.comboBox_ElementType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_ElementType_DrawItem);
            this.comboBox_ElementType.SelectedIndexChanged += new System.EventHandler(this.comboBox_ElementType_SelectionChangeCommitted);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(172, 33);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 2;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(253, 33);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // propertyGrid_ElementProperties
            // 
            this.propertyGrid_ElementProperties.AllowDrop = true;
            this.propertyGrid_ElementProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid_ElementProperties.Location = new System.Drawing.Point(0, 62);
            this.propertyGrid_ElementProperties.Name = "propertyGrid_ElementProperties";
            this.propertyGrid_ElementProperties.Size = new System.Drawing.Size(332, 472);
            this.propertyGrid_ElementProperties.TabIndex = 1;
            this.propertyGrid_ElementProperties.ToolbarVisible = false;
            this.propertyGrid_ElementProperties.DragDrop += new System.Windows.Forms.DragEventHandler(this.propertyGrid_ElementProperties_DragDrop);
            this.propertyGrid_ElementProperties.DragEnter += new System.Windows.Forms.DragEventHandler(this.propertyGrid_ElementProperties_DragEnter);
            // 
            // tabPagePageProperties
            // 
            this.tabPagePageProperties.Controls.Add(this.propertyGridPageOptions);
            this.tabPagePageProperties.Controls.Add(this.panelPageProperties);
            this.tabPagePageProperties.Location = new System.Drawing.Point(4, 22);
            this.tabPagePageProperties.Name = "tabPagePageProperties";
            this.tabPagePageProperties.Size = new System.Drawing.Size(332, 534);
            this.tabPagePageProperties.TabIndex = 1;
            this.tabPagePageProperties.Text = "Page Options";
            this.tabPagePageProperties.UseVisualStyleBackColor = true;
            // 
            // panelPageProperties
            // 
            this.panelPageProperties.Controls.Add(this.checkBoxEnablePageCustomizations);
            this.panelPageProperties.Controls.Add(this.buttonRemoveCustomizations);
            this.panelPageProperties.Controls.Add(this.buttonPageSave);
            this.panelPageProperties.Controls.Add(this.buttonPageCancel);
            this.panelPageProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPageProperties.Location = new System.Drawing.Point(0, 0);
            this.panelPageProperties.Name = "panelPageProperties";
            this.panelPageProperties.Size = new System.Drawing.Size(332, 62);
            this.panelPageProperties.TabIndex = 0;
            // 
            // checkBoxEnablePageCustomizations
            // 
            this.checkBoxEnablePageCustomizations.AutoSize = true;
            this.checkBoxEnablePageCustomizations.Location = new System.Drawing.Point(6, 8);
            this.checkBoxEnablePageCustomizations.Name = "checkBoxEnablePageCustomizations";
            this.checkBoxEnablePageCustomizations.Size = new System.Drawing.Size(160, 17);
            this.checkBoxEnablePageCustomizations.TabIndex = 0;
            this.checkBoxEnablePageCustomizations.Text = "Enable page customizations";
            this.checkBoxEnablePageCustomizations.UseVisualStyleBackColor = true;
            this.checkBoxEnablePageCustomizations.CheckedChanged += new System.EventHandler(this.checkBoxEnablePageCustomizations_CheckedChanged);
            // 
            // buttonRemoveCustomizations
            // 
            this.buttonRemoveCustomizations.Location = new System.Drawing.Point(6, 33);
            this.buttonRemoveCustomizations.Name = "buttonRemoveCustomizations";
            this.buttonRemoveCustomizations.Size = new System.Drawing.Size(150, 23);
            this.buttonRemoveCustomizations.TabIndex = 1;
            this.buttonRemoveCustomizations.Text = "Remove Customizations";
            this.buttonRemoveCustomizations.UseVisualStyleBackColor = true;
            this.buttonRemoveCustomizations.Click += new System.EventHandler(this.buttonRemoveCustomizations_Click);
            // 
            // buttonPageSave
            // 
            this.buttonPageSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPageSave.Location = new System.Drawing.Point(172, 33);
            this.buttonPageSave.Name = "buttonPageSave";
            this.buttonPageSave.Size = new System.Drawing.Size(75, 23);
            this.buttonPageSave.TabIndex = 2;
            this.buttonPageSave.Text = "Save";
            this.buttonPageSave.UseVisualStyleBackColor = true;
            this.buttonPageSave.Click += new System.EventHandler(this.buttonPageSave_Click);
            // 
            // buttonPageCancel
            // 
            this.buttonPageCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPageCancel.Location = new System.Drawing.Point(253, 33);
            this.buttonPageCancel.Name = "buttonPageCancel";
            this.buttonPageCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonPageCancel.TabIndex = 3;
            this.buttonPageCancel.Text = "Cancel";
            this.buttonPageCancel.UseVisualStyleBackColor = true;
            this.buttonPageCancel.Click += new System.EventHandler(this.buttonPageCancel_Click);
            // 
            // propertyGridPageOptions
            // 
            this.propertyGridPageOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridPageOptions.Location = new System.Drawing.Point(0, 62);
            this.propertyGridPageOptions.Name = "propertyGridPageOptions";
            this.propertyGridPageOptions.Size = new System.Drawing.Size(332, 472);
            this.propertyGridPageOptions.TabIndex = 1;
            this.propertyGridPageOptions.ToolbarVisible = false;
            // 
            // CElementPropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(340, 560);
            this.Controls.Add(this.tabControl1);
            this.Name = "CElementPropertiesForm";
            this.Text = "Element Properties";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CElementPropertiesForm_FormClosing);
            this.panelPageProperties.ResumeLayout(false);
            this.panelPageProperties.PerformLayout();
            this.tabPagePageProperties.ResumeLayout(false);
            this.panelElementProperties.ResumeLayout(false);
            this.panelElementProperties.PerformLayout();
            this.tabPageElementProperties.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.contextMenuStripInsertNewElement.ResumeLayout(false);
            this.contextMenuStripElementActions.ResumeLayout(false);
            this.contextMenuStripTransformTo.ResumeLayout(false);
            this.contextMenuStripTabs.ResumeLayout(false);
            this.transformationsListMenuStrip.ResumeLayout(false);
            this.contextMenuStripEvents.ResumeLayout(false);
            this.contextMenuStripTable.ResumeLayout(false);
            this.contextMenuStripWindow.ResumeLayout(false);
            this.contextMenuStripGCellMenu.ResumeLayout(false);
            this.contextMenuStripGRowMenu.ResumeLayout(false);
            this.contextMenuStripGridMisc.ResumeLayout(false);
            this.contextMenuStripGlobal.ResumeLayout(false);
            this.contextMenuStripArrange.ResumeLayout(false);
            this.contextMenuStripFunctionKeys.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
