/*
 * Request body listing the identifiers of the links to delete.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    public class DelLinksInputDto
    {
        public int[] LinksIds { get; set; }
    }
}
