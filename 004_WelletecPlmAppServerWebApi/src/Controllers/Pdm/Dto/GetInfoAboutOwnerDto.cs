using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Pdm.Dto
{
    /// <summary>
    /// Dto используемое на выходе из метода информации о захвате объектов
    /// относится к процедуре [USP_GET_INFO_ABOUT_OWNER_LIST]
    /// </summary>
    public class GetInfoAboutOwnerDto
    {
        /// <summary>
        /// Version ids whose checkout owner is requested. The summary names the stored procedure
        /// these ids go to.
        /// </summary>
        public int[]              IdsVersion { get; set; }
    }
}
