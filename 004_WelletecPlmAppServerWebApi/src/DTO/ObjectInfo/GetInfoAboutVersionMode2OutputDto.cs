using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;
using System.Diagnostics.Contracts;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Name, Value and the unit and measure columns are text, read as strings; the other fields
    /// except AttrType are ints.
    /// </summary>
    public class GetInfoAboutVersionMode2OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_VALUE")]
        public string Value { get; set; }

        /// <summary>
        /// Mapped onto the AttributeTypes enum, so the column value must match one of its members.
        /// </summary>
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_ID_UNIT")]
        public string UnitId { get; set; }

        [Column("_UNIT")]
        public string Unit { get; set; }

        [Column("_ID_MEASURE")]
        public string MeasureId { get; set; }

        [Column("_MEASURE")]
        public string Measure { get; set; }


    }
}
