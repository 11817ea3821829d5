/*
 * Holds one result row's source and target entry identifiers, each mapped by column name through a
 * Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
	public class CreateAbsEntryOutputDto
    {
		[Column("_ID_ABSENTRY_SOURCE")]
		public int SourceAbsEntryId { get; set; }

		[Column("_ID_ABSENTRY_TARGET")]
		public int TargetAbsEntryId { get; set; }
	}
}
