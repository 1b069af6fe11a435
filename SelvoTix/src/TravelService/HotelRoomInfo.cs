using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TravelService
{
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/HotelService.xsd")]
    [GeneratedCode("wsdl", "2.0.50727.1432")]
    public class HotelRoomInfo
    {
        private string idField;
        private int numberOfRoomsField;
        private HotelRoomAmeneties amenitiesField;
        private string ratingField;
        private string descriptionField;
        private string categoryField;
        private string bedTypeField;
        private string numberOfBedsField;
        private HotelRoomOptions roomOptionField;
        private string roomTypeCodeField;
        private string rateCategoryField;
        private string bookingCodeField;
        private int numberOfPersonsPerRoomField;
        private HotelRateInformation rateInformationField;
        private string roomDetailField;
        private bool pricedField;
        private bool pricedFieldSpecified;

        public HotelRoomInfo()
        {
        }

        public string GetBedType()
        {
            if (NumberOfBeds == null || NumberOfBeds == "0")
                return "Select on Check-in";

            return NumberOfBeds + " " + BedType;
        }

        public string GetBedTypeExt()
        {
            if (NumberOfBeds == null || NumberOfBeds == "0")
                return "Select on Check-in";

            return NumberOfBeds + " " + BedType + " " + Category;
        }

        public string Id
        {
            get { return idField; }
            set { idField = value; }
        }

        public int NumberOfRooms
        {
            get { return numberOfRoomsField; }
            set { numberOfRoomsField = value; }
        }

        public HotelRoomAmeneties Amenities
        {
            get { return amenitiesField; }
            set { amenitiesField = value; }
        }

        public string Rating
        {
            get { return ratingField; }
            set { ratingField = value; }
        }

        public string Description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        public string Category
        {
            get { return categoryField; }
            set { categoryField = value; }
        }

        public string BedType
        {
            get { return bedTypeField; }
            set { bedTypeField = value; }
        }

        public string NumberOfBeds
        {
            get { return numberOfBedsField; }
            set { numberOfBedsField = value; }
        }

        public HotelRoomOptions RoomOption
        {
            get { return roomOptionField; }
            set { roomOptionField = value; }
        }

        public string RoomTypeCode
        {
            get { return roomTypeCodeField; }
            set { roomTypeCodeField = value; }
        }

        public string RateCategory
        {
            get { return rateCategoryField; }
            set { rateCategoryField = value; }
        }

        public string BookingCode
        {
            get { return bookingCodeField; }
            set { bookingCodeField = value; }
        }

        public int NumberOfPersonsPerRoom
        {
            get { return numberOfPersonsPerRoomField; }
            set { numberOfPersonsPerRoomField = value; }
        }

        public HotelRateInformation RateInformation
        {
            get { return rateInformationField; }
            set { rateInformationField = value; }
        }

        public string RoomDetail
        {
            get { return roomDetailField; }
            set { roomDetailField = value; }
        }

        [XmlAttribute]
        public bool Priced
        {
            get { return pricedField; }
            set { pricedField = value; }
        }

        [XmlIgnore]
        public bool PricedSpecified
        {
            get { return pricedFieldSpecified; }
            set { pricedFieldSpecified = value; }
        }
    }
}
