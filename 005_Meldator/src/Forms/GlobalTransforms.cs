/*
 * Edits the ordered list of global find-and-replace transformations held in one remote JSON file,
 * then writes the list back with backups. LoadFromServer downloads the file and OpenComplete
 * parses it into m_AllTransformations. Each list row keeps in its Tag the index of its entry in
 * that full list, and the filter box decides which entries get a row. Selecting a row runs
 * ShowTransformation, which fills the controls; edits restart a short timer, and its tick rebuilds
 * an object from the controls (GetTransformationFromTheForm) and writes it back through
 * UpdateTransformation. Property grid edits go into the m_Properties JSON through GetGridProperty
 * and UpdateGridProperty. Saving serialises the whole list, and FlagChanges mirrors HasChanges to
 * the main form's tab.
 */
using Meldator.HelperClasses;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebViewManager;

namespace Meldator.Forms
{
    public partial class GlobalTransforms : Form
    {
        // Form Control
        private WaitWindow m_WaitForm = null;
        /// <summary>
        /// Created in GlobalTransforms_Load with GetGridProperty and UpdateGridProperty as its read
        /// and write handlers. It supplies both the element type list and the property bags shown
        /// in the grid, so RefreshPropertyGrid needs Load to have run first.
        /// </summary>
        private PropertySpecCollection m_PropertySpecCollection = null;
        /// <summary>
        /// Row of the transformation now being edited. Its Tag is the index in
        /// m_AllTransformations, not the row position. It is null when nothing is edited or when
        /// the filter hid the entry during a rebuild.
        /// </summary>
        private ListViewItem m_CurrentTransformationItem = null;        // current filtered entry
        /// <summary>
        /// One-shot debounce timer. TriggerChangeCheck restarts it on each edit, and its tick
        /// stores the form into the list once no edit has come for the interval.
        /// </summary>
        private Timer m_ChangeTimer = null;
        /// <summary>
        /// Holds a transformation that CreateNewTransformation made before the download finished.
        /// It is kept back because OpenComplete clears the list first. OpenComplete adds it
        /// afterwards and resets this field to null only when that add succeeds.
        /// </summary>
        private CGlobalTransformation m_TransformationAddOnLoad = null; // transformation to add after load
        /// <summary>
        /// False while a download is pending and while the list is being rebuilt or imported. The
        /// selection, check, range and replace handlers return at once while it is false, so rows
        /// cleared, added or selected by code don't store or flag edits.
        /// </summary>
        private bool m_bTransformationsLoaded = false;
        /// <summary>
        /// True while ShowTransformation writes into the controls, so FieldChanged ignores the
        /// change events that this writing raises.
        /// </summary>
        private bool m_bPopulatingTransformation = false;

        // Data
        private List<CGlobalTransformation> m_AllTransformations = null;
        /// <summary>
        /// Maps a name to its visible row. The constructor makes it case-insensitive, so "Header"
        /// and "header" share one key. BuildTransformationsList clears it, so it only covers rows
        /// that pass the filter; IsTransformationNameTaken covers hidden entries.
        /// </summary>
        private Dictionary<string, ListViewItem> m_ListViewTransformationNames = null;
        /// <summary>
        /// The object that was last shown or stored for the current row. StoreCurrentChanges
        /// compares the freshly built form object with it before it writes.
        /// </summary>
        private CGlobalTransformation m_CurrentTransformation = null;   // current transformation
        /// <summary>
        /// Transformation data edited through the property grid. The "to_object" key holds the
        /// target element type. PopulateTransform replaces this object for each transformation it
        /// shows.
        /// </summary>
        private CJSONString m_Properties = new CJSONString();

        // Constants
        private const string FIND_CONTAINS = "contains";
        private const string FIND_BEGINS = "begins";
        private const string FIND_ENDS = "ends";
        /// <summary>
        /// Written by GetTransformationFromTheForm for the exact-match radio button. PopulateFind
        /// also shows any MatchType it doesn't recognise as exact, so such a value becomes this one
        /// on the next store.
        /// </summary>
        private const string FIND_MATCHES = "matches";
        private const string FIND_REGEX = "regex";
        /// <summary>
        /// RESTRICT_SCREEN goes with "Find First On Screen" and RESTRICT_ELEMENT with "Find All On
        /// Screen". PopulateRestrict shows unknown values as first on screen.
        /// </summary>
        private const string RESTRICT_SCREEN = "screen";
        private const string RESTRICT_ELEMENT = "element";
        private const string APPLY_CURRENT = "current";
        /// <summary>
        /// ApplyTo values for the previous and next element. The found element is stored as an
        /// empty ApplyTo string, not as a constant.
        /// </summary>
        private const string APPLY_NEXT = "next";
        private const string APPLY_PREVIOUS = "previous";
        /// <summary>
        /// Display text of the combo entry that Load inserts at index 0. SelectElementType skips
        /// it, and choosing it sets "to_object" to null.
        /// </summary>
        private const string UNCHANGED_LABEL = "Unchanged";
        /// <summary>
        /// Serves both as the form caption and as the key passed to SetTabChangedStatus.
        /// </summary>
        private const string TABNAME = "GlobalTransforms";

        /// <summary>
        /// The one remote path used both to download and to save.
        /// </summary>
        private const string GLOBAL_TRANSFORMATION_FILE_PATH = "global_transformations/global.json";
        private const int CHANGE_FIELD_CHECK_TIMEOUT = 100;
        /// <summary>
        /// Number of backups passed to SaveRemoteFileWithBackups on each save.
        /// </summary>
        private const int BACKUP_FILE_COUNT = 5;

        private string m_sGlobalTransformationsPath = GLOBAL_TRANSFORMATION_FILE_PATH; // The singleton path - always to this file name only!
        private int m_nBackupCount = BACKUP_FILE_COUNT; // The number of backup files to keep
        /// <summary>
        /// Read once, when the constructor sets the timer interval; a later change to this field
        /// does not reach the timer.
        /// </summary>
        private int m_nChangeCheckTime = CHANGE_FIELD_CHECK_TIMEOUT;

        /// <summary>
        /// Kept in step with the main form's tab marker by FlagChanges. PromptSavePendingChange and
        /// FormClosing read it, and buttonCancel_Click clears it directly.
        /// </summary>
        public bool HasChanges { get; set; }

        public GlobalTransforms()
        {
            InitializeComponent();

            this.HasChanges = false;
            m_AllTransformations = new List<CGlobalTransformation>();
            // OrdinalIgnoreCase matches the case-insensitive test in IsTransformationNameTaken, so
            // both duplicate checks agree on what counts as the same name.
            m_ListViewTransformationNames = new Dictionary<string, ListViewItem>(StringComparer.OrdinalIgnoreCase);
            m_CurrentTransformationItem = null;
            m_CurrentTransformation = null;

            m_ChangeTimer = new Timer();
            m_ChangeTimer.Interval = m_nChangeCheckTime;
            m_ChangeTimer.Tick += ChangeCheckTickHandler;

            // Now handle Dynamic Options Dialog Box event by listening for events 
            CDynamicOptionsEditorForm.DynamicOptionsEditor.DynamicSelectOptionsSet += UpdateGridProperty;
            // The same handler answers both option editors' events, so options set in those
            // dialogs flow into m_Properties. FormClosing removes both subscriptions.
            CStaticOptionsEditorForm.StaticOptionsEditor.StaticSelectOptionsSet += UpdateGridProperty;
        }

        /// <summary>
        /// Builds an enabled transformation, either from an element id (right click) or blank (New
        /// button). It then adds it at once, or holds it until loading finishes. For id "abc" it
        /// runs the script with "#abc", uses the returned starting value as both find text and
        /// name, and sets a case-sensitive exact match.
        /// </summary>
        public async Task CreateNewTransformation(string sElementId, string sElementType, CJSONString TransformationJson)
        {
            SelectElementType(sElementType);

            String sReplacementValue = "";

            if (TransformationJson != null)
            {
                // The replacement text is read first, because the next line sets the "value"
                // attribute to null in the JSON that becomes the transformation data.
                sReplacementValue = TransformationJson.GetAttributeValue("value");
                // These keys, under the "value" object type, are set to null so they don't pass
                // from the source JSON into the new transformation data.
                TransformationJson.AddOrUpdate("value", "value", null);
                TransformationJson.AddOrUpdate("value", "vrow", null);
                TransformationJson.AddOrUpdate("value", "vcol", null);
                TransformationJson.AddOrUpdate("value", "row", null);
                TransformationJson.AddOrUpdate("value", "col", null);
                TransformationJson.AddOrUpdate("value", "id", null);
                TransformationJson.AddOrUpdate("value", "tagName", null);
            }

            CGlobalTransformation Transformation = new CGlobalTransformation();
            Transformation.Enabled = true;
            if(!string.IsNullOrEmpty(sElementId))
            {
                // We have an ID because a right click to create.
                // Set the search to match the text of the element.
                string sScript = "#" + sElementId;
                // A null or non-string script result becomes an empty find text, and the name is
                // then empty too. AddTransformation refuses it if another entry already has an
                // empty name.
                Transformation.FindText = await CPrestoWebBrowser.InvokePrestoScript("VPUI_GetElementStartingValue", new object[] { sScript }) as string ?? "";
                Transformation.Name = Transformation.FindText;
                Transformation.MatchCase = true;
                Transformation.MatchType = FIND_MATCHES;
            }
            else
            {
                Transformation.MatchType = FIND_CONTAINS;
            }

            if (!string.IsNullOrEmpty(sReplacementValue))
            {
                // We have a value for replacment.
                // Set the replacement values to match that replacement.
                Transformation.ReplaceEnabled = true;
                Transformation.ReplaceText = sReplacementValue;
                Transformation.ReplaceAll = true;
            }

            Transformation.RestrictType = RESTRICT_SCREEN;

            if (TransformationJson != null)
            {
                // Round-tripping through ToString and the untyped Json.NET DeserializeObject
                // yields a JSON token object, stored as the first and only entry of
                // Transformations.
                object jTransformationData = JsonConvert.DeserializeObject(TransformationJson.ToString());
                Transformation.Transformations = new List<object>();
                Transformation.Transformations.Add(jTransformationData);
            }

            // An add made now would be wiped by ClearTransformations in OpenComplete, so the
            // transformation is parked for OpenComplete to add.
            if (m_bTransformationsLoaded == false)
            {
                // delay add until transformations are loaded from server
                m_TransformationAddOnLoad = Transformation;
            }
            else
            {
                // AddTransformation returns the index in the full list, or -1 when the name is
                // taken. GetFilteredTransformationListIndex turns it into a row position, and it
                // returns -1 for -1, so nothing is selected then.
                int nIndex = AddTransformation(Transformation);
                int nFilteredIndex = GetFilteredTransformationListIndex(nIndex);
                if (nFilteredIndex >= 0)
                {
                    listViewTransformations.SelectedItems.Clear();
                    listViewTransformations.Items[nFilteredIndex].Selected = true;
                }
            }

            // Marks pending changes even in the deferred case and when the add was refused.
            FlagChanges(true);
        }

