using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>Finds the culture that formats amounts of a currency ("C" format).</summary>
	public static class EldeniaCultureInfo {
		private static readonly Dictionary<string, CultureInfo> cache = new Dictionary<string, CultureInfo>();

		/// <summary>
		/// The current culture when it uses the currency, else the first specific culture that
		/// does; the current culture for an unknown or empty code.
		/// </summary>
		public static CultureInfo GetCurrencyCultureInfo(string currencyCode) {
			CultureInfo ci = CultureInfo.CurrentCulture;
			if (String.IsNullOrEmpty(currencyCode)) {
				return ci;
			}
			lock (cache) {
				if (cache.TryGetValue(currencyCode, out ci)) {
					return ci;
				}
				ci = CultureInfo.CurrentCulture;
				if (!UsesCurrency(ci, currencyCode)) {
					foreach (CultureInfo c in CultureInfo.GetCultures(CultureTypes.SpecificCultures)) {
						if (UsesCurrency(c, currencyCode)) {
							ci = c;
							break;
						}
					}
				}
				cache[currencyCode] = ci;
			}
			return ci;
		}

		private static bool UsesCurrency(CultureInfo c, string currencyCode) {
			try {
				return String.Equals(new RegionInfo(c.Name).ISOCurrencySymbol, currencyCode, StringComparison.OrdinalIgnoreCase);
			} catch (ArgumentException) {
				return false;
			}
		}
	}
}
