/*
 * Gives typed access to an Outlook item's appointment start, end, time zones and location, each
 * reading or writing one named property through GetPropertyValue and SetPropertyValue. Getters
 * cast the raw value directly, so a missing or differently typed property throws rather than
 * yielding a default.
 */
using System;
using TimeZone = Microsoft.Office.Interop.Outlook.TimeZone;

namespace CalriRel
{
        partial class OutlookItem
        {
            /// <summary>
            /// The property names used for the zone-relative times, passed as they are to
            /// GetPropertyValue and SetPropertyValue.
            /// </summary>
            private const string OlStartInStartTimeZone = "StartInStartTimeZone";
            private const string OlEndInEndTimeZone = "EndInEndTimeZone";

            /// <summary>
            /// Start and End are local times. The *InStartTimeZone/*InEndTimeZone forms are the same
            /// moments in the item's own start and end zones, so a zone is set before its time.
            /// </summary>
            public DateTime Start
            {
                set { SetPropertyValue(OlStart, value); }
                get { return (DateTime)GetPropertyValue(OlStart); }
            }
            public DateTime End
            {
                set { SetPropertyValue(OlEnd, value); }
                get { return (DateTime)GetPropertyValue(OlEnd); }
            }
            /// <summary>
            /// The zone properties have no getter; they can be written through this class but not
            /// read back.
            /// </summary>
            public TimeZone StartTimeZone
            {
                set { SetPropertyValue(OlStartTimeZone, value); }
            }
            public TimeZone EndTimeZone
            {
                set { SetPropertyValue(OlEndTimeZone, value); }
            }
            public DateTime StartInStartTimeZone
            {
                set { SetPropertyValue(OlStartInStartTimeZone, value); }
                get { return (DateTime)GetPropertyValue(OlStartInStartTimeZone); }
            }
            public DateTime EndInEndTimeZone
            {
                set { SetPropertyValue(OlEndInEndTimeZone, value); }
                get { return (DateTime)GetPropertyValue(OlEndInEndTimeZone); }
            }
            public string Location
            {
                set { SetPropertyValue(OlLocation, value); }
                // ToString is called on the raw value, so a null location throws instead of
                // returning an empty string.
                get { return GetPropertyValue(OlLocation).ToString(); }
            }
        }
}
