// Stand-in for the session engine (ixrinia.*) that obderio runs on: the field enumerations and field interfaces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using ixrinia.Objects;
using ixrinia.Utilities;

namespace ixrinia.Fields
{
    public enum ControlType
    {
        Unknown, Label, TextBox, Textbox, MultiLineTextBox, CommandButton, Button, CheckBox, OptionButton, ComboBox, NumericComboBox,
        ListBox, CheckedListBox, Frame, Panel, Picture, PictureBox, DataGrid, TabControl, SmartNav, MenuButton, ProgressBar,
        TrackBar, UpDown, NumericUpDown, Html, Iframe, GoogleMap, GoogleBarChart, GooglePieChart, AkrobatReader, ContentPlaceholder,
        CtStatic, CtPbsEntryField, CtPushButton, FunctionKey, TabPage, SmartNavGroup
    }

    public enum Alignment
    {
        TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight,
        LeftTop, LeftCenter, LeftBottom, CenterRight, Numeric
    }

    public enum SimpleAlignment { Left, Center, Right }

    public enum DataGridAlignment { Left, Center, Right, Middle }

    public enum TabAlignment { Top, Bottom, Left, Right }

    public enum UpDownOrientation { Vertical, Horizontal }

    public enum BackStyle { Transparent, Opaque, BackDithered }

    public enum BorderStyle { None, Solid, Dotted, FlatThin, Raised, RaisedThin, RaisedSemiThick, RaisedThick, Sunken, SunkenThin, SunkenSemiThick, SunkenThick }

    public enum ComboBoxStyle { DropDown, List }

    public enum DataGridCellType { Text, Custom, HTML }

    public enum FrameStyle { Area, Separator }

    public enum TextStyle { Standard, Raised, Sunken, DropShadow }

    public enum ShowScroll { DoNot, ShowAsRequired, Always }

    public enum InputType { Undefined, Text, EmailAddress, Number, PhoneNumber, Search, URL }

    public enum PictureAlignment { TopLeft, TopCenter, TopRight, RightTop, RightMiddle, RightBottom, BottomLeft, BottomCenter, BottomRight, TopCentre }

    public enum PictureColor { Color, BlackAndWhite, Ghosted, Hidden }

    public enum PictureSize { Natural, Actual }

    public enum PictureTile { None, Tile, TileHorizontal, TileVertical }

    public enum Format { FormatNone, FormatText, FormatNumeric, FormatDate, FormatTime, FormatCurrency }

    public enum DBServerType { None, SqlServer, Odbc, OleDb, Oracle }

    public enum FunctionKey
    {
        F01, F02, F03, F04, F05, F06, F07, F08, F09, F10, F11, F12, F13, F14, F15, F16, F17, F18, F19, F20, F21, F22, F23, F24,
        ATTN, HELP, NEXT, PREV, PA1, PA2, PA3, PRINT, RETURN, SYSREQ
    }

    /// <summary>The codes of the field properties and events that the event queue raises.</summary>
    public enum FieldPropertyCodes
    {
        None = 0,
        ForeColor = 105, BackColor = 106,
        OnClick = 300, OnDblClick, OnChange, OnGotFocus, OnLostFocus, OnAction, OnActionF7, OnActionF8, OnActionF9, OnActionF12,
        OnActionQueryF7, OnActionQueryF8, OnEditOpen, OnSelChanging, OnSelChanged, OnDropDown
    }

    /// <summary>The codes of the screen events (209 to 212 are the ones a client may raise).</summary>
    public enum ScreenPropertyCodes
    {
        None = 0,
        OnLoad = 209, OnUnload = 210, OnActivate = 211, OnDeactivate = 212
    }

    /// <summary>The format word of a host field.</summary>
    public class FieldFormatWord
    {
        public bool IsAutoEnter { get; set; }
        public bool IsFieldExitRequired { get; set; }
        public bool IsMandatoryEnter { get; set; }
        public bool IsMonocase { get; set; }
    }

    public class FieldTextInvalidException : Exception
    {
        public FieldTextInvalidException(string message) : base(message) { }
    }

    /// <summary>The font of a field and the measure of a text in it.</summary>
    public class FieldLayout
    {
        public IList<string> FontFamilies { get; } = new List<string> { "Courier New", "monospace" };
        public int FontSize { get; set; } = 10;

