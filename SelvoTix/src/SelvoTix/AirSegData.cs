/*
 * Wraps one air service segment and exposes its parts as flat properties, mostly strings, for
 * display or binding. Every property reads through the public seg field on each access, so seg
 * must be set before any property is read, and nothing is cached. Airline codes are turned into
 * names through the shared airline table, falling back to the raw code. Missing terminal, gate,
 * class and meal data give empty strings. AirResvData is a separate bag of reservation-level
 * fields with no logic.
 */
using System;


namespace SelvoTix
{
    [Serializable]
    public class AirSegData
    {
        /// <summary>
        /// The wrapped segment, which every property dereferences; reading any property while it is
        /// null throws NullReferenceException.
        /// </summary>
        public TravelService.AirServiceSegment seg;

        public string Origin
        {
            get { return seg.Departure.Airport.AirportCode; }
        }
        public string Dest
        {
            get { return seg.Arrival.Airport.AirportCode; }
        }
        public DateTime StartTime
        {
            get { return seg.Departure.DateTime; }
        }
        public DateTime EndTime
        {
            get { return seg.Arrival.DateTime; }
        }
        public string Vendor
        {
            get
            {
                // Looks up the marketing airline's code in the shared airline table; if no row is
                // found, the code itself is returned, so an unknown code comes back unchanged
                // instead of empty.
                string k = seg.Airline.AirlineCode;
                TravelCollections.AirlinesRow row = TravelEngine.TC.Airlines.FindByCode(k);
                if (row == null)
                    return k;
                else
                    return row.Name;
            }
        }
        public string OperatingVendor
        {
            get 
            {
                // Empty when the segment names no operating carrier; otherwise it is resolved like
                // Vendor, giving the table name or the raw code on a miss.
                string ab = string.Empty;
                if (seg.OperatingAirline != null)
                {
                    string k = seg.OperatingAirline.AirlineCode;
                    TravelCollections.AirlinesRow row = TravelEngine.TC.Airlines.FindByCode(k);
                    if (row == null)
                        ab = k;
                    else
                        ab = row.Name;
                }
                return ab;
            }
        }
        public string FlightNo
        {
            get { return seg.Airplane.Id; }
        }
        public string Iata
        {
            get { return seg.Airline.AirlineCode; }
        }
        public string Icao
        {
            get { return seg.Airline.ICAOCode; }
        }
        public string Aircraft
        {
            // Only a missing AircraftType is checked; manufacturer and model are joined with one
            // space, and a null part concatenates as empty text.
            get { return seg.AircraftType == null ? string.Empty : 
                seg.AircraftType.Manufacturer + " " + seg.AircraftType.Model; }
        }
        public TravelService.AirServiceGateInfo OriginSchedInfo
        {
            get { return seg.Departure.TerminalGate; }
        }
        public string OriginTerminal
        {
            // Both the gate-info object and its terminal text may be absent, and either gives an
            // empty string rather than null; the gate and arrival properties repeat this guard.
            get { return seg.Departure.TerminalGate == null || seg.Departure.TerminalGate.TerminalInfo == null ?
                string.Empty : seg.Departure.TerminalGate.TerminalInfo; }
        }
        public string OriginGate
        {
            get { return seg.Departure.TerminalGate == null || seg.Departure.TerminalGate.GateInfo == null ?
                string.Empty : seg.Departure.TerminalGate.GateInfo; }
        }
        public TravelService.AirServiceGateInfo DestSchedInfo
        {
            get { return seg.Arrival.TerminalGate; }
        }
        public string DestTerminal
        {
            get { return seg.Arrival.TerminalGate == null || seg.Arrival.TerminalGate.TerminalInfo == null ?
                string.Empty : seg.Arrival.TerminalGate.TerminalInfo; }
        }
        public string DestGate
        {
            get { return seg.Arrival.TerminalGate == null || seg.Arrival.TerminalGate.GateInfo == null ?
                string.Empty : seg.Arrival.TerminalGate.GateInfo; }
        }
        public string Class
        {
            get { return seg.Class == null ? string.Empty : seg.Class.Name; }
        }
        public TimeSpan Duration
        {
            get
            {
                if (seg.Duration != null)
                {
                    // The duration text is read as hours and minutes with seconds appended, e.g.
                    // "2:35" becomes "2:35:00", which parses to 2 hours 35 minutes. A null
                    // duration, or text that TimeSpan.TryParse rejects, gives a zero span rather
                    // than an exception.
                    string ts = seg.Duration + ":00";
                    TimeSpan result;
                    if (TimeSpan.TryParse(ts, out result))
                        return result;
                }
                return new TimeSpan(0, 0, 0);
            }
        }
        public string FormattedDuration
        {
            get
            {
                string result = string.Empty;
                if (seg.Duration != null)
                {
                    // Trace: "2:35" splits into 2 and 35, giving "2hr 35min". "0:45" drops the
                    // zero hour and gives "45min". Text with no colon is read as minutes only.
                    // Int16.Parse throws on a non-numeric part, so there is no zero fallback here.
                    string[] parts = seg.Duration.Split(':');
                    if (parts.Length > 1)
                    {
                        short hour = Int16.Parse(parts[0]);
                        int h = hour;
                        if (hour > 0)
                            result += h.ToString() + "hr ";
                    }
                    result += Int16.Parse(parts[parts.Length - 1]).ToString() + "min";
                }
                return result;
            }
        }
        public TravelService.SeatInformation SeatInformation
        {
            get { return seg.SeatInformation; }
            // Writes straight into the wrapped segment, so anything else holding the same seg
            // object sees the change.
            set { seg.SeatInformation = value; }
        }
        public string FrequentNo
        {
            get { return string.Empty; }
        }
        public string Meal
        {
            get { return seg.MealPreference == null || seg.MealPreference.Meal == null ?
                string.Empty : seg.MealPreference.Meal; }
        }
        public string Mileage
        {
            get { return string.Empty; }
        }
        public TravelAddress OriginAddress
        {
            get 
            { 
                TravelAddress result = new TravelAddress();
                return result;
            }
        }
        public TravelAddress DestAddress
        {
            get
            {
                TravelAddress result = new TravelAddress();
                return result;
            }
        }
        public TravelService.AirFareInfo SegFareInfo
        {
            get { return seg.FareInfo; }
        }

    }

    /// <summary>
    /// Reservation-level values kept as plain public fields that callers fill and read directly,
    /// with no validation.
    /// </summary>
    [Serializable]
    public class AirResvData
    {
        public TravelService.AirFareRules ResFareRules;
        public TravelService.TravelServiceCostInformation CostInfo;
        public TravelService.TravelServiceScoreInformation Score;
        public TravelService.TravelServiceDisplayGroupType DisplayGroup;
        public TravelService.TravelServiceTicketNumber[] TicketNumber;
        public string Stops;
        public TravelService.TravelServiceSpecialRequestInfo SpecialRequests;
    }
}
