using System;
using System.Text;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>Quoted-printable encoding (RFC 2045) of UTF-8 text, as used in iCalendar bodies.</summary>
	public static class QpEncoder {
		private const int MAX_LINE = 75;

		/// <summary>
		/// Line breaks are encoded too (=0D=0A), so the result stays one logical line; longer
		/// output is folded with soft line breaks.
		/// </summary>
		public static string Encode(string text) {
			StringBuilder sb = new StringBuilder();
			int lineLen = 0;
			foreach (byte b in Encoding.UTF8.GetBytes(text)) {
				string enc = (b >= 33 && b <= 126 && b != '=') || b == ' ' ? ((char)b).ToString() : "=" + b.ToString("X2");
				if (lineLen + enc.Length > MAX_LINE) {
					sb.Append("=\r\n");
					lineLen = 0;
				}
				sb.Append(enc);
				lineLen += enc.Length;
			}
			return sb.ToString();
		}
	}
}
