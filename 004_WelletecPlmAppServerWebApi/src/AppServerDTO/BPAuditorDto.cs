/*
 * Describes one auditor user: a numeric id plus user name, full name and mail, each tagged with
 * its column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class BPAuditorDto
    {
        [Column("_ID_USER")]
		public int id { get; set; }

		[Column("_USERNAME")]
		public string name { get; set; }

		[Column("_FULLNAME")]
		public string fullName { get; set; }

		[Column("_MAIL")]
		public string mail { get; set; }
	}
}
