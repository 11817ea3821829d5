/*
 * Plain data holder with mutable auto-properties; those typed int? or DateTime? may stay null when
 * there is no value, while WFState and IsTypical default to 0.
 */
using System;

namespace Welletec.Plm.AppServer.Notification
{
    class BProcInfo
    {
        public string RouteName
        {
            get;
            set;
        }

        public int? IdOwner
        {
            get;
            set;
        }

        public DateTime? DateCreate
        {
            get;
            set;
        }

        public int? PdmId
        {
            get;
            set;
        }

        public int WFState
        {
            get;
            set;
        }

        public int IsTypical
        {
            get;
            set;
        }

        public DateTime? DateStart
        {
            get;
            set;
        }
    }
}
