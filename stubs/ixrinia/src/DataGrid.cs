// Stand-in for the session engine (ixrinia.*) that obderio runs on: the data grid field, its columns, rows and cells, with paging.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ixrinia.Fields;
using ixrinia.Objects;
using ixrinia.Utilities;

namespace ixrinia.ApplicationContext
{
    public class DataGridColumn : IDataGridColumn
    {
        public int Index { get; internal set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public int Width { get; set; } = 80;
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool AllowSort { get; set; }
        public DataGridAlignment Alignment { get; set; }
        internal DataGridField Grid { get; set; }
        private LookColor m_HeadingBackColor;
        private LookColor m_HeadingForeColor;
        /// <summary>The column's own heading colour, else the grid's.</summary>
        public LookColor HeadingBackColor { get => m_HeadingBackColor ?? Grid?.HeadingBackColor; set => m_HeadingBackColor = value; }
        public LookColor HeadingForeColor { get => m_HeadingForeColor ?? Grid?.HeadingForeColor; set => m_HeadingForeColor = value; }
        public int UnfoldedHostColumn { get; set; }
        public bool ReadOnly { get; set; }

        public bool HasPropertyValue(string propertyName)
        {
            object value;
            return ObjectMetaInfo.TryGetProperty(this, propertyName, out value) && value != null;
        }
    }

    public class DataGridRow : IDataGridRow
    {
        internal DataGridRow(DataGridField grid, int index, bool header)
        {
            Grid = grid;
            Index = index;
            Header = header;
        }

        internal DataGridField Grid { get; }
        internal List<DataGridCell> Cells { get; } = new List<DataGridCell>();
        public int Index { get; }
        public bool Header { get; }
        public bool IsAlternate => !Header && (Index - Grid.HeaderRowCount) % 2 == 1;
        public LookColor BackColor { get; set; }
        public LookColor ForeColor { get; set; }
        public IDataGridCell this[IDataGridColumn column] => FindCellByColumnIndex(column.Index);

        public DataGridCell FindCellByColumnIndex(int columnIndex)
        {
            return Cells.FirstOrDefault(c => c.ColumnPtr.Index == columnIndex);
        }

        IDataGridCell IDataGridRow.FindCellByColumnIndex(int columnIndex) => FindCellByColumnIndex(columnIndex);

        /// <summary>The row's own colour, else the grid's data (or alternate) colour.</summary>
        public LookColor ResolveBackColor(bool selected)
        {
            return BackColor ?? (IsAlternate ? Grid.DataAltBackColor ?? Grid.DataBackColor : Grid.DataBackColor);
        }

        public LookColor ResolveForeColor(bool selected)
        {
            return ForeColor ?? Grid.ForeColor;
        }

        public bool HasPropertyValue(string propertyName)
        {
            object value;
            return ObjectMetaInfo.TryGetProperty(this, propertyName, out value) && value != null;
        }

        public IEnumerator<IDataGridCell> GetEnumerator() => Cells.Cast<IDataGridCell>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DataGridCell : IDataGridCell, ITextFacet, IDependentCell
    {
        private string m_Text = string.Empty;

        internal DataGridCell(DataGridRow row, DataGridColumn column)
        {
            RowPtr = row;
            ColumnPtr = column;
        }

        public int FieldID { get; set; }
        public int RowIndex => RowPtr.Index;
        public IDataGridRow RowPtr { get; }
        public IDataGridColumn ColumnPtr { get; }
        public DataGridCellType Type { get; set; } = DataGridCellType.Text;
        public DataGridAlignment Alignment { get; set; }
        public LookColor BackColor { get; set; }
        public LookColor ForeColor { get; set; }
        public string CssClass { get; set; } = string.Empty;
        public int DecimalPlaces { get; set; }
        public Format Format { get; set; }
        public int HostColumn { get; set; }
        public int Length { get; set; }
        public bool ReadOnly { get; set; }
        public bool UpperCase { get; set; }
        public bool Visible { get; set; } = true;
        /// <summary>The text was typed by hand and did not parse.</summary>
        public bool ManualInput { get; set; }
        public string NonParsableString { get; private set; }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public IDependentCell AsDependent() => this;

        public LookColor ResolveBackColor(bool selected) => BackColor ?? RowPtr.ResolveBackColor(selected);

        public LookColor ResolveForeColor(bool selected) => ForeColor ?? RowPtr.ResolveForeColor(selected);

        public bool HasPropertyValue(string propertyName)
        {
            object value;
            return ObjectMetaInfo.TryGetProperty(this, propertyName, out value) && value != null;
        }

        public bool TryParse(ref string text)
        {
            text = (text ?? string.Empty).Trim();
            if (UpperCase)
                text = text.ToUpperInvariant();
            double number;
            if (Format == Format.FormatNumeric)
            {
                if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out number))
                    return false;
                text = number.ToString("F" + DecimalPlaces, System.Globalization.CultureInfo.CurrentCulture);
            }
            return true;
        }

