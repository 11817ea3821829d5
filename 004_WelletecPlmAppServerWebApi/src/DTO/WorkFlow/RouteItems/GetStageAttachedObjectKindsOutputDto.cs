/*
 * Pairs a stage with its process and holds three bool flags. The flags mark process object,
 * process attachments and stage attachments.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    public class GetStageAttachedObjectKindsOutputDto
	{
		/// <summary>
		/// IdTask and IdRoute read _STAGE_ID and _BPROC_ID.
		/// </summary>
		[Column("_STAGE_ID")]
		public int IdTask { get; set; }

		[Column("_BPROC_ID")]
		public int IdRoute { get; set; }

		[Column("_IS_BPROC_OBJECT")]
		public bool RouteObject { get; set; }

		[Column("_IS_BPROC_ATTACHMENT")]
		public bool RouteAttachments { get; set; }

		[Column("_IS_STAGE_ATTACHMENT")]
		public bool TaskAttachments { get; set; }
	}
}