        public Size CalculateTextSize(string text)
        {
            string[] lines = (text ?? string.Empty).Split('\n');
            int longest = 0;
            foreach (string line in lines)
                longest = Math.Max(longest, line.Length);
            // A fixed-pitch cell is about 0.6 of the point size wide and 1.2 high, at 96 dpi (4/3 px a point).
            return new Size((int)Math.Ceiling(longest * FontSize * 0.6 * 4 / 3), (int)Math.Ceiling(lines.Length * FontSize * 1.2 * 4 / 3));
        }
    }

    public interface IObjectAccessor
    {
        bool HasPropertyValue(string propertyName);
        bool HasPropertyValue(ushort propertyCode);
        object GetPropertyValue(PropertyMetaInfo property);
        void SetPropertyValue(PropertyMetaInfo property, object value);
    }

    public interface IBackColorFacet
    {
        LookColor BackColor { get; }
        BackStyle BackStyle { get; }
    }

    public interface IColorsFacet : IBackColorFacet
    {
        LookColor ForeColor { get; }
    }

    public interface IFontFacet
    {
        string FontName { get; set; }
        bool FontBold { get; }
        bool FontItalic { get; }
        bool FontUnderline { get; }
        FieldLayout Layout { get; }
    }

    public interface ICaptionFacet
    {
        string Caption { get; }
    }

    public interface ITextFacet
    {
        string Text { get; set; }
        string NonParsableString { get; }
        bool TryParse(ref string text);
        bool Validate(ref string text);
    }

    public interface IBuddyFacet
    {
        string BuddyControl { get; }
        void SetBuddyValue();
    }

    public interface IField : IObjectAccessor, IColorsFacet, IFontFacet
    {
        int ID { get; }
        string Name { get; }
        ControlType Type { get; }
        IScreen Screen { get; }
        int Left { get; }
        int Top { get; }
        int Width { get; }
        int Height { get; }
        int ZOrder { get; }
        int TabIndex { get; }
        bool TabStop { get; }
        bool Enabled { get; }
        bool Visible { get; }
        string CssClass { get; set; }
        string CssDisplayCategoryName { get; }
        FieldFormatWord FFW { get; }
        bool IsAutoEnter { get; }
        ObjectMetaInfo ObjectMetaInfo { get; }
    }

    public interface IControlCollection : IEnumerable<IField>
    {
        IField Add(string name, ControlType type, string text, int left, int top, int width, int height);
    }

    public interface IScreen : Interfaces.IControlCanvas, IObjectAccessor
    {
        string Name { get; set; }
        string Title { get; }
        string CssClass { get; set; }
        IScreenID ScreenID { get; }
        bool Popup { get; }
        bool MasterForm { get; }
        bool Transitional { get; }
        IField ActiveControl { get; }
        IControlCollection Controls { get; }
        IEnumerable FunctionKeys { get; }
        LookColor BackColor { get; }
        string Message { get; }
        LookColor MessageColor { get; }
        bool HasScrollDown { get; }
        bool HasScrollUp { get; }
        int Width { get; }
        int Height { get; }
        int CCSID { get; }
        int PsCols { get; }
        string Picture { get; }
        PictureColor PictureColor { get; }
        int PictureOpacity { get; }
        ScreenLayout ScreenLayout { get; }
        IField FindFieldById(uint id);
        IField FindFieldByName(string name);
    }

    public interface IScreenID
    {
        string Name { get; }
    }

    public class ScreenLayout
    {
        public Interfaces.Thickness Padding { get; set; }
    }

    public interface ILabelField : IField, ICaptionFacet, IBuddyFacet, IFontFacet
    {
        Alignment Alignment { get; }
        bool AllowHtml { get; }
        bool Blink { get; }
        string Hyperlink { get; }
        string OnClick { get; }
        string OnDblClick { get; }
        bool TakeFocusOnClick { get; }
        string ToolTipText { get; }
        bool UseHoverColor { get; }
        bool UseMnemonic { get; }
        bool WordWrap { get; }
    }

    public interface IDataField : IField, ITextFacet, IFontFacet
    {
    }

    public interface ITextBoxField : IField, ITextFacet, IFontFacet
    {
        Format Format { get; }
        InputType InputType { get; }
        bool IsPassword { get; }
        int MaxLength { get; }
        bool MultiLine { get; set; }
        string Placeholder { get; }
        bool ReadOnly { get; set; }
        string ToolTipText { get; }
        bool Uppercase { get; }
    }

