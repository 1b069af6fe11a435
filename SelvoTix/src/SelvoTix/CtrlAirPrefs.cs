/*
 * Builds the flight preferences from three content panels (location, time, preferences) and two
 * separator panels inside one TableLayoutPanel, which the VisualOrientation setter rearranges into
 * a row or a column. The control attaches no handlers of its own; other code reaches its parts
 * through the read-only accessors. The constructor fills the time and depart/arrive lists and tags
 * the airport boxes with LocFinderTextBoxTag, whose SelectedAirports UpdateLocationTextBoxes turns
 * into box text. Both the control and the table autosize, so the control's size follows the chosen
 * orientation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace SelvoTix
{
	/// <summary>
	/// The flight preferences of a trip leg: origin and destination airports, leave and return
	/// dates and times (each a departure or an arrival time), class, fare and stops. The sibling of
	/// CtrlCarPrefs and CtrlHotelPrefs; one way hides the return.
	/// </summary>
	public class CtrlAirPrefs : UserControl
	{
		private IContainer components;

		private KryptonLabel lblFrom;

		private KryptonLabel lblTo;

		private KryptonTextBox txtBoxFlightFrom;

		private KryptonTextBox txtBoxFlightTo;

		private ButtonSpecAny btnSpecFlightFrom;

		private ButtonSpecAny btnSpecFlightTo;

		private KryptonLabel lblLeave;

		private KryptonLabel lblReturn;

		private KryptonComboBox cmbBoxLeaveArrDep;

		private KryptonComboBox cmbBoxReturnArrDep;

		private EldeniaDateTimePicker dtPickerStart;

		private EldeniaDateTimePicker dtPickerEnd;

		private KryptonComboBox cmbBoxTimeOfDayStart;

		private KryptonComboBox cmbBoxTimeOfDayEnd;

		private KryptonLabel lblClass;

		private KryptonLabel lblFare;

		private KryptonLabel lblStops;

		private KryptonComboBox cmbBoxClass;

		private KryptonComboBox cmbBoxFare;

		private KryptonComboBox cmbBoxNumStops;

		private KryptonLinkLabel linkLblMorePreferences;

		private TableLayoutPanel tableMain;

		private KryptonPanel panelLocation;

		private KryptonPanel panelTime;

		private KryptonPanel panelPreferences;

		private KryptonPanel panelBorder1;

		private KryptonPanel panelBorder2;

		private KryptonBorderEdge border1;

		private KryptonBorderEdge border2;

		/// <summary>
		/// Only remembered for the getter; the setter does the hiding.
		/// </summary>
		private bool oneWay;

		/// <summary>
		/// The setter returns early on an equal value, so the constructor's assignment lays out the
		/// table only if it differs from this field's initial value.
		/// </summary>
		private VisualOrientationType visualOrientation;

		public ButtonSpecAny BtnSpecFlightFrom
		{
			get
			{
				return btnSpecFlightFrom;
			}
		}

		public ButtonSpecAny BtnSpecFlightTo
		{
			get
			{
				return btnSpecFlightTo;
			}
		}

		public KryptonTextBox TxtBoxFlightFrom
		{
			get
			{
				return txtBoxFlightFrom;
			}
		}

		public KryptonTextBox TxtBoxFlightTo
		{
			get
			{
				return txtBoxFlightTo;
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

		public KryptonComboBox CmbBoxTimeOfDayStart
		{
			get
			{
				return cmbBoxTimeOfDayStart;
			}
		}

		public KryptonComboBox CmbBoxTimeOfDayEnd
		{
			get
			{
				return cmbBoxTimeOfDayEnd;
			}
		}

		public KryptonComboBox CmbBoxLeaveArrDep
		{
			get
			{
				return cmbBoxLeaveArrDep;
			}
		}

		public KryptonComboBox CmbBoxReturnArrDep
		{
			get
			{
				return cmbBoxReturnArrDep;
			}
		}

		public KryptonComboBox CmbBoxClass
		{
			get
			{
				return cmbBoxClass;
			}
		}

		public KryptonComboBox CmbBoxFare
		{
			get
			{
				return cmbBoxFare;
			}
		}

		public KryptonComboBox CmbBoxNumStops
		{
			get
			{
				return cmbBoxNumStops;
			}
		}

		public KryptonLinkLabel LinkLblMorePreferences
		{
			get
			{
				return linkLblMorePreferences;
			}
		}

		/// <summary>
		/// A one-way flight has no return: its date, time and depart/arrive choice are hidden.
		/// </summary>
		public bool OneWay
		{
			get
			{
				return oneWay;
			}
			set
			{
				oneWay = value;
				// Only visibility changes; the hidden return picker and boxes keep their values.
				lblReturn.Visible = !value;
				cmbBoxReturnArrDep.Visible = !value;
				dtPickerEnd.Visible = !value;
				cmbBoxTimeOfDayEnd.Visible = !value;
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
				if (visualOrientation == value)
				{
					return;
				}
				visualOrientation = value;
				// Horizontal puts location, separator, time, separator and preferences in one row,
				// as the car and hotel rows do (232+3+339+3+355 = 932 px); Vertical stacks them.
				bool horizontal = value == VisualOrientationType.Horizontal;
				Control[] parts = new Control[] { panelLocation, panelBorder1, panelTime, panelBorder2, panelPreferences };
				// Clearing detaches the panels without disposing them, so each can be added again
				// at its new cell.
				tableMain.Controls.Clear();
				// Horizontal is five columns by one row, Vertical one column by five rows;
				// panelTime, index 2, goes to column 2 row 0 or column 0 row 2.
				tableMain.ColumnCount = horizontal ? parts.Length : 1;
				tableMain.RowCount = horizontal ? 1 : parts.Length;
				for (int i = 0; i < parts.Length; i++)
				{
					tableMain.Controls.Add(parts[i], horizontal ? i : 0, horizontal ? 0 : i);
				}
				// Separators turn from 3 px wide strips 85 tall between columns into 3 px tall
				// strips 355 wide between rows; the edge inside is inset to 1×79 or 341×1.
				panelBorder1.Size = panelBorder2.Size = horizontal ? new Size(3, 85) : new Size(355, 3);
				border1.Size = border2.Size = horizontal ? new Size(1, 79) : new Size(341, 1);
			}
		}

		public CtrlAirPrefs()
		{
			InitializeComponent();
			// Laid out in one column until told otherwise, as the car and hotel controls are.
			VisualOrientation = VisualOrientationType.Vertical;
			// "Anytime" first, then every half hour of the day in the culture's short time.
			cmbBoxTimeOfDayStart.Items.Add("Anytime");
			cmbBoxTimeOfDayEnd.Items.Add("Anytime");
			// Starts at midnight and steps 30 minutes until the date rolls over, giving 48 entries
			// from 00:00 to 23:30; with "Anytime" first each list has 49 items.
			for (DateTime dateTime = new DateTime(2000, 1, 1); dateTime.Day != 2; dateTime = dateTime.AddMinutes(30.0))
			{
				// "t" is the current culture's short time pattern, for example "1:30 PM" in en-US.
				cmbBoxTimeOfDayStart.Items.Add(dateTime.ToString("t"));
				cmbBoxTimeOfDayEnd.Items.Add(dateTime.ToString("t"));
			}
			cmbBoxLeaveArrDep.Items.AddRange(new object[] { "Depart", "Arrive" });
			cmbBoxReturnArrDep.Items.AddRange(new object[] { "Depart", "Arrive" });
			cmbBoxLeaveArrDep.SelectedIndex = 0;
			cmbBoxReturnArrDep.SelectedIndex = 0;
			txtBoxFlightFrom.Tag = new LocFinderTextBoxTag();
			txtBoxFlightTo.Tag = new LocFinderTextBoxTag();
			// A picker's Tag leads back to this control, so code handed only the picker can reach
			// the rest of the preferences.
			dtPickerStart.Tag = this;
			dtPickerEnd.Tag = this;
			linkLblMorePreferences.Tag = "Air";
		}

		/// <summary>
		/// Each box shows the codes of its chosen airports, e.g. "PHX, AZA"; a box without airports
		/// keeps its text.
		/// </summary>
		public void UpdateLocationTextBoxes()
		{
			foreach (KryptonTextBox txtBox in new KryptonTextBox[] { txtBoxFlightFrom, txtBoxFlightTo })
			{
				// The as cast gives null for any Tag other than a LocFinderTextBoxTag, and the
				// next line would then throw.
				LocFinderTextBoxTag tag = txtBox.Tag as LocFinderTextBoxTag;
				if (tag.SelectedAirports != null && tag.SelectedAirports.Count > 0)
				{
					// Codes are joined in selection order with ", "; one airport gives just its
					// code.
					txtBox.Text = string.Join(", ", tag.SelectedAirports.ConvertAll(a => a.AirportCode).ToArray());
				}
			}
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
		/// Places every child at fixed pixel positions inside panels of 232, 339 and 355 by 85 px,
		/// which set the table's cell sizes; tab indexes run 0 to 11 across all three panels.
		/// Layout is suspended while properties are set and resumed once at the end, so it runs
		/// only once. AutoScaleMode None with a 12 px font keeps these positions from being
		/// rescaled.
		/// </summary>
		private void InitializeComponent()
		{
			lblFrom = new KryptonLabel();
			lblTo = new KryptonLabel();
			txtBoxFlightFrom = new KryptonTextBox();
			txtBoxFlightTo = new KryptonTextBox();
			btnSpecFlightFrom = new ButtonSpecAny();
			btnSpecFlightTo = new ButtonSpecAny();
			lblLeave = new KryptonLabel();
			lblReturn = new KryptonLabel();
			cmbBoxLeaveArrDep = new KryptonComboBox();
			cmbBoxReturnArrDep = new KryptonComboBox();
			dtPickerStart = new EldeniaDateTimePicker();
			dtPickerEnd = new EldeniaDateTimePicker();
			cmbBoxTimeOfDayStart = new KryptonComboBox();
			cmbBoxTimeOfDayEnd = new KryptonComboBox();
			lblClass = new KryptonLabel();
			lblFare = new KryptonLabel();
			lblStops = new KryptonLabel();
			cmbBoxClass = new KryptonComboBox();
			cmbBoxFare = new KryptonComboBox();
			cmbBoxNumStops = new KryptonComboBox();
			linkLblMorePreferences = new KryptonLinkLabel();
			tableMain = new TableLayoutPanel();
			panelLocation = new KryptonPanel();
			panelTime = new KryptonPanel();
			panelPreferences = new KryptonPanel();
			panelBorder1 = new KryptonPanel();
			panelBorder2 = new KryptonPanel();
			border1 = new KryptonBorderEdge();
			border2 = new KryptonBorderEdge();
			tableMain.SuspendLayout();
			panelLocation.SuspendLayout();
			panelTime.SuspendLayout();
			panelPreferences.SuspendLayout();
			SuspendLayout();
			lblFrom.Location = new Point(8, 16);
			lblFrom.Name = "lblFrom";
			lblFrom.Size = new Size(44, 20);
			lblFrom.Values.Text = "From:";
			txtBoxFlightFrom.ButtonSpecs.AddRange(new ButtonSpecAny[] { btnSpecFlightFrom });
			txtBoxFlightFrom.Location = new Point(56, 14);
			txtBoxFlightFrom.Name = "txtBoxFlightFrom";
			txtBoxFlightFrom.Size = new Size(164, 23);
			txtBoxFlightFrom.TabIndex = 0;
			btnSpecFlightFrom.Image = Resources.findSmall;
			btnSpecFlightFrom.Style = PaletteButtonStyle.ButtonSpec;
			btnSpecFlightFrom.UniqueName = "btnSpecFlightFrom";
			lblTo.Location = new Point(8, 50);
			lblTo.Name = "lblTo";
			lblTo.Size = new Size(44, 20);
			lblTo.Values.Text = "To:";
			txtBoxFlightTo.ButtonSpecs.AddRange(new ButtonSpecAny[] { btnSpecFlightTo });
			txtBoxFlightTo.Location = new Point(56, 48);
			txtBoxFlightTo.Name = "txtBoxFlightTo";
			txtBoxFlightTo.Size = new Size(164, 23);
			txtBoxFlightTo.TabIndex = 1;
			btnSpecFlightTo.Image = Resources.findSmall;
			btnSpecFlightTo.Style = PaletteButtonStyle.ButtonSpec;
			btnSpecFlightTo.UniqueName = "btnSpecFlightTo";
			panelLocation.Controls.Add(lblFrom);
			panelLocation.Controls.Add(txtBoxFlightFrom);
			panelLocation.Controls.Add(lblTo);
			panelLocation.Controls.Add(txtBoxFlightTo);
			panelLocation.Margin = new Padding(0);
			panelLocation.Name = "panelLocation";
			panelLocation.Size = new Size(232, 85);
			panelLocation.StateCommon.Color1 = Color.Transparent;
			lblLeave.Location = new Point(4, 16);
			lblLeave.Name = "lblLeave";
			lblLeave.Size = new Size(52, 20);
			lblLeave.Values.Text = "Leave:";
			cmbBoxLeaveArrDep.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbBoxLeaveArrDep.Location = new Point(58, 14);
			cmbBoxLeaveArrDep.Name = "cmbBoxLeaveArrDep";
			cmbBoxLeaveArrDep.Size = new Size(70, 23);
			cmbBoxLeaveArrDep.TabIndex = 2;
			dtPickerStart.CustomFormat = "ddd MM/dd/yy";
			dtPickerStart.Format = DateTimePickerFormat.Custom;
			dtPickerStart.Location = new Point(132, 14);
			dtPickerStart.MinDate = new DateTime(2000, 1, 1);
			dtPickerStart.Name = "dtPickerStart";
			dtPickerStart.Size = new Size(118, 23);
			dtPickerStart.TabIndex = 3;
			cmbBoxTimeOfDayStart.Location = new Point(254, 14);
			cmbBoxTimeOfDayStart.MaxDropDownItems = 12;
			cmbBoxTimeOfDayStart.Name = "cmbBoxTimeOfDayStart";
			cmbBoxTimeOfDayStart.Size = new Size(80, 23);
			cmbBoxTimeOfDayStart.TabIndex = 4;
			lblReturn.Location = new Point(4, 50);
			lblReturn.Name = "lblReturn";
			lblReturn.Size = new Size(52, 20);
			lblReturn.Values.Text = "Return:";
			cmbBoxReturnArrDep.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbBoxReturnArrDep.Location = new Point(58, 48);
			cmbBoxReturnArrDep.Name = "cmbBoxReturnArrDep";
			cmbBoxReturnArrDep.Size = new Size(70, 23);
			cmbBoxReturnArrDep.TabIndex = 5;
			dtPickerEnd.CustomFormat = "ddd MM/dd/yy";
			dtPickerEnd.Format = DateTimePickerFormat.Custom;
			dtPickerEnd.Location = new Point(132, 48);
			dtPickerEnd.MinDate = new DateTime(2000, 1, 1);
			dtPickerEnd.Name = "dtPickerEnd";
			dtPickerEnd.Size = new Size(118, 23);
			dtPickerEnd.TabIndex = 6;
			cmbBoxTimeOfDayEnd.Location = new Point(254, 48);
			cmbBoxTimeOfDayEnd.MaxDropDownItems = 12;
			cmbBoxTimeOfDayEnd.Name = "cmbBoxTimeOfDayEnd";
			cmbBoxTimeOfDayEnd.Size = new Size(80, 23);
			cmbBoxTimeOfDayEnd.TabIndex = 7;
			panelTime.Controls.Add(lblLeave);
			panelTime.Controls.Add(cmbBoxLeaveArrDep);
			panelTime.Controls.Add(dtPickerStart);
			panelTime.Controls.Add(cmbBoxTimeOfDayStart);
			panelTime.Controls.Add(lblReturn);
			panelTime.Controls.Add(cmbBoxReturnArrDep);
			panelTime.Controls.Add(dtPickerEnd);
			panelTime.Controls.Add(cmbBoxTimeOfDayEnd);
			panelTime.Margin = new Padding(0);
			panelTime.Name = "panelTime";
			panelTime.Size = new Size(339, 85);
			panelTime.StateCommon.Color1 = Color.Transparent;
			lblClass.Location = new Point(4, 16);
			lblClass.Name = "lblClass";
			lblClass.Size = new Size(44, 20);
			lblClass.Values.Text = "Class:";
			cmbBoxClass.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbBoxClass.Location = new Point(50, 14);
			cmbBoxClass.Name = "cmbBoxClass";
			cmbBoxClass.Size = new Size(120, 23);
			cmbBoxClass.TabIndex = 8;
			lblFare.Location = new Point(178, 16);
			lblFare.Name = "lblFare";
			lblFare.Size = new Size(40, 20);
			lblFare.Values.Text = "Fare:";
			cmbBoxFare.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbBoxFare.Location = new Point(220, 14);
			cmbBoxFare.Name = "cmbBoxFare";
			cmbBoxFare.Size = new Size(128, 23);
			cmbBoxFare.TabIndex = 9;
			lblStops.Location = new Point(4, 50);
			lblStops.Name = "lblStops";
			lblStops.Size = new Size(44, 20);
			lblStops.Values.Text = "Stops:";
			cmbBoxNumStops.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbBoxNumStops.Location = new Point(50, 48);
			cmbBoxNumStops.Name = "cmbBoxNumStops";
			cmbBoxNumStops.Size = new Size(120, 23);
			cmbBoxNumStops.TabIndex = 10;
			linkLblMorePreferences.LinkBehavior = KryptonLinkBehavior.AlwaysUnderline;
			linkLblMorePreferences.Location = new Point(220, 50);
			linkLblMorePreferences.Name = "linkLblMorePreferences";
			linkLblMorePreferences.StateCommon.ShortText.Color1 = Color.RoyalBlue;
			linkLblMorePreferences.TabIndex = 11;
			linkLblMorePreferences.Values.Text = "More Preferences";
			panelPreferences.Controls.Add(lblClass);
			panelPreferences.Controls.Add(cmbBoxClass);
			panelPreferences.Controls.Add(lblFare);
			panelPreferences.Controls.Add(cmbBoxFare);
			panelPreferences.Controls.Add(lblStops);
			panelPreferences.Controls.Add(cmbBoxNumStops);
			panelPreferences.Controls.Add(linkLblMorePreferences);
			panelPreferences.Margin = new Padding(0);
			panelPreferences.Name = "panelPreferences";
			panelPreferences.Size = new Size(355, 85);
			panelPreferences.StateCommon.Color1 = Color.Transparent;
			border1.Location = new Point(1, 3);
			border1.Name = "border1";
			border1.StateCommon.Color1 = Color.FromArgb(101, 147, 207);
			border2.Location = new Point(1, 3);
			border2.Name = "border2";
			border2.StateCommon.Color1 = Color.FromArgb(101, 147, 207);
			panelBorder1.Controls.Add(border1);
			panelBorder1.Margin = new Padding(0);
			panelBorder1.Name = "panelBorder1";
			panelBorder1.StateCommon.Color1 = Color.Transparent;
			panelBorder2.Controls.Add(border2);
			panelBorder2.Margin = new Padding(0);
			panelBorder2.Name = "panelBorder2";
			panelBorder2.StateCommon.Color1 = Color.Transparent;
			tableMain.AutoSize = true;
			tableMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableMain.BackColor = Color.Transparent;
			tableMain.Location = new Point(0, 0);
			tableMain.Margin = new Padding(0);
			tableMain.Name = "tableMain";
			AutoScaleMode = AutoScaleMode.None;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackColor = Color.Transparent;
			Controls.Add(tableMain);
			Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			Margin = new Padding(0);
			Name = "CtrlAirPrefs";
			panelLocation.ResumeLayout(false);
			panelLocation.PerformLayout();
			panelTime.ResumeLayout(false);
			panelTime.PerformLayout();
			panelPreferences.ResumeLayout(false);
			panelPreferences.PerformLayout();
			tableMain.ResumeLayout(false);
			tableMain.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
