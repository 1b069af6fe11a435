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

		/// <summary>
		/// The rank of a flight's fare, which the service gives as a whole number in the flight's
		/// major price; false when the price holds no rank.
		/// </summary>
		public static bool TryGetPriceRank(float majorPrice, out TravelService.AirPriceRank rank) {
			rank = (TravelService.AirPriceRank)(int)majorPrice;
			return majorPrice == (int)majorPrice && Enum.IsDefined(typeof(TravelService.AirPriceRank), rank);
		}
	}
}
