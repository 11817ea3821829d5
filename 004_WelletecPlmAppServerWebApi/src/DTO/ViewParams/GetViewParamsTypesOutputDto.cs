using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ViewParams
{
    /// <summary>
    /// Выходные данные для метода ViewParams_GetViewParamsTypes для получения 
    /// типов пакетов конфигуаций (представлений) с их ID
    /// </summary>
    public class GetViewParamsTypesOutputDto
    {
        /// <summary>
        /// Id типа пакета конфигуарций (представлений)
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя типа пакета конфигуарций (представлений)
        /// </summary>
        [Column("_NAME")]
        public string? Name { get; set; }
    }
}
