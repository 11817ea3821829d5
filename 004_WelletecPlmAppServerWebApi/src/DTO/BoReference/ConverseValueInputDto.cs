namespace Welletec.Plm.AppServer.WebApi.DTO.BoReference
{
    /// <summary>
    /// DTO для конвертации значения.
    /// </summary>
    public class ConverseValueInputDto
    {
        /// <summary>
        /// Значение.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Идентификатор старой единицы измерения.
        /// </summary>
        public string IdUnit { get; set; }

        /// <summary>
        /// Идентификатор новой единицы измерения.
        /// </summary>
        public string IdNewUnit { get; set; }
    }
}
