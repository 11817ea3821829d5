using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;
using System.Diagnostics.Contracts;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Every field except AttrType is an int, including Name, Value, Unit and Measure, so those
    /// columns must hold values that map to int.
    /// </summary>
    public class GetInfoAboutVersionMode2OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public int Name { get; set; }

        [Column("_VALUE")]
        public int Value { get; set; }

        /// <summary>
        /// Mapped onto the AttributeTypes enum, so the column value must match one of its members.
        /// </summary>
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }

        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [Column("_ID_UNIT")]
        public int UnitId { get; set; }

        [Column("_UNIT")]
        public int Unit { get; set; }

        [Column("_ID_MEASURE")]
        public int MeasureId { get; set; }

        [Column("_MEASURE")]
        public int Measure { get; set; }


    }
}
