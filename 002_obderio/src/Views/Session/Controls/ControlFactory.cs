/*
 * Maps a field's ControlType to the app-relative path of the Razor view that renders it. The
 * choice depends only on field.Type and not on the field's interfaces, so it is separate from the
 * interface-based view model selection. There are three possible outcomes: a specific view path,
 * null for the types left without a view, or the NullControl view for any type not listed.
 */
using ixrinia.Fields;
using ixrinia.Objects;
using System;

namespace obderio.Views.Session.Controls
{
    public class ControlFactory
    {
        public static string ResolveUserControl( IField field )
        {
            // field must not be null, because its Type is read directly.
            switch (field.Type)
            {
                case ControlType.Label:
                // Falls through to the label case, so this type renders with the label view.
                case ControlType.AkrobatReader://treated as label too!
                    return "~/Views/Session/Controls/LabelControl.cshtml";

                // The view follows the case label, not matching names: NumericComboBox uses the
                // drop-down combo view, ComboBox the date combo view, TextBox the data view,
                // MultiLineTextBox the text box view and NumericUpDown the numeric combo view.
                case ControlType.NumericComboBox:
                    return "~/Views/Session/Controls/DropDownComboBoxControl.cshtml";
                
                case ControlType.CommandButton:
                    return "~/Views/Session/Controls/CommandButtonControl.cshtml";

                case ControlType.CheckBox:
                    return "~/Views/Session/Controls/CheckBoxControl.cshtml";

                case ControlType.TextBox:
                    return "~/Views/Session/Controls/DataControl.cshtml";

                case ControlType.DataGrid:
                    return "~/Views/Session/Controls/DataGridControl.cshtml";

                case ControlType.ComboBox:
                    return "~/Views/Session/Controls/DateComboBoxControl.cshtml";

                case ControlType.Frame:
                    return "~/Views/Session/Controls/FrameControl.cshtml";

                case ControlType.GoogleMap:
                    return "~/Views/Session/Controls/GoogleMapControl.cshtml";

                case ControlType.GoogleBarChart:
                    return "~/Views/Session/Controls/GoogleBarChartControl.cshtml";

                case ControlType.GooglePieChart:
                    return "~/Views/Session/Controls/GooglePieChartControl.cshtml";

                case ControlType.Html:
                    return "~/Views/Session/Controls/HtmlControl.cshtml";

                case ControlType.Iframe:
                    return "~/Views/Session/Controls/IframeControl.cshtml";

                case ControlType.ListBox:
                    return "~/Views/Session/Controls/ListBoxControl.cshtml";

                case ControlType.MenuButton:
                    return "~/Views/Session/Controls/MenuButtonControl.cshtml";

                case ControlType.NumericUpDown:
                    return "~/Views/Session/Controls/NumericComboControl.cshtml"; 

                case ControlType.OptionButton:
                    return "~/Views/Session/Controls/OptionButtonControl.cshtml";

                case ControlType.Panel:
                    return "~/Views/Session/Controls/PanelControl.cshtml";

                case ControlType.PictureBox:
                    return "~/Views/Session/Controls/PictureBoxControl.cshtml";

                case ControlType.ContentPlaceholder:
                    return "~/Views/Session/Controls/ContentPlaceHolder.cshtml";

                case ControlType.ProgressBar:
                    return "~/Views/Session/Controls/ProgressBarControl.cshtml";

                case ControlType.SmartNav:
                    return "~/Views/Session/Controls/SmartNavControl.cshtml";

                case ControlType.TabControl:
                    return "~/Views/Session/Controls/TabControl.cshtml";

                case ControlType.MultiLineTextBox:
                    return "~/Views/Session/Controls/TextBoxControl.cshtml";

                case ControlType.TrackBar:
                    return "~/Views/Session/Controls/TrackBarControl.cshtml";

                case ControlType.UpDown:
                    return "~/Views/Session/Controls/UpDownControl.cshtml";

                case ControlType.CheckedListBox:
                // These return null rather than a path, unlike the default branch, so the caller
                // receives no view at all.
                case ControlType.Unknown:
                    return null;

                default:
                    // Any ControlType value not listed above gets the NullControl view.
                    return "~/Views/Session/Controls/NullControl.cshtml";

            }
        }
    }
}
