/*
 * Defines the view models for a data grid table. A table holds header rows and body rows, rows
 * hold cells, and there are cell kinds for header, data, empty and scroll-bar cells. Rows record
 * which table section they belong to, and header rows set the header section. Cells carry row and
 * column indexes plus optional spans that write the colspan and rowspan attributes. A data cell
 * can host one edit box among its children and takes a name built from its row and column, e.g.
 * row 3 and column 2 give "_:3:2".
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using obderio.Web.Extensions;
using ixrinia.Fields;

namespace obderio.ViewModels.Session.Controls
{
    public class TableCellViewModel : HtmlTagViewModel
    {
        /// <summary>
        /// The getters return -1 until a span is assigned. The colspan and rowspan attributes are
        /// written only by the setters, which store any value as text, e.g. ColumnSpan 2 writes
        /// colspan="2".
        /// </summary>
        private Int32 m_ColumnSpan = -1;
        private Int32 m_RowSpan = -1;

        public virtual DataGridCellType CellType => DataGridCellType.Custom;
        public Int32 ColumnIndex { get; set; }        
        public Int32 ColumnSpan
        {
            get { return m_ColumnSpan; }
            set
            {
                m_ColumnSpan = value;
                Attributes["colspan"] = m_ColumnSpan.ToString();
            }
        }
        public Int32 RowIndex { get; set; }
        public Int32 RowSpan
        {
            get { return m_RowSpan; }
            set
            {
                m_RowSpan = value;
                Attributes["rowspan"] = m_RowSpan.ToString();
            }
        }
    }
    public class TableScrollBarCellViewModel : TableCellViewModel
    {
        //METHODS.
        public TableScrollBarCellViewModel()
        {

        }
    }
    public class TableHeaderCellViewModel : TableCellViewModel
    {
        public TableHeaderCellViewModel()
        {
            Tag = HtmlTextWriterTag.Th;
        }
    }
    public class TableDataCellViewModel : TableCellViewModel
    {
        //EDIT BOX.
        private DataGridEditBoxViewModel m_EditBox;
        public DataGridEditBoxViewModel EditBox
        {
            get { return m_EditBox; }
            set
            {
                // The previous box is removed from the cell's children before the new one is
                // added, so reassigning replaces the box instead of adding a second one.
                if (m_EditBox != null) Remove(m_EditBox);
                m_EditBox = value;
                Add(value);
            }
        }

        //NAME
        public override String Name => $"_:{RowIndex}:{ColumnIndex}";


        public TableDataCellViewModel()
        {
            Tag = HtmlTextWriterTag.Td;
        }
    }
    public class TableEmptyCellViewModel : TableCellViewModel
    {
        public TableEmptyCellViewModel()
        {
            CssClass = "look-subfile-empty-cell host-green";
        }
    }
    public class TableRowViewModel : HtmlTagViewModel
    {
        //MEMBERS.
        public TableRowSection TableSection { get; protected set; }
        public List<TableCellViewModel> Cells { get; }
        public DataGridEditBoxViewModel DefaultEditBox { get; set; }
        public Int32 RowIndex { get; set; }

        public TableRowViewModel()
        {
            Cells = new List<TableCellViewModel>();
            // Rows start in the body section and with an empty Cells list; TableHeaderRowViewModel
            // switches the section to the header.
            TableSection = TableRowSection.TableBody;
        }
    }
    public class TableHeaderRowViewModel : TableRowViewModel
    {        
        public TableHeaderRowViewModel()
        {
            TableSection = TableRowSection.TableHeader;
            CssClass = "look-subfileheading host-green";
        }
    }
    public class TableEmptyRowViewModel : TableRowViewModel
    {
        public TableEmptyRowViewModel()
        {
            CssClass = "look-subfile-empty-row look-subfiledata host-green";
        }
    }
    public class TableViewModel : HtmlTagViewModel
    {
        /// <summary>
        /// Header rows are kept in their own list, typed to TableHeaderRowViewModel, separate from
        /// the body rows in Rows.
        /// </summary>
        public List<TableHeaderRowViewModel> HeaderRows { get; }
        public List<TableRowViewModel> Rows { get; }
        public TableViewModel()
        {
            HeaderRows = new List<TableHeaderRowViewModel>();
            Rows = new List<TableRowViewModel>();
        }
    }
}
