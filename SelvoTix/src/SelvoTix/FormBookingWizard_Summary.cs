/*
 * Builds the reservation summary as an HTML string, shows it in the embedded web browser and
 * adjusts the form around it. ShowSummary writes a styled table with rows for flights, hotels and
 * rental cars, then a total row, then a nested traveler table when purchasing with complete
 * traveler data. Placeholders in the template are filled only after every row is written, because
 * the Next button's rowspan depends on the final row count. The method also changes state outside
 * the page: it applies discounts to hotel and car rows, stores the computed price on travRow and
 * changes button and navigator state. PsngrInfoValid decides whether the traveler table and the
 * Purchase label appear.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Web;
using System.Web.Services;
using System.Globalization;

using log4net;
using log4net.Repository;
using ComponentFactory.Krypton.Toolkit;
using ComponentFactory.Krypton.Navigator;

using SelvoTix;

namespace SelvoTix
{
    public partial class FormBookingWizard : Form, ITravelManager
    {
        /// <summary>
        /// Any of the three arrays may be null. When purchase is false, or the traveler data is
        /// incomplete, the page offers "Reserve &amp; Proceed" instead of "Purchase" and leaves out
        /// the traveler table.
        /// </summary>
        private void ShowSummary(TravelDB.AirResvRow[] airRows, TravelDB.HotelResvRow[] hotelRows, TravelDB.CarResvRow[] carRows, bool purchase) 
        {
            // Currency culture used to format every amount. Flights set it only from the first
            // cost info found, while each hotel and car row overwrites it, so the total row uses
            // the currency of the last row processed. If nothing sets it, ToString("C", null)
            // formats with the current culture.
            CultureInfo usd = null;
            // Counts the rows written so far. It decides which row carries the Next button cell
            // and becomes that cell's rowspan.
            int nResv = 0;

            StringBuilder html = new StringBuilder();

            // The braced tokens are replaced near the end of the method. The page's init script
            // removes borders from row 1's six cells, which exist because the first reservation
            // row also carries the button cell. It also locates the total cell through the
            // tdTotCost id written below.
            html.Append(@"
<html>
<head>
<base href=""{BASE_HREF}"" />
<style type=""text/css"">
table.summary {
	border-style: none;
	border-collapse: collapse;
	background-color: white;
	font-family: Segoe UI;
	font-size: 9pt;
	text-align:center;
	vertical-align:middle;
    width:100%;
}
table.summary td {
	white-space: nowrap;
	border: 1px solid #bcc3d1;
	padding-left:12px;
	padding-right:12px;
	padding-top:0px;
	padding-bottom:0px;
}
table.summary td.ch {
	height: 37px;
	background: #e4ecf7;
	border: 1px solid #6593cf;
    /*filter:progid:DXImageTransform.Microsoft.Gradient(GradientType=0,StartColorStr='#f9fcfd',EndColorStr='#d3dbe9');*/
    font-family: Segoe UI;
	font-size: 9pt;
}
table.summary td.rh {
	padding-left:18px;
	padding-right:18px;
	background: #e4ecf7;
	border: 1px solid #6593cf;	
}

table.summary td.cost {
    color: maroon;
}
#tdTotCost {
    color: maroon;
    border: 1px solid maroon;
}
table.summary td.bk {
    background:lavender;
    border-style:none;
}
table.summary td.trh{
	background-color: #3D7ED8;
	color: #ffffff;
	white-space: nowrap;
	margin: 0px;
    padding: 3px;
}

.eldeniaBtn {
    position:relative;
    text-align: center;
    left:0px;
    top:0px;
    color:#15428b;
    line-height:100%;
    vertical-align:middle;  
}
.eldeniaBtn .bkImg {
    position:absolute;
    border: none;
    left:0px;
    top:0px;
    z-index:-1
}
.eldeniaBtn div {
    position:relative;
    width:100%;
    vertical-align:middle;
    cursor:default;
}
.eldeniaBtn div img {
    vertical-align: text-bottom;
}

</style>

