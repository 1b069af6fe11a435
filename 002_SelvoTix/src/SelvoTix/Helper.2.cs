using System;
using System.Collections.Generic;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	public static partial class Helper {
		/// <summary>The codes of the airports, in their order; none for null.</summary>
		public static List<string> GetAirportCodeList(TravelService.Airport[] airports) {
			List<string> codes = new List<string>();
			if (airports != null) {
				foreach (TravelService.Airport a in airports) {
					codes.Add(a.AirportCode);
				}
			}
			return codes;
		}
	}
}
