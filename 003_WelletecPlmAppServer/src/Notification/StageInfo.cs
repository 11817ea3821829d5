/*
 * Data holders for a stage record and its executors. StageInfo carries a route id, state, task
 * text, planning values and dates, with nullable members for values that may be absent. It holds
 * its executors in the Executors array.
 */
using System;

namespace Welletec.Plm.AppServer.Notification
{
    class StageInfo
    {
        public int IdRoute
        {
            get;
            set;
        }

        public int State
        {
            get;
            set;
        }

        public string Task
        {
            get;
            set;
        }

        public int? CriticalTerm
        {
            get;
            set;
        }

        public DateTime? DateExecutionPlan
        {
            get;
            set;
        }

        public int? TimePlan
        {
            get;
            set;
        }

        public int FromBPStart
        {
            get;
            set;
        }

        public DateTime? DateSend
        {
            get;
            set;
        }

        public DateTime? DateStart
        {
            get;
            set;
        }

        public int AutoComplete
        {
            get;
            set;
        }

        public StageInfoExecutor[] Executors
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One executor entry. IdUser and IdRole are both nullable, so an entry may give a user id, a
    /// role id, both or neither, with RoleName and SignRoleName as text.
    /// </summary>
    class StageInfoExecutor
    {
        public int? IdUser
        {
            get;
            set;
        }
        public int? IdRole
        {
            get;
            set;
        }
        public string RoleName
        {
            get;
            set;
        }
        public string SignRoleName
        {
            get;
            set;
        }
    }
}
