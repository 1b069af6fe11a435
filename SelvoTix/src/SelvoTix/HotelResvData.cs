/*
 * Wraps one hotel segment for a reservation and turns its raw service data into values for display
 * and booking: codes, an address with nearby places, an amenity text and room lookup. The getters
 * read the segment fresh on each call and keep no state of their own. Cost, score, display group,
 * selected room id and special requests are stored alongside as plain fields and are not derived
 * from the segment.
 */
using System;
using System.Collections.Generic;

using SelvoTix;

using TravelService;

namespace SelvoTix
{
    [Serializable]
    public class HotelResvData 
    {
        /// <summary>
        /// Every getter below dereferences this segment, so it must be assigned before any property
        /// or GetRoomById is used.
        /// </summary>
        public HotelSegment seg;
        public TravelServiceCostInformation CostInfo;
        public TravelServiceScoreInformation Score;
        public TravelServiceDisplayGroupType DisplayGroup;
        public string SelRoomId;
        public TravelServiceSpecialRequestInfo SpecialRequests;

        public string PropertyCode
        {
            get
            {
                if (seg.Property == null)
                    return String.Empty;
                return seg.Property.Id;
            }
        }

        public string ChainCode
        {
            get
            {
                if (seg.Property == null)
                    return String.Empty;
                return seg.Property.Chain.Id;
            }
        }

        public TravelAddress Address
        {
            get
            {				
				// A new TravelAddress is built on every read, so each call returns a separate
				// object rather than a cached one.
				TravelAddress addr = new TravelAddress();
				if (seg.Property != null && seg.Property.Address != null)
				{
					Helper.WSAddrToTravelAddress(seg.Property.Address, ref addr);
					// The display name is set to the address text the helper just filled in.
					addr.name = addr.address;
				}
				if (seg.Proximity != null)
				{
					// The dictionary is created here only if the new address left it null.
					if (addr.proximity == null)
					    addr.proximity = new Dictionary<TravelAddress, float>();

				    for (int i = 0; i < seg.Proximity.Length; i++)
				    {
				        // Proximity entries without a location are skipped, so three entries with
				        // one null location give two dictionary entries.
				        if (seg.Proximity[i].Location != null)
				        {
				            TravelAddress proxAddr = new TravelAddress();
				            Helper.WSLocToTravelAddress(seg.Proximity[i].Location, ref proxAddr);
				            if (seg.Proximity[i].Information != null)
				            {
				                proxAddr.information = seg.Proximity[i].Information;
				            }
				            float dist = seg.Proximity[i].Distance;
				            // Each key is the freshly built nearby address and each value is that
				            // entry's distance.
				            addr.proximity.Add(proxAddr, dist);
				        }
				    }
				}

				return addr;
            }
        }

        public Hotel HotelInfo
        {
            get {
                return seg.Property;
            }
        }

        public string HotelAmenities
        {
            get
            {
                string Amenities = String.Empty; 
                if (seg.Amenities != null && seg.Amenities.Other != null)
                {
                    for (int i = 0; i < seg.Amenities.Other.Length; i++)
                    {
                        // Values are joined with a newline only once text exists: "Pool" then
                        // "Gym" gives "Pool\nGym", while an empty first value adds no leading
                        // separator.
                        Amenities += (Amenities.Length > 0 ? "\n" : String.Empty) + seg.Amenities.Other[i].Value;
                    }
                }
                return Amenities;
            }
        }

        public HotelRoomInfo[] Rooms {
            get {
                return seg.Rooms;
            }
        }

        public string FrequentNo
        {
            get {
                // This always returns an empty string, whatever the segment holds.
                return String.Empty;
            }
        }

        public HotelRateRules RateRules {
            get {
                return seg.RateRule;
            }
        }

        public HotelRoomInfo GetRoomById(string roomId)
        {
            HotelRoomInfo ret = null;
            // A null or empty id or a missing room list returns null without searching.
            if (!String.IsNullOrEmpty(roomId) && seg.Rooms != null)
            {
                // Array.Find returns the first room whose Id equals roomId by exact comparison, or
                // null when none matches.
                ret = Array.Find(seg.Rooms, delegate(HotelRoomInfo r) { return roomId.Equals(r.Id); });
            }
            return ret;
        }
    }
}
