/*
 * Checks that DataRowDateTimeComparer orders DataRows ascending by a named date column, and that
 * it treats a value that is not a date as equal.
 */
using System;
using System.Collections;
using System.Data;
using VelmeMex;
using Xunit;

namespace Velmerex.Tests {
	public class DataRowDateTimeComparerTests {
		[Fact]
		public void SortsRowsByTheDateColumn() {
			// The same lines as the README's example.
			DataTable trips = new DataTable("Trips");
			trips.Columns.Add("Name", typeof(string));
			trips.Columns.Add("Start", typeof(DateTime));
			trips.Rows.Add("Denver", new DateTime(2027, 3, 9));
			trips.Rows.Add("Boston", new DateTime(2027, 1, 20));
			trips.Rows.Add("Austin", new DateTime(2027, 2, 14));

			// ArrayList, because the comparer is passed to ArrayList.Sort as a non-generic
			// IComparer.
			ArrayList rows = new ArrayList(trips.Rows);
			rows.Sort(new DataRowDateTimeComparer("Start"));

			Assert.Equal(new[] { "Boston", "Austin", "Denver" },
				Array.ConvertAll(rows.ToArray(), r => (string)((DataRow)r)["Name"]));
		}

		[Fact]
		public void ComparesAsEqualWhenTheColumnHoldsNoDate() {
			DataTable trips = new DataTable("Trips");
			// Typed object so that one row can hold a DateTime and the other a string.
			trips.Columns.Add("Start", typeof(object));
			DataRow dated = trips.Rows.Add(new DateTime(2027, 1, 20));
			DataRow undated = trips.Rows.Add("next week");

			Assert.Equal(0, new DataRowDateTimeComparer("Start").Compare(dated, undated));
		}
	}
}
