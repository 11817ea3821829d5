/*
 * Holds one row of the address book tree returned in mode 106. It has the same properties, types
 * and column names as the mode 105 and mode 1 shapes.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    public class GetAddressBookTreeMode106OutputDto
	{
		[Column("_ID")]
		public int Id { get; set; }

		[Column("_PARENT")]
		public int Parent { get; set; }

		[Column("_NAME")]
		public string Name { get; set; }

		[Column("_TYPE")]
		public OrgStructureEntityTypes Type { get; set; }

		[Column("_USERNAME")]
		public string UserName { get; set; }

		[Column("_FULLNAME")]
		public string FullName { get; set; }

		[Column("_EMAIL")]
		public string Email { get; set; }

		/// <summary>
		/// The flag-like columns are kept numeric: IsAdmin, HasChild and HasSignRole as int, and
		/// IsChief as short. Any value other than 0 or 1 passes through unchanged.
		/// </summary>
		[Column("_ISADMIN")]
		public int IsAdmin { get; set; }

		[Column("_STATUS")]
		public UserStatuses Status { get; set; }

		[Column("_HAS_CHILD")]
		public int HasChild { get; set; }

		[Column("_ISCHIEF")]
		public short IsChief { get; set; }

		[Column("_HAS_SIGN_ROLE")]
		public int HasSignRole { get; set; }

		[Column("_CODE")]
		public string Code { get; set; }
	}
}
