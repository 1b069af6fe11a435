/*
 * Holds travel search fields for trips, air, hotel and cars, and fills them from one free-form
 * string through the Text setter. The setter clears the trip and air fields, then either takes a
 * parsed date range or splits the text into words. In the word case a trailing number becomes a
 * flight number, state lookups replace long words, and unset fields fall back to the raw text. The
 * setter does not touch hotel, car, price or On.
 */
using System;

namespace SelvoTix
{
    public class TravelSearchCriteria
    {
        public bool On { get; set; }
        public bool AndConstraint { get; set; }

        public Range<DateTime> Travel_DateRange { get; set; }
        public Range<double> Travel_PriceRange { get; set; }
        public string Travel_RecLocator { get; set; }
        public string Travel_Destination { get; set; }
        public string Travel_Subject { get; set; }

        public string Air_RecLocator { get; set; }
        public string Air_AirportDep { get; set; }
        public string Air_AirportArv { get; set; }
        public string Air_Vendor { get; set; }
        public string Air_FlightNo { get; set; }

        public string Hotel_Name { get; set; }
        public string Hotel_Location { get; set; }
        public string Hotel_RecLocator { get; set; }

        public string Auto_Vendor { get; set; }
        public string Auto_PickupLocation { get; set; }
        public string Auto_DropOffLocation { get; set; }
        public string Auto_CarType { get; set; }
        public string Auto_RecLocator { get; set; }

        /// <summary>
        /// A single shared instance with every property at its default value.
        /// </summary>
        public static readonly TravelSearchCriteria Default = new TravelSearchCriteria();

        private String text;
        public String Text
        {
            get { return text; }
            set
            {
                text = value;
                // AndConstraint is reset to false on every assignment, whatever the text holds.
                AndConstraint = false;
                Travel_DateRange = default(Range<DateTime>);
                Travel_RecLocator = null;
                Travel_Destination = null;
                Travel_Subject = null;
                Air_RecLocator = null;
                Air_AirportDep = null;
                Air_AirportArv = null;
                Air_Vendor = null;
                Air_FlightNo = null;

                Range<DateTime> dates;
                // When the text parses as dates, only the date range is set, and every other
                // cleared field stays null.
                if (Helper.DateTimeTryParse(text,out dates))
                {
                    Travel_DateRange = dates;
                }
                else
                {
                    // Splitting on both spaces and commas drops the empty tokens left by adjacent
                    // separators, so they do not carry into the joined destination.
                    var tokens = text.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // Text made only of spaces and commas gives no tokens, which leaves
                    // Travel_Destination null so that it falls back to the raw text. Otherwise the
                    // destination rejoins all tokens with single spaces, flight number included.
                    if (tokens.Length > 0)
                    {
                        int flightNo ;
                        // For "Delta 1234", Air_FlightNo becomes "1234" and Air_Vendor becomes
                        // "Delta". A lone numeric token gives Air_Vendor an empty string, so the
                        // later null fallback skips it.
                        if (int.TryParse(tokens[tokens.Length - 1], out flightNo))
                        {
                            Air_FlightNo = tokens[tokens.Length - 1];
                            Air_Vendor = string.Join(" ", tokens, 0, tokens.Length - 1);
                        }

                        // try for a state match on a destination
                        for (int i = 0; i < tokens.Length; i++)
                        {
                            // Tokens of three characters or fewer are never looked up and are kept
                            // as typed.
                            if (tokens[i].Length > 3)
                            {
                                var state = TravelCollections.States.Find(tokens[i]);
                                if (state != null)
                                {
                                    tokens[i] = state;
                                }
                            }
                        }
                        // probably a destination
                        Travel_Destination = string.Join(" ", tokens);
                    }
                    Travel_RecLocator = text;
                    // Fields are cleared for each new text, so the null checks only fill
                    // fields that this parse has not set.
                    if (Travel_Destination == null)
                        Travel_Destination = text;
                    Travel_Subject = text;
                    Air_RecLocator = text;
                    // Both airport fields copy the destination, so departure and arrival search on
                    // the same value.
                    Air_AirportDep = Travel_Destination;
                    Air_AirportArv = Travel_Destination;
                    if (Air_Vendor == null)
                        Air_Vendor = text;
                }
            }
        }
    }
}
