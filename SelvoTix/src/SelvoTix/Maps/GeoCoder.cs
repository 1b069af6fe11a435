/*
 * Sends an address to a remote geocoding service, turns the KML reply into a sorted list of
 * KmlData results, and computes distances between coordinate pairs. Geocode clears the shared
 * locations list, sends an HTTP GET with the encoded address, and passes an XML reader to
 * ParseKml. ParseKml reads the status code, adds one KmlData per usable Placemark to that list and
 * sorts it by descending accuracy. Callers read the outcome through Locations and ErrorDescription
 * once Geocode returns. KmlData keeps coordinates as strings, which the string overload of
 * Distance parses before calling the numeric overload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.Net;
using System.Web;
using System.Windows.Forms;

namespace SelvoTix.Maps
{
    /// <summary>
    /// One geocoded place; it sorts by accuracy through IComparable, and its equality ignores zip,
    /// locality, accuracy and tag.
    /// </summary>
    [Serializable]
    public class KmlData : IComparable
    {
        public String name;
        public String address;
        public String zip;
        /// <summary>
        /// Coordinates are kept as the text taken from the reply, not as numbers; the string
        /// Distance overload parses them.
        /// </summary>
        public String latitude;
        public String longitude;
        public String locality;

        public String rsiDetails;

        /// <summary>
        /// -1 marks an unset accuracy: HasData treats any other value as data, and CompareTo orders
        /// results by this field.
        /// </summary>
        public int accuracy;

        /// <summary>
        /// Caller-owned value that the copy constructor does not copy and Equals does not compare.
        /// </summary>
        public object tag;

        public KmlData() 
        {
            name = String.Empty;
            address = String.Empty;
            zip = String.Empty;
            latitude = String.Empty;
            longitude = String.Empty;
            locality = string.Empty;
            rsiDetails = String.Empty;
            accuracy = -1;
            tag = null;
        }

        /// <summary>
        /// locality is not assigned here and stays null, unlike in the parameterless constructor,
        /// which sets it to an empty string.
        /// </summary>
        public KmlData(String name, String address, String zip, String latitude, String longitude)
        {
            this.name = name;
            this.address = address;
            this.zip = zip;
            this.latitude = latitude;
            this.longitude = longitude;
            this.rsiDetails = String.Empty;
            this.accuracy = -1;
            tag = null;
        }

        public KmlData(String name, String address, String zip, String latitude, String longitude, String rsiDetails)
        {
            this.name = name;
            this.address = address;
            this.zip = zip;
            this.latitude = latitude;
            this.longitude = longitude;
            this.rsiDetails = rsiDetails;
            this.accuracy = -1;
            tag = null;
        }

        public KmlData(String name, String address, String zip, String latitude, String longitude, String rsiDetails, String locality, int accuracy)
        {
            this.name = name;
            this.address = address;
            this.zip = zip;
            this.latitude = latitude;
            this.longitude = longitude;
            this.rsiDetails = rsiDetails;
            this.locality = locality;
            this.accuracy = accuracy;
            tag = null;
        }

        /// <summary>
        /// Copies every field except tag, which is reset to null; a null argument leaves all fields
        /// at their defaults, so the strings are null and accuracy is 0 rather than -1.
        /// </summary>
        public KmlData(KmlData kml)
        {
            if (kml != null)
            {
                name = kml.name;
                address = kml.address;
                zip = kml.zip;
                latitude = kml.latitude;
                longitude = kml.longitude;
                rsiDetails = kml.rsiDetails;
                locality = kml.locality;
                accuracy = kml.accuracy;
                tag = null;
            }
        }

        /// <summary>
        /// Returns true as soon as any string field is non-empty, tag is set or accuracy differs
        /// from -1, so an instance built by the parameterless constructor returns false.
        /// </summary>
        public bool HasData()
        {
            if (!String.IsNullOrEmpty(name) ||
                !String.IsNullOrEmpty(address) ||
                !String.IsNullOrEmpty(zip) ||
                !String.IsNullOrEmpty(latitude) ||
                !String.IsNullOrEmpty(longitude) ||
                !String.IsNullOrEmpty(locality) ||
                !String.IsNullOrEmpty(rsiDetails) ||
                tag != null ||
                accuracy != -1)
                return true;
            else
                return false;
        }

        public override string ToString()
        {
            // Falls back to address only when name is exactly empty.
            return ((name != String.Empty) ? name : address);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (obj == this)
                return true;

            KmlData kml = obj as KmlData;
            if (kml == null)
                return false;

            bool result = false;
            // Coordinates, name and rsiDetails must match exactly, while address is compared
            // ignoring case, so "Main St" and "MAIN ST" at the same point are equal.
            if (this.latitude == kml.latitude && 
                this.longitude == kml.longitude &&
                this.name == kml.name &&
                this.rsiDetails == kml.rsiDetails)
            {
                if ((this.address == null && kml.address == null) ||
                    (this.address != null && kml.address != null &&
                    String.Compare(this.address, kml.address, true) == 0))
                    return true;
            }

            return result;
        }

        public String Location
        {
            // Prefers the full address and falls back to the locality name when the address is
            // null or empty.
            get { return (!String.IsNullOrEmpty(address) ? address : locality); }
        }

        public int CompareTo(Object obj)
        {
            if (obj is KmlData)
            {
                KmlData kml = (KmlData)obj;
                // The higher accuracy compares as smaller, so sorting puts it first: accuracy 8
                // against 4 returns -1 and 8 is listed before 4. Any object that is not a KmlData
                // compares as equal.
                if (this.accuracy < kml.accuracy)
                    return 1;
                else if (this.accuracy == kml.accuracy)
                    return 0;
                else
                    return -1;
            }
            return 0;
        }
    }

    internal class GeoCoder
    {
        /// <summary>
        /// Returns the same list instance every time, so a reference held by a caller sees its
        /// contents replaced by the next Geocode call.
        /// </summary>
        public List<KmlData> Locations { get { return locations; } }

        public string ErrorDescription { get; set; }

        private List<KmlData> locations = new List<KmlData>();
      
        private const String MAPS_HOST = "maps.google.com";
        private const String MAPS_KEY = "YOUR_MAPS_API_KEY";
        /// <summary>
        /// Request prefix; Geocode appends the encoded address as the q parameter.
        /// </summary>
        private const String BASE_URL = "http://" + MAPS_HOST + "/maps/geo?output=xml" + "&key=" + MAPS_KEY;        

        public bool Geocode(String addrIn) 
        {
            bool result = false;

            ErrorDescription = string.Empty;
            // Encodes spaces and punctuation for the query string, so "1 Main St" is sent as
            // "1+Main+St".
            String escapedAddr = HttpUtility.UrlEncode(addrIn);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BASE_URL + "&q=" + escapedAddr);
            request.Proxy = Helper.SysWebProxy;
            request.Method = "GET";
            // Timeout is in milliseconds, so a request gives up after 12 seconds.
            request.Timeout = 12000;

            // Cleared before the request, so any failure leaves Locations empty rather than
            // holding the previous results.
            locations.Clear();
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Stream resStream = response.GetResponseStream();
                    // Decodes the body with the charset the response declares; an unknown charset
                    // name throws and ends in the catch below.
                    XmlTextReader reader = new XmlTextReader(new StreamReader(resStream, Encoding.GetEncoding(response.CharacterSet)));
                    // Without a resolver, external resources that the XML refers to are not
                    // fetched.
                    reader.XmlResolver = null;

                    int code = ParseKml(reader);
                    // Only status 200 counts as success; any other code means no results were
                    // added.
                    if (code == 200)
                        result = true;
                    else
                        ErrorDescription = "No Such Destination";
                }
            }
            catch (System.Exception ex)
            {
                // Network errors, timeouts and error HTTP statuses thrown by GetResponse end here,
                // and their message becomes ErrorDescription.
                ErrorDescription = ex.Message;
                Logger.Default.Error("Exception in Geocode: " + ex.Message);
            }

            return result;
        }

        private int ParseKml(XmlReader reader)
        {            
            // Starts at a non-200 value, so a reply with no status code element is reported as a
            // failure.
            int statusCode = 620;
            XPathDocument document = null;
            
            try
            {
                document = new XPathDocument(reader);
            }
            catch (System.Exception ex)
            {
                Logger.Default.Error("Exception in ParseKml: " + ex.Message);
                MessageBox.Show(ex.Message);
                return 200;
            }

            XPathNavigator nav = document.CreateNavigator();
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(nav.NameTable);

            //Response/Status/code
            nsmgr.AddNamespace("ge", "http://earth.google.com/kml/2.0");
            // ge prefixes the KML elements and xal the nested address-detail elements; both XPath
            // queries below depend on these exact URIs.
            nsmgr.AddNamespace("xal", "urn:oasis:names:tc:ciq:xsdschema:xAL:2.0");
            XPathNodeIterator statusIt = nav.Select("//ge:Response/ge:Status/ge:code", nsmgr);
            if (statusIt.MoveNext())
            {
                statusCode = statusIt.Current.ValueAsInt;
            }
            
            // Returns before any placemark is read, so the list stays empty from Geocode's clear.
            if (statusCode != 200)
                return statusCode;

            //Placemark/Point/coordinates, Placemark/address
            XPathNodeIterator it = nav.Select("//ge:Placemark", nsmgr);
            while (it.MoveNext())
            {
                try
                {
                    // Each Placemark gets its own try block, so a malformed one is dropped and the
                    // loop goes on to the next.
                    KmlData kml = new KmlData();                    
                    XPathNavigator pmNav = it.Current;
                    
                    //address
                    XPathNodeIterator pmIt = pmNav.Select("ge:address", nsmgr);
                    if (pmIt.MoveNext())
                    {
                        kml.address = pmIt.Current.Value;
                    }
                    
                    pmIt = pmNav.Select("xal:AddressDetails", nsmgr);
                    if (pmIt.MoveNext())
                    {
                        // GetAttribute returns an empty string when Accuracy is missing, which
                        // makes int.Parse throw and drops this placemark.
                        kml.accuracy = int.Parse(pmIt.Current.GetAttribute("Accuracy", ""));

                        XPathNavigator addrNav = pmIt.Current;
                        // The locality sits under different parents depending on the reply. Three
                        // layouts are tried in order and the first one with any match is used.
                        XPathNodeIterator it3 = addrNav.Select("xal:Country/xal:AdministrativeArea/xal:Locality", nsmgr);                        
                        if (it3.Count == 0)
                        {
                            it3 = addrNav.Select("xal:Country/xal:AdministrativeArea/xal:SubAdministrativeArea/xal:Locality", nsmgr);
                        }

                        if (it3.Count == 0)
                        {
                            it3 = addrNav.Select("xal:Country/xal:SubAdministrativeArea/xal:Locality", nsmgr);
                        }
                        if (it3.MoveNext())
                        {
                            XPathNavigator localityNav = it3.Current;                            
                            
                            XPathNodeIterator it5 = localityNav.Select("xal:LocalityName", nsmgr);
                            if (it5.MoveNext())
                            {
                                kml.locality = it5.Current.Value;
                            }

                            // The zip is taken from the postal code nested in the chosen locality,
                            // if there is one.
                            it5 = localityNav.Select("xal:PostalCode/xal:PostalCodeNumber", nsmgr);
                            if (it5.MoveNext())
                            {
                                kml.zip = it5.Current.Value;
                            }
                            else
                            {
                                it5 = localityNav.Select("xal:PostalCode/xal:PostalCodeNumber", nsmgr);
                                if (it5.MoveNext())
                                {
                                    kml.zip = it5.Current.Value;
                                }
                            }

                        }
                    }

                    pmIt = pmNav.Select("ge:Point/ge:coordinates", nsmgr);
                    if (pmIt.MoveNext())
                    {
                        // KML lists longitude first, so "13.4,52.5,0" gives latitude "52.5" and
                        // longitude "13.4". Fewer than two parts throw and drop the placemark.
                        String[] coords = pmIt.Current.Value.Split(',');
                        kml.latitude = coords[1];
                        kml.longitude = coords[0];
                    }

                    // A placemark is kept only if it has both an address and a latitude.
                    if (kml.address != string.Empty && kml.latitude != string.Empty)
                        locations.Add(kml);
                }
                catch (System.Exception)
                {
                }
            }

            // Orders the list by CompareTo, best accuracy first; List.Sort is not stable, so
            // placemarks with equal accuracy may change order.
            locations.Sort();

            return statusCode;
        }

        /// <summary>
        /// Great-circle distance by the spherical law of cosines. The result is in statute miles
        /// unless unit is 'K' for kilometres or 'N' for nautical miles, and it is rounded to two
        /// decimals.
        /// </summary>
        public static double Distance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            double theta = lon1 - lon2;
            double dist = Math.Sin(deg2rad(lat1)) * Math.Sin(deg2rad(lat2)) + Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * Math.Cos(deg2rad(theta));
            dist = Math.Acos(dist);
            dist = rad2deg(dist);
            // The angle in degrees times 60 nautical miles per degree times 1.1515 gives statute
            // miles. Points one degree apart on a meridian give 69.09 miles, 111.19 km with 'K'
            // and 60.0 with 'N'.
            dist = dist * 60 * 1.1515;
            if (unit == 'K') //Kilometer
            {
                dist = dist * 1.609344;
            }
            else if (unit == 'N')
            {
                dist = dist * 0.8684;
            }
           
            // Rounds to two decimal places.
            return Math.Round(dist, 2);
        }

        public static double Distance(String lat1, String lon1, String lat2, String lon2, char unit)
        {
            try
            {
                // Coordinates are written with a decimal point (invariant culture), whatever the
                // user's culture. An empty coordinate, or text that fails to parse, gives NaN
                // instead of a distance.
                if (lat1 != string.Empty && lon1 != string.Empty && lat2 != string.Empty && lon2 != string.Empty)
                    return (Distance(double.Parse(lat1, CultureInfo.InvariantCulture), double.Parse(lon1, CultureInfo.InvariantCulture), double.Parse(lat2, CultureInfo.InvariantCulture), double.Parse(lon2, CultureInfo.InvariantCulture), unit));
            }
            catch (System.Exception ex)
            {
                // The parse error is logged before falling through to the NaN result.
                Logger.Default.Error("Exception in Distance: " + ex.Message);
            }

            return double.NaN;
        }

        //This function converts decimal degrees to radians
        private static double deg2rad(double deg)
        {
            return (deg * Math.PI / (double)180);
        }


        //This function converts radians to decimal degrees
        private static double rad2deg(double rad)
        {
            return (rad / Math.PI * (double)180);
        }
    }
}
