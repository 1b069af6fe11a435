/*
 * Collects hotel search preferences in a WinForms user control built from Krypton controls: a
 * location list, check-in and check-out date pickers, a hotel chain box and a room count. The date
 * section holds two panels in one table. Two checkboxes act as one-shot buttons that swap which of
 * those panels is visible, and the skip flag lets each handler reset its own box without running
 * again. A user's click or Space press is saved in timeChkBoxTouchedByUser so that
 * UpdateToPreviousUserGivenState can restore that choice later. The chain box's Tag carries a
 * HotelChain array, which UpdateChainCmbBox turns back into text or a selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoTix
{
	public class CtrlHotelPrefs : UserControl
	{
		private IContainer components;

		private KryptonLabel lblNear;

		private KryptonLabel lblCheckIn;

		private KryptonLabel lblCheckOut;

		private KryptonLabel lblRooms;

		private KryptonLabel lblChain;

		private KryptonComboBox cmbBoxChain;

		private KryptonCheckBox chkBoxSelectCustomHotelTimes;

		private KryptonNumericUpDown numericUpDwnRooms;

		private KryptonBorderEdge border1;

		private EldeniaDateTimePicker dtPickerStart;

		private EldeniaDateTimePicker dtPickerEnd;

		private KryptonBorderEdge border2;

		private KryptonPanel panelTime;

		private TableLayoutPanel tableTime;

		private KryptonPanel panelChkBoxTime;

		private KryptonComboBox cmbBoxNear;

		private TableLayoutPanel tableMain;

		private KryptonPanel panelPreferences;

		private KryptonPanel panelBorder2;

		private KryptonPanel panelBorder1;

		private KryptonPanel panelLocation;

		private KryptonLinkLabel linkLblMorePreferences;

		private KryptonPanel panelTimeCenter;

		private KryptonCheckBox chkBoxSelectCustomHotelTimes2;

		private KryptonPanel panelPrefsCenter;

		private KryptonPanel panelLocationCenter;

		/// <summary>
		/// Holds the user's last explicit choice. UpdateToPreviousUserGivenState lets it override
		/// the preference passed in.
		/// </summary>
		private FchControlTouchedState timeChkBoxTouchedByUser;

		/// <summary>
		/// The handlers set this to true when the checkbox panel is shown and false when the date
		/// pickers are shown. The setter also writes it directly.
		/// </summary>
		private bool timeDeduced;

		private VisualOrientationType visualOrientation;

		/// <summary>
		/// Set just before a handler resets its own checkbox, so the CheckedChanged raised by that
		/// reset is swallowed and clears the flag again.
		/// </summary>
		private bool skip;

		public KryptonComboBox CmbBoxNear
		{
			get
			{
				return cmbBoxNear;
			}
		}

		public KryptonComboBox CmbBoxChain
		{
			get
			{
				return cmbBoxChain;
			}
		}

		public KryptonNumericUpDown NumericUpDownRooms
		{
			get
			{
				return numericUpDwnRooms;
			}
		}

		public KryptonDateTimePicker DtPickerStart
		{
			get
			{
				return dtPickerStart;
			}
		}

		public KryptonDateTimePicker DtPickerEnd
		{
			get
			{
				return dtPickerEnd;
			}
		}

		public KryptonLinkLabel LinkLblMorePreferences
		{
			get
			{
				return linkLblMorePreferences;
			}
		}

		public FchControlTouchedState TimeChkBoxTouchedByUser
		{
			get
			{
				return timeChkBoxTouchedByUser;
			}
		}

		/// <summary>
		/// The panels switch only through the CheckedChanged handlers. Setting true unchecks the
		/// second box and setting false checks the first. If that box is not in its resting state,
		/// no event fires and the visible panel stays as it was.
		/// </summary>
		public bool TimeDeduced
		{
			get
			{
				return timeDeduced;
			}
			set
			{
				timeDeduced = value;
				if (value)
				{
					// Trace for true: box 2 is unchecked, its handler hides the pickers and checks
					// it again, and the echo event that follows only clears skip.
					chkBoxSelectCustomHotelTimes2.Checked = !value;
				}
				else
				{
					// Trace for false: box 1 is checked, its handler shows the pickers and
					// unchecks it, and the echo event is swallowed.
					chkBoxSelectCustomHotelTimes.Checked = !value;
				}
			}
		}

		/// <summary>
		/// This property is write-only and enables or disables both checkboxes together, so either
		/// panel's toggle follows the same state.
		/// </summary>
		public bool CheckBoxesEnabled
		{
			set
			{
				chkBoxSelectCustomHotelTimes.Enabled = value;
				chkBoxSelectCustomHotelTimes2.Enabled = value;
			}
		}

		public VisualOrientationType VisualOrientation
		{
			get
			{
				return visualOrientation;
			}
			set
			{
				// The early return means the horizontal rebuild below runs once per change.
				// Without it, the +60 and -29 width adjustments would build up on each set.
				if (visualOrientation == value)
				{
					return;
				}
				visualOrientation = value;
				// Rebuilds tableMain as one row of five columns, with 3 px separator columns
				// between the three sections. The total width is 232+3+339+3+355 = 932 px.
				if (value == VisualOrientationType.Horizontal)
				{
					// The controls come off the table here and are added back at new cells further
					// down. The styles are cleared so that the old five rows don't remain
					// alongside the new columns.
					tableMain.RowStyles.Clear();
					tableMain.ColumnStyles.Clear();
					tableMain.Controls.Clear();
					tableMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 85f));
					tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 232f));
					tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3f));
					tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 339f));
					tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3f));
					tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 355f));
					tableMain.RowCount = 1;
					tableMain.ColumnCount = 5;
					// The chain box and its panel gain 60 px, so the link label moves right by the
					// same 60 to stay beside them.
					panelPrefsCenter.Width += 60;
					// Chain box worked numbers: the box at x=104 grows from 179 to 239 px and ends
					// at 343. Its panel grows from 285 to 345 px, which fits the 355 px column.
					cmbBoxChain.Width += 60;
					linkLblMorePreferences.Location = new Point(linkLblMorePreferences.Location.X + 60, linkLblMorePreferences.Location.Y);
					// The combo and its panel shrink by the same 29 px. The combo at x=46 drops
					// from 193 to 164 px and ends at 210. The panel drops from 240 to 211 px,
					// inside the 232 px column.
					cmbBoxNear.Width -= 29;
					panelLocationCenter.Width -= 29;
					// The separators turn vertical here: 1 px wide and 79 px tall, fitting the 85
					// px row.
					border1.Height = 79;
					border1.Width = 1;
					border1.Location = new Point(1, 3);
					border2.Height = 79;
					border2.Width = 1;
					border2.Location = new Point(1, 3);
					border1.StateCommon.Color1 = Color.FromArgb(101, 147, 207);
					border2.StateCommon.Color1 = Color.FromArgb(101, 147, 207);
					tableMain.Controls.Add(panelLocation, 0, 0);
					tableMain.Controls.Add(panelBorder1, 1, 0);
					tableMain.Controls.Add(tableTime, 2, 0);
					tableMain.Controls.Add(panelBorder2, 3, 0);
					tableMain.Controls.Add(panelPreferences, 4, 0);
					// Both time panels take the table's size so they fill the cell in this layout.
					panelChkBoxTime.Size = new Size(tableTime.Width, tableTime.Height);
					panelTime.Size = new Size(tableTime.Width, tableTime.Height);
				}
				else if (value != VisualOrientationType.Vertical)
				{
					MessageBox.Show("VisualOrientation unknown: " + value.ToString());
				}
			}
		}

		public CtrlHotelPrefs()
		{
			InitializeComponent();
			// Each date picker's Tag holds this control, and the link label's Tag holds the string
			// "Hotel". Code that handles those controls can read these values.
			dtPickerStart.Tag = this;
			dtPickerEnd.Tag = this;
			linkLblMorePreferences.Tag = "Hotel";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the stacked layout. tableMain has five rows: location, a 3 px separator, the time
		/// table at 100 percent, another 3 px separator and preferences. Box 2 starts checked and
		/// box 1 unchecked, which are the resting states the handlers need. The picker panel starts
		/// hidden. Rooms is limited to the range 1 to 9.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CtrlHotelPrefs));
			lblNear = new KryptonLabel();
			lblCheckIn = new KryptonLabel();
			lblCheckOut = new KryptonLabel();
			lblRooms = new KryptonLabel();
			lblChain = new KryptonLabel();
			cmbBoxChain = new KryptonComboBox();
			chkBoxSelectCustomHotelTimes = new KryptonCheckBox();
			numericUpDwnRooms = new KryptonNumericUpDown();
			border1 = new KryptonBorderEdge();
			border2 = new KryptonBorderEdge();
			panelTime = new KryptonPanel();
			panelTimeCenter = new KryptonPanel();
			chkBoxSelectCustomHotelTimes2 = new KryptonCheckBox();
			tableTime = new TableLayoutPanel();
			panelChkBoxTime = new KryptonPanel();
			cmbBoxNear = new KryptonComboBox();
			tableMain = new TableLayoutPanel();
			panelPreferences = new KryptonPanel();
			panelPrefsCenter = new KryptonPanel();
			linkLblMorePreferences = new KryptonLinkLabel();
			panelBorder2 = new KryptonPanel();
			panelBorder1 = new KryptonPanel();
			panelLocation = new KryptonPanel();
			panelLocationCenter = new KryptonPanel();
			dtPickerEnd = new EldeniaDateTimePicker();
			dtPickerStart = new EldeniaDateTimePicker();
			((ISupportInitialize)panelTime).BeginInit();
			panelTime.SuspendLayout();
			((ISupportInitialize)panelTimeCenter).BeginInit();
			panelTimeCenter.SuspendLayout();
			tableTime.SuspendLayout();
			((ISupportInitialize)panelChkBoxTime).BeginInit();
			panelChkBoxTime.SuspendLayout();
			tableMain.SuspendLayout();
			((ISupportInitialize)panelPreferences).BeginInit();
			panelPreferences.SuspendLayout();
			((ISupportInitialize)panelPrefsCenter).BeginInit();
			panelPrefsCenter.SuspendLayout();
			((ISupportInitialize)panelBorder2).BeginInit();
			panelBorder2.SuspendLayout();
			((ISupportInitialize)panelBorder1).BeginInit();
			panelBorder1.SuspendLayout();
			((ISupportInitialize)panelLocation).BeginInit();
			panelLocation.SuspendLayout();
			((ISupportInitialize)panelLocationCenter).BeginInit();
			panelLocationCenter.SuspendLayout();
			SuspendLayout();
			lblNear.LabelStyle = LabelStyle.NormalControl;
			lblNear.Location = new Point(3, 3);
			lblNear.Name = "lblNear";
			lblNear.PaletteMode = PaletteMode.Global;
			lblNear.Size = new Size(39, 20);
			lblNear.StateCommon.ShortText.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			lblNear.TabIndex = 0;
			lblNear.Text = "Near:";
			lblNear.Values.ExtraText = "";
			lblNear.Values.Image = null;
			lblNear.Values.Text = "Near:";
			lblCheckIn.LabelStyle = LabelStyle.NormalControl;
			lblCheckIn.Location = new Point(35, 30);
			lblCheckIn.Name = "lblCheckIn";
			lblCheckIn.PaletteMode = PaletteMode.Global;
			lblCheckIn.Size = new Size(60, 20);
			lblCheckIn.StateCommon.ShortText.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			lblCheckIn.TabIndex = 1;
			lblCheckIn.Text = "Check In:";
			lblCheckIn.Values.ExtraText = "";
			lblCheckIn.Values.Image = null;
			lblCheckIn.Values.Text = "Check In:";
			lblCheckOut.LabelStyle = LabelStyle.NormalControl;
			lblCheckOut.Location = new Point(25, 56);
			lblCheckOut.Name = "lblCheckOut";
			lblCheckOut.PaletteMode = PaletteMode.Global;
			lblCheckOut.Size = new Size(70, 20);
			lblCheckOut.StateCommon.ShortText.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			lblCheckOut.TabIndex = 2;
			lblCheckOut.Text = "Check Out:";
			lblCheckOut.Values.ExtraText = "";
			lblCheckOut.Values.Image = null;
			lblCheckOut.Values.Text = "Check Out:";
			lblRooms.LabelStyle = LabelStyle.NormalControl;
			lblRooms.Location = new Point(3, 37);
			lblRooms.Name = "lblRooms";
			lblRooms.PaletteMode = PaletteMode.Global;
			lblRooms.Size = new Size(51, 20);
			lblRooms.StateCommon.ShortText.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			lblRooms.TabIndex = 3;
			lblRooms.Text = "Rooms:";
			lblRooms.Values.ExtraText = "";
			lblRooms.Values.Image = null;
			lblRooms.Values.Text = "Rooms:";
			lblChain.LabelStyle = LabelStyle.NormalControl;
			lblChain.Location = new Point(3, 3);
			lblChain.Name = "lblChain";
			lblChain.PaletteMode = PaletteMode.Global;
			lblChain.Size = new Size(95, 20);
			lblChain.StateCommon.ShortText.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			lblChain.TabIndex = 4;
			lblChain.Text = "Chain or Name:";
			lblChain.Values.ExtraText = "";
			lblChain.Values.Image = null;
			lblChain.Values.Text = "Chain or Name:";
			cmbBoxChain.AutoCompleteMode = AutoCompleteMode.Suggest;
			cmbBoxChain.AutoCompleteSource = AutoCompleteSource.ListItems;
			cmbBoxChain.DropBackStyle = (PaletteBackStyle)17;
			cmbBoxChain.DropButtonStyle = (ButtonStyle)11;
			cmbBoxChain.DropDownWidth = 121;
			cmbBoxChain.InputControlStyle = InputControlStyle.Standalone;
			cmbBoxChain.ItemStyle = (ButtonStyle)12;
			cmbBoxChain.Location = new Point(104, 2);
			cmbBoxChain.Name = "cmbBoxChain";
			cmbBoxChain.PaletteMode = PaletteMode.Global;
			cmbBoxChain.Size = new Size(179, 23);
			cmbBoxChain.StateCommon.ComboBox.Content.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			cmbBoxChain.StateCommon.Item.Content.ShortText.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			cmbBoxChain.TabIndex = 8;
			cmbBoxChain.SelectedIndexChanged += new EventHandler(cmbBoxChain_SelectedIndexChanged);
			chkBoxSelectCustomHotelTimes.LabelStyle = LabelStyle.NormalControl;
			chkBoxSelectCustomHotelTimes.Location = new Point(26, 25);
			chkBoxSelectCustomHotelTimes.Name = "chkBoxSelectCustomHotelTimes";
			chkBoxSelectCustomHotelTimes.PaletteMode = PaletteMode.Global;
			chkBoxSelectCustomHotelTimes.Size = new Size(248, 34);
			chkBoxSelectCustomHotelTimes.StateCommon.Image.ImageH = PaletteRelativeAlign.Far;
			chkBoxSelectCustomHotelTimes.StateCommon.ShortText.Font = new Font("Microsoft Sans Serif", 15f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			chkBoxSelectCustomHotelTimes.TabIndex = 28;
			chkBoxSelectCustomHotelTimes.Text = "Specify different hotel dates";
			chkBoxSelectCustomHotelTimes.Values.ExtraText = "";
			chkBoxSelectCustomHotelTimes.Values.Image = Resources.IncludeCalendar;
			chkBoxSelectCustomHotelTimes.Values.Text = "Specify different hotel dates";
			chkBoxSelectCustomHotelTimes.Click += new EventHandler(chkBoxSelectCustomHotelTimes_Click);
			chkBoxSelectCustomHotelTimes.CheckedChanged += new EventHandler(chkBoxSelectCustomHotelTimes_CheckedChanged);
			chkBoxSelectCustomHotelTimes.KeyDown += new KeyEventHandler(chkBoxSelectCustomHotelTimes_KeyDown);
			numericUpDwnRooms.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			numericUpDwnRooms.InputControlStyle = InputControlStyle.Standalone;
			numericUpDwnRooms.Location = new Point(104, 35);
			numericUpDwnRooms.Maximum = new decimal(new int[4] { 9, 0, 0, 0 });
			numericUpDwnRooms.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
			numericUpDwnRooms.Name = "numericUpDwnRooms";
			numericUpDwnRooms.PaletteMode = PaletteMode.Global;
			numericUpDwnRooms.Size = new Size(38, 21);
			numericUpDwnRooms.TabIndex = 29;
			numericUpDwnRooms.TextAlign = HorizontalAlignment.Center;
			numericUpDwnRooms.UpDownButtonStyle = (ButtonStyle)11;
			numericUpDwnRooms.Value = new decimal(new int[4] { 1, 0, 0, 0 });
			border1.AutoSize = false;
			border1.BorderStyle = (PaletteBorderStyle)17;
			border1.Location = new Point(8, 1);
			border1.Margin = new Padding(0);
			border1.Name = "border1";
			border1.PaletteMode = PaletteMode.Global;
			border1.Size = new Size(286, 1);
			border1.StateCommon.Color1 = Color.FromArgb(255, 192, 128);
			border1.TabIndex = 31;
			border1.Text = "kryptonBorderEdge2";
			border2.AutoSize = false;
			border2.BorderStyle = (PaletteBorderStyle)17;
			border2.Location = new Point(8, 1);
			border2.Margin = new Padding(0);
			border2.Name = "border2";
			border2.PaletteMode = PaletteMode.Global;
			border2.Size = new Size(286, 1);
			border2.StateCommon.Color1 = Color.FromArgb(255, 192, 128);
			border2.TabIndex = 34;
			border2.Text = "kryptonBorderEdge1";
			panelTime.Controls.Add(panelTimeCenter);
			panelTime.Dock = DockStyle.Fill;
			panelTime.Location = new Point(0, 85);
			panelTime.Margin = new Padding(0);
			panelTime.Name = "panelTime";
			panelTime.PaletteMode = PaletteMode.Global;
			panelTime.PanelBackStyle = (PaletteBackStyle)52;
			panelTime.Size = new Size(300, 85);
			panelTime.StateCommon.Color1 = Color.Transparent;
			panelTime.TabIndex = 35;
			panelTime.Visible = false;
			panelTime.SizeChanged += new EventHandler(panelTime_SizeChanged);
			panelTimeCenter.Controls.Add(dtPickerEnd);
			panelTimeCenter.Controls.Add(dtPickerStart);
			panelTimeCenter.Controls.Add(chkBoxSelectCustomHotelTimes2);
			panelTimeCenter.Controls.Add(lblCheckIn);
			panelTimeCenter.Controls.Add(lblCheckOut);
			panelTimeCenter.Location = new Point(11, 3);
			panelTimeCenter.Margin = new Padding(0);
			panelTimeCenter.Name = "panelTimeCenter";
			panelTimeCenter.PaletteMode = PaletteMode.Global;
			panelTimeCenter.PanelBackStyle = (PaletteBackStyle)52;
			panelTimeCenter.Size = new Size(279, 79);
			panelTimeCenter.StateCommon.Color1 = Color.Transparent;
			panelTimeCenter.TabIndex = 43;
			chkBoxSelectCustomHotelTimes2.Checked = true;
			chkBoxSelectCustomHotelTimes2.CheckState = CheckState.Checked;
			chkBoxSelectCustomHotelTimes2.LabelStyle = LabelStyle.NormalControl;
			chkBoxSelectCustomHotelTimes2.Location = new Point(25, 3);
			chkBoxSelectCustomHotelTimes2.Name = "chkBoxSelectCustomHotelTimes2";
			chkBoxSelectCustomHotelTimes2.PaletteMode = PaletteMode.Global;
			chkBoxSelectCustomHotelTimes2.Size = new Size(232, 21);
			chkBoxSelectCustomHotelTimes2.StateCommon.Image.ImageH = PaletteRelativeAlign.Far;
			chkBoxSelectCustomHotelTimes2.StateCommon.ShortText.Font = new Font("Microsoft Sans Serif", 15f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			chkBoxSelectCustomHotelTimes2.TabIndex = 34;
			chkBoxSelectCustomHotelTimes2.Text = "Specify different hotel dates";
			chkBoxSelectCustomHotelTimes2.Values.ExtraText = "";
			chkBoxSelectCustomHotelTimes2.Values.Image = Resources.cal16;
			chkBoxSelectCustomHotelTimes2.Values.Text = "Specify different hotel dates";
			chkBoxSelectCustomHotelTimes2.Click += new EventHandler(chkBoxSelectCustomHotelTimes_Click);
			chkBoxSelectCustomHotelTimes2.CheckedChanged += new EventHandler(chkBoxSelectCustomHotelTimes2_CheckedChanged);
			chkBoxSelectCustomHotelTimes2.KeyDown += new KeyEventHandler(chkBoxSelectCustomHotelTimes_KeyDown);
			tableTime.AutoSize = true;
			tableTime.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableTime.ColumnCount = 1;
			tableTime.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			tableTime.Controls.Add(panelChkBoxTime, 0, 0);
			tableTime.Controls.Add(panelTime, 0, 1);
			tableTime.Dock = DockStyle.Fill;
			tableTime.Location = new Point(0, 75);
			tableTime.Margin = new Padding(0);
			tableTime.Name = "tableTime";
			tableTime.RowCount = 2;
			tableTime.RowStyles.Add(new RowStyle());
			tableTime.RowStyles.Add(new RowStyle());
			tableTime.Size = new Size(300, 170);
			tableTime.TabIndex = 36;
			panelChkBoxTime.Controls.Add(chkBoxSelectCustomHotelTimes);
			panelChkBoxTime.Dock = DockStyle.Fill;
			panelChkBoxTime.Location = new Point(0, 0);
			panelChkBoxTime.Margin = new Padding(0);
			panelChkBoxTime.Name = "panelChkBoxTime";
			panelChkBoxTime.PaletteMode = PaletteMode.Global;
			panelChkBoxTime.PanelBackStyle = (PaletteBackStyle)52;
			panelChkBoxTime.Size = new Size(300, 85);
			panelChkBoxTime.StateCommon.Color1 = Color.Transparent;
			panelChkBoxTime.TabIndex = 0;
			panelChkBoxTime.SizeChanged += new EventHandler(panelChkBoxTime_SizeChanged);
			cmbBoxNear.DropBackStyle = (PaletteBackStyle)17;
			cmbBoxNear.DropButtonStyle = (ButtonStyle)11;
			cmbBoxNear.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbBoxNear.DropDownWidth = 121;
			cmbBoxNear.InputControlStyle = InputControlStyle.Standalone;
			cmbBoxNear.ItemStyle = (ButtonStyle)12;
			cmbBoxNear.Location = new Point(46, 2);
			cmbBoxNear.Name = "cmbBoxNear";
			cmbBoxNear.PaletteMode = PaletteMode.Global;
			cmbBoxNear.Size = new Size(193, 23);
			cmbBoxNear.StateCommon.ComboBox.Content.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			cmbBoxNear.StateCommon.Item.Content.ShortText.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			cmbBoxNear.TabIndex = 37;
			tableMain.AutoSize = true;
			tableMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableMain.ColumnCount = 1;
			tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			tableMain.Controls.Add(tableTime, 0, 2);
			tableMain.Controls.Add(panelPreferences, 0, 4);
			tableMain.Controls.Add(panelBorder2, 0, 3);
			tableMain.Controls.Add(panelBorder1, 0, 1);
			tableMain.Controls.Add(panelLocation, 0, 0);
			tableMain.Location = new Point(0, 0);
			tableMain.Margin = new Padding(0);
			tableMain.Name = "tableMain";
			tableMain.RowCount = 5;
			tableMain.RowStyles.Add(new RowStyle());
			tableMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 3f));
			tableMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			tableMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 3f));
			tableMain.RowStyles.Add(new RowStyle());
			tableMain.Size = new Size(300, 325);
			tableMain.TabIndex = 42;
			panelPreferences.Controls.Add(panelPrefsCenter);
			panelPreferences.Dock = DockStyle.Fill;
			panelPreferences.Location = new Point(0, 248);
			panelPreferences.Margin = new Padding(0);
			panelPreferences.Name = "panelPreferences";
			panelPreferences.PaletteMode = PaletteMode.Global;
			panelPreferences.PanelBackStyle = (PaletteBackStyle)52;
			panelPreferences.Size = new Size(300, 77);
			panelPreferences.StateCommon.Color1 = Color.Transparent;
			panelPreferences.TabIndex = 5;
			panelPreferences.SizeChanged += new EventHandler(panelPreferences_SizeChanged);
			panelPrefsCenter.Controls.Add(cmbBoxChain);
			panelPrefsCenter.Controls.Add(numericUpDwnRooms);
			panelPrefsCenter.Controls.Add(linkLblMorePreferences);
			panelPrefsCenter.Controls.Add(lblRooms);
			panelPrefsCenter.Controls.Add(lblChain);
			panelPrefsCenter.Location = new Point(8, 9);
			panelPrefsCenter.Margin = new Padding(0);
			panelPrefsCenter.Name = "panelPrefsCenter";
			panelPrefsCenter.PaletteMode = PaletteMode.Global;
			panelPrefsCenter.PanelBackStyle = (PaletteBackStyle)52;
			panelPrefsCenter.Size = new Size(285, 59);
			panelPrefsCenter.StateCommon.Color1 = Color.Transparent;
			panelPrefsCenter.TabIndex = 43;
			linkLblMorePreferences.LabelStyle = LabelStyle.NormalControl;
			linkLblMorePreferences.LinkBehavior = KryptonLinkBehavior.AlwaysUnderline;
			linkLblMorePreferences.Location = new Point(173, 35);
			linkLblMorePreferences.Name = "linkLblMorePreferences";
			linkLblMorePreferences.OverrideFocus.ShortText.Color1 = Color.FromArgb(255, 128, 0);
			linkLblMorePreferences.OverrideFocus.ShortText.Color2 = Color.FromArgb(255, 128, 0);
			linkLblMorePreferences.OverrideNotVisited.ShortText.Color1 = Color.RoyalBlue;
			linkLblMorePreferences.OverrideNotVisited.ShortText.Color2 = Color.RoyalBlue;
			linkLblMorePreferences.OverrideVisited.ShortText.Color1 = Color.FromArgb(255, 128, 0);
			linkLblMorePreferences.OverrideVisited.ShortText.Color2 = Color.FromArgb(255, 128, 0);
			linkLblMorePreferences.PaletteMode = PaletteMode.Global;
			linkLblMorePreferences.Size = new Size(106, 20);
			linkLblMorePreferences.StateCommon.ShortText.Color1 = Color.RoyalBlue;
			linkLblMorePreferences.StateCommon.ShortText.Color2 = Color.RoyalBlue;
			linkLblMorePreferences.StateCommon.ShortText.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			linkLblMorePreferences.StateDisabled.ShortText.Color1 = Color.Gray;
			linkLblMorePreferences.StateDisabled.ShortText.Color2 = Color.Gray;
			linkLblMorePreferences.TabIndex = 30;
			linkLblMorePreferences.Text = "More Preferences";
			linkLblMorePreferences.Values.ExtraText = "";
			linkLblMorePreferences.Values.Image = null;
			linkLblMorePreferences.Values.Text = "More Preferences";
			panelBorder2.Controls.Add(border2);
			panelBorder2.Dock = DockStyle.Fill;
			panelBorder2.Location = new Point(0, 245);
			panelBorder2.Margin = new Padding(0);
			panelBorder2.Name = "panelBorder2";
			panelBorder2.PaletteMode = PaletteMode.Global;
			panelBorder2.PanelBackStyle = (PaletteBackStyle)52;
			panelBorder2.Size = new Size(300, 3);
			panelBorder2.StateCommon.Color1 = Color.Transparent;
			panelBorder2.TabIndex = 4;
			panelBorder1.Controls.Add(border1);
			panelBorder1.Dock = DockStyle.Fill;
			panelBorder1.Location = new Point(0, 72);
			panelBorder1.Margin = new Padding(0);
			panelBorder1.Name = "panelBorder1";
			panelBorder1.PaletteMode = PaletteMode.Global;
			panelBorder1.PanelBackStyle = (PaletteBackStyle)52;
			panelBorder1.Size = new Size(300, 3);
			panelBorder1.StateCommon.Color1 = Color.Transparent;
			panelBorder1.TabIndex = 2;
			panelLocation.Controls.Add(panelLocationCenter);
			panelLocation.Dock = DockStyle.Fill;
			panelLocation.Location = new Point(0, 0);
			panelLocation.Margin = new Padding(0);
			panelLocation.Name = "panelLocation";
			panelLocation.PaletteMode = PaletteMode.Global;
			panelLocation.PanelBackStyle = (PaletteBackStyle)52;
			panelLocation.Size = new Size(300, 72);
			panelLocation.StateCommon.Color1 = Color.Transparent;
			panelLocation.TabIndex = 1;
			panelLocation.SizeChanged += new EventHandler(panelLocation_SizeChanged);
			panelLocationCenter.Controls.Add(cmbBoxNear);
			panelLocationCenter.Controls.Add(lblNear);
			panelLocationCenter.Location = new Point(30, 24);
			panelLocationCenter.Margin = new Padding(0);
			panelLocationCenter.Name = "panelLocationCenter";
			panelLocationCenter.PaletteMode = PaletteMode.Global;
			panelLocationCenter.PanelBackStyle = (PaletteBackStyle)52;
			panelLocationCenter.Size = new Size(240, 25);
			panelLocationCenter.StateCommon.Color1 = Color.Transparent;
			panelLocationCenter.TabIndex = 39;
			dtPickerEnd.CalendarDayOfWeekStyle = (ButtonStyle)5;
			dtPickerEnd.CalendarDayStyle = (ButtonStyle)5;
			dtPickerEnd.CalendarHeaderStyle = (HeaderStyle)3;
			dtPickerEnd.CalendarShowTodayCircle = false;
			dtPickerEnd.CalendarTodayDate = new DateTime(2009, 3, 23, 0, 0, 0, 0);
			dtPickerEnd.CustomFormat = "ddd MM/dd/yy";
			dtPickerEnd.DropButtonStyle = (ButtonStyle)11;
			dtPickerEnd.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			dtPickerEnd.Format = DateTimePickerFormat.Custom;
			dtPickerEnd.Images.Common = Resources.cal16;
			dtPickerEnd.InputControlStyle = InputControlStyle.Standalone;
			dtPickerEnd.Location = new Point(101, 56);
			dtPickerEnd.MinDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
			dtPickerEnd.Name = "dtPickerEnd";
			dtPickerEnd.ShowCheckBox = true;
			dtPickerEnd.Size = new Size(123, 20);
			dtPickerEnd.TabIndex = 33;
			dtPickerEnd.UpDownButtonStyle = (ButtonStyle)11;
			dtPickerStart.CalendarDayOfWeekStyle = (ButtonStyle)5;
			dtPickerStart.CalendarDayStyle = (ButtonStyle)5;
			dtPickerStart.CalendarHeaderStyle = (HeaderStyle)3;
			dtPickerStart.CalendarShowTodayCircle = false;
			dtPickerStart.CalendarTodayDate = new DateTime(2009, 3, 23, 0, 0, 0, 0);
			dtPickerStart.CustomFormat = "ddd MM/dd/yy";
			dtPickerStart.DropButtonStyle = (ButtonStyle)11;
			dtPickerStart.Format = DateTimePickerFormat.Custom;
			dtPickerStart.Images.Common = Resources.cal16;
			dtPickerStart.InputControlStyle = InputControlStyle.Standalone;
			dtPickerStart.Location = new Point(101, 27);
			dtPickerStart.MinDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
			dtPickerStart.Name = "dtPickerStart";
			dtPickerStart.ShowCheckBox = true;
			dtPickerStart.Size = new Size(123, 21);
			dtPickerStart.StateCommon.Content.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			dtPickerStart.TabIndex = 32;
			dtPickerStart.UpDownButtonStyle = (ButtonStyle)11;
			AutoScaleMode = AutoScaleMode.None;
			base.AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackColor = Color.Transparent;
			base.Controls.Add(tableMain);
			base.Margin = new Padding(0);
			base.Name = "CtrlHotelPrefs";
			base.Size = new Size(300, 325);
			((ISupportInitialize)panelTime).EndInit();
			panelTime.ResumeLayout(false);
			((ISupportInitialize)panelTimeCenter).EndInit();
			panelTimeCenter.ResumeLayout(false);
			panelTimeCenter.PerformLayout();
			tableTime.ResumeLayout(false);
			((ISupportInitialize)panelChkBoxTime).EndInit();
			panelChkBoxTime.ResumeLayout(false);
			panelChkBoxTime.PerformLayout();
			tableMain.ResumeLayout(false);
			tableMain.PerformLayout();
			((ISupportInitialize)panelPreferences).EndInit();
			panelPreferences.ResumeLayout(false);
			((ISupportInitialize)panelPrefsCenter).EndInit();
			panelPrefsCenter.ResumeLayout(false);
			panelPrefsCenter.PerformLayout();
			((ISupportInitialize)panelBorder2).EndInit();
			panelBorder2.ResumeLayout(false);
			((ISupportInitialize)panelBorder1).EndInit();
			panelBorder1.ResumeLayout(false);
			((ISupportInitialize)panelLocation).EndInit();
			panelLocation.ResumeLayout(false);
			((ISupportInitialize)panelLocationCenter).EndInit();
			panelLocationCenter.ResumeLayout(false);
			panelLocationCenter.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Works as a one-shot button: checking it shows the date pickers and hides this checkbox's
		/// panel, then unchecks it. The box must rest unchecked for the next check to raise this
		/// event.
		/// </summary>
		private void chkBoxSelectCustomHotelTimes_CheckedChanged(object sender, EventArgs e)
		{
			if (skip)
			{
				skip = false;
			}
			else
			{
				skip = true;
				// Layout is suspended so that hiding one panel and showing the other produce a
				// single layout pass.
				SuspendLayout();
				timeDeduced = false;
				panelChkBoxTime.Visible = false;
				panelTime.Visible = true;
				ResumeLayout(true);
				// This reset raises CheckedChanged again. With skip already true, that second call
				// only clears the flag.
				chkBoxSelectCustomHotelTimes.Checked = false;
			}
		}

		/// <summary>
		/// Mirror of the handler above. Unchecking it goes back to deduced dates, then re-checks
		/// it, so it must rest checked.
		/// </summary>
		private void chkBoxSelectCustomHotelTimes2_CheckedChanged(object sender, EventArgs e)
		{
			if (skip)
			{
				skip = false;
			}
			else
			{
				skip = true;
				SuspendLayout();
				timeDeduced = true;
				panelTime.Visible = false;
				panelChkBoxTime.Visible = true;
				ResumeLayout(true);
				chkBoxSelectCustomHotelTimes2.Checked = true;
			}
		}

		/// <summary>
		/// Each of these four SizeChanged handlers passes an inner control and its container to
		/// CtrlTravelPrefs.Center whenever the container's size changes.
		/// </summary>
		private void panelChkBoxTime_SizeChanged(object sender, EventArgs e)
		{
			CtrlTravelPrefs.Center(chkBoxSelectCustomHotelTimes, panelChkBoxTime);
		}

		private void panelTime_SizeChanged(object sender, EventArgs e)
		{
			CtrlTravelPrefs.Center(panelTimeCenter, panelTime);
		}

		private void panelLocation_SizeChanged(object sender, EventArgs e)
		{
			CtrlTravelPrefs.Center(panelLocationCenter, panelLocation);
		}

		private void panelPreferences_SizeChanged(object sender, EventArgs e)
		{
			CtrlTravelPrefs.Center(panelPrefsCenter, panelPreferences);
		}

		private void cmbBoxChain_SelectedIndexChanged(object sender, EventArgs e)
		{
			KryptonComboBox kryptonComboBox = sender as KryptonComboBox;
			if (kryptonComboBox == null)
			{
				return;
			}
			// The first two list entries leave Tag unchanged. Only a HotelChainsRow replaces Tag,
			// with a one-element array.
			if (kryptonComboBox.SelectedIndex != 0 && kryptonComboBox.SelectedIndex != 1 && kryptonComboBox.SelectedItem != null)
			{
				// A selected item that is not a HotelChainsRow returns here and leaves Tag as it
				// was.
				TravelCollections.HotelChainsRow chainRow = kryptonComboBox.SelectedItem as TravelCollections.HotelChainsRow;
				if (chainRow == null)
				{
					return;
				}
				// The new one-element array replaces any earlier Tag. The next UpdateChainCmbBox
				// call then takes the single-chain branch.
				TravelService.HotelChain[] tag = new TravelService.HotelChain[1]
				{
					new TravelService.HotelChain(chainRow)
				};
				kryptonComboBox.Tag = tag;
			}
		}

		/// <summary>
		/// A null or non-array Tag, or more than one chain, shows "My Preferred Hotels". An empty
		/// array shows "No Preference". One chain selects the row whose Code matches its Id, and if
		/// no row matches, the selection stays as it was.
		/// </summary>
		public void UpdateChainCmbBox()
		{
			if (cmbBoxChain.Tag == null)
			{
				cmbBoxChain.Text = "My Preferred Hotels";
				return;
			}
			TravelService.HotelChain[] array = cmbBoxChain.Tag as TravelService.HotelChain[];
			if (array == null)
			{
				cmbBoxChain.Text = "My Preferred Hotels";
				return;
			}
			if (array.Length > 1)
			{
				cmbBoxChain.Text = "My Preferred Hotels";
				return;
			}
			if (array.Length == 0)
			{
				cmbBoxChain.Text = "No Preference";
				return;
			}
			if (array.Length == 1)
			{
				// The search compares each row's Code with the chain's Id and stops at the first
				// match. Items that are not HotelChainsRow are passed over.
				string id = array[0].Id;
				foreach (object item in cmbBoxChain.Items)
				{
					if (item is TravelCollections.HotelChainsRow && ((TravelCollections.HotelChainsRow)item).Code == id)
					{
						cmbBoxChain.SelectedItem = item;
						break;
					}
				}
			}
		}

		/// <summary>
		/// A recorded TouchedDeduced or TouchedNotDeduced choice wins over timeDeducePref. Every
		/// other touched state falls back to the preference. Both paths go through the TimeDeduced
		/// setter, so the visible panel can change here.
		/// </summary>
		public void UpdateToPreviousUserGivenState(bool timeDeducePref)
		{
			if (TimeChkBoxTouchedByUser == FchControlTouchedState.TouchedDeduced || TimeChkBoxTouchedByUser == FchControlTouchedState.TouchedNotDeduced)
			{
				TimeDeduced = TimeChkBoxTouchedByUser == FchControlTouchedState.TouchedDeduced;
			}
			else
			{
				TimeDeduced = timeDeducePref;
			}
		}

		/// <summary>
		/// Shared by both checkboxes. It reads TimeDeduced as the state the user leaves after
		/// toggling.
		/// </summary>
		private void chkBoxSelectCustomHotelTimes_Click(object sender, EventArgs e)
		{
			timeChkBoxTouchedByUser = (TimeDeduced ? FchControlTouchedState.TouchedDeduced : FchControlTouchedState.TouchedNotDeduced);
		}

		/// <summary>
		/// Space also toggles a focused checkbox, so keyboard use counts as a user choice too.
		/// </summary>
		private void chkBoxSelectCustomHotelTimes_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				timeChkBoxTouchedByUser = (TimeDeduced ? FchControlTouchedState.TouchedDeduced : FchControlTouchedState.TouchedNotDeduced);
			}
		}
	}
}
