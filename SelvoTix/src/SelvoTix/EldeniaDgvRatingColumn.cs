/*
 * Supplies a grid column whose cells hold a float rating and draw it as a row of five stars. The
 * column installs the rating cell as its template. Each cell's Paint lets the base class draw the
 * background and borders, fits a centred strip into the cell, and passes the cell value to
 * StarRatingControl.DrawStars as the rating.
 */
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;
using System;
using ComponentFactory.Krypton.Toolkit;
using System.Data.SqlClient;

namespace SelvoTix
{
	//--------------------------------------
	// Class: EldeniaDgvRatingColumn
	//--------------------------------------
	public class EldeniaDgvRatingColumn : DataGridViewColumn
	{
		//--------------------------------------
		// Constructor
		//--------------------------------------
		public EldeniaDgvRatingColumn() : base()
		{
			// Installing the template through the overridden setter means it passes the same type
			// check as any later assignment.
			this.CellTemplate = new EldeniaDgvRatingCell();
		}	// end constructor

		//--------------------------------------
		// CellTemplate
		//--------------------------------------
		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				// A null template passes. Otherwise the value's type must be one that
				// EldeniaDgvRatingCell can be assigned to.
				if (value != null && !value.GetType().IsAssignableFrom(typeof(EldeniaDgvRatingCell)))
				{
					throw new InvalidCastException("Must be a DataGridViewRatingCell");
				}
				
				base.CellTemplate = value;
			}
		}	// end CellTemplate
	}

	//--------------------------------------
	// Class: EldeniaDgvRatingCell
	//--------------------------------------
	public class EldeniaDgvRatingCell : DataGridViewCell
	{
		//--------------------------------------
		// <<constructor>>
		//--------------------------------------
		public EldeniaDgvRatingCell() : base()
		{}	// end constructor


		//--------------------------------------
		// ValueType
		//--------------------------------------
		public override Type ValueType
		{
			get
			{
				// Values in this column are floats, which lets Paint cast the value to float
				// before drawing.
				return typeof(float);
			}
		}	// end ValueType


		//--------------------------------------
		// DefaultNewRowValue
		//--------------------------------------
		public override object DefaultNewRowValue
		{
			get
			{
				// A new row starts at 0F, so all five stars are drawn in the base colour.
				return 0F;
			}
		}	// end DefaultNewRowValue


		//--------------------------------------
		// P a i n t 
		//--------------------------------------
		protected override void Paint(Graphics graphics,
										Rectangle clipBounds,
										Rectangle cellBounds,
										int rowIndex,
										DataGridViewElementStates cellState,
										object value, object formattedValue,
										string errorText,
										DataGridViewCellStyle cellStyle,
										DataGridViewAdvancedBorderStyle advancedBorderStyle,
										DataGridViewPaintParts paintParts)
		{
            // Passing string.Empty as the formatted value lets the base draw background and
            // borders without any text under the stars.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, string.Empty, errorText,
            cellStyle, advancedBorderStyle, paintParts);

            // defining the gap between the stars
            int gap = 1;
            // For example, a 100x30 cell gives starHeight 14. With 5*14+4 = 74 ≤ 100, width is 74,
            // and the strip starts 13 px right and 8 px down from the cell corner.
            int starHeight = cellBounds.Height >= 22 ? 14 : cellBounds.Height - 8;
            int width = cellBounds.Width >= starHeight * 5 + 4 * gap ? starHeight * 5 + 4 * gap : cellBounds.Width - 8;

            // declaring the area that the stars will be drawn in
            Size region = new Size(width, starHeight);

            // defining the location of the upper left of the draw area
            Point loc = cellBounds.Location;
            Point point = new Point(loc.X + (cellBounds.Width - width) / 2, cellBounds.Location.Y + (cellBounds.Height - starHeight) / 2);

            // DrawStars splits the 74 px strip into stars of radius min((74-4)/5/2, 14/2) = 7. For
            // example, a rating of 3.5 gives three red stars, one half-filled star and one dark
            // gray star.
            StarRatingControl.DrawStars(graphics, region, point, 5, 1, Color.Red, Color.DarkGray, (float)value);
		}	// end Paint
	}
}
