/*
 * Describes one structure tied to a version: its id, type id and name, state id, an int
 * base-structure flag and an access level, each tagged with a column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class GetVersionStructuresOutputDto
    {
		[Column("_STRUCTURE_ID")] 
		public int StructuredId { get; set; }

		[Column("_STRUCTURE_TYPE_ID")] 
		public int StructuredTypeId { get; set; }

		[Column("_STRUCTURE_TYPE_NAME")] 
		public string StructuredTypeName { get; set; }

		[Column("_STRUCTURE_STATE_ID")] 
		public int StructuredStateId { get; set; }

		[Column("_IS_BASE_STRUCTURE")] 
		public int IsBaseStructured { get; set; }

		[Column("_ACCESSLEVEL")] 
		public int AccessLevel { get; set; }
	}
}