        /// <summary>
        /// Writes the form's contents into the current entry. It returns false on a name conflict,
        /// which lets the selection handler and SaveChanges abort. With nothing current it clears
        /// the error state and returns true. An empty but unique name still returns true, but it
        /// locks the list controls through SetUiErrorState(true).
        /// </summary>
        public bool StoreCurrentChanges()
        {
            if (!IsCurrentTransformationSet()) { SetUiErrorState(false); return true; }

            // Store current changes
            int nIndex = (int)m_CurrentTransformationItem.Tag;
            CGlobalTransformation Transformation = GetTransformationFromTheForm();
            // Entries with a negative Tag are skipped. When the two objects compare equal, nothing
            // is written and the result depends only on nIndex.
            if (nIndex >= 0 && Transformation != m_CurrentTransformation)
            {
                nIndex = UpdateTransformation(nIndex, Transformation);

                // UpdateTransformation returns -1 on a conflict; an empty name is also treated as
                // an error here, although the update itself went through.
                if (nIndex >= 0 && !String.IsNullOrEmpty(Transformation.Name))
                {
                    SetUiErrorState(false);
                }
                else
                {
                    SetUiErrorState(true);
                }

                // The current pointers now hold the form-built object even after a conflict, so
                // the next tick compares against what the form last produced.
                SetCurrentTransformation(m_CurrentTransformationItem, Transformation);
            }
            // The index is still the row Tag when the objects compared equal, so that case returns
            // true.
            return (nIndex >= 0);
        }

        /// <summary>
        /// Shows the name error icon and disables navigation, filtering and the list buttons, so
        /// the user must fix the name before moving elsewhere. A false argument clears the icon and
        /// enables them again.
        /// </summary>
        private void SetUiErrorState(bool bIsError)
        {
            if (bIsError)
            {
                this.errorProviderName.SetError(this.textBoxName, "The provided transformation name is empty or already exists.");
                EnableUiControls(false);
            }
            else
            {
                this.errorProviderName.Clear();
                EnableUiControls(true);
            }
        }

        /// <summary>
        /// Selects the combo entry whose Tag equals the lowercased argument, skipping Unchanged.
        /// For example, "SPAN" selects the real "span" entry, not Unchanged, which also has that
        /// tag. A null argument or no match selects index 0, the Unchanged entry. A change in
        /// selection raises comboBox_ElementType_SelectedIndexChanged.
        /// </summary>
        private void SelectElementType(String sElementType)
        {
            foreach (CComboBoxItem entryType in comboBox_ElementType.Items)
            {
                // Tags must be lower case to match, since only the argument is lowercased.
                if (sElementType != null && entryType.Tag as string == sElementType.ToLower() && entryType.Text != UNCHANGED_LABEL)
                {
                    comboBox_ElementType.SelectedItem = entryType;
                    return;
                }
            }

            comboBox_ElementType.SelectedIndex = 0;
        }

        /// <summary>
        /// If no entry carries the Unchanged label, the selection is left as it is.
        /// </summary>
        private void SelectUnchangedElementType()
        {
            foreach (CComboBoxItem entryType in comboBox_ElementType.Items)
            {
                if (entryType.Text == UNCHANGED_LABEL)
                {
                    comboBox_ElementType.SelectedItem = entryType;
                    return;
                }
            }
        }

        private void GlobalTransforms_Shown(object sender, EventArgs e)
        {
            this.listViewTransformations.ShowItemToolTips = true;

            // Fills the rest of the list width with the name column. For the designer's 233-pixel
            // list and 25-pixel check column: 233 − 25 − 4 = 204, the designer's name width.
            int nWidth = this.listViewTransformations.Width - this.listViewTransformations.Columns[0].Width;

            nWidth -= 4;
            this.listViewTransformations.Columns[1].Width = nWidth;

            // Loading starts on Shown rather than Load, so the element type combo is already
            // filled when transformations are shown.
            LoadFromServer();
        }

        /// <summary>
        /// Disables editing, asks for the remote file with OpenComplete as the callback, and then
        /// shows a modal wait window. An existing wait window (the saving one, when called from
        /// SaveComplete) is reused rather than doubled.
        /// </summary>
        private void LoadFromServer()
        {
            m_bTransformationsLoaded = false;
            EnableUi(false);

            // OpenComplete gets the downloaded file, or null. m_bTransformationsLoaded stays false
            // until it runs.
            CUiDownloadHelper.GetRemoteFile(m_sGlobalTransformationsPath, OpenComplete);

            // ShowDialog blocks here until CloseWaitForm closes the window, which OpenComplete
            // does.
            if (m_WaitForm == null)
            {
                m_WaitForm = new WaitWindow("Downloading... Please Wait.");
                m_WaitForm.ShowDialog();
            }
        }