    public interface ICommandButtonField : IField, ICaptionFacet, IBuddyFacet, IFontFacet
    {
        Alignment Alignment { get; }
        bool Blink { get; }
        LookColor BorderColor { get; }
        int BorderWidth { get; }
        string DisabledPicture { get; }
        string DownPicture { get; }
        string HoverPicture { get; }
        bool IsHyperlink { get; }
        string OnClick { get; set; }
        string Picture { get; }
        PictureAlignment PictureAlignment { get; }
        PictureColor PictureColor { get; }
        int PictureOpacity { get; }
        PictureSize PictureSize { get; }
        bool TakeFocusOnClick { get; }
        string ToolTipText { get; }
        bool UseMnemonic { get; }
        bool WordWrap { get; }
    }

    public interface ICheckBoxField : IField, ICaptionFacet, IBuddyFacet, IFontFacet
    {
        bool Blink { get; }
        bool IsChecked { get; set; }
        string OnChange { get; }
        string OnClick { get; }
        string OnGotFocus { get; }
        bool TakeFocusOnClick { get; }
        string ToolTipText { get; }
        bool UseMnemonic { get; }
    }

    public interface IOptionButtonField : IField, ICaptionFacet, IBuddyFacet, IFontFacet
    {
        bool Blink { get; }
        string GroupName { get; }
        bool TakeFocusOnClick { get; }
        string ToolTipText { get; }
        bool UseMnemonic { get; }
        bool Value { get; set; }
    }

    public interface IComboBoxField : IField, ITextFacet, IFontFacet
    {
        string Description { get; }
        InputType InputType { get; }
        bool IsTwoColumnMode { get; }
        int MaxLength { get; }
        string OnDropDown { get; }
        string Placeholder { get; }
        bool ReadOnly { get; }
        bool ShowOnlyDescriptions { get; }
        ComboBoxStyle Style { get; }
        string ToolTipText { get; }
        bool Uppercase { get; }
    }

    public interface IDateComboField : IField, ITextFacet, IFontFacet
    {
        string DisplayDateFormat { get; }
        string OnDropDown { get; }
        string Placeholder { get; }
        DateTime SelectedDate { get; set; }
        string ToolTipText { get; }
        bool Uppercase { get; }
    }

    public interface INumericComboField : IField, ITextFacet, IFontFacet
    {
        Format Format { get; }
        int MaxLength { get; }
        bool ReadOnly { get; }
        string ToolTipText { get; }
        bool Uppercase { get; }
    }

    public interface IListBoxField : IField, ITextFacet, IFontFacet
    {
        IList<KeyValuePair<string, string>> CombinedList { get; }
        int ListIndex { get; set; }
        string ToolTipText { get; }
    }

    public interface IFrameField : IField, ICaptionFacet, IFontFacet
    {
        bool Blink { get; }
        PictureColor PictureColor { get; }
        int PictureOpacity { get; }
        FrameStyle Style { get; }
        string ToolTipText { get; }
        bool UseMnemonic { get; }
    }

    public interface IPanelField : IField, Interfaces.IControlCanvas
    {
        string ToolTipText { get; }
    }

    public interface IContentPlaceholderField : IField, Interfaces.IControlCanvas
    {
        bool Transparent { get; }
    }

    public interface IPictureBoxField : IField, IBuddyFacet
    {
        string DisabledPicture { get; }
        string DownPicture { get; }
        string HoverPicture { get; }
        string Hyperlink { get; }
        string OnClick { get; }
        string Picture { get; set; }
        PictureColor PictureColor { get; }
        int PictureOpacity { get; }
        bool TakeFocusOnClick { get; }
        string ToolTipText { get; }
    }

    public interface IMenuButtonField : IField, ICaptionFacet, IBuddyFacet, IFontFacet
    {
        bool Blink { get; }
        string Hyperlink { get; }
        bool TakeFocusOnClick { get; }
        string ToolTipText { get; }
        bool UseMnemonic { get; }
    }

    public interface IProgressBarField : IField { }

    public interface ITrackBarField : IField
    {
        string ToolTipText { get; }
    }

    public interface IUpDownField : IField
    {
        string BuddyControl { get; }
        string BuddyProperty { get; }
        UpDownOrientation Orientation { get; }
        string ToolTipText { get; }
    }

    public interface IHtmlField : IField
    {
        string Html { get; }
    }

    public interface IIframeField : IField { }

    public interface IGoogleMapField : IField { }

    public interface IGoogleBarChartField : IField { }

    public interface IGooglePieChartField : IField { }

    public interface IFunctionKeyField : IField
    {
        FunctionKey OutputKey { get; }
        bool SendKey { get; }
        string Text { get; }
        string OnClick { get; }
        string CreateCssClassName(string prefix);
    }

