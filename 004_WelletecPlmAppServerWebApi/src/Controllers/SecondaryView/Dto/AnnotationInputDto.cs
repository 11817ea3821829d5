/*
 * Carries a document id and annotation text as request input.
 */
namespace Welletec.Plm.AppServer.WebApi.Controllers.SecondaryView.Dto
{
	public class AnnotationInputDto
	{
		public int documentId { get; set; }

		public string annotation { get; set; }
	}
}
