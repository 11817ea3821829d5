/*
 * Holds one secondary view row, with each property bound to a result column through its Column
 * attribute.
 */
using System;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto
{
	public class SecondaryViewDto
	{
		[Column("_ID")]
		public int id { get; set; }

		[Column("_PARENT_ID")]
		public int? parentId { get; set; }


		[Column("_NUMBER")]
		public string number { get; set; }


		[Column("_USER_ID")]
		public int userId { get; set; }

		[Column("_USERNAME")]
		public string userName { get; set; }

		[Column("_DATEOFCREATE")]
		public DateTime dateOfCreate { get; set; }

		[Column("_STATE")]
		public string state { get; set; }

		[Column("_USERS_ANNOTATED_BY")]
		public string usersAnnotatedBy { get; set; }

        [Column("_EXT")]
		public string extension { get; set; }
	}
}
