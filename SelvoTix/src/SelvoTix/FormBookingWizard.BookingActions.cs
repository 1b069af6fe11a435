/*
 * Drives the booking wizard's step sequence and its requests to the travel backend. GetNextStage
 * and GetPrevStage form a state machine over a pair of segment id and stage. The current pair
 * lives in curBookingStage, written through SetBookingStage and read by GetBookingStage,
 * ShowChangeDialog and CheckDone. BookNewTravel, AddToTravel, ChangeTravel and the preference
 * dialogs all lead into AddInternal, which fills in derived preferences, sets the first stage of a
 * step and sends a backend request; PriceTravel, PriceHotelRoom and ConfirmTravel do the same for
 * later steps. Each request first calls CancelPendingRequests, stores its context in travReqCtx
 * and usually hands the immediate response to CbkTravelEventRspHandler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TravelService;
using ComponentFactory.Krypton.Toolkit;
using RsiBookingStage = SelvoTix.EldeniaBookingStage;

namespace SelvoTix {
	public partial class FormBookingWizard : Form, ITravelManager {
		/// <summary>
		/// Computes the stage after curBookingStage and the segment it applies to. Within a segment
		/// the order is air, then hotel, then car. Reaching the end of a segment recurses into the
		/// next segment with NONE, so the returned segment id can differ from curSegId. A negative
		/// next-segment id means there are no more segments, and the flow then ends in purchase
		/// summary or direct confirmation.
		/// </summary>
		KeyValuePair<long, RsiBookingStage> GetNextStage(long curSegId, RsiBookingStage curBookingStage)
		{
			long nxtSegId;
			RsiBookingStage nxtBookingStage = RsiBookingStage.ERROR;
			nxtSegId = curSegId;

			TravelEventPreference pref = GetTravelPreference(curSegId);

			// Counts reservations with all air rows as a single booking. For example, two air legs
			// plus one hotel gives 1 + 1 = 2, so a purchase summary page is shown; two air legs
			// alone give 1, so the wizard goes straight to ALL_CONFIRMING.
			EldeniaActionRet<bool> CheckIxbezoMultiResult = new EldeniaActionRet<bool>(delegate() 
			{
				int resvCount = (GetSelAirRows().Length > 0 ? 1 : 0) + GetSelHotelRows().Length + GetSelCarRows().Length;
				//check to see if we must show the second page.
				return resvCount > 1;
			});

			switch(curBookingStage)
			{
				case RsiBookingStage.LOCATION_SEARCH:
				case RsiBookingStage.NONE:
					// Air is searched only while this segment has no selected departure row, so an
					// already chosen outbound leg moves the flow straight on to hotel or car.
					if(pref.Air && GetSelAirRow(curSegId, true) == null)
						nxtBookingStage = RsiBookingStage.AIR_IN_SEARCH;
					else if(pref.Hotel)
						nxtBookingStage = RsiBookingStage.HOTEL_SEARCH;
					else if(pref.Auto)
						nxtBookingStage = RsiBookingStage.CAR_SEARCH;
					else
					{
						long nextSegId = GetNextSegId(curSegId);
						if(nextSegId < 0)
						{
							nxtBookingStage = CheckIxbezoMultiResult() ? RsiBookingStage.PURCHASE_SUMMARY : RsiBookingStage.ALL_CONFIRMING;
						}
						else
							return GetNextStage(nextSegId, RsiBookingStage.NONE);
					}
					break;
				case RsiBookingStage.AIR_IN_SEARCH:
					// With airItView set, the search shows combined results (AIR_RESULTS) instead
					// of a separate outbound results page.
					nxtBookingStage = airItView ? RsiBookingStage.AIR_RESULTS : RsiBookingStage.AIR_IN_RESULTS;
					break;
				case RsiBookingStage.AIR_RESULTS:
					nxtBookingStage = RsiBookingStage.AIR_IN_PRICE;
					break;
				case RsiBookingStage.AIR_IN_RESULTS:
					// On a one-way trip, if the next segment also wants air, the flow goes to that
					// segment before pricing, so all legs are picked first. Otherwise it prices
					// now. A round trip goes on to the return-flight search.
					if(pref.Air_OneWay)
					{
						long nextSegId = GetNextSegId(curSegId);
						if(nextSegId > 0)
						{
							TravelEventPreference nextPref = GetTravelPreference(nextSegId);
							if(nextPref != null && nextPref.Air)
								return GetNextStage(nextSegId, RsiBookingStage.NONE);
						}
						nxtBookingStage = RsiBookingStage.AIR_IN_PRICE;
					}
					else
						nxtBookingStage = RsiBookingStage.AIR_OUT_SEARCH;
					break;
				case RsiBookingStage.AIR_OUT_SEARCH:
					nxtBookingStage = RsiBookingStage.AIR_OUT_RESULTS;
					break;
				case RsiBookingStage.AIR_OUT_RESULTS:
					nxtBookingStage = RsiBookingStage.AIR_IN_PRICE;
					break;
				case RsiBookingStage.AIR_IN_PRICE:
				case RsiBookingStage.AIR_OUT_PRICE:
					nxtBookingStage = RsiBookingStage.AIR_SUMMARY;
					break;
				case RsiBookingStage.AIR_SUMMARY:
					// After the air summary, the scan restarts at startSegId and looks for the
					// first segment that wants a hotel or car. The break statements leave the
					// do-while, not the switch, and nxtSegId then holds the segment that was
					// found.
					nxtSegId = startSegId;
					long tempSegId;
					do
					{
						pref = GetTravelPreference(nxtSegId);
						if(pref.Hotel)
						{
							nxtBookingStage = RsiBookingStage.HOTEL_SEARCH;
							break;
						}
						else if(pref.Auto)
						{
							nxtBookingStage = RsiBookingStage.CAR_SEARCH;
							break;
						}
						tempSegId = GetNextSegId(nxtSegId);
						nxtSegId = tempSegId;
					}
					while(tempSegId > 0);
					// The scan ran past the last segment, so nxtSegId holds the last non-positive
					// result of GetNextSegId. It is put back to curSegId so the end stage stays
					// tied to a real segment.
					if(nxtSegId <= 0)
					{
						nxtBookingStage = CheckIxbezoMultiResult() ? RsiBookingStage.PURCHASE_SUMMARY : RsiBookingStage.ALL_CONFIRMING;
						nxtSegId = curSegId;
					}
					break;
				case RsiBookingStage.HOTEL_SEARCH:
					nxtBookingStage = RsiBookingStage.HOTEL_RESULTS;
					break;
				case RsiBookingStage.HOTEL_RESULTS:
					nxtBookingStage = RsiBookingStage.HOTEL_PRICE;
					break;
				case RsiBookingStage.HOTEL_PRICE:
					nxtBookingStage = RsiBookingStage.HOTEL_ROOM_RESULTS;
					break;
				case RsiBookingStage.HOTEL_ROOM_RESULTS:
					nxtBookingStage = RsiBookingStage.HOTEL_ROOM_PRICE;
					break;
				case RsiBookingStage.HOTEL_ROOM_PRICE:
					nxtBookingStage = RsiBookingStage.HOTEL_SUMMARY;
					break;
				case RsiBookingStage.HOTEL_SUMMARY:
					if(pref.Auto)
						nxtBookingStage = RsiBookingStage.CAR_SEARCH;
					else
					{
						long nextSegId = GetNextSegId(curSegId);
						if(nextSegId < 0)
						{
							nxtBookingStage = CheckIxbezoMultiResult() ? RsiBookingStage.PURCHASE_SUMMARY : RsiBookingStage.ALL_CONFIRMING;
						}
						else
							return GetNextStage(nextSegId, RsiBookingStage.NONE);
					}
					break;
				case RsiBookingStage.CAR_SEARCH:
					nxtBookingStage = RsiBookingStage.CAR_RESULTS;
					break;
				case RsiBookingStage.CAR_RESULTS:
					nxtBookingStage = RsiBookingStage.CAR_PRICE;
					break;
				case RsiBookingStage.CAR_PRICE:
					nxtBookingStage = RsiBookingStage.CAR_SUMMARY;
					break;
				case RsiBookingStage.CAR_SUMMARY:
					// A car summary always closes its segment, because car is the last kind of
					// booking in the per-segment order.
					long nextSegId_ = GetNextSegId(curSegId);
					if(nextSegId_ < 0)
					{
						nxtBookingStage = CheckIxbezoMultiResult() ? RsiBookingStage.PURCHASE_SUMMARY : RsiBookingStage.ALL_CONFIRMING;
					}
					else
						return GetNextStage(nextSegId_, RsiBookingStage.NONE);
					break;
				case RsiBookingStage.ALL_SEARCH:
					nxtBookingStage = RsiBookingStage.ALL_RESULTS;
					break;
				case RsiBookingStage.ALL_RESULTS:
					nxtBookingStage = RsiBookingStage.ALL_PRICE;
					break;
				case RsiBookingStage.ALL_PRICE:
					nxtBookingStage = RsiBookingStage.PURCHASE_SUMMARY;
					break;
				case RsiBookingStage.PSNGR_INFO:
					nxtBookingStage = RsiBookingStage.PURCHASE_SUMMARY;
					break;
				case RsiBookingStage.PURCHASE_SUMMARY:
					nxtBookingStage = RsiBookingStage.AIR_CONFIRMING;
					break;
				// Any stage without a forward transition, such as the confirming stages, is
				// reported to the user and yields ERROR.
				default:
					nxtBookingStage = RsiBookingStage.ERROR;
					ShowErr("Invalid State: " + curBookingStage);
					break;
			}
			return new KeyValuePair<long, RsiBookingStage>(nxtSegId, nxtBookingStage);
		}

		/// <summary>
		/// Unpacks a stored stage pair into segment id and stage.
		/// </summary>
		KeyValuePair<long, RsiBookingStage> GetPrevStage(KeyValuePair<long, RsiBookingStage> curStage)
		{
			return GetPrevStage(curStage.Key, curStage.Value);
		}

		// function just like GetNextStage but in reverse.
		KeyValuePair<long, RsiBookingStage> GetPrevStage(long curSegId, RsiBookingStage curBookingStage)
		{
			// By default the returned segment is the current one. Branches that go back across
			// segments either set prevSegId from the last selected air row or recurse.
			long prevSegId = curSegId;
			TravelEventPreference pref = GetTravelPreference(curSegId);
			RsiBookingStage prevBookingStage;

			switch(curBookingStage)
			{
				// NONE means going back from the end of a segment. It lands on that segment's car
				// summary, else its hotel summary, else the previous segment. At the first segment
				// it falls back to the summary of the last selected air row, or to location search
				// when no air is selected.
				case RsiBookingStage.NONE:
					if(GetSelCarRow(curSegId) != null)
						prevBookingStage = RsiBookingStage.CAR_SUMMARY;
					else if(GetSelHotelRow(curSegId) != null)
						prevBookingStage = RsiBookingStage.HOTEL_SUMMARY;
					else
					{
						long prevSegId_ = GetPrevSegId(curSegId);
						if(prevSegId_ < 0)
						{
							TravelDB.AirResvRow[] selAirRows = GetSelAirRows();
							if(selAirRows.Length > 0)
							{
								prevBookingStage = RsiBookingStage.AIR_SUMMARY;
								prevSegId = selAirRows[(selAirRows.Length - 1)].TravelSegId;
							}
							else
								prevBookingStage = RsiBookingStage.LOCATION_SEARCH;
						}
						else
							return GetPrevStage(prevSegId_, RsiBookingStage.NONE);
					}
					break;
				case RsiBookingStage.LOCATION_SEARCH:
					// Location search is the first page, so going back stays on it.
					prevBookingStage = curBookingStage;
					break;
				case RsiBookingStage.AIR_IN_SEARCH:
				case RsiBookingStage.AIR_IN_RESULTS:
				case RsiBookingStage.AIR_RESULTS:
					// Going back from an air search or results page returns to the results page of
					// the last selected air row. A departure row leads to the outbound results and
					// a return row to the return results. With no air selected it goes to location
					// search.
					TravelDB.AirResvRow[] rows = GetSelAirRows();
					if(rows.Length == 0)
						prevBookingStage = RsiBookingStage.LOCATION_SEARCH;
					else
					{
						TravelDB.AirResvRow lastRow = rows[(rows.Length-1)];
						prevSegId = lastRow.TravelSegId;
						prevBookingStage = lastRow.IsDeparture ? RsiBookingStage.AIR_IN_RESULTS : RsiBookingStage.AIR_OUT_RESULTS;
					}
					break;
				case RsiBookingStage.AIR_OUT_SEARCH:
				case RsiBookingStage.AIR_OUT_RESULTS:
					prevBookingStage = RsiBookingStage.AIR_IN_RESULTS;
					break;
				case RsiBookingStage.AIR_IN_PRICE:
				case RsiBookingStage.AIR_OUT_PRICE:
					prevBookingStage = airItView ? RsiBookingStage.AIR_RESULTS : RsiBookingStage.AIR_IN_RESULTS;
					break;
				case RsiBookingStage.AIR_SUMMARY:
					// Expects at least one selected air row, since the last one is indexed without
					// a length check.
					TravelDB.AirResvRow[] rows_ = GetSelAirRows();
					TravelDB.AirResvRow lastRow_ = rows_[(rows_.Length-1)];
					prevSegId = lastRow_.TravelSegId;
					prevBookingStage = lastRow_.IsDeparture ? RsiBookingStage.AIR_IN_RESULTS : RsiBookingStage.AIR_OUT_RESULTS;
					break;
				case RsiBookingStage.HOTEL_SEARCH:
				case RsiBookingStage.HOTEL_RESULTS:
					// The hotel search comes first in a segment once air is done, so going back
					// leaves the segment. The recursion then resolves the previous segment's last
					// page.
					return GetPrevStage(GetPrevSegId(curSegId), RsiBookingStage.NONE);
				case RsiBookingStage.HOTEL_PRICE:
				case RsiBookingStage.HOTEL_ROOM_RESULTS:
					prevBookingStage = RsiBookingStage.HOTEL_RESULTS;
					break;
				case RsiBookingStage.HOTEL_ROOM_PRICE:
				case RsiBookingStage.HOTEL_SUMMARY:
					prevBookingStage = RsiBookingStage.HOTEL_ROOM_RESULTS;
					break;
				case RsiBookingStage.CAR_SEARCH:
				case RsiBookingStage.CAR_RESULTS:
					// A car page goes back to this segment's hotel summary when a hotel is
					// selected, and otherwise to the previous segment.
					if(GetSelHotelRow(curSegId) != null)
						prevBookingStage = RsiBookingStage.HOTEL_SUMMARY;
					else
						return GetPrevStage(GetPrevSegId(curSegId), RsiBookingStage.NONE);
					break;
				case RsiBookingStage.CAR_PRICE:
				case RsiBookingStage.CAR_SUMMARY:
					prevBookingStage = RsiBookingStage.CAR_RESULTS;
					break;
				case RsiBookingStage.ALL_SEARCH:
				case RsiBookingStage.ALL_RESULTS:
					prevBookingStage = RsiBookingStage.LOCATION_SEARCH;
					break;
				case RsiBookingStage.ALL_PRICE:
				case RsiBookingStage.ALL_SUMMARY:
					prevBookingStage = RsiBookingStage.ALL_RESULTS;
					break;
				case RsiBookingStage.PURCHASE_SUMMARY:
					if(GetSelCarRow(curSegId) != null)
						prevBookingStage = RsiBookingStage.CAR_SUMMARY;
					else if(GetSelHotelRow(curSegId) != null)
						prevBookingStage = RsiBookingStage.HOTEL_SUMMARY;
					else
						return GetPrevStage(GetPrevSegId(curSegId), RsiBookingStage.NONE);
					break;
				case RsiBookingStage.PSNGR_INFO:
					prevBookingStage = RsiBookingStage.PURCHASE_SUMMARY;
					break;
				case RsiBookingStage.ALL_CONFIRMING:
					// Uses the same count as GetNextStage. With a single reservation the purchase
					// summary was skipped going forward, so this step goes back as if leaving the
					// purchase summary.
					int resvCount = (GetSelAirRows().Length > 0 ? 1 : 0) + GetSelHotelRows().Length + GetSelCarRows().Length;
					if(resvCount > 1)
					{
						prevBookingStage = RsiBookingStage.PURCHASE_SUMMARY;
					}
					else
					{
						return GetPrevStage(prevSegId, RsiBookingStage.PURCHASE_SUMMARY);
					}
					break;
				default:
					prevBookingStage = RsiBookingStage.ERROR;
					break;
			}
			return new KeyValuePair<long, RsiBookingStage>(prevSegId, prevBookingStage);
		}

		/// <summary>
		/// Restarts the wizard from the preference dialog. The current stage is read before it is
		/// reset to location search, because the add-to-trip branch needs the stage the user was
		/// on.
		/// </summary>
		public void ShowBookingDialog()
		{			
			RsiBookingStage curBS = GetBookingStage();
			CancelPendingRequests();
			travRow.ClearOptions(0, true, true, true, true);
			travDispCtrl.TravelId = 0; //Clear the existing travel values
			SetBookingStage(startSegId, RsiBookingStage.LOCATION_SEARCH);
			ShowTravelStatus("Progress", "Initializing...", startSegId);

			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			// A change, or a trip not yet confirmed, reopens the full multi-segment preference
			// dialog. A confirmed trip only gets a single-type add dialog for startSegId.
			if(changeTravel || travRow.State != "STATE_CONFIRMED")
			{
				TravelDB.TravelSegRow[] segRows = travRow.GetTravelSegRows();
				List<TravelEventPreference> trpPrefLst = new List<TravelEventPreference>();
				foreach(TravelDB.TravelSegRow segRow in segRows)
				{
					trpPrefLst.Add(segRow.TravelEventPreference);
				}
				FormTravelBook3 dlg = new FormTravelBook3(trpPrefLst.ToArray(), TripChangeType.None);
				dlg.Location = this.Location;

				this.Hide();
				// Cancelling the dialog closes the whole wizard with a Cancel result.
				if(dlg.ShowDialog(this) != DialogResult.OK)
				{
					dlg.Dispose();
					DialogResult = DialogResult.Cancel;
					Close();
					return;
				}
				TravelEventPreference[] newTrpPrefs = dlg.TravelEventPreferences.ToArray();
				dlg.Dispose();
				// Maps the returned preferences onto the existing segment rows by position. Extra
				// preferences become new segments and leftover rows are deleted. For example, 3
				// rows and 2 preferences update rows 0 and 1 and delete row 2.
				int i = 0;
				for(; i < newTrpPrefs.Length; i++)
				{
					if(i < segRows.Length)
						segRows[i].TravelEventPreference = newTrpPrefs[i];
					else
						travRow.AddTravelSeg(newTrpPrefs[i], "RSISYNC");
				}
				for(; i < segRows.Length; i++)
				{
					segRows[i].Delete();
				}
				if(changeTravel)
					ChangeTravel();
				else
					BookNewTravel();
			}
			else
			{
				bool air, hotel, auto;
				GetBookingStageContext(startSegId, curBS, out air, out hotel, out auto);
				TravelEventPreference trpPref = GetTravelPreference(startSegId);
				FormTravelBook2 dlg = new FormTravelBook2(trpPref, air, hotel, auto);
				// The title names only the first matching kind, in the order flight, hotel, car.
				dlg.Text = "Add a " + (air ? "Flight" : hotel ? "Hotel" : "Car") + " to this trip";
				this.Hide();
				if(dlg.ShowDialog() != DialogResult.OK)
				{
					DialogResult = DialogResult.Cancel;
					Close();
					return;
				}
				travRow.SetTravelPreference(startSegId, dlg.TravelEventPreference);
				AddInternal(startSegId, air, hotel, auto);
			}
		}
		/// <summary>
		/// Edits the preferences of the booking kind shown on the current page. trpBits counts the
		/// kinds for the stage. It is 0 on pages such as location search or purchase summary, where
		/// nothing happens. It can exceed 1 only on the ALL_ stages, which reopen the full booking
		/// dialog.
		/// </summary>
		private void ShowChangeDialog()
		{
			Cursor.Current = Cursors.WaitCursor;
			long segId = curBookingStage.Key;
			RsiBookingStage curBS = curBookingStage.Value;
			bool air, hotel, auto;
			GetBookingStageContext(segId, curBS, out air, out hotel, out auto);
			int trpBits = (air ? 1 : 0) + (hotel ? 1 : 0) + (auto ? 1 : 0);
			if(trpBits == 0)
				return;
			else if(trpBits > 1)
			{
				ShowBookingDialog();
				return;
			}
			FormTravelBook2 dlg = new FormTravelBook2(GetTravelPreference(segId), air, hotel, auto);
			dlg.Text = "Change my " + (air ? "Flight" : hotel ? "Hotel" : "Car") + " Preferences";
			if(dlg.ShowDialog() != DialogResult.OK)
				return;
			TravelEventPreference trsPref = dlg.TravelEventPreference;
			if(hotel && !trsPref.Air)
			{
				if(auto)
				{
					trsPref.Auto_DateTimeIn = trsPref.Hotel_DateTimeIn.Date.Add(trsPref.Auto_DateTimeIn.TimeOfDay);
					trsPref.Auto_DateTimeOut = trsPref.Hotel_DateTimeOut.Date.Add(trsPref.Auto_DateTimeOut.TimeOfDay);
				}
			}
			ShowTravelStatus("Progress", "", segId);
			// Clears the old options for the edited kind before the new preferences are saved and
			// searched again.
			travRow.ClearOptions(segId, air, hotel, auto, true);
			SetTravelPreference(segId, trsPref);
			AddInternal(segId, air, hotel, auto);
		}

		/// <summary>
		/// Moves to the return-flight search through a one-shot 50 ms timer. The stage advance then
		/// runs from the message loop after the status and progress bar update.
		/// </summary>
		private void AirArvSearch()
		{
			tmrAirArvSrch = new Timer();
			tmrAirArvSrch.Tick += new EventHandler(CbkTmrAirArvSearch);
			tmrAirArvSrch.Interval = 50;
			SetBookingStage(RsiBookingStage.AIR_OUT_SEARCH);
			progBarStatus.StepSize = 5;
			progBarStatus.Value = 20;
			ShowTravelStatus("Progress", "Searching for return flights", -1);
			tmrAirArvSrch.Enabled = true;
		}

		public void CbkTmrAirArvSearch(Object sender, EventArgs e)
		{
			// Stops and releases the timer before advancing, so it fires only once. GoToNextStage
			// then moves AIR_OUT_SEARCH on to AIR_OUT_RESULTS.
			tmrAirArvSrch.Enabled = false;
			tmrAirArvSrch.Dispose();
			tmrAirArvSrch = null;

			ShowTravelStatus("Success", String.Empty, -1);
			GoToNextStage();
		}

		/// <summary>
		/// Cancels the outstanding backend request and the pending return-search timer. Both fields
		/// are nulled, so a second call does nothing and a cancelled timer can no longer advance
		/// the stage.
		/// </summary>
		void CancelPendingRequests()
		{
			if(travReqCtx != null)
			{
				TravelEngine.BE.CancelPendingRequests(travReqCtx);
				travReqCtx = null;
			}
			if(tmrAirArvSrch != null)
			{
				tmrAirArvSrch.Enabled = false;
				tmrAirArvSrch.Dispose();
				tmrAirArvSrch = null;
			}
		}

		public void Abort()
		{
			DialogResult = DialogResult.Abort;
			Close();
		}

		void SetBookingStage(long segId, RsiBookingStage bookingStage)
		{
			curBookingStage = new KeyValuePair<long, RsiBookingStage>(segId, bookingStage);
		}
		/// <summary>
		/// Changes only the stage and keeps the current segment id.
		/// </summary>
		void SetBookingStage(RsiBookingStage bookingStage)
		{
			curBookingStage = new KeyValuePair<long, RsiBookingStage>(curBookingStage.Key, bookingStage);
		}
		RsiBookingStage GetBookingStage()
		{
			return curBookingStage.Value;
		}

		TravelEventPreference GetTravelPreference(long segId)
		{
			return travRow.GetTravelPreference(segId);
		}
		void SetTravelPreference(long segId, TravelEventPreference pref)
		{
			travRow.SetTravelPreference(segId, pref);
		}
		TravelDB.AirResvRow GetSelAirRow(long segId, bool dep)
		{
			return travRow.GetSelAirRow(segId, dep);
		}

		TravelDB.HotelResvRow GetSelHotelRow(long segId)
		{
			return travRow.GetSelHotelRow(segId);
		}

		TravelDB.CarResvRow GetSelCarRow(long segId)
		{
			return travRow.GetSelCarRow(segId);
		}

		/// <summary>
		/// Falls back to the first confirmed air row with the same direction. Here the confirmed
		/// rows come from travRow.GetConfAirRows with no segment filter. The result is null when
		/// neither source has a match.
		/// </summary>
		TravelDB.AirResvRow GetSelOrConfAirRow(long segId, bool dep)
		{
			TravelDB.AirResvRow row = GetSelAirRow(segId, dep);
			if(row == null)
			{
				TravelDB.AirResvRow[] rows = travRow.GetConfAirRows();
				for(int i = 0; i < rows.Length; i++)
				{
					if(rows[i].IsDeparture == dep)
					{
						row = rows[i];
						break;
					}
				}
			}
			return row;
		}

		TravelDB.AirResvRow[] GetSelAirRows()
		{
			return travRow.GetSelAirRows();
		}

		TravelDB.HotelResvRow[] GetSelHotelRows()
		{
			return travRow.GetSelHotelRows();
		}

		TravelDB.CarResvRow[] GetSelCarRows()
		{
			return travRow.GetSelCarRows();
		}

		/// <summary>
		/// In add-to-trip mode the wizard works on one segment only, so there is never a next
		/// segment.
		/// </summary>
		long GetNextSegId(long csi)
		{
			if(addToTravel)
				return -1;
			return travRow.GetNextSegId(csi);
		}

		/// <summary>
		/// Returns -1 in add-to-trip mode or at startSegId, which makes startSegId the first
		/// segment the wizard will step back to.
		/// </summary>
		long GetPrevSegId(long csi)
		{
			long prevSegId = -1;
			if(addToTravel)
				return prevSegId;
			if(csi != startSegId)
			{
				prevSegId = travRow.GetPrevSegId(csi);
			}
			return prevSegId;
		}

		/// <summary>
		/// True when the next step would be direct confirmation, which means a single reservation
		/// with nothing left to book.
		/// </summary>
		bool CheckDone()
		{
			return GetNextStage(curBookingStage).Value == RsiBookingStage.ALL_CONFIRMING;
		}

		
		/// <summary>
		/// Derives which booking kinds a stage concerns. Stages not listed, such as
		/// HOTEL_ROOM_PRICE, ALL_SUMMARY or PURCHASE_SUMMARY, leave all three false. The ALL_
		/// stages take the kinds from the segment's preferences.
		/// </summary>
		void GetBookingStageContext(long segId, RsiBookingStage bookingStage, out bool air, out bool hotel, out bool car)
		{
			air = hotel = car = false;
			switch(bookingStage)
			{
				case RsiBookingStage.AIR_OUT_SEARCH:
				case RsiBookingStage.AIR_OUT_RESULTS:
				case RsiBookingStage.AIR_OUT_PRICE:
				case RsiBookingStage.AIR_IN_SEARCH:
				case RsiBookingStage.AIR_IN_RESULTS:
				case RsiBookingStage.AIR_IN_PRICE:
				case RsiBookingStage.AIR_RESULTS:
				case RsiBookingStage.AIR_SUMMARY:
					air = true;
					break;
				case RsiBookingStage.HOTEL_SEARCH:
				case RsiBookingStage.HOTEL_RESULTS:
				case RsiBookingStage.HOTEL_PRICE:
				case RsiBookingStage.HOTEL_ROOM_RESULTS:
				case RsiBookingStage.HOTEL_SUMMARY:
					hotel = true;
					break;
				case RsiBookingStage.CAR_SEARCH:
				case RsiBookingStage.CAR_RESULTS:
				case RsiBookingStage.CAR_PRICE:
				case RsiBookingStage.CAR_SUMMARY:
					car = true;
					break;
				case RsiBookingStage.ALL_SEARCH:
				case RsiBookingStage.ALL_RESULTS:
				case RsiBookingStage.ALL_PRICE:
					TravelEventPreference pref = GetTravelPreference(segId);
					air = pref.Air;
					hotel = pref.Hotel;
					car = pref.Auto;
					break;
			}
		}

		#region ITravelManager Members

		public long TravelId
		{
			get
			{
				return travelId;
			}
			set
			{
				travelId = value;
			}
		}

		/// <summary>
		/// Always reports NONE, and the setter ignores its value.
		/// </summary>
		public EldeniaTravelSegType TravelSegType
		{
			get
			{
				return EldeniaTravelSegType.NONE;
			}
			set
			{
				//We do not keep track of the type, each segment keeps track of its own
			}
		}

		/// <summary>
		/// Starts booking from the first segment's preferences, which also decide the alacarte
		/// mode. A failure, including a trip with no segments, is logged and shown as a message
		/// box.
		/// </summary>
		public void BookNewTravel()
		{
			try
			{
				TravelDB.TravelSegRow[] segRows = travRow.GetTravelSegRows();
				TravelEventPreference trpPref = segRows[0].TravelEventPreference;
				alacarte = trpPref.Alacarte;
				AddInternal(segRows[0].Id, trpPref.Air, trpPref.Hotel, trpPref.Auto);
			}
			catch(Exception exp)
			{
				Logger.Default.Error("Exception in BookNewTravel (3): " + exp.Message);
				MessageBox.Show("Error: Could not book travel!");
			}
		}

		/// <summary>
		/// Sets add-to-trip mode, which limits segment navigation to segId, and forces step-by-step
		/// booking.
		/// </summary>
		public void AddToTravel(long segId, bool air, bool hotel, bool auto)
		{
			try
			{
				addToTravel = true;
				startSegId = segId;
				alacarte = true;
				AddInternal(segId, air, hotel, auto);
			}
			catch(Exception exp)
			{
				Logger.Default.Error("Exception in AddToTravel (3): " + exp.Message);
				MessageBox.Show("Error: Could not book travel!");
			}

			return;
		}

		public bool Change
		{
			get
			{
				return changeTravel;
			}
		}

		/// <summary>
		/// The flag must be set before booking, because AddInternal and ConfirmTravel check it to
		/// send change requests instead of create or add requests.
		/// </summary>
		public void ChangeTravel()
		{
			changeTravel = true;
			BookNewTravel();
		}

		/// <summary>
		/// Fills in derived preferences for one segment and sends the search request that starts a
		/// booking step.
		/// </summary>
		void AddInternal(long segId, bool air, bool hotel, bool auto)
		{
			TravelEventPreference pref = GetTravelPreference(segId);
			TravelEventRspCtx rsp = null;

			// The label defaults to "USA". For a known arrival airport it becomes the city plus
			// the state for US airports, or the country elsewhere.
			string destAirport = pref.Air_AirportArv.Length > 0 ? pref.Air_AirportArv[0].AirportCode : string.Empty;
			TravelCollections.AirportsRow airRow;
			string dest = "USA";
			if(!string.IsNullOrEmpty(destAirport))
			{
				airRow = TravelEngine.TC.Airports.FindByAirportCode(destAirport);
				if(airRow != null)
					dest = airRow.City + ", " + (airRow.Country == "USA" ? airRow.State : airRow.Country);
			}
			ShowGoogRssFeedDest(dest);

			Cursor.Current = Cursors.WaitCursor;
			CancelPendingRequests();
            progBarStatus.StepSize = 5;
            progBarStatus.Value = progBarStatus.MinValue;
			
			ShowTravelStatus("Progress", "Contacting Server", segId);
			if(!Visible)
				Show(owner);
			// The first call fixes startSegId and also requests the subscriber's travel credits.
			if(startSegId <= 0)
			{
				startSegId = segId;
				TravelEngine.BE.GetSubscriberTravelCreditsAsync();
			}
			travRow.ClearOptions(segId, air, hotel, auto, false);

			// In package mode one request searches all requested kinds at once and the flow starts
			// at ALL_SEARCH. The response is handled at once and the rest of this method is
			// skipped.
			if(!alacarte)
			{
				SetBookingStage(segId, RsiBookingStage.ALL_SEARCH);
				travReqCtx = TravelEngine.BE.CreateContext(TravelId, segId, CbkTravelEventRspHandler);
				if(changeTravel)
					rsp = TravelEngine.BE.ChangeTravel(travReqCtx, air, hotel, auto);
				else
				{
					travRow.EldeniaId = string.Empty;
					rsp = TravelEngine.BE.CreateTravel(travReqCtx, air, hotel, auto);
				}
				CbkTravelEventRspHandler(rsp);
				return;
			}
			bool newTravel = false;
			// A trip counts as new only when it is unconfirmed and has no pending options.
			// Otherwise the request adds to the existing trip.
			if(travRow.State != "STATE_CONFIRMED")
				newTravel = !travRow.OptionsPending;
			// Only one kind is searched per request, with priority air, then hotel, then car.
			// Clearing the lower flags keeps the backend request to that single kind.
			if(air)
			{
				pref.Air = true;
				SetBookingStage(segId, RsiBookingStage.AIR_IN_SEARCH);
				hotel = auto = false;
			}
			else if(hotel)
			{
				pref.Hotel = true;
				SetBookingStage(segId, RsiBookingStage.HOTEL_SEARCH);
				auto = false;
				// Hotel dates follow the flights: check-in is the arrival time of the outbound
				// flight. Check-out is the departure time of the return flight, or on a multi-city
				// trip of the next segment's outbound flight.
				if(pref.Hotel_DateTimeDeduce)
				{
					TravelDB.AirResvRow depRow = GetSelOrConfAirRow(segId, true);
					if(depRow != null)
						pref.Hotel_DateTimeIn = depRow.EndTime;
					TravelDB.AirResvRow retRow = GetSelOrConfAirRow(segId, false);
					if(retRow == null && travRow.MultiCity)
					{
						long nextSegId = GetNextSegId(segId);
						if(nextSegId > 0)
							retRow = GetSelOrConfAirRow(nextSegId, true);
					}
					if(retRow != null)
						pref.Hotel_DateTimeOut = retRow.StartTime;
				}
				if(pref.Hotel_LocationDeduce || string.IsNullOrEmpty(pref.Hotel_GeneralLocation.Airport))
				{
					TravelDB.AirResvRow depRow = GetSelOrConfAirRow(segId, true);
					// The hotel airport is the outbound flight's destination, else the first
					// preferred arrival airport, else empty.
					pref.Hotel_GeneralLocation.Airport = depRow != null ? depRow.Dest : pref.Air_AirportArv.Length > 0 ? pref.Air_AirportArv[0].AirportCode : string.Empty;
				}
			}
			else if(auto)
			{
				pref.Auto = true;
				SetBookingStage(segId, RsiBookingStage.CAR_SEARCH);
				// Car times leave margins around the flights. For example, an outbound flight
				// arriving at 14:00 gives a 14:30 pickup, and a return flight leaving at 18:00
				// gives a 17:00 drop-off.
				if(pref.Auto_DateTimeDeduce)
				{
					TravelDB.AirResvRow depRow = GetSelOrConfAirRow(segId, true);
					if(depRow != null)
						pref.Auto_DateTimeIn = depRow.EndTime.AddMinutes(30);
					TravelDB.AirResvRow retRow = GetSelOrConfAirRow(segId, false);
					if(retRow == null && travRow.MultiCity)
					{
						long nextSegId = GetNextSegId(segId);
						if(nextSegId > 0)
							retRow = GetSelOrConfAirRow(nextSegId, true);
					}
					if(retRow != null)
						pref.Auto_DateTimeOut = retRow.StartTime.AddHours(-1);
				}
				if(pref.Auto_LocationDeduce || pref.Auto_LocationPickup == null)
				{
					TravelDB.AirResvRow depRow = GetSelOrConfAirRow(segId, true);
					TravelDB.AirResvRow retRow = GetSelOrConfAirRow(segId, false);
					pref.Auto_LocationPickup = new Location();
					pref.Auto_LocationPickup.Airport = depRow != null ? depRow.Dest : pref.Air_AirportArv.Length > 0 ? pref.Air_AirportArv[0].AirportCode : string.Empty;
					pref.Auto_LocationDropoff = new Location();
					// Drop-off is at the return flight's origin. Without a return flight it is at
					// the pickup airport.
					pref.Auto_LocationDropoff.Airport = retRow != null ? retRow.Origin : pref.Auto_LocationPickup.Airport;
				}
			}
			pref.Alacarte = true;
			SetTravelPreference(segId, pref);
			travReqCtx = TravelEngine.BE.CreateContext(TravelId, segId, CbkTravelEventRspHandler);
			// The request type is chosen in the order change, then new trip, then add to an
			// existing trip.
			if(changeTravel)
				rsp = TravelEngine.BE.ChangeTravel(travReqCtx, air, hotel, auto);
			else if(newTravel)
			{
				travRow.EldeniaId = string.Empty;
				rsp = TravelEngine.BE.CreateTravel(travReqCtx, air, hotel, auto);
			}
			else
			{
				rsp = TravelEngine.BE.AddToTravel(travReqCtx, air, hotel, auto);
			}
			CbkTravelEventRspHandler(rsp);
		}

		/// <summary>
		/// Sets the price stage for the requested kind. Priority is air, then hotel, then car;
		/// ERROR is used if no kind is requested. Package mode always uses ALL_PRICE.
		/// </summary>
		public void PriceTravel(long segId, bool air, bool hotel, bool car)
		{
			CancelPendingRequests();
			if(alacarte)
				SetBookingStage(segId, air ? RsiBookingStage.AIR_IN_PRICE : hotel ? RsiBookingStage.HOTEL_PRICE : car ? RsiBookingStage.CAR_PRICE : RsiBookingStage.ERROR);
			else
				SetBookingStage(segId, RsiBookingStage.ALL_PRICE);
			progBarStatus.StepSize = 10;
			Cursor.Current = Cursors.WaitCursor;
			//Set segment to none since the server should know what to do if we are getting a traveloption summary
			//This keeps the rspCtx from having a valid segment selected on summary - makeing the UI do silly things trying to dispay a flight in progress icon
			if(air && !hotel && !car && travRow.MultiCity)
				segId = -1;
			travReqCtx = TravelEngine.BE.CreateContext(TravelId, segId, CbkTravelEventRspHandler);
			TravelEventRspCtx eventRspCtx = TravelEngine.BE.PriceTravel(travReqCtx, air, hotel, car);
			CbkTravelEventRspHandler(eventRspCtx);
		}

		/// <summary>
		/// Keeps the current segment and prices one room of the given hotel, with the request bound
		/// to the hotel row's segment.
		/// </summary>
		public void PriceHotelRoom(TravelDB.HotelResvRow hotelRow, string roomId)
		{
			CancelPendingRequests();
			SetBookingStage(RsiBookingStage.HOTEL_ROOM_PRICE);
			progBarStatus.StepSize = 10;
			Cursor.Current = Cursors.WaitCursor;
			travReqCtx = TravelEngine.BE.CreateContext(TravelId, hotelRow.TravelSegId, CbkTravelEventRspHandler);
			TravelEventRspCtx eventRspCtx = TravelEngine.BE.PriceHotelRoom(travReqCtx, hotelRow, roomId);
			CbkTravelEventRspHandler(eventRspCtx);
		}
		/// <summary>
		/// Passenger details must be valid first; otherwise the wizard shows the passenger page and
		/// stops. Payment and promo code from the card dialog are saved on the start segment's
		/// preferences before the confirm request is sent.
		/// </summary>
		public void ConfirmTravel()
		{
			if(!PsngrInfoValid())
			{
				SetBookingStage(RsiBookingStage.PSNGR_INFO);
				RefreshTravel();
				return;
			}
			try
			{
                FormCreditCardNew ccDlg = new FormCreditCardNew(TravelId);
				DialogResult dlgRes = ccDlg.ShowDialog((IWin32Window)this);
				if(dlgRes != DialogResult.OK)
					return;

				TravelEventPreference pref = GetTravelPreference(startSegId);
				if(pref.Travel_Payment == null)
					pref.Travel_Payment = new TravelService.PaymentOption();
				pref.Travel_Payment.Card = ccDlg.CardInfo;
				pref.Travel_PromoCode = ccDlg.PromotionInfo;

				SetTravelPreference(startSegId, pref);
				Cursor.Current = Cursors.WaitCursor;
				progBarStatus.StepSize = 5;
				CancelPendingRequests();
				travReqCtx = TravelEngine.BE.CreateContext(TravelId, startSegId, CbkTravelEventRspHandler);
				travReqCtx.opts = changeTravel ? "change" : string.Empty;
				TravelEventRspCtx eventRspCtx = TravelEngine.BE.ConfirmTravel(travReqCtx);
				// Only a "Progress" status starts confirmation. The wizard then enters
				// ALL_CONFIRMING and hides the navigation buttons. Any other status shows its
				// description and refreshes the trip.
				if(eventRspCtx.status.statusType == "Progress")
				{
					SetBookingStage(RsiBookingStage.ALL_CONFIRMING);
					CbkTravelEventRspHandler(eventRspCtx);
					((ButtonSpecAny)btnSpecBack).Visible = ((ButtonSpecAny)btnSpecStart).Visible = ((ButtonSpecAny)btnSpecFeedback ).Visible = false;
					((ButtonSpecAny)btnSpecSkip).Visible = ((ButtonSpecAny)btnSpecChange).Visible = false;
				}
				else
				{
					ShowErr(eventRspCtx.status.statusDescription);
					RefreshTravel();
				}
			}
			catch(Exception excep)
			{
				// Exceptions are only logged here, with no message box, unlike the booking entry
				// points.
				Logger.Default.Error(("Exception in ConfirmTravel (3): " + excep.Message), excep);
			}
		}

		public bool DeleteTravel()
		{
			bool alldone = false;
			return alldone;
		}

		public void DelFromTravel(long segId, bool air, bool hotel, bool auto)
		{
		}

		public void MoveTravel()
		{
		}

		#endregion
	}
}
