/*
 * Supplies the forms' bitmaps, icon and tooltip texts from code instead of embedded resources.
 * Each bitmap property builds a new blank square bitmap on every read, so two reads never return
 * the same object. Only the icon is stored in a static field after its first read. The tooltip
 * properties return fixed strings.
 */
using System;
using System.Drawing;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The images, icon and texts of the forms. The artwork is not part of the sources: every
	/// image is a blank (transparent) bitmap of its size, the icon a blank icon.
	/// </summary>
	internal static class Resources {
		/// <summary>
		/// Holds the icon once it is built; it is null until velmerex is first read.
		/// </summary>
		private static Icon icon;

		/// <summary>
		/// Makes a fresh size-by-size bitmap, so Blank(16) gives a 16x16 image. Nothing here keeps
		/// a reference to it, so the caller that receives it owns it.
		/// </summary>
		private static Bitmap Blank(int size) {
			return new Bitmap(size, size);
		}

		internal static Icon velmerex {
			get {
				// The first read builds a 32x32 bitmap, takes an icon handle from it and wraps
				// that handle. Later reads skip this step and return the stored icon.
				if (icon == null) {
					icon = Icon.FromHandle(Blank(32).GetHicon());
				}
				return icon;
			}
		}

		/// <summary>
		/// Each getter calls Blank anew, so a control that stores the result holds its own
		/// instance. These properties differ only in size: 16, 32 or 64 pixels per side.
		/// </summary>
		internal static Bitmap account16 { get { return Blank(16); } }
		internal static Bitmap add { get { return Blank(16); } }
		internal static Bitmap air16 { get { return Blank(16); } }
		internal static Bitmap arrowLeft1 { get { return Blank(16); } }
		internal static Bitmap arrowRight1 { get { return Blank(16); } }
		internal static Bitmap bullet_toggle_minus { get { return Blank(16); } }
		internal static Bitmap bullet_toggle_plus { get { return Blank(16); } }
		internal static Bitmap cal16 { get { return Blank(16); } }
		internal static Bitmap cancel16 { get { return Blank(16); } }
		internal static Bitmap car16 { get { return Blank(16); } }
		internal static Bitmap Car_32X32 { get { return Blank(32); } }
		internal static Bitmap change16 { get { return Blank(16); } }
		internal static Bitmap check { get { return Blank(16); } }
		internal static Bitmap clock { get { return Blank(16); } }
		internal static Bitmap conf16 { get { return Blank(16); } }
		internal static Bitmap cross { get { return Blank(16); } }
		internal static Bitmap dollar16 { get { return Blank(16); } }
		internal static Bitmap findSmall { get { return Blank(16); } }
		internal static Bitmap flagCheckered { get { return Blank(16); } }
		internal static Bitmap flagGreen { get { return Blank(16); } }
		internal static Bitmap Flight_32X32 { get { return Blank(32); } }
		internal static Bitmap globe16 { get { return Blank(16); } }
		internal static Bitmap hotel16 { get { return Blank(16); } }
		internal static Bitmap hotel_32X32 { get { return Blank(32); } }
		internal static Bitmap IncludeCalendar { get { return Blank(16); } }
		internal static Bitmap menu_expand { get { return Blank(16); } }
		internal static Bitmap pref16 { get { return Blank(16); } }
		internal static Bitmap review16 { get { return Blank(16); } }
		internal static Bitmap startOver16 { get { return Blank(16); } }
		internal static Bitmap velmerexLogo64 { get { return Blank(64); } }

		/// <summary>
		/// Tooltip texts are literals, returned unchanged on every read.
		/// </summary>
		internal static string ToolTipBookMode {
			get { return "Menu: choose each flight, hotel and car yourself. Preferred: book the options that best match your preferences."; }
		}
		internal static string ToolTipBookFromAirport {
			get { return "The airport you leave from."; }
		}
		internal static string ToolTipBookToAirport {
			get { return "The airport you fly to."; }
		}
		internal static string ToolTipBookSchedule {
			get { return "When you leave and when you come back."; }
		}
		internal static string ToolTipBookPreferences {
			get { return "What to book for this trip (flight, hotel, car) and your preferences for it."; }
		}
		internal static string ToolTipBookDestination {
			get { return "Type a city, an address or an airport code, then press Enter."; }
		}
	}
}
