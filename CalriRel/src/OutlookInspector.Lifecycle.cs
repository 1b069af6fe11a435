using System;
using O = Microsoft.Office.Interop.Outlook;
using SelvoTix;

namespace CalriRel
{
    public partial class OutlookInspector
    {
        private bool activated = false;

        public OutlookInspector(VelmerexOlkAddin addIn, O.Inspector inspector)
        {
            this.addIn = addIn;
            this.inspector = inspector;
            ((O.InspectorEvents_10_Event)inspector).Activate += CbkInspectorActivate;
            ((O.InspectorEvents_10_Event)inspector).Close += CbkInspectorClose;
        }

        /// <summary>
        /// The item's travel is loaded when the inspector first shows, so that its task pane and the
        /// tips have a window.
        /// </summary>
        private void CbkInspectorActivate()
        {
            if (activated)
            {
                return;
            }
            activated = true;
            CheckLoadTravelEvent();
        }

        private void CbkInspectorClose()
        {
            ((O.InspectorEvents_10_Event)inspector).Activate -= CbkInspectorActivate;
            ((O.InspectorEvents_10_Event)inspector).Close -= CbkInspectorClose;
            RegOlkInspEvents(false);
            DestroyTravelDispCtrl();
            CheckHideOutlookTips();
            if (Close != null)
            {
                Close(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hooks (or unhooks) the Close, BeforeDelete and Write events of the item of a travel.
        /// </summary>
        public void RegOlkInspEvents(bool register)
        {
            if (register == (olkItemEv != null))
            {
                return;
            }
            if (register)
            {
                olkItemEv = (O.ItemEvents_10_Event)Item;
                olkItemEv.Close += CbkOutlookItemClose;
                olkItemEv.BeforeDelete += CbkOutlookItemBeforeDelete;
                olkItemEv.Write += CbkOutlookItemOnWrite;
            }
            else
            {
                olkItemEv.Close -= CbkOutlookItemClose;
                olkItemEv.BeforeDelete -= CbkOutlookItemBeforeDelete;
                olkItemEv.Write -= CbkOutlookItemOnWrite;
                olkItemEv = null;
            }
        }

        /// <summary>
        /// Shows the travel pane (TravelDispCtrl) beside the item; true if it is there.
        /// </summary>
        public bool CreateTravelDispCtrl()
        {
            if (travelPane != null)
            {
                return true;
            }
            try
            {
                travelPane = addIn.CTPFactoryInst.CreateCTP("SelvoTix.TravelDispCtrl", TravelEngine.RSI_PRODUCT_NAME, inspector);
                travelPane.VisibleChanged += TravelPane_VisibleChanged;
                travelPane.Visible = true;
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Exception in CreateTravelDispCtrl: " + ex.Message);
                travelPane = null;
            }
            return travelPane != null;
        }

        public void DestroyTravelDispCtrl()
        {
            if (travelPane == null)
            {
                return;
            }
            travelPane.VisibleChanged -= TravelPane_VisibleChanged;
            travelPane.Delete();
            travelPane = null;
        }

        /// <summary>
        /// Tells where travel is booked (the ribbon), unless the user asked not to be told again.
        /// </summary>
        public void CheckLoadOutlookTips()
        {
            if (frmTips != null || Properties.Settings.Default.HideOutlookRibbonTips)
            {
                return;
            }
            frmTips = new FormVelmerexRibbonNotify();
            frmTips.Show(Win32Window);
        }
    }
}
