/*
 * Request body carrying a new structured view-parameters body to store.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    public class SetViewParamsInputDto_V4
    {
        public ViewParamsBodyInputDto? NewBody { get; set; }
    }
}
