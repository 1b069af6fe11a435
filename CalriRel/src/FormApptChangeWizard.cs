using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CalriRel
{
	/// <summary>
	/// Asked when the appointment of a trip has moved: whether its confirmed travel should move
	/// with it. OK means "move the travel"; Cancel keeps the travel as booked.
	/// </summary>
	public class FormApptChangeWizard : Form
	{
		public FormApptChangeWizard(bool hasConfAir, bool hasConfHotel, bool hasConfCar)
		{
			List<string> booked = new List<string>();
			if (hasConfAir)
				booked.Add("flights");
			if (hasConfHotel)
				booked.Add("hotel");
			if (hasConfCar)
				booked.Add("rental car");
			string travel = booked.Count > 0 ? "your " + String.Join(", ", booked.ToArray()) : "your travel";

			Button btnChange = DialogLayout.Button("Change my travel", DialogResult.OK);
			Button btnKeep = DialogLayout.Button("Keep my travel", DialogResult.Cancel);
			DialogLayout.Apply(this, new Size(400, 150),
				DialogLayout.Message("You have moved an appointment that has travel booked for it.\n\nDo you want to change " + travel + " to the new date and time?"),
				btnKeep, btnChange);
			AcceptButton = btnChange;
			CancelButton = btnKeep;
		}
	}
}
