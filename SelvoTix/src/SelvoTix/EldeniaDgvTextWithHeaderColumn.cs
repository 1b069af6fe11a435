/*
 * Provides a DataGridView column whose cells can draw a short note on a hatched band above their
 * text. GetPreferredSize adds the band's height and widens to fit the note, so autosizing rows and
 * columns makes room; Paint lets the base draw background, borders and selection, then draws the
 * band and the text itself. CellHeaderTxt and CellHeaderHatchStyle belong to each cell, and a null
 * or empty CellHeaderTxt leaves size and drawing as a plain text cell.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SelvoTix
{
	//--------------------------------------
	// Class: EldeniaDgvTextWithHeaderColumn
	//--------------------------------------
	public class EldeniaDgvTextWithHeaderColumn : DataGridViewColumn
	{
		/// <summary>
		/// The grid uses this cell as the template for the column's cells.
		/// </summary>
		public EldeniaDgvTextWithHeaderColumn() : base(new EldeniaDgvTextWithHeaderCell())
		{
		}
	}

	//--------------------------------------
	// Class: EldeniaDgvTextWithHeaderCell
	//--------------------------------------
	/// <summary>
	/// A text cell that can carry a short note above its text (for example "Next Day" over a
	/// departure time), drawn on a hatched band across the top of the cell. The text is drawn
	/// line by line, centred in the rest of the cell.
	/// </summary>
	public class EldeniaDgvTextWithHeaderCell : DataGridViewTextBoxCell
	{
		public string CellHeaderTxt { get; set; }
		public HatchStyle CellHeaderHatchStyle { get; set; }

		int HeaderHeight(Font font)
		{
			// The note's measured height plus 2 px, so a note measuring 15 px gives a 17 px band;
			// 0 without a note.
			return String.IsNullOrEmpty(CellHeaderTxt) ? 0 : TextRenderer.MeasureText(CellHeaderTxt, font).Height + 2;
		}

		protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
		{
			Size size = base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
			if (!String.IsNullOrEmpty(CellHeaderTxt))
				size = new Size(Math.Max(size.Width, TextRenderer.MeasureText(CellHeaderTxt, cellStyle.Font).Width + 6), size.Height + HeaderHeight(cellStyle.Font));
			return size;
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// ContentForeground is masked off so the base's own text does not overlap the band or
			// the text drawn below.
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle,
				paintParts & ~DataGridViewPaintParts.ContentForeground);
			int hdr = HeaderHeight(cellStyle.Font);
			if (hdr > 0)
			{
				Rectangle band = new Rectangle(cellBounds.X + 1, cellBounds.Y + 1, cellBounds.Width - 3, hdr);
				// An unset CellHeaderHatchStyle is HatchStyle.Horizontal, the enum's zero value.
				using (Brush hatch = new HatchBrush(CellHeaderHatchStyle, Color.FromArgb(255, 200, 120), Color.FromArgb(255, 243, 224)))
					graphics.FillRectangle(hatch, band);
				TextRenderer.DrawText(graphics, CellHeaderTxt, cellStyle.Font, band, Color.Maroon,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			}

			// The band is drawn before this check, so it appears even when the caller asks for no
			// content foreground.
			if ((paintParts & DataGridViewPaintParts.ContentForeground) == 0)
				return;
			// The text area lies below the band: in a 100×40 cell with a 17 px band it starts 18
			// px down and is 21 px tall.
			Rectangle text = new Rectangle(cellBounds.X + 2, cellBounds.Y + hdr + 1, cellBounds.Width - 4, cellBounds.Height - hdr - 2);
			bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
			// The colour follows the Selected state so text stays readable on the selection
			// background; WordBreak wraps it inside the area.
			TextRenderer.DrawText(graphics, formattedValue as string, cellStyle.Font, text,
				selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
		}
	}
}