        /// <summary>
        /// Rebuilds the list from the download. A null file or empty content leaves an empty list
        /// with no error. Unparseable content shows a warning and has the main form close this tab.
        /// On success it clears the change flag, adds any parked transformation and enables editing
        /// if a row is selected.
        /// </summary>
        private void OpenComplete(CPrestoIfsFile IfsFile)
        {
            bool bError = false;

            // store json strings
            ClearTransformations();

            // LoadTransformations ends with BuildTransformationsList, which sets the loaded flag
            // back to true; that matters for the selection below.
            if (IfsFile != null && !String.IsNullOrEmpty(IfsFile.Content))
            {
                if (!LoadTransformations(IfsFile.Content))
                {
                    System.Windows.Forms.MessageBox.Show("Error loading global transformations.", "Error Loading Global Transformations", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    bError = true;
                }
            }

            // Once content has been parsed the loaded flag is already true, so selecting row 0
            // runs the selection handler and shows that transformation.
            if (listViewTransformations.Items.Count > 0)
            {
                if (listViewTransformations.SelectedItems.Count == 0)
                {
                    listViewTransformations.Items[0].Selected = true;
                }
            }

            SetUiErrorState(false);

            CloseWaitForm();

            // The wait window is closed before the forced close, so no modal window is left
            // behind.
            if (bError)
            {
                // cannot proceed, force close
                CMainForm.Main.CloseGlobalTransforms();
            }
            else
            {
                m_bTransformationsLoaded = true;

                // FlagChanges(false) is called before the parked transformation is added, and
                // AddTransformation does not flag changes itself.
                FlagChanges(false);

                // The field is left set if the add fails, for example when the downloaded list
                // already holds the same name.
                if (m_TransformationAddOnLoad != null)
                {
                    int nIndex = AddTransformation(m_TransformationAddOnLoad);
                    if (nIndex >= 0)
                    {
                        listViewTransformations.SelectedItems.Clear();
                        // nIndex is the index in the full list; it is converted to a row
                        // position.
                        int nFilteredIndex = GetFilteredTransformationListIndex(nIndex);
                        if (nFilteredIndex >= 0)
                        {
                            listViewTransformations.Items[nFilteredIndex].Selected = true;
                        }
                        m_TransformationAddOnLoad = null;
                    }
                }

                // Editing stays disabled when the list is empty or has no selection.
                if (listViewTransformations.SelectedItems.Count > 0)
                {
                    EnableUi(true);
                }

                textBoxName.Focus();
            }
        }

        /// <summary>
        /// Fills the element type combo from the display-name to tag mappings, keeping only types
        /// the collection reports as available. It sorts them, then puts Unchanged on top.
        /// </summary>
        private void GlobalTransforms_Load(object sender, System.EventArgs e)
        {
            // Set / override custom storage handler for Get/Set routines via code
            m_PropertySpecCollection = new PropertySpecCollection("elementTypes.xml", GetGridProperty, UpdateGridProperty);

            // Build the list of element types
            Dictionary<string, string> mappings = m_PropertySpecCollection.GetDisplayTypeMappings();
            foreach (KeyValuePair<string, string> mapping in mappings)
            {
                CComboBoxItem entryType = new CComboBoxItem(mapping.Key);
                entryType.Tag = mapping.Value;

                string sTag = entryType.Tag.ToString();
                // Types that aren't available never enter the combo, so SelectElementType falls
                // back to Unchanged for them.
                if (m_PropertySpecCollection.IsAvailableType(sTag))
                {
                    comboBox_ElementType.Items.Add(entryType);
                }
            }
            // Sorting happens before the Unchanged entry is inserted, so Unchanged stays first and
            // is not part of the sort.
            SortComboItems(comboBox_ElementType.Items);

            // Add the "unchanged" which is mandatory when at the top of the list. Ref: custom sort
            CComboBoxItem entryUnchanged = new CComboBoxItem(UNCHANGED_LABEL);
            entryUnchanged.Tag = "span";
            // The "span" tag means that choosing Unchanged still gives RefreshPropertyGrid a bag
            // to show, while UpdateElementType gets null.
            comboBox_ElementType.Items.Insert(0, entryUnchanged);
        }

        /// <summary>
        /// Writes the chosen type into m_Properties, or null for Unchanged, refreshes the grid for
        /// the entry's tag and schedules a store. It has no populating guard, so a selection made
        /// by ShowTransformation also restarts the timer.
        /// </summary>
        private void comboBox_ElementType_SelectedIndexChanged(object sender, EventArgs e)
        {
            CComboBoxItem entryType = comboBox_ElementType.SelectedItem as CComboBoxItem;
            string sElementType = entryType.Tag as string;
            if (entryType.Text != UNCHANGED_LABEL)
            {
                UpdateElementType(sElementType);
            }
            else
            {
                UpdateElementType(null);
            }

            // The tag is used even for Unchanged, giving the "span" bag.
            RefreshPropertyGrid(sElementType);

            TriggerChangeCheck();
        }

        /// <summary>
        /// Shows the bag for the type. The grid reads each value through GetGridProperty from
        /// m_Properties, so m_Properties must hold the wanted transformation's data before this is
        /// called.
        /// </summary>
        private void RefreshPropertyGrid(String sElementType)
        {
            PropertyBag bag = m_PropertySpecCollection.SelectTag(sElementType);
            propertyGridEx1.SelectedObject = bag;

            // The collection is given the grid's selected item after the bag is swapped.
            m_PropertySpecCollection.SetGridState(this.propertyGridEx1.SelectedGridItem);
        }

        /// <summary>
        /// Puts the new element type into m_Properties after resolving any properties the type
        /// doesn't support. Example: the data holds a property unsupported by the new type; on Yes
        /// that property is set to null and "to_object" becomes the new type; on No the old type is
        /// selected again and nothing changes.
        /// </summary>
        private void UpdateElementType(String sNewElementType)
        {
            Dictionary<string, PropertySpec> unsupportedProps = ElementPropertiesHelper.Instance.GetUnsupportedProperties(m_Properties, sNewElementType);

            // The helper compares the properties present in m_Properties with those of the new
            // type.
            if (unsupportedProps.Count > 0)
            {
                DialogResult result = System.Windows.Forms.MessageBox.Show("One or more properties aren't supported by this element type.\n\nDo you wish to continue?", "Presto", MessageBoxButtons.YesNo);
                if (result != DialogResult.Yes)
                {
                    // Reselecting the old type raises the combo handler again, and that call runs
                    // UpdateElementType with the old type.
                    string sOldType = m_Properties.GetAttributeValue("to_object");

                    SelectElementType(sOldType);

                    return;
                }
                else
                {
                    // Loop through each unsupported property and set the property so that it is not takine into consideration when 
                    // performing the transformation.
                    foreach (var prop in unsupportedProps.Values)
                    {
                        // Setting the property to null through the helper leaves the entry in the
                        // JSON but gives it no value.
                        ElementPropertiesHelper.Instance.SetElementPropertyJSON(m_Properties, prop.TypeOf, prop.ObjType, prop.TransformationName, null);
                    }
                }
            }

            // update new type
            m_Properties.AddOrUpdate("", "to_object", sNewElementType);
        }

        #region // ------------- PropertyGrid Interaction -------------

        // UpdatePropertyBagFromJSON() -> GetGridProperty() + RefreshPropertyGrid() -> 
        // ReflectDescriptor.GetAllProperties() -> CPropertyGrid.GetProperties() -> m_PropertySpecCollection

        private void GetGridProperty(object sender, PropertySpecEventArgs e)
        {
            // strings always sent to input value
            string sProp = String.Empty;
            // Chooses the key to read: TransformationName first, then ObjType, else an empty key.
            if (e.Property.TransformationName != String.Empty)
            {
                sProp = e.Property.TransformationName;
            }
            else if (e.Property.ObjType != String.Empty)
            {
                // type is fallback non-value location to element value
                sProp = e.Property.ObjType;
            }

            // A null result means the key is absent and gives the type's default value; an empty
            // string also gives the default, except for map-option properties.
            string sVal = m_Properties.GetAttributeValue(sProp);
            if (sVal != null)
            {
                // handle string value - path/png/svg/css
                if (e.Property.GetType() == typeof(PropertySpecMapOptions))
                {
                    // Map-option properties turn the stored value into its display text whether or
                    // not it is empty.
                    PropertySpecMapOptions PropOptions = e.Property as PropertySpecMapOptions;
                    e.Value = PropOptions.GetDisplayValue(sVal);
                }
                else if (sVal != String.Empty)
                {
                    if (e.Property.TypeOf == "color")
                    {
                        // IMPORTANT: Text values need to be sent as strings only!
                        Color colorVal = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromString(sVal);

                        // Colour strings go through the standard Color type converter and are
                        // wrapped in CPrestoColor.
                        e.Value = new CPrestoColor(colorVal);
                    }
                    else if (e.Property.TypeOf == "option")
                    {
                        e.Value = new CStaticSelectOptions(sVal);
                    }
                    else if (e.Property.TypeOf == "sql")
                    {
                        e.Value = new CDynamicDataQuery(sVal);
                    }
                    else
                    {
                        // force decoding of encoded symbols: \n -> CrLf, \t -> Tab, \\ -> Escape
                        sVal = sVal.Replace("\\r", "\r");
                        sVal = sVal.Replace("\\n", "\n");
                        sVal = sVal.Replace("\\t", "\t");
                        // The decoding just done turns two-character sequences into control
                        // characters. For example, the stored text Line1\nLine2 (backslash then n)
                        // becomes two lines before it is wrapped.
                        e.Value = new CPrestoString(sVal);
                    }
                }
                else
                {
                    // Both the empty-value and missing-key paths end in the same type-based
                    // default.
                    SetDefaultEventArgVal(e);
                }
            }
            else
            {
                SetDefaultEventArgVal(e);
            }
        }

        /// <summary>
        /// Picks an empty value object by TypeOf. Point starts at (0, 0), and any type not listed
        /// gets an empty CPrestoString.
        /// </summary>
        private void SetDefaultEventArgVal(PropertySpecEventArgs e)
        {
            if (e.Property.TypeOf == "point")
            {
                e.Value = new CPrestoPoint(0, 0);
            }
            else if (e.Property.TypeOf == "size")
            {
                e.Value = new CPrestoSize();
            }
            else if (e.Property.TypeOf == "color")
            {
                e.Value = new CPrestoColor();
            }
            else if (e.Property.TypeOf == "option")
            {
                e.Value = new CStaticSelectOptions();
            }
            else if (e.Property.TypeOf == "sql")
            {
                e.Value = new CDynamicDataQuery();
            }
            else if (e.Property.TypeOf == "image")
            {
                e.Value = new CPrestoImage();
            }
            else
            {
                e.Value = new CPrestoString();
            }
        }

        /// <summary>
        /// Writes a grid edit, or an edit from the option editor dialogs, into m_Properties, then
        /// adds the properties it depends on. The value becomes a string through IGridProperty or
        /// is used as a string as is; any other type is stored as the empty string.
        /// </summary>
        private void UpdateGridProperty(object sender, PropertySpecEventArgs e)
        {
            CComboBoxItem entryType = comboBox_ElementType.SelectedItem as CComboBoxItem;
            string sElementType = entryType.Tag as string;

            string sVal = string.Empty;
            // The element type comes from the combo, so the include chain is looked up for the
            // type now selected.
            if (e.Value is IGridProperty)
            {
                sVal = (e.Value as IGridProperty).GetPropertyValue(e);
            }
            else if (e.Value is string)
            {
                sVal = e.Value as string;
            }

            // Update JSON and display
            m_Properties.AddOrUpdate(e.Property.ObjType, e.Property.TransformationName, sVal);

            // walk back through chain of includes (and togglers) based on property's object value
            string sValue = e.Property.IncludeValue;
            // Walks the include chain of the property. Each linked property that is still missing
            // gets the IncludeValue of the property before it in the chain. Example: A
            // (IncludeValue "x") links to B; if B is absent it is written as "x", then B's
            // IncludeValue is carried to the next link.
            PropertySpec includeProp = m_PropertySpecCollection.GetNextIncludeProperty(e.Property, sElementType);
            while (includeProp != null)
            {
                // Properties that already have a value keep it; only missing ones are filled.
                if (m_Properties.GetAttributeValue(includeProp.TransformationName) == null)
                {
                    // add null reference to show hidden on reload - or default native value?
                    m_Properties.AddOrUpdate(includeProp.ObjType, includeProp.TransformationName, sValue);
                }

                sValue = includeProp.IncludeValue;
                includeProp = m_PropertySpecCollection.GetNextIncludeProperty(includeProp, sElementType);
            }

            // Refreshing makes the grid show the properties that were just filled.
            RefreshPropertyGrid(sElementType);

            // update UI only
            TriggerChangeCheck();
        }

        #endregion

        /// <summary>
        /// Reorders the combo items with CComboItemComparer by copying them out, sorting, clearing
        /// and adding them back.
        /// </summary>
        private static void SortComboItems(ComboBox.ObjectCollection Items)
        {
            // IMPORTANT: Alphabetical Order required

            ArrayList itemList = new ArrayList(Items);
            itemList.Sort(new CComboItemComparer());

            Items.Clear();

            foreach (CComboBoxItem entry in itemList)
            {
                Items.Add(entry);
            }
        }

        /// <summary>
        /// Parses the downloaded JSON array and adds each entry. A name comes from Name or else
        /// FindText. An entry whose name is already present (ignoring case) makes AddTransformation
        /// return -1, and that result is ignored, so the entry is not added. Only Json.NET
        /// exceptions are turned into false.
        /// </summary>
        public bool LoadTransformations(string sJsonData)
        {
            try
            {
                List<CGlobalTransformation> Datalist = JsonConvert.DeserializeObject<List<CGlobalTransformation>>(sJsonData);
                // The JSON literal null deserialises to null and counts as a load failure.
                if (Datalist == null)
                {
                    return false;
                }

                for (int i = 0; i < Datalist.Count; i++)
                {
                    CGlobalTransformation Transformation = Datalist[i];
                    Transformation.Name = GetTransformationName(Transformation);
                    // AddTransformation adds rows without looking at the filter; the rebuild below
                    // applies it.
                    AddTransformation(Transformation);
                }

                BuildTransformationsList();
            }
            catch (Newtonsoft.Json.JsonException)
            {
                // data file parsing error - bad json
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recreates the rows from the full list under the current filter, with each row's Tag set
        /// to its full-list index. Example: for [A, B, C] and filter "b", only B's row exists, with
        /// Tag 1. If the current entry still passes, its new row becomes current and selected;
        /// otherwise the current row is cleared but the entry stays in the list.
        /// </summary>
        private void BuildTransformationsList()
        {
            // Keeps the selection and check handlers inactive while rows are cleared, added and
            // selected.
            m_bTransformationsLoaded = false;

            listViewTransformations.SuspendLayout();
            listViewTransformations.BeginUpdate();
            listViewTransformations.Items.Clear();
            m_ListViewTransformationNames.Clear();

            // Save the current type to see of it remains on the form
            int nCurrentIndex = -1;
            // The current full-list index is read before the rows are cleared, since the old row
            // objects are dropped.
            if (IsCurrentTransformationSet())
            {
                nCurrentIndex = (int)m_CurrentTransformationItem.Tag;
            }

            // Now step through full set adding as needed
            for (int i = 0; i < m_AllTransformations.Count; i++)
            {
                CGlobalTransformation Transformation = m_AllTransformations[i];
                // The current transformation object is kept and paired with its new row.
                if (CanAddTransformationListItem(Transformation))
                {
                    ListViewItem Item = AddTransformationListItem(i, Transformation);
                    if (i == nCurrentIndex) { SetCurrentTransformation(Item, Transformation); }
                }
                else
                {
                    // Only the row reference is cleared, so IsCurrentTransformationSet becomes
                    // false and pending ticks do nothing.
                    if (i == nCurrentIndex) { m_CurrentTransformationItem = null; }
                }
            }
            // Selecting while the flag is false restores the highlight without reloading the
            // controls.
            if (IsCurrentTransformationSet()) { m_CurrentTransformationItem.Selected = true; }

            listViewTransformations.EndUpdate();
            listViewTransformations.ResumeLayout();

            m_bTransformationsLoaded = true;
        }

        /// <summary>
        /// Whitespace-only filters let every entry through. Otherwise the name must contain the
        /// lowercased, untrimmed filter text. Example: filter "Tab" matches "Main tabs"; a name of
        /// null never matches.
        /// </summary>
        private bool CanAddTransformationListItem(CGlobalTransformation Transformation)
        {
            if (textBoxFilter.Text.Trim() == String.Empty) { return true; }

            // Lowercasing both sides gives a case-insensitive substring test; surrounding spaces
            // in the filter still take part in it.
            string sNarrow = textBoxFilter.Text.ToLower();

            if (Transformation.Name != null && Transformation.Name.ToLower().IndexOf(sNarrow) >= 0) { return true; }

            return false;
        }

        /// <summary>
        /// Merges an imported JSON array into the list, entry by entry. The loaded flag stays false
        /// throughout, so the selections made during import don't run the selection handler. Null
        /// or unparseable data returns false.
        /// </summary>
        private bool ImportTransformations(string sJsonData)
        {
            try
            {
                List<CGlobalTransformation> Datalist = JsonConvert.DeserializeObject<List<CGlobalTransformation>>(sJsonData);

                // A JSON null leaves the list unchanged.
                if (Datalist == null)
                {
                    return false;
                }

                // avoid rebuild the list so many times
                m_bTransformationsLoaded = false;

                // Entries are processed in file order, so a later entry with the same name
                // replaces an earlier one.
                foreach (CGlobalTransformation Transformation in Datalist)
                {
                    ImportTransformation(Transformation);
                }

                m_bTransformationsLoaded = true;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces the entry of the same name or appends a new one, and selects its row. Entries
        /// the current filter hides are skipped, not added. The filter only tests names, so an
        /// existing entry with the same name also passes it, and the visible row map is enough to
        /// find it.
        /// </summary>
        private void ImportTransformation(CGlobalTransformation Transformation)
        {
            // A skipped entry is dropped entirely, not kept hidden.
            if (!CanAddTransformationListItem(Transformation))
            {
                // filtering excludes
                return;
            }

            Transformation.Name = GetTransformationName(Transformation);

            string sTransformationName = Transformation.Name;
            // The lookup ignores case, so "header" replaces an existing "Header".
            if (m_ListViewTransformationNames.ContainsKey(sTransformationName))
            {
                // replace existing item
                int nAllIndex = (int)m_ListViewTransformationNames[sTransformationName].Tag;
                m_AllTransformations[nAllIndex] = Transformation;

                // The row comes from the name map, because nAllIndex is the index in the full list.
                ListViewItem Item = m_ListViewTransformationNames[sTransformationName];
                // The row keeps its position and Tag; only its check box and name are refreshed.
                SetTransformationItem(Item, nAllIndex, Transformation);

                // The controls are refreshed directly here because re-selecting an already
                // selected row raises no event.
                if (Item.Selected)
                {
                    // refresh view, already selected item
                    ShowTransformation(Transformation);
                }
                else
                {
                    // changing selection will reload view
                    Item.Selected = true;
                }
            }
            else
            {
                // create new transformation item
                int nAllIndex = m_AllTransformations.Count;
                // The new index is taken before the add, so it equals the appended position.
                m_AllTransformations.Add(Transformation);
                AddTransformationListItem(nAllIndex, Transformation).Selected = true;
            }
        }

        /// <summary>
        /// Empties the full list, the name map and the rows. The current row and transformation
        /// pointers are left as they are.
        /// </summary>
        private void ClearTransformations()
        {
            m_AllTransformations.Clear();
            m_ListViewTransformationNames.Clear();
            listViewTransformations.Items.Clear();
        }

        /// <summary>
        /// Appends a transformation and its row. Returns the new index in the full list, or -1 for
        /// a name already in use, in which case nothing is added. The shown
        /// AddTransformationListItem always returns an item.
        /// </summary>
        private int AddTransformation(CGlobalTransformation Transformation)
        {
            // The map check covers visible rows; IsTransformationNameTaken also covers entries
            // hidden by the filter, ignoring case. Passing -1 excludes no index.
            if (m_ListViewTransformationNames.ContainsKey(Transformation.Name) || IsTransformationNameTaken(Transformation.Name, -1))
            {
                // failure
                return -1;
            }

            int nIndex = m_AllTransformations.Count;
            m_AllTransformations.Add(Transformation);

            // The row is added whatever the filter is, so a new entry stays visible until the next
            // rebuild.
            if (AddTransformationListItem(nIndex, Transformation) == null)
            {
                nIndex = -1;
            }

            return nIndex;
        }

        /// <summary>
        /// Replaces the entry at full-list index nIndex and returns it, or returns -1 when the
        /// entry has no visible row or the new name clashes with another entry. Example: renaming
        /// index 2 to "header" while index 0 is "Header" gives -1, and the list entry keeps its old
        /// data.
        /// </summary>
        private int UpdateTransformation(int nIndex, CGlobalTransformation Transformation)
        {

            // A hidden entry can't be updated, because the row is needed to refresh its display.
            int nFilteredIndex = GetFilteredTransformationListIndex(nIndex);
            if (nIndex < 0 || nIndex > m_AllTransformations.Count || nFilteredIndex < 0) { return -1; }

            string sNewName = Transformation.Name;
            ListViewItem Item = listViewTransformations.Items[nFilteredIndex];
            // The row shows the form values before the conflict test, so after a conflict the row
            // shows the rejected name while the list keeps the old entry.
            SetTransformationItem(Item, nIndex, Transformation);
            // A map hit on the same index is the entry's own name, so a change of case alone is
            // allowed.
            if ((m_ListViewTransformationNames.ContainsKey(sNewName) && ((int)m_ListViewTransformationNames[sNewName].Tag != nIndex)) || IsTransformationNameTaken(sNewName, nIndex))
            {
                // Name Conflict!
                return -1;
            }

            string sOldName = m_AllTransformations[nIndex].Name;

            // The old key is removed only while it still points to this entry, so another row's
            // key is never dropped.
            if (sNewName != sOldName && m_ListViewTransformationNames.ContainsKey(sOldName) && ((int)m_ListViewTransformationNames[sOldName].Tag == nIndex))
            {
                // remove old key
                m_ListViewTransformationNames.Remove(sOldName);
            }

            m_AllTransformations[nIndex] = Transformation;

            // Assigning through the indexer adds or overwrites the key for the new name.
            m_ListViewTransformationNames[sNewName] = Item;

            FlagChanges(true);
            return nIndex;             // OK
        }

        /// <summary>
        /// Appends a row for the entry and registers its name in the map, overwriting any row
        /// already under that name.
        /// </summary>
        private ListViewItem AddTransformationListItem(int nIndex, CGlobalTransformation Transformation)
        {
            ListViewItem Item = new ListViewItem();
            SetTransformationItem(Item, nIndex, Transformation);

            Item.ToolTipText = "Enable Transformation";

            listViewTransformations.Items.Add(Item);
            // The map key is the transformation's own name, so callers must settle the name before
            // adding.
            m_ListViewTransformationNames[Transformation.Name] = Item;

            return Item;
        }

        /// <summary>
        /// Sets a row's Tag, check box and name text from an entry.
        /// </summary>
        private void SetTransformationItem(ListViewItem Item, int nIndex, CGlobalTransformation Transformation)
        {
            // Tag is set before Checked because setting Checked can raise ItemChecked, whose
            // handler reads Tag to find the entry to update.
            Item.Tag = nIndex;

            Item.Checked = Transformation.Enabled;

            // Clearing before adding keeps a reused row from collecting extra sub-items on each
            // update.
            Item.SubItems.Clear();
            Item.SubItems.Add(Transformation.Name);
        }

        /// <summary>
        /// Switches editing to the newly selected row. It stores the current edits first and keeps
        /// them if the name conflicts, then shows the selected entry and makes it current.
        /// Selecting several rows only disables Copy and Delete and leaves the current edits in
        /// place.
        /// </summary>
        private void listViewTransformations_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bTransformationsLoaded == false) { return; }

            // Ctrl+A and Shift or Ctrl clicks reach this branch; editing stays on the last single
            // selection.
            if (listViewTransformations.SelectedItems.Count > 1)
            {
                this.buttonCopy.Enabled = false;
                this.buttonDelete.Enabled = false;
                return;         // multiple or none rows selected
            }

            // single item selected
            this.buttonCopy.Enabled = true;
            this.buttonDelete.Enabled = true;


            // A pending tick is cancelled because the edits are stored right here, and a later
            // tick must not write the old form into the newly selected entry.
            m_ChangeTimer.Stop();
            if (IsCurrentTransformationSet())
            {
                // store current changes before navigating away
                if (StoreCurrentChanges())
                {
                    SetCurrentTransformation(null, null);
                }
                else
                {
                    // oops, couldn't finish current edits - can't change selection
                    return;
                }
            }

            // The store above also runs when the selection became empty, so edits are kept before
            // the controls are disabled.
            if (listViewTransformations.SelectedItems.Count == 0)
            {
                EnableUi(false);
                return;                     // no rows selected
            }

            EnableUi(true);

            // grab transformation and show - if any rows?
            if (listViewTransformations.SelectedItems.Count > 0)
            {
                ListViewItem Item = listViewTransformations.SelectedItems[0];
                int nIndex = (int)Item.Tag;
                // Tags outside the full list are ignored and the controls stay as they are.
                if (nIndex >= 0 && nIndex < m_AllTransformations.Count)
                {
                    CGlobalTransformation Transformation = m_AllTransformations[nIndex];
                    ShowTransformation(Transformation);
                    SetCurrentTransformation(Item, Transformation);
                }
            }
        }

        /// <summary>
        /// Passing nulls ends editing; BuildTransformationsList, move, drop, delete and cancel do
        /// this before the full-list indices change.
        /// </summary>
        private void SetCurrentTransformation(ListViewItem Item, CGlobalTransformation Transformation)
        {
            m_CurrentTransformationItem = Item;
            m_CurrentTransformation = Transformation;
        }

        /// <summary>
        /// Both parts are needed; the filter handler sets a row with a null transformation, and
        /// that counts as not set, so no store happens before the selection handler loads it.
        /// </summary>
        private bool IsCurrentTransformationSet()
        {
            return (m_CurrentTransformationItem != null && m_CurrentTransformation != null);
        }

        /// <summary>
        /// Writes an entry into the controls with FieldChanged suppressed. PopulateApplyTo runs
        /// before PopulateReplace, which reads ApplyTo, and before PopulateTransform, which can
        /// override the Apply To radios and the None radio.
        /// </summary>
        private void ShowTransformation(CGlobalTransformation Transformation)
        {
            // Set before any control is touched, so the change events raised by population don't
            // mark the form as edited.
            m_bPopulatingTransformation = true;
            SuspendLayout();

            try
            {
                PopulateLabel(Transformation);
                PopulateFind(Transformation);
                PopulateRestrict(Transformation);
                PopulateRowColFilter(Transformation);
                PopulateApplyTo(Transformation);
                PopulateReplace(Transformation);
                PopulateTransform(Transformation);

                // The grid is refreshed even when the combo selection didn't change, since the
                // same entry raises no event and the grid would otherwise keep showing the
                // previous entry's data.
                if (comboBox_ElementType.SelectedItem != null)
                {
                    // forcibly pick up element default values for properties and classes
                    CComboBoxItem entryType = comboBox_ElementType.SelectedItem as CComboBoxItem;
                    string sElementType = entryType.Tag as string;
                    RefreshPropertyGrid(sElementType);
                }

                // With None chosen, the element type combo and grid stay disabled.
                EnableTransformationGrid(!radioButtonNoTransform.Checked);
            }
            catch (Exception)
            {
                // Any failure while filling the controls is reported; the layout is resumed and
                // the flag cleared after this either way.
                System.Windows.Forms.MessageBox.Show("There was an error loading the selected transformation. Please contact technical support.", "Error Loading Transformation", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            ResumeLayout();
            m_bPopulatingTransformation = false;
        }

        #region // ------------- Populated from Transformation Data -------------

        /// <summary>
        /// Locks or unlocks navigation, filtering and all list buttons. SetUiErrorState uses it so
        /// the user stays on an entry whose name is invalid.
        /// </summary>
        private void EnableUiControls(bool bEnabled)
        {
            // Tipically used to lock the form if we have a detectable problem with fields. 
            listViewTransformations.Enabled = bEnabled;
            textBoxFilter.Enabled = bEnabled;
            buttonMoveUp.Enabled = bEnabled;
            buttonMoveDown.Enabled = bEnabled;
            buttonNew.Enabled = bEnabled;
            buttonCopy.Enabled = bEnabled;
            buttonDelete.Enabled = bEnabled;
            buttonImport.Enabled = bEnabled;
            buttonExport.Enabled = bEnabled;
            buttonSave.Enabled = bEnabled; // We should disable saving of course but this is likely to cause problems.
        }

        /// <summary>
        /// Enables or disables the editing groups and the row buttons together; the grid is also
        /// held off while None is chosen.
        /// </summary>
        private void EnableUi(bool bEnable)
        {
            groupBoxLabel.Enabled = bEnable;
            groupBoxSelection.Enabled = bEnable;
            groupBoxApplyTo.Enabled = bEnable;
            groupBoxApplyToElement.Enabled = bEnable;
            groupBoxAction.Enabled = bEnable;
            groupBoxReplace.Enabled = bEnable;
            groupBoxTransform.Enabled = bEnable;

            this.buttonCopy.Enabled = bEnable;
            this.buttonDelete.Enabled = bEnable;
            this.buttonMoveUp.Enabled = bEnable;
            this.buttonMoveDown.Enabled = bEnable;

            EnableTransformationGrid(bEnable && !radioButtonNoTransform.Checked);
        }

        private void EnableTransformationGrid(bool bEnable)
        {
            comboBox_ElementType.Enabled = bEnable;
            propertyGridEx1.Enabled = bEnable;
        }

        /// <summary>
        /// A nameless entry shows its find text as its name, which the next store saves as the
        /// name.
        /// </summary>
        private void PopulateLabel(CGlobalTransformation Transformation)
        {
            textBoxName.Text = GetTransformationName(Transformation);
            textBoxDescription.Text = Transformation.Description;
        }

        private void PopulateFind(CGlobalTransformation Transformation)
        {
            textBoxSearch.Text = Transformation.FindText;
            checkBoxCaseSensitive.Checked = Transformation.MatchCase;

            // Any value other than begins, ends, contains or regex shows as an exact match.
            switch (Transformation.MatchType)
            {
                case FIND_BEGINS:
                    radioButtonStartsWith.Checked = true;
                    break;
                case FIND_ENDS:
                    radioButtonEndsWith.Checked = true;
                    break;
                case FIND_CONTAINS:
                    radioButtonContains.Checked = true;
                    break;
                case FIND_REGEX:
                    radioButtonUseRegex.Checked = true;
                    break;
                default:
                    radioButtonExact.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Maps RestrictType to the two radio buttons and ElementType to the restriction combo.
        /// Example: "any" in any case selects "Any"; other values are selected by their text.
        /// </summary>
        private void PopulateRestrict(CGlobalTransformation Transformation)
        {
            switch (Transformation.RestrictType)
            {
                case RESTRICT_ELEMENT:
                    radioButtonRestrictAllOnScreen.Checked = true;
                    break;
                case RESTRICT_SCREEN:
                    radioButtonRestrictFirstOnScreen.Checked = true;
                    break;
                default:
                    radioButtonRestrictFirstOnScreen.Checked = true;
                    break;
            }

            // An empty ElementType or "ANY" in any case shows as the "Any" item.
            if (Transformation.ElementType == "" || (Transformation.ElementType.ToUpper() == "ANY"))
            {
                comboBoxElementType.SelectedItem = "Any";
            }
            else
            {
                comboBoxElementType.SelectedItem = Transformation.ElementType;
            }
        }

        /// <summary>
        /// Loads the range controls. Values are clamped to 0 up to the control maximum (the
        /// designer sets 27 rows and 132 columns), so a stored StartRow of 40 shows as 27. "All" is
        /// checked only when both start and end are 0.
        /// </summary>
        private void PopulateRowColFilter(CGlobalTransformation Transformation)
        {
            bool bAllRows = false;

            // Clamping keeps the NumericUpDown Value setter from throwing on values outside its
            // range.
            numericUpDownStartRow.Value = UiHelpers.ClampInteger(Transformation.StartRow, 0, numericUpDownStartRow.Maximum);
            numericUpDownEndRow.Value = UiHelpers.ClampInteger(Transformation.EndRow, 0, numericUpDownEndRow.Maximum);
            // The test uses the stored values, not the clamped ones.
            if (Transformation.StartRow == 0 && Transformation.EndRow == 0) { bAllRows = true; }
            checkBoxAllRows.Checked = bAllRows;

            bool bAllColumns = false;

            numericUpDownStartCol.Value = UiHelpers.ClampInteger(Transformation.StartCol, 0, numericUpDownStartCol.Maximum);
            numericUpDownEndCol.Value = UiHelpers.ClampInteger(Transformation.EndCol, 0, numericUpDownEndCol.Maximum);
            if (Transformation.StartCol == 0 && Transformation.EndCol == 0) { bAllColumns = true; }
            checkBoxAllColumns.Checked = bAllColumns;
        }

        /// <summary>
        /// Resets the Apply To group to its defaults (found element, None, "Any", type combo
        /// disabled), then applies ApplyTo. Previous or next enables the type combo.
        /// PopulateTransform runs later and can override these radios.
        /// </summary>
        private void PopulateApplyTo(CGlobalTransformation Transformation)
        {
            // The defaults are set first so no radio keeps the previous entry's choice.
            radioButtonApplyToFound.Checked = true;
            radioButtonApplyToNext.Checked = false;
            radioButtonApplyToPrevious.Checked = false;
            radioButtonNoTransform.Checked = true;
            comboBoxApplyToElementType.SelectedItem = "Any";

            // The element type restriction only makes sense for next or previous, so it starts
            // disabled.
            comboBoxApplyToElementType.Enabled = false;

            if (!string.IsNullOrEmpty(Transformation.ApplyTo))
            {
                radioButtonApplyToFound.Checked = false;
                radioButtonNoTransform.Checked = false;

                switch (Transformation.ApplyTo)
                {
                    case APPLY_PREVIOUS:
                        radioButtonApplyToPrevious.Checked = true;
                        comboBoxApplyToElementType.Enabled = true;
                        break;
                    case APPLY_NEXT:
                        radioButtonApplyToNext.Checked = true;
                        comboBoxApplyToElementType.Enabled = true;
                        break;
                    default:
                        radioButtonApplyToFound.Checked = true;
                        break;
                }
            }

            // An empty value or "Any" shows as "Any"; other values are selected by their text.
            if (!string.IsNullOrEmpty(Transformation.ApplyToElementType) && Transformation.ApplyToElementType != "Any")
            {
                comboBoxApplyToElementType.SelectedItem = Transformation.ApplyToElementType;
            }
            else
            {
                comboBoxApplyToElementType.SelectedItem = "Any";
            }
        }


        /// <summary>
        /// Loads the replace controls. "Replace found text only" is enabled only when replace is on
        /// and the target is the found element. ReplaceAll false checks that radio even when it is
        /// disabled.
        /// </summary>
        private void PopulateReplace(CGlobalTransformation Transformation)
        {
            checkBoxReplace.Checked = Transformation.ReplaceEnabled;
            textBoxReplace.Text = Transformation.ReplaceText;

            // Ref: UD1F2 & U761E: applyto removes found element i.e. changes apply to
            if (Transformation.ApplyTo == APPLY_NEXT || Transformation.ApplyTo == APPLY_PREVIOUS)
            {
                radioButtonReplaceFound.Enabled = false;
            }
            else
            {
                radioButtonReplaceFound.Enabled = Transformation.ReplaceEnabled;
            }
            radioButtonReplaceAll.Enabled = Transformation.ReplaceEnabled;

            // A radio button that is disabled can still be checked from code, so the stored choice
            // is shown even while inactive.
            if (Transformation.ReplaceAll)
            {
                radioButtonReplaceAll.Checked = true;
            }
            else
            {
                radioButtonReplaceFound.Checked = true;
            }
        }

        /// <summary>
        /// Loads the first transformation data entry into m_Properties and sets the Insert,
        /// Transform or None radio. Entries after the first are not read. No data means a fresh
        /// empty m_Properties, Unchanged and None.
        /// </summary>
        private void PopulateTransform(CGlobalTransformation Transformation)
        {
            // Clearing m_Properties here stops the grid from showing the previous entry's
            // properties.
            if (Transformation.Transformations == null || Transformation.Transformations.Count == 0)
            {
                m_Properties = new CJSONString();
                SelectUnchangedElementType();
                radioButtonNoTransform.Checked = true;
                return;
            }

            // Get first transform - doesn't yet handle multiple transforms
            dynamic jTransformationData = Transformation.Transformations[0];
            // "apply_to" in the data takes precedence over the ApplyTo radios set by
            // PopulateApplyTo.
            string sApplyTo = jTransformationData.apply_to;

            // An empty or missing "apply_to" leaves the radios chosen from ApplyTo.
            if (!string.IsNullOrEmpty(sApplyTo))
            {
                bool bShowApplyToMessage = false;

                radioButtonApplyToPrevious.Checked = false;
                radioButtonApplyToNext.Checked = false;
                radioButtonApplyToFound.Checked = false;
                radioButtonNoTransform.Checked = false;

                switch (sApplyTo)
                {
                    case APPLY_PREVIOUS:
                        radioButtonApplyToPrevious.Checked = true;
                        bShowApplyToMessage = true;
                        break;
                    case APPLY_NEXT:
                        radioButtonApplyToNext.Checked = true;
                        bShowApplyToMessage = true;
                        break;
                    default:
                        radioButtonApplyToFound.Checked = true;
                        break;
                }

                // With previous or next and replace text, the user is warned, and "apply_to" is
                // removed from the local copy that feeds m_Properties. The stored entry keeps it
                // until the next store writes the form back.
                if (bShowApplyToMessage && !string.IsNullOrEmpty(Transformation.ReplaceText))
                {
                    MessageBox.Show("Please note that saving will update this transformation to apply any text replacement action to the element specified in the Apply To section of the form, rather than to the found element.", "Presto");
                    RemoveApplyToFromTransformationData(ref jTransformationData);
                }
            }

            radioButtonNoTransform.Checked = false;
            radioButtonInsert.Checked = false;
            radioButtonTransform.Checked = false;

            // Transform is the fallback whenever data exists and Insert is false.
            if (Transformation.Insert)
            {
                radioButtonInsert.Checked = true;
            }
            else
            {
                radioButtonTransform.Checked = true;
            }

            // show transformation edits on JSON; its escapes are decoded first, as CJSONString keeps
            // plain values and escapes them again when it is written
            m_Properties = new CJSONString(Regex.Unescape(jTransformationData.ToString(Formatting.None)));

            // A missing "to_object" reads as null and selects Unchanged through SelectElementType;
            // any exception also falls back to Unchanged.
            try
            {
                string sValue = jTransformationData.to_object;
                SelectElementType(sValue);
            }
            catch (Exception)
            {
                SelectUnchangedElementType();
            }
        }

        /// <summary>
        /// Replaces the caller's data variable with a copy that lacks "apply_to". Entries in
        /// Transformations are not touched.
        /// </summary>
        private void RemoveApplyToFromTransformationData(ref dynamic jTransformationData)
        {
            CJSONString jTransformationObj = new CJSONString(Regex.Unescape(jTransformationData.ToString(Formatting.None)));
            // The null is set with the same "value" object type used for the other cleared keys.
            jTransformationObj.AddOrUpdate("value", "apply_to", null);

            // Re-parsing gives back a JSON token object, so the caller can still call
            // ToString(Formatting.None) on it.
            jTransformationData = JsonConvert.DeserializeObject(jTransformationObj.ToString());
        }

        /// <summary>
        /// Builds a new transformation from the controls; it is the inverse of the Populate
        /// methods. Example: "All Rows" checked gives StartRow and EndRow 0, which
        /// PopulateRowColFilter reads back as All Rows. Unchecked rows 0 to 0 also save as 0 and 0,
        /// so they reload as All Rows.
        /// </summary>
        private CGlobalTransformation GetTransformationFromTheForm()
        {
            CGlobalTransformation Transformation = new CGlobalTransformation();

            if (IsCurrentTransformationSet())
            {
                // The enabled state comes from the row's check box, which ItemChecked also writes
                // into the list.
                Transformation.Enabled = m_CurrentTransformationItem.Checked;
            }

            // Trimming means "  Header " and "Header" count as the same name.
            Transformation.Name = textBoxName.Text.Trim();
            Transformation.Description = textBoxDescription.Text;
            Transformation.FindText = textBoxSearch.Text;
            Transformation.MatchCase = checkBoxCaseSensitive.Checked;

            // Exact is the fallback when none of the other four radios is checked.
            if (radioButtonStartsWith.Checked)
            {
                Transformation.MatchType = FIND_BEGINS;
            }
            else if (radioButtonEndsWith.Checked)
            {
                Transformation.MatchType = FIND_ENDS;
            }
            else if (radioButtonContains.Checked)
            {
                Transformation.MatchType = FIND_CONTAINS;
            }
            else if (radioButtonUseRegex.Checked)
            {
                Transformation.MatchType = FIND_REGEX;
            }
            else
            {
                Transformation.MatchType = FIND_MATCHES;
            }

            // If neither restrict radio is checked, RestrictType keeps the CGlobalTransformation
            // default.
            if (radioButtonRestrictAllOnScreen.Checked)
            {
                Transformation.RestrictType = RESTRICT_ELEMENT;
            }
            else if (radioButtonRestrictFirstOnScreen.Checked)
            {
                Transformation.RestrictType = RESTRICT_SCREEN;
            }

            string ElementType = comboBoxElementType.SelectedItem as string;
            // No selection and "Any" both store an empty ElementType, which PopulateRestrict reads
            // back as "Any".
            if (ElementType == null || (ElementType.ToUpper() == "ANY"))
            {
                Transformation.ElementType = "";
            }
            else
            {
                Transformation.ElementType = ElementType;
            }

            // 0 and 0 stand for the whole range, matching the test in PopulateRowColFilter.
            if (checkBoxAllRows.Checked)
            {
                Transformation.StartRow = 0;
                Transformation.EndRow = 0;
            }
            else
            {
                Transformation.StartRow = Decimal.ToInt32(numericUpDownStartRow.Value);
                Transformation.EndRow = Decimal.ToInt32(numericUpDownEndRow.Value);
            }

            if (checkBoxAllColumns.Checked)
            {
                Transformation.StartCol = 0;
                Transformation.EndCol = 0;
            }
            else
            {
                Transformation.StartCol = Decimal.ToInt32(numericUpDownStartCol.Value);
                Transformation.EndCol = Decimal.ToInt32(numericUpDownEndCol.Value);
            }

            Transformation.ReplaceEnabled = checkBoxReplace.Checked;
            Transformation.ReplaceText = textBoxReplace.Text;
            Transformation.ReplaceAll = radioButtonReplaceAll.Checked;

            if (radioButtonApplyToPrevious.Checked)
            {
                Transformation.ApplyTo = APPLY_PREVIOUS;
            }
            else if (radioButtonApplyToNext.Checked)
            {
                Transformation.ApplyTo = APPLY_NEXT;
            }
            else if (radioButtonApplyToFound.Checked)
            {
                Transformation.ApplyTo = "";
            }

            string ApplyToElementType = comboBoxApplyToElementType.SelectedItem as string;
            if (ApplyToElementType == null || (ApplyToElementType.ToUpper() == "ANY"))
            {
                Transformation.ApplyToElementType = "";
            }
            else
            {
                Transformation.ApplyToElementType = ApplyToElementType;
            }

            // Insert and Transformations are taken from the grid JSON unless None is chosen.
            if (radioButtonNoTransform.Checked == false)
            {
                var sTranformedJSON = m_Properties.ToString();
                object jTransformationData = JsonConvert.DeserializeObject(sTranformedJSON);

                Transformation.Insert = radioButtonInsert.Checked;

                Transformation.Transformations = new List<object>();
                Transformation.Transformations.Add(jTransformationData);
            }
            else
            {
                // With None, Insert is left at the CGlobalTransformation default.
                Transformation.Transformations = null;
            }

            return Transformation;
        }

        #endregion

        #region Selection Group

        /// <summary>
        /// Enables the row fields when "All Rows" is cleared and schedules a store. Changes made by
        /// code before loading finishes are ignored, so the row fields keep their designer state
        /// then.
        /// </summary>
        private void checkBoxAllRows_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bTransformationsLoaded == false) { return; }

            numericUpDownStartRow.Enabled = !checkBoxAllRows.Checked;
            numericUpDownEndRow.Enabled = !checkBoxAllRows.Checked;
            TriggerChangeCheck();
        }

        private void checkBoxAllColumns_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bTransformationsLoaded == false) { return; }

            numericUpDownStartCol.Enabled = !checkBoxAllColumns.Checked;
            numericUpDownEndCol.Enabled = !checkBoxAllColumns.Checked;
            TriggerChangeCheck();
        }

        #endregion

        #region Replace Group
        /// <summary>
        /// Enables the replace text and "Replace Entire Text" with the check box. "Replace found
        /// text only" is enabled only when the target is the found element. Changes made by code
        /// before loading finishes are ignored.
        /// </summary>
        private void checkBoxReplace_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bTransformationsLoaded == false) { return; }

            textBoxReplace.Enabled = checkBoxReplace.Checked;
            radioButtonReplaceAll.Enabled = checkBoxReplace.Checked;
            // Next or previous targets are excluded, matching PopulateReplace and FieldChanged.
            if (checkBoxReplace.Checked == true && radioButtonApplyToNext.Checked == false && radioButtonApplyToPrevious.Checked == false)
            {
                radioButtonReplaceFound.Enabled = true;
            }
            else
            {
                radioButtonReplaceFound.Enabled = false;
            }

            TriggerChangeCheck();
        }
        #endregion

        /// <summary>
        /// A save started from the Save button leaves the form open when it finishes.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e) => SaveChanges(SaveComplete);

        /// <summary>
        /// Stores the current edits and uploads the whole list, hidden entries included, with
        /// backups. It returns false without uploading if the edits can't be stored, and true once
        /// the upload has started. The outcome arrives later in Callback.
        /// </summary>
        private bool SaveChanges(Action<bool> Callback)
        {
            // first save current form state
            if (!StoreCurrentChanges()) { return false; }

            // The full list is serialised in its current order.
            string sJson = JsonConvert.SerializeObject(m_AllTransformations, Formatting.Indented);

            // The backup count is passed along with the data.
            CUiDownloadHelper.SaveRemoteFileWithBackups(m_sGlobalTransformationsPath, m_nBackupCount, sJson, Callback);

            // The wait window is created after the upload request and blocks here until the
            // callback path closes it.
            m_WaitForm = new WaitWindow("Saving... Please Wait.");
            m_WaitForm.ShowDialog();
            return true;
        }

        /// <summary>
        /// Reloads from the server after the web page has been set up.
        /// </summary>
        public void OnDoneWebPageInit()
        {
            // Update the global transforms in case the user has changed HTML
            LoadFromServer();
        }

        /// <summary>
        /// Closes and forgets the wait window, so the next LoadFromServer or SaveChanges opens a
        /// fresh one. Calling it with no window open does nothing.
        /// </summary>
        public void CloseWaitForm()
        {
            if (m_WaitForm != null)
            {
                m_WaitForm.Close();
                m_WaitForm = null;
            }
        }

        /// <summary>
        /// Handles the upload result. On failure it closes the wait window and shows an error. On
        /// success it clears the change flag, then either runs the reload script in the browser or
        /// reloads this form's list.
        /// </summary>
        private async void SaveComplete(bool bSuccess)
        {
            if (!bSuccess)
            {
                CloseWaitForm();
                await MessageBoxAsync.Show(this.Handle, "There was an error saving the global transformations. Please contact technical support.", "Error Saving Transformations", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            else
            {
                // The flag is cleared before the reload, so the reload does not prompt about
                // changes.
                FlagChanges(false);

                // When the browser is ready, the list is not reloaded in this method.
                if (CPrestoWebBrowser.IsReady)
                {
                    // If we have a working instance tell it to reload.
                    // Important! the reload happens async so we should see the form close before the reload.
                    await CPrestoWebBrowser.InvokePrestoScript("AdminReloadSession");
                }
                else
                {
                    // We don't have a working instance so just reload transformations on this window.
                    LoadFromServer();
                    // LoadFromServer does not open a second wait window while the saving one
                    // exists, so this closes the saving window. OpenComplete later finds none to
                    // close.
                    CloseWaitForm();
                }
            }
        }

        /// <summary>
        /// SaveComplete is async void and is not awaited, so the tab is closed right after it
        /// starts.
        /// </summary>
        private void SaveCompleteClose(bool bSuccess)
        {
            // On success the close is requested whether or not the reload script has finished.
            SaveComplete(bSuccess);
            if (bSuccess)
            {
                CMainForm.Main.CloseGlobalTransforms();
            }
        }

        /// <summary>
        /// Throws away local edits by downloading the file again.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Ending editing first keeps the selection handler from storing the abandoned edits
            // while the list reloads.
            SetCurrentTransformation(null, null);
            LoadFromServer();

            HasChanges = false;
            CMainForm.Main.SetTabChangedStatus(TABNAME, false);
        }

        /// <summary>
        /// Moves an entry by removing it and inserting it at the new index. Example: [A, B, C, D]
        /// moving 0 to 2 gives [B, C, A, D]. The call returns false for equal or out-of-range
        /// indices.
        /// </summary>
        private bool MoveTransformation(int nOldIndex, int nNewIndex)
        {
            if (nOldIndex == nNewIndex) { return false; }
            if (nOldIndex < 0 || nNewIndex < 0) { return false; }
            if (nOldIndex > m_AllTransformations.Count - 1 || nNewIndex > m_AllTransformations.Count - 1) { return false; }

            // Indices refer to the full list, not to row positions.
            CGlobalTransformation Transformation = m_AllTransformations[nOldIndex];
            m_AllTransformations.RemoveAt(nOldIndex);
            m_AllTransformations.Insert(nNewIndex, Transformation);

            FlagChanges(true);

            return true;
        }

        /// <summary>
        /// Moves the selected entry one visible row up or down. Both rows' Tags are used, so hidden
        /// entries are skipped. Example: [A, B, C, D, E] with only B(1) and E(4) shown; moving B
        /// down moves 1 to 4, giving [A, C, D, E, B].
        /// </summary>
        private void MoveCurrentTransformationItemOn(int nOffset)
        {
            if (listViewTransformations.SelectedIndices.Count == 0) { return; }

            int nItemIndex = listViewTransformations.SelectedIndices[0];
            int nItemNewIndex = nItemIndex + nOffset;
            if (nItemNewIndex < 0 || nItemNewIndex > listViewTransformations.Items.Count - 1) { return; }

            // Row positions become full-list indices through the rows' Tags.
            int nIndex = (int)listViewTransformations.Items[nItemIndex].Tag;
            int nNewIndex = (int)listViewTransformations.Items[nItemNewIndex].Tag;

            // Editing ends before the indices shift, so a store can't write to the wrong entry.
            SetCurrentTransformation(null, null);

            if (!MoveTransformation(nIndex, nNewIndex)) { return; }

            TriggerChangeCheck();
            // The rebuild gives the rows new Tags; the moved entry now sits at the target row.
            BuildTransformationsList();

            // Selecting the target row loads the moved entry through the selection handler.
            listViewTransformations.Items[nItemNewIndex].Selected = true;
        }

        private void buttonMoveUp_Click(object sender, EventArgs e)
        {
            MoveCurrentTransformationItemOn(-1);
        }

        private void buttonMoveDown_Click(object sender, EventArgs e)
        {
            MoveCurrentTransformationItemOn(1);
        }

        /// <summary>
        /// Updates the flag and tells the main form only when the value actually changes, so
        /// repeated edits don't notify it each time.
        /// </summary>
        private void FlagChanges(bool bChanges)
        {
            if (HasChanges != bChanges)
            {
                HasChanges = bChanges;
                CMainForm.Main.SetTabChangedStatus(TABNAME, bChanges);
            }
        }

        /// <summary>
        /// Stopping before starting restarts the countdown. A burst of keystrokes therefore
        /// produces one store, one interval after the last key.
        /// </summary>
        private void TriggerChangeCheck()
        {
            m_ChangeTimer.Stop();
            m_ChangeTimer.Start();
        }

        /// <summary>
        /// Runs after the debounce: stops the timer so it fires once, then stores the form into the
        /// current entry if that entry's index is still valid.
        /// </summary>
        private void ChangeCheckTickHandler(object sender, EventArgs e)
        {
            Timer Tick = sender as Timer;
            // The timer restarts only on the next edit.
            Tick.Stop();

            if (IsCurrentTransformationSet() == false) { return; }

            // Store current changes
            int nIndex = (int)m_CurrentTransformationItem.Tag; // nIndex must be valid to get this far
            // Guards against a Tag that no longer fits the full list.
            if (nIndex < 0 || nIndex >= m_AllTransformations.Count) { return; }

            // The result is ignored here; StoreCurrentChanges sets the error state itself.
            StoreCurrentChanges();
        }

        /// <summary>
        /// Reorders after a drag. The drop row position is translated to the target index in the
        /// full list.
        /// </summary>
        private void listViewTransformations_ItemDropped(object sender, ItemDroppedEventArgs e)
        {
            if (e.OriginalIndex == e.NewIndex) { return; }

            int nIndex = (int)e.Item.Tag;
            // The rows' Tags are sorted into visible full-list indices in list order, and the drop
            // position picks one of them. Example: Tags [0, 2, 5] and drop row 1 give target index
            // 2.
            int nNewIndex = listViewTransformations.Items.Cast<ListViewItem>().Select(Row => (int)Row.Tag).OrderBy(n => n).ElementAt(e.NewIndex);

            // Editing ends before the list indices shift.
            SetCurrentTransformation(null, null);

            if (MoveTransformation(nIndex, nNewIndex))
            {
                BuildTransformationsList();

                // After the move the dragged entry holds the target's index, so it appears at the
                // drop row. Example: tags [0, 2, 5], dragging row 0 to row 1 moves 0 to 2, and row
                // 1 then holds the dragged entry.
                listViewTransformations.Items[e.NewIndex].Selected = true;

                FlagChanges(true);
            }

        }

        /// <summary>
        /// Asks whether to save pending changes. It returns No when nothing is pending, Cancel when
        /// the user wants to stay or the save can't start, and otherwise the chosen button. If
        /// saving is locked by a name error, the user chooses between staying to fix it (Cancel)
        /// and leaving without saving (No).
        /// </summary>
        public DialogResult PromptSavePendingChange(bool bDisplayCancelButton = false, bool bCloseAfterSave = false)
        {
            if (!this.HasChanges) { return DialogResult.No; }

            // A disabled Save button means SetUiErrorState locked the form because the name is
            // invalid.
            if (!buttonSave.Enabled)
            {
                // We can't save right now because we have some bad values. This is a weird state that will hopefully not often
                // need to occur so we can use a default message here instead of thrugh localization.
                if (MessageBox.Show("Global Transformations UI is in a conflicted state.\n\nDo you want to correct it before leaving?", "Presto", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Set dialog result so not initial prompt will also appear.
                    this.DialogResult = DialogResult.Cancel;
                    return DialogResult.Cancel; // Cancel out so the user can fix the problems.
                }
                else
                {
                    this.DialogResult = DialogResult.No;
                    return DialogResult.No; // User doesn't want to fix things now we wont save and they can leave.
                }

            }

            string sPrompt = "There are pending changes to global transformations. Would you like to save them now?";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            if (bDisplayCancelButton)
            {
                buttons = MessageBoxButtons.YesNoCancel;
            }

            // Cancel is offered only when the caller can stop the action that is underway.
            DialogResult Result = MessageBox.Show(sPrompt, "Save Changes?", buttons);

            if (Result == DialogResult.Yes)
            {
                // The close-after-save callback closes the tab when the upload succeeds.
                if (bCloseAfterSave)
                {
                    if (!SaveChanges(SaveCompleteClose))
                    {
                        Result = DialogResult.Cancel;
                    }
                }
                else
                {
                    if (!SaveChanges(SaveComplete))
                    {
                        Result = DialogResult.Cancel;
                    }
                }
            }
            // Yes is returned once the upload has started; the upload result is not known at this
            // point.
            return Result;
        }

        /// <summary>
        /// Asks about pending changes when the form closes. Cancel keeps the form open. Yes also
        /// cancels this close, because SaveCompleteClose closes the tab after a successful save. No
        /// lets it close without saving.
        /// </summary>
        private void GlobalTransforms_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.HasChanges)
            {
                bool bDisplayCancelButton = true;  // can display cancel button
                bool bCloseAfterSave = true;       // closing the form after save
                DialogResult Result = PromptSavePendingChange(bDisplayCancelButton, bCloseAfterSave);

                // The Cancel branch returns before the handlers below are removed, so the open
                // form stays subscribed.
                if (Result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    this.DialogResult = DialogResult.Cancel;
                    return; // cancel, do not close app
                }
                else if (Result == DialogResult.Yes)
                {
                    // let save method handle any closing actions (form/app close)
                    e.Cancel = true;
                }
            }

            // Release reference held by ElementType Dialog Box event.
            CDynamicOptionsEditorForm.DynamicOptionsEditor.DynamicSelectOptionsSet -= new CDynamicOptionsEditorForm.SelectOptionsSetHandler(UpdateGridProperty);
            // Both editor events are static and hold a reference to this form. Removing a new
            // delegate works because delegates compare equal by target and method.
            CStaticOptionsEditorForm.StaticOptionsEditor.StaticSelectOptionsSet -= new CStaticOptionsEditorForm.SelectOptionsSetHandler(UpdateGridProperty);
        }

        /// <summary>
        /// Copies a check box change into the Enabled flag of the entry at the row's Tag. Changes
        /// made during loading or rebuilds are ignored.
        /// </summary>
        private void listViewTransformations_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (m_bTransformationsLoaded == false) { return; }

            int nIndex = (int)e.Item.Tag;
            // Tag gives the full-list index even while the filter hides other rows.
            m_AllTransformations[nIndex].Enabled = e.Item.Checked;
            FlagChanges(true);
        }

