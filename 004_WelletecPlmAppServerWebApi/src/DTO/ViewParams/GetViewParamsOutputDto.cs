using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Выходные данные для метода GetWfConfig2 в параметренном виде (для замены первоначального)
    /// </summary>
    public class GetViewParamsOutputDto
    {
        /// <summary>
        /// Id конфигуарции (представления)
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Тело конфигуарции параметров представления
        /// </summary>
        [Column("_BODY")]
        public string? Body { get; set; }
    }
}
