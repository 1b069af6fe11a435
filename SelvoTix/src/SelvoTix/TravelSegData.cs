/*
 * Serializable holder for a backup travel preference and the selected air departure, air arrival,
 * hotel and car strings, each starting empty.
 */
using System;

namespace SelvoTix
{
    [Serializable]
    public class TravelSegData
    {
        public TravelEventPreference bkupTravPref;
        public string selAirDep = string.Empty;
        public string selAirArv = string.Empty;
        public string selHotel = string.Empty;
        public string selCar = string.Empty;
    }
}
