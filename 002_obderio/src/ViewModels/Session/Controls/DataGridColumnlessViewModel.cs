/*
 * Renders a grid that has no real columns: each grid row becomes a single left-aligned table cell,
 * and its host cells are laid out inside it by host column. Header and data rows both go through
 * GenerateColumnlessRowCells. They share AppendHostColumnText, which keeps a running text string
 * so that the no-break-space padding before each cell is measured from the text already emitted in
 * that row. Editable cells in data rows become edit boxes, and the others become colored spans.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using obderio.Web.Configuration;
using obderio.Web.Helpers;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using ixrinia.Utilities;

namespace obderio.ViewModels.Session.Controls
{
	public class DataGridColumnlessViewModel : DataGridViewModel
	{
		public DataGridColumnlessViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IDataGridField field) : base(browserCapabilities, httpSettings, field)
		{	
		}

		/// <summary>
		/// Header rows are also built from Field.Rows[rowIndex] as one combined cell.
		/// </summary>
		protected override void CreateAllColumns(int rowIndex, TableRowViewModel headerRow)
		{
			IDataGridRow dataGridRow = Field.Rows[rowIndex];
			GenerateColumnlessRowCells(dataGridRow, headerRow);
		}

		protected override void GenerateDataRow(IDataGridRow dataGridRow, TableRowViewModel gridTableRow)
		{
			GenerateColumnlessRowCells(dataGridRow, gridTableRow);
		}

		private void GenerateColumnlessRowCells(IDataGridRow dataGridRow, TableRowViewModel gridTableRow)
		{
			TableCellViewModel gridTableCell;
			// The row's view-model type picks header or data styling, while dataGridRow.Header
			// picks which populate method runs.
			if (gridTableRow is TableHeaderRowViewModel)
			{
				gridTableCell = new TableHeaderCellViewModel { CssClass = "look-subfileheading host-green" };
			}
			else
			{
				gridTableCell = new TableCellViewModel { CssClass = "look-subfiledata host-green" };
			}
			gridTableRow.Cells.Add(gridTableCell);

			gridTableCell.HorizontalAlign = HorizontalAlign.Left;
			gridTableCell.Height = Unit.Pixel(RowHeight);

			if (dataGridRow.Header)
			{
				PopulateColumnlessHeaderRowCell(dataGridRow, gridTableCell);
			}
			else
			{
				PopulateColumnlessDataRowCell(dataGridRow, gridTableRow, gridTableCell);
			}
		}

		private void PopulateColumnlessHeaderRowCell(IDataGridRow dataGridRow, TableCellViewModel gridTableCell)
		{
			gridTableCell.Style["background-color"] = Field.HeadingBackColor.ToHtmlColorString();
			gridTableCell.Style["color"] = Field.HeadingForeColor.ToHtmlColorString();
			// Only cells whose ColumnPtr matches a visible column are kept, ordered by
			// UnfoldedHostColumn, and null cells are dropped.
			var headerCells = m_VisibleColumns.OrderBy(column => column.UnfoldedHostColumn).Join(dataGridRow,
				column => column,
				cell => cell?.ColumnPtr,
				(column, cell) => new { column, cell })
				.Where(c => c.cell != null)
				.Select(c => c.cell);

			string currentText = string.Empty;
			foreach (var dataGridCell in headerCells)
			{
				string cellText = string.Empty;
				string padding = string.Empty;

				// The CSS class is overwritten on each pass, so the last cell processed decides
				// it.
				gridTableCell.CssClass = dataGridCell.CssClass;

				currentText = AppendHostColumnText(currentText, dataGridCell, out padding, out cellText);

				if (!string.IsNullOrEmpty(padding))
					gridTableCell.Add(new HtmlTagViewModel { HtmlText = new HtmlString(padding) });

				if (!string.IsNullOrEmpty(cellText))
					gridTableCell.Add(CreateSpanTag(dataGridCell, cellText));
            }

			// An empty header cell still gets a no-break space placeholder.
			if (gridTableCell.Children.Count <= 0)
			{
				gridTableCell.Add(new HtmlTagViewModel { HtmlText = new HtmlString("\u00A0") });
			}
		}

		/// <summary>
		/// The text is HTML-encoded here, and the cell's own fore and back colors are set as inline
		/// styles.
		/// </summary>
		private static HtmlTagViewModel CreateSpanTag(IDataGridCell cell, string cellText)
		{
			var htmlFgColor = cell.ForeColor.ToHtmlColorString();
			var htmlBgColor = cell.BackColor.ToHtmlColorString();
			var htmlTag = new HtmlTagViewModel
			{
				Tag = HtmlTextWriterTag.Span,
				HtmlText = new HtmlString(HttpUtility.HtmlEncode(cellText)),
				Attributes = {CssStyle =
				{
					[HtmlTextWriterStyle.BackgroundColor] = htmlBgColor,
					[HtmlTextWriterStyle.Color] = htmlFgColor,
				}}
			};
			return htmlTag;
		}

		private void PopulateColumnlessDataRowCell(IDataGridRow dataGridRow, TableRowViewModel gridTableRow, TableCellViewModel gridTableCell)
		{
			var optionColumn = Field.OptionColumn;
			// Every cell must cast to DataGridHostCell, or an InvalidCastException is thrown.
			// Cells past the screen's PsCols, either by HostColumn or by their field's
			// AlignColumn, are left out.
			var dataRowCells = dataGridRow.Select(cell => new { cell, hostCell = (DataGridHostCell)cell })
				.Where(c => c.hostCell.HostColumn <= Field.Screen.PsCols)
				.Where(c => c.hostCell.HostField.AlignColumn <= Field.Screen.PsCols)
				.OrderBy(c => c.hostCell.HostColumn)
				.Select(c => c.hostCell);
			string currentText = string.Empty;
			foreach (DataGridHostCell dataGridCell in dataRowCells)
			{
				gridTableCell.CssClass = dataGridCell.CssClass;
				// Zero-length cells are skipped after their CSS class has already been applied.
				if (dataGridCell.Length == 0) continue;

				string cellText;
				string padding = string.Empty;

				// Text is appended even for cells shown as edit boxes, so padding for the cells
				// that follow still counts their width.
				currentText = AppendHostColumnText(currentText, dataGridCell, out padding, out cellText);

				if (DataGridCell.IsEditableType(dataGridCell))
				{
					// With no OptionColumn on the field, the first editable cell's column becomes
					// the column whose edit box is the row's default.
					if (optionColumn == null)
					{
						optionColumn = dataGridCell.ColumnPtr;
					}

					if (dataGridCell.Visible && !dataGridCell.ReadOnly)
					{
						var editbox = new DataGridEditBoxViewModel(BrowserCapabilities, Field, dataGridCell);
						if (optionColumn == dataGridCell.ColumnPtr)
						{
							gridTableRow.DefaultEditBox = editbox;
						}
						gridTableCell.Add(editbox);
						continue;
					}
				}

				if (!string.IsNullOrEmpty(padding)) gridTableCell.Add(new HtmlTagViewModel { HtmlText = new HtmlString(padding) });
				if (!string.IsNullOrEmpty(cellText)) gridTableCell.Add(CreateSpanTag(dataGridCell, cellText));
			}

			SetTableDataRowColors(gridTableRow, dataGridRow);
		}

		/// <summary>
		/// For visible cells, right-aligned text is rebuilt from the raw Text, left-padded with
		/// no-break spaces to cell.Length, and then shift characters are stripped. Hidden cells
		/// yield an empty string.
		/// </summary>
		private static string GetCellHtmlEncodedText(IDataGridCell cell)
		{
			var htmlEncodedText = "";
			if (cell.Visible)
			{
				htmlEncodedText = StringHelper.StripDbcsShiftChars(cell.Text);
				htmlEncodedText = htmlEncodedText.Replace(' ', '\u00A0');
				htmlEncodedText = htmlEncodedText.Replace('-', '−');

				if (cell.Alignment == DataGridAlignment.Right)
				{
					htmlEncodedText = StringHelper.StripDbcsShiftChars(cell.Text.PadLeft(cell.Length, '\u00A0'));
				}
			}
			return htmlEncodedText;
		}

		/// <summary>
		/// For example, with Field.HostColumn 2 and cell.HostColumn 10, padLength is 8. If
		/// currentText is "ABC" with no DBCS characters, padding is built from 5 no-break spaces
		/// and the result is "ABC" plus 5 no-break spaces plus the cell text. When padLength is
		/// negative or the text is empty, currentText comes back unchanged and both out values are
		/// empty.
		/// </summary>
		private string AppendHostColumnText(string currentText, IDataGridCell cell, out string padding, out string cellText)
		{
			padding = string.Empty;
			cellText = string.Empty;
			int padLength = cell.HostColumn - Field.HostColumn;
			if (padLength < 0 || cell.Text.Length == 0) return currentText;
			for (int i = 0; i < padLength && !string.IsNullOrEmpty(currentText) && i < currentText.Length; i++)
			{
				// Each DBCS character in the text already emitted lowers padLength by one, so it
				// counts as two host columns while taking one string character.
				if (DBCS.IsDBCSCharacter(Field.Screen.CCSID, currentText[i]))
				{
					padLength--;
				}
			}

			string result = currentText ?? "";
			if (result.Length < padLength)
			{
				padding = HtmlStringHelper.GetDhtmlText(new string('\u00A0', padLength - result.Length));
				result = result.PadRight(padLength, '\u00A0');
			}

			cellText = GetCellHtmlEncodedText(cell);
			result += cellText;
			return result;
		}
	}
}
