using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>A grid whose rows a click can also deselect, one at a time.</summary>
	public class EldeniaDataGridView : KryptonDataGridView {
		/// <summary>
		/// With multi-select on, a click toggles the row it hits and leaves the others selected, so
		/// several rows are chosen without the Ctrl key.
		/// </summary>
		public bool SelectToggle { get; set; }

		protected override void OnMouseDown(MouseEventArgs e) {
			HitTestInfo hit = HitTest(e.X, e.Y);
			if (!SelectToggle || !MultiSelect || e.Button != MouseButtons.Left || hit.Type != DataGridViewHitTestType.Cell) {
				base.OnMouseDown(e);
				return;
			}
			Rows[hit.RowIndex].Selected = !Rows[hit.RowIndex].Selected;
		}
	}
}
