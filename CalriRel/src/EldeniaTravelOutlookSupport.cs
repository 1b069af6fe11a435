/*
 * Wraps an Outlook item reached by late binding. Its own properties and methods go through
 * GetPropertyValue, SetPropertyValue and CallMethod, which call InvokeMember on the item's runtime
 * type, then log and rethrow failures. Trip data is kept in text user properties (travel id,
 * segment id, segment type and reservation id) and in a summary block in the body, fenced by fixed
 * header and footer strings. Static helpers find items by entry id in the MAPI namespace or create
 * appointments. SetTravelApptDetails fills times, text, trip properties and reminders in one pass,
 * and CreateTravelPreference turns an appointment into a search preference. A registry settings
 * provider picks its subkey under the engine's key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using log4net;
using SelvoTix;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;
using TimeZone = Microsoft.Office.Interop.Outlook.TimeZone;

namespace CalriRel
{
        partial class OutlookItem
        {
            #region Constants

            /// <summary>
            /// Member names handed to InvokeMember. Binding is by string at run time, so each name
            /// must match the Outlook object model member exactly or the call throws.
            /// </summary>
            private const string OlBody = "Body";
            private const string OlCategories = "Categories";
            private const string OlClass = "Class";
            private const string OlDisplay = "Display";
            private const string OlDelete = "Delete";
            private const string OlEnd = "End";
            private const string OlEndTimeZone = "EndTimeZone";
            private const string OlEntryID = "EntryID";
            private const string OlGetInspector = "GetInspector";
            private const string OlItemProperties = "ItemProperties";
            private const string OlLastModificationTime = "LastModificationTime";
            private const string OlLocation = "Location";
            private const string OlUserProperties = "UserProperties";
            private const string OlMessageClass = "MessageClass";
            private const string OlReminderSet = "ReminderSet";
            private const string OlReminderMinutesBeforeStart = "ReminderMinutesBeforeStart";
            private const string OlSession = "Session";
            private const string OlSave = "Save";
            private const string OlSaveAs = "SaveAs";
            private const string OlSaved = "Saved";
            private const string OlStart = "Start";
            private const string OlStartTimeZone = "StartTimeZone";
            private const string OlSubject = "Subject";
            
            /// <summary>
            /// Names of the user properties that hold trip data. GetUserProp, SetUserProp and
            /// DelUserProp look them up by these exact names.
            /// </summary>
            public const string ELDENIA_TRAVEL_ID = "EldeniaTravelId";
            public const string ELDENIA_TRAVEL_SEGTYPE = "EldeniaTravelType";
            public const string ELDENIA_TRAVEL_SEG_ID = "EldeniaTravelSegId";
            public const string ELDENIA_RESV_ID = "EldeniaResvId";
            
            /// <summary>
            /// TravelSummary finds the summary block by searching the body for these exact strings,
            /// CRLFs included, so changing them hides any block that was already written.
            /// </summary>
            private const string SUMRY_HDR = "********** Velmerex Itinerary Summary **********\r\n";
            private const string SUMRY_FOOTR = "\r\n********** Velmerex **********";

            #endregion

            /// <summary>
            /// m_item is the wrapped item and m_type its runtime type, which every InvokeMember
            /// call uses. m_args is an empty argument array that parameterless gets and calls
            /// reuse. m_typeOlObjectClass caches the OlObjectClass enum type for Class.
            /// </summary>
            private object m_item;
            private Type m_type;
            private object[] m_args;
            private Type m_typeOlObjectClass;

            public OutlookItem(object item)
            {
                m_item = item;
                // The type is taken once here; a null item throws at this call.
                m_type = m_item.GetType();
                m_args = new object[0];
            }
            public static OutlookItem GetFromEntryId(Microsoft.Office.Interop.Outlook.Application olkApp, string olkId)
            {
                // GetNamespace sits outside the try, so its exceptions reach the caller. Only a
                // failing GetItemFromID is logged and turned into a null result.
                NameSpace olkNS = olkApp.GetNamespace("MAPI");
                object item = null;
                try
                {
                    item = olkNS.GetItemFromID(olkId);
                }
                catch (Exception ex)
                {
                    item = null;
                    Logger.Default.Error("Exception in GetFromEntryId: " + ex.Message);
                }

                if (item == null)
                {
                    return null;
                }
                return new OutlookItem(item);
            }
            public bool IsApptOrMeeting
            {
                get {
                    OlObjectClass objClass = Class;
                    // Only appointments and positive meeting responses count; other meeting
                    // messages give false.
                    return (objClass == OlObjectClass.olAppointment ||
                            objClass == OlObjectClass.olMeetingResponsePositive);
                }
            }
            public string Body
            {
                set { SetPropertyValue(OlBody, value); }
                // The string getters call ToString on the fetched value, so a null value throws
                // NullReferenceException.
                get { return GetPropertyValue(OlBody).ToString(); }
            }
            public string Categories
            {
                set { SetPropertyValue(OlCategories, value); }
                get { return GetPropertyValue(OlCategories).ToString(); }
            }
            public OlObjectClass Class
            {
                get {
                    // Cache the outlook object class type.
                    if (m_typeOlObjectClass == null)
                    {
                        // olAction is only a seed used to get the enum's Type; its value is never
                        // read.
                        OlObjectClass oc = OlObjectClass.olAction;
                        m_typeOlObjectClass = oc.GetType();
                    }

                    // Enum.ToObject turns the boxed integral value of the Class property into the
                    // enum, whatever its boxed integer type.
                    return (OlObjectClass)Enum.ToObject(m_typeOlObjectClass, GetPropertyValue(OlClass));
                }
            }
            public void Display()
            {
                CallMethod(OlDisplay);
            }
            public void Delete()
            {
                CallMethod(OlDelete);
            }
            public string EntryID
            {
                get { return GetPropertyValue(OlEntryID).ToString(); }
            }
            public Inspector GetInspector
            {
                get { return GetPropertyValue(OlGetInspector) as Inspector; }
            }
            public object Item
            {
                get { return m_item; }
            }
            public ItemProperties ItemProperties
            {
                get { return (ItemProperties) GetPropertyValue(OlItemProperties); }
            }
            public DateTime LastModificationTime
            {
                set { SetPropertyValue(OlLastModificationTime, value); }
                // This cast and the other value-type getters unbox directly, so a value of another
                // type throws InvalidCastException.
                get { return (DateTime)GetPropertyValue(OlLastModificationTime); }
            }
            public string MessageClass
            {
                set { SetPropertyValue(OlMessageClass, value); }
                get { return GetPropertyValue(OlMessageClass).ToString(); }
            }
            public bool ReminderSet
            {
                set { SetPropertyValue(OlReminderSet, value); }
                get { return (bool)GetPropertyValue(OlReminderSet); }
            }
            public int ReminderMinutesBeforeStart
            {
                set { SetPropertyValue(OlReminderMinutesBeforeStart, value); }
                get { return (int)GetPropertyValue(OlReminderMinutesBeforeStart); }
            }
            public NameSpace Session
            {
                get { return GetPropertyValue(OlSession) as NameSpace; }
            }
            public UserProperties UserProperties
            {
                get { return GetPropertyValue(OlUserProperties) as UserProperties; }
            }
            public void Save()
            {
                CallMethod(OlSave);
            }
            public string Subject
            {
                set { SetPropertyValue(OlSubject, value); }
                get { return GetPropertyValue(OlSubject).ToString(); }
            }

            object GetPropertyValue(string propertyName)
            {
                try
                {
                    // GetField together with GetProperty lets the name bind to either a property
                    // or a field. Exceptions derived from SystemException are logged at info level
                    // and rethrown with their stack intact; other exceptions pass through
                    // unlogged.
                    return m_type.InvokeMember(propertyName,
                                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.GetProperty,
                                    null, m_item, m_args);
                }
                catch (SystemException e)
                {
                    Logger.Default.InfoFormat("OutlookItem: GetPropertyValue for {0} Exception: {1} ", propertyName, e.Message);
                    throw;
                }
            }
            void SetPropertyValue(string propertyName, object propertyValue)
            {
                try
                {
                    // The value is wrapped as the single argument of the property setter.
                    m_type.InvokeMember(propertyName,
                                        BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetField | BindingFlags.SetProperty,
                                        null, m_item, new object[1] { propertyValue });
                }
                catch (SystemException e)
                {
                    Logger.Default.InfoFormat("OutlookItem: SetPropertyValue for {0} Exception: {1} ", propertyName, e.Message);
                    throw;
                }
            }
            object CallMethod(string methodName)
            {
                try
                {
                    // This overload reuses the empty m_args, so it suits only methods without
                    // parameters.
                    return m_type.InvokeMember(methodName,
                                               BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod,
                                               null, m_item, m_args);
                }
                catch (SystemException e)
                {
                    Logger.Default.InfoFormat("OutlookItem: CallMethod for {0} Exception: {1} ", methodName, e.Message);
                    throw;
                }
            }
            object CallMethod(string methodName, object[] args)
            {
                try
                {
                    // args is passed as given; its count and order must match the target method's
                    // parameters.
                    return m_type.InvokeMember(methodName,
                                               BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod,
                                               null, m_item, args);
                }
                catch (SystemException e)
                {
                    Logger.Default.InfoFormat("OutlookItem: CallMethod for {0} Exception: {1} ", methodName, e.Message);
                    throw;
                }
            }

            #region RTE API

            /// <summary>
            /// An item is a trip item exactly when it carries the EldeniaTravelId user property,
            /// whatever its value.
            /// </summary>
            public bool IsTravelItem
            {
                get { return UserProperties.Find(ELDENIA_TRAVEL_ID, true) != null; }
            }
            public long TravelId
            {
                get
                {
                    string id = GetUserProp(ELDENIA_TRAVEL_ID);
                    // An absent property reads as 0. A stored value that is not a valid long makes
                    // long.Parse throw.
                    return (id == null) ? 0 : long.Parse(id);
                }
                set
                {
                    // Zero or a negative id deletes the property, so 0 round-trips as absent,
                    // which matches the getter.
                    if (value > 0)
                    {
                        SetUserProp(ELDENIA_TRAVEL_ID, value.ToString());
                    }
                    else
                    {
                        DelUserProp(ELDENIA_TRAVEL_ID);
                    }
                }
            }
            public long TraveSeglId
            {
                get
                {
                    string id = GetUserProp(ELDENIA_TRAVEL_SEG_ID);
                    // Same rules as TravelId: absent reads as 0, and zero or a negative value
                    // deletes the property.
                    return (id == null) ? 0 : long.Parse(id);
                }
                set
                {
                    if (value > 0)
                    {
                        SetUserProp(ELDENIA_TRAVEL_SEG_ID, value.ToString());
                    }
                    else
                    {
                        DelUserProp(ELDENIA_TRAVEL_SEG_ID);
                    }
                }
            }
            public string ResvId
            {
                // Both null and empty delete the property, and an absent property reads back as an
                // empty string.
                get { return GetUserProp(ELDENIA_RESV_ID) ?? string.Empty; }
                set
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        DelUserProp(ELDENIA_RESV_ID);
                    }
                    else
                    {
                        SetUserProp(ELDENIA_RESV_ID, value);
                    }
                }
            }
            /// <summary>
            /// The type is stored as its enum name, e.g. ELDENIA_ST_HOTEL, and parsed back by
            /// name. An unrecognised name makes Enum.Parse throw.
            /// </summary>
            public EldeniaTravelSegType TravelSegType
            {
                get 
                {
                    string segType = GetUserProp(ELDENIA_TRAVEL_SEGTYPE);
                    // An absent property maps to ELDENIA_ST_UNKNOWN.
                    return (segType == null) ? EldeniaTravelSegType.ELDENIA_ST_UNKNOWN : (EldeniaTravelSegType)Enum.Parse(typeof(EldeniaTravelSegType), segType);
                }
                set 
                {
                    // Air segments get the Velmerex category and all others get Travel, so the
                    // category follows the stored type.
                    if (value != EldeniaTravelSegType.ELDENIA_ST_UNKNOWN)
                    {
                        SetUserProp(ELDENIA_TRAVEL_SEGTYPE, value.ToString());
                        SetCategory((value == EldeniaTravelSegType.ELDENIA_ST_AIR_TRAVEL)
                                    ? "Velmerex"
                                    : "Travel",
                                    true);
                    }
                    else
                    {
                        // Setting UNKNOWN removes the stored type and takes off the category that
                        // the old type had set.
                        for (Int32 i = 1; i <= UserProperties.Count; i++)
                        {
                            UserProperty up = UserProperties[i];
                            if (up != null && up.Name == ELDENIA_TRAVEL_SEGTYPE)
                            {
                                // The old value is parsed before Remove, so the category choice
                                // uses the stored type. An unparsable value throws here and leaves
                                // the property in place.
                                EldeniaTravelSegType segType = (EldeniaTravelSegType)Enum.Parse(typeof(EldeniaTravelSegType), (string)up.Value);
                                UserProperties.Remove(i);
                                SetCategory(segType == EldeniaTravelSegType.ELDENIA_ST_AIR_TRAVEL
                                            ? "Velmerex"
                                            : "Travel",
                                            false);
                            }
                        }
                    }
                }
            }


            private string GetUserProp(string prop)
            {
                // Find with true searches custom properties. The value is cast to string, which
                // holds for properties that SetUserProp created as olText.
                UserProperty up = UserProperties.Find(prop, true);
                return (up == null) ? null : (string)up.Value;
            }
            private void SetUserProp(string prop, string value)
            {
                UserProperty up = UserProperties.Find(prop, true);
                if (up == null)
                {
                    // Creates a text property when none exists. The last argument, true, also adds
                    // it to the folder's fields.
                    up = UserProperties.Add(prop, OlUserPropertyType.olText, true);
                }
                up.Value = value;
            }
            private void DelUserProp(string prop)
            {
                // Outlook collections are 1-based, so the loop runs from 1 to Count inclusive.
                for (Int32 i = 1; i <= UserProperties.Count; i++)
                {
                    UserProperty up = UserProperties[i];
                    if ((up != null) && (up.Name == prop))
                    {
                        UserProperties.Remove(i);
                    }
                }
            }

            /// <summary>
            /// Matching is exact and case-sensitive, with no trimming, so " Travel" with a leading
            /// space does not match "Travel". Adding appends only when absent. Removing blanks the
            /// matched slot and joins again, so "A,Travel,B" without Travel becomes "A,,B". Any
            /// exception is logged and swallowed, so a failed category update does not stop the
            /// caller.
            /// </summary>
            public void SetCategory(string cat, bool value)
            {
                try
                {
                    // An empty Categories splits to one empty string, so cats.Length is 1 and a
                    // non-empty cat finds no match.
                    string[] cats = Categories.Split(new char[] { ',' });
                    Int32 i = 0;
                    // i stops at the first match; i == cats.Length afterwards means the category
                    // is absent.
                    for (; i < cats.Length; i++)
                    {
                        if (cats[i].Equals(cat))
                        {
                            break;
                        }
                    }
                    if (value)
                    {
                        if (i == cats.Length)
                        {
                            string current = Categories;
                            // Example: "Travel" plus Velmerex gives "Travel,Velmerex", and an
                            // empty list gives just "Velmerex".
                            Categories = current + (current.Length > 0 ? "," : string.Empty) + cat;
                        }
                    }
                    else
                    {
                        if (i < cats.Length)
                        {
                            cats[i] = "";
                            Categories = string.Join(",", cats);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Default.Error("Exception in SetCategory: " + ex.Message);
                }
            }



            /// <summary>
            /// Returns the text strictly between header and footer. For example, "x" + header +
            /// "Flight" + footer gives "Flight". With no header, or no footer after it, the result
            /// is empty.
            /// </summary>
            public string TravelSummary
            {
                get
                {
                    string summary = string.Empty;
                    string body = Body;
                    Int32 bStart = body.IndexOf(SUMRY_HDR);
                    if (bStart >= 0)
                    {
                        bStart += SUMRY_HDR.Length;
                        // The footer is searched only after the header, so a footer earlier in the
                        // body is ignored.
                        Int32 bEnd = body.IndexOf(SUMRY_FOOTR, bStart);
                        if (bEnd >= bStart)
                        {
                            summary = body.Substring(bStart, (bEnd - bStart));
                        }
                    }
                    return summary;
                }
                // Removes the existing block and inserts the new one at the same position. With no
                // block, the new one is appended at the end. An empty value only removes. Body is
                // written back only when something changed, so an item with no block and an empty
                // summary is left untouched.
                set
                {
                    string newSummary = value;
                    bool hasNewSummary = newSummary != string.Empty;
                    bool bodyChanged = false;

                    string body = Body;
                    // The extra 400 is only initial capacity; the builder grows as needed.
                    StringBuilder nb = new StringBuilder(body, body.Length + 400);
                    Int32 bStart = body.IndexOf(SUMRY_HDR);
                    if (bStart >= 0)
                    {
                        Int32 bEnd = body.IndexOf(SUMRY_FOOTR, bStart);
                        // A missing footer removes from the header to the end of the body. For
                        // example, "ab" + header + "s" + footer gives bStart 2 and bEnd at the end
                        // of the footer, so the whole block is cut.
                        bEnd = (bEnd < 0) ? body.Length : (bEnd + SUMRY_FOOTR.Length);
                        nb.Remove(bStart, (bEnd - bStart));
                        bodyChanged = true;
                        if (hasNewSummary)
                        {
                            nb.Insert(bStart, SUMRY_HDR + newSummary + SUMRY_FOOTR);
                        }
                    }
                    else
                    {
                        if (hasNewSummary)
                        {
                            bodyChanged = true;
                            nb.Append(SUMRY_HDR + newSummary + SUMRY_FOOTR);
                        }
                    }
                    if (bodyChanged)
                    {
                        Body = nb.ToString();
                    }
                }
            }

            /// <summary>
            /// Works like GetFromEntryId, except that here only GetItemFromID is inside the try; a
            /// logged failure returns null.
            /// </summary>
            public static OutlookItem GetOutlookItem(Application app, string olkId)
            {
                OutlookItem olkItem = null;
                NameSpace olkNS = app.GetNamespace("MAPI");
                try
                {
                    object olkObj = olkNS.GetItemFromID(olkId);
                    if (olkObj != null)
                    {
                        olkItem = new OutlookItem(olkObj);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Default.Error("Exception in GetOutlookItem: " + ex.Message);
                }

                return olkItem;
            }

            public static void Delete(Application app, string olkId)
            {
                // An empty id skips the lookup. An id with no item found deletes nothing and
                // raises no error.
                if (olkId == string.Empty) return;

                OutlookItem olkItem = GetOutlookItem(app, olkId);
                if (olkItem != null)
                {
                    olkItem.Delete();
                }
            }

            public void SetTravelApptDetails(Int64 travId, Int64 travSegId, EldeniaTravelSegType travSegType, string summary)
            {
                // Each setter writes its property in turn. The segment type also updates
                // categories, and the summary last rewrites Body.
                TravelId = travId;
                TraveSeglId = travSegId;
                TravelSegType = travSegType;
                TravelSummary = summary;
            }

            public void SetTravelApptDetails(Int64 travId, Int64 travSegId, EldeniaTravelSegType travSegType,
                                             DateTime startTime, DateTime endTime,
                                             TimeZone startTz, TimeZone endTz,
                                             string subject, string location, string summary)
            {
                // With a time zone given, the zone is set before the time, so the time is taken in
                // that zone. Without one, Start takes the plain local time.
                if (startTz != null)
                {
                    StartTimeZone = startTz;
                    StartInStartTimeZone = startTime;
                }
                else
                {
                    Start = startTime;
                }
                if (endTz != null)
                {
                    EndTimeZone = endTz;
                    EndInEndTimeZone = endTime;
                }
                else
                {
                    End = endTime;
                }
                Subject = subject;
                Location = location;
                SetTravelApptDetails(travId, travSegId, travSegType, summary);

                // Car rental and hotel get a reminder 24 * 60 = 1440 minutes, one day, before
                // start. Unknown and air segments leave the reminder as it is, and every other
                // type turns it off.
                switch (travSegType)
                {
                    case EldeniaTravelSegType.ELDENIA_ST_CAR_RENTAL:
                    case EldeniaTravelSegType.ELDENIA_ST_HOTEL:
                        ReminderSet = true;
                        ReminderMinutesBeforeStart = 24 * 60;
                        break;
                    case EldeniaTravelSegType.ELDENIA_ST_UNKNOWN:
                    case EldeniaTravelSegType.ELDENIA_ST_AIR_TRAVEL:
                        break;
                    default:
                        ReminderSet = false;
                        break;
                }
            }

            public static OutlookItem CreateOutlookAppt(Application app)
            {
                OutlookItem olkItem = null;
                // The cast throws if CreateItem returns something other than an appointment; a
                // null result is logged and returns null.
                AppointmentItem appt = (AppointmentItem)app.CreateItem(OlItemType.olAppointmentItem);
                if (appt != null)
                {
                    olkItem = new OutlookItem(appt);
                }
                else
                {
                    Logger.Default.Info("Could not create Outlook Appointment!");
                }
                return olkItem;
            }


            public TravelEventPreference CreateTravelPreference()
            {
                TravelEventPreference evt = new TravelEventPreference();
                // The round trip through UTC yields a DateTime of Local kind. An Unspecified time
                // is treated as local, so its clock time is kept.
                evt.Appt_StartTime = Start.ToUniversalTime().ToLocalTime();
                evt.Appt_EndTime = End.ToUniversalTime().ToLocalTime();

                // Row 0 is read directly, so the traveler table must hold at least one row or the
                // indexer throws.
                TravelDB.TravelerRow trow = TravelEngine.DB.Traveler[0];
                // For this one user name, no air, hotel or car search is requested and both air
                // time constraints are "Anytime".
                if (trow.UserName.Equals("special.traveler@mail.example", StringComparison.InvariantCultureIgnoreCase))
                {
                    evt.Air = evt.Hotel = evt.Auto = false;
                    evt.Air_TimeConstraintIn = evt.Air_TimeConstraintOut = "Anytime";
                }
                else
                {
                    evt.Air = true;
                    // Hotel and car are wanted only when the appointment ends on a later date than
                    // it starts. For example, Monday 09:00 to Tuesday 17:00 gives true, and 09:00
                    // to 17:00 on the same day gives false.
                    evt.Hotel = evt.Appt_EndTime.Date > evt.Appt_StartTime.Date;
                    evt.Auto = evt.Hotel;
                }
                evt.SetSearchDestination(Location);
                evt.Appt_Subject = Subject;
                // The traveler books for himself: one adult, whose fare the flight lists show.
                evt.Travelers = new TravelService.TravelServiceTravelerInfo[] { new TravelService.TravelServiceTravelerInfo(trow) { TravelerType = TravelService.TravelServiceTravelerInfo.Adult } };
                return evt;   
            }


            #endregion
        }

        /// <summary>
        /// Reads settings from a registry subkey named by TravelEngine.RsiMod, beneath the
        /// engine's key.
        /// </summary>
        public class EldeniaOlkRegistrySettingsProvider : EldeniaRegistrySettingsProvider
        {
            public EldeniaOlkRegistrySettingsProvider() : base()
            {
                // The base constructor runs first, then regSubKey is replaced by the engine key, a
                // backslash and RsiMod.
                regSubKey = TravelEngine.GetRegKey() + "\\" +TravelEngine.RsiMod;
            }
        }
}
