using System;
using System.Drawing;
using System.Windows.Forms;
using SelvoTix;

namespace CalriRel
{
	/// <summary>
	/// Asks whether to cancel a trip, or its flight, hotel or car, showing the trip's summary. Both
	/// answers close with OK; TravelDelete tells which one was given. Closing the window is Cancel.
	/// </summary>
	public class FormTravelCancelConfirm : Form
	{
		public bool TravelDelete { get; private set; }

		public FormTravelCancelConfirm(long travelId, long travSegId, EldeniaTravelSegType segType)
		{
			string what = segType == EldeniaTravelSegType.Air ? "flight"
						: segType == EldeniaTravelSegType.Hotel ? "hotel"
						: segType == EldeniaTravelSegType.Auto ? "rental car" : "trip";
			TravelDB.TravelRow travRow = TravelEngine.DB.Travel.FindById(travelId);

			TextBox body = new TextBox();
			body.Multiline = true;
			body.ReadOnly = true;
			body.ScrollBars = ScrollBars.Vertical;
			body.Text = "Do you want to cancel the " + what + " booked for this appointment?\r\n\r\n"
						+ (travRow != null ? travRow.GetCalendarSummary(travSegId, segType).Replace("\n", "\r\n") : String.Empty);

			Button btnDelete = DialogLayout.Button("Cancel my " + what, DialogResult.OK);
			btnDelete.Name = "btnDelete";
			btnDelete.Click += delegate { TravelDelete = true; };
			Button btnKeep = DialogLayout.Button("Keep my " + what, DialogResult.OK);
			btnKeep.Name = "btnKeep";
			DialogLayout.Apply(this, new Size(440, 260), body, btnKeep, btnDelete);
		}
	}
}
