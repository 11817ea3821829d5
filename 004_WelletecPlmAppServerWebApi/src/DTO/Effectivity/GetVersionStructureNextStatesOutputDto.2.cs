/*
 * Gives one state id and name, each tagged with a column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class GetVersionStructureNextStatesOutputDto
    {
		[Column("_STATE_ID")] 
		public int StateId { get; set; }

		[Column("_STATE_NAME")] 
		public string StateName { get; set; }
	}
}