<script type=""text/javascript"">
//<![CDATA[
	function init()
	{
		var divs = document.getElementsByTagName(""div"");
		for (i=0; i<divs.length; ++i) {
		    if (divs[i].className == ""eldeniaBtn"") {
                var oDiv = new EldeniaButton(divs[i]);
        	}
        }

		var ts = document.getElementById(""tSummary"");	
		for (var i=0; i < 6; i++)
		{
		   ts.rows[1].cells[i].style.borderTopWidth = 0;
		}
		for (var j=0; j < ts.rows.length; j++)
		{
		   ts.rows[j].cells[1].style.borderLeftWidth = 0;
		}
    
    	var td;
		td = ts.rows[1].cells[5];
		td.style.borderLeftWidth=0;

        var tdTot = document.getElementById(""tdTotCost"");
	    var totRow = tdTot.parentElement.rowIndex;
	    var totCol = tdTot.cellIndex;
	    ts.rows[totRow].cells[totCol-1].style.borderRightWidth = 0;
	    var prevRow = totRow-1;
	    while ((ts.rows[prevRow].cells[totCol] == undefined) && (prevRow > 0)) --prevRow;	
	    if (prevRow > 0) ts.rows[prevRow].cells[totCol].style.borderBottomWidth = 0;
	}

    function EldeniaButton(oDiv, name)
    {
        var oThis = this;
        var parent = oDiv.parentNode;
        
        this.div = oDiv;
        oThis.div.style.height = parent.clientHeight;
        this.bkImg = document.createElement(""img""); ;
        oThis.bkImg.className = ""bkImg"";
        oThis.bkImg.src = ""btnSummary1.png"";
        oThis.bkImg.height = this.div.clientHeight;
        oThis.bkImg.width = this.div.clientWidth;        
        oThis.div.appendChild(oThis.bkImg);   
            
        var divs = oThis.div.getElementsByTagName(""div"");
		for (i=0; i<divs.length; ++i) {
		    divs[i].style.top = (oThis.div.clientHeight - divs[i].clientHeight)/2;
            /* For some reason if the internal div has g (ex Change),the g gets cut off */
			divs[i].style.height = divs[i].clientHeight + 3;
        }
         
        this.div.onmouseover = function(oEvent) {
            oThis.bkImg.src = ""btnSummary2.png"";
        }
        
        this.div.onmouseout = function(oEvent) {
            oThis.bkImg.src = ""btnSummary1.png"";
        } 
    }
  //]]>
  </script>