        /// <summary>
        /// Creates a blank transformation: with no element id it gets a contains match, and the
        /// empty element type selects Unchanged.
        /// </summary>
        private async void buttonNew_Click(object sender, EventArgs e)
        {
            string sElementId = "";
            string sElementType = "";
            CJSONString TransformationJson = new CJSONString();

            // The non-null empty JSON still becomes the one data entry of the new transformation.
            await CreateNewTransformation(sElementId, sElementType, TransformationJson);
            textBoxName.Focus();
        }

        /// <summary>
        /// Duplicates the selected entry under the first free numbered name and selects the copy.
        /// Example: copying "Header" while "Header (1)" exists gives "Header (2)".
        /// </summary>
        private void buttonCopy_Click(object sender, EventArgs e)
        {
            if (listViewTransformations.SelectedItems.Count == 0) { return; }

            int nIndex = (int)listViewTransformations.SelectedItems[0].Tag;
            if (nIndex < 0 || nIndex >= m_AllTransformations.Count) { return; }

            // A serialise and deserialise round trip gives a copy whose nested transformation data
            // isn't shared with the original.
            CGlobalTransformation Cpy = JsonConvert.DeserializeObject<CGlobalTransformation>(JsonConvert.SerializeObject(m_AllTransformations[nIndex]));
            string sBaseName = Cpy.Name;
            int nNewIndex = -1;

            int nCount = 1;
            // Each refused name raises the number by one; the loop ends when AddTransformation
            // accepts a name.
            while (nNewIndex < 0)
            {
                Cpy.Name = sBaseName + " (" + nCount.ToString() + ")";
                nNewIndex = AddTransformation(Cpy);
                ++nCount;
            }

            listViewTransformations.SelectedItems.Clear();
            // nNewIndex is the index in the full list; it is converted to a row position.
            int nFilteredIndex = GetFilteredTransformationListIndex(nNewIndex);
            if (nFilteredIndex >= 0)
            {
                listViewTransformations.Items[nFilteredIndex].Selected = true;
            }

            // focus on name so user can easily change it
            textBoxName.Focus();

            FlagChanges(true);
        }

