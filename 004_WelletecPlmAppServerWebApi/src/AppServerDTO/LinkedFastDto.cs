/*
 * Extends LinkDto, and through it BaseLinkDto, with two non-nullable calculated bounds, minCalc
 * and maxCalc.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.AppServerDTO
{
    public class LinkedFastDto : LinkDto
    {
        [Column("_MIN_CALC")]
        public double minCalc { get; set; }

        [Column("_MAX_CALC")]
        public double maxCalc { get; set; }
    }
}
