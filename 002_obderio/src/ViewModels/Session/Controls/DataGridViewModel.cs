/*
 * Builds the HTML view model for a data grid field in one pass in the constructor.
 * BuildColumnDefinitions collects the visible columns and their total width. BuildTable then works
 * out the usable height and the row height, and creates the table container, the header rows, the
 * data rows and the pager. It then sets the tab index, the overflow styles, the filler cells and
 * the scroll bar markup. The methods share m_VisibleColumns, m_TotalColumnWidths, m_RowHeight,
 * m_Table, m_TableContainer and ShowBrowserVerticalScroll, so their call order matters: widths
 * come before overflow and filler decisions, the row height comes before row creation, and row
 * creation comes before SetPanelOverflow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using obderio.Web.Extensions;
using obderio.Web.Helpers;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using ixrinia.Utilities;

namespace obderio.ViewModels.Session.Controls
{
    /// <summary>
    /// All work happens in the constructor, and the public properties only hand back what it built;
    /// Caption is the one exception and builds a new object on every read.
    /// </summary>
    public class DataGridViewModel : FieldViewModelBase<IDataGridField>
    {
        #region constants

        /// <summary>
        /// Upper bound for the computed row height. It also stays the row height of a scrollable
        /// grid, because the height is only computed for non-scrollable grids.
        /// </summary>
        public const int MaxRowHeight = 14;
        /// <summary>
        /// Pixels taken from the field height when the grid is paged, leaving room below the table
        /// for the pager.
        /// </summary>
        public const int FixedPagingHeight = 16;

        /// <summary>
        /// Class names appended to m_TableContainer by CreateTableAndContainers and BuildTable.
        /// </summary>
        public const string TableContainerCssClass = "table-container";
        public const string ColumnModeCssClass = "column-mode";
        public const string NonColumnModeCssClass = "non-column-mode";
        public const string UseHostColorsCssClass = "use-host-colors";
        public const string AutoFitCssClass = "auto-fit";
        public const string ScrollableCssClass = "scrollable";
        public const string ScrollYCssClass = "scroll-y";
        public const string ScrollYDisabledCssClass = "scroll-y-disabled";

        #endregion

        #region non-public fields

        /// <summary>
        /// Visible columns in the order of Field.Columns; this sets the order of data cells, the
        /// number of blank cells per row and the column span of the empty row.
        /// </summary>
        protected readonly List<IDataGridColumn> m_VisibleColumns = new List<IDataGridColumn>();
        private int m_RowHeight = MaxRowHeight;
        /// <summary>
        /// Added on both sides, so the outer width and height are each the field size plus 2 px.
        /// </summary>
        private int m_BorderSize = 1;

        /// <summary>
        /// Sum of the visible column widths, plus 15 px when a fixed vertical scroll bar column is
        /// shown; it is compared with Field.Width.
        /// </summary>
        private int m_TotalColumnWidths;
        private AttributeCollection m_TableContainer;
        private TableViewModel m_Table;

        #endregion

        /// <summary>
        /// The order is required: ShowBrowserVerticalScroll must start false before BuildTable,
        /// because CreateAllRows may set it and SetPanelOverflow reads it; BuildColumnDefinitions
        /// must run first so the width total is ready.
        /// </summary>
        public DataGridViewModel(HttpBrowserCapabilitiesBase browserCapabilities, obderio.Web.Configuration.IHttpSettings httpSettings, IDataGridField field) : base(browserCapabilities, httpSettings, field)
        {
            ShowBrowserVerticalScroll = false;
            BuildColumnDefinitions();
            BuildTable();

            if (Field.Enabled == false)
            {
                // A disabled field gets the disabled attribute, and unselectable "on" so its text
                // cannot be selected with the mouse.
                Attributes.Disabled();
                Attributes["unselectable"] = "on";
            }
        }

        /// <summary>
        /// The caption takes one row of the grid height when it is shown, so it counts in the row
        /// height division.
        /// </summary>
        private int CaptionRowCount
        {
            get { return Field.ShowCaption ? 1 : 0; }
        }
        /// <summary>
        /// Adds one heading row when columns and headers are shown but the host gives no header
        /// rows. For example, HeaderRowCount 0 with both flags set gives 1, while HeaderRowCount 2
        /// gives 0.
        /// </summary>
        private int EmptyColumnHeaderRowCount
        {
            get { return Field.ShowColumns && (Field.HeaderRowCount == 0 && Field.ShowColumnHeaders) ? 1 : 0; }
        }

        #region public properties

        public AttributeCollection TableContainerAttributes
        {
            get { return m_TableContainer; }
        }
        public TableViewModel Table
        {
            get { return m_Table; }
        }
        public DataGridPagerViewModel Pager { get; private set; }

        public int RowHeight
        {
            get { return m_RowHeight; }
        }

        public bool IsScrollable
        {
            get { return Field.IsScrollable; }
        }
        public bool IsPaged
        {
            get { return Field.IsPaged; }
        }

        /// <summary>
        /// A scrollable grid never gets the fixed scroll bar cells; otherwise the field's own
        /// setting is used.
        /// </summary>
        public ShowScroll ShowFixedVerticalScrollBar
        {
            //Vertical scroll bar is outside the table
            get { return IsScrollable ? ShowScroll.DoNot : Field.ShowVertScrollBar; }
        }
        private bool ShowBrowserVerticalScroll { get; set; }

        /// <summary>
        /// True when the columns need at least the field width. For example, a field 300 px wide
        /// with columns of 200 and 100 gives true, because equal widths count.
        /// </summary>
        private bool ShowBrowserHorizontalScroll
        {
            get { return Field.Width <= m_TotalColumnWidths; }
        }

        #endregion

        #region protected properties

        /// <summary>
        /// Empty caption text becomes a non-breaking space so the caption keeps its height. A back
        /// or fore color is written only when the field has that property set.
        /// </summary>
        public HtmlTagViewModel Caption
        {
            get
            {
                var result = new HtmlTagViewModel()
                {
                    Tag = HtmlTextWriterTag.Caption,
                    CssClass = "look-subfile-caption",
                    Height = m_RowHeight,
                    Text = Field.CaptionText.Length == 0 ? "\u00A0" : Field.CaptionText
                };
                result.Style[HtmlTextWriterStyle.TextAlign] = "left";
                if (Field.HasPropertyValue("CaptionBackColor"))
                    result.Style["background-color"] = Field.CaptionBackColor.ToHtmlColorString();
                if (Field.HasPropertyValue("CaptionForeColor"))
                    result.Style["color"] = Field.CaptionForeColor.ToHtmlColorString();
                return result;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Hidden columns are skipped both in the list and in the width total.
        /// </summary>
        private void BuildColumnDefinitions()
        {
            Field.Columns.Where(dataGridColumn => dataGridColumn.Visible).ForEach(dataGridColumn =>
            {
                m_VisibleColumns.Add(dataGridColumn);
                m_TotalColumnWidths += dataGridColumn.Width;
            });

            if (ShowFixedVerticalScrollBar != ShowScroll.DoNot)
            {
                // Reserves 15 px for the fixed scroll bar column, so ShowBrowserHorizontalScroll
                // and the filler check see the wider total.
                m_TotalColumnWidths += 15;
            }
        }

        private void BuildTable()
        {
            // The outer element takes the field position and its size plus the border, e.g. width
            // 300 becomes "302px".
            Attributes.CssStyle["left"] = Field.Left + "px";
            Attributes.CssStyle["top"] = Field.Top + "px";
            Attributes.CssStyle["width"] = (Field.Width + 2 * m_BorderSize) + "px";
            Attributes.CssStyle["height"] = (Field.Height + 2 * m_BorderSize) + "px";

            Attributes.CssStyle.ApplyFont(Field);

            // Height left for the table itself; a paged grid of height 216 leaves 200.
            int fieldHeight = Field.Height;
            if (IsPaged == true)
            {
                fieldHeight -= FixedPagingHeight;
            }

            CreateTableAndContainers(fieldHeight);

            //The height of the row is based on the height of the table
            if (IsScrollable == false)
            {
                // Field.Rows includes the header rows. When paged, the count is the rows left from
                // the page start, capped at the header rows plus one block. For example, 50 rows,
                // ActivePage 2, BlockSize 10 and HeaderRowCount 1 give min(30, 11) = 11.
                int rowCount = Field.Rows.Count;
                if (IsPaged)
                    rowCount = Math.Min(rowCount - Field.ActivePage * Field.BlockSize, Field.HeaderRowCount + Field.BlockSize);
                int totalRowCount = CaptionRowCount + EmptyColumnHeaderRowCount + rowCount;
                // Fits the caption, the empty header row and every displayed host row into the height left
                // after paging, then takes 1 px per row for the border. For example, a height of
                // 202 with a caption and 18 rows gives 200 / 19 = 10.5, minus 1, truncated to 9.
                // The result is capped at MaxRowHeight but has no lower bound. Zero rows with no
                // caption and no empty header row divides by zero in float, and the cast of that
                // result gives no useful height.
                m_RowHeight = (int)(((float)(fieldHeight - 2) / (float)totalRowCount) - 1);
                if (m_RowHeight > MaxRowHeight)
                    m_RowHeight = MaxRowHeight;
            }

            // Needs m_RowHeight already set, because every created row takes that height.
            CreateAllRows(fieldHeight);

            //Create a pager if needed and add it to the current DataGrid
            if (IsPaged == true)
            {
                Pager = new DataGridPagerViewModel(BrowserCapabilities, Field);
            }

            // Runs after CreateAllRows, whose rows the later steps change.
            ApplyZOrder();

            // Must follow CreateAllRows, which may have set ShowBrowserVerticalScroll.
            SetPanelOverflow();

            // Filler cells widen the rows to the field width only when column widths are fixed and
            // their total is narrower than the field.
            if (Field.ShowColumns == true && Field.AutoFitColumns == false && Field.Width > m_TotalColumnWidths)
            {
                CreateFillerCells();
            }

            if (IsScrollable == true)
            {
                // The scrollable class is added only if a visible row in the table header section
                // exists among the header rows.
                if (m_Table.HeaderRows.Cast<TableRowViewModel>().Where(tableRow => tableRow.TableSection == TableRowSection.TableHeader).Any(tableRow => tableRow.Visible))
                    m_TableContainer.AppendCssClass(ScrollableCssClass);

                // Any other setting than these two adds neither scroll class.
                if (Field.ShowVertScrollBar == ShowScroll.DoNot)
                {
                    m_TableContainer.AppendCssClass(ScrollYDisabledCssClass);
                }
                else if (Field.ShowVertScrollBar == ShowScroll.ShowAsRequired)
                {
                    m_TableContainer.AppendCssClass(ScrollYCssClass);
                }
            }
            else if (ShowFixedVerticalScrollBar != ShowScroll.DoNot)
            {
                // Non-scrollable grids draw their own page-up/page-down column instead of using a
                // browser scroll bar.
                CreateScrollBarCells();
            }
        }

        /// <summary>
        /// The tab index is the negated z-order minus one: z-order 0 gives -1 and z-order 3 gives
        /// -4.
        /// </summary>
        private void ApplyZOrder()
        {
            int zOrder = Field.ZOrder;
            TabIndex = -(zOrder + 1);
        }

        /// <summary>
        /// The container height is the reduced fieldHeight, not Field.Height, so a paged grid's
        /// table stops above the pager.
        /// </summary>
        private void CreateTableAndContainers(int fieldHeight)
        {
            m_Table = new TableViewModel();

            m_TableContainer = new AttributeCollection(new StateBag());
            m_TableContainer.AppendCssClass(TableContainerCssClass);
            if (Field.AutoFitColumns)
                m_TableContainer.AppendCssClass(AutoFitCssClass);
            m_TableContainer.CssStyle[HtmlTextWriterStyle.Height] = fieldHeight + "px";
            m_TableContainer.AppendCssClass(Field.ShowColumns ? ColumnModeCssClass : NonColumnModeCssClass);
            if (Field.UseHostColors)
                m_TableContainer.AppendCssClass(UseHostColorsCssClass);
        }

        /// <summary>
        /// Visible header rows get a filler header cell. Data rows whose type is exactly
        /// TableRowViewModel get a filler data cell; the exact type check skips derived row types.
        /// Empty rows instead have their empty cell span one more column, so it also covers the
        /// filler column.
        /// </summary>
        private void CreateFillerCells()
        {
            //Add filler cell to all visible header rows
            m_Table.HeaderRows.Where(tableRow => tableRow.Visible).ForEach(tableRow =>
            {

                var fillerHeaderCell = new TableHeaderCellViewModel()
                {
                    CssClass = "host-green look-subfile-filler"
                };
                tableRow.Cells.Add(fillerHeaderCell);
            });

            //Add filler cell to all visible data rows
            //Get a list of all the visible rows so we only add one cell to the data rows and not all the cells in an empty rows
            List<TableRowViewModel> tableRows = m_Table.Rows.Where(tableRow => tableRow.Visible).ToList();
            tableRows.Where(tableRow => tableRow.GetType() == typeof(TableRowViewModel)).ForEach(tableRow =>
            {
                TableCellViewModel fillerTableCell = new TableCellViewModel()
                {
                    CssClass = "host-green look-subfile-filler"
                };
                tableRow.Cells.Add(fillerTableCell);
            });

            //Add a cell to empty rows to fill the horizontal space
            tableRows.Where(tableRow => tableRow is TableEmptyRowViewModel).ForEach(tableRow =>
            {
                // This runs after AddEmptyRow, so a span of the visible column count grows by one,
                // e.g. from 4 to 5.
                tableRow.Cells.Where(tableCell => tableCell is TableEmptyCellViewModel).ForEach(tableCell => tableCell.ColumnSpan++);
            });
        }

        /// <summary>
        /// Inside a popup a non-scrollable grid lets its table overflow vertically and only allows
        /// horizontal scrolling. Otherwise the container scrolls horizontally or vertically as the
        /// earlier width and row checks decided.
        /// </summary>
        private void SetPanelOverflow()
        {
            //If the field is outside of a popup, then users direct browser style auto to get browser behavior
            //If the field is inside a popup, the user must use visible instead
            if (Field.Screen.Popup && !IsScrollable)
            {
                m_Table.Style["overflow-y"] = "visible";
                if (ShowBrowserHorizontalScroll)
                {
                    m_TableContainer.CssStyle[HtmlTextWriterStyle.OverflowX] = "auto";
                }
            }
            else
            {
                if (ShowBrowserHorizontalScroll)
                {
                    m_TableContainer.CssStyle[HtmlTextWriterStyle.OverflowX] = "auto";
                }

                if (ShowBrowserVerticalScroll)
                {
                    m_TableContainer.CssStyle[HtmlTextWriterStyle.OverflowY] = "auto";
                }

                if (Field.IsAdded)
                {
                    // An added field sets the overflow shorthand to auto, which covers both axes.
                    m_TableContainer.CssStyle[HtmlTextWriterStyle.Overflow] = "auto";
                }
            }
        }

        /// <summary>
        /// Virtual so derived grids can change how a row is filled; the row's default edit box is
        /// the option column's edit box.
        /// </summary>
        protected virtual void GenerateDataRow(IDataGridRow dataGridRow, TableRowViewModel gridTableRow)
        {
            gridTableRow.DefaultEditBox = CreateDataGridCells(gridTableRow, dataGridRow);

            SetTableDataRowColors(gridTableRow, dataGridRow);
        }

        private DataGridEditBoxViewModel CreateDataGridCells(TableRowViewModel gridTableRow, IDataGridRow row)
        {
            #region dynamic data

            // The join keeps only cells whose column is visible and sorts them by that column's
            // position; cells of hidden columns never get a table cell.
            var hostCells = (from cell in row
                             join column in m_VisibleColumns
                                 on cell.ColumnPtr equals column
                             orderby m_VisibleColumns.IndexOf(column)
                             select cell).ToArray();

            // May be null, in which case the row has no default edit box.
            var optionColumn = GetOptionColumn(row);

            DataGridEditBoxViewModel defaultEditBox = null;

            foreach (var cell in hostCells)
            {
                var t = CreateDataCell(gridTableRow, cell, row.Index);

                // Reuses the edit box already made for the option column's cell instead of
                // building a second one.
                if (t.EditBox != null && optionColumn == cell.ColumnPtr)
                    defaultEditBox = t.EditBox;
            }

            //Add filler cells at end to make rows seem wider
            for (int i = 0; i < m_VisibleColumns.Count - hostCells.Length; i++)
            {
                // One blank cell for each visible column without a cell in this row keeps the row
                // aligned with the header, e.g. 5 visible columns and 3 cells add 2.
                var tableCell = new TableCellViewModel();
                gridTableRow.Cells.Add(tableCell);
            }
            #endregion

            #region editbox


            // When the option column's cell got no in-place edit box (hidden, read-only or not
            // editable), one is still built from that cell.
            if (defaultEditBox == null && optionColumn != null)
            {
                var cell = row[optionColumn];
                defaultEditBox = new DataGridEditBoxViewModel(BrowserCapabilities, Field, cell);
            }
            #endregion

            return defaultEditBox;
        }

        /// <summary>
        /// Prefers the field's option column; otherwise takes the column of the row's first
        /// editable cell in row order, or null if there is none.
        /// </summary>
        private IDataGridColumn GetOptionColumn(IDataGridRow row)
        {
            var result = Field.OptionColumn;
            if (result == null)
                result = row.Where(DataGridCell.IsEditableType).Select(rowCell => rowCell.ColumnPtr).FirstOrDefault();
            return result;
        }

        /// <summary>
        /// A null color writes no inline style, so the row's CSS class decides that color.
        /// </summary>
        protected void SetTableDataRowColors(TableRowViewModel gridTableRow, IDataGridRow row)
        {
            var backColor = row.ResolveBackColor(false);
            var foreColor = row.ResolveForeColor(false);

            if (backColor != null)
            {
                gridTableRow.Style["background-color"] = backColor.ToHtmlColorString();
            }

            if (foreColor != null)
            {
                gridTableRow.Style["color"] = foreColor.ToHtmlColorString();
            }
        }

        /// <summary>
        /// The cell is added to the row before the edit box is decided, so every host cell renders.
        /// An edit box is made only for visible, writable cells of an editable type, and fixed
        /// widths apply only without auto-fit.
        /// </summary>
        private DataGridCellViewModel CreateDataCell(TableRowViewModel gridTableRow, IDataGridCell cell, int rowIndex)
        {
            var dataGridCell = new DataGridCellViewModel(cell) { RowIndex = rowIndex };

            if (Field.AutoFitColumns == false)
            {
                dataGridCell.Width = cell.ColumnPtr.Width;
            }

            gridTableRow.Cells.Add(dataGridCell);

            if (cell.Visible && !cell.ReadOnly && DataGridCell.IsEditableType(cell))
            {
                dataGridCell.EditBox = new DataGridEditBoxViewModel(BrowserCapabilities, Field, cell);
            }
            return dataGridCell;
        }


        /// <summary>
        /// Uses the same paged row count as BuildTable, so the row height division and the rows
        /// created agree.
        /// </summary>
        private void CreateAllRows(int height)
        {
            int rowCount = Field.Rows.Count;
            if (IsPaged)
            {
                int startingRow = Field.ActivePage * Field.BlockSize;
                rowCount = Math.Min(rowCount - startingRow, Field.HeaderRowCount + Field.BlockSize);
            }

            //Create the header rows for the table
            int totalHeaderRows = EmptyColumnHeaderRowCount + Field.HeaderRowCount;
            for (int rowIndex = 0; rowIndex < totalHeaderRows; rowIndex++)
            {
                // Header rows are created even when headers are hidden; they are only made
                // invisible, so they still count in createdRowCount below.
                var tableRow = new TableHeaderRowViewModel
                {
                    Height = m_RowHeight
                };
                m_Table.HeaderRows.Add(tableRow);
                tableRow.Visible = Field.ShowColumnHeaders;

                if (Field.ShowColumnHeaders)
                {
                    CreateAllColumns(rowIndex, tableRow);
                }
            }

            //Create all the data rows for the table
            for (int displayedRow = Field.HeaderRowCount; displayedRow < rowCount; displayedRow++)
            {
                // The loop starts after the header rows. With HeaderRowCount 1, ActivePage 2 and
                // BlockSize 10, displayedRow 1 to 10 reads Field.Rows[21] to Field.Rows[30].
                var gridTableRow = new TableRowViewModel
                {
                    Height = m_RowHeight
                };
                m_Table.Rows.Add(gridTableRow);

                // With folding, only every FoldCount-th data row stays visible: FoldCount 2 shows
                // offsets 0, 2, 4 and hides 1, 3. Hidden rows stay in the table.
                if (Field.FoldCount > 1 && ((displayedRow - Field.HeaderRowCount) % Field.FoldCount) != 0)
                {
                    gridTableRow.Visible = false;
                }

                var dataRowIndexAccountingForPages = displayedRow;
                if (IsPaged)
                {
                    dataRowIndexAccountingForPages += Field.ActivePage * Field.BlockSize;
                }

                var dataGridRow = Field.Rows[dataRowIndexAccountingForPages];

                //If trying to keep this view similar to the table container this is needed so that alternate rows are taken into account
                gridTableRow.CssClass = dataGridRow.IsAlternate ? "look-subfiledataalternate host-green" : "look-subfiledata host-green";
                gridTableRow.RowIndex = dataRowIndexAccountingForPages;
                GenerateDataRow(dataGridRow, gridTableRow);
            }

            // Counts hidden header rows and folded rows too, because both lists keep them.
            int createdRowCount = m_Table.HeaderRows.Count + m_Table.Rows.Count;

            //Calculate if there is enough vertical space available to add an empty row after creating header and data rows
            if ((height - m_RowHeight * (createdRowCount + 1)) > m_RowHeight * 2)
                AddEmptyRow();
            //Calculate if the total row height exceeds the fields height
            //If so, change to overflow-y auto to force vertical scroll bar automatically
            else if ((m_RowHeight * (createdRowCount + 1)) > height)
                ShowBrowserVerticalScroll = true;
        }

        /// <summary>
        /// A single cell fills the remaining height. If the browser supports CSS filters it gets a
        /// gradient from the alternate to the normal data color; otherwise, unless host colors are
        /// used, it gets the data back color.
        /// </summary>
        private void AddEmptyRow()
        {
            var emptyRow = new TableEmptyRowViewModel();
            var emptyCell = new TableEmptyCellViewModel();
            m_Table.Rows.Add(emptyRow);
            emptyRow.Cells.Add(emptyCell);

            //Fill up the rest of the datagrid with an empty row
            if (BrowserCapabilities.SupportsCssFilter())
            {
                emptyCell.Style["filter"] = "progid:DXImageTransform.Microsoft.Gradient(GradientType=1, StartColorStr='" + Field.DataAltBackColor.ToHtmlColorString() + "', EndColorStr= '" + Field.DataBackColor.ToHtmlColorString() + "')";
            }
            else if (Field.UseHostColors == false)
                emptyCell.Style["background-color"] = Field.DataBackColor.ToHtmlColorString();

            // Spans all visible columns only in column mode; CreateFillerCells may widen it by one
            // later.
            if (Field.ShowColumns)
                emptyCell.ColumnSpan = m_VisibleColumns.Count;
        }

        /// <summary>
        /// Only the first header row gets cells. Each cell spans every header row, so one cell
        /// covers the whole header block. With HeaderRowCount 2 the span is 2 and the second header
        /// row stays empty.
        /// </summary>
        protected virtual void CreateAllColumns(int rowIndex, TableRowViewModel headerRow)
        {
            // this section applies to header rows only
            if (rowIndex != 0)
            {
                // ignore all the rows after the "real" header
                return;
            }

            foreach (var column in m_VisibleColumns)
            {
                var headerRowCell = new TableHeaderCellViewModel();
                headerRow.Cells.Add(headerRowCell);

                headerRowCell.RowSpan = EmptyColumnHeaderRowCount + Field.HeaderRowCount;

                // Deferred query over every header row's cells for this column; it is enumerated
                // again in whichever branch runs below.
                var headerCell = from row in Field.Rows
                                 where row != null && row.Header
                                 from cell in row
                                 where cell.ColumnPtr == column
                                 select cell;

                IDataGridCell hostCell = null;
                // An added field takes the first matching header cell; otherwise a
                // DataGridHostCell is preferred, and the first cell is the fallback.
                if (Field.IsAdded)
                {
                    // only show the 'added' heading
                    hostCell = headerCell.FirstOrDefault();
                }
                else
                {
                    var c = headerCell as IList<IDataGridCell> ?? headerCell.ToList();
                    hostCell = c.FirstOrDefault(cell => cell is DataGridHostCell) ?? c.FirstOrDefault();
                }

                // Without a host header cell the heading falls back to a plain class.
                if (hostCell != null)
                {
                    headerRowCell.CssClass = "look-subfileheading " + hostCell.CssClass;
                }
                else
                {
                    headerRowCell.CssClass = "host-green";
                }

                headerRowCell.Text = HtmlStringHelper.GetDhtmlText(column.Text);
                headerRowCell.RawText = true;
                headerRowCell.Attributes.SetColumnName(column);

                if (Field.UseHostColors == false)
                {
                    // The color is read from the column whenever either the column or the field
                    // has the property set.
                    if (column.HasPropertyValue("HeadingBackColor") || Field.HasPropertyValue("HeadingBackColor"))
                        headerRowCell.Style["background-color"] = column.HeadingBackColor.ToHtmlColorString();
                    if (column.HasPropertyValue("HeadingForeColor") || Field.HasPropertyValue("HeadingForeColor"))
                        headerRowCell.Style["color"] = column.HeadingForeColor.ToHtmlColorString();
                }

                // A negative column width leaves the header cell width unset.
                if (Field.AutoFitColumns == false && column.Width >= 0)
                {
                    headerRowCell.Width = column.Width;
                }

                if (column.AllowSort == false)
                {
                    headerRowCell.CssClass += " sorter-false";
                }

                // An empty heading becomes a non-breaking space so the cell keeps its height.
                if (headerRowCell.Text == "")
                {
                    headerRowCell.Text = "\u00A0";
                }

                // Any alignment outside the three named values renders left-aligned.
                switch (column.Alignment)
                {
                    case DataGridAlignment.Left:
                        headerRowCell.HorizontalAlign = HorizontalAlign.Left;
                        break;
                    case DataGridAlignment.Center:
                        headerRowCell.HorizontalAlign = HorizontalAlign.Center;
                        break;
                    case DataGridAlignment.Right:
                        headerRowCell.HorizontalAlign = HorizontalAlign.Right;
                        break;
                    default:
                        headerRowCell.HorizontalAlign = HorizontalAlign.Left;
                        break;
                }
            }
        }

        /// <summary>
        /// Works on the visible body rows, so folded rows get no scroll bar cell. The first row
        /// gets a top-aligned page-up cell and the last a bottom-aligned page-down cell. An enabled
        /// grid gets anchors; a disabled one gets images. Rows in between get a blank cell, and
        /// matching header rows get a header cell so the column lines up.
        /// </summary>
        private void CreateScrollBarCells()
        {
            //Using rows based on visibility to calculate scroll bar table
            var tableRows = m_Table.Rows.Where(tableRow => tableRow.Visible).Where(tableRow => tableRow.TableSection == TableRowSection.TableBody).ToList();
            // With fewer than two visible rows the top and bottom cells would share a row, so no
            // scroll bar column is drawn, not even in the header.
            if (tableRows.Count < 2)
                return;

            var topRow = tableRows.First();
            var topScrollBarCell = new TableScrollBarCellViewModel()
            {
                Tag = HtmlTextWriterTag.Td,
                CssClass = "look-subfile-scrollbar",
                Height = m_RowHeight,
                VerticalAlign = VerticalAlign.Top,
            };
            topRow.Cells.Add(topScrollBarCell);

            if (Field.Enabled)
            {
                var element = new HtmlTagViewModel()
                {
                    Tag = HtmlTextWriterTag.A,
                    CssClass = "look-subfile-pageup",
                    Display = "inline-block",
                    Width = m_RowHeight,
                    Height = m_RowHeight
                };
                topScrollBarCell.Add(element);
            }
            else
            {
                var element = new HtmlTagViewModel()
                {
                    Tag = HtmlTextWriterTag.Img,
                    Width = m_RowHeight,
                    Height = m_RowHeight,
                    CssClass = "look-subfile-pageup-disabled-image",
                };
                topScrollBarCell.Add(element);
            }

            var lastRow = tableRows.Last();
            var bottomScrollBarCell = new TableScrollBarCellViewModel()
            {
                Tag = HtmlTextWriterTag.Td,
                CssClass = "look-subfile-scrollbar",
                Height = m_RowHeight,
                VerticalAlign = VerticalAlign.Bottom
            };
            lastRow.Cells.Add(bottomScrollBarCell);

            if (Field.Enabled)
            {
                var element = new HtmlTagViewModel()
                {
                    Tag = HtmlTextWriterTag.A,
                    CssClass = "look-subfile-pagedown",
                    Display = "inline-block",
                    Width = m_RowHeight,
                    Height = m_RowHeight,
                };
                bottomScrollBarCell.Add(element);
            }
            else
            {
                var element = new HtmlTagViewModel()
                {
                    Tag = HtmlTextWriterTag.Img,
                    Width = m_RowHeight,
                    Height = m_RowHeight,
                    CssClass = "look-subfile-pagedown-disabled-image"
                };
                bottomScrollBarCell.Add(element);
            }

            //Fill all the other rows with a blank cell
            tableRows.Except(new List<TableRowViewModel> { tableRows.First(), tableRows.Last() }).ForEach(tableRow =>
            {
                // A non-breaking space label keeps each middle cell from collapsing.
                var scrollBarCell = new TableScrollBarCellViewModel()
                {
                    Tag = HtmlTextWriterTag.Td,
                    CssClass = "look-subfile-scrollbar",
                    Height = m_RowHeight,
                };
                tableRow.Cells.Add(scrollBarCell);

                var lableElement = new HtmlTagViewModel()
                {
                    Tag = HtmlTextWriterTag.Label,
                    Text = "\u00A0"
                };
                scrollBarCell.Add(lableElement);
            });

            //Grab all the visible headers tagged with the table class instead of the caption class
            m_Table.HeaderRows.Cast<TableRowViewModel>().Where(tableRow => tableRow.Visible).Where(tableRow => !tableRow.CssClass.Contains("look-subfile-caption")).ForEach(tableRow =>
            {
                // Header rows carrying the caption class are skipped; every other visible header
                // row gets one header cell so the header has as many columns as the body.
                var scrollBarCell = new TableHeaderCellViewModel()
                {
                    Tag = HtmlTextWriterTag.Th,
                    CssClass = "host-green look-subfile-scrollbar",
                    Height = m_RowHeight,
                };
                tableRow.Cells.Add(scrollBarCell);
            });

        }
        #endregion

    }
}
