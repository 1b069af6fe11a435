using System;
using System.Collections.Generic;
using SelvoTix.Maps;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// What a location text box of a trip leg (destination, flight from/to, car pick-up/drop-off)
	/// stands for: the text searched for and what was chosen for it in the location finder.
	/// SelectedAirports is null until airports are chosen or the fields are cleared.
	/// </summary>
	public class LocFinderTextBoxTag {
		public string SearchText { get; set; }
		public KmlData SelectedLocation { get; set; }
		public TravelService.Location SelectedTravelServiceLocation { get; set; }
		public List<TravelService.Airport> SelectedAirports { get; set; }
		public TravelCollections.AirportsRow ClosestAirport { get; set; }

		/// <summary>Forgets the search and the choice; the airport list is left empty.</summary>
		public void ClearFields() {
			SearchText = null;
			SelectedLocation = null;
			SelectedTravelServiceLocation = null;
			SelectedAirports = new List<TravelService.Airport>();
			ClosestAirport = null;
		}
	}
}