        /// <summary>
        /// Removes the first selected entry from the full list, rebuilds the rows and selects the
        /// row at the same position. If that row no longer exists, row 0 is selected.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (listViewTransformations.SelectedItems.Count == 0) { return; }

            int nIndex = (int)listViewTransformations.SelectedItems[0].Tag;
            // The row position is saved before the rebuild, because removal shifts every later
            // entry's index.
            int nRow = listViewTransformations.SelectedItems[0].Index;
            if (nIndex < 0 || nIndex >= m_AllTransformations.Count) { return; }

            // Removal shifts every later index down by one; the rebuild gives the rows fresh Tags.
            m_AllTransformations.RemoveAt(nIndex);

            SetCurrentTransformation(null, null);
            BuildTransformationsList();

            // Example: deleting the last of three rows leaves two, so row 0 is selected.
            if (nRow < listViewTransformations.Items.Count)
            {
                listViewTransformations.Items[nRow].Selected = true;
            }
            else if (listViewTransformations.Items.Count > 0)
            {
                listViewTransformations.Items[0].Selected = true;
            }

            if (listViewTransformations.Items.Count == 0)
            {
                EnableUi(false);
            }

            FlagChanges(true);
        }

        /// <summary>
        /// Shared handler for most field changes. It keeps the Apply To and Replace controls
        /// consistent and schedules a store. Changes raised while ShowTransformation fills the
        /// controls are ignored.
        /// </summary>
        private void FieldChanged(object sender, EventArgs e)
        {
            if (m_bPopulatingTransformation) { return; }

            // Previous or next targets force "Replace Entire Text" and enable the element type
            // restriction.
            if (radioButtonApplyToPrevious.Checked || radioButtonApplyToNext.Checked)
            {
                comboBoxApplyToElementType.Enabled = true;
                radioButtonReplaceFound.Enabled = false;
                radioButtonReplaceFound.Checked = false;
                radioButtonReplaceAll.Checked = true;
            }
            else
            {
                // For the found element, "Replace found text only" follows the replace check box.
                comboBoxApplyToElementType.Enabled = false;
                radioButtonReplaceFound.Enabled = checkBoxReplace.Checked;

            }

            // Choosing None disables the element type combo and the property grid at once.
            EnableTransformationGrid(!radioButtonNoTransform.Checked);

            TriggerChangeCheck();
        }

