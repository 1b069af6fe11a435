using System;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>Kept in the DbInfo row: when travel and preferences were last synchronized (UTC).</summary>
	[Serializable]
	public class DbData {
		public DateTime utcSyncTrav;
		public DateTime utcSyncPref;
	}
}
