using System;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// What a window that books and changes one travel offers: the booking wizard and the
	/// Outlook inspector.
	/// </summary>
	public interface ITravelManager {
		long TravelId { get; set; }
		EldeniaTravelSegType TravelSegType { get; set; }

		void BookNewTravel();
		void AddToTravel(long segId, bool air, bool hotel, bool auto);
		void DelFromTravel(long segId, bool air, bool hotel, bool auto);
		void MoveTravel();
		void ConfirmTravel();
		bool DeleteTravel();
		void PrintTravel();
		void RefreshTravel();
		void CbkTravelEventRspHandler(TravelEventRspCtx rsp);
	}
}
