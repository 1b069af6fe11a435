// Stand-in for the items of the Outlook object model (Microsoft.Office.Interop.Outlook): appointments
// with their user properties, times and time zones, kept in memory; the mail and meeting item types;
// Outlook's time zones (Windows ids); the form-region text box. An appointment gets its EntryID when it
// is first saved, into the calendar (ItemAdd); later saves raise ItemChange, each save raises Write
// first. Start and End are local times; StartInStartTimeZone and EndInEndTimeZone are the same moments
// in the item's StartTimeZone and EndTimeZone (the local zone unless set).
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlObjectClass { olAppointment = 26, olAction = 32, olMail = 43, olMeetingResponsePositive = 56 }
	public enum OlUserPropertyType { olText = 1 }

	public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);
	public delegate void ItemEvents_10_BeforeDeleteEventHandler(object Item, ref bool Cancel);
	public delegate void ItemEvents_10_WriteEventHandler(ref bool Cancel);

	public interface ItemEvents_10_Event
	{
		event ItemEvents_10_CloseEventHandler Close;
		event ItemEvents_10_BeforeDeleteEventHandler BeforeDelete;
		event ItemEvents_10_WriteEventHandler Write;
	}

	public class AppointmentItem : ItemEvents_10_Event
	{
		readonly NameSpace session;
		TimeZone startTimeZone, endTimeZone;

		internal AppointmentItem(NameSpace session)
		{
			this.session = session;
			Subject = Location = Body = Categories = string.Empty;
			UserProperties = new UserProperties();
			Start = End = DateTime.Today;
		}

		public OlObjectClass Class { get { return OlObjectClass.olAppointment; } }
		/// <summary>Empty until the item is first saved.</summary>
		public string EntryID { get; private set; }
		public string Subject { get; set; }
		public string Location { get; set; }
		public string Body { get; set; }
		public string Categories { get; set; }
		public DateTime Start { get; set; }
		public DateTime End { get; set; }
		public bool ReminderSet { get; set; }
		public int ReminderMinutesBeforeStart { get; set; }
		public DateTime LastModificationTime { get; private set; }
		public UserProperties UserProperties { get; private set; }

		public TimeZone StartTimeZone
		{
			get { return startTimeZone ?? TimeZone.Local; }
			set { startTimeZone = value; }
		}

		public TimeZone EndTimeZone
		{
			get { return endTimeZone ?? TimeZone.Local; }
			set { endTimeZone = value; }
		}

		public DateTime StartInStartTimeZone
		{
			get { return StartTimeZone.FromLocal(Start); }
			set { Start = StartTimeZone.ToLocal(value); }
		}

		public DateTime EndInEndTimeZone
		{
			get { return EndTimeZone.FromLocal(End); }
			set { End = EndTimeZone.ToLocal(value); }
		}

		public event ItemEvents_10_CloseEventHandler Close;
		public event ItemEvents_10_BeforeDeleteEventHandler BeforeDelete;
		public event ItemEvents_10_WriteEventHandler Write;

		Folder Parent
		{
			get { return session.Calendar.Items.Contains(this) ? session.Calendar : session.DeletedItems.Items.Contains(this) ? session.DeletedItems : null; }
		}

		public void Save()
		{
			bool cancel = false;
			if (Write != null)
				Write(ref cancel);
			if (cancel)
				return;
			LastModificationTime = DateTime.Now;
			Folder parent = Parent;
			if (parent != null)
			{
				parent.Items.Change(this);
				return;
			}
			EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
			session.Calendar.Items.Add(this);
		}

		/// <summary>Moves the item to Deleted Items, or out of Outlook from there, unless a listener cancels.</summary>
		public void Delete()
		{
			bool cancel = false;
			if (BeforeDelete != null)
				BeforeDelete(this, ref cancel);
			Folder parent = Parent;
			if (cancel || parent == null)
				return;
			if (parent == session.DeletedItems)
				parent.Items.Remove(this);
			else
				parent.Move(this, session.DeletedItems);
		}

		/// <summary>The item's Close event of a closing inspector; false if a listener keeps it open.</summary>
		internal bool RaiseClose()
		{
			bool cancel = false;
			if (Close != null)
				Close(ref cancel);
			return !cancel;
		}
	}

	public class MailItem
	{
		public string Subject { get; set; }
	}

	public class MeetingItem
	{
	}

	public class ItemProperties
	{
	}

	/// <summary>The custom properties of an item, 1-based as in Outlook.</summary>
	public class UserProperties
	{
		readonly List<UserProperty> properties = new List<UserProperty>();

		public int Count { get { return properties.Count; } }
		public UserProperty this[object Index] { get { return properties[(int)Index - 1]; } }

		/// <summary>The property of that name, or null.</summary>
		public UserProperty Find(string Name, object Custom)
		{
			return properties.Find(p => p.Name == Name);
		}

		public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields)
		{
			UserProperty property = new UserProperty(this, Name);
			properties.Add(property);
			return property;
		}

		public void Remove(int Index)
		{
			properties.RemoveAt(Index - 1);
		}

		internal void Remove(UserProperty property)
		{
			properties.Remove(property);
		}
	}

	public class UserProperty
	{
		readonly UserProperties owner;

		internal UserProperty(UserProperties owner, string name)
		{
			this.owner = owner;
			Name = name;
		}

		public string Name { get; private set; }
		public object Value { get; set; }

		/// <summary>Removes the property from its item; a property already removed stays removed.</summary>
		public void Delete()
		{
			owner.Remove(this);
		}
	}

	public class TimeZone
	{
		internal static readonly TimeZone Local = new TimeZone(TimeZoneInfo.Local.Id, TimeZoneInfo.Local);
		readonly TimeZoneInfo info;

		internal TimeZone(string id, TimeZoneInfo info)
		{
			ID = id;
			this.info = info;
		}

		public string ID { get; private set; }

		internal DateTime ToLocal(DateTime time)
		{
			return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), info, TimeZoneInfo.Local);
		}

		internal DateTime FromLocal(DateTime time)
		{
			return TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), TimeZoneInfo.Local, info);
		}
	}

	/// <summary>
	/// Outlook's time zones, 1-based, under their Windows ids; where the system knows only IANA ids,
	/// a zone is found under its IANA id.
	/// </summary>
	public class TimeZones
	{
		static readonly string[] ids = {
			"Eastern Standard Time", "America/New_York", "Central Standard Time", "America/Chicago",
			"Mountain Standard Time", "America/Denver", "US Mountain Standard Time", "America/Phoenix",
			"Pacific Standard Time", "America/Los_Angeles", "Alaskan Standard Time", "America/Anchorage",
			"Hawaiian Standard Time", "Pacific/Honolulu", "GMT Standard Time", "Europe/London",
			"W. Europe Standard Time", "Europe/Berlin", "Romance Standard Time", "Europe/Paris",
			"Tokyo Standard Time", "Asia/Tokyo", "UTC", "Etc/UTC"
		};
		readonly List<TimeZone> zones = new List<TimeZone>();

		internal TimeZones()
		{
			for (int i = 0; i < ids.Length; i += 2)
			{
				TimeZoneInfo info = Find(ids[i]) ?? Find(ids[i + 1]);
				if (info != null)
					zones.Add(new TimeZone(ids[i], info));
			}
		}

		static TimeZoneInfo Find(string id)
		{
			try
			{
				return TimeZoneInfo.FindSystemTimeZoneById(id);
			}
			catch (TimeZoneNotFoundException)
			{
				return null;
			}
		}

		public int Count { get { return zones.Count; } }
		public TimeZone this[object Index] { get { return zones[(int)Index - 1]; } }
	}

	/// <summary>The text box of a form region (ProgID "Outlook.OlkTextBox"); it is not drawn anywhere.</summary>
	public class OlkTextBox : Microsoft.Vbe.Interop.Forms.Control
	{
		int left, top;

		public string Text { get; set; }
		public bool AutoSize { get; set; }

		public void Move(object Left, object Top)
		{
			left = Convert.ToInt32(Left);
			top = Convert.ToInt32(Top);
		}
	}
}