        public bool Validate(ref string text)
        {
            NonParsableString = null;
            text = text ?? string.Empty;
            double number;
            if (Length > 0 && text.Length > Length)
                NonParsableString = "The value is longer than " + Length + " characters.";
            else if (Format == Format.FormatNumeric && text.Trim().Length > 0 && !double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out number))
                NonParsableString = "'" + text + "' is not a number.";
            return NonParsableString == null;
        }

        /// <summary>Cells that take input: text cells, not custom or HTML ones.</summary>
        public static bool IsEditableType(IDataGridCell cell)
        {
            return cell != null && cell.Type == DataGridCellType.Text;
        }
    }

    /// <summary>The host field behind a cell of a grid laid over a host subfile.</summary>
    public class HostFieldInfo
    {
        public int AlignColumn { get; set; }
    }

    public class DataGridHostCell : DataGridCell
    {
        internal DataGridHostCell(DataGridRow row, DataGridColumn column) : base(row, column) { }

        public HostFieldInfo HostField { get; } = new HostFieldInfo();
    }

    /// <summary>Where the rows of a grid come from; asks for the rows from a start row on.</summary>
    public class DataGridSource
    {
        public int RequestedRow { get; private set; } = -1;

        public void Request(int startRow)
        {
            RequestedRow = startRow;
        }
    }

    public class OpenAccessDataSource
    {
        public int ActivePage { get; set; }
    }

    public class DataGridOptions
    {
        public string LastOption { get; set; }
    }

    /// <summary>A grid: header rows first, then data rows; paged grids show BlockSize rows a page.</summary>
    public class DataGridField : Field, IDataGridField
    {
        public DataGridField() : base(ControlType.DataGrid) { }

        public List<DataGridColumn> Columns { get; } = new List<DataGridColumn>();
        public List<DataGridRow> Rows { get; } = new List<DataGridRow>();
        IList<IDataGridColumn> IDataGridField.Columns => Columns.Cast<IDataGridColumn>().ToList();
        IList<IDataGridRow> IDataGridField.Rows => Rows.Cast<IDataGridRow>().ToList();
        public IDataGridColumn OptionColumn { get; set; }
        public DataGridSource DataGridSource { get; set; }
        public OpenAccessDataSource OpenAccessDataSource { get; set; }
        public DataGridOptions GridOptions { get; } = new DataGridOptions();
        public int BlockSize { get; set; } = 10;
        public bool IsPaged { get; set; }
        public bool IsScrollable { get; set; }
        public bool IsAdded { get; set; }
        public bool AutoFitColumns { get; set; }
        public int FoldCount { get; set; }
        public int HostColumn { get; set; }
        public int RowIndex { get; set; }
        public int ColIndex { get; set; }
        public string CaptionText { get; set; } = string.Empty;
        public bool ShowCaption { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public ShowScroll ShowVertScrollBar { get; set; } = ShowScroll.ShowAsRequired;
        public bool UseHostColors { get; set; }
        public LookColor CaptionBackColor { get; set; } = new LookColor("#000080");
        public LookColor CaptionForeColor { get; set; } = new LookColor("#FFFFFF");
        public LookColor DataBackColor { get; set; } = new LookColor("#FFFFFF");
        public LookColor DataAltBackColor { get; set; } = new LookColor("#F0F0F0");
        public LookColor HeadingBackColor { get; set; } = new LookColor("#D4D0C8");
        public LookColor HeadingForeColor { get; set; } = new LookColor("#000000");
        public int HeaderRowCount => Rows.Count(r => r.Header);

        private int m_ActivePage;

        /// <summary>The page shown, from the open-access source when there is one.</summary>
        public int ActivePage
        {
            get { return OpenAccessDataSource?.ActivePage ?? m_ActivePage; }
            set
            {
                if (OpenAccessDataSource != null)
                    OpenAccessDataSource.ActivePage = value;
                m_ActivePage = value;
            }
        }

        /// <summary>The number of pages of data rows (1 when not paged).</summary>
        public int MaxPages => !IsPaged || BlockSize <= 0 ? 1 : Math.Max(1, (Rows.Count - HeaderRowCount + BlockSize - 1) / BlockSize);

        public DataGridColumn AddColumn(string name, string text, int width)
        {
            var column = new DataGridColumn { Index = Columns.Count, Name = name, Text = text, Width = width, Grid = this };
            Columns.Add(column);
            return column;
        }

        /// <summary>Adds a row with one cell per column holding the texts given.</summary>
        public DataGridRow AddRow(bool header, params string[] texts)
        {
            var row = new DataGridRow(this, Rows.Count, header);
            foreach (DataGridColumn column in Columns)
            {
                var cell = new DataGridHostCell(row, column) { Text = column.Index < texts.Length ? texts[column.Index] : string.Empty, ReadOnly = header || column.ReadOnly };
                row.Cells.Add(cell);
            }
            Rows.Add(row);
            return row;
        }
    }
}
