/*
 * Lets the user choose trips from TravelEngine.DB for a report: the list holds confirmed trips
 * whose start date falls between the two pickers, and it is filled only from the pickers'
 * ValueChanged handlers, so setting StartTime and EndTime is what fills it. Each entry is an
 * EldeniaTagItem carrying the trip's Id in Tag1, which SelTravelIds reads back from the checked
 * entries after the dialog closes. Layout and buttons come from DialogLayout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SelvoTix;

namespace CalriRel
{
	/// <summary>
	/// Chooses the trips of an expense report: the confirmed trips that begin between two dates,
	/// all of them checked at first.
	/// </summary>
	public class FormTravelReportSelection : Form
	{
		DateTimePicker dtpStart;
		DateTimePicker dtpEnd;
		CheckedListBox lstTrips;

		public FormTravelReportSelection()
		{
			dtpStart = new DateTimePicker();
			dtpEnd = new DateTimePicker();
			dtpStart.Format = dtpEnd.Format = DateTimePickerFormat.Short;
			dtpStart.Width = dtpEnd.Width = 110;
			// Every date change rebuilds the whole list, so checks the user changed are lost and
			// all entries come back checked.
			dtpStart.ValueChanged += delegate { FillTrips(); };
			dtpEnd.ValueChanged += delegate { FillTrips(); };
			lstTrips = new CheckedListBox();
			lstTrips.Name = "lstTrips";
			lstTrips.CheckOnClick = true;
			lstTrips.Dock = DockStyle.Fill;

			FlowLayoutPanel dates = new FlowLayoutPanel();
			dates.Dock = DockStyle.Top;
			dates.Height = 34;
			dates.Controls.Add(new Label { Text = "Trips from", AutoSize = true, Margin = new Padding(3, 7, 3, 3) });
			dates.Controls.Add(dtpStart);
			dates.Controls.Add(new Label { Text = "to", AutoSize = true, Margin = new Padding(3, 7, 3, 3) });
			dates.Controls.Add(dtpEnd);
			Panel body = new Panel();
			body.Padding = new Padding(6);
			body.Controls.Add(lstTrips);
			// Added after the list: docking is applied from the last-added control back, so the
			// Top date row takes its strip first and the list fills the rest.
			body.Controls.Add(dates);

			Button btnOk = DialogLayout.Button("Create report", DialogResult.OK);
			Button btnCancel = DialogLayout.Button("Cancel", DialogResult.Cancel);
			DialogLayout.Apply(this, new Size(420, 300), body, btnCancel, btnOk);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		public DateTime StartTime
		{
			set { dtpStart.Value = value; }
		}

		public DateTime EndTime
		{
			set { dtpEnd.Value = value; }
		}

		public long[] SelTravelIds
		{
			get
			{
				List<long> ids = new List<long>();
				// Tag1 holds the trip's Id as a long, put there by FillTrips.
				foreach (EldeniaTagItem item in lstTrips.CheckedItems)
					ids.Add((long)item.Tag1);
				return ids.ToArray();
			}
		}

		void FillTrips()
		{
			lstTrips.Items.Clear();
			foreach (TravelDB.TravelRow travRow in TravelEngine.DB.Travel)
			{
				// Trips in any other state never appear.
				if (travRow.State != "STATE_CONFIRMED")
					continue;
				DateTime start = travRow.StartTime;
				// Only dates are compared and both ends are inclusive: with a range of the 3rd to
				// the 5th, a trip starting on the 5th at 23:00 is listed.
				if (start.Date >= dtpStart.Value.Date && start.Date <= dtpEnd.Value.Date)
					lstTrips.Items.Add(new EldeniaTagItem(start.ToShortDateString() + "  " + travRow.GetCalendarSummary(0, EldeniaTravelSegType.Travel).Split('\n')[0], travRow.Id), true);
			}
		}
	}
}
