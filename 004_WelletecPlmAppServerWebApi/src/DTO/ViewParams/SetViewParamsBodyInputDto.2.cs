/*
 * Input DTO SetViewParamsBody carrying a view params name and new body.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    public class SetViewParamsBodyInputDto
    {
        public string Name { get; set; }

        /// <summary>
        /// New content for the view params named by Name.
        /// </summary>
        public string NewBody { get; set; }
    }
}
