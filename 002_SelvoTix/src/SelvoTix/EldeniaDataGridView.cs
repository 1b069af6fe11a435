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

		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e) {
			if (!SelectToggle || !MultiSelect || e.RowIndex < 0 || e.Button != MouseButtons.Left) {
				base.OnCellMouseDown(e);
				return;
			}
			Rows[e.RowIndex].Selected = !Rows[e.RowIndex].Selected;
		}
	}
}
