using System;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>A closed range of values, e.g. of dates or prices.</summary>
	public class Range<T> {
		public T Min { get; set; }
		public T Max { get; set; }

		public Range(T min, T max) {
			Min = min;
			Max = max;
		}
	}
}
