// Stand-in for the session engine (ixrinia.*) that obderio runs on: the fields of a screen. A field holds its value,
// position, colours and facets; no host field table is read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ixrinia.Fields;
using ixrinia.Fields.Interfaces;
using ixrinia.Objects;
using ixrinia.Runtime;
using ixrinia.Utilities;

namespace ixrinia.ApplicationContext
{
    /// <summary>The key sequences that the field actions send.</summary>
    public static class Actions
    {
        public const string HelpKeys = "{F4}";
        public const string FindKeys = "{F8}";
        public const string GoToKeys = "{F9}";
        public const string JumpNextKeys = "{F12}";
    }

    /// <summary>A field of a screen.</summary>
    public class Field : IField
    {
        private string m_Text = string.Empty;

        public Field(ControlType type)
        {
            Type = type;
        }

        public int ID { get; internal set; }
        public string Name { get; set; }
        public ControlType Type { get; }
        public IScreen Screen { get; internal set; }
        /// <summary>The container field (tab page, group, panel) or null on the screen itself.</summary>
        public IField FieldParent { get; internal set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int ZOrder { get; set; }
        public int TabIndex { get; set; }
        public bool TabStop { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public string CssClass { get; set; } = string.Empty;
        public string CssDisplayCategoryName { get; set; } = string.Empty;
        public LookColor BackColor { get; set; }
        public LookColor ForeColor { get; set; }
        public BackStyle BackStyle { get; set; } = BackStyle.Transparent;
        public string FontName { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool FontUnderline { get; set; }
        public FieldFormatWord FFW { get; set; } = new FieldFormatWord { IsFieldExitRequired = true };
        public bool IsAutoEnter => FFW != null && FFW.IsAutoEnter;
        public FieldLayout Layout { get; } = new FieldLayout();
        public string ToolTipText { get; set; }
        /// <summary>The variable the field's text is written to by Screen.AssignVariables.</summary>
        public Variable BoundVariable { get; set; }
        public ObjectMetaInfo ObjectMetaInfo => ObjectMetaInfoRegistry.Get(this);

        public virtual string Text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>Queues the keys of a field action to the screen, as if typed in this field.</summary>
        public void SendActionKey(string keys)
        {
            (Screen as Screen)?.QueueKeys(keys, this);
        }

        public bool HasPropertyValue(string propertyName)
        {
            object value;
            return ObjectMetaInfo.TryGetProperty(this, propertyName, out value) && value != null && !(value is string text && text.Length == 0);
        }

        public bool HasPropertyValue(ushort propertyCode)
        {
            PropertyMetaInfo property = ObjectMetaInfo.Properties.Find(p => p.PropertyCode == propertyCode);
            return property != null && HasPropertyValue(property.Name);
        }

        public object GetPropertyValue(PropertyMetaInfo property)
        {
            return property.GetValue(this);
        }


        public void SetPropertyValue(PropertyMetaInfo property, object value)
        {
            property.SetValue(this, value);
        }

        public override string ToString()
        {
            return Name + " (" + Type + ")";
        }
    }

    /// <summary>A field that takes text: checks it against its length and numeric format.</summary>
    public class TextField : Field, ITextFacet
    {
        public TextField(ControlType type) : base(type) { }

        public int MaxLength { get; set; } = -1;
        public Format Format { get; set; }
        public bool Uppercase { get; set; }
        public bool ReadOnly { get; set; }
        public string Placeholder { get; set; }
        public InputType InputType { get; set; } = InputType.Text;
        public string NonParsableString { get; private set; }

        public bool TryParse(ref string text)
        {
            text = (text ?? string.Empty).Trim();
            if (Uppercase)
                text = text.ToUpperInvariant();
            if (Format == Format.FormatNumeric)
            {
                double number;
                if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out number))
                    return false;
                text = number.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
            return true;
        }

        public bool Validate(ref string text)
        {
            NonParsableString = null;
            text = text ?? string.Empty;
            if (MaxLength > 0 && text.Length > MaxLength)
            {
                NonParsableString = "The value is longer than " + MaxLength + " characters.";
                return false;
            }
            double number;
            if (Format == Format.FormatNumeric && text.Trim().Length > 0 && !double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out number))
            {
                NonParsableString = "'" + text + "' is not a number.";
                return false;
            }
            return true;
        }
    }

