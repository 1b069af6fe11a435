using System;

using TravelService;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Kept in the CarResv row, beside AirResvData and HotelResvData. Every property reads through
	/// seg, so it must be assigned first.
	/// </summary>
	[Serializable]
	public class CarResvData {
		public CarSegment seg;
		public TravelServiceCostInformation CostInfo;
		public TravelServiceScoreInformation Score;
		public TravelServiceDisplayGroupType DisplayGroup;
		public TravelServiceSpecialRequestInfo SpecialRequests;

		/// <summary>Make and model, e.g. "Ford Focus"; empty if unknown.</summary>
		public string Make {
			get { return (seg.Car != null && seg.Car.Make != null) ? seg.Car.Make : String.Empty; }
		}

		public string Details {
			get { return (seg.Car != null && seg.Car.Description != null) ? seg.Car.Description : String.Empty; }
		}

		public TravelServiceRate Rate {
			get { return seg.Rate; }
		}

		public CarRateRules RateRules {
			get { return seg.RateRule; }
		}

		public CarFareInfo SegFareInfo {
			get { return seg.FareInfo; }
		}

		/// <summary>A new address on every read, so changes to the result are not kept.</summary>
		public TravelAddress OriginAddress {
			get {
				TravelAddress addr = new TravelAddress();
				if (seg.Pickup != null && seg.Pickup.Location != null && seg.Pickup.Location.Location != null) {
					Helper.WSLocToTravelAddress(seg.Pickup.Location.Location, ref addr);
				}
				return addr;
			}
		}

		/// <summary>Empty when the reservation names no drop-off location (the car goes back where it was picked up).</summary>
		public TravelAddress DestAddress {
			get {
				TravelAddress addr = new TravelAddress();
				if (seg.DropOff != null && seg.DropOff.Location != null && seg.DropOff.Location.Location != null) {
					Helper.WSLocToTravelAddress(seg.DropOff.Location.Location, ref addr);
				}
				return addr;
			}
		}
	}
}
