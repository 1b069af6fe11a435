using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Chooses items of a collection (airlines, hotel chains, car companies; rows with a Name):
	/// the collection on the left, narrowed by the filter box above it, the chosen items on the
	/// right in the order they were added. The buttons between the lists add and remove the
	/// items selected in them.
	/// </summary>
	public class CollectionsChooser : UserControl {
		private TableLayoutPanel tableMain = new TableLayoutPanel();
		private TableLayoutPanel tableFilter = new TableLayoutPanel();
		private FlowLayoutPanel panelButtons = new FlowLayoutPanel();
		private KryptonLabel labelCollection = new KryptonLabel();
		private KryptonLabel labelSelection = new KryptonLabel();
		private KryptonComboBox comboBoxCollectionFilter = new KryptonComboBox();
		private ListBox listCollection = new ListBox();
		private ListBox listSelection = new ListBox();
		private KryptonButton btnAdd = new KryptonButton();
		private KryptonButton btnRemove = new KryptonButton();

		public CollectionsChooser() {
			SuspendLayout();
			labelCollection.Name = "labelCollection";
			labelSelection.Name = "labelSelection";
			comboBoxCollectionFilter.Name = "comboBoxCollectionFilter";
			listCollection.Name = "listCollection";
			listSelection.Name = "listSelection";
			btnAdd.Name = "btnAdd";
			btnRemove.Name = "btnRemove";
			labelCollection.Anchor = AnchorStyles.Left;
			labelSelection.Anchor = AnchorStyles.Left;
			tableFilter.AutoSize = true;
			tableFilter.ColumnCount = 2;
			tableFilter.Dock = DockStyle.Fill;
			tableFilter.Margin = new Padding(0, 0, 0, 3);
			tableFilter.Controls.Add(labelCollection, 0, 0);
			tableFilter.Controls.Add(comboBoxCollectionFilter, 1, 0);
			foreach (ListBox list in new ListBox[] { listCollection, listSelection }) {
				list.DisplayMember = "Name";
				list.Dock = DockStyle.Fill;
				list.IntegralHeight = false;
				list.SelectionMode = SelectionMode.MultiExtended;
			}
			listCollection.DoubleClick += btnAdd_Click;
			listSelection.DoubleClick += btnRemove_Click;
			btnAdd.Values.Text = ">";
			btnAdd.Size = new Size(32, 26);
			btnAdd.Click += btnAdd_Click;
			btnRemove.Values.Text = "<";
			btnRemove.Size = new Size(32, 26);
			btnRemove.Click += btnRemove_Click;
			panelButtons.AutoSize = true;
			panelButtons.Anchor = AnchorStyles.None;
			panelButtons.FlowDirection = FlowDirection.TopDown;
			panelButtons.Controls.Add(btnAdd);
			panelButtons.Controls.Add(btnRemove);
			tableMain.ColumnCount = 3;
			tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			tableMain.RowCount = 2;
			tableMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			tableMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			tableMain.Dock = DockStyle.Fill;
			tableMain.Controls.Add(tableFilter, 0, 0);
			tableMain.Controls.Add(labelSelection, 2, 0);
			tableMain.Controls.Add(listCollection, 0, 1);
			tableMain.Controls.Add(panelButtons, 1, 1);
			tableMain.Controls.Add(listSelection, 2, 1);
			Controls.Add(tableMain);
			Name = "CollectionsChooser";
			Size = new Size(444, 193);
			ResumeLayout(false);
		}

		/// <summary>The filter above the collection; its owner fills it and fills the collection on a change.</summary>
		public KryptonComboBox ComboBoxCollectionFilter {
			get { return comboBoxCollectionFilter; }
		}

		public string LabelCollectionText {
			get { return labelCollection.Text; }
			set { labelCollection.Values.Text = value; }
		}

		public string LabelSelectionText {
			get { return labelSelection.Text; }
			set { labelSelection.Values.Text = value; }
		}

		/// <summary>The items to choose from; setting it keeps the chosen items.</summary>
		public object[] Collection {
			set {
				listCollection.Items.Clear();
				listCollection.Items.AddRange(value);
			}
		}

		/// <summary>The chosen items, in the order they were added.</summary>
		public object[] Selection {
			get {
				object[] items = new object[listSelection.Items.Count];
				listSelection.Items.CopyTo(items, 0);
				return items;
			}
			set {
				listSelection.Items.Clear();
				listSelection.Items.AddRange(value);
			}
		}

		/// <summary>Adds the items selected in the collection that are not chosen yet.</summary>
		private void btnAdd_Click(object sender, EventArgs e) {
			foreach (object item in listCollection.SelectedItems) {
				if (!listSelection.Items.Contains(item)) {
					listSelection.Items.Add(item);
				}
			}
		}

		private void btnRemove_Click(object sender, EventArgs e) {
			object[] items = new object[listSelection.SelectedItems.Count];
			listSelection.SelectedItems.CopyTo(items, 0);
			foreach (object item in items) {
				listSelection.Items.Remove(item);
			}
		}
	}
}
