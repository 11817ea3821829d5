using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Входной DTO SetUserPicture.
    /// </summary>
    public class SetUserPictureInputDto
    {
        /// <summary>
        /// Идентификатор пользователя.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Файл с картинкой-аватаром пользователя.
        /// </summary>
        public IFormFile PictureData { get; set; }
    }
}