    public class LabelField : Field, ILabelField
    {
        public LabelField() : base(ControlType.Label) { }
        public Alignment Alignment { get; set; } = Alignment.MiddleLeft;
        public bool AllowHtml { get; set; }
        public bool Blink { get; set; }
        public string BuddyControl { get; set; }
        public string Hyperlink { get; set; }
        public string OnClick { get; set; }
        public string OnDblClick { get; set; }
        public bool TakeFocusOnClick { get; set; }
        public bool UseHoverColor { get; set; }
        public bool UseMnemonic { get; set; } = true;
        public bool WordWrap { get; set; }
        public TextStyle TextStyle { get; set; }
        public void SetBuddyValue() => Buddy.SetValue(this, BuddyControl);
    }

    /// <summary>A host data field (an entry or output field of the host screen).</summary>
    public class DataField : TextField, IDataField
    {
        public DataField() : base(ControlType.TextBox) { }
    }

    public class TextBoxField : TextField, ITextBoxField
    {
        public TextBoxField() : base(ControlType.MultiLineTextBox) { }
        public bool IsPassword { get; set; }
        public bool MultiLine { get; set; }
        public string OnChange { get; set; }
    }

    public class CommandButtonField : Field, ICommandButtonField
    {
        public CommandButtonField() : base(ControlType.CommandButton) { }
        public Alignment Alignment { get; set; } = Alignment.MiddleCenter;
        public bool Blink { get; set; }
        public LookColor BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public BorderStyle BorderStyle { get; set; } = BorderStyle.Raised;
        public string BuddyControl { get; set; }
        public string DisabledPicture { get; set; }
        public string DownPicture { get; set; }
        public string HoverPicture { get; set; }
        public bool IsHyperlink { get; set; }
        public string OnClick { get; set; }
        public string Picture { get; set; }
        public PictureAlignment PictureAlignment { get; set; }
        public PictureColor PictureColor { get; set; }
        public int PictureOpacity { get; set; } = 100;
        public PictureSize PictureSize { get; set; }
        public bool TakeFocusOnClick { get; set; } = true;
        public bool UseMnemonic { get; set; } = true;
        public bool WordWrap { get; set; }
        public void SetBuddyValue() => Buddy.SetValue(this, BuddyControl);
    }

    public class CheckBoxField : Field, ICheckBoxField
    {
        public CheckBoxField() : base(ControlType.CheckBox) { }
        public bool Blink { get; set; }
        public string BuddyControl { get; set; }
        public bool IsChecked { get; set; }
        public string OnChange { get; set; }
        public string OnClick { get; set; }
        public string OnGotFocus { get; set; }
        public bool TakeFocusOnClick { get; set; } = true;
        public bool UseMnemonic { get; set; } = true;
        public void SetBuddyValue() => Buddy.SetValue(this, IsChecked ? "1" : "0");
    }

    /// <summary>The option buttons of one group on a screen.</summary>
    public class OptionButtonGroup
    {
        public OptionButtonGroup(string groupName, IEnumerable<IOptionButtonField> optionButtons)
        {
            GroupName = groupName;
            OptionButtons = optionButtons.ToList();
        }

        public string GroupName { get; }
        public IList<IOptionButtonField> OptionButtons { get; }
        /// <summary>The caption of the button that is on, or null.</summary>
        public string Value => OptionButtons.FirstOrDefault(o => o.Value)?.Caption;
    }

    public class OptionButtonField : Field, IOptionButtonField
    {
        private bool m_Value;

        public OptionButtonField() : base(ControlType.OptionButton) { }
        public bool Blink { get; set; }
        public string BuddyControl { get; set; }
        public string GroupName { get; set; } = string.Empty;
        public bool TakeFocusOnClick { get; set; } = true;
        public bool UseMnemonic { get; set; } = true;
        public string OnClick { get; set; }

