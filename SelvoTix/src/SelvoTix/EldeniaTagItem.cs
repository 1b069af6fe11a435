using System;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>A list or grid item that shows a text and carries up to two values.</summary>
	public class EldeniaTagItem {
		public string Text { get; set; }
		public object Tag1 { get; set; }
		public object Tag2 { get; set; }

		public EldeniaTagItem(string text, object tag1) : this(text, tag1, null) {
		}

		public EldeniaTagItem(string text, object tag1, object tag2) {
			Text = text;
			Tag1 = tag1;
			Tag2 = tag2;
		}

		public override string ToString() {
			return Text;
		}
	}
}
