/*
 * Output row of measures bound to an attribute. MeasureId is a string while Id is an int.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure
{
    public class GetAttrEntitysOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_ID_MEASURE")]
        public string MeasureId { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        /// <summary>
        /// Default arrives here as a short, though the add inputs send it as a bool.
        /// </summary>
        [Column("_DEFAULT")]
        public short Default { get; set; }
    }
}
