using System;
using System.Collections.Generic;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// A place as shown to the user. Unknown parts are empty strings; proximity, when set, maps
	/// nearby places to their distance in miles.
	/// </summary>
	[Serializable]
	public class TravelAddress {
		public string name = String.Empty;
		public string address = String.Empty;
		public string information = String.Empty;
		public string phone = String.Empty;
		public string hours = String.Empty;
		public string latitude = String.Empty;
		public string longitude = String.Empty;
		public Dictionary<TravelAddress, float> proximity;

		public override bool Equals(object obj) {
			TravelAddress a = obj as TravelAddress;
			return a != null && name == a.name && address == a.address && information == a.information &&
				phone == a.phone && hours == a.hours && latitude == a.latitude && longitude == a.longitude;
		}

		public override int GetHashCode() {
			return (name + "|" + address + "|" + latitude + "|" + longitude).GetHashCode();
		}
	}
}