        /// <summary>
        /// Reapplies the filter after typing pauses. If the current entry is now hidden, the first
        /// visible row is selected instead; with no rows, editing is disabled.
        /// </summary>
        private void textBoxFilter_DelayedTextChanged(object sender, EventArgs e)
        {
            BuildTransformationsList();

            // The rebuild clears the current row when the filter hides the current entry.
            if (m_CurrentTransformationItem == null && listViewTransformations.Items.Count > 0)
            {
                // The row is set without a transformation, so the selection handler sees nothing
                // to store and then loads this row.
                SetCurrentTransformation(listViewTransformations.Items[0], null);
                m_CurrentTransformationItem.Selected = true;
            }

            if (m_CurrentTransformationItem == null)
            {
                EnableUi(false);
            }
        }

        /// <summary>
        /// Checks whether any entry other than nExceptIndex has this name, ignoring case. -1
        /// excludes nothing. Two null names count as equal.
        /// </summary>
        private bool IsTransformationNameTaken(string sName, int nExceptIndex)
        {
            for (int i = 0; i < m_AllTransformations.Count; i++)
            {
                if (i != nExceptIndex && string.Equals(m_AllTransformations[i].Name, sName, StringComparison.OrdinalIgnoreCase)) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Gives the name used for display and for duplicate checks: Name if not empty, else
        /// FindText, else "". Example: Name "" and FindText "Total" give "Total".
        /// </summary>
        private string GetTransformationName(CGlobalTransformation Transformation)
        {
            string sName = string.Empty;

            if (Transformation != null && Transformation.Name != null && Transformation.Name.Length > 0)
            {
                sName = Transformation.Name;
            }
            else if (Transformation != null && Transformation.FindText != null && Transformation.FindText.Length > 0)
            {
                sName = Transformation.FindText;
            }
            return sName;
        }

        /// <summary>
        /// Keeps a row's check box unchanged while Ctrl or Shift is held, so a multi-select click
        /// doesn't also toggle Enabled.
        /// </summary>
        private void listViewTransformations_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // While performing a multiple selection we want to avoid instantly changing the check from the user's selection.
            if (((Control.ModifierKeys & Keys.Control) == Keys.Control) ||
                 ((Control.ModifierKeys & Keys.Shift) == Keys.Shift))
            {
                // Putting the current value back cancels the toggle before ItemChecked runs.
                e.NewValue = e.CurrentValue;
                return;
            }
        }

        /// <summary>
        /// Adds Ctrl+A select-all by selecting each row in turn.
        /// </summary>
        private void listViewTransformations_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl + A will select all elements on the list, this must be done manually since our ListView doesn't have this by default.
            if ((e.KeyCode == Keys.A) && ((Control.ModifierKeys & Keys.Control) == Keys.Control))
            {
                // Each selection raises SelectedIndexChanged. Once two rows are selected, Copy and
                // Delete are disabled and the editing controls keep the first row.
                foreach (ListViewItem item in listViewTransformations.Items)
                {
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        /// Writes the selected entries to a file chosen through Exporter, as an indented JSON
        /// array. Nothing is exported without a selection.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            if (listViewTransformations.SelectedItems.Count < 1)
            {
                MessageBox.Show("At least one transformation must be selected.", "Presto");
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            List<CGlobalTransformation> ExportList = new List<CGlobalTransformation>();
            foreach (ListViewItem item in listViewTransformations.SelectedItems)
            {
                // Tag gives the full-list entry; the export follows the order of SelectedItems.
                int nIndex = (int)item.Tag;
                ExportList.Add(m_AllTransformations[nIndex]);
            }

            // The same format as the saved file, so an exported file can be imported again.
            string sJson = JsonConvert.SerializeObject(ExportList, Formatting.Indented);

            Exporter Exporter = new Exporter();
            Exporter.FilePrefix = "global";
            Exporter.FileExt = "json";
            Exporter.Export(this, sJson);

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Merges entries from a chosen JSON file by name, after the user confirms. Entries replace
        /// existing ones with the same name, and entries the current filter hides are skipped. An
        /// empty result from the importer counts as a failure.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Please note that imported Transformations replace existing ones.\n\nDo you want to continue?", "Import", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            Importer Importer = new Importer();
            Importer.FileExt = "json";
            string sJson = Importer.Import(this);

            // The Length check comes first, so an empty result never reaches the parser.
            if (sJson.Length > 0 && ImportTransformations(sJson))
            {
                FlagChanges(true);
                MessageBox.Show("Transformations have been successfully imported.", "Presto");
                listViewTransformations.Focus();
            }
            else
            {
                MessageBox.Show("Unable to import new transformations.", "Presto");
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Finds the row whose Tag equals a full-list index by scanning the rows. Example: Tags [0,
        /// 2, 5] and index 5 give row 2; index 3 is hidden and gives -1, as does any negative
        /// index.
        /// </summary>
        public int GetFilteredTransformationListIndex(int nTransformationIndex)
        {
            if (nTransformationIndex < 0) { return -1; }
            foreach (ListViewItem item in listViewTransformations.Items)
            {
                // The Tag is unboxed as an int, so every row must carry an int Tag, as
                // SetTransformationItem sets.
                if ((int)item.Tag == nTransformationIndex)
                {
                    // item index is the index of the list
                    return item.Index;
                }
            }
            return -1;
        }
    }
}
