using System.ComponentModel.DataAnnotations;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public sealed class SetOverrideTypeAndLinkAttrMeasurementInputDto
    {
        /// <summary>
        /// Id of the parent-child type link, so the link is chosen by id rather than by type names.
        /// </summary>
        public int TypeTypeLinkId { get; set; }
        /// <summary>
        /// Наименование переопределяемого атрибута.
        /// </summary>
        public string AttributeName { get; set; }
        /// <summary>
        /// Измерение.
        /// </summary>
        public string? MeasureGuid { get; set; }
        /// <summary>
        /// Признак, того что указанное измерение должно быть основным.
        /// </summary>
        public bool MeasureIsDefault { get; set; }
    }
}
