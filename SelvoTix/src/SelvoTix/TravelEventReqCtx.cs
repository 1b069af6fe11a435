/*
 * Carries a travel event request and its asynchronous response. The response context derives from
 * AsyncCompletedEventArgs, so it can be passed through event-based completion, and holds the
 * originating request plus a three-part status.
 */
using System.ComponentModel;

namespace SelvoTix
{
    public class TravelEventReqCtx
    {
        public long travelId;
        public long travelSegId;
        public string opts = string.Empty;
        public EldeniaReqCmd cmd;
        public object tag;
        public TravelEventRspHandler TravelEventRspHandler;
    }

    public class TravelEventRspCtx : AsyncCompletedEventArgs
    {
        public TravelEventReqCtx req;
        public Status status;

        public struct Status
        {
            public string statusType;
            public string statusName;
            public string statusDescription;
        }

        public TravelEventRspCtx() : base(null, false, null)
        {
        }
    }
}
