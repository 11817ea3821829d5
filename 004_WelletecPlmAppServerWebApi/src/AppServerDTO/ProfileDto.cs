/*
 * Holds one profile: an int id, a nullable name and a bool system flag.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
	public class ProfileDto
	{
		[Column("_ID")]
		public int Id { get; set; }

		[Column("_NAME")]
		public string? Name { get; set; }

		[Column("_IS_SYSTEM")]
		public bool IsSystem { get; set; }

    }
}