</head>
<body onload=""init()"" style=""margin:0;padding:0;padding-right:1;background:lavender"">
<table id=""tSummary"" class=""summary"">
<tr>
<td class=""ch"">&nbsp;</td>
<td class=""ch"" width=""100%"">Summary</td>
<td class=""ch"" width=""0*"">&nbsp;&nbsp;&nbsp;Base Cost&nbsp;&nbsp;</td>
<td class=""ch"" width=""0*"">Taxes &amp; Fees</td>
<td class=""ch"" width=""0*"">&nbsp;&nbsp;Total Cost&nbsp;&nbsp;</td>
<td class=""ch"" width=""85"">&nbsp;</td>
</tr>
");
            // All flights count as a single item, while each hotel and car counts on its own.
            // These counts feed the discount flags below.
            int nAry = (airRows != null && airRows.Length > 0) ? 1 : 0;
            int nHtl = hotelRows == null ? 0 : hotelRows.Length;
            int nCar = carRows == null ? 0 : carRows.Length;
 
            // Flight totals are summed before any flight row is written, so they can be shown once
            // in cells that span every flight row.
            if (airRows != null) 
            {
                float bcTot = 0f;
                float tfTot = 0f;
                float ttlTot = 0f;
                foreach (TravelDB.AirResvRow airRow in airRows)
                {
                    TravelService.TravelServiceCostInformation ci = airRow.AirResvData.CostInfo;
                    // A flight with null CostInfo adds nothing to the totals and does not set the
                    // currency culture.
                    if (ci != null) 
                    {
                        bcTot += ci.TotalEstimatedBaseCost.Amount;
                        // Taxes and surcharge are combined into the single "Taxes & Fees" figure.
                        // Hotels and cars do the same.
                        tfTot += TravelService.TravelServiceRate.Add(ci.TotalEstimatedTaxes, 
                                ci.TotalEstimatedSurcharge);
                        ttlTot += ci.TotalEstimatedCost.Amount;
                        // The ?? operator keeps the culture from the first priced flight, so later
                        // flights cannot change it.
                        usd = usd ?? EldeniaCultureInfo.GetCurrencyCultureInfo(ci.TotalEstimatedCost.Currency);
                    }
                }
                for (int iRow=0; iRow < airRows.Length; iRow++) 
                {
                    TravelDB.AirResvRow airRow = airRows[iRow];
                    string numRows = (airRows.Length).ToString();
                    // A trip that is not multi-city labels each flight by direction. A multi-city
                    // trip numbers its flights from 1, so the third row reads "Flight 3".
                    string flightType = !travRow.MultiCity ? 
                                        (airRow.IsDeparture ? "Departing<br/>Flight" : "Return<br/>Flight") :
                                        ("Flight " + (iRow + 1));
                    string deptRet = flightType;
                    string airSummary =
                            airRow.Origin + " to " + airRow.Dest + " - " +
                            airRow.StartTime.ToString("d MMM, h:mm tt") + " (" + airRow.GetFormattedStops() + ")" + "\n" +
                            airRow.GetAirSegSummary(" / ");
                    html.Append("<tr>");
                    html.Append("<td class=\"rh\">" + deptRet + "</td>");
                    // The text is HTML-encoded first and the newlines become <br/> afterwards, so
                    // vendor text is escaped but the inserted line breaks stay as tags.
                    html.Append("<td>" + HttpUtility.HtmlEncode(airSummary).Replace("\n", "<br/>") + "</td>");
                    // Only the first flight row gets the three rowspan cost cells and the Next
                    // button cell. Flights are written first, so this row is also the first row of
                    // the table.
                    if (iRow == 0) 
                    {
                        html.Append("<td rowspan=" + numRows + ">" + bcTot.ToString("C", usd) + "</td>");
                        html.Append("<td rowspan=" + numRows + ">" + tfTot.ToString("C", usd) + "</td>");
                        html.Append("<td class=\"cost\" rowspan=" + numRows + ">" + ttlTot.ToString("C", usd) + "</td>");
                        html.Append(@"
<td rowspan=""{ROWSPAN_BTNNEXT}"" style=""padding:2px;white-space:normal"">
<div id=""btnNext"" class=""eldeniaBtn"" style=""width:81px"">
<div>{IMG_BTNNEXT}<b>{TXT_BTNNEXT}</b></div>
</div>
</td>
");
                    }
                    html.Append("</tr>");
                    nResv++;
                }
            }
            if (hotelRows != null) 
            {
                for (int iRow=0; iRow < hotelRows.Length; iRow++) 
                {
                    TravelDB.HotelResvRow htlRow = hotelRows[iRow];
                    // The discount flag is true once this hotel is at least the second item,
                    // counting all flights as one item. With flights, the first hotel gives 1+0=1
                    // and the flag is false; the second hotel gives 1+1=2 and the flag is true.
                    htlRow.ProcessVelmerexHotelDiscount((nAry + iRow) >= 2);
                    HotelResvData htlData = htlRow.HotelResvData;
                    TravelService.TravelServiceCostInformation ci = htlData.CostInfo;
                    // Nights are counted from calendar dates only, so times of day do not matter.
                    // A stay from the 3rd to the 6th is 3 nights.
                    int numDays = (htlRow.EndTime.Date - htlRow.StartTime.Date).Days;
                    // When Rooms is null the code assumes one room. Otherwise it reads the room
                    // count from the first Rooms entry only.
                    int numHotelRooms = htlData.Rooms == null ? 1 : htlData.Rooms[0].NumberOfRooms; 

                    float htlTaxTot = TravelService.TravelServiceRate.Add(ci.TotalEstimatedTaxes, 
                            ci.TotalEstimatedSurcharge);
                    usd = EldeniaCultureInfo.GetCurrencyCultureInfo(ci.TotalEstimatedCost.Currency);
                    // The average rate divides the base cost by nights times rooms. A base cost of
                    // 600 over 3 nights in 2 rooms shows 100 per night.
                    string dispText = htlRow.Vendor + "\n" + numHotelRooms + " Room" + (numHotelRooms > 1 ? "s, " : ", ") +
                                      numDays + " Night" + (numDays > 1 ? "s: " : ": ") +
                                      htlRow.StartTime.ToString("MMM d") + " - " + htlRow.EndTime.ToString("MMM d") +
                                      "\nAverage Rate: " + (ci.TotalEstimatedBaseCost.Amount / (numDays * numHotelRooms)).ToString("C", usd) + "/night";
                    html.Append("<tr>");
                    html.Append("<td class=\"rh\">Hotel</td>");
                    html.Append("<td>" + HttpUtility.HtmlEncode(dispText).Replace("\n", "<br/>") + "</td>");
                    html.Append("<td>" + (ci.TotalEstimatedBaseCost.Amount.ToString("C", usd)) + "</td>");
                    html.Append("<td>" + (htlTaxTot.ToString("C", usd)) + "</td>");
                    html.Append("<td class=\"cost\">" + (ci.TotalEstimatedCost.Amount.ToString("C", usd)) + "</td>");
                    // The Next button cell goes into whichever row comes first overall. This row
                    // gets it only when no flight row was written before it.
                    if (nResv == 0)
                    {
                        html.Append(@"
<td rowspan=""{ROWSPAN_BTNNEXT}"" style=""padding:2px;white-space:normal"">
<div id=""btnNext"" class=""eldeniaBtn"" style=""width:81px"">
<div>{IMG_BTNNEXT}<b>{TXT_BTNNEXT}</b></div>
</div>
</td>
");
                    }
                    html.Append("</tr>");
                    nResv++;
                }
            }

            if (carRows != null) 
            {
                for (int iRow=0; iRow < carRows.Length; iRow++) 
                {
                    TravelDB.CarResvRow carRow = carRows[iRow];
                    TravelService.TravelServiceCostInformation ci = carRow.CarResvData.CostInfo;

                    // The flag counts all flights as one item, plus every hotel, plus the cars
                    // before this one. With no flights and one hotel, the first car gives 0+1+0=1
                    // and the flag is false; the second car gives 2 and the flag is true.
                    carRow.ProcessVelmerexCarDiscount((nAry + nHtl + iRow) >= 2);
                    float carTaxTot = TravelService.TravelServiceRate.Add(ci.TotalEstimatedTaxes, 
                                                                          ci.TotalEstimatedSurcharge);

                    usd = EldeniaCultureInfo.GetCurrencyCultureInfo(ci.TotalEstimatedCost.Currency);
                    string dispText = carRow.Vendor + " " + carRow.Type + "\n" + 
                                      carRow.StartTime.ToString("MMM d, h:mm tt") + " to " + carRow.EndTime.ToString("MMM d, h:mm tt");
                    html.Append("<tr>");
                    html.Append("<td class=\"rh\">Rental<br/>Car</td>");
                    html.Append("<td>" + HttpUtility.HtmlEncode(dispText).Replace("\n", "<br/>") + "</td>");
                    // For cars, the base column shows the rate per unit, such as a daily rate, and
                    // the taxes column points the user to the detailed cost.
                    html.Append("<td>" + (carRow.CarResvData.Rate.Amount).ToString("C", usd) + 
                                "/" + carRow.CarResvData.Rate.Units + "</td>");
                    html.Append("<td>See detailed cost</td>");
                    html.Append("<td class=\"cost\">" + (ci.TotalEstimatedCost.Amount.ToString("C", usd)) + "</td>");
                    if (nResv == 0)
                    {
                        html.Append(@"
<td rowspan=""{ROWSPAN_BTNNEXT}"" style=""padding:2px;white-space:normal"">
<div id=""btnNext"" class=""eldeniaBtn"" style=""width:81px"">
<div>{IMG_BTNNEXT}<b>{TXT_BTNNEXT}</b></div>
</div>
</td>
");
                    }
                    html.Append("</tr>");
                    nResv++;
                }
            }

            
            TravelService.TravelServiceTravelerInfo[] travInfo = this.travRow.Travelers;
            // This result is computed once. It then controls the total row's text, whether the
            // traveler table is written and the Next button label.
            bool isPsngrInfoValid = PsngrInfoValid();

            // The grand total comes from ComputeTotalPrice, which is called after the hotel and
            // car discount processing above. It is stored on travRow and shown in tdTotCost.
            this.travRow.Price = this.travRow.ComputeTotalPrice(airRows, hotelRows, carRows);
            html.Append("<tr>");
            html.Append("<td class=\"rh\" style=\"color:maroon;white-space:nowrap\" height=\"37\"><b>Total Cost</b></td>");
            html.Append("<td>");
            // When the traveler table will follow, the summary cell in the total row is left
            // blank. Otherwise it lists how many travelers there are of each type.
            if (purchase && isPsngrInfoValid == true) {
                html.Append("&nbsp;");
            }
            else {
                string typesSummary = string.Empty;
                Dictionary<string, int> travCountPerType = new Dictionary<string,int>();
                
                // The travelers are counted per type. Two "Adult" entries and one "Child" give "2
                // Adult, 1 Child", in the order the dictionary enumerates its keys.
                foreach (TravelService.TravelServiceTravelerInfo ti in travInfo) {
                    int count = 0;
                    travCountPerType.TryGetValue(ti.TravelerType, out count);
                    travCountPerType[ti.TravelerType] = ++ count;
                }

                IEnumerator<KeyValuePair<String,int>> typesPair = travCountPerType.GetEnumerator();
                while (typesPair.MoveNext()) {
                    typesSummary += (typesSummary != string.Empty ? ", " : string.Empty) +
                                      typesPair.Current.Value.ToString() + " " + HttpUtility.HtmlEncode(typesPair.Current.Key.ToString());
                }
                // "Travelers" is plural when more than one traveler entry exists, whatever their
                // types.
                html.Append("Traveler" + (travInfo.Length > 1 ? "s" : "") + "&nbsp;-&nbsp;&nbsp;" + typesSummary);
            }
            html.Append("</td>");
            html.Append("<td>&nbsp;</td>");
            html.Append("<td>&nbsp;</td>");
            html.Append("<td id=\"tdTotCost\">" + this.travRow.Price.ToString("C", usd) + "</td>");
            html.Append("</tr>");
            // The total row counts toward nResv, so the Next button cell spans down through the
            // total row.
            nResv++;
            if (purchase) 
            {
                if (isPsngrInfoValid) 
                {
                    // GetSelAirRows, not the airRows argument, decides whether the Travel Credits
                    // column appears in the header and in each traveler row.
                    bool hasFlights = GetSelAirRows().Length > 0;
                    html.Append("<tr>");
                    html.Append("<td class=\"bk\">&nbsp;</td>");
                    html.Append("<td colspan=\"4\"class=\"bk\" style=\"padding:0px; padding-top:8px;\">");
                    html.Append("<table class=\"summary\">");
                    html.Append(@"
                <td class=""trh"">Travelers</td>
                <td class=""trh"">Type</td>
                <td class=""trh"">Membership #</td>");
                    if (hasFlights) 
                    {
                        html.Append(@"<td class=""trh"">Travel Credits</td>");
                    }
                    html.Append(@"<td class=""trh"" style=""text-align:center"">Change</td>
                </tr>");
                
                    for (int ti=0; ti < travInfo.Length; ti++) {
                        TravelService.TravelServiceTravelerInfo tvlInfo = travInfo[ti];
                        html.Append("<tr>");
                        html.Append("<td>" + (tvlInfo.Traveler != null ? HttpUtility.HtmlEncode(tvlInfo.Traveler.FullName) : "Name Required") + "</td>");
                        html.Append("<td>" + (tvlInfo.Traveler != null ? HttpUtility.HtmlEncode(tvlInfo.TravelerType) : "&nbsp;") + "</td>");

                        string memberships = string.Empty;
                        // Once membership data has been saved, each traveler lists every frequent
                        // membership with a non-empty id. Otherwise only the first traveler, and
                        // only when it has a Traveler, gets memberships looked up from the
                        // database.
                        if (this.psngrMemSaved) 
                        {
                            if (tvlInfo.FrequentMembership != null) 
                            {
                                foreach (TravelService.TravelServiceMembershipInfo frqMem in tvlInfo.FrequentMembership) 
                                {
                                    if (string.IsNullOrEmpty(frqMem.MembershipId) == false) 
                                    {
                                        memberships += (memberships != string.Empty ? "<br/>" : string.Empty) + 
                                            HttpUtility.HtmlEncode(frqMem.ProviderCode + " " + frqMem.MembershipId);
                                    }
                                }                                
                            }
                        }
                        else if (ti == 0 && tvlInfo.Traveler != null)
                        {
                            // The stored traveler is found by using the traveler's email address
                            // as the user name. If nothing is found, the memberships cell shows
                            // "None".
                            TravelDB.TravelerRow traveler = TravelEngine.DB.Traveler.FindByUserName(tvlInfo.Traveler.Email);
                            List<TravelDB.MembershipsRow> memLst = new List<TravelDB.MembershipsRow>();
                            // Null rows are skipped, and so are rows already listed. A membership
                            // returned for more than one reservation type therefore appears only
                            // once.
                            Action<TravelDB.MembershipsRow> addToMemLst = (TravelDB.MembershipsRow mem) => {
                               if (mem != null && memLst.Contains(mem) == false) {
                                    memLst.Add(mem);
                               }
                            };

                            TravelDB.MembershipsRow[] memberRows = null;
                            // Memberships are gathered for flights, then hotels, then cars.
                            // Display order follows that order of first appearance. A traveler
                            // with no stored account has none.
                            if (traveler != null) {
                                memberRows = traveler.GetMemberships(airRows);
                                Array.ForEach(memberRows, addToMemLst);
                                memberRows = traveler.GetMemberships(hotelRows);
                                Array.ForEach(memberRows, addToMemLst);
                                memberRows = traveler.GetMemberships(carRows);
                                Array.ForEach(memberRows, addToMemLst);
                            }
                            foreach (TravelDB.MembershipsRow mem in memLst) {
                                memberships += (memberships != string.Empty ? "<br/>" : string.Empty) +
                                               HttpUtility.HtmlEncode(mem.VendorCode + " " + mem.MemNumber);
                            }
                        }
                        // A traveler with no membership text shows "None".
                        html.Append("<td>" + (memberships != string.Empty ? memberships : "None") + "</td>");
                        if (hasFlights) {
                            string travCredsSummary = string.Empty;
                            // Travel credits come from the preference for startSegId and appear
                            // only in the first traveler's row. The other rows get an empty cell
                            // so the columns stay aligned.
                            if (ti == 0) {
                                TravelEventPreference travPref = GetTravelPreference(this.startSegId);
                                if (travPref.Travel_Payment != null && 
                                    travPref.Travel_Payment.ApplyCredits != null) {
                                    travCredsSummary = GetTravelCreditSummary(travPref.Travel_Payment.ApplyCredits);
                                }
                                travCredsSummary = travCredsSummary == string.Empty ? "None" : travCredsSummary;
                            }
                            html.Append("<td>" + travCredsSummary + "</td>");
                        }
                        // The Change button cell is written once, in the first traveler row, and
                        // spans all traveler rows.
                        if (ti == 0) {
                            html.Append("<td style=\"padding:2px;width:81px\" rowspan=\"" + travInfo.Length + "\">");
                            html.Append("<div id=\"btnPsngr\" class=\"eldeniaBtn\" style=\"width:81px;height:22px\">");
                            html.Append("<div>Change</div>");
                            html.Append("</div></td>");
                        }
                        html.Append("</tr>");
                    }
                    html.Append("</table>");
                    html.Append("</td>");
                    html.Append("<td class=\"bk\">&nbsp;</td>");
                    html.Append("</tr>");
                }
            }
            html.Append("</table>");
            html.Append("</body></html>");

            // The base href lets the relative image names in the page resolve under the resource
            // path's html folder.
            html.Replace("{BASE_HREF}", TravelEngine.RSI_RESOURCE_PATH + "\\html\\");
            // The Purchase label and its dollar icon appear only when purchasing with valid
            // traveler data. Otherwise the button reads "Reserve & Proceed" over three lines.
            html.Replace("{TXT_BTNNEXT}", purchase && (isPsngrInfoValid != false) ? "Purchase" : "Reserve<br/>&amp;<br/>Proceed");
            html.Replace("{IMG_BTNNEXT}", purchase && (isPsngrInfoValid != false) ? @"
<img src=""dollar16.png""/>&nbsp;
" : string.Empty);
            // The rowspan is filled only now, when nResv holds every reservation row plus the
            // total row. It is the span needed for the Next button cell to reach the total row.
            html.Replace("{ROWSPAN_BTNNEXT}", nResv.ToString());
            // The Skip text is set only in purchase mode. Otherwise the button keeps its current
            // text.
            btnSpecSkip.Text = purchase ? "Skip" : btnSpecSkip.Text;
            // This counts reservation categories that have at least one row. One flight and two
            // hotels give 2.
            int nSel = (airRows != null && airRows.Length > 0 ? 1 : 0) +
                       (hotelRows != null && hotelRows.Length > 0 ? 1 : 0) +
                       (carRows != null && carRows.Length > 0 ? 1 : 0);
            // Change is set to the Container state only when purchasing with more than one
            // category. Otherwise its state stays as it was.
            btnSpecChange.Enabled = purchase && nSel > 1 ? ButtonEnabled.Container : btnSpecChange.Enabled;

            // OpenNew(true) replaces the browser's current document. init is invoked after Write,
            // so the button images and border changes exist before click handlers are attached.
            HtmlDocument _doc = webBrowser.Document.OpenNew(true);
            _doc.Write(html.ToString());
            _doc.InvokeScript("init");
            // Every div gets the same handler, including the outer button divs and their inner
            // text divs. CbkTravelSummaryBtnClicked therefore receives clicks from all of them.
            HtmlElementCollection divs = _doc.GetElementsByTagName("div");
            for (int iDiv=0; iDiv < divs.Count; iDiv++) 
            {
                HtmlElement div = divs[iDiv];
                div.Click += new HtmlElementEventHandler(CbkTravelSummaryBtnClicked);
            }

            HtmlElement tSummary = _doc.GetElementById("tSummary");
            // The form is grown only when it is shorter than the measured table, to the table
            // height plus 60. The splitter is only ever moved down to the table height.
            int summaryDispHeight = tSummary.ScrollRectangle.Height + 1;
            if (this.Height < summaryDispHeight) {
                this.Height = summaryDispHeight + 60;
            }
            if (this.splitContainerResv.SplitterDistance < summaryDispHeight) {
                splitContainerResv.SplitterDistance = summaryDispHeight;
            }
            // The summary page is selected inside the reservation navigator, and the reservation
            // page in the main navigator, so the summary becomes visible.
            kNavResv.SelectedPage = this.kPageSummary;
            kNavMain.SelectedPage = this.kPageResv;


            RefreshTravelDispCtrl();
        }

        /// <summary>
        /// Returns false when there are no travelers, when any entry has no Traveler, or when any
        /// Traveler lacks a first or last name. It returns true only when every entry passes these
        /// checks.
        /// </summary>
        public bool PsngrInfoValid()
        {
            TravelService.TravelServiceTravelerInfo[] travInfo = this.travRow.Travelers;
            if (travInfo.Length <= 0) {
                return false;
            }
            foreach (TravelService.TravelServiceTravelerInfo ti in travInfo) 
            {
                if (ti.Traveler == null) {
                    return false;
                }
                if (string.IsNullOrEmpty(ti.Traveler.Firstname) ||
                    string.IsNullOrEmpty(ti.Traveler.Lastname)) {
                    return false;
                }
            }
            return true;
        }
    }
}
