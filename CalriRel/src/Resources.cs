using System.Drawing;
using System.IO;

namespace CalriRel
{
	/// <summary>
	/// The ribbon XML (the embedded file meetingRibbonUI.xml) and the images of the add-in. The
	/// artwork is not part of the sources: every image is a blank (transparent) bitmap of its size.
	/// </summary>
	internal static class Resources
	{
		private static Bitmap Blank(int size)
		{
			return new Bitmap(size, size);
		}

		internal static string meetingRibbonUI
		{
			get
			{
				using (Stream s = typeof(Resources).Assembly.GetManifestResourceStream("CalriRel.meetingRibbonUI.xml"))
				using (StreamReader reader = new StreamReader(s))
				{
					return reader.ReadToEnd();
				}
			}
		}

		internal static Bitmap velmerex48 { get { return Blank(48); } }
		internal static Bitmap change48 { get { return Blank(48); } }
		internal static Bitmap x48 { get { return Blank(48); } }
		internal static Bitmap reports16 { get { return Blank(16); } }
		internal static Bitmap review16 { get { return Blank(16); } }
		internal static Bitmap folder16 { get { return Blank(16); } }
		internal static Bitmap air16 { get { return Blank(16); } }
		internal static Bitmap hotel16 { get { return Blank(16); } }
		internal static Bitmap car16 { get { return Blank(16); } }
		internal static Bitmap ribbonCalendarSmall { get { return Blank(16); } }
		internal static Bitmap check { get { return Blank(16); } }
	}
}
