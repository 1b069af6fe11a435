using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SelvoTix
{
	/// <summary>
	/// A busy indicator: LoopDensity spokes between the inner and outer circle, the lit spoke
	/// moving round one step every RotationSpeed milliseconds, the ones behind it fading. When
	/// stopped the spokes are drawn only if VisibleOnStop is set, so a background image (e.g. an
	/// error icon) can show in their place.
	/// </summary>
	public class ProgressLoop : Control
	{
		readonly Timer timer = new Timer();
		int position = 0;

		public ProgressLoop()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			Color = Color.Gray;
			InnerCircleRadius = 8;
			OuterCircleRadius = 10;
			LoopDensity = 10;
			LoopLineThickness = 4;
			RotationSpeed = 100;
			timer.Tick += delegate { position = (position + 1) % Math.Max(1, LoopDensity); Invalidate(); };
		}

		public Color Color { get; set; }
		public int InnerCircleRadius { get; set; }
		public int OuterCircleRadius { get; set; }
		public int LoopDensity { get; set; }
		public int LoopLineThickness { get; set; }
		public int RotationSpeed { get; set; }
		public bool VisibleOnStop { get; set; }
		public bool isRunning { get; set; }

		public void Run()
		{
			timer.Interval = Math.Max(1, RotationSpeed);
			timer.Start();
			isRunning = true;
			Invalidate();
		}

		public void Stop()
		{
			timer.Stop();
			isRunning = false;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!isRunning && !VisibleOnStop)
				return;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			PointF c = new PointF(Width / 2f, Height / 2f);
			for (int i = 0; i < LoopDensity; i++)
			{
				// the lit spoke is full colour, each one behind it lighter
				int age = (position - i + LoopDensity) % LoopDensity;
				double a = 2 * Math.PI * i / LoopDensity;
				using (Pen p = new Pen(Color.FromArgb(255 - 200 * age / LoopDensity, Color), LoopLineThickness))
				{
					p.StartCap = p.EndCap = LineCap.Round;
					e.Graphics.DrawLine(p, c.X + (float)(InnerCircleRadius * Math.Cos(a)), c.Y + (float)(InnerCircleRadius * Math.Sin(a)),
						c.X + (float)(OuterCircleRadius * Math.Cos(a)), c.Y + (float)(OuterCircleRadius * Math.Sin(a)));
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
