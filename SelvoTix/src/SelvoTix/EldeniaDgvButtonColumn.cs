using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoTix
{
	//--------------------------------------
	// Class: EldeniaDgvButtonColumn
	//--------------------------------------
	/// <summary>
	/// A column of Krypton button cells, one offer per cell (for example a car price in a vendor
	/// by car type grid).
	/// </summary>
	public class EldeniaDgvButtonColumn : KryptonDataGridViewButtonColumn
	{
		public EldeniaDgvButtonColumn()
		{
			this.CellTemplate = new EldeniaDgvButtonCell();
		}
	}

	//--------------------------------------
	// Class: EldeniaDgvButtonCell
	//--------------------------------------
	/// <summary>
	/// A Krypton button cell that shows no button while it holds no value, so a grid position
	/// without an offer stays blank.
	/// </summary>
	public class EldeniaDgvButtonCell : KryptonDataGridViewButtonCell
	{
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			if (value != null)
			{
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
				return;
			}
			using (Brush back = new SolidBrush(cellStyle.BackColor))
				graphics.FillRectangle(back, cellBounds);
			if ((paintParts & DataGridViewPaintParts.Border) != 0)
				PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
		}
	}
}
