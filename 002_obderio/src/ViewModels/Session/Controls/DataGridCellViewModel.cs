/*
 * Turns one data grid cell into a table cell view model for HTML output. The constructor copies
 * the column index and CSS class, marks editable cells that are not read-only as entry-capable,
 * applies the cell's colors and maps its alignment. Text is then read on demand: HTML-type cells
 * pass through as they are, and every other cell is rewritten for display.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using obderio.Web.Extensions;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using ixrinia.Utilities;

namespace obderio.ViewModels.Session.Controls
{
	public class DataGridCellViewModel : TableDataCellViewModel
	{
		public const string EntryCapableCssClass = "entry-capable";

		public DataGridCellViewModel(IDataGridCell cell)
		{
			Cell = cell;
			ColumnIndex = cell.ColumnPtr.Index;
			CssClass = cell.CssClass;

			// The entry-capable class is added only when the cell's type is editable and the cell
			// is not read-only.
			if (DataGridCell.IsEditableType(cell) && !cell.ReadOnly) Attributes.AppendCssClass(EntryCapableCssClass);

			ApplyHtmlForeColor();
			ApplyHtmlBackColor();
			switch (cell.Alignment)
			{
				case DataGridAlignment.Left:
					HorizontalAlign = HorizontalAlign.Left;
					break;
				case DataGridAlignment.Center:
					HorizontalAlign = HorizontalAlign.Center;
					break;
				case DataGridAlignment.Right:
					HorizontalAlign = HorizontalAlign.Right;
					break;
				// Any alignment value not listed here falls back to left.
				default:
					HorizontalAlign = HorizontalAlign.Left;
					break;
			}
		}

		public override string Text
		{
			get
			{
				string result = null;
				if (!string.IsNullOrEmpty(Cell.Text) && Cell.Visible)
				{
					if (RawText)
					{
						result = Cell.Text;
					}
					else
					{
						// When the cell is not HTML, spaces become no-break spaces so that HTML
						// does not collapse runs of blanks, and hyphens become the Unicode minus
						// sign.
						string newCellText = StringHelper.StripDbcsShiftChars(Cell.Text);
						newCellText = newCellText.Replace(' ', '\u00A0');
						newCellText = newCellText.Replace('-', '−');
						newCellText = AlignTextToDecimalPoint(Cell, newCellText);
						result = newCellText;
					}
				}
				// Hidden cells and empty text also reach this point, and they render as a single
				// no-break space.
				if (string.IsNullOrEmpty(result)) //keeping it empty can break the layout
				{
					result = "\u00A0";
				}
				return result;
			}
		}

		public override bool RawText
		{
			get { return Cell.Type == DataGridCellType.HTML; }
		}

		private IDataGridCell Cell { get; set; }

		/// <summary>
		/// A color set on the cell itself wins. If only the row sets a color, nothing is written
		/// here. Otherwise the resolved color is used when it is not null.
		/// </summary>
		private void ApplyHtmlForeColor()
		{
			if (Cell.HasPropertyValue("ForeColor"))
			{
				Style["color"] = Cell.ForeColor.ToHtmlColorString();
			}
			else
			{
				var row = Cell.RowPtr;
				if (row.HasPropertyValue("ForeColor"))
				{
					return;
				}

				var foreColor = Cell.ResolveForeColor(false);
				if (foreColor != null)
				{
					Style["color"] = foreColor.ToHtmlColorString();
				}
			}
		}

		/// <summary>
		/// Uses the same precedence as ApplyHtmlForeColor: the cell's own value, then nothing when
		/// the row sets one, then the resolved color.
		/// </summary>
		private void ApplyHtmlBackColor()
		{
			if (Cell.HasPropertyValue("BackColor"))
			{
				Style["background-color"] = Cell.BackColor.ToHtmlColorString();
			}
			else
			{
				var row = Cell.RowPtr;
				if (row.HasPropertyValue("BackColor"))
				{
					return;
				}

				var backColor = Cell.ResolveBackColor(false);
				if (backColor != null)
				{
					Style["background-color"] = backColor.ToHtmlColorString();
				}
			}
		}

		/// <summary>
		/// For example, "12.5" with DecimalPlaces 3 has 1 digit after the point, so diff is 2. A
		/// right-aligned cell becomes "12.5" plus two no-break spaces, and its point lines up with
		/// "12.500". Nothing changes when there is no '.', when DecimalPlaces is 0 or when the
		/// alignment is not Right.
		/// </summary>
		private static string AlignTextToDecimalPoint(IDataGridCell cell, string cellText)
		{
			int iDecimalPoint = cellText.IndexOf('.');
			if (iDecimalPoint != -1)
			{
				int numberOfDigitsAfterDecimalPoint = cellText.Length - iDecimalPoint - 1;
				if (cell.DecimalPlaces != 0 && numberOfDigitsAfterDecimalPoint < cell.DecimalPlaces)
				{
					int diff = cell.DecimalPlaces - numberOfDigitsAfterDecimalPoint;

					if (cell.Alignment == DataGridAlignment.Right)
					{
						cellText = cellText.PadRight(cellText.Length + diff, '\u00A0');
					}
				}
			}
			return cellText;
		}
	}
}
