/*
 * Builds the view model for one editable cell of a data grid, rendered as an input tag. Unlike the
 * field view models, it takes the grid field and a cell rather than deriving from
 * FieldViewModelBase. The constructor reads the cell, its row and column, and the grid to set the
 * CSS class, focus, input size, data id, case and format rules, tab index, colours and text
 * alignment. Name, Text, MaxLength and Enabled read the cell and grid each time they are called.
 */
using System;
using System.Web;
using System.Web.UI;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Extensions;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    public class DataGridEditBoxViewModel : ViewModelBase
    {
        private IDataGridCell Cell { get; set; }

        private IDataGridField DataGridField { get; set; }

        public bool Enabled
        {
            // Editable only when both the cell's column and the whole grid are enabled.
            get { return this.Cell.ColumnPtr.Enabled && DataGridField.Enabled; }
        }

        public bool HasFocus { get; private set; }

        public int MaxLength
        {
            get
            {
                return this.Cell.Length;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            // The row comes from Cell.RowIndex and the column from the column's Index; row 3,
            // column 1 gives Cell[3,1].
            get { return string.Format("Cell[{0},{1}]", Cell.RowIndex, Cell.ColumnPtr.Index); }
        }

        public override string Text
        {
            get
            {
                return StringHelper.StripDbcsShiftChars(Cell.Text);
            }
        }

        public DataGridEditBoxViewModel(System.Web.HttpBrowserCapabilitiesBase browserCapabilities, IDataGridField dataGridField, IDataGridCell cell) : base(browserCapabilities)
        {
            this.DataGridField = dataGridField;
            this.Cell = cell;
            this.CssClass = Cell.CssClass;
            this.Tag = HtmlTextWriterTag.Input;
            // The cell has focus only when the grid is its screen's active control and the grid's
            // current row and column indexes match this cell's.
            this.HasFocus = dataGridField == dataGridField.Screen.ActiveControl && dataGridField.RowIndex == cell.RowPtr.Index && dataGridField.ColIndex == cell.ColumnPtr.Index;
            // size defaults to the cell length and shrinks to the text length when there is text:
            // length 10 with text abc gives 3, a 15-character text gives 10, and empty text keeps
            // 10.
            var size = this.Cell.Length.ToString();
            if (!string.IsNullOrEmpty(Cell.Text))
            {
                size = Math.Min(this.Cell.Length, this.Cell.Text.Length).ToString();
            }
            this.Attributes["size"] = size;
            this.Attributes["data-id"] = Cell.FieldID.ToString();
            if (Cell.UpperCase)
            {
                this.Attributes.IsUpperCase();
            }
            this.Attributes.SetFormat(Cell.Format, BrowserCapabillitiesExtensions.EventCharsImmutable(this.BrowserCapabilities));
            // Tab index is set only for tab-stop grids. The +1 keeps the value non-zero, so its
            // sign always carries the enabled state: grid TabIndex 0 gives 1 enabled or -1
            // disabled, and -4 gives 5 or -5.
            if (DataGridField.TabStop)
            {
                int tab = Math.Abs(DataGridField.TabIndex);
                if (this.Enabled)
                {
                    this.TabIndex = (short)(tab + 1);
                }
                else
                {
                    this.TabIndex = (short)(-(tab + 1));
                }
            }
            // Cell colours win over row colours, and with neither set no colour style is written;
            // foreground and background are chosen independently.
            if (Cell.HasPropertyValue("ForeColor"))
            {
                this.Style["color"] = this.Cell.ForeColor.ToHtmlColorString();
            }
            else if (Cell.RowPtr.HasPropertyValue("ForeColor"))
            {
                this.Style["color"] = this.Cell.RowPtr.ForeColor.ToHtmlColorString();
            }
            if (Cell.HasPropertyValue("BackColor"))
            {
                this.Style["background-color"] = this.Cell.BackColor.ToHtmlColorString();
            }
            else if (Cell.RowPtr.HasPropertyValue("BackColor"))
            {
                this.Style["background-color"] = this.Cell.RowPtr.BackColor.ToHtmlColorString();
            }

            // Text alignment is written only for non-empty text; alignment values without a case
            // leave text-align unset.
            if (!string.IsNullOrEmpty(Cell.Text))
            {
                switch (this.Cell.Alignment)
                {
                    case DataGridAlignment.Right:
                        this.Style["text-align"] = "right";
                        break;
                    case DataGridAlignment.Middle:
                        this.Style["text-align"] = "center";
                        break;
                    case DataGridAlignment.Left:
                        this.Style["text-align"] = "left";
                        break;
                }
            }
            
        }
    }
}
