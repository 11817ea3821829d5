/*
 * Maps the user photo column to a byte array under ColumnNullable, so Photo may be null.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    /// <summary>
    /// Изображение пользователя.
    /// </summary>
    public class GetUserPictureOutputDto
    {
        [ColumnNullable("_PHOTO")]
        public byte[] Photo { get; set; }
    }
}
