/*
 * Flag set of working days, one bit per day from Monday 1; Monday to Friday together make 31.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    [Flags]
    public enum WorkingDaysOfTheWeek
    {
        None = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64,
    }
}
