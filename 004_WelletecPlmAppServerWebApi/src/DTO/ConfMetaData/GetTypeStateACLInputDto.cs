using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Type and state, both chosen by name, whose access list is requested.
    /// </summary>
    public class GetTypeStateACLInputDto
    {
        /// <summary>
        /// Наименование типа
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// Наименование состояния.
        /// </summary>
        public string StateName { get; set; }
    }
}
