namespace TravelService {
    using System;
    using System.Xml.Serialization;

    /// <summary>Where a fare stands among the fares of its flights, lowest first.</summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.travel.example/2008/XMLSchema/TravelService.xsd")]
    public enum AirPriceRank {
        Lowest = 1,
        Low,
        Average,
        High,
    }
}