    public interface ITabControlField : IField
    {
        int ActivePageIndex { get; set; }
        TabAlignment Alignment { get; }
        string OnSelChanged { get; }
        string OnSelChanging { get; }
        IList<ITabPageField> TabPages { get; }
    }

    public interface ITabPageField : IField, ICaptionFacet, Interfaces.IControlCanvas
    {
        int Index { get; }
        ITabControlField Parent { get; }
        LookColor HoverColor { get; }
        LookColor SelectedForeColor { get; }
        LookColor TabColor { get; }
        PictureAlignment PictureAlignment { get; }
        PictureColor PictureColor { get; }
        int PictureOpacity { get; }
        PictureSize PictureSize { get; }
        PictureTile PictureTile { get; }
        string ToolTipText { get; }
    }

    public interface ISmartNavField : IField
    {
        int ActiveGroupIndex { get; set; }
        LookColor BorderColor { get; }
        IList<ISmartNavGroupField> Groups { get; }
        string ToolTipText { get; }
    }

    public interface ISmartNavGroupField : IField, ICaptionFacet, Interfaces.IControlCanvas
    {
        int Index { get; }
        LookColor ButtonBackColor { get; }
        LookColor ButtonForeColor { get; }
        LookColor ButtonSelectedColor { get; }
        string ToolTipText { get; }
    }
}

namespace ixrinia.Fields.Interfaces
{
    public interface IControlCanvas
    {
        IList<IField> Children { get; }
    }

    public struct Thickness
    {
        public Thickness(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }
}

namespace ixrinia.Fields
{
    public interface IDataGridColumn
    {
        int Index { get; }
        string Name { get; }
        string Text { get; }
        int Width { get; }
        bool Visible { get; }
        bool Enabled { get; }
        bool AllowSort { get; }
        DataGridAlignment Alignment { get; }
        LookColor HeadingBackColor { get; }
        LookColor HeadingForeColor { get; }
        int UnfoldedHostColumn { get; }
        bool HasPropertyValue(string propertyName);
    }

    public interface IDataGridRow : IEnumerable<IDataGridCell>
    {
        int Index { get; }
        bool Header { get; }
        bool IsAlternate { get; }
        LookColor BackColor { get; }
        LookColor ForeColor { get; }
        IDataGridCell this[IDataGridColumn column] { get; }
        IDataGridCell FindCellByColumnIndex(int columnIndex);
        LookColor ResolveBackColor(bool selected);
        LookColor ResolveForeColor(bool selected);
        bool HasPropertyValue(string propertyName);
    }

    public interface IDependentCell
    {
        bool ManualInput { get; set; }
    }

    public interface IDataGridCell
    {
        int FieldID { get; }
        int RowIndex { get; }
        IDataGridRow RowPtr { get; }
        IDataGridColumn ColumnPtr { get; }
        string Text { get; set; }
        DataGridCellType Type { get; }
        DataGridAlignment Alignment { get; }
        LookColor BackColor { get; }
        LookColor ForeColor { get; }
        string CssClass { get; }
        int DecimalPlaces { get; }
        Format Format { get; }
        int HostColumn { get; }
        int Length { get; }
        bool ReadOnly { get; }
        bool UpperCase { get; }
        bool Visible { get; }
        LookColor ResolveBackColor(bool selected);
        LookColor ResolveForeColor(bool selected);
        bool HasPropertyValue(string propertyName);
        IDependentCell AsDependent();
    }

    public interface IDataGridField : IField
    {
        IList<IDataGridColumn> Columns { get; }
        IList<IDataGridRow> Rows { get; }
        IDataGridColumn OptionColumn { get; }
        int ActivePage { get; }
        int BlockSize { get; }
        int MaxPages { get; }
        bool IsPaged { get; }
        bool IsScrollable { get; }
        bool IsAdded { get; }
        bool AutoFitColumns { get; }
        int HeaderRowCount { get; }
        int FoldCount { get; }
        int HostColumn { get; }
        int RowIndex { get; }
        int ColIndex { get; }
        string CaptionText { get; }
        bool ShowCaption { get; }
        bool ShowColumnHeaders { get; }
        bool ShowColumns { get; }
        ShowScroll ShowVertScrollBar { get; }
        bool UseHostColors { get; }
        LookColor CaptionBackColor { get; }
        LookColor CaptionForeColor { get; }
        LookColor DataBackColor { get; }
        LookColor DataAltBackColor { get; }
        LookColor HeadingBackColor { get; }
        LookColor HeadingForeColor { get; }
    }
}
