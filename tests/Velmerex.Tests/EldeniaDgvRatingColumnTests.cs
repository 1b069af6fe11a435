using System;
using System.Drawing;
using System.Windows.Forms;
using SelvoTix;
using Xunit;

namespace Velmerex.Tests {
	public class EldeniaDgvRatingColumnTests {
		// Paints a one-cell grid holding the score and counts the red (filled) pixels in each fifth
		// of the cell, one fifth a star.
		static int[] RedPixelsPerStar(float score) {
			using (Form form = new Form())
			using (DataGridView grid = new DataGridView()) {
				grid.Size = new Size(120, 60);
				grid.RowHeadersVisible = false;
				grid.ColumnHeadersVisible = false;
				grid.AllowUserToAddRows = false;
				EldeniaDgvRatingColumn column = new EldeniaDgvRatingColumn();
				column.Width = 74 + 8;
				grid.Columns.Add(column);
				form.Controls.Add(grid);
				grid.Rows.Add(score);
				grid.Rows[0].Height = 22;
				// Mono paints a cell's content through its own style, which exists once it is read.
				grid.Rows[0].Cells[0].Style.ToString();
				form.CreateControl();

				Rectangle cell = grid.GetCellDisplayRectangle(0, 0, false);
				using (Bitmap bmp = new Bitmap(grid.Width, grid.Height)) {
					grid.DrawToBitmap(bmp, new Rectangle(Point.Empty, grid.Size));
					int[] red = new int[5];
					int left = cell.X + (cell.Width - 74) / 2;
					for (int x = left; x < left + 74; x++)
						for (int y = cell.Top; y < cell.Bottom; y++) {
							Color c = bmp.GetPixel(x, y);
							if (c.R > 200 && c.G < 80 && c.B < 80)
								red[Math.Min((x - left) / 15, 4)]++;
						}
					return red;
				}
			}
		}

		[Fact]
		public void ShowsTheScoreAsFilledStars() {
			int[] red = RedPixelsPerStar(3f);

			Assert.All(new[] { red[0], red[1], red[2] }, n => Assert.True(n > 20));
			Assert.Equal(0, red[3]);
			Assert.Equal(0, red[4]);
		}

		[Fact]
		public void RefusesACellTemplateOfAnotherKind() {
			EldeniaDgvRatingColumn column = new EldeniaDgvRatingColumn();

			Assert.Throws<InvalidCastException>(() => column.CellTemplate = new DataGridViewTextBoxCell());
		}
	}
}
