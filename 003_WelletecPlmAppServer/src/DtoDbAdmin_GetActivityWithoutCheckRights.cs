/*
 * One row of user activity: user id, name and full name, host and computer name, a session Guid,
 * and two DateTime values, _UTC_DATE and _LAST_LOGIN_DATE; every property is a non-nullable
 * Column.
 */
using System;

namespace Welletec.Plm.AppServer
{

    internal class DtoDbAdmin_GetActivityWithoutCheckRights
    {   
		[Welletec.Plm.Common.Mapping.Column]
        public int _ID_USER { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _NAME { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _FULLNAME { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _HOST { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public DateTime _UTC_DATE { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public string _COMP_NAME { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public Guid _SESSION_ID { get; set; }
		[Welletec.Plm.Common.Mapping.Column]
        public DateTime _LAST_LOGIN_DATE { get; set; }
    }
}
