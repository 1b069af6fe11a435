/*
 * Provides a DataGridView column whose cells show a list value as stacked bands, one element per
 * band. ValueType is object so the grid stores arrays as they are. GetFormattedValue joins the
 * formatted elements with newlines for the base cell's own uses of the formatted value, such as
 * measuring, while Paint formats the elements again and draws each in an equal-height band. Values
 * that are not lists take the ordinary text cell path throughout.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelvoTix
{
	//--------------------------------------
	// Class: EldeniaMultiLineTxtWithHdrColumn
	//--------------------------------------
	public class EldeniaMultiLineTxtWithHdrColumn : DataGridViewColumn
	{
		public EldeniaMultiLineTxtWithHdrColumn() : base(new EldeniaMultiLineTxtWithHdrCell())
		{
		}
	}

	//--------------------------------------
	// Class: EldeniaMultiLineTxtWithHdrCell
	//--------------------------------------
	/// <summary>
	/// A text cell whose value is an array (for example the departing and the return flight of a
	/// round trip): each element is formatted with the cell style's Format and drawn in its own
	/// band, one above the other, with a line between the bands. Any other value shows as text.
	/// </summary>
	public class EldeniaMultiLineTxtWithHdrCell : DataGridViewTextBoxCell
	{
		public override Type ValueType
		{
			// Declaring object lets an array or list be stored as the cell value without type
			// conversion.
			get { return typeof(object); }
		}

		static string[] FormatElements(IList items, DataGridViewCellStyle cellStyle)
		{
			string[] lines = new string[items.Count];
			for (int i = 0; i < items.Count; i++)
			{
				IFormattable f = items[i] as IFormattable;
				// IFormattable elements such as DateTime use the cell style's Format, so with
				// Format "t" a DateTime shows as its short time; other elements go through
				// Convert.ToString, which gives an empty string for null.
				lines[i] = f != null ? f.ToString(cellStyle.Format, cellStyle.FormatProvider) : Convert.ToString(items[i]);
			}
			return lines;
		}

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			IList items = value as IList;
			// Non-list values get the ordinary text cell formatting.
			if (items == null || value is string)
				return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
			// A two-element array becomes "first\nsecond".
			return String.Join("\n", FormatElements(items, cellStyle));
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			IList items = value as IList;
			// An empty list is painted by the base with its formatted value, which is an empty
			// string.
			if (items == null || value is string || items.Count == 0)
			{
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
				return;
			}
			// The base draws background, borders and selection, but not the text.
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle,
				paintParts & ~DataGridViewPaintParts.ContentForeground);
			if ((paintParts & DataGridViewPaintParts.ContentForeground) == 0)
				return;

			string[] lines = FormatElements(items, cellStyle);
			bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
			Color fore = selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
			// Only MiddleCenter centres horizontally; every other alignment is drawn left-aligned,
			// and each band is always centred vertically.
			TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak |
				(cellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
			// One pixel is kept back and the rest split evenly: a 41 px cell with two elements
			// gives 20 px bands at offsets 0 and 20; with more elements than pixels the height
			// rounds down to 0.
			int bandHeight = (cellBounds.Height - 1) / lines.Length;
			using (Pen pen = new Pen(Color.FromArgb(188, 195, 209)))
			{
				for (int i = 0; i < lines.Length; i++)
				{
					Rectangle band = new Rectangle(cellBounds.X + 2, cellBounds.Y + i * bandHeight, cellBounds.Width - 4, bandHeight);
					TextRenderer.DrawText(graphics, lines[i], cellStyle.Font, band, fore, flags);
					if (i > 0)
						graphics.DrawLine(pen, cellBounds.X + 4, band.Y, cellBounds.Right - 6, band.Y);
				}
			}
		}
	}
}
