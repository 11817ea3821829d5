using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic
{
    /// <summary>
    /// Filled field for field by ReportParameter.ConvertToDto. The value fields stay strings, so
    /// reading them as numbers or lists depends on Type and is left to whoever consumes this DTO.
    /// </summary>
    public sealed class ReportParameterDto
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        public string? Description { get; set; }

        /// <summary>
        /// Тип параметра
        /// </summary>
        public ReportParameterTypes Type { get; set; }

        /// <summary>
        /// Тип контрола ввода
        /// </summary>
        public ReportParameterControlInputTypes ControlInputType { get; set; }

        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        public string? DefaultValue { get; set; }

        /// <summary>
        /// Минимальное значение
        /// </summary>
        public string? MinValue { get; set; }

        /// <summary>
        /// Максимальное значение
        /// </summary>
        public string? MaxValue { get; set; }

        /// <summary>
        /// Список возможных значений
        /// </summary>
        public string? PossibleValues { get; set; }
    }
}
