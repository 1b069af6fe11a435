using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;

namespace SelvoTix
{
	// Draws a row of stars, filled according to the current rating

	//-=============================================================
	public class StarRatingControl : PictureBox
	{
		/// <summary>
		/// One rectangle per star, refreshed on every paint; its length must match StarCount.
		/// </summary>
		protected Rectangle[] m_starAreas;

		protected int m_starSpacing = 1;

		protected int m_starCount = 5;

		protected bool m_hovering = false;

		protected bool m_allowSelect = false;

		protected bool m_allowHover = false;

		protected float m_hoverRating = 0.0f;

		protected float m_selectedRating = 0.0f;

		protected Color m_outlineColor = Color.DarkGray;

		protected Color m_hoverColor = Color.Yellow;

		protected Color m_selectedColor = Color.Red;

		protected Color m_baseColor = Color.LightGray;

		//-------------------------------------------------------------
		public StarRatingControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);

			m_starAreas = new Rectangle[this.StarCount];
			this.BackColor = Color.Transparent;
		}

		#region Public properties
		/// <summary>
		/// Gets or sets the spacing between stars
		/// </summary>
		[Category("Style"), Description("Gets or sets the spacing between stars")]
		public int StarSpacing
		{
			get { return m_starSpacing; }
			set
			{
				if (m_starSpacing != value)
				{
					m_starSpacing = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the number of stars
		/// </summary>
		[Category("Style"), Description("Gets or sets the number of stars")]
		public int StarCount
		{
			get { return m_starCount; }
			set
			{
				if (m_starCount != value)
				{
					m_starCount = value;
					// Reallocate so the array length keeps matching the count that OnPaint loops
					// over.
					m_starAreas = new Rectangle[m_starCount];
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Outline Color
		/// </summary>
		[Category("Style"), Description("Gets or sets the Outline Color")]
		public Color OutlineColor
		{
			get { return m_outlineColor; }
			set
			{
				if (m_outlineColor != value)
				{
					m_outlineColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Hover Color
		/// </summary>
		[Category("Style"), Description("Gets or sets the Hover Color")]
		public Color HoverColor
		{
			get { return m_hoverColor; }
			set
			{
				if (m_hoverColor != value)
				{
					m_hoverColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Selected Color
		/// </summary>
		[Category("Style"), Description("Gets or sets the Selected Color")]
		public Color SelectedColor
		{
			get { return m_selectedColor; }
			set
			{
				if (m_selectedColor != value)
				{
					m_selectedColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Base Color
		/// </summary>
		[Category("Style"), Description("Gets or sets the Base Color")]
		public Color BaseColor
		{
			get { return m_baseColor; }
			set
			{
				if (m_baseColor != value)
				{
					m_baseColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Allow Hovering
		/// </summary>
		[Category("Style"), Description("Allow Hovering")]
		public bool AllowHover
		{
			get { return m_allowHover; }
			set
			{
				if (m_allowHover != value)
				{
					m_allowHover = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Allow Select
		/// </summary>
		[Category("Style"), Description("Allow Select")]
		public bool AllowSelect
		{
			get { return m_allowSelect; }
			set
			{
				if (m_allowSelect != value)
				{
					m_allowSelect = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Hover Rating
		/// </summary>
		public float HoverRating
		{
			get { return m_hoverRating; }
		}

		/// <summary>
		/// Selected Rating
		/// </summary>
		public float Rating
		{
			get { return m_selectedRating; }
			set
			{
				if (m_selectedRating != value)
				{
					m_selectedRating = value;
					this.Invalidate();
				}
			}
		}
		#endregion

		//-------------------------------------------------------------
		protected override void OnPaint(PaintEventArgs pe)
		{
			pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// Compute the star diameter.
			// Let starCount be 5 and width = 50. 
			// There remains just enough room for 5 10-pixel stars in a 50-pixel-wide control.
			float starDiameter = (Width - (Margin.Left + Margin.Right + StarSpacing * (StarCount - 1))) / StarCount;
			// The diameter above uses integer division: width 53, margins 3 and 3, spacing 1 and
			// five stars give (53 - 10) / 5 = 8.
			float maxStarSize = Height - (Margin.Top + Margin.Bottom);
			// Stars stay round and fit both ways: a diameter share of 8 with a usable height of 14
			// gives radius 4.
			float radius = Math.Min(starDiameter / 2, maxStarSize / 2);
			// Set the initial x and y values for the center of the first star's extent rectangle.
			float xc = Margin.Left;
			// Integer halving, so an odd height puts the centre half a pixel high.
			float yc = Height / 2;
			for (int i = 0; i < StarCount; ++i)
			{
				m_starAreas[i].X = (int)xc;
				m_starAreas[i].Y = Margin.Top;
				// The cast applies before the doubling, so a radius of 4.5 gives a width of 8.
				m_starAreas[i].Width = (int)radius * 2;
				m_starAreas[i].Height = (int)radius * 2;

				float pct = 0;

				Color color;
				// While hovering, stars below the hover rating take the hover colour. The
				// remaining stars show the selected rating in the selected colour.
				if (m_hovering && m_hoverRating > i)
				{
					// The hover rating for this star is less than the total hover rating,
					// so fill the star.
					color = HoverColor;
					// This is the part of the rating that falls on this star, for example 3.4 - 3
					// = 0.4. Values outside 0 to 1 are settled by DrawStar.
					pct = m_hoverRating - i;
				}
				else
				{
					// Otherwise fill the star according to the selected rating.
					color = SelectedColor;
					pct = m_selectedRating - i;
				}

				DrawStar(pe.Graphics, radius, xc + radius, yc, color, BaseColor, pct);

				// Move the x coordinate rightward by twice the star radius
				// plus the traditional "one space" gap between words.
				xc += 2 * radius + StarSpacing;
			}
			// Runs last, so the image and any Paint handlers draw over the stars.
			base.OnPaint(pe);
		}
		/// <summary>
		/// Paints a row of stars without a control and with no margins; the grid rating cell calls
		/// this. Star width uses the same integer division as OnPaint.
		/// </summary>
		public static void DrawStars(System.Drawing.Graphics g, System.Drawing.Size size, System.Drawing.Point loc, int starCount, int starSpacing,
									 System.Drawing.Color selColor, System.Drawing.Color baseColor, float rating)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;

			// Compute the star diameter.
			float starDiameter = (size.Width - starSpacing * (starCount - 1)) / starCount;
			float maxStarSize = size.Height;
			float radius = Math.Min(starDiameter / 2, maxStarSize / 2);
			// Set the initial x and y values for the center of the first star's extent rectangle.
			float xc = loc.X;
			// Centres the row vertically within size, using integer halving.
			float yc = loc.Y + (size.Height / 2);
			for (int i = 0; i < starCount; ++i)
			{
				float diff = rating - i;

				DrawStar(g, radius, xc + radius, yc, selColor, baseColor, diff);

				// Move the x coordinate rightward by twice the star radius
				// plus the traditional "one space" gap between words.
				xc += 2 * radius + starSpacing;
			}
		}
		/// <summary>
		/// Fills one five-pointed star of outer radius r centred on (xc, yc). A pct at or above 1
		/// fills it in cTop and one at or below 0 fills it in cBase. Anything between fills the
		/// left half in cTop and the right half in cBase.
		/// </summary>
		public static void DrawStar(Graphics g, float r, float xc, float yc, Color cTop, Color cBase, float pct)
		{
			using (Brush brush0 = new SolidBrush(cBase))
			using (Brush brush1 = new SolidBrush(cTop))
			{
			float sin0 = (float)Math.Sin(36.0 * Math.PI / 180);
			float sin1 = (float)Math.Sin(72.0 * Math.PI / 180);
			float cos0 = (float)Math.Cos(36.0 * Math.PI / 180);
			float cos1 = (float)Math.Cos(72.0 * Math.PI / 180);
			// Inner radius that places each inner corner on the lines joining the outer points,
			// about 0.382 r, so r = 10 gives about 3.82.
			float r0 = r * cos1 / cos0;
			// Ten corners run clockwise from the top point, alternating outer and inner radius
			// every 36 degrees, with x growing rightward and y downward.
			PointF p0 = new PointF(xc, yc - r);
			PointF p1 = new PointF(xc + r0 * sin0, yc - r0 * cos0);
			PointF p2 = new PointF(xc + r * sin1, yc - r * cos1);
			PointF p3 = new PointF(xc + r0 * sin1, yc + r0 * cos1);
			PointF p4 = new PointF(xc + r * sin0, yc + r * cos0);
			PointF p5 = new PointF(xc, yc + r0);
			PointF p6 = new PointF(xc - r * sin0, yc + r * cos0);
			PointF p7 = new PointF(xc - r0 * sin1, yc + r0 * cos1);
			PointF p8 = new PointF(xc - r * sin1, yc - r * cos1);
			PointF p9 = new PointF(xc - r0 * sin0, yc - r0 * cos0);

			PointF[] pts = { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9 };
			// Snaps near-whole fills: below 0.1 shows empty and above 0.9 shows full. With a
			// rating of 3.05 the fourth star stays empty, and with 3.95 it is full.
			if (pct > 0 && pct < 1)
			{
				if (pct < 0.1)
					pct = 0;
				if (pct > 0.9)
					pct = 1;
			}
			if (pct >= 1)
			{
				g.FillPolygon(brush1, pts);
				return;
			}
			if (pct <= 0)
			{
				g.FillPolygon(brush0, pts);
				return;
			}
			// Both halves run from the top point p0 to the bottom inner point p5, so they meet on
			// the vertical centre line.
			PointF[] pts0 = new PointF[6];
			PointF[] pts1 = new PointF[6];
			pts0[0] = p0;
			pts0[1] = p9;
			pts0[2] = p8;
			pts0[3] = p7;
			pts0[4] = p6;
			pts0[5] = p5;
			pts1[0] = p0;
			pts1[1] = p1;
			pts1[2] = p2;
			pts1[3] = p3;
			pts1[4] = p4;
			pts1[5] = p5;
			g.FillPolygon(brush0, pts1);
			g.FillPolygon(brush1, pts0);
			}
		}

		//------------------------------------------
		// C o n t r o l E v e n t s
		//------------------------------------------
		protected override void OnClick(EventArgs args)
		{
			base.OnClick(args);
		}
	}
}
