namespace SelvoTix {
    using System;

    /// <summary>
    /// Every field here is serialized, so the nested service types, payment list and travel credits
    /// must stay serializable too.
    /// </summary>
    [Serializable]
    public class TravelerData {

        /// <summary>
        /// A sentinel, not a pixel count: check for it before using either stored dimension as a
        /// size.
        /// </summary>
        public const int MAXIMUM_WIDTH_HEIGHT = -1;     // always the exact size of the physical monitor
        /// <summary>
        /// Matches the int default, so a new TravelerData, or one whose size fields were never set,
        /// gets the regular form size.
        /// </summary>
        public const int DEFAULT_WIDTH_HEIGHT = 0;

        // used to set if the ELDENIA traveler would like their personal information
        // that is associated with the payment cards sent to the airline
        // default is to send air information
        public bool ApptAirIn = true;
        public bool ApptAirOut = true;
        // used to set if the ELDENIA traveler would like their personal information
        // that is associated with the payment cards sent to the hotel company
        // default is to send hotel information
        public bool ApptHotelIn = true;
        public bool ApptHotelOut = true;
        // used to set if the ELDENIA traveler would like their personal information
        // that is associated with the payment cards sent to the car rental company
        // default is to send car information
        public bool ApptCarIn = true;
        public bool ApptCarOut = true;

        // contains the credit cards belonging to the traveler
        public TravelService.PaymentList CreditCards;

        // contains the last destination searched by the traveler
        public string LastSearchedDesination;

        // stores the current traveler's gender
        public string Gender;

        // are used by the main form to save and restore
        // the last set form size used by the traveler
        // also provides a way to set the application form
        // to be the same size as the primary monitor
        // 
        // Default is regular size
        // -1 equals exact width/height of primary monitor
        public int LastUsedSearchWindowWidth;
        /// <summary>
        /// Width and height are stored separately, so each can hold -1, 0 or a real size
        /// independently of the other.
        /// </summary>
        public int LastUsedSearchWindowHeight;

        // stores travel credits that contain information to describe the contents
        // of credits that the traveler has from vendors.
        // Used to describe the effect on a booking when the traveler has a ticket or
        // code that is from a vendor.
        public TravelService.TravelCredit[] TravelCredits;
    }
}
