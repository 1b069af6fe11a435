using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SelvoTix
{
	/// <summary>
	/// A progress bar: a framed track filled from the left, in a gradient from StartColor to a
	/// lighter tone. The value is kept between MinValue and MaxValue.
	/// </summary>
	public class ProgressCtrl : Control
	{
		int minValue = 0;
		int maxValue = 100;
		int value = 0;
		Color startColor = Color.LimeGreen;

		public ProgressCtrl()
		{
			// Full user painting with double buffering and ResizeRedraw repaints the whole bar on
			// each resize without flicker.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			StepSize = 10;
		}

		public int MinValue
		{
			get { return minValue; }
			// Reassigning Value clamps the current value into the new range; if MinValue exceeds
			// MaxValue, the value becomes MinValue.
			set { minValue = value; Value = this.value; }
		}

		public int MaxValue
		{
			get { return maxValue; }
			set { maxValue = value; Value = this.value; }
		}

		public int Value
		{
			get { return value; }
			set
			{
				this.value = Math.Max(minValue, Math.Min(maxValue, value));
				Invalidate();
			}
		}

		public int StepSize { get; set; }

		public Color StartColor
		{
			get { return startColor; }
			set { startColor = value; Invalidate(); }
		}

		public void PerformStep()
		{
			// Repeated steps stop at MaxValue because the Value setter clamps.
			Value = value + StepSize;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// One pixel is taken off each side so that DrawRectangle's border stays inside the
			// control.
			Rectangle track = new Rectangle(0, 0, Width - 1, Height - 1);
			if (track.Width <= 0 || track.Height <= 0)
				return;
			e.Graphics.FillRectangle(Brushes.White, track);
			int span = maxValue - minValue;
			// Widening to long keeps the product from overflowing. For example, a 201-pixel
			// control gives a track of 200, and with range 0 to 100 a value of 25 fills 50 pixels.
			int fill = span > 0 ? (int)((long)track.Width * (value - minValue) / span) : 0;
			if (fill > 0)
			{
				using (Brush brush = new LinearGradientBrush(track, startColor, ControlPaint.LightLight(startColor), LinearGradientMode.Vertical))
					e.Graphics.FillRectangle(brush, 0, 0, fill, track.Height);
			}
			using (Pen pen = new Pen(Color.FromArgb(101, 147, 207)))
				e.Graphics.DrawRectangle(pen, track);
		}
	}
}
