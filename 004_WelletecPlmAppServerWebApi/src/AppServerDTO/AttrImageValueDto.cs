using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    /// <summary>
    /// Значение атрибута-изображения: строка GetAttrImageValueById, та же, что GetAttrImageValueByIdOutputDto.
    /// </summary>
    public class AttrImageValueDto : GetAttrImageValueByIdOutputDto
    {
    }
}
