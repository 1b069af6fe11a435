using System.Drawing;
using System.Windows.Forms;

namespace CalriRel
{
	/// <summary>
	/// Turns the add-in's bitmaps into the OLE pictures that the ribbon's loadImage callback returns.
	/// The conversion is AxHost's; the class derives from AxHost only to reach it.
	/// </summary>
	internal class PictureDispConverter : AxHost
	{
		private PictureDispConverter()
			: base(string.Empty)
		{
		}

		public static stdole.IPictureDisp ToIPictureDisp(Image image)
		{
			return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
		}
	}
}
