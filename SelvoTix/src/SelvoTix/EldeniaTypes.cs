using System;

namespace SelvoTix {
	////////////////////////////////////////////////////////////////////////////////

	public delegate void TravelEventRspHandler(TravelEventRspCtx rsp);
	public delegate void DBSyncHandler(object sender);
	public delegate void EldeniaAction();
	public delegate TRet EldeniaActionRet<TRet>();
	public delegate TRet EldeniaActionRet<TRet, T1>(T1 arg1);
	public delegate TRet EldeniaActionRet<TRet, T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);

	////////////////////////////////////////////////////////////////////////////////

	/// <summary>The program that runs the engine: the Outlook add-in or the tray application.</summary>
	public enum EldeniaModule {
		Outlook,
		TravelCenter
	}

	/// <summary>
	/// A request to the travel services. Stored as int in TravelRow.ReqPending, where 0 means
	/// that nothing is pending and 1 a booking that waits for its create request.
	/// </summary>
	public enum EldeniaReqCmd {
		INVALID = 0,
		CREATE_EVENT,
		CREATE_QUERY,
		PRICE_EVENT,
		PRICE_QUERY,
		CONFIRM_EVENT,
		CONFIRM_QUERY,
		MODIFY_EVENT,
		MODIFY_QUERY,
		DELETE_EVENT,
		DELETE_QUERY,
		SYNC_EVENT,
		SYNC_QUERY,
		QUERY_EVENT,
		PAGE_QUERY,
		SYNC_SUBSCRIBER,
		GetAirShopRsp,
		GetAutoShopRsp,
		GetHotelShopRsp,
		SelOpt,
		RelOpt
	}

	/// <summary>
	/// The kind of a travel item or calendar entry. The names are stored as text and read back
	/// with Enum.Parse, so every spelling in use is kept; names of the same thing share a value.
	/// </summary>
	public enum EldeniaTravelSegType {
		NONE = 0,
		None = NONE,
		ELDENIA_ST_UNKNOWN = NONE,
		Travel = 1,
		Primary = Travel,
		Air = 2,
		ELDENIA_ST_AIR_TRAVEL = Air,
		Hotel = 3,
		ELDENIA_ST_HOTEL = Hotel,
		Auto = 4,
		ELDENIA_ST_CAR_RENTAL = Auto,
		AIR_DEP = 5,
		AirDep = AIR_DEP,
		AIR_IN = AIR_DEP,
		AIR_ARV = 6,
		AirArr = AIR_ARV,
		AIR_OUT = AIR_ARV,
		HOTEL_IN = 7,
		HotelIn = HOTEL_IN,
		HOTEL_OUT = 8,
		HotelOut = HOTEL_OUT,
		CAR_IN = 9,
		CarIn = CAR_IN,
		CAR_OUT = 10,
		CarOut = CAR_OUT
	}

	/// <summary>The page of the booking wizard; its name is sent to the service as feedback.</summary>
	public enum EldeniaBookingStage {
		NONE,
		LOCATION_SEARCH,
		AIR_IN_SEARCH,
		AIR_OUT_SEARCH,
		AIR_RESULTS,
		AIR_IN_RESULTS,
		AIR_OUT_RESULTS,
		AIR_IN_PRICE,
		AIR_OUT_PRICE,
		AIR_SUMMARY,
		AIR_CONFIRMING,
		AIR_CONFIRMED,
		HOTEL_SEARCH,
		HOTEL_RESULTS,
		HOTEL_PRICE,
		HOTEL_ROOM_RESULTS,
		HOTEL_ROOM_PRICE,
		HOTEL_SUMMARY,
		HOTEL_CONFIRMING,
		HOTEL_CONFIRMED,
		CAR_SEARCH,
		CAR_RESULTS,
		CAR_PRICE,
		CAR_SUMMARY,
		CAR_CONFIRMING,
		CAR_CONFIRMED,
		ALL_SEARCH,
		ALL_RESULTS,
		ALL_PRICE,
		ALL_SUMMARY,
		ALL_CONFIRMING,
		ALL_CONFIRMED,
		PURCHASE_SUMMARY,
		PSNGR_INFO,
		ERROR
	}

	public enum EldeniaItineraryGroup {
		NODEP
	}

	public enum TripChangeType {
		None,
		NewTravel,
		MoveTravel,
		ApptImport
	}

	/// <summary>Starts at 1, so that the first trip type set on a leg is always applied.</summary>
	public enum TripType {
		RoundTrip = 1,
		OneWay,
		MultiCityPrimary,
		MultiCityPrimaryEnd,
		MultiCitySecondary,
		MultiCitySecondaryEnd
	}

	public enum CtrlTravPrefCollapsedState {
		Expanded,
		Collapsed
	}

	/// <summary>Whether the user set a deduce-from-flight check box, and to which state.</summary>
	public enum FchControlTouchedState {
		Untouched = 0,
		TouchedDeduced,
		TouchedNotDeduced
	}

	/// <summary>Starts at 1, so that setting Horizontal on a new control lays it out.</summary>
	public enum VisualOrientationType {
		Horizontal = 1,
		Vertical
	}

	public enum AirlineScore {
		MAJOR_US,
		MAJOR_INTL
	}
}
