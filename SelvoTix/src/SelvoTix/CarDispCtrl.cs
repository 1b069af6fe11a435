/*
 * Shows one car reservation row on three navigator pages: overview, detailed cost and policies.
 * The pages share a single embedded browser, which is moved onto whichever page is rendering, and
 * each render replaces its document through Document.OpenNew and Write. RefreshAll fills an HTML
 * template for the overview and also sets the toolbar labels and which pages are enabled; page
 * changes go through KNavCar_Selected to SetCarSelectedPage. In the overview, the special-requests
 * link opens a modal browser, whose returned selections are written back into CarRow and saved.
 * CarRow, and TripCost if wanted, should be set before Refresh is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using static SelvoTix.TravelDB;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;
using TravelService;

namespace SelvoTix
{
	public partial class CarDispCtrl : UserControl
	{
		/// <summary>
		/// The row being displayed. While it is null, RefreshAll does nothing and the cost and
		/// policies pages show about:blank.
		/// </summary>
		public TravelDB.CarResvRow CarRow { get; set; }
		/// <summary>
		/// Formatted into the "Total Trip Cost" label. Init sets it to NaN, so until a caller
		/// assigns it the label shows NaN formatted as currency.
		/// </summary>
		public double TripCost { get; set; }

		#region Construction
		/// <summary>
		/// Leaves CarRow null, so nothing is rendered until a row is assigned and the control is
		/// refreshed.
		/// </summary>
		public CarDispCtrl()
		{
			Init();
		}

		/// <summary>
		/// Only stores the row. Nothing is drawn until Refresh or RefreshAll runs.
		/// </summary>
		public CarDispCtrl(TravelDB.CarResvRow carRow)
		{
			this.CarRow = carRow;
			Init();
		}

		/// <summary>
		/// Setup shared by both constructors; the designer controls must exist before the settings
		/// below touch them.
		/// </summary>
		private void Init()
		{
			InitializeComponent();

			this.Dock = DockStyle.Fill;
			tsCar.Renderer = new RsiToolStripSystemRenderer();

			this.TripCost = double.NaN;

			// The blank navigation and empty write give the browser a document, which every later
			// render replaces with Document.OpenNew.
			webBrowserShared.IsWebBrowserContextMenuEnabled = false;
			webBrowserShared.Navigate("about:blank");
			webBrowserShared.Document.OpenNew(true).Write("<html/>");

		}

		#endregion

		/// <summary>
		/// Compares by reference and returns false whenever no row is shown, even if carRow is also
		/// null.
		/// </summary>
		public bool Contains(TravelDB.CarResvRow carRow)
		{
			return (CarRow != null && CarRow == carRow);
		}

		#region Overrded Methods
		/// <summary>
		/// Besides repainting, rebuilds the overview HTML and the toolbar labels through
		/// RefreshAll.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();
			RefreshAll();
		}

		public void RefreshAll()
		{
			CarResvRow carRow = CarRow;
			if (carRow == null)
				return;

			// A non-null deposit amount is taken as the sign that full reservation data is
			// present. Only then can the special-requests row appear.
			bool isWithReservationData = (carRow.CarResvData.RateRules.DepositAmount != null);

			// A control has only one parent, so adding the browser here takes it off the cost or
			// policies page. The end of this method puts it back when another page stays selected.
			if (!KPageCarOverview.Controls.Contains(webBrowserShared))
				KPageCarOverview.Controls.Add(webBrowserShared);

			// The template uses {NAME} placeholders. StringBuilder.Replace fills every occurrence,
			// so {TRAVMEMBSTYLE}, which appears twice, is set in one call. Placeholders inside
			// rows hidden with display:none are left unreplaced.
			StringBuilder retVal = new StringBuilder(@"
<html>
<style type=""text/css"">
table.car {
	border-style: none;
	border-collapse: collapse;
	background-color: white;
	font-family: Segoe UI;
	font-size: 10pt;
	text-align:left;
}
table.car td {
	white-space: nowrap;
	vertical-align: top;
}
table.car td.vendor {
	color: navy;
	font-size: 15pt;
	font-weight: bold;
	padding-left: 8px;
}
table.car td.clause {
	font-family: Tahoma;
	font-size: 8pt;
	text-align: center;
}
table.car td.hdr {
	font-weight: bold;
}
table.car td.data {
	padding-left: 16px;
	padding-bottom: 12px;
}
</style>

<body style=""margin:0;padding:0"">
<table class=""car"" cellspacing=""6px"">
<tr>

<td>
<table class=""car"">

<tr>
<td>
<table class=""car"">
<tr>
<td style=""padding-left: 12px; padding-bottom: 12px
""><img src=""{IMGVENDOR}"" style=""height:30px""/></td>
<td class=""vendor"">{VENDOR}</td>
</tr>
</table>
</td>
</tr>

<tr>
<td ""style=vertical-align:center"">
<img src=""{IMGCAR}""/>
</td>
</tr>

<tr>
<td class=""clause"">
{CLAUSE}
</td>
</tr>

</table>
<td>

<td>
<table class=""car"">
<tr>
<td colspan=2 class=""hdr"">{CARTYPE}
</tr>

<tr><td>&nbsp;</td><td/></tr>

<tr>
<td class=""hdr"">Pickup:</td>
<td class=""data"">{PICKUP}</td>
</tr>


<tr>
<td class=""hdr"">DropOff:</td>
<td class=""data"">{DROPOFF}</td>
</tr>


<tr style=""{TRAVMEMBSTYLE}"">
<td class=""hdr"">{LBLTRAVELERS}</td>
<td class=""data"">
<table class=""car"">
<tr style=""{TRAVMEMBSTYLE}"">
<td>{TRAVELERS}</td>
<td style=""padding-left:12px"">{MEMBERSHIPS}</td>
</tr>
</table>
</tr>

<tr style=""{OTHER_OPTIONS_STYLE}"">
    <td class=""hdr"">Special Requests:</td>
    <td class=""data""><a id=""otherOptions"" href=""javascript:void(0)"">{OTHER_OPTIONS_TEXT}</a></td>
</tr>

</table>
</td>
</tr>
</table>
</body>
</html>
");

			// Vendor and car images are local files under the Car folder of the resource path, and
			// their paths go straight into img src.
			string imgRoot = TravelEngine.RSI_RESOURCE_PATH + "\\Car\\";
			CarResvData data = carRow.CarResvData;
			// A single culture formats every amount on this page, including the trip total. It
			// comes from the reservation's currency when cost info exists and falls back to the
			// current culture.
			CultureInfo ci = (data.CostInfo != null ?
				EldeniaCultureInfo.GetCurrencyCultureInfo(data.CostInfo.TotalEstimatedCost.Currency) : CultureInfo.CurrentCulture);

			// The vendor logo is named by chain code, so chain "AB" gives Car\AB.png. If that file
			// is missing, default.png is used.
			string img = imgRoot + carRow.ChainCode + ".png";
			if (!File.Exists(img))
				img = imgRoot + "default.png";
			retVal.Replace("{IMGVENDOR}", img);

			// The special-requests row is shown only when reservation data exists and
			// HasOtherOptions passes. Otherwise the row is hidden.
			if (isWithReservationData && HasOtherOptions())
			{
				string otherOptions = "";
				if (carRow.CarResvData.SpecialRequests != null &&
					carRow.CarResvData.SpecialRequests.SpecialRequests != null &&
					carRow.CarResvData.SpecialRequests.SpecialRequests.Length > 0)
				{
					TravelServiceReservationSpecialRequest sr = null;
					int i = 0;
					// The loop stops one item short so the last description gets no trailing
					// break. Three requests a, b, c give "a<br/>b<br/>c", each HTML-encoded.
					for (; i < carRow.CarResvData.SpecialRequests.SpecialRequests.Length - 1; i++)
					{
						sr = carRow.CarResvData.SpecialRequests.SpecialRequests[i];
						otherOptions += HttpUtility.HtmlEncode(sr.RequestDescription) + "<br/>";
					}

					sr = carRow.CarResvData.SpecialRequests.SpecialRequests[i];
					otherOptions += HttpUtility.HtmlEncode(sr.RequestDescription);
				}
				else
				{
					// With no saved requests the link reads "Click Here". Its id, otherOptions, is
					// what CbkCarLinkClicked uses to open the dialog.
					otherOptions = "Click Here";
				}

				retVal.Replace("{OTHER_OPTIONS_TEXT}", otherOptions);
			}
			else
			{
				retVal.Replace("{OTHER_OPTIONS_STYLE}", "display:none");
			}
			
			img = String.Empty;
			// The photo name joins the first two words of Make in lower case, so "Ford Focus or
			// similar" gives Car\fordfocus.jpg. A one-word Make gives no candidate.
			string[] makeParts = data.Make.Split(new char[] { ' ' });
			if (makeParts.Length >= 2)
				img = imgRoot + makeParts[0].ToLower() + makeParts[1].ToLower() + ".jpg";

			// Fallback to an image by type: Type is lower-cased with spaces removed, so "Compact
			// Car" gives compactcar.jpg. Any type containing "suv" maps to sportutilityvehicle.jpg
			// and any containing "cargovan" to cargovan.jpg. A missing file ends at
			// unavailable.jpg.
			if (img == String.Empty || !File.Exists(img))
			{
				string type = carRow.Type.ToLower().Replace(" ", "");
				if (type.Contains("suv")) type = "sportutilityvehicle";
				if (type.Contains("cargovan")) type = "cargovan";
				img = imgRoot + type + ".jpg";
				if (!File.Exists(img))
					img = imgRoot + "unavailable.jpg";
			}

			retVal.Replace("{IMGCAR}", img);
			retVal.Replace("{VENDOR}", HttpUtility.HtmlEncode(carRow.Vendor));

			// The clause is Make, a line break and the disclaimer, inserted as-is. An empty Make
			// leaves only the disclaimer.
			string st = data.Make;
			st += (st == String.Empty ? String.Empty : "<br/>");
			st += "(Image shown is representative only)";
			retVal.Replace("{CLAUSE}", st);

			// The heading is the type, then optional details joined by non-breaking " - ", then a
			// line break and the mileage text.
			st = carRow.Type;
			if (!String.IsNullOrEmpty(data.Details))
				st += "&nbsp;-&nbsp;" + data.Details;
			st += "<br/>";

			// An amount of 0 or less reads "Unlimited Mileage". A positive amount is shown only
			// when it has a description, e.g. Amount 0.25, Units "mile" and Description "Extra"
			// give "Extra: $0.25 mile" in an en-US culture.
			if (data.SegFareInfo.MileageLimit != null)
			{
				if (data.SegFareInfo.MileageLimit.Amount <= 0.0f)
				{
					st += "Unlimited Mileage";
				}
				else
				{
					if (data.SegFareInfo.MileageLimit.Description != null)
					{
						TravelServiceRate r = data.SegFareInfo.MileageLimit;
						st = st + r.Description + ": " + r.Amount.ToString("C", ci) + " " + r.Units;
					}
				}
			}

			retVal.Replace("{CARTYPE}", st);

			TravelAddress addr = data.OriginAddress;
			// "f" is the full date with short time pattern of the current culture.
			string timeStr = carRow.StartTime.ToString("f");

			// Lines are joined with \n, then HTML-encoded, then \n becomes <br/>. The only tags in
			// the result are those breaks.
			st = timeStr;
			// The location name is shown only together with a non-empty address. Phone is
			// optional, and empty hours fall back to the contact-vendor text.
			if (addr.address != String.Empty)
			{
				if (addr.name != String.Empty)
					st += "\n" + addr.name + " - ";
				st += addr.address;
			}

			if (addr.phone != String.Empty)
				st += "\nPhone: " + addr.phone;

			st += "\nHours: " + (addr.hours != String.Empty ? addr.hours : "Contact vendor for hours of operation");
			retVal.Replace("{PICKUP}", HttpUtility.HtmlEncode(st).Replace("\n", "<br/>"));

			addr = data.DestAddress;
			timeStr = carRow.EndTime.ToString("f");

			st = timeStr;
			// An empty drop-off address, or one that Equals the origin, prints only the time and
			// "Same location as pick-up." with no phone or hours.
			if (addr.address == String.Empty || addr.Equals(data.OriginAddress))
			{
				st += "\nSame location as pick-up.";
			}
			else
			{
				if (addr.name != String.Empty)
					st += "\n" + addr.name + " - ";
				st += addr.address;

				if (addr.phone != String.Empty)
					st += "\nPhone: " + addr.phone;
				st += "\nHours: " + (addr.hours != String.Empty ? addr.hours : "Contact vendor for hours of operation");
			}

			retVal.Replace("{DROPOFF}", HttpUtility.HtmlEncode(st).Replace("\n", "<br/>"));

			// Traveler(s)
			string travelersAll = String.Empty;
			string membershipAll = String.Empty;
			// Travelers are listed only for confirmed rows and come from the parent trip row's
			// data.
			bool isConfirmed = carRow.IsConfirmed;
			if (isConfirmed)
			{
				TravelServiceTravelerInfo[] travelers = carRow.TravelRow.TravelData.Travelers;
				if (travelers != null)
				{
					foreach (TravelServiceTravelerInfo traveler in travelers)
					{
						if (traveler.Traveler != null)
						{
							// Both strings get a newline whenever travelersAll is already
							// non-empty, so line n of the memberships column belongs to traveler
							// n. Entries with a null Traveler add no line to either column.
							membershipAll += (travelersAll != String.Empty ? "\n" : String.Empty);
							travelersAll += (travelersAll != String.Empty ? "\n" : String.Empty);
							travelersAll += traveler.Traveler.FullName;

							if (traveler.FrequentMembership != null)
							{
								TravelServiceMembershipInfo[] memberships;
								// Without a chain code, all "Car"-type memberships are listed;
								// otherwise only those whose provider code matches the chain.
								// Several on one traveler share a line, as "AB membership: 1, AB
								// membership: 2".
								if (String.IsNullOrEmpty(carRow.ChainCode))
								{
									memberships = TravelServiceMembershipInfo.FindByType(traveler.FrequentMembership, "Car");
								}
								else
								{
									memberships = TravelServiceMembershipInfo.FindByProviderCode(
										traveler.FrequentMembership, carRow.ChainCode);
								}

								for (int i = 0; i < memberships.Length; i++)
									membershipAll += (i > 0 ? ", " : "") + memberships[i].ProviderCode + " membership: " +
										memberships[i].MembershipId;
							}
						}
					}
				}
			}

			// With no travelers, both rows carrying {TRAVMEMBSTYLE} are hidden.
			if (travelersAll == String.Empty)
			{
				retVal.Replace("{TRAVMEMBSTYLE}", "display:none");
			}
			else
			{
				retVal.Replace("{TRAVMEMBSTYLE}", "");
				retVal.Replace("{LBLTRAVELERS}", "Travelers:");
				retVal.Replace("{TRAVELERS}", HttpUtility.HtmlEncode(travelersAll).Replace("\n", "<br/>"));
				retVal.Replace("{MEMBERSHIPS}", HttpUtility.HtmlEncode(membershipAll).Replace("\n", "<br/>"));
			}

			// A navigation still loading is stopped before the document is replaced by the write
			// below.
			if (webBrowserShared.ReadyState == WebBrowserReadyState.Loading)
				webBrowserShared.Stop();

			HtmlDocument doc = webBrowserShared.Document.OpenNew(true);
			doc.Write(retVal.ToString());

			// When there is no cost info, the label keeps its caption with an empty amount.
			tsLabelCost.Text = "Car Cost:  " + (data.CostInfo != null ?
				data.CostInfo.TotalEstimatedCost.Amount.ToString("C", ci) : String.Empty);

			// Handlers are attached after the write because each refresh creates new elements.
			// Only the anchor with id otherOptions does anything when clicked.
			HtmlElementCollection elementCollection = doc.GetElementsByTagName("a");
			for (int i = 0; i < elementCollection.Count; i++)
			{
				HtmlElement element = elementCollection[i];
				element.Click += new HtmlElementEventHandler(CbkCarLinkClicked);
			}

			st = String.Empty;
			// TicketConfirmed shows the record locator and HoldConfirmed shows "Pending". Any
			// other state empties the label and hides its separator.
			switch (carRow.State)
			{
				case "TicketConfirmed": st = carRow.RecLocator; break;
				case "HoldConfirmed": st = "Pending"; break;
			}
			tsLabelRecLoc.Text = (st != String.Empty ? "Car Confirmation:  " + st : String.Empty);
			toolStripSeparator1.Visible = (tsLabelRecLoc.Text != String.Empty);

			tsLabelTotalCost.Text = "Total Trip Cost:  " + TripCost.ToString("C", ci);
			// Confirmed rows show the trip's locator in bold; others show the fare disclaimer in
			// regular weight.
			tsLabelTripRecLoc.Text = (isConfirmed ?
				"Velmerex Confirmation:  " + carRow.TravelRow.RecLocator : "All fares are subject to change until purchased.");
			tsLabelTripRecLoc.Font = new Font(tsLabelTripRecLoc.Font, isConfirmed ? FontStyle.Bold : FontStyle.Regular);

			// Cost and policies are disabled only in the "Unconfirmed" state.
			KPageCarCost.Enabled = (carRow.State != "Unconfirmed");
			KPageCarPolicies.Enabled = (carRow.State != "Unconfirmed");

			// If the selected page has just been disabled, selecting the overview raises Selected,
			// which renders it again. Otherwise the selected page is re-rendered, taking the
			// browser back from the overview.
			if (KNavCar.SelectedPage != KPageCarOverview)
			{
				if (!KNavCar.SelectedPage.Enabled)
				{
					KNavCar.SelectedPage = KPageCarOverview;
					return;
				}
				SetCarSelectedPage(KNavCar.SelectedPage);
			}

			return;
		}

		/// <summary>
		/// Selecting the page raises KNavCar_Selected, which re-renders the overview.
		/// </summary>
		public void ShowOverview()
		{
			KNavCar.SelectedPage = KPageCarOverview;
		}
		#endregion

		#region Car Focused Methods

		/// <summary>
		/// Renders the cost breakdown into the shared browser, or shows about:blank when there is
		/// no row or no total cost.
		/// </summary>
		private void ShowCarCost()
		{
			if (!KPageCarCost.Controls.Contains(webBrowserShared))
				KPageCarCost.Controls.Add(webBrowserShared);

			CarResvRow carRow = CarRow;
			if (carRow == null)
			{
				webBrowserShared.Navigate("about:blank");
				return;
			}

			StringBuilder st = new StringBuilder();

			CarResvData data = carRow.CarResvData;
			TravelServiceCostInformation cost = data.CostInfo;
			if (cost == null || cost.TotalEstimatedCost == null)
			{
				webBrowserShared.Navigate("about:blank");
				return;
			}

			// "ShowCost" Method
			st.Append (@"<html><head>                    
            <style type=""text/css"">
                    .roomtype
                    {
	                    background-color: #cce1ff;
	                    border: 1px solid black;
                    }
                    .roomtype tr td
                    {
                        background-color: #e5f0ff;
                        text-align: left;
                        padding-top: 5px;
                        padding-right: 5px;
                        padding-bottom: 5px;
                        padding-left: 5px;
                        vertical-align: top;
                    }
                    .roomtype tr th
                    {
                        padding-top: 5px;
                        padding-right: 5px;
                        padding-bottom: 5px;
                        padding-left: 5px;
                    }

                    .clause
                    {
                        color: navy;
	                    font-size: 11px;
                        font-weight: bold;
                    }

                    #basefare
                    {
	                    background-color: #cce1ff;//#e5f0ff;
	                    border: 1px solid;//#cce1ff;
	                    padding: 15px;
                        margin-left: auto;
                        margin-right: auto;
                    }
                    .price tr.total td, .price tr.total th
                    {
	                    font-weight: bold;
	                    border-top-width: 1px;
	                    border-top-style: solid;
	                    border-top-color: black;
	                    padding-top: 5px;
                    }
                    .price td, .price th
                    {
	                    padding-top: 0pt;
	                    padding-right: 10px;
	                    padding-bottom: 0pt;
	                    padding-left: 0pt;
                        white-space: nowrap;
                    }
                    .price th
                    {
	                    font-weight: normal;
	                    text-align: left;
                    }
                    .price .last td, .price .last th
                    {
	                    padding-bottom: 10px;
                    }
                    .price td.value
                    {
	                    padding-top: 0pt;
	                    padding-right: 0pt;
	                    padding-bottom: 0pt;
	                    padding-left: 27px;
	                    text-align: right;
                    }
                    .tax
                    {
	                    font-size: 11px;
                    }
                    .end
                    {
	                    height: 10px;
                    }
                    .currencyHdr
                    {
                        text-decoration: underline;
                    }
            </style>
            </head><body>
                  <div style=""float:left"">
                  <div id=""basefare"">
                  <table border=""0"" cellspacing=""0"" cellpadding=""0"" class=""price"">");

	// When a native currency is given, the table gets a second column formatted with ciDest,
	// headed by both currency codes.
	CultureInfo ci = EldeniaCultureInfo.GetCurrencyCultureInfo(cost.TotalEstimatedCost.Currency);
	bool hasNative = !String.IsNullOrEmpty(cost.TotalEstimatedCost.NativeCurrency);
	CultureInfo ciDest = hasNative ? EldeniaCultureInfo.GetCurrencyCultureInfo(cost.TotalEstimatedCost.NativeCurrency) : null;
	
	if (hasNative)
	{
		st.Append("<tr>");
		st.Append("<th/>");
		st.Append("<td class=\"value currencyHdr\"><strong>" + cost.TotalEstimatedCost.Currency + "</strong></td>");
		st.Append("<td class=\"value currencyHdr\"><strong>" + cost.TotalEstimatedCost.NativeCurrency + "</strong></td>");
		st.Append("</tr>");
	}

	// The base-cost row is optional and uses a default caption when it has no name.
	if (cost.TotalEstimatedBaseCost != null)
	{
		st.Append("<tr>");
		st.Append("<th><strong>");
		st.Append(String.IsNullOrEmpty(cost.TotalEstimatedBaseCost.Name) ? "Estimated Base Cost" : cost.TotalEstimatedBaseCost.Name);
		st.Append("</strong></th>");
		st.Append("<td class=\"value\"><strong>" + cost.TotalEstimatedBaseCost.Amount.ToString("C", ci) + "</strong></td>");
		if (hasNative && cost.TotalEstimatedBaseCost.NativeAmountSpecified)
		{
			st.Append("<td class=\"value\"><strong>" +
				cost.TotalEstimatedBaseCost.NativeAmount.ToString("C", ciDest) + "</strong></td>");
		}
		st.Append("</tr>");
	}
	// An empty spacer row separates the base cost from the total.
	st.Append("<tr><td colspan=\"2\" class=\"end\"></tr>");

	st.Append("<tr class=\"value\">");
	st.Append("<th><strong>" + (String.IsNullOrEmpty(cost.TotalEstimatedCost.Name) ?
		"Estimated Total Cost" : cost.TotalEstimatedCost.Name) + "</strong></th>");
	st.Append("<td class=\"value\"><strong>" + cost.TotalEstimatedCost.Amount.ToString("C", ci) + "</strong></td>");
	if (hasNative && cost.TotalEstimatedCost.NativeAmountSpecified)
	{		
		st.Append("<td class=\"value\"><strong>" +
			cost.TotalEstimatedCost.NativeAmount.ToString("C", ciDest) + "</strong></td>");
	}
	st.Append("</tr></table>");

	st.Append("</div></div>");

	// The taxes and surcharges box is opened only if either array exists, and it is closed under
	// the same test further down.
	if (cost.TotalEstimatedTaxes != null || cost.TotalEstimatedSurcharge != null)
	{
		st.Append("<div style=\"float:left;margin-left:10px\"><div id=\"basefare\">");
		st.Append("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"price\">");
		st.Append("<th colspan=\"3\" style=\"text-align:center\"><strong>Taxes & Surcharges</strong></th>");
		st.Append("<tr><td colspan=\"3\" style=\"height:10px\" /></tr>");
	}

	if (cost.TotalEstimatedTaxes != null)
	{
		for (int i = 0; i < cost.TotalEstimatedTaxes.Length; i++)
		{
			TravelServiceRate taxRate = cost.TotalEstimatedTaxes[i];
			// Amounts are rounded to two places. Units "%" become "per %" and then "%", so 12.5
			// prints "12.5" then "%" with the current culture's number format. Units "day" print
			// "$3.00" then "&nbsp;per day" in en-US.
			double val = Math.Round((double)taxRate.Amount, 2);
			string description = (taxRate.Description != null) ? taxRate.Description : String.Empty;
			string amount = val.ToString();
			string name = (taxRate.Name != null) ? taxRate.Name : String.Empty;
			string units = (taxRate.Units != null) ? "per " + taxRate.Units : "";
			string appliedChargeSym = String.Empty;
			if (units.Trim() == "per %")
			{
				units = "%";
			}
			else
			{
				appliedChargeSym = "&nbsp;";
				amount = val.ToString("C", ci);
			}

			st.Append("<tr class=\"tax\">");
			st.Append("<td>" + name + "</td>");
			st.Append("<td class=\"value\">" + amount + "</td>");
			st.Append("<td>" + appliedChargeSym + units + "</td>");
			st.Append("</tr>");
		}
	}

	if (cost.TotalEstimatedSurcharge != null)
	{
		for (int i = 0; i < cost.TotalEstimatedSurcharge.Length; i++)
		{
			// The caption is the description, else the name, else "Surcharge". A native amount is
			// added only when native currency is present and the amount is specified.
			TravelServiceRate taxRate = cost.TotalEstimatedSurcharge[i];
			string name = (taxRate.Description != null) ? taxRate.Description :
				((taxRate.Name != null) ? taxRate.Name : "Surcharge");

			st.Append("<tr class=\"tax\">");
			st.Append("<th>" + name + "</th>");
			st.Append("<td class=\"value\">" + taxRate.Amount.ToString("C", ci) + "</td>");
			if (hasNative && taxRate.NativeAmountSpecified)
				st.Append("<td class=\"value\">" + taxRate.NativeAmount.ToString("C", ciDest) + "</td>");
			st.Append("</tr>");
		}
	}

	if (cost.TotalEstimatedTaxes != null || cost.TotalEstimatedSurcharge != null)
		st.Append("</table></div></div>");

	// Prints the rate as "1 USD = 0.9 EUR", in the row's own codes, when native currency and rate
	// are both specified.
	if (hasNative && cost.TotalEstimatedCost.Native2ForeignExchangeSpecified)
	{
		st.Append("<br/><li class=\"clause\">Applied Conversion Rate:&nbsp;&nbsp;");
		st.Append("1 " + cost.TotalEstimatedCost.Currency + " = " +
			cost.TotalEstimatedCost.Native2ForeignExchange.ToString() + " " +
			cost.TotalEstimatedCost.NativeCurrency + "</li>");
		st.Append("<li class=\"clause\">Conversion rate may vary at time of payment.</li>");
	}

	st.Append("</body></html>");

	if (webBrowserShared.ReadyState == WebBrowserReadyState.Loading)
		webBrowserShared.Stop();
	HtmlDocument doc = webBrowserShared.Document.OpenNew(true);
	doc.Write(st.ToString());
}

		/// <summary>
		/// Moves the browser onto the policies page and writes the row's fare-rule HTML unchanged.
		/// </summary>
		public void ShowCarPolicies()
		{
			if (!KPageCarPolicies.Controls.Contains(webBrowserShared))
				KPageCarPolicies.Controls.Add(webBrowserShared);

			CarResvRow carRow = CarRow;
			if (carRow == null)
			{
				webBrowserShared.Navigate("about:blank");
				return;
			}
			if (webBrowserShared.ReadyState == WebBrowserReadyState.Loading)
				webBrowserShared.Stop();

			string html = carRow.GetFareRuleHtml();
			HtmlDocument doc = webBrowserShared.Document.OpenNew(true);
			doc.Write(html);
		}

		/// <summary>
		/// Single dispatcher for page rendering, used by the Selected handler and by RefreshAll.
		/// Any other page is ignored.
		/// </summary>
		public void SetCarSelectedPage(KryptonPage page)
		{
			if (page == KPageCarOverview)
			{
				RefreshAll();
				return;
			}

			if (page == KPageCarCost)
			{
				ShowCarCost();
				return;
			}

			if (page == KPageCarPolicies)
			{
				ShowCarPolicies();
				return;
			}
		}

		private void KNavCar_Selected (object sender, KryptonPageEventArgs e)
		{
			SetCarSelectedPage (e.Item);
		}

		/// <summary>
		/// The link's href is javascript:void(0), so the click itself navigates nowhere. Only the
		/// otherOptions id triggers the dialog.
		/// </summary>
		private void CbkCarLinkClicked (object sender, HtmlElementEventArgs e)
		{
			HtmlElement it = sender as HtmlElement;
			if (it == null)
				return;

			e.ReturnValue = true;

			if (it.Id == "otherOptions")
			{
				ShowOtherOptions();
			}
		}
		#endregion

		#region Other Options (Hotel and Car)

		//
		// Returns whether the reservation offers a special requests link.
		//
		private bool HasOtherOptions()
		{
			// Requires a row, its data, a record locator and a non-empty special-requests
			// href.href. The overview checks this before offering the link.
			if (CarRow == null || CarRow.CarResvData == null || CarRow.RecLocator == null)
				return false;

			CarResvData resvData = CarRow.CarResvData;
			if (resvData.SpecialRequests == null || resvData.SpecialRequests.href == null)
				return false;

			if (String.IsNullOrEmpty(resvData.SpecialRequests.href.href))
				return false;

			return true;
		}

		//
		// The following module displays a HTML 'form' containing selections
		// for each traveler.  The selections returned in the 'specialRequests'
		// element are stored with the reservation and saved.
		//
		private void ShowOtherOptions()
		{
			if (!HasOtherOptions())
				return;

			CarResvData resvData = CarRow.CarResvData;

			List<string> LocalTravelers = new List<string>();

			LocalTravelers.Add(CarRow.RecLocator);

			string url = resvData.SpecialRequests.href.href;

			// ShowDialog blocks until the window closes. Its document is read only afterwards, so
			// the page must still hold its selections when it closes.
			FormEldeniaBrowser modalBrowser = new FormEldeniaBrowser(Helper.UrlAddTs(url));
			modalBrowser.Size = new Size(900, 680);
			modalBrowser.Text = "Select Other Options";

			modalBrowser.ShowDialog(this);

			HtmlDocument doc = modalBrowser.EldeniaBrowser.Document;		
			HtmlElementCollection col = doc.GetElementsByTagName("div");

			bool goodSave = false;
			bool madeUpdate = false;
			bool needUpdate = false;

			Dictionary<string, List<TravelServiceReservationSpecialRequest>> reservationUpdate = new Dictionary<string, List<TravelServiceReservationSpecialRequest>>();
			List<TravelServiceReservationSpecialRequest> updateData = null;
			string[] delimiters = { ";;;"};

			for (int i = 0; i < col.Count; i++)
			{
				HtmlElement it = col[i];

				// Only the first div with id specialRequests is used. Its inner HTML is split on
				// commas with empty entries dropped, and each item must split on ";;;" into
				// exactly four parts. "R1;;;T1;;;D1;;;Desc" files traveler T1, details D1 and
				// description Desc under reservation R1; any other part count is skipped.
				if (it.Id != null && it.Id == "specialRequests" && it.InnerHtml != null)
				{
					string[] requests = it.InnerHtml.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

					foreach (string item in requests)
					{
						string[] parts = item.Split(delimiters, StringSplitOptions.None);
						if (parts.Length == 4)
						{
							updateData = null;
							TravelServiceReservationSpecialRequest sr = new TravelServiceReservationSpecialRequest();

							string recLoc = parts[0];

							sr.TravelerId = parts[1];
							sr.RequestDetails = parts[2];
							sr.RequestDescription = parts[3];

							reservationUpdate.TryGetValue(recLoc, out updateData);
							if (updateData == null)
							{
								List<TravelServiceReservationSpecialRequest> temp = new List<TravelServiceReservationSpecialRequest>();
								temp.Add(sr);
								reservationUpdate.Add(recLoc, temp);
							}
							else
							{
								updateData.Add(sr);
							}
						}
					}
					
					// Set once the div is found, even if no item parsed, so an empty result clears
					// the row's requests.
					goodSave = true;
					break;
				}
			}

			// Without the div, the row's own locator maps to an empty list, so its requests are
			// replaced by an empty array.
			if (!goodSave)
			{
				reservationUpdate.Clear();
				reservationUpdate.Add(CarRow.RecLocator, new List<TravelServiceReservationSpecialRequest>());
			}

			// Only the entry matching this row's locator is applied; lists for other locators are
			// dropped. Assigning CarResvData back stores the change in the row.
			foreach (string localRecLoc in reservationUpdate.Keys)
			{
				if (CarRow.RecLocator == localRecLoc)
				{
					CarResvData localResvData = CarRow.CarResvData;

					reservationUpdate.TryGetValue(localRecLoc, out updateData);

					if (updateData != null)
					{
						localResvData.SpecialRequests.SpecialRequests = updateData.ToArray();
						CarRow.CarResvData = localResvData;
						needUpdate = true;
						madeUpdate = true;
					}
				}
			}
			
			// The overview is redrawn before the database is saved, so the new requests show right
			// away.
			if (needUpdate)
			{
				RefreshAll();
			}

			if (madeUpdate)
			{
				TravelEngine.DB.Save(true);
			}

			// Disposed only after its document has been read above.
			modalBrowser.Dispose();
		}
				   
		#endregion
	}
}
