using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// User and type, both chosen by name, for which access is requested.
    /// </summary>
    public class GetUserTypeAccessInputDto
    {
        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Имя типа
        /// </summary>
        public string TypeName { get; set; }
    }
}
