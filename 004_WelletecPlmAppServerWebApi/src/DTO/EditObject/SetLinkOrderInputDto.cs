namespace Welletec.Plm.AppServer.WebApi.DTO.EditObject
{
    /// <summary>
    /// Параметры метода "Установить порядок следования связей в сборке".
    /// </summary>
    public sealed class SetLinkOrderInputDto
    {
        /// <summary>
        /// Идентификатор связи
        /// </summary>
        public int LinkId { get; set; }

        /// <summary>
        /// Номер позиции в текущей сборке.
        /// </summary>
        public int LinkOrder { get; set; }
    }
}
