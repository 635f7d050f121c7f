/*
 * Backs a properties window for a visual page editor. One property grid edits the selected page
 * element, with its values held in a sorted key/value store, and a second grid edits page-wide
 * options. The constructor wires the form to main-form browser events, to the option-editor events
 * and to an "Insert" web message handler, and registers the form as the static instance.
 * InitializeContent runs when the current page may have changed; it clears undo/redo history and
 * reloads transformations only for a new page or when a reload is requested. LoadPalette rebuilds
 * the insert, table and window context menus from palette data, asking the browser for the display
 * mode.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using WebViewManager;
using Meldator.HelperClasses;


namespace Meldator
{
    public partial class CElementPropertiesForm : Form
    {
        // 'real' element attributes. These speak the same language as the renderer, so we don't
        // need any mappings for them, and they are valid as keys in the document store.
        private const string ISERIES_ROW = "server row";
        private const string ISERIES_COL = "server column";
        private const string ELEMENT_ID = "Element ID";
        private const string ELEMENT_TYPE = "Element Type";

        private const string VISIBLE_ROW = "Visible Row";
        private const string VISIBLE_COLUMN = "Visible Column";
        private const string SIZE = "size";
        private const string VALUE = "value";
        private const string TEXT = "text";
        private const string CLASS_NAME = "class";
        private const string ALT_ROW = "Alternating Rows";
        private const string SUBFILE = "Subfile";

        /// <summary>
        /// TABLE_START_ROW and WINDOW_START_ROW hold the same string, as do the two start-column
        /// constants, so a key alone cannot tell a table setting from a window setting.
        /// </summary>
        private const string TABLE_START_ROW = "Start Row";
        private const string TABLE_START_COLUMN = "Start Column";
        private const string TABLE_HEIGHT = "Table Height";
        private const string TABLE_HEADER_HEIGHT = "Header Height";
        private const string TABLE_COLUMN_WIDTHS = "Column Widths";
        private const string TABLE_SETTINGS = "Table Settings";

        private const string WINDOW_START_ROW = "Start Row";
        private const string WINDOW_START_COLUMN = "Start Column";
        private const string WINDOW_HEIGHT = "Height";
        private const string WINDOW_WIDTH = "Width";
        private const string WINDOW_SETTINGS = "Window Settings";


        /// <summary>
        /// Key under which the form's settings are stored; SaveFormSetting runs on every close and
        /// RestoreFormSetting runs in the constructor.
        /// </summary>
        private const string FORM_REGISTRY = "HKEY_CURRENT_USER\\Software\\ExampleVendor\\Presto\\elementpropertiesform";
        private const string CSS_REFERENCE_URL = "http://www.w3schools.com/CSS/CSS_reference.asp";

        private CMainForm m_Parent;
        private PropertySpecCollection m_PropertySpecCollection;
        private CPageID m_Page;
        private char[] m_Comma;
        /// <summary>
        /// Keys enumerate in sorted order by the default string comparer; the store is emptied only
        /// when InitializeContent sees a page change or a reload request.
        /// </summary>
        private SortedDictionary<string, object> m_JSONDocStore; // handles all properties
        private PageElement m_CurrentElement; // the current selected page element
        private List<PageElement> m_SelectedPageElements;
        /// <summary>
        /// Non-generic stacks, so the last change pushed is the first undone; both are cleared
        /// together whenever the page changes, and the undo and redo buttons are disabled at the
        /// same moment.
        /// </summary>
        private System.Collections.Stack m_UndoStack;
        private System.Collections.Stack m_RedoStack;
        private bool m_bPendingChanges;
        private bool m_bPendingPageChanges;
        private bool m_Reload;
        private bool m_bDoNotUpdateListOfTransformations;
        /// <summary>
        /// When set, the next page change skips the server reload of transformations and clears the
        /// flag, so it suppresses exactly one reload.
        /// </summary>
        private bool m_FieldReset;

        public event SaveTransformationsEventHanlder TransformationsSaved;
        public event SelectedElementChangedHandler SelectedElementChanged;

        private Dictionary<string, ToolStripMenuItem> m_DataSourceMenuCollection;
        private Dictionary<string, ToolStripMenuItem> m_GridMenuCollection;
        private Hashtable m_CategoryMap;
        private string m_sNewElementVisibleRow;
        private string m_sNewElementVisibleColumn;
        /// <summary>
        /// Static back-reference assigned in the constructor; the most recently constructed form
        /// wins, and it is null until one has been built.
        /// </summary>
        private static CElementPropertiesForm m_This;
        public bool m_SavedChanges;

        private CPalette m_Palette;

        private bool m_bProgrammaticSelection = false;
        private bool m_bApplyingTransfromations = false;

        private CPanelConfig m_CurrentPageConfig;
        private CPanelConfig m_OriginalPageConfig;
        private CPanelTableSettings m_CustomTableSettings;
        public WindowProperties m_WindowProperties;
        private bool m_bControl;
        private CPanelWindowSettings m_CustomWindowSettings;
        private string m_sSelectedTransformation;
        private bool m_bInsertAssociateElement = false;

        private bool m_bWindowSettingsChanged;
        private bool m_bTableSettingsChanged;

        private PropertyGridKeyDownPropagator m_PropertyGridKeyDownPropagator;

        public EnableUndoIcon EnableUndoToolStripButton;
        public EnableRedoIcon EnableRedoToolStripButton;
        public EnabledPreview EnablePreviewEvent;
        /// <summary>
        /// Initial and maximum count are both 1, so at most one caller can hold it at a time.
        /// </summary>
        private SemaphoreSlim m_SelectElementsSemaphore = new SemaphoreSlim(1, 1);
        private bool m_bLabelColumnWidthLoaded;

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStripInsertNewElement;
        private ContextMenuStrip contextMenuStripElementActions;
        private ToolStripMenuItem toolStripMenuItemTransformTo;
        private ContextMenuStrip contextMenuStripTransformTo;
        private ToolStripMenuItem toolStripMenuItemTabs;
        private ContextMenuStrip contextMenuStripTabs;
        private ToolStripMenuItem toolStripMenuItemSelectOptions;
        private ToolStripMenuItem toolStripMenuItemStaticOptions;
        private ToolStripMenuItem toolStripMenuItemDynamicOptions;
        private ToolStripMenuItem expandAllMenuItem;
        private ToolStripMenuItem collapseAllMenuItem;
        private ToolStripMenuItem toolStripMenuItemDataSource;
        private ToolStripMenuItem toolStripMenuItemGCellMenu;
        private ToolStripMenuItem toolStripMenuItemGRowMenu;
        private ToolStripMenuItem toolStripMenuItemAddCell;
        private ToolStripMenuItem toolStripMenuItemAddCell2;
        private ToolStripMenuItem toolStripMenuItemRemoveCell;
        private ToolStripMenuItem toolStripMenuItemConcat;
        private ToolStripMenuItem toolStripMenuItemSplitCell;
        private ToolStripMenuItem toolStripMenuItemEvents;
        private ToolStripMenuItem toolStripMenuItemTable;
        private ToolStripMenuItem toolStripMenuItemOnBlur;
        private ToolStripMenuItem toolStripMenuItemOnChange;
        private ToolStripMenuItem toolStripMenuItemOnClick;
        private ToolStripMenuItem toolStripMenuItemOnDblClick;
        private ToolStripMenuItem toolStripMenuItemOnError;
        private ToolStripMenuItem toolStripMenuItemOnFocus;
        private ToolStripMenuItem toolStripMenuItemOnKeyDown;
        private ToolStripMenuItem toolStripMenuItemOnKeyPress;
        private ToolStripMenuItem toolStripMenuItemOnKeyUp;
        private ToolStripMenuItem toolStripMenuItemOnMouseDown;
        private ToolStripMenuItem toolStripMenuItemOnMouseMove;
        private ToolStripMenuItem toolStripMenuItemOnMouseOut;
        private ToolStripMenuItem toolStripMenuItemOnMouseOver;
        private ToolStripMenuItem toolStripMenuItemOnMouseUp;
        private ToolStripMenuItem toolStripMenuItemOnSelect;
        private ToolStripMenuItem toolStripMenuItemCloseTableEditor;
        private ToolStripMenuItem toolStripMenuItemApplyTableChanges;
        private ToolStripMenuItem toolStripMenuItemCloseWindowEditor;
        private ToolStripMenuItem toolStripMenuItemApplyWindowChanges;
        private ToolStripMenuItem toolStripMenuItemDeleteTable;
        private ToolStripMenuItem toolStripMenuItemRestoreTableDefaults;
        private ToolStripMenuItem toolStripMenuItemDeleteWindow;
        private ToolStripMenuItem toolStripMenuItemRestoreWindowDefaults;
        private ToolStripMenuItem toolStripMenuItemAddHeader;
        private ToolStripMenuItem toolStripMenuItemRemoveHeader;
        private ToolStripMenuItem toolStripMenuItemAddColumn;
        private ToolStripMenuItem toolStripMenuItemRemoveColumn;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemDataSourceItems;
        private ToolStripMenuItem toolStripMenuItemDataSourceStaticValues;
        private ToolStripMenuItem toolStripMenuItemDataSourceSQLQuery;
        private ContextMenuStrip transformationsListMenuStrip;
        private ToolStripMenuItem toolStripMenuItemExpandAll;
        private ToolStripMenuItem toolStripMenuItemCollapseAll;
        private ToolStripMenuItem toolStripMenuItemExport;
        private ToolStripMenuItem toolStripMenuItemImport;
        private ContextMenuStrip contextMenuStripEvents;
        private ContextMenuStrip contextMenuStripTable;
        private ContextMenuStrip contextMenuStripWindow;
        private ContextMenuStrip contextMenuStripGCellMenu;
        private ContextMenuStrip contextMenuStripGRowMenu;
        private ToolStripTextBox insertToolStripMenuItemTableText;
        private ToolStripTextBox insertToolStripMenuItemWindowText;
        private ToolStripMenuItem toolStripMenuItemRemoveRow;
        private ContextMenuStrip contextMenuStripGridMisc;
        private ToolStripMenuItem toolStripMenuItemAddGrid;
        private ToolStripMenuItem toolStripMenuItemAddTable;
        private ToolStripMenuItem toolStripMenuItemAddWindow;
        private ToolStripMenuItem toolStripMenuItemModifyTable;
        private ToolStripMenuItem toolStripMenuItemModifyWindow;
        private ToolStripMenuItem toolStripMenuItemRemoveRow1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItemRemoveGrid;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItemCopy;
        private ToolStripMenuItem toolStripMenuItemPaste;
        private ContextMenuStrip contextMenuStripGlobal;
        private ToolStripMenuItem createGlobalTransformationToolStripMenuItem;
        private ToolStripSeparator toolStripSeparatorGlobal;
        private TabControl tabControl1;
        private TabPage tabPageElementProperties;
        private Panel panelElementProperties;
        private Label labelType;
        private Button buttonCancel;
        private Button buttonSave;
        private ComboBox comboBox_ElementType;
        private PropertyGridEx propertyGrid_ElementProperties;
        private TabPage tabPagePageProperties;
        private Panel panelPageProperties;
        private Button buttonRemoveCustomizations;
        private CheckBox checkBoxEnablePageCustomizations;
        public Button buttonPageSave;
        private Button buttonPageCancel;
        private PropertyGrid propertyGridPageOptions;
        private ToolStripSeparator toolStripSeparator5;
        public ToolStripMenuItem createGlobalTransformationToolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItemOneTransform;
        private ContextMenuStrip contextMenuStripArrange;
        private ToolStripMenuItem alignLeftToolStripMenuItem;
        private ToolStripMenuItem alignRightToolStripMenuItem;
        private ToolStripMenuItem alignTopToolStripMenuItem;
        private ToolStripMenuItem alignBottomToolStripMenuItem;
        private ToolStripMenuItem distributeHorizontallyToolStripMenuItem;
        private ToolStripMenuItem distributeVerticallyToolStripMenuItem;
        private ToolStripMenuItem bringToFrontToolStripMenuItem;
        private ToolStripMenuItem sendToBackToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem transformToToolStripMenuItem;
        private ToolStripMenuItem insertToolStripMenuItem;
        private ContextMenuStrip contextMenuStripFunctionKeys;
        private ToolStripMenuItem addFunctionKeyToolStripMenuItem;

        /// <summary>
        /// A true value forces InitializeContent to clear the store and reload even when the page
        /// ID has not changed; InitializeContent resets it to false once used.
        /// </summary>
        public bool ReloadTransformation
        {
            get { return m_Reload; }
            set { m_Reload = value; }
        }

        public bool ProgrammaticSelection
        {
            get { return m_bProgrammaticSelection; }
            set { m_bProgrammaticSelection = value; }
        }

        public bool PendingChanges => m_bPendingChanges;

        /// <summary>
        /// Reads the item count of the shared transformations list view, not the local document
        /// store, so it reflects whatever that list currently shows.
        /// </summary>
        public bool TransformationsExist => TransformationsList.Items.Count > 0;

        public static CElementPropertiesForm ElementPropertiesForm
        {
            get
            {
                return m_This;
            }
        }

        /// <summary>
        /// The width is read from and written to the element property grid's splitter, so setting
        /// it moves the splitter immediately rather than storing a value.
        /// </summary>
        public int LabelColumnWidth
        {
            get
            {
                return propertyGrid_ElementProperties.GetInternalLabelWidth();
            }
            set
            {
                propertyGrid_ElementProperties.MoveSplitterTo(value);
            }
        }

        /// <summary>
        /// Resolved on each access through the FormProvider singleton, so this form always talks to
        /// the currently provided transformations list.
        /// </summary>
        private CTransformationsList TransformationsListForm => FormProvider.Instance.TransformationsList;

        private CollapsableListView TransformationsList => TransformationsListForm.ListViewTransformations;

        public CElementPropertiesForm(CMainForm ParentForm)
        {
            // InitializeComponent must run first because every control field used below, such as
            // comboBox_ElementType and the menu strips, is created there.
            InitializeComponent();
            CUtilityApi.CenterForm(this, ParentForm);

            m_Parent = ParentForm;
            // Publishes this instance before the event subscriptions below, so static callers of
            // ElementPropertiesForm can reach it while the rest of the setup runs.
            m_This = this;
            m_JSONDocStore = new SortedDictionary<string, object>();
            m_CategoryMap = new Hashtable();

            m_Page = null;
            m_CurrentElement = null;
            m_Comma = new char[] { ',' };
            m_UndoStack = new System.Collections.Stack();
            m_RedoStack = new System.Collections.Stack();
            m_bPendingChanges = false;
            m_bPendingPageChanges = false;
            ReloadTransformation = false;
            m_FieldReset = false;
            m_SavedChanges = false;
            m_bControl = false;
            m_SelectedPageElements = new List<PageElement>();

            // Element type specs are loaded from "elementTypes.xml", and this form's
            // GetAttributeValue and OnElementPropertyUpdate are passed in as delegates.
            m_PropertySpecCollection = new PropertySpecCollection("elementTypes.xml", this.GetAttributeValue, this.OnElementPropertyUpdate);

            // Each combo entry shows the display type as text and carries the underlying type in
            // Tag. For a mapping of "Text Box" to "input", for example, the user sees "Text Box"
            // and Tag holds "input".
            foreach (KeyValuePair<string, string> typeMapping in m_PropertySpecCollection.GetDisplayTypeMappings())
            {
                CComboBoxItem oItem = new CComboBoxItem(typeMapping.Key); //the key is the display type
                oItem.Tag = typeMapping.Value; //the value is the type           
                this.comboBox_ElementType.Items.Add(oItem);
            }

            // Sorting runs after all mappings are added, so the order in the combo does not depend
            // on the order the mappings come back in.
            SortComboItems(this.comboBox_ElementType.Items);

            // Subscribes to the main form's browser session, right-click and focus events; the
            // form is hidden instead of disposed on user close, so these subscriptions stay live
            // for the whole session.
            CMainForm.Main.EndBrowserSession += new CMainForm.EndSessionHandler(this.EndBrowserSession);
            CMainForm.Main.ReloadBrowserSession += new CMainForm.ReloadSessionHandler(this.ReloadBrowserSession);
            CMainForm.Main.BrowserRightClick += new CMainForm.BrowserRightClickHandler(this.BrowserRightClick);
            CMainForm.Main.ElementsFocus += new CMainForm.ElementsFocusHandler(this.ElementsFocus);
            CMainForm.Main.UpdateFocusedElementList += new CMainForm.UpdateFocusedElementListHandler(this.UpdateFocusedElementList);
            // Both the dynamic and the static option editors report finished option lists through
            // the same OnElementPropertyUpdate handler used by the property grid.
            CDynamicOptionsEditorForm.DynamicOptionsEditor.DynamicSelectOptionsSet += new CDynamicOptionsEditorForm.SelectOptionsSetHandler(this.OnElementPropertyUpdate);
            CStaticOptionsEditorForm.StaticOptionsEditor.StaticSelectOptionsSet += new CStaticOptionsEditorForm.SelectOptionsSetHandler(this.OnElementPropertyUpdate);

            // The data-source and grid menu dictionaries are built here, before any Populate call
            // iterates over them.
            SetupMenuDataSourceCollection();
            SetupGridMenuCollection();
            RestoreFormSetting();

            // A default palette lets the menu builders run before LoadPalette supplies the real
            // one.
            m_Palette = new CPalette();

            // Web messages tagged "Insert" coming from the embedded browser are routed to
            // OnBrowserInsert.
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Add("Insert", OnBrowserInsert);

            m_bProgrammaticSelection = false;
            m_bApplyingTransfromations = false;

            m_sSelectedTransformation = String.Empty;

            m_bDoNotUpdateListOfTransformations = false;

            m_bWindowSettingsChanged = false;
            m_bTableSettingsChanged = false;

            // Wraps the page options grid (not the element grid) so its key presses are passed on.
            m_PropertyGridKeyDownPropagator = new PropertyGridKeyDownPropagator(propertyGridPageOptions);
        }

        private void CElementPropertiesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are saved for every close reason, including ones that go on to close the
            // form.
            SaveFormSetting();

            // A user close is cancelled and turned into a hide, so the instance, its stores and
            // its event subscriptions survive and the form can be shown again; other close reasons
            // close the form normally.
            if(e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        public async Task InitializeContent()
        {
            // Detaching the grid and clearing the current element first stops the grid from
            // showing an element of the previous page while the async page lookup runs.
            propertyGrid_ElementProperties.SelectedObject = null;
            m_CurrentElement = null;

            m_PropertySpecCollection.Reset();

            var oCurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            // A null current page yields a null PageID, which matches a null cached m_Page, so
            // with no page loaded yet nothing is cleared unless ReloadTransformation is set.
            if (oCurrentPage?.PageID != this.m_Page || this.ReloadTransformation)
            {
                // clear the data store
                m_JSONDocStore.Clear();
                // Undo and redo history belong to one page, so they are dropped together with the
                // store and both toolbar buttons are disabled.
                m_UndoStack.Clear();
                m_RedoStack.Clear();

                EnableUndoToolStripButton?.Invoke(false);
                EnableRedoToolStripButton?.Invoke(false);
                
                ShowPreviewing(false);
                ReloadTransformation = false;

                // Set button to disabled.
                TransformationsListForm.ButtonReset.Enabled = false;

                // The new page ID is cached before the loads below, so a later call for the same
                // page skips this block.
                m_Page = oCurrentPage?.PageID;

                if (!m_FieldReset)
                {
                    // The server load runs before LoadTransformationList, which fills the list
                    // from what was just loaded.
                    await LoadTransformationsFromServer();

                    await LoadTransformationList();
                }
                else
                {
                    m_FieldReset = false;
                }
            }

            // The page properties grid is reloaded on every call, whether or not the page changed.
            await LoadPagePropertiesGrid();
        }

        public async Task OnSetOnVisualEditor()
        {
            // Moves focus to the Save button before the switch to the visual editor.
            this.buttonSave.Select();
            await ToggleResetAllButton();
            await CMainForm.Main.SwitchToVisualEditor();

            // The arrange items are copied into the parent's dropdown only while it is empty, so
            // repeated calls do not append duplicate entries.
            if (!m_Parent.DropDownButtonArrange.HasDropDownItems)
            {
                ToolStripItemsCopier copier = new ToolStripItemsCopier();
                copier.Copy(this.contextMenuStripArrange.Items, m_Parent.DropDownButtonArrange.DropDownItems);
            }
        }

        public async Task DiscardPendingChanges()
        {
            // Called when current design is cancelled
            // Clear data store and reload transformations from server
            m_bPendingChanges = false;
            m_bPendingPageChanges = false;

            InitializeControl();
            await InitializeContent();
            await EndEditorMode();
        }

        private void SetPanelConfigDefaults()
        {
            // Assumes m_CurrentPageConfig has already been assigned, since the constructor leaves
            // it null.
            m_CurrentPageConfig.SetDefaultsFromConfig(PanelConfigManager.DefaultConfig);
        }

        /// <summary>
        /// Swapping the palette and then rebuilding the menus keeps every menu image and template
        /// in step with the new palette. Only the insert menu is awaited, because it asks the
        /// browser for the display mode.
        /// </summary>
        public async Task LoadPalette(CPalette Palette)
        {
            m_Palette = Palette;

            await PopulateInsertNewContextMenu();
            PopulateTransformToContextMenu();
            PopulateTableContextMenu();
            PopulateWindowContextMenu();
        }

        private void PopulateEvents()
        {
            int nTabIndex;
            // Add returns the new item's index, which is used to set the image from the palette's
            // "event" entry.
            nTabIndex = this.contextMenuStripElementActions.Items.Add(toolStripMenuItemEvents);
            this.contextMenuStripElementActions.Items[nTabIndex].Image = m_Palette.Images["event"];
        }

        private void PopulateDataSources()
        {
            foreach(KeyValuePair<string, ToolStripMenuItem> oPair in m_DataSourceMenuCollection)
            {
                // Every data-source item is added hidden.
                oPair.Value.Visible = false;
                this.contextMenuStripElementActions.Items.Add(oPair.Value);
            }
        }

        private void PopulateGridMenu()
        {
            // Each grid menu entry contributes a read-only, borderless text box that mirrors its
            // caption as a heading, followed by flat copies of its sub-items. The original items
            // keep links to these copies through their Tag.
            foreach (KeyValuePair<string, ToolStripMenuItem> oPair in m_GridMenuCollection)
            {
                ToolStripMenuItem oTabItem = oPair.Value;
                ToolStripTextBox oTextItem = new ToolStripTextBox();
                oTextItem.BackColor = System.Drawing.SystemColors.ControlLightLight;
                oTextItem.BorderStyle = BorderStyle.None;
                oTextItem.Font = oTabItem.Font;
                oTextItem.Text = oTabItem.Text;
                oTextItem.ReadOnly = true;
                oTextItem.Visible = false;
                oTabItem.Tag = oTextItem;
                this.contextMenuStripInsertNewElement.Items.Add(oTextItem);

                for (int i = 0; i < oTabItem.DropDownItems.Count; i++)
                {
                    ToolStripMenuItem subItem = new ToolStripMenuItem();
                    subItem.Font = oTabItem.DropDownItems[i].Font;
                    subItem.Size = oTabItem.DropDownItems[i].Size;
                    subItem.Text = oTabItem.DropDownItems[i].Text;
                    subItem.Image = oTabItem.DropDownItems[i].Image;
                    subItem.Visible = false;
                    // Reflection copies the reference to the original item's private Component
                    // "events" list into the new item, so both items share one handler list and
                    // the copy raises the handlers registered on the original.
                    FieldInfo f1 = typeof(Component).GetField("events", BindingFlags.NonPublic | BindingFlags.Instance);
                    object obj = f1.GetValue(oTabItem.DropDownItems[i]);
                    f1.SetValue(subItem, obj);
                    // The original sub-item's Tag points to its flat copy, and the heading text
                    // box is reached through the parent item's Tag in the same way.
                    oTabItem.DropDownItems[i].Tag = subItem;
                    this.contextMenuStripInsertNewElement.Items.Add(subItem);
                }
            }
        }

        private void PopulateAssignToTabMenu()
        {
            int nTabIndex;
            // The tab item is hidden when it is added.
            toolStripMenuItemTabs.Visible = false;
            nTabIndex = this.contextMenuStripElementActions.Items.Add(toolStripMenuItemTabs);
            this.contextMenuStripElementActions.Items[nTabIndex].Image = m_Palette.Images["tab"];
        }

        private void PopulateGlobalTransformMenu()
        {
            // The global items are copied, not moved, into the element actions strip, so
            // contextMenuStripGlobal keeps its own items.
            ToolStripItemsCopier copier = new ToolStripItemsCopier();
            copier.Copy(this.contextMenuStripGlobal.Items, this.contextMenuStripElementActions.Items);
        }

        private async Task LoadGlobalTransformMenu(string sElementId)
        {
            // A null element ID leaves both global entries exactly as they were.
            if (sElementId == null)
            {
                return;
            }

            // The separator and menu item are looked up by the designer items' Name keys; if
            // either is not found in the actions strip, the method returns and nothing changes.
            int nSeparatorIdx = this.contextMenuStripElementActions.Items.IndexOfKey(this.toolStripSeparatorGlobal.Name);
            int nMenuItemIdx = this.contextMenuStripElementActions.Items.IndexOfKey(this.createGlobalTransformationToolStripMenuItem.Name);

            if (nSeparatorIdx < 0 || nMenuItemIdx < 0)
            {
                return;
            }

            int nElementsSelected = 0;
            // The script counts elements carrying the "vpui-selected" class on the page. If the
            // result does not parse as an integer, the count stays 0 and the global entries are
            // hidden.
            var strResult = await CPrestoWebBrowser.Browser.ExecuteScriptAsync("jQuery('.vpui-selected').length");
            Int32.TryParse(strResult, out nElementsSelected);

            var oSeparator = this.contextMenuStripElementActions.Items[nSeparatorIdx];
            var oMenuItem = this.contextMenuStripElementActions.Items[nMenuItemIdx];

            // Only a single selection shows the global option. For example, a result of "1" shows
            // both items and records the ID, while "0" or "2" hides them.
            if (nElementsSelected == 1)
            {
                oSeparator.Visible = true;
                oMenuItem.Visible = true;

                // The element ID is stored in the Tag of the designer field
                // createGlobalTransformationToolStripMenuItem.
                this.createGlobalTransformationToolStripMenuItem.Tag = sElementId;
            }
            else
            {
                oSeparator.Visible = false;
                oMenuItem.Visible = false;
            }
        }

        private void PopulateTableContextMenu()
        {
          
            // Clearing first keeps repeated LoadPalette calls from stacking items. The order is
            // fixed: apply and close, a separator, then the header and column actions.
            contextMenuStripTable.Items.Clear();
            contextMenuStripTable.Items.Add(toolStripMenuItemApplyTableChanges);
            contextMenuStripTable.Items.Add(toolStripMenuItemCloseTableEditor);
            contextMenuStripTable.Items.Add(toolStripSeparator1);
            contextMenuStripTable.Items.Add(toolStripMenuItemAddHeader);
            contextMenuStripTable.Items.Add(toolStripMenuItemRemoveHeader);
            contextMenuStripTable.Items.Add(toolStripMenuItemAddColumn);
            contextMenuStripTable.Items.Add(toolStripMenuItemRemoveColumn);
        }

        private void PopulateWindowContextMenu()
        {
            // The window menu holds only apply and close, in that order.
            contextMenuStripWindow.Items.Clear();
            contextMenuStripWindow.Items.Add(toolStripMenuItemApplyWindowChanges);
            contextMenuStripWindow.Items.Add(toolStripMenuItemCloseWindowEditor);
        }

        private async Task PopulateInsertNewContextMenu()
        {
            // Both the strip and the insert submenu are cleared, because every template and
            // category entry below is re-created on each rebuild.
            contextMenuStripInsertNewElement.Items.Clear();
            insertToolStripMenuItem.DropDownItems.Clear();

            string strDisplayMode = await CMainForm.Main.GetDisplayMode();

            // In responsive mode the grid headings and copied grid items come first, ahead of the
            // table and window sections.
            if (strDisplayMode == "responsive")
            {
                PopulateGridMenu();
            }

            // Each section is a read-only heading text box, then modify, delete and
            // restore-defaults actions, then a separator.
            contextMenuStripInsertNewElement.Items.Add(insertToolStripMenuItemTableText);
            contextMenuStripInsertNewElement.Items.Add(toolStripMenuItemModifyTable);
            contextMenuStripInsertNewElement.Items.Add(toolStripMenuItemDeleteTable);
            contextMenuStripInsertNewElement.Items.Add(toolStripMenuItemRestoreTableDefaults);
            contextMenuStripInsertNewElement.Items.Add(toolStripSeparator2);

            contextMenuStripInsertNewElement.Items.Add(insertToolStripMenuItemWindowText);
            contextMenuStripInsertNewElement.Items.Add(toolStripMenuItemModifyWindow);
            contextMenuStripInsertNewElement.Items.Add(toolStripMenuItemDeleteWindow);
            contextMenuStripInsertNewElement.Items.Add(toolStripMenuItemRestoreWindowDefaults);
            contextMenuStripInsertNewElement.Items.Add(toolStripSeparator3);

            insertToolStripMenuItem.DropDownItems.Add(toolStripMenuItemAddTable);
            toolStripMenuItemAddTable.Font = contextMenuStripInsertNewElement.Font;
            insertToolStripMenuItem.DropDownItems.Add(toolStripMenuItemAddWindow);
            toolStripMenuItemAddWindow.Font = contextMenuStripInsertNewElement.Font;
            // In responsive mode the page script is first sent the "CanAddGrid" document event,
            // and then the Add Grid entry joins the submenu after Add Table and Add Window.
            if (strDisplayMode == "responsive")
            {
                await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerDocumentEvent", "CanAddGrid");
                insertToolStripMenuItem.DropDownItems.Add(toolStripMenuItemAddGrid);
                toolStripMenuItemAddGrid.Font = contextMenuStripInsertNewElement.Font;
            }

            foreach (KeyValuePair<string, CPaletteCategory> oCategoryPair in m_Palette.Categories)
            {
                CPaletteCategory oCategory = oCategoryPair.Value;
                ToolStripMenuItem oToolStripMenuItem;

                // Templates in the "insert" category become direct submenu entries with a
                // two-space indent. Their Tag holds the template ID and clicks go to
                // contextMenuStripInsertNewElement_Click; IDs missing from the palette's templates
                // are skipped.
                if (oCategory.Id == "insert")
                {
                    for (int i = 0; i < oCategory.TemplateIds.Count; i++)
                    {
                        string sTemplateId = oCategory.TemplateIds[i];
                        if (m_Palette.Templates.ContainsKey(sTemplateId))
                        {
                            CPaletteTemplate oTemplate = m_Palette.Templates[sTemplateId];
                            ToolStripItem oToolStripItem = insertToolStripMenuItem.DropDownItems.Add("  " + oTemplate.Title);
                            oToolStripItem.Font = contextMenuStripInsertNewElement.Font;
                            oToolStripItem.Tag = oTemplate.Id;
                            oToolStripItem.Click += new EventHandler(contextMenuStripInsertNewElement_Click);
                            // An empty ImageId leaves the item without an image.
                            if (oTemplate.ImageId != String.Empty)
                            {
                                oToolStripItem.Image = m_Palette.Images[oTemplate.ImageId];
                            }
                        }
                    }
                }
                else if (oCategory.Visible)
                {
                    // bShow turns false as soon as one template ID of the category exists in the
                    // palette, and only then is the category submenu built. A visible category
                    // whose IDs are all missing adds nothing.
                    bool bShow = true;
                    foreach (string sTemplateId in oCategory.TemplateIds)
                    {
                        if (m_Palette.Templates.ContainsKey(sTemplateId))
                        {
                            bShow = false;
                            break;
                        }
                    }

                    if (!bShow)
                    {
                        // The category entry is titled with a two-space indent and a trailing
                        // "...", uses the "folder" image, and keeps the category key in Tag. Its
                        // child entries hold template IDs and are not indented. For IDs [a, b]
                        // where only b exists, the submenu gets the single child b.
                        ToolStripItem oToolStripItem = insertToolStripMenuItem.DropDownItems.Add("  " + oCategory.Title + "...");
                        oToolStripItem.Font = contextMenuStripInsertNewElement.Font;
                        oToolStripItem.Tag = oCategoryPair.Key;
                        oToolStripItem.Image = m_Palette.Images["folder"];
                        oToolStripMenuItem = oToolStripItem as ToolStripMenuItem;
                        for (int i = 0; i < oCategory.TemplateIds.Count; i++)
                        {
                            string sTemplateId = oCategory.TemplateIds[i];
                            if (m_Palette.Templates.ContainsKey(sTemplateId))
                            {
                                CPaletteTemplate oTemplate = m_Palette.Templates[sTemplateId];
                                ToolStripItem oMenuItem = oToolStripMenuItem.DropDownItems.Add(oTemplate.Title);
                                oMenuItem.Tag = oTemplate.Id;
                                oMenuItem.Click += new EventHandler(contextMenuStripInsertNewElement_Click);
                                if (oTemplate.ImageId != String.Empty)
                                {
                                    oMenuItem.Image = m_Palette.Images[oTemplate.ImageId];
                                }
                            }
                        }
                    }
                }
            }

            // The insert submenu is added near the end, after the grid, table and window sections.
            int n = this.contextMenuStripInsertNewElement.Items.Add(insertToolStripMenuItem);
            this.contextMenuStripInsertNewElement.Items[n].Image = m_Palette.Images["folder"];

            // The arrange items are copied last, so they always follow the insert submenu.
            ToolStripItemsCopier copier = new ToolStripItemsCopier();
            copier.Copy(this.contextMenuStripArrange.Items, this.contextMenuStripInsertNewElement.Items); 
        }
    }
}
