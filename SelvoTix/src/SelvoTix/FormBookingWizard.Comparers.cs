using System.Collections;
using System.Net.Mail;
using System.Windows.Forms;
using System;
using ComponentFactory.Krypton.Toolkit;
using System.Data.SqlClient;
using SortOrder = System.Windows.Forms.SortOrder;

namespace SelvoTix
{
	public partial class FormBookingWizard : Form, ITravelManager
	{
		//------------------------------------------
		// R s i D g v P r o x i m i t y C o m p a r e r
		//------------------------------------------
		private class EldeniaDgvProximityComparer : IComparer
		{
			//--------------------------------------
			// m_SortOrder
			//--------------------------------------
			private SortOrder sortOrder;

			//--------------------------------------
			// EldeniaDgvProximityComparer
			//--------------------------------------
			public EldeniaDgvProximityComparer(SortOrder sortOrder)
			{
				this.sortOrder = sortOrder;
			}
			//--------------------------------------
			// Compare	(standard compareTo)
			//--------------------------------------
			public int Compare(object x, object y)
			{
				DataGridViewRow row1 = (DataGridViewRow)x;
				DataGridViewRow row2 = (DataGridViewRow)y;

				// convert distance strings to doubles for comparison
				string dist1 = (string)row1.Cells["Distance"].Value;
				// The Distance cell must hold a string or null; these casts sit outside the try,
				// so any other type throws to the caller.
				string dist2 = (string)row2.Cells["Distance"].Value;

				try
				{
					// Keeps the text up to and including the first space, which double.Parse
					// accepts as trailing white space, so "12.5 km" gives 12.5. With no space the
					// substring is empty and Parse throws, and a null value throws too. Parsing
					// follows the current culture.
					double double1 = double.Parse( dist1.Substring(0, dist1.IndexOf(' ') + 1) );
					double double2 = double.Parse( dist2.Substring(0, dist2.IndexOf(' ') + 1) );

					// straight comparison is all we will need
					int tempVal = (double1 > double2 ? 1 : (double1 < double2 ? -1 : 0));

					// Any order other than Ascending, including None, sorts descending.
					return (sortOrder == SortOrder.Ascending ? tempVal : -tempVal);
				}
				catch (Exception e)
				{
					Logger.Default.Error("Exception in Compare: " + e.Message);
				}
				
				// Reached only after a parse failure, so such a row compares equal to every other
				// row.
				return 0;
			}
		}	// end EldeniaDgvProximityComparer

		//------------------------------------------
		// R s i D g v G r o u p S c o r e C o m p a r e r
		//------------------------------------------
		private class EldeniaDgvGroupScoreComparer : IComparer
		{
			//--------------------------------------
			// m_SortOrderModifier
			//--------------------------------------
			private static int sortOrderModifier = 1;
			//--------------------------------------
			// m_GroupOrderValues
			//--------------------------------------
			private static string[,] groupValues = {
				{ "Requested", "4" },       // We want requested on top
				{ "White", "3" },
				{ "System Recommended", "2" },
				{ "Gray", "1" },
				{ "Black", "0" }       // And Blacks on the bottom
			};

			//--------------------------------------
			// EldeniaDgvGroupScoreComparer
			//--------------------------------------
			public EldeniaDgvGroupScoreComparer(SortOrder sortOrder)
			{
				// The modifier is static and shared by every instance, so the last one built sets
				// the order for all. None keeps whatever order was set before.
				if (sortOrder == SortOrder.Descending)
					sortOrderModifier = -1;
				else if (sortOrder == SortOrder.Ascending)
					sortOrderModifier = 1;
			}	// end EldeniaDgvGroupScoreComparer

			//--------------------------------------
			// GroupValue
			//--------------------------------------
			private string GroupValue(string group)
			{
				// Length counts all 10 elements, so halving it gives the 5 rows.
				for (int i = 0; i < groupValues.Length / 2; ++i)
					if (groupValues[i, 0].Equals(group))
						return groupValues[i, 1];

				// An unknown or null group gets 5 and so ranks above Requested. Ranks are compared
				// as text, which orders them correctly only while each one is a single digit.
				return "5";
			}	// end GroupValue

			//--------------------------------------
			// Compare	(standard compareTo)
			//--------------------------------------
			public int Compare(object x, object y)
			{
				DataGridViewRow row1 = (DataGridViewRow)x;
				DataGridViewRow row2 = (DataGridViewRow)y;

				//--------------------------------------------------
				// Compare groups
				//--------------------------------------------------
				int groupComp = string.Compare(GroupValue((string)row1.Cells["Group"].Value),
											   GroupValue((string)row2.Cells["Group"].Value));

				//--------------------------------------------------
				// If the two groups are the same, compare scores
				//--------------------------------------------------
				if (groupComp == 0)
				{
					// Score must hold a boxed float, as the rating cell declares; any other type
					// or null throws here.
					groupComp = ((float)row1.Cells["Score"].Value).CompareTo((float)row2.Cells["Score"].Value);
				}
			
				// The modifier flips the score order as well as the group order.
				return groupComp * sortOrderModifier;
			}	// end Compare
		}	// end EldeniaDgvGroupScoreComparer

		//------------------------------------------
		// EldeniaItineraryComparer
		//------------------------------------------
		private static class EldeniaItineraryComparer
		{
			//--------------------------------------
			// ItineraryCompare
			//--------------------------------------
			public static int ItineraryCompare(string itinGrp, EldeniaItineraryGroup group)
			{
				// A flight's itinerary group is kept as the group's name; 0 when it is that group.
				return string.CompareOrdinal(itinGrp, group.ToString());
			}	// end ItineraryCompare
		}	// end EldeniaItineraryComparer
	}	// end FormBookingWizard
}	// end SelvoTix
