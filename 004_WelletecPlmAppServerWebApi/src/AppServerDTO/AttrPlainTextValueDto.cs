using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    /// <summary>
    /// Значение атрибута с типом данных TEXT (GetAttrPlainTextValue): байты текста.
    /// </summary>
    public class AttrPlainTextValueDto
    {
        [Column("_TEXT")]
        public byte[] bytes { get; set; }
    }
}
