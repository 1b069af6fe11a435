using System;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>Kept in the Travel row: the travelers of the trip as sent to the travel service.</summary>
	[Serializable]
	public class TravelData {
		public TravelService.TravelServiceTravelerInfo[] Travelers { get; set; }
	}
}