        /// <summary>On: turning one button on turns the others of its group off.</summary>
        public bool Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                if (value && Screen != null)
                {
                    foreach (OptionButtonField other in Screen.Controls.OfType<OptionButtonField>().Where(o => o != this && o.GroupName == GroupName))
                        other.m_Value = false;
                }
            }
        }

        public void SetBuddyValue() => Buddy.SetValue(this, Caption);

        public static IEnumerable<OptionButtonGroup> OptionButtonGroups(IScreen screen)
        {
            return screen.Controls.OfType<IOptionButtonField>().GroupBy(o => o.GroupName).Select(g => new OptionButtonGroup(g.Key, g));
        }
    }

    /// <summary>A drop-down list: description and value pairs.</summary>
    public class ComboBoxField : TextField, IComboBoxField
    {
        public ComboBoxField() : base(ControlType.NumericComboBox) { }
        public string Description => ListIndex >= 0 && ListIndex < CombinedList.Count ? CombinedList[ListIndex].Value : string.Empty;
        public bool IsTwoColumnMode { get; set; }
        public string OnDropDown { get; set; }
        public bool ShowOnlyDescriptions { get; set; }
        public ComboBoxStyle Style { get; set; }
        public IList<KeyValuePair<string, string>> CombinedList { get; } = new List<KeyValuePair<string, string>>();
        public int ListIndex
        {
            get { return CombinedList.ToList().FindIndex(p => p.Key == Text); }
            set { Text = value >= 0 && value < CombinedList.Count ? CombinedList[value].Key : string.Empty; }
        }
    }

    public class DateComboField : TextField, IDateComboField
    {
        public DateComboField() : base(ControlType.ComboBox) { }
        public string DisplayDateFormat { get; set; } = "dd/mm/yyyy";
        public string OnDropDown { get; set; }

        public DateTime SelectedDate
        {
            get
            {
                DateTime date;
                return DateTime.TryParseExact(Text, DisplayDateFormat.ConvertToDotNetFormatString(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date) ? date : DateTime.MinValue;
            }
            set { Text = value.ToString(DisplayDateFormat.ConvertToDotNetFormatString(), System.Globalization.CultureInfo.InvariantCulture); }
        }
    }

    public class NumericComboField : TextField, INumericComboField
    {
        public NumericComboField() : base(ControlType.NumericUpDown)
        {
            Format = Format.FormatNumeric;
        }
    }

    public class ListBoxField : TextField, IListBoxField
    {
        public ListBoxField() : base(ControlType.ListBox) { }
        public IList<KeyValuePair<string, string>> CombinedList { get; } = new List<KeyValuePair<string, string>>();
        public int ListIndex
        {
            get { return CombinedList.ToList().FindIndex(p => p.Key == Text); }
            set { Text = value >= 0 && value < CombinedList.Count ? CombinedList[value].Key : string.Empty; }
        }
    }

    /// <summary>A field holding other fields.</summary>
    public class ContainerField : Field, IControlCanvas
    {
        public ContainerField(ControlType type) : base(type) { }
        public IList<IField> Children { get; } = new List<IField>();
    }

    public class FrameField : Field, IFrameField
    {
        public FrameField() : base(ControlType.Frame) { }
        public bool Blink { get; set; }
        public PictureColor PictureColor { get; set; }
        public int PictureOpacity { get; set; } = 100;
        public FrameStyle Style { get; set; }
        public bool UseMnemonic { get; set; } = true;
    }

    public class PanelField : ContainerField, IPanelField
    {
        public PanelField() : base(ControlType.Panel) { }
    }

    public class ContentPlaceholderField : ContainerField, IContentPlaceholderField
    {
        public ContentPlaceholderField() : base(ControlType.ContentPlaceholder) { }
        public bool Transparent { get; set; }
    }

    public class PictureBoxField : Field, IPictureBoxField
    {
        public PictureBoxField() : base(ControlType.PictureBox) { }
        public string BuddyControl { get; set; }
        public string DisabledPicture { get; set; }
        public string DownPicture { get; set; }
        public string HoverPicture { get; set; }
        public string Hyperlink { get; set; }
        public string OnClick { get; set; }
        public string Picture { get; set; }
        public PictureColor PictureColor { get; set; }
        public int PictureOpacity { get; set; } = 100;
        public bool TakeFocusOnClick { get; set; }
        public void SetBuddyValue() => Buddy.SetValue(this, Picture);
    }

    public class MenuButtonField : Field, IMenuButtonField
    {
        public MenuButtonField() : base(ControlType.MenuButton) { }
        public bool Blink { get; set; }
        public string BuddyControl { get; set; }
        public string Hyperlink { get; set; }
        public string OnClick { get; set; }
        public bool TakeFocusOnClick { get; set; } = true;
        public bool UseMnemonic { get; set; } = true;
        public void SetBuddyValue() => Buddy.SetValue(this, Caption);
    }

    public class ProgressBarField : Field, IProgressBarField
    {
        public ProgressBarField() : base(ControlType.ProgressBar) { }
    }

    public class TrackBarField : Field, ITrackBarField
    {
        public TrackBarField() : base(ControlType.TrackBar) { }
    }

    public class UpDownField : Field, IUpDownField
    {
        public UpDownField() : base(ControlType.UpDown) { }
        public string BuddyControl { get; set; }
        public string BuddyProperty { get; set; } = "Text";
        public UpDownOrientation Orientation { get; set; }
    }

    public class HtmlField : Field, IHtmlField
    {
        public HtmlField() : base(ControlType.Html) { }
        public string Html { get => Text; set => Text = value; }
    }

    public class IframeField : Field, IIframeField
    {
        public IframeField() : base(ControlType.Iframe) { }
    }

    public class GoogleMapField : Field, IGoogleMapField
    {
        public GoogleMapField() : base(ControlType.GoogleMap) { }
    }

    public class GoogleBarChartField : Field, IGoogleBarChartField
    {
        public GoogleBarChartField() : base(ControlType.GoogleBarChart) { }
    }

    public class GooglePieChartField : Field, IGooglePieChartField
    {
        public GooglePieChartField() : base(ControlType.GooglePieChart) { }
    }

    /// <summary>A function key shown on the screen; clicking it sends its key.</summary>
    public class FunctionKeyField : Field, IFunctionKeyField
    {
        public FunctionKeyField(FunctionKey outputKey) : base(ControlType.FunctionKey)
        {
            OutputKey = outputKey;
        }

        public FunctionKey OutputKey { get; }
        /// <summary>The key is sent by the field itself (no OnClick handler needed).</summary>
        public bool SendKey { get; set; } = true;
        public string OnClick { get; set; }

        public string CreateCssClassName(string prefix)
        {
            return (prefix ?? string.Empty) + OutputKey.ToString().ToLowerInvariant();
        }
    }

    public class TabControlField : Field, ITabControlField
    {
        public TabControlField() : base(ControlType.TabControl) { }
        public int ActivePageIndex { get; set; }
        public TabAlignment Alignment { get; set; }
        public string OnSelChanged { get; set; }
        public string OnSelChanging { get; set; }
        public IList<ITabPageField> TabPages { get; } = new List<ITabPageField>();

        public TabPageField AddPage(string caption)
        {
            var page = new TabPageField(this, TabPages.Count) { Caption = caption, Screen = Screen, FieldParent = this, Width = Width, Height = Height };
            ((Screen)Screen)?.Register(page);
            TabPages.Add(page);
            return page;
        }
    }

    public class TabPageField : ContainerField, ITabPageField
    {
        public TabPageField(ITabControlField parent, int index) : base(ControlType.TabPage)
        {
            Parent = parent;
            Index = index;
        }

        public int Index { get; }
        public ITabControlField Parent { get; }
        public LookColor HoverColor { get; set; }
        public LookColor SelectedForeColor { get; set; } = new LookColor(0, 0, 0);
        public LookColor TabColor { get; set; }
        public PictureAlignment PictureAlignment { get; set; }
        public PictureColor PictureColor { get; set; }
        public int PictureOpacity { get; set; } = 100;
        public PictureSize PictureSize { get; set; }
        public PictureTile PictureTile { get; set; }
        public string Picture { get; set; }
    }

    public class SmartNavField : Field, ISmartNavField
    {
        public SmartNavField() : base(ControlType.SmartNav) { }
        public int ActiveGroupIndex { get; set; }
        public LookColor BorderColor { get; set; }
        public IList<ISmartNavGroupField> Groups { get; } = new List<ISmartNavGroupField>();

        public SmartNavGroupField AddGroup(string caption)
        {
            var group = new SmartNavGroupField(Groups.Count) { Caption = caption, Screen = Screen, FieldParent = this };
            ((Screen)Screen)?.Register(group);
            Groups.Add(group);
            return group;
        }
    }

    public class SmartNavGroupField : ContainerField, ISmartNavGroupField
    {
        public SmartNavGroupField(int index) : base(ControlType.SmartNavGroup)
        {
            Index = index;
        }

        public int Index { get; }
        public LookColor ButtonBackColor { get; set; } = new LookColor("#7EA6E1");
        public LookColor ButtonForeColor { get; set; } = new LookColor(0, 0, 0);
        public LookColor ButtonSelectedColor { get; set; } = new LookColor("#7EA6E1");
    }

    /// <summary>Writes a field's value to the field its BuddyControl names.</summary>
    internal static class Buddy
    {
        public static void SetValue(Field field, string value)
        {
            string buddyName = (field as IBuddyFacet)?.BuddyControl;
            if (string.IsNullOrEmpty(buddyName) || field.Screen == null)
                return;
            if (field.Screen.FindFieldByName(buddyName) is Field buddy)
                buddy.Text = value;
        }
    }

    /// <summary>Creates the field class of each control type.</summary>
    public static class FieldFactory
    {
        static FieldFactory()
        {
            ObjectMetaInfoRegistry.ControlTypeResolver = type => Create(type).GetType();
        }

        internal static void EnsureRegistered()
        {
        }

        public static Field Create(ControlType type)
        {
            switch (type)
            {
                case ControlType.Label:
                case ControlType.CtStatic:
                case ControlType.AkrobatReader:
                    return new LabelField();
                case ControlType.TextBox:
                    return new DataField();
                case ControlType.Textbox:
                case ControlType.MultiLineTextBox:
                case ControlType.CtPbsEntryField:
                    return new TextBoxField { MultiLine = type == ControlType.MultiLineTextBox };
                case ControlType.CommandButton:
                case ControlType.Button:
                case ControlType.CtPushButton:
                    return new CommandButtonField();
                case ControlType.CheckBox:
                    return new CheckBoxField();
                case ControlType.OptionButton:
                    return new OptionButtonField();
                case ControlType.NumericComboBox:
                    return new ComboBoxField();
                case ControlType.ComboBox:
                    return new DateComboField();
                case ControlType.NumericUpDown:
                    return new NumericComboField();
                case ControlType.ListBox:
                    return new ListBoxField();
                case ControlType.Frame:
                    return new FrameField();
                case ControlType.Panel:
                    return new PanelField();
                case ControlType.ContentPlaceholder:
                    return new ContentPlaceholderField();
                case ControlType.Picture:
                case ControlType.PictureBox:
                    return new PictureBoxField();
                case ControlType.MenuButton:
                    return new MenuButtonField();
                case ControlType.ProgressBar:
                    return new ProgressBarField();
                case ControlType.TrackBar:
                    return new TrackBarField();
                case ControlType.UpDown:
                    return new UpDownField();
                case ControlType.Html:
                    return new HtmlField();
                case ControlType.Iframe:
                    return new IframeField();
                case ControlType.GoogleMap:
                    return new GoogleMapField();
                case ControlType.GoogleBarChart:
                    return new GoogleBarChartField();
                case ControlType.GooglePieChart:
                    return new GooglePieChartField();
                case ControlType.TabControl:
                    return new TabControlField();
                case ControlType.SmartNav:
                    return new SmartNavField();
                case ControlType.DataGrid:
                    return new DataGridField();
                default:
                    return new Field(type);
            }
        }
    }
}
